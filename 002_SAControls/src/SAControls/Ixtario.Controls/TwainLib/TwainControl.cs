using System;

namespace TwainLib
{
    /// <summary>
    /// These are TWAIN container codes sent as 16-bit values. Keep them as the standard defines.
    /// </summary>
    internal enum TwOn : short
    {
        Array = 0x0003,
        Enum = 0x0004,
        One = 0x0005,
        Range = 0x0006,
        DontCare = -1,
    }

    /// <summary>
    /// These are standard TWAIN capability IDs. Image capabilities start at 0x0100.
    /// </summary>
    internal enum TwCap : short
    {
        ///<summary>Number of images to transfer (defaults 1)</summary>
        XferCount = 0x0001,

        ///<summary>Compression (defaults none)</summary>
        ICompression = 0x0100,

        ///<summary>Image pixels (defaults bw silhouette)</summary>
        IPixelType = 0x0101,

        ///<summary>Size measurement (defaults inches)</summary>
        IUnits = 0x0102,

        ///<summary>Data transfer mechanism (defaults memory)</summary>
        IXferMech = 0x0103,
    }
}
