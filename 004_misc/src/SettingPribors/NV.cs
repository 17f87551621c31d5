namespace SettingPribors
{
	/// <summary>
	/// Name, value and selection triple. ToString returns only the name, so list controls that show
	/// items through ToString display the name.
	/// </summary>
	public struct NV
	{
		public string name;

		public int value;

		public int select;

		public NV(string name, int value, int select)
		{
			this.name = name;
			this.value = value;
			this.select = select;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
