/*
 * Base for packets sent over cSerialPort. One constructor builds a seven-byte read query; the
 * other wraps a ready-made write packet.
 */
using ServerPort;

namespace SettingPribors.Objects
{
	internal class ObjPockets
	{
		internal byte[] b;

		private int nummPocket;

		internal byte[] pocket;

		public string action;

		public ObjPockets(int nummPocket)
		{
			b = new byte[7];
			b[0] = 7;
			b[1] = byte.MaxValue;
			b[2] = 61;
			b[3] = 0;
			b[4] = 0;
			// The byte cast keeps only the low eight bits, so 300 becomes 44.
			b[5] = (byte)nummPocket;
			// The checksum covers the first six bytes and fills the last one.
			b[6] = (byte)actionPocket.calcCheckSumm(b);
			action = "read";
		}

		public ObjPockets(byte[] pocket)
		{
			this.pocket = pocket;
			nummPocket = pocket[5];
			action = "write";
		}

		public virtual bool ExecuteSend(cSerialPort sPort)
		{
			return false;
		}
	}
}
