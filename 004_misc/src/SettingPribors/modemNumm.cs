/*
 * Struct for one modem number entry. Each property reads and writes the public field of the same
 * name, so both routes change the same storage. ToString returns numm, which is null in a default
 * value.
 */
namespace SettingPribors
{
	public struct modemNumm
	{
		public int idKodCanal;

		public string numm;

		public int idCanal;

		public int idKodState;

		public int _idKodCanal
		{
			get
			{
				return idKodCanal;
			}
			set
			{
				idKodCanal = value;
			}
		}

		public string _numm
		{
			get
			{
				return numm;
			}
			set
			{
				numm = value;
			}
		}

		public int _idCanal
		{
			get
			{
				return idCanal;
			}
			set
			{
				idCanal = value;
			}
		}

		public int _idKodState
		{
			get
			{
				return idKodState;
			}
			set
			{
				idKodState = value;
			}
		}

		public modemNumm(int idKodCanal, string numm, int idCanal, int idKodState)
		{
			this.idKodCanal = idKodCanal;
			this.numm = numm;
			this.idCanal = idCanal;
			this.idKodState = idKodState;
		}

		public override string ToString()
		{
			return numm;
		}
	}
}
