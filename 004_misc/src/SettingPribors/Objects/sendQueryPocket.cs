/*
 * Sends the seven-byte query frame built by the base constructor and returns false if writing
 * throws.
 */
using ServerPort;

namespace SettingPribors.Objects
{
	internal class sendQueryPocket : ObjPockets
	{
		public sendQueryPocket(int nummPocket)
			: base(nummPocket)
		{
		}

		public override bool ExecuteSend(cSerialPort sPort)
		{
			bool result = false;
			try
			{
				sPort.Write(ref b);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}
	}
}
