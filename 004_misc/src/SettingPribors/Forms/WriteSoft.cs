/*
 * Writes a firmware file to a device. The caller sets _port, which also updates the caption. The
 * write button asks for a .hex or .bin file, runs fupdate.exe from the program's folder with the
 * port and the quoted path, waits for it and shows the outcome by exit code.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Перепрошивка прибора программой fupdate.exe на порту прибора
    /// </summary>
    public class WriteSoft : Form
    {
        private Label labelPort;
        private Label labelState;
        private string port = "";

        public string _port
        {
            get { return port; }
            set
            {
                port = value;
                labelPort.Text = "Прибор на порту " + port;
            }
        }

        public WriteSoft()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelPort = new Label();
            this.labelPort.Location = new Point(12, 12);
            this.labelPort.Size = new Size(330, 20);

            this.labelState = new Label();
            this.labelState.Location = new Point(12, 36);
            this.labelState.Size = new Size(330, 40);
            this.labelState.Text = "Выберите файл прошивки.";

            Button btWrite = new Button();
            btWrite.Location = new Point(12, 88);
            btWrite.Size = new Size(170, 25);
            btWrite.Text = "Выбрать файл и записать";
            btWrite.Click += new EventHandler(btWrite_Click);

            Button btClose = new Button();
            btClose.Location = new Point(267, 88);
            btClose.Size = new Size(75, 25);
            btClose.Text = "Закрыть";
            btClose.DialogResult = DialogResult.Cancel;

            this.CancelButton = btClose;
            this.ClientSize = new Size(354, 125);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.labelState);
            this.Controls.Add(btWrite);
            this.Controls.Add(btClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Перепрошить прибор";
        }

        private void btWrite_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Прошивка (*.hex;*.bin)|*.hex;*.bin|Все файлы|*.*";
            if (ofd.ShowDialog(this) != DialogResult.OK)
                return;
            labelState.Text = "Идет запись прошивки...";
            // Lets the status text repaint before WaitForExit blocks the UI thread for the whole
            // write.
            Application.DoEvents();
            try
            {
                // The arguments are the port, then the file path in quotes so spaces survive; if
                // _port was never set, the port is empty.
                Process pr = Process.Start(Application.StartupPath + "\\fupdate.exe", port + " \"" + ofd.FileName + "\"");
                pr.WaitForExit();
                // Only exit code 0 counts as success; any other code is shown to the user.
                labelState.Text = pr.ExitCode == 0 ? "Прошивка записана." : "Ошибка записи прошивки (код " + pr.ExitCode + ").";
            }
            catch (Exception ex)
            {
                labelState.Text = "Не удалось запустить fupdate.exe: " + ex.Message;
            }
        }
    }
}
