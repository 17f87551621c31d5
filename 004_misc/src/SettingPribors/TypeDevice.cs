/*
 * Pairs a device type code and a subtype with a display name, all three set by the constructor.
 */
namespace SettingPribors
{
	public class TypeDevice
	{
		public int _typeDevice { get; set; }

		public int _subType { get; set; }

		public string _nameDevice { get; set; }

		public TypeDevice(int typeDevice, string nameDevice, int subType)
		{
			_typeDevice = typeDevice;
			_nameDevice = nameDevice;
			_subType = subType;
		}
	}
}
