using System;
using System.IO.Ports;

namespace ServerPort
{
	/// <summary>
	/// Последовательный порт прибора
	/// </summary>
	public class cSerialPort
	{
		private SerialPort port;

		public bool Open(string portName)
		{
			try
			{
				// 9600 baud, 8N1; the short ReadTimeout bounds how long a waiting Read blocks when
				// the device is silent.
				port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
				port.ReadTimeout = 100;
				port.WriteTimeout = 500;
				port.Open();
				return port.IsOpen;
			}
			catch
			{
				return false;
			}
		}

		public void Close()
		{
			if (port != null && port.IsOpen)
			{
				port.Close();
			}
		}

		// ошибки порта (прибор отключён) не выбрасываются: их замечает следующий Read (isConnect = false)
		public void ClearBuffer()
		{
			try
			{
				port.DiscardInBuffer();
				port.DiscardOutBuffer();
			}
			catch
			{
			}
		}

		public void Write(ref byte[] pocket)
		{
			try
			{
				port.Write(pocket, 0, pocket.Length);
			}
			catch
			{
			}
		}

		// читает пришедшие байты, buffer укорачивается до их числа;
		// wait - ждать ответа до ReadTimeout; при ошибке порта isConnect = false
		public void Read(ref byte[] buffer, ref bool isConnect, bool wait)
		{
			int count = 0;
			try
			{
				if (wait || port.BytesToRead > 0)
				{
					// Returns whatever has arrived, possibly fewer bytes than buffer.Length.
					count = port.Read(buffer, 0, buffer.Length);
				}
			}
			catch (TimeoutException)
			{
			}
			catch
			{
				isConnect = false;
			}
			// After a timeout or error count is 0, so buffer becomes empty.
			Array.Resize(ref buffer, count);
		}
	}
}
