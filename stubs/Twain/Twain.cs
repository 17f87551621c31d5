// Stand-in for the TWAIN scanner interface TwainLib.Twain (twain_32.dll through the TWAIN data source
// manager): this machine has no TWAIN source. Select and Acquire find nothing, PassMessage hands every
// window message back to the program (TwainCommand.Not) and TransferPictures gives no images.
using System;
using System.Collections;
using System.Windows.Forms;

namespace TwainLib
{
    public class Twain
    {
        private IntPtr hwnd;

        public void Init(IntPtr hwndp)
        {
            hwnd = hwndp;
        }

        /// <summary> Выбор источника (здесь источников нет) </summary>
        public void Select() { }

        /// <summary> Начало сканирования (здесь источника нет) </summary>
        public void Acquire() { }

        public TwainCommand PassMessage(ref Message m)
        {
            return TwainCommand.Not;
        }

        public void CloseSrc() { }

        /// <summary> Дескрипторы DIB отсканированных изображений </summary>
        public ArrayList TransferPictures()
        {
            return new ArrayList();
        }
    }
}
