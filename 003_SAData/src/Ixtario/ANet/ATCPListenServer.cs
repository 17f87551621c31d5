using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Ixtario.ANet
{
	/// <summary>
	/// Represents a listener, who's waits for an attempt to connect
	/// </summary>
	public class ATCPListenServer : ATCPSocket
	{

		#region Поля-члены класса TCPListenServer

		private List<IPAddress> allowRemoteIP = new List<IPAddress>();	//Список адресов разрешенных удаленных хостов
		private List<TcpListener> ListenSock = new List<TcpListener>(); //Собственно, пул слушателей
		private bool isListen;

		#endregion

		#region Деструктор класса
		~ATCPListenServer()
		{
			foreach (TcpListener tempSock in ListenSock)
			{
				tempSock.Stop();
			}

			Dispose();
		}
		#endregion

		#region Методы класса

		/// <summary>
		/// Инициализация сокета
		/// </summary>
		#region protected override bool InitSocket()
		protected override bool InitSocket()
		{
			try
			{
				//Если не указали адреса с которыйх можно подключатся, слушаем все входящие
				if (localIP.Count == 0)
				{
					AddListenHost(IPAddress.Any.ToString(), localPort);
					AddListenHost(IPAddress.IPv6Any.ToString(), localPort);
				}

				//Если указали адреса с которыйх будем слушать
				if (localIP.Count != 0)
				{
					DeInitSocket(); //На всякий случай

					// Создаем сокет
					for (int i = 0; i < localIP.Count; i++)
					{
						try
						{
							ListenSock.Add(new TcpListener(localIP[i]));
						}
						catch (Exception exp)
						{						
							Console.WriteLine("Ошибка в InitSocket:" + exp.Message);
						}
					}
					return true;
				}

				return false; //Никуда не смогли прислушаться...
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		/// Деинициализация сокета слушателя
		/// </summary>
		#region protected override bool DeInitSocket()
		protected override bool DeInitSocket()
		{
			try
			{
				for (int i = 0; i < ListenSock.Count; i++)
				{
					ListenSock[i].Stop();
				}

				ListenSock.Clear();
				ListenSock.TrimExcess();

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		///   Запускает асинхронный цикл прослушки
		/// </summary>
		#region public override bool Start()
		public override bool Start()
		{
			isNeedStop = false;
			try
			{
				if (InitSocket())
				{
					for (int i = 0; i < ListenSock.Count; i++)
					{
						ListenSock[i].Start();

						//Растаскиваем IP данные...
						var tempIP = (IPEndPoint)ListenSock[i].LocalEndpoint;
						localPort = tempIP.Port;
						localHost = tempIP.Address.ToString();

						ListenSock[i].BeginAcceptTcpClient(AcceptTcpClientCallback, ListenSock[i]);
					}

					isListen = true;
				}
			}
			catch
			{
				isListen = false;
			}

			return isListen;
		}
		#endregion


		/// <summary>
		/// Finalize TCP listening (close all asyncronious structures 
		/// </summary>
		#region public override bool Finish()
		public override bool Finish()
		{
			try
			{
				isNeedStop = true;

				DeInitSocket();
				isListen = false;
			}
			catch
			{
				isListen = true; //Если нельзя деинициализировать,то...уже и так подключаемся...(хотя мы и не подключаемся)
			}
			return !isListen;
		}
		#endregion


		/// <summary>
		/// Отложенный метод нового подключения
		/// </summary>
		/// <param name="ar"></param>
		#region private void AcceptTcpClientCallback(IAsyncResult ar)
		private void AcceptTcpClientCallback(IAsyncResult ar)
		{
			int i = -1; //зарезервированная переменная для вычисления адреса локального сокетаю

			try
			{
				var lisensock = (TcpListener)ar.AsyncState; //Передали данные асинхронным способом

				//Модифицируем и открываем удаленный сокет
				i = ListenSock.FindIndex(bk => ((IPEndPoint)bk.LocalEndpoint).Address.ToString() == ((IPEndPoint)lisensock.LocalEndpoint).Address.ToString()
											   && ((IPEndPoint)bk.LocalEndpoint).Port == ((IPEndPoint)lisensock.LocalEndpoint).Port);
				var acceptedSock = lisensock.EndAcceptTcpClient(ar);

				//Пытаемся определить с какого удаленного хоста коммуницируем
				var tempIP = (IPEndPoint)acceptedSock.Client.RemoteEndPoint;

				//Фильтрация подключений по IP
				var isallow = true;
				if (allowRemoteIP.Count > 0)
				{
					isallow = false;
					for (int io = 0; io < allowRemoteIP.Count; io++)
					{
						if (allowRemoteIP[io].ToString() != tempIP.Address.ToString()) continue;
						isallow = true;
						break;
					}
				}

				acceptedSock.NoDelay = true;
				var tempws = acceptedSock.GetStream();
                tempws.WriteTimeout = 5000;

				//инициализация опрашивальщика потока
				var tempBuffer = new byte[acceptedSock.ReceiveBufferSize];
								
				try
				{
					//Смотрим отфильтровали ли IP этого удаленного хоста
					if (isallow) 
					{
						var tempObj = new ReadWriteState(tempws, tempBuffer, acceptedSock, true);
						tempws.BeginRead(tempBuffer, 0, tempBuffer.Length, ReadCallBack, tempObj);
					}
					else
					{
						var refuser = new ATCPListenServer(); //отказ - именно этому подключению, не через общие поля
						refuser.remoteSock = acceptedSock;
						refuser.WorkingStream = tempws;
						refuser.SendData(ATCPSocket.CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidIP));
						refuser.Dispose();
						acceptedSock.Close();
						acceptedSock = null;
					} 

				}
				catch (Exception exp)
				{
						Console.WriteLine("Ошибка в AcceptTcpClientCallback:" + exp.Message);			
				}

			}

			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в AcceptTcpClientCallback:" + exp.Message);
			}
			finally
			{
				//Перезапускаем асинхронный поток работы с удаленным хостом
				if (i >= 0 && !isNeedStop)
				{
					try
					{
						ListenSock[i].BeginAcceptTcpClient(AcceptTcpClientCallback, ListenSock[i]);
					}
					catch (Exception exp)
					{
						Console.WriteLine("Ошибка в AcceptTcpClientCallback:" + exp.Message);
					}
				}
			}

		}
		#endregion


		/// <summary>
		/// Всегда вызывается после окончания чтения входного потока данных.
		/// </summary>
		/// <param name="ar"></param>
		#region protected override void ReadCallBack(IAsyncResult ar)
		[MethodImpl(MethodImplOptions.Synchronized)] //приветствия подключений разбираются по одному: состояние разбора (tempState, pockets, pocket) общее
		protected override void ReadCallBack(IAsyncResult ar)
		{
			tempState = (ReadWriteState)ar.AsyncState;

			int tempbr = 0;
			try
			{
				tempbr = tempState.WorkingStream.EndRead(ar);
				lastPocketTime = DateTime.Now;
			}
			catch{}

			if (tempbr > 0) /* и работаем, пока не прервем подачу данных или вызовем закрытие объекта */
			{
				while (true)
				{
					tempState.CountReadBytes = tempbr;

					pockets.Add(tempState.ReadBuffer);
					tempbr = 0;

					pocket = GetPocket();
					if (pocket.Length <= 0) break;

					FillPocket(pocket);
					if (pocketLength != pocketSeek || pocketLength <= 0 || pocketSeek <= 0) break;

					remoteSock = tempState.RemoteSock;
					DataProcessing(pocket, tempState.RemoteSock, tempState.WorkingStream);

					pocketSeek = 0;
					pocketLength = 0;
					pocket = null;
				}
			}
		}
		#endregion

		#endregion

		#region Получение и установка свойств класса


		#region public List<IPEndPoint> LocalHost

		public int CountAllowHosts
		{
			get { return allowRemoteIP.Count; }
		}

		public void ClearAllowRemoteHosts()
		{
			allowRemoteIP.Clear();
			allowRemoteIP.TrimExcess();
		}
		#endregion 

		public void ClearListenHosts()
		{
			Finish();
			localIP.Clear();
			localIP.TrimExcess();
		}

		/// <summary>
		/// Удалить локальный IP из списка для прослушивания
		/// </summary>
		/// <param name="host">Локальный IP удаляемый, может быть как DNS так и числовой, если не указывать, то All</param>
		#region public void DeleteLocalHost(string host)
		public void DeleteListenHost(string host)
		{
			try
			{
				var hosts = Dns.GetHostAddresses(host);
				
				foreach(var curip in hosts)
				{
					var ip = localIP.Find(bk => bk.Address.ToString() == curip.ToString());

					if (ip != null)
					{
						//удаляем из списка прослушки.
						TcpListener lis = ListenSock.Find(bk => ((IPEndPoint)bk.LocalEndpoint).Address.ToString() == curip.ToString());
						if (lis != null)
						{
							lis.Stop();
							ListenSock.Remove(lis);
						}
						localIP.Remove(ip);
					}
				}
			}
			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в DeleteListenHost:" + exp.Message);
			}
		}
		#endregion


		/// <summary>
		/// удалить IP из списка разрешенных
		/// </summary>
		/// <param name="host">IP разрешенный удаляемый, может быть как DNS так и числовой, если не указывать, то All</param>
		#region public void DeleteAllowRemoteHost(string host)
		public void DeleteAllowRemoteHost(string host)
		{
			try
			{
				var hosts = Dns.GetHostAddresses(host);

				foreach(var curip in hosts)
				{
					var ip = allowRemoteIP.Find(bk => bk.ToString() == curip.ToString());
					if (ip != null) allowRemoteIP.Remove(ip);
				}
				
			}
			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в DeleteAllowRemoteHost:" + exp.Message);
			}
		}
		#endregion


		/// <summary>
		/// Добавить IP в список разрешенных
		/// </summary>
		/// <param name="host">удаленный IP разрешенный к коммуницированию, может быть как DNS так и числовой, если не указывать, то All</param>
		#region public void AddAllowRemoteHost(string host)
		public void AddAllowRemoteHost(string host)
		{
			try
			{
				var hosts = Dns.GetHostAddresses(host);

				foreach(var curip in hosts)
				{
					var ip = allowRemoteIP.Find(bk => bk.ToString() == curip.ToString());
					if (ip == null) allowRemoteIP.Add(curip);
				}
			}
			catch (Exception exp)
			{
				Console.WriteLine("Ошибка в AddAllowRemoteHost:" + exp.Message);
			}
		}

		public void AddAllowRemoteHosts(DataTable source)
		{
			if (source.Rows.Count == 0) return;
			foreach (DataRow dr in source.Rows)
			{
				AddAllowRemoteHost(Convert.ToString(dr[0]));
			}
		}
		#endregion


		/// <summary>
		/// Только чтение, Список локальных IP адресов
		/// </summary>
		#region public List<IPEndPoint> LocalHost
		public List<IPEndPoint> LocalHost
		{
			get
			{
				return localIP;
			}

		}
		#endregion


		/// <summary>
		/// Добавить IP для прослушки
		/// </summary>
		#region public void AddLocalHost(string host)
		public void AddListenHosts(DataTable source)
		{
			if (source.Rows.Count == 0) return;
			foreach (DataRow dr in source.Rows)
			{
				AddListenHost(Convert.ToString(dr[0]), Convert.ToInt32(dr[1]));
			}
		}

		public void AddListenHost(string host, int port)
		{
			if (String.IsNullOrEmpty(host) || String.IsNullOrWhiteSpace(host))
			{
				host = Dns.GetHostName();
			}

			if (port <= 0 || port >= 65536) return;

			var ipaddr = GetIPAddressList(host);
			if (ipaddr.Count == 0) return;

			foreach (var ip in ipaddr)
			{
				var exists = localIP.Exists(bk =>
					{
						if (bk.Address.ToString() == ip.ToString() && bk.Port == port)
						{
							return true;
						}
						return false;
					});

				if (!exists) localIP.Add(new IPEndPoint(ip, port));
			}
		}
	    #endregion


		/// <summary>
		/// Только Чтение, сервер слушает ?
		/// </summary>
		#region public bool IsListen
		public bool IsListen
		{
			get
			{
				return isListen;
			}
		}
        #endregion

        #endregion
	}

}
