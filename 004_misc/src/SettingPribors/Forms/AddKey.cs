/*
 * Small dialog shown while a touch-memory key or key fob is awaited. The caller sets _brelok to
 * choose the mode and title, and _text for the prompt. _isHide exposes the "close after reading"
 * checkbox, which is ticked by default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Ожидание ключа ТМ или брелока: закрывается из Form1.AddIdentifKey
    /// </summary>
    public class AddKey : Form
    {
        private Label labelText;
        private CheckBox chbHide;
        private bool brelok;

        /// <summary>Брелок БН-Р2 (радиоканал) вместо ключа ТМ</summary>
        public bool _brelok
        {
            get { return brelok; }
            set
            {
                brelok = value;
                // Setting the flag also retitles the window, so the title always matches the
                // current mode.
                this.Text = brelok ? "Добавление брелока" : "Ключ ТМ";
            }
        }

        public string _text
        {
            get { return labelText.Text; }
            set { labelText.Text = value; }
        }

        /// <summary>Закрыть окно после считывания ключа</summary>
        public bool _isHide
        {
            get { return chbHide.Checked; }
            set { chbHide.Checked = value; }
        }

        public AddKey(Form1 frm)
        {
            InitializeComponent();
            this.Icon = frm.Icon;
        }

        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.labelText.Location = new Point(12, 12);
            this.labelText.Size = new Size(330, 40);
            this.labelText.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.labelText.TextAlign = ContentAlignment.MiddleCenter;

            this.chbHide = new CheckBox();
            this.chbHide.Location = new Point(12, 60);
            this.chbHide.Size = new Size(330, 20);
            this.chbHide.Text = "Закрыть окно после считывания ключа";
            this.chbHide.Checked = true;

            Button btCancel = new Button();
            btCancel.Location = new Point(267, 88);
            btCancel.Size = new Size(75, 25);
            btCancel.Text = "Закрыть";
            btCancel.DialogResult = DialogResult.Cancel;

            this.CancelButton = btCancel;
            this.ClientSize = new Size(354, 125);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.chbHide);
            this.Controls.Add(btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ключ ТМ";
        }
    }
}
