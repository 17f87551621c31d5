using System;
using System.Runtime.InteropServices;

namespace TwainLib
{
    public enum TwainCommand
    {
        /// <summary>
        /// Not is -1, which keeps it separate from Null at zero.
        /// </summary>
        Not = -1,
        Null = 0,
        TransferReady = 1,
        CloseRequest = 2,
        CloseOk = 3,
        DeviceEvent = 4
    }

    [Flags]
    internal enum TwDG : short
    {
        /// <summary>
        /// So we know which DG is supported
        /// </summary>
        Control = 0x0001,
        /// <summary>
        /// So we know which DG is supported
        /// </summary>
        Image = 0x0002,
        /// <summary>
        /// So we know which DG is supported
        /// </summary>
        Audio = 0x0004
    }

    /// <summary>
    /// Pack = 2 follows TWAIN two-byte alignment. Changing it moves Message relative to EventPtr.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct TwEvent
    {
        public IntPtr EventPtr;
        public Int16 Message;
    }
}
