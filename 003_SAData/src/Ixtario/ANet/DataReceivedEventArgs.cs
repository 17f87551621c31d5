/*
 * Immutable payload pairing a source Guid with received bytes; the array reference is kept as
 * passed, so callers share it.
 */
using System;

namespace Ixtario.ANet
{
	/// <summary>
	/// Information about received data.
	/// </summary>
	public class DataReceivedEventArgs : EventArgs
	{
		private Guid id;
		private byte[] data;

		public Guid Id
		{
			get { return id; }
		}

		public byte[] Data
		{
			get { return data; }
		}

		public DataReceivedEventArgs(Guid sourceId, byte[] sourceData)
		{
			id = sourceId;
			data = sourceData;
		}
	}
}
