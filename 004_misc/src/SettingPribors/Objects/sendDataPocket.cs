/*
 * Sends the stored write packet through the serial port and turns any exception into a false
 * result.
 */
using ServerPort;

namespace SettingPribors.Objects
{
	internal class sendDataPocket : ObjPockets
	{
		public sendDataPocket(byte[] pocket)
			: base(pocket)
		{
		}

		public override bool ExecuteSend(cSerialPort sPort)
		{
			bool result = false;
			try
			{
				sPort.Write(ref pocket);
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
