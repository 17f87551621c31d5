/*
 * IP modem settings built on Modem, with address arrays, UDP port, test interval, repeat count and
 * key number. These start at 1235, 12, 5 and 1, and _idDestination starts at -1.
 */
namespace SettingPribors
{
	public class ModemIP : Modem
	{
		private int UDPPort = 1235;

		private int intervalTestMessage = 12;

		private int countRepeatMessage = 5;

		private int nummKeyCrypt = 1;

		private int idDestination = -1;

		public int _UDPPort
		{
			get
			{
				return UDPPort;
			}
			set
			{
				UDPPort = value;
			}
		}

		public int _identifKomm { get; set; }

		public int _identifPCN { get; set; }

		public byte[] _IPAddressLAN { get; set; }

		public byte[] _IPDestination { get; set; }

		public byte[] _maskNet { get; set; }

		public byte[] _gateway { get; set; }

		public int _modePribor { get; set; }

		public int _intervalTestMessage
		{
			get
			{
				return intervalTestMessage;
			}
			set
			{
				intervalTestMessage = value;
			}
		}

		public int _countRepeatMessage
		{
			get
			{
				return countRepeatMessage;
			}
			set
			{
				countRepeatMessage = value;
			}
		}

		public byte[] _IPAddressWAN { get; set; }

		public int _nummKeyCrypt
		{
			get
			{
				return nummKeyCrypt;
			}
			set
			{
				nummKeyCrypt = value;
			}
		}

		public int _idDestination
		{
			get
			{
				return idDestination;
			}
			set
			{
				idDestination = value;
			}
		}

		/// <summary>
		/// Allocates five zeroed four-byte arrays, so the address properties are non-null after
		/// construction until a setter assigns null.
		/// </summary>
		public ModemIP(int typeModem)
			: base(typeModem)
		{
			_IPAddressLAN = new byte[4];
			_IPAddressWAN = new byte[4];
			_maskNet = new byte[4];
			_gateway = new byte[4];
			_IPDestination = new byte[4];
		}
	}
}
