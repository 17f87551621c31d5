/*
 * Edits a communicator's six channel phone numbers and two extra numbers. Channel numbers are held
 * as modemNumm values. When their text changes, their channel codes are looked up in the КАНАЛ
 * table over _connIntegr. The extra numbers become 17-byte arrays padded with 0xFF. _connIntegr
 * must be set before OK is pressed or the channel properties are read.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Телефоны пульта коммуникатора: 6 номеров каналов и 2 дополнительных номера
    /// </summary>
    public class FormPhone : Form
    {
        private TextBox[] tbNumm = new TextBox[8];
        private modemNumm[] numm = new modemNumm[6];

        public OleDbConnection _connIntegr { get; set; }
        public int _idPribora { get; set; }
        /// <summary>Длина GSM номера города прибора</summary>
        public int _idState { get; set; }
        public int _isGPRS { get; set; }

        public modemNumm _numm1 { get { return getNumm(0); } set { setNumm(0, value); } }
        public modemNumm _numm2 { get { return getNumm(1); } set { setNumm(1, value); } }
        public modemNumm _numm3 { get { return getNumm(2); } set { setNumm(2, value); } }
        public modemNumm _numm4 { get { return getNumm(3); } set { setNumm(3, value); } }
        public modemNumm _numm5 { get { return getNumm(4); } set { setNumm(4, value); } }
        public modemNumm _numm6 { get { return getNumm(5); } set { setNumm(5, value); } }

        public byte[] _numm7
        {
            get { return getArrNumm(tbNumm[6].Text); }
            set { tbNumm[6].Text = Func.getStringFromArrBytesPhone(value); }
        }

        public byte[] _numm8
        {
            get { return getArrNumm(tbNumm[7].Text); }
            set { tbNumm[7].Text = Func.getStringFromArrBytesPhone(value); }
        }

        public FormPhone()
        {
            InitializeComponent();
        }

        private void setNumm(int i, modemNumm value)
        {
            numm[i] = value;
            // A channel id of -1 means no number and is shown as an empty box.
            tbNumm[i].Text = value._idCanal == -1 ? "" : value._numm;
        }

        //номер пульта - канал станции мониторинга (КАНАЛ) с этим телефоном, как при загрузке из базы
        private modemNumm getNumm(int i)
        {
            modemNumm m = numm[i];
            string text = tbNumm[i].Text.Trim();
            // An empty box clears the channel by setting _idCanal to -1 and leaves the other
            // fields as they were.
            if (text == "")
                m._idCanal = -1;
            else if (text != m._numm || m._idCanal == -1)
            {
                DataView dv = getCanal(text);
                m._idKodCanal = Convert.ToInt32(dv[0]["КОД_КАНАЛА"]);
                m._idCanal = Func.convertIdCanalRaldadorToConf(Convert.ToInt32(dv[0]["КОД_ТИПА_КАНАЛА"]));
                m._idKodState = 1;
                m._numm = text;
            }
            return m;
        }

        private DataView getCanal(string text)
        {
            // Single quotes are doubled, so a number such as 12'3 stays inside the SQL literal as
            // '12''3'.
            return Func.getSelectDb(_connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА from КАНАЛ where ТЕЛЕФОН = '" + text.Replace("'", "''") + "'");
        }

        //номер в 17 байт прибора, свободные байты 0xFF
        private byte[] getArrNumm(string text)
        {
            byte[] b = Func.fillArrayByte(new byte[17], 0xFF);
            if (text.Trim() != "")
            {
                byte[] arr = Func.getArrByteFromString(text.Trim());
                // At most 15 bytes are copied, so the last two bytes always stay 0xFF. An 11-byte
                // result fills bytes 0 to 10 and leaves 11 to 16 at 0xFF, and empty text gives all
                // 0xFF.
                Array.Copy(arr, 0, b, 0, Math.Min(arr.Length, 15));
            }
            return b;
        }

        //номер, который не канал станции, в прибор не записать
        private void btOk_Click(object sender, EventArgs e)
        {
            // Only the six channel boxes are checked. The first unknown number shows a message and
            // keeps the dialog open.
            for (int i = 0; i < 6; i++)
            {
                string text = tbNumm[i].Text.Trim();
                if (text == "")
                    continue;
                DataView dv = getCanal(text);
                if (dv == null || dv.Count == 0)
                {
                    MessageBox.Show("Номер " + text + " не является каналом станции мониторинга.", this.Text);
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            for (int i = 0; i < 8; i++)
            {
                Label label = new Label();
                label.Location = new Point(12, 15 + i * 28);
                label.Size = new Size(150, 20);
                label.Text = i < 6 ? "Телефон пульта " + (i + 1) : "Дополнительный номер " + (i - 5);
                tbNumm[i] = new TextBox();
                tbNumm[i].Location = new Point(168, 12 + i * 28);
                tbNumm[i].Size = new Size(180, 20);
                tbNumm[i].MaxLength = 15;
                this.Controls.Add(label);
                this.Controls.Add(tbNumm[i]);
            }

            Button btOk = new Button();
            btOk.Location = new Point(192, 242);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            btOk.Click += new EventHandler(btOk_Click);

            Button btCancel = new Button();
            btCancel.Location = new Point(273, 242);
            btCancel.Size = new Size(75, 25);
            btCancel.Text = "Отмена";
            btCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = btOk;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(360, 279);
            this.Controls.Add(btOk);
            this.Controls.Add(btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Телефоны пульта";
        }
    }
}
