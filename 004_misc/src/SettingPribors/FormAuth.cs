/*
 * Collects a numeric authentication code and accepts only integers from 0 to 32767. Each edit is
 * checked and a warning is shown, but the text is left unchanged. OK repeats the check only while
 * the text box is enabled, and it keeps the dialog open on bad input. The caller reads the value
 * back through _permitCode.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SettingPribors
{
    public partial class FormAuth : System.Windows.Forms.Form
    {
        public bool _isTbEnabled { set { this.tbPermitCode.Enabled = value; } }
        public string _nameProgramms { set { this.nameProgramms = value; } }
        /// <summary>
        /// Convert.ToInt32 throws on non-numeric text. A disabled box skips validation and keeps
        /// the designer default "0".
        /// </summary>
        public int _permitCode { get { return Convert.ToInt32(this.tbPermitCode.Text); } }

        string nameProgramms = "";

        public FormAuth()
        {
            InitializeComponent();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            int okCode;
            // Example: "40000" parses but exceeds 32767, so a warning is shown. Setting
            // DialogResult to None then cancels the OK result that the button would otherwise
            // return, which keeps the form open.
            if (this.tbPermitCode.Enabled && (!int.TryParse(this.tbPermitCode.Text, out okCode) || okCode < 0 || okCode > 32767))
            {
                MessageBox.Show("Код аутентификации это числовое значение из диапазона от 0 до 32767.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tbPermitCode_TextChanged(object sender, EventArgs e)
        {
            // The pattern succeeds if any single digit, comma or plus appears anywhere, so
            // int.TryParse does the real check. "-5" passes both tests and then triggers the
            // negative-value warning, "99999" triggers the upper-bound warning, and clearing the
            // box warns at once.
            Regex regex = new Regex("[0-9,\\+]");
            Match match = regex.Match(this.tbPermitCode.Text);
            int parsedCode;
            if (!match.Success || !int.TryParse(this.tbPermitCode.Text, out parsedCode))
            {
                MessageBox.Show("Код аутентификации это числовое значение из диапазона от 0 до 32767.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (Convert.ToInt32(this.tbPermitCode.Text) > 32767)
                {
                    MessageBox.Show("Код аутентификации это числовое значение из диапазона от 0 до 32767.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (Convert.ToInt32(this.tbPermitCode.Text) < 0)
                {
                    MessageBox.Show("Код аутентификации это числовое значение из диапазона от 0 до 32767.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }
}
