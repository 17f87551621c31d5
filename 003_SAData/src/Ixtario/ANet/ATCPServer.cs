/*
 * Wraps an already-connected TcpClient and its NetworkStream as one connection object. The full
 * constructor stores ids and flags, records both endpoints, sends an Acknowledge GreetingYes
 * packet, then starts the asynchronous read loop that the inherited ReadCallBack continues. Finish
 * and failed setup both go through DeInitSocket, which releases the streams and raises
 * OnConnectionStateChange. The event is declared with new, so handlers attached through an
 * ATCPSocket reference are not raised by this class.
 */
using System;
using System.Net;
using System.Net.Sockets;
using AHash;

namespace Ixtario.ANet
{
	/// <summary>
	/// Represents remote connection
	/// </summary>
	public class ATCPServer : ATCPSocket
	{
		#region Поля-члены класса TCPServer

		/// <summary>
		/// Уникальный ID экземпляра
		/// </summary>
		public int IDInstance;

		#endregion

		#region События класса

		/// <summary>
		/// Connection or disconnection event.
		/// </summary>
		public new event EventHandler<EventArgs> OnConnectionStateChange;

		#endregion

        #region Конструкторы класса

		public ATCPServer(TcpClient RemoteSock, NetworkStream WorkingStream, int suid, int cuid, bool isZip, bool isCrypto, AlgoritmHash hash, int id)
		{
			try
			{
				this.cuid = cuid;
				this.suid = suid;
				this.isZip = isZip;
				this.isCrypto = isCrypto;
				this.hash = (HashAlgoritm)hash;

				remoteSock = RemoteSock;
				this.WorkingStream = WorkingStream;

				// The local endpoint comes from the accepted socket itself, so LocalPort reports
				// the port actually in use.
				var tempIP = (IPEndPoint)RemoteSock.Client.LocalEndPoint;
				localPort = tempIP.Port;
				localHost = tempIP.Address.ToString();

				tempIP = (IPEndPoint)RemoteSock.Client.RemoteEndPoint;
				remoteport = tempIP.Port;
				remoteHost = tempIP.Address.ToString();

				// The acknowledgement goes out before BeginRead is issued, so the peer hears the
				// reply before any incoming data is processed.
				SendData(ATCPSocket.CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.GreetingYes));

				// The buffer matches the socket's receive buffer size, and tempState carries the
				// stream, buffer and socket into ReadCallBack.
				ReadBuffer = new byte[remoteSock.ReceiveBufferSize];
				tempState = new ReadWriteState(WorkingStream, ReadBuffer, remoteSock, true);
				WorkingStream.BeginRead(ReadBuffer, 0, ReadBuffer.Length, ReadCallBack, tempState);
			}
			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в ATCPServer:" + exp.Message);
			    // Any failure in setup tears the connection down through Finish, which also raises
			    // the state-change event.
			    Finish();
			}
		}

		public ATCPServer(int id, int suid, int cuid)
		{
			try
			{
				// This constructor stores only the ids and opens no socket.
				IDInstance = id; //Уникальный индентификатор, исключительно для работы в ответвлениях классов
				this.cuid = cuid; //Уникальный ID клиента
				this.suid = suid; //Уникальный ID сервера
			}
			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в ATCPServer:" + exp.Message);
			}
		}

    #endregion

        #region Методы класса ATCPServer

		/// <summary>
		/// Stop remote connection 
		/// </summary>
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

		/// <summary>
		/// Инициализация сокета
		/// </summary>
		#region protected override bool InitSocket()
		protected override bool InitSocket()
		{
			try
			{
				// Releasing first means a repeated call drops the old socket and streams before a
				// new TcpClient replaces them; NoDelay turns off send coalescing.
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
				DeInitAll();
				// The handler is copied to a local first, so an unsubscribe between the null check
				// and the call cannot leave a null delegate.
				EventHandler<EventArgs> tempEvent = OnConnectionStateChange;
				if (tempEvent != null)
				{
					tempEvent(this, new EventArgs());
				}

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

        #endregion

        #region Получение и установка свойств класса

		/// <summary>
		/// Возможность считывать и устанавливать параметры, читаем сразу после создания.
		/// </summary>
		#region public int LocalPort
		public int LocalPort
		{
			get { return localPort; }
			// Values outside 1..65535 are ignored; for example, 0 or 70000 leave localPort
			// unchanged.
			set { if ((localPort != value) && (value > 0 && value < 65536)) localPort = value; }
		}
		#endregion

        #endregion
	}
}
