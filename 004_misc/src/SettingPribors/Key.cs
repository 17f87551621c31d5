/*
 * Plain data holder for one key record. _def starts empty and _idPerson starts at -1.
 */
namespace SettingPribors
{
	public class Key
	{
		private string def = "";

		private int idPerson = -1;

		public int _typeKey { get; set; }

		public string _tmk { get; set; }

		public int _nummKey { get; set; }

		public string _typeControl { get; set; }

		public int _tma { get; set; }

		public int _tml { get; set; }

		public string _def
		{
			get
			{
				return def;
			}
			set
			{
				def = value;
			}
		}

		public int _partition { get; set; }

		public int _idMode { get; set; }

		public int _idPerson
		{
			get
			{
				return idPerson;
			}
			set
			{
				idPerson = value;
			}
		}

		public Key(int nummKey)
		{
			_nummKey = nummKey;
		}

		/// <summary>
		/// Sets _partition to 0 and idPerson to -1, the values the fields already start with.
		/// </summary>
		public Key()
		{
			_partition = 0;
			idPerson = -1;
		}
	}
}
