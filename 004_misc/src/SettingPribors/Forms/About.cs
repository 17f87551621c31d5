/*
 * Builds the about box entirely in code: a fixed-size dialog, centred on screen, with one text
 * label and an OK button that closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// О программе
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            label.Size = new Size(330, 80);
            label.Text = "Настройка прибора Гранит\r\n\r\nПрограмма настройки приборов \"Гранит\" через COM-порт\r\nи сохранения их конфигураций в базе АРМ \"Лавина\".";

            Button btOk = new Button();
            btOk.Location = new Point(267, 100);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            // The OK button sets no DialogResult, so closing goes through this handler rather than
            // through a button result.
            btOk.Click += delegate { this.Close(); };

            // A client size of 354 by 137 fits the 330-wide label and the button ending at y 125,
            // with a 12-pixel margin on each side.
            this.ClientSize = new Size(354, 137);
            this.Controls.Add(label);
            this.Controls.Add(btOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "О программе";
        }
    }
}
