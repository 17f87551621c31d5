/*
 * Native entry points from ole32, ntdll and oleaut32, exposed as raw P/Invoke declarations whose
 * int results callers must check themselves.
 */
namespace AForge.Video.DirectShow.Internals
{
    internal static class Win32
    {
        /// <summary>
        /// Creates a COM bind context; reserved must be zero, and the result is an HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ole32.dll", CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false)]
        public static extern int CreateBindCtx(int reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

        /// <summary>
        /// Parses a Unicode display name into a moniker; pchEaten returns how many characters were
        /// consumed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ole32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false)]
        public static extern int MkParseDisplayName(System.Runtime.InteropServices.ComTypes.IBindCtx pbc, string szUserName, ref int pchEaten, out System.Runtime.InteropServices.ComTypes.IMoniker ppmk);

        [System.Runtime.InteropServices.DllImport("ntdll.dll", CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false)]
        public static extern int memcpy(int dst, int src, int count);

        /// <summary>
        /// Shows a modal property-sheet dialog for the object passed in ppUnk; lpPageClsID points
        /// to cPages CLSIDs.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("oleaut32.dll", CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false)]
        public static extern int OleCreatePropertyFrame(System.IntPtr hwndOwner, int x, int y, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string caption, int cObjects, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref object ppUnk, 
            int cPages, System.IntPtr lpPageClsID, int lcid, int dwReserved, System.IntPtr lpvReserved);
    }
}
