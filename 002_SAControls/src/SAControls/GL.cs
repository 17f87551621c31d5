/*
 * Static helpers for a Windows Forms control library. They compute a point's angle around a
 * rectangle's center, build a rectangle from two corners, convert strings with Cyrillic letters to
 * single-byte arrays and back, load cursors through user32, and shrink a bitmap to its smallest
 * encoding. The methods share no state. ToAsciiArray and AsciiArrayToString use the same 848
 * offset, so Cyrillic letters survive a round trip, and FromAsciiArray turns ToAsciiArray output
 * into escaped hex text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace Ixtario
{
    public class GL
    {
        //Методы для работы с аппаратной графикой
        [DllImport("User32.dll")]
        private static extern IntPtr LoadCursorFromFile(String str);
        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconFromResourceEx(byte[] pbIconBits, uint cbIconBits, bool fIcon, uint dwVersion, int cxDesired, int cyDesired, uint uFlags);

        /// <summary>
        /// Returns degrees in [0, 360) measured clockwise from straight up around the rectangle's
        /// center, since screen Y grows downward. A point right of the center gives 90 and one
        /// below gives 180. With flULCorner, the direction toward the upper-left corner becomes 0.
        /// </summary>
        public static float CalcAngle(Rectangle r, Point p, bool flULCorner)
        {
            double x = 0;
            //Расчёт угла с учётом левого верхнего угла как положения отсчёта
            double ulan = 0;
            int a = (r.X + r.Width / 2);
            int b = (r.Y + r.Height / 2);
            int c = p.X - a /*Горизонтальный катет*/;
            int d = p.Y - b /*Вертикальный катет*/;
            if (flULCorner == true)
            {
                // For a 100x100 rectangle at the origin, the center is (50,50) and ulan = 360 - 45
                // = 315. A point at (100,50) then yields (90 - 315 + 360) % 360 = 135.
                ulan = 360.0 - 
                    (Math.Atan((double)Math.Abs(r.X - a) / 
                               Math.Abs(r.Y - b)) * 180 / Math.PI);
            }

            // Each quadrant takes atan of the ratio that keeps the result within its 90-degree
            // span. The sign pair picks the base angle, and the Abs calls make both legs positive
            // first.
            if (c > 0 && d > 0)
            {
                c = Math.Abs(c);
                d = Math.Abs(d);
                x = 90.0 + (Math.Atan((double)d / c) * 180 / Math.PI);
            }
            else if (c < 0 && d > 0)
            {
                c = Math.Abs(c);
                d = Math.Abs(d);
                x = 270.0 - (Math.Atan((double)d / c) * 180 / Math.PI);
            }
            else if (c < 0 && d < 0)
            {
                c = Math.Abs(c);
                d = Math.Abs(d);
                x = 360.0 - (Math.Atan((double)c / d) * 180 / Math.PI);
            }
            else if (c > 0 && d < 0)
            {
                c = Math.Abs(c);
                d = Math.Abs(d);
                x = 0.0 + (Math.Atan((double)c / d) * 180 / Math.PI);
            }
            else if (c > 0 && d == 0)
            {
                x = 90.0;
            }
            else if (c < 0 && d == 0)
            {
                x = 270.0;
            }
            else if (c == 0 && d > 0)
            {
                x = 180.0;
            }
            else if (c == 0 && d < 0)
            {
                x = 0.0;
            }
            else if (c == 0 && d == 0)
            {
                // A point exactly at the center has no direction and is treated as 0.
                x = 0.0;
            }
            // Adding 360 keeps the dividend positive, so the remainder stays in [0, 360).
            float k = (float)((x - ulan + 360.0) % 360.0);
            return k;
        }

        //Методы для расчётов
        public static Rectangle CalcRectangle(int x1, int y1, int x2, int y2)
        {
            int xr;
            int yr;
            int wr;
            int hr;
            // Orders each coordinate pair so the rectangle always has a positive size, whichever
            // way the corners were given.
            if (x2 - x1 > 0)
            {
                xr = x1;
                wr = x2 - x1;
            }
            else if (x2 - x1 < 0)
            {
                xr = x2;
                wr = x1 - x2;
            }
            else
            {
                xr = x1;
                wr = 1;
            }
            if (y2 - y1 > 0)
            {
                yr = y1;
                hr = y2 - y1;
            }
            else if (y2 - y1 < 0)
            {
                yr = y2;
                hr = y1 - y2;
            }
            else
            {
                yr = y1;
                hr = 1;
            }
            // Enforces a minimum of 10 on each side, which also overrides the 1 set for equal
            // coordinates. For (30,40) to (10,45), the result is X=10, W=20, Y=40, H=10.
            if (wr < 10) wr = 10;
            if (hr < 10) hr = 10;
            Rectangle r = new Rectangle(xr, yr, wr, hr);
            return r;
        }

        public static byte[] ToAsciiArray(string str)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            // ASCIIEncoding gives one byte per char, so this only sizes the array; the loop
            // overwrites every slot.
            byte[] encodedBytes = ascii.GetBytes(str);
            // Ё/ё become Е/е before mapping. The replacement keeps the string length, so indices
            // still match the array.
            str = str.Replace("Ё", "Е");
            str = str.Replace("ё", "е");
            for (int i = 0; i < str.Length; i++)
            {
                int index32 = Char.ConvertToUtf32(str, i);
                if (index32 >= 1025 && index32 <= 1105)
                {
                    // Code points 1025..1105 are shifted down by 848. For example, А (1040)
                    // becomes 192 and я (1103) becomes 255.
                    encodedBytes[i] = (byte)(Char.ConvertToUtf32(str, i) - 848);
                }
                else
                {
                    encodedBytes[i] = (byte)Char.ConvertToUtf32(str, i);
                }
            }
            return encodedBytes;
        }

        public static string FromAsciiArray(byte[] ascii)
        {
            string str = "";
            for (int i = 0; i < ascii.Length; i++)
            {
                // Each byte becomes a backslash, an apostrophe and two uppercase hex digits. For
                // example, byte 192 produces \'C0.
                str += "\\\'" + BitConverter.ToString(ascii, i, 1);
            }
            return str;
        }

        public static string AsciiArrayToString(byte[] ascii)
        {
            string str = "";
            for (int i = 0; i < ascii.Length; i++)
            {
                int index32;
                // Reverses the 848 shift for bytes from 177 up, so 192 maps back to А (1040).
                if (ascii[i] >= 177 && ascii[i] <= 177 + 80) index32 = ascii[i] + 848;
                else index32 = ascii[i];
                str += Char.ConvertFromUtf32(index32);
            }
            return str;
        }

        public static Cursor AdvancedCursors(string filename)
        {
            IntPtr ptrCursor = LoadCursorFromFile(filename);
            IntPtr incorrect = System.IntPtr.Zero;
            // A zero handle means the file could not be loaded as a cursor, and the default cursor
            // is used instead.
            if (!incorrect.Equals(ptrCursor)) return new Cursor(ptrCursor);
            else return Cursors.Default;
        }

        public static Cursor AdvancedCursorsFromEmbededResources(byte[] resource) 
        {
            // fIcon = false asks for a cursor, and 0x00030000 is the format version the API
            // expects. A zero handle falls back to the default cursor.
            IntPtr ptrCursor = CreateIconFromResourceEx(resource, (uint)resource.Length, false, 0x00030000, 0, 0, 0);
            IntPtr incorrect = System.IntPtr.Zero;
            if (!incorrect.Equals(ptrCursor)) return new Cursor(ptrCursor);
            else
            {
                return Cursors.Default;
            }
        }

        public static byte[] BMPtoMinArr(Bitmap bm)
        {
            MemoryStream[] ms = new MemoryStream[3];
            ms[0] = new MemoryStream();
            bm.Save(ms[0], System.Drawing.Imaging.ImageFormat.Jpeg);
            ms[1] = new MemoryStream();
            bm.Save(ms[1], System.Drawing.Imaging.ImageFormat.Png);
            ms[2] = new MemoryStream();
            bm.Save(ms[2], System.Drawing.Imaging.ImageFormat.Gif);

            int less = 0;
            // Picks the smallest of the JPEG, PNG and GIF encodings. On equal sizes, JPEG wins
            // over PNG, and PNG wins over GIF.
            if (ms[0].Length <= ms[1].Length && ms[0].Length <= ms[2].Length) less = 0;
            else if (ms[1].Length <= ms[0].Length && ms[1].Length <= ms[2].Length) less = 1;
            else if (ms[2].Length <= ms[0].Length && ms[2].Length <= ms[1].Length) less = 2;

            byte[] arr = new byte[ms[less].Length];
            arr = ms[less].ToArray();
            // All three streams are disposed only after the chosen one has been copied out.
            ms[0].Dispose();
            ms[1].Dispose();
            ms[2].Dispose();

            return arr;
        }
    }
}
