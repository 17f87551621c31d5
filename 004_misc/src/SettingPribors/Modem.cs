/*
 * Base type for the GSM and IP modem classes, holding identifiers and the type code given to the
 * constructor.
 */
namespace SettingPribors
{
	public class Modem
	{
		public int _identParol { get; set; }

		public int _ident { get; set; }

		public int _typeModem { get; set; }

		public Modem(int typeModem)
		{
			_typeModem = typeModem;
		}
	}
}
