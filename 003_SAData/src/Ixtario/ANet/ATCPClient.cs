using System;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using AHash;

namespace Ixtario.ANet
{
	/// <summary>
	/// Represents an outgoing connection
	/// </summary>
	public class ATCPClient : ATCPSocket
	{
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public ATCPClient()
		{
            // The timer only starts after a connection completes (ConnectCallback) or when
            // TestTime is changed. Until then no test packets are sent.
            testTimer = new Timer(testTime);
			testTimer.AutoReset = true;
			testTimer.Elapsed += testTimer_Elapsed;
		}
		/// <summary>
		/// Деструктор класса
		/// </summary>
		~ATCPClient()
		{
			testTimer.Dispose();
			Dispose();
		}

		private Timer testTimer;
		private int testTime = 15000;
		private int testLostMax = 10;

		/// <summary>
		/// Возможность считывать и устанавливать параметры, читаем сразу после создания.
		/// </summary>
		#region public int TestTime
		public int TestTime
		{
			get { return testTime; }
			// Only values from 15000 to 240000 ms are accepted. A real change also enables the
			// timer at once, even with no connection. Setting the current value again does
			// nothing.
			set { if ((testTime != value) && (value <= 240000) && (value >= 15000)) { testTime = value; testTimer.Interval = testTime; testTimer.Enabled = true; } }
		} 
		#endregion


		#region public int LocalPort
		public int LocalPort
		{
			get { return localPort; }
			// Ports outside 1..65535 are ignored. After a connect, ConnectCallback overwrites this
			// with the port the OS actually assigned.
			set { if ((localPort != value) && (value > 0 && value < 65536)) localPort = value; }
		} 
		#endregion


		/// <summary>
		/// Максимальное количество потерянных пакетов, при котором считается, что связь нарушена.
		/// </summary>
		#region public int TestLostMax 
		public int TestLostMax
		{
			get { return testLostMax; }
			// Only 10..60 is accepted; other values keep the previous limit.
			set { if ((testLostMax != value) && (value > 9 && value < 61)) testLostMax = value; }
		}
		#endregion


		/// <summary>
		/// Возникает, когда меняется состояние соединения
		/// </summary>
		public new event EventHandler<EventArgs> OnConnectionStateChange;


		/// <summary>
		/// Запускает соединение. Соединение происходит асинхронно, событие OnConnectionStateChange генерируется после успешного подключения
		/// </summary>
		/// <returns></returns>
		#region public override bool Start()
		public override bool Start()
		{
			isNeedStop = false;
			try
			{
				if (InitSocket())
				{
					// Returns true as soon as the connect is issued, not when it succeeds. The
					// outcome arrives through ConnectCallback as a state-change event or a
					// Restart.
					remoteSock.BeginConnect(Dns.GetHostAddresses(remoteHost), remoteport, ConnectCallback, remoteSock);
					return true;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		/// Разрывает соединение
		/// </summary>
		/// <returns></returns>
		#region public override bool Finish()
		public override bool Finish()
		{
			try
			{
				isNeedStop = true;
				DeInitSocket();
				return true;
			}
			catch
			{
				return false;
			}

		}
		#endregion


		/// <summary>
		/// Инициализация сокета
		/// </summary>
		#region protected override bool InitSocket()
		protected override bool InitSocket()
		{
			try
			{
				// DeInitSocket also stops the timer, resets lostTestCount and raises
				// OnConnectionStateChange, so every Start reports one state change before
				// connecting.
				DeInitSocket(); //На всякий случай
				remoteSock = new TcpClient();
                remoteSock.NoDelay = true;
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		/// Деинициализация сокета
		/// </summary>
		#region protected override bool DeInitSocket()
		protected override bool DeInitSocket()
		{
			try
			{
				testTimer.Enabled = false;
				DeInitAll(); //Деинициализируем сетевые потоки

				//Генерация события смены состояния
				EventHandler<EventArgs> tempEvent = OnConnectionStateChange;
				if (tempEvent != null) tempEvent(this, new EventArgs());

				lostTestCount = 0;
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		/// Отложенный метод нового подключения
		/// </summary>
		/// <param name="ar"></param>
		#region private void ConnectCallback(IAsyncResult ar)
		private void ConnectCallback(IAsyncResult ar)
		{
			try
			{

				remoteSock = (TcpClient)ar.AsyncState;

				remoteSock.EndConnect(ar);

				WorkingStream = remoteSock.GetStream();
				WorkingStream.WriteTimeout = 5000;

				var tempIP = (IPEndPoint)remoteSock.Client.LocalEndPoint;
				localPort = tempIP.Port;
				localHost = tempIP.Address.ToString();


				EventHandler<EventArgs> tempEvent = OnConnectionStateChange;
				if (tempEvent != null) tempEvent(this, new EventArgs());

				var rnd = new Random();
                var test = rnd.Next(0, 255);
                var data = Convert.ToByte(test);
                // The greeting carries one random byte from 0 to 254, which always fits
                // Convert.ToByte. It is sent before the read loop starts.
                SendData(ATCPSocket.CreatePocket(TypeOfPocket.Greeting, new[] { data }));

				
				ReadBuffer = new byte[remoteSock.ReceiveBufferSize];
				tempState = new ReadWriteState(WorkingStream, ReadBuffer, remoteSock, true);
				WorkingStream.BeginRead(ReadBuffer, 0, ReadBuffer.Length, ReadCallBack, tempState);

				// Enabled last, so test packets only go out once reading is running.
				testTimer.Enabled = true;
			}
			catch
			{
				// Any failure while connecting or setting up the streams ends in Restart.
				Restart();
			}
		}
		#endregion


		/// <summary>
		/// Генерация пустых пакетов
		/// </summary>
		#region private void testTimer_Elapsed(object sender, ElapsedEventArgs e)
		private void testTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// The timer auto-resets. It is switched off while a test packet is sent so ticks
			// cannot overlap, then switched back on.
			testTimer.Enabled = false;

			// The post-increment compares the old count. With defaults (10, 15000 ms), if nothing
			// resets lostTestCount, ticks 1..10 send test packets and tick 11, about 165 s in,
			// restarts.
			if (lostTestCount++ < testLostMax)
			{
				var rnd = new Random();
			    var test = rnd.Next(0, 255);
				var data = Convert.ToByte(test);
                SendData(ATCPSocket.CreatePocket(TypeOfPocket.Test, new[] { data }));
                testTimer.Enabled = true;
			}
			else
			{
				lostTestCount = 0;
				Restart();
			}
		}
        #endregion
	}
}
