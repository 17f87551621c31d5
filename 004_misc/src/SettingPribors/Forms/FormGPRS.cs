/*
 * Edits the three GPRS SIM settings as plain text. Each public property reads or writes its text
 * box directly, so the caller sets them before ShowDialog and reads them back after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Настройки GPRS SIM-карты: точка доступа, пользователь, пароль
    /// </summary>
    public class FormGPRS : Form
    {
        private TextBox tbAccessPointName;
        private TextBox tbUserNameSIM;
        private TextBox tbPasswordSIM;

        public string _accessPointName
        {
            get { return tbAccessPointName.Text; }
            set { tbAccessPointName.Text = value; }
        }

        public string _userNameSIM
        {
            get { return tbUserNameSIM.Text; }
            set { tbUserNameSIM.Text = value; }
        }

        public string _passwordSIM
        {
            get { return tbPasswordSIM.Text; }
            set { tbPasswordSIM.Text = value; }
        }

        public FormGPRS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a label and a text box on one row at the given y. The label sits 3 pixels lower, so
        /// y 40 puts it at 43, to line up with the box text; rows are 28 pixels apart.
        /// </summary>
        private TextBox addRow(string name, int y)
        {
            Label label = new Label();
            label.Location = new Point(12, y + 3);
            label.Size = new Size(130, 20);
            label.Text = name;
            TextBox tb = new TextBox();
            tb.Location = new Point(148, y);
            tb.Size = new Size(200, 20);
            this.Controls.Add(label);
            this.Controls.Add(tb);
            return tb;
        }

        private void InitializeComponent()
        {
            this.tbAccessPointName = addRow("Точка доступа (APN)", 12);
            this.tbUserNameSIM = addRow("Имя пользователя", 40);
            this.tbPasswordSIM = addRow("Пароль", 68);

            Button btOk = new Button();
            btOk.Location = new Point(192, 100);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            btOk.DialogResult = DialogResult.OK;
            Button btCancel = new Button();
            btCancel.Location = new Point(273, 100);
            btCancel.Size = new Size(75, 25);
            btCancel.Text = "Отмена";
            btCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btOk);
            this.Controls.Add(btCancel);

            this.AcceptButton = btOk;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(360, 137);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Настройки GPRS";
        }
    }
}
