namespace SettingPribors
{
	public partial class Granit : Pribor
	{
	}
}
