using System;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Поле ввода IP-адреса или DNS-имени
    /// </summary>
    public class IPDNS : TextBox
    {
        /// <summary>
        /// делегат события изменения адреса
        /// </summary>
        public delegate void TextChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// событие изменения адреса
        /// </summary>
        public event TextChangedEventHandler IPDNSChanged;

        private bool maska;

        /// <summary>
        /// маска IP-адреса: вводятся только цифры и точки
        /// </summary>
        public bool Maska
        {
            get { return maska; }
            set { maska = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (maska && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (IPDNSChanged != null)
                IPDNSChanged(this, e);
        }
    }
}
