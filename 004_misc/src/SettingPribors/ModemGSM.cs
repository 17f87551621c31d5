/*
 * GSM modem settings built on Modem: SIM numbers, access point credentials, timing values, UDP
 * ports, six modemNumm slots and two 17-byte arrays. The constructor fills every modemNumm slot
 * with a value whose _idCanal is -1 and whose other fields are default, so -1 in a slot means no
 * channel has been set.
 */
namespace SettingPribors
{
	public class ModemGSM : Modem
	{
		/// <summary>
		/// Starts at 1, and the constructor sets it to 1 again.
		/// </summary>
		private int nummKeyCrypt = 1;

		/// <summary>
		/// _isGPRS defaults to 1, while the auto-property ints default to 0.
		/// </summary>
		private int isGPRS = 1;

		private string nummOwnSim1 = "";

		private string nummOwnSim2 = "";

		private string nummOwnGTS = "";

		private string nummATS = "";

		/// <summary>
		/// Both arrays hold 17 zero bytes until the setter replaces them; the setter accepts any
		/// length.
		/// </summary>
		private byte[] numm7 = new byte[17];

		private byte[] numm8 = new byte[17];

		private string accessPointName1 = "";

		private string userNameSIM1 = "";

		private string passwordSIM1 = "";

		private string accessPointName2 = "";

		private string userNameSIM2 = "";

		private string passwordSIM2 = "";

		public int _identifKomm { get; set; }

		public int _identifPCN { get; set; }

		public int _dialNumm { get; set; }

		public int _waitAnswer { get; set; }

		public int _countSIM { get; set; }

		public int _timeSwitchSIM { get; set; }

		public int _GPRSSIM1 { get; set; }

		public int _GPRSSIM2 { get; set; }

		public int _intervalTestMessage { get; set; }

		public int _periodRepeatMessage { get; set; }

		public int _UDPPortLocal { get; set; }

		public int _UDPPortRemout { get; set; }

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

		public int _isGTS { get; set; }

		public int _isGPRS
		{
			get
			{
				return isGPRS;
			}
			set
			{
				isGPRS = value;
			}
		}

		public string _nummOwnSim1
		{
			get
			{
				return nummOwnSim1;
			}
			set
			{
				nummOwnSim1 = value;
			}
		}

		public string _nummOwnSim2
		{
			get
			{
				return nummOwnSim2;
			}
			set
			{
				nummOwnSim2 = value;
			}
		}

		public string _nummOwnGTS
		{
			get
			{
				return nummOwnGTS;
			}
			set
			{
				nummOwnGTS = value;
			}
		}

		public string _nummATS
		{
			get
			{
				return nummATS;
			}
			set
			{
				nummATS = value;
			}
		}

		/// <summary>
		/// modemNumm is a struct, so the getter returns a copy. A change made in place, such as
		/// _numm1._idCanal = 2, doesn't compile; the whole value must be assigned back.
		/// </summary>
		public modemNumm _numm1 { get; set; }

		public modemNumm _numm2 { get; set; }

		public modemNumm _numm3 { get; set; }

		public modemNumm _numm4 { get; set; }

		public modemNumm _numm5 { get; set; }

		public modemNumm _numm6 { get; set; }

		public byte[] _numm7
		{
			get
			{
				return numm7;
			}
			set
			{
				numm7 = value;
			}
		}

		public byte[] _numm8
		{
			get
			{
				return numm8;
			}
			set
			{
				numm8 = value;
			}
		}

		public string _accessPointName1
		{
			get
			{
				return accessPointName1;
			}
			set
			{
				accessPointName1 = value;
			}
		}

		public string _userNameSIM1
		{
			get
			{
				return userNameSIM1;
			}
			set
			{
				userNameSIM1 = value;
			}
		}

		public string _passwordSIM1
		{
			get
			{
				return passwordSIM1;
			}
			set
			{
				passwordSIM1 = value;
			}
		}

		public string _accessPointName2
		{
			get
			{
				return accessPointName2;
			}
			set
			{
				accessPointName2 = value;
			}
		}

		public string _userNameSIM2
		{
			get
			{
				return userNameSIM2;
			}
			set
			{
				userNameSIM2 = value;
			}
		}

		public string _passwordSIM2
		{
			get
			{
				return passwordSIM2;
			}
			set
			{
				passwordSIM2 = value;
			}
		}

		public ModemGSM(int typeModem)
			: base(typeModem)
		{
			_nummKeyCrypt = 1;
			// One struct value is built and assigned to six properties. Because it is a value
			// type, each property gets its own copy, and a later change to one slot leaves the
			// others alone.
			modemNumm modemNumm = default(modemNumm);
			modemNumm._idCanal = -1;
			_numm1 = modemNumm;
			_numm2 = modemNumm;
			_numm3 = modemNumm;
			_numm4 = modemNumm;
			_numm5 = modemNumm;
			_numm6 = modemNumm;
		}
	}
}
