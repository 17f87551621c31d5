/*
 * Shows a fixed dialog with a message and two clickable link lines, filled in through _text,
 * _reff1 and _reff2. _isReff shows or hides both links together, and clicking a link starts its
 * own text as a process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Сообщение о версии программы со ссылками на загрузку
    /// </summary>
    public class MsBox : Form
    {
        private Label labelText;
        private LinkLabel linkReff1;
        private LinkLabel linkReff2;

        public string _text
        {
            get { return labelText.Text; }
            set { labelText.Text = value; }
        }

        public string _reff1
        {
            get { return linkReff1.Text; }
            set { linkReff1.Text = value; }
        }

        public string _reff2
        {
            get { return linkReff2.Text; }
            set { linkReff2.Text = value; }
        }

        public bool _isReff
        {
            // The getter reports only the first link's visibility; the setter keeps both links in
            // step.
            get { return linkReff1.Visible; }
            set { linkReff1.Visible = value; linkReff2.Visible = value; }
        }

        public MsBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.labelText.Location = new Point(12, 12);
            this.labelText.Size = new Size(400, 40);

            this.linkReff1 = new LinkLabel();
            this.linkReff1.Location = new Point(12, 56);
            this.linkReff1.Size = new Size(400, 20);
            this.linkReff1.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);

            this.linkReff2 = new LinkLabel();
            this.linkReff2.Location = new Point(12, 80);
            this.linkReff2.Size = new Size(400, 20);
            this.linkReff2.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);

            Button btOk = new Button();
            btOk.Location = new Point(337, 110);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            btOk.Click += delegate { this.Close(); };

            this.ClientSize = new Size(424, 147);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.linkReff1);
            this.Controls.Add(this.linkReff2);
            this.Controls.Add(btOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Проверка обновлений";
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The displayed text itself is what gets started, so _reff1 and _reff2 must hold
                // the link target; any failure is swallowed and the click does nothing.
                Process.Start(((LinkLabel)sender).Text);
            }
            catch
            { }
        }
    }
}
