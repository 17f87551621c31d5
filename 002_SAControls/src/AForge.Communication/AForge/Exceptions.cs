using System;
using System.Net.Sockets;

namespace AForge
{
	/// <summary>
	/// Exception, which is raised on communication connection failures.
	/// </summary>
	public class ConnectionFailedException : Exception
	{
		/// <summary>
		/// Exception with specified message.
		/// </summary>
		public ConnectionFailedException( string message )
			: base( message ) { }
            }

		/// <summary>
		/// Exception, which is raised on communication connection failures.
		/// </summary>
	public class ConnectionLostException : Exception
	{
		/// <summary>
		/// Exception with specified message.
		/// </summary>
		public ConnectionLostException( string message )
			: base( message ) { }
            }

		/// <summary>
		/// Exception, which is raised on communication connection failures.
		/// </summary>
	public class NotConnectedException : Exception
	{
		/// <summary>
		/// Exception with specified message.
		/// </summary>
		public NotConnectedException( string message )
			: base( message ) { }
            }
}
