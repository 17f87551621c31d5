/*
 * Single-line text prompt whose header also becomes the window title. Save closes with
 * DialogResult.Yes, and Cancel or Escape closes with DialogResult.No, so callers must test for Yes
 * rather than OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Ввод строки (имя конфигурации). Сохранить - DialogResult.Yes
    /// </summary>
    public class InputText : Form
    {
        private Label labelHeader;
        private TextBox tbText;
        private Button btOk;
        private Button btCancel;

        public string _HeaderText
        {
            get { return labelHeader.Text; }
            set { labelHeader.Text = value; this.Text = value; }
        }

        public string _text
        {
            get { return tbText.Text; }
            set { tbText.Text = value; }
        }

        public InputText()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelHeader = new Label();
            this.tbText = new TextBox();
            this.btOk = new Button();
            this.btCancel = new Button();

            this.labelHeader.Location = new Point(12, 12);
            this.labelHeader.Size = new Size(320, 20);

            this.tbText.Location = new Point(12, 36);
            this.tbText.Size = new Size(320, 20);

            this.btOk.Location = new Point(176, 68);
            this.btOk.Size = new Size(75, 25);
            this.btOk.Text = "Сохранить";
            this.btOk.DialogResult = DialogResult.Yes;

            this.btCancel.Location = new Point(257, 68);
            this.btCancel.Size = new Size(75, 25);
            this.btCancel.Text = "Отмена";
            this.btCancel.DialogResult = DialogResult.No;

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(344, 105);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
