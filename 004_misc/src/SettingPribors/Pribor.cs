using System;

namespace SettingPribors
{
	/// <summary>
	/// The attribute is not inherited, so derived classes need their own to be serialized.
	/// </summary>
	[Serializable]
	public class Pribor
	{
		protected int idPribor;

		protected string definition;

		public Pribor(int idPribor, string definition)
		{
			this.idPribor = idPribor;
			this.definition = definition;
		}
	}
}
