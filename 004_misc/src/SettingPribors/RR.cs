/*
 * Device record keyed by its number. _typeDevice and _indexGraph start at -1, _nameDevice starts
 * empty, and the other ints start at 0.
 */
namespace SettingPribors
{
	public class RR
	{
		private string nameDevice = "";

		public int _idZone { get; set; }

		public int _subType { get; set; }

		public int _nummDevice { get; set; }

		public int _typeDevice { get; set; }

		public int _nummLine { get; set; }

		public int _addressDevice { get; set; }

		public string _nameDevice
		{
			get
			{
				return nameDevice;
			}
			set
			{
				nameDevice = value;
			}
		}

		public int _indexGraph { get; set; }

		public int _type { get; set; }

		public RR(int nummDevice)
		{
			_nummDevice = nummDevice;
			_typeDevice = -1;
			_indexGraph = -1;
		}
	}
}
