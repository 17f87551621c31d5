/*
 * Asks for a folder path, either typed or chosen through a folder browser, and returns it in _dir.
 * OK succeeds only for a folder that exists; otherwise a message is shown and the dialog stays
 * open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Выбор папки с базами АРМ Лавина (Integrity.sar, Graphical.sar, Archive.sar)
    /// </summary>
    public class FormSelectDB : Form
    {
        private TextBox tbDir;
        private Button btBrowse;
        private Button btOk;
        private Button btCancel;

        public string _dir
        {
            // Trailing slashes are trimmed, so C:\Base\ comes back as C:\Base. The existence check
            // on OK uses this trimmed path.
            get { return tbDir.Text.TrimEnd('\\', '/'); }
            set { tbDir.Text = value; }
        }

        public FormSelectDB()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            label.Size = new Size(420, 30);
            label.Text = "Папка с базами данных АРМ Инженера\r\n(Integrity.sar, Graphical.sar, Archive.sar)";

            this.tbDir = new TextBox();
            this.tbDir.Location = new Point(12, 46);
            this.tbDir.Size = new Size(340, 20);

            this.btBrowse = new Button();
            this.btBrowse.Location = new Point(358, 44);
            this.btBrowse.Size = new Size(75, 24);
            this.btBrowse.Text = "Обзор...";
            this.btBrowse.Click += new EventHandler(btBrowse_Click);

            this.btOk = new Button();
            this.btOk.Location = new Point(277, 80);
            this.btOk.Size = new Size(75, 25);
            this.btOk.Text = "OK";
            this.btOk.Click += new EventHandler(btOk_Click);

            this.btCancel = new Button();
            this.btCancel.Location = new Point(358, 80);
            this.btCancel.Size = new Size(75, 25);
            this.btCancel.Text = "Отмена";
            this.btCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(445, 117);
            this.Controls.Add(label);
            this.Controls.Add(this.tbDir);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Выбор базы данных";
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The browser opens at the typed path, if there is one.
            fbd.SelectedPath = tbDir.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
                tbDir.Text = fbd.SelectedPath;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(_dir))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                MessageBox.Show("Папка не найдена.", this.Text);
        }
    }
}
