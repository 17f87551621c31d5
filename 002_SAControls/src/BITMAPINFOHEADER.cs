/*
 * Sequential layout with 2-byte packing reproduces the native 40-byte header field by field, so
 * every offset matches when the header is read from unmanaged memory.
 */
using System.Runtime.InteropServices;

namespace Ixtario.Controls
{
    /// <summary> Заголовок DIB (Win32 BITMAPINFOHEADER), читается Marshal.PtrToStructure из изображения сканера </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class BITMAPINFOHEADER
    {
        public int biSize;
        public int biWidth;
        /// <summary>
        /// By the Win32 convention, a positive height means a bottom-up image and a negative height
        /// means a top-down one.
        /// </summary>
        public int biHeight;
        public short biPlanes;
        public short biBitCount;
        public int biCompression;
        public int biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public int biClrUsed;
        public int biClrImportant;
    }
}
