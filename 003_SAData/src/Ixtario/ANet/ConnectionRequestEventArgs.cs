/*
 * Immutable description of a connection request: the socket, its stream, the two ids and both
 * endpoints, all fixed when the object is built.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Ixtario.ANet
{
	/// <summary>
	/// Information about connection request.
	/// </summary>
	public class ConnectionRequestEventArgs : EventArgs
	{
		private TcpClient socket;
		private NetworkStream nstream;
		private IPEndPoint localPoint;
		private IPEndPoint remotePoint;
		private int suid;
		private int cuid;

		public TcpClient Socket
		{
			get { return socket; }
		}

		public NetworkStream NStream
		{
			get { return nstream; }
		}
		public IPEndPoint LocalPoint
		{
			get { return localPoint; }
		}

		public IPEndPoint RemotePoint
		{
			get { return remotePoint; }
		}

		public int Suid
		{
			get { return suid; }
		}

		public int Cuid
		{
			get { return cuid; }
		}

		public ConnectionRequestEventArgs(int suid, int cuid, TcpClient socket, NetworkStream st)
		{
            // Both endpoints are read from socket.Client at construction, so the socket must
            // already be connected, and the stored values do not change if it later closes.
            var temp = (IPEndPoint)socket.Client.LocalEndPoint;
            localPoint = temp;

            temp = (IPEndPoint)socket.Client.RemoteEndPoint;
            remotePoint = temp;

			this.suid = suid;
			this.cuid = cuid;

		    this.socket = socket;
			nstream = st;
		}
	}
}
