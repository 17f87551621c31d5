/*
 * Lets the user pick a zone of the loaded device and a device type allowed on that zone, then asks
 * the owning main form to start writing radio devices and shows a colored log of progress
 * messages. The zone list is built from pribor's input lines, and the device list from its type
 * table, filtered by the chosen zone's line type. The selection handlers enable the start button
 * only while both a zone and a device are chosen. _pribor must be set before _nummZone, because
 * both list builders read it. The owner pushes log lines through _colortext, _dateTime and _text,
 * and the owner's finish call is sent either by CloseForm or by closing the window while the exit
 * button is enabled.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    public partial class WriteDevice : Form
    {
        private Granit pribor;
        private string typeDevice = "";
        private int address;
        private Color colortext;
        private string strTemp = "";
        /// <summary>
        /// Log history of StringRTF entries, oldest first, capped at 300 by _text.
        /// </summary>
        private ArrayList arrList = new ArrayList();
        private string dateTime = "";

        private OleDbConnection conn;
        private Form1 frm;

        private int deviceIndex;
        
        private int nummZone;
        private int idPriborDB;
        /// <summary>
        /// Stays -1 until _deviceType is set.
        /// </summary>
        private int deviceType = -1;

        public Granit _pribor
        {
            get { return pribor; }
            set { pribor = value; }
        }

        public Color _colortext
        {
            set { colortext = value; }
        }

        public string _dateTime
        {
            set { dateTime = value; }
        }

        public OleDbConnection _conn
        {
            set { conn = value; }
        }

        public int _address
        {
            set { address = value; }
        }

        /// <summary>
        /// Appends a log line unless it equals the previous message; the dateTime prefix and color
        /// in effect at this moment are stored with it.
        /// </summary>
        public string _text
        {
            set
            {
                if (strTemp != value)
                {
                    strTemp = value;

                    // When the log is full, the oldest entry at index 0 is dropped before the new
                    // one is added.
                    if (arrList.Count >= 300)
                    {
                        arrList.RemoveAt(0);
                    }
                    arrList.Add(new StringRTF(dateTime + strTemp, colortext));

                    vRTB.TextBox.Clear();
                    for (int i = arrList.Count - 1; i >= 0; i--)
                    {
                        vRTB.TextBox.AppendText(((StringRTF)arrList[i])._text + "\r\n");
                        int start = vRTB.TextBox.GetFirstCharIndexFromLine(arrList.Count - i - 1);
                        vRTB.TextBox.Select(start, ((StringRTF)arrList[i])._text.Length);
                        vRTB.TextBox.SelectionColor = ((StringRTF)arrList[i])._color;
                    }
                    // Moving the selection to the start and then clearing it leaves the view at
                    // the top with nothing highlighted.
                    vRTB.TextBox.Select(0, 1);
                    vRTB.TextBox.DeselectAll();
                }
            }
        }

        /// <summary>
        /// The setter rebuilds the zone list and preselects item nummZone - 1. The value -99 leaves
        /// the zone list open to the user with nothing selected. Any value of 0 or above locks the
        /// zone list and fills the device list for the preselected zone. The getter returns the
        /// selected zone item's Value, which is the zero-based line index.
        /// </summary>
        public int _nummZone
        {
            set
            {
                nummZone = value;
                LBDevice.Items.Clear();
                createListBoxSH();
                LBSH.SelectedIndex = nummZone - 1;
                if (nummZone == -99)
                {
                    LBSH.Enabled = true;
                    LBSH.SelectedIndex = -1;
                }
                else LBSH.Enabled = false;
                if (nummZone >= 0)
                {
                    LBSH.Enabled = false;
                    LBDevice.Enabled = true;
                    vGroupBox1.Visible = true;
                    createListBoxDevice();
                }
                vButton1.Enabled = false;
                // The form height is the sum of the stacked docked controls, with the start
                // button's height counted twice.
                Height = vGroupBox1.Height + vButton1.Height + vRTB.Height + vButton2.Height + vButton2.Height;
            }
            get
            {
                return Convert.ToInt32(LBSH.SelectedItem.Value);
            }
        }

        public bool _editDev
        {
            set { LBDevice.Enabled = value; }
        }

        public bool _editSH
        {
            set { LBSH.Enabled = value; }
        }

        /// <summary>
        /// The getter reads the selected device item's Value, a type code from _arrTypeDevice
        /// rather than a list position; the setter only stores the field.
        /// </summary>
        public int _deviceIndex
        {
            get { return Convert.ToInt32(LBDevice.SelectedItem.Value); }
            set { deviceIndex = value; }
        }

        /// <summary>
        /// Selects the device item whose Value equals the code, taking the last match if several
        /// match and keeping the current selection if none do; the device list is locked in every
        /// case.
        /// </summary>
        public int _deviceType
        {
            get { return deviceType; }
            set 
            { 
                deviceType = value;
                for(int i = 0; i < LBDevice.Items.Count; i++)
                {
                    if(Convert.ToInt32(LBDevice.Items[i].Value) == deviceType)
                    {
                        LBDevice.SelectedIndex = i;
                    }
                }
                LBDevice.Enabled = false;
            }
        }

        /// <summary>
        /// Both lists are still empty right after InitializeComponent, so the start button begins
        /// disabled.
        /// </summary>
        public WriteDevice(Form1 frm, OleDbConnection conn)
        {
            InitializeComponent();
            LBDevice.Enabled = true;
            this.frm = frm;
            this.conn = conn;
            vButton1.Enabled = true;
            if (LBDevice.SelectedIndex != -1 && LBSH.SelectedIndex != -1)
            {
                vButton2.Enabled = true;
            }
            else vButton2.Enabled = false;
        }
        
        private void vButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sends the finish call itself and disables the exit button first, so
        /// WriteDevice_FormClosing does not send it a second time.
        /// </summary>
        public void CloseForm()
        {
            frm.fillQueueWriteEntityDeviceFinish();
            vButton1.Enabled = false;
            Close();
        }
        /// <summary>
        /// Passes the chosen device type code and zone to the owner; enabling the exit button makes
        /// a later close send the finish call.
        /// </summary>
        private void vButton2_Click(object sender, EventArgs e)
        {
            frm.fillQueueWriteEntityDeviceStart(Convert.ToInt32(LBDevice.SelectedItem.Value), nummZone);
            vButton1.Enabled = true;
            vButton2.Enabled = false;
        }

        private void LBSH_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a zone rebuilds the device list and clears its selection, so start stays
            // disabled until a device is picked again.
            if (LBSH.SelectedIndex != -1)
            {
                nummZone = Convert.ToInt32(LBSH.SelectedItem.Value);
                createListBoxDevice();
                LBDevice.SelectedIndex = -1;
                vButton2.Enabled = false;
                LBDevice.Enabled = true;
            }
        }

        private void LBDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LBDevice.SelectedIndex != -1)
            {
                deviceIndex = Convert.ToInt32(LBDevice.SelectedItem.Value);
                if (LBSH.SelectedIndex != -1) vButton2.Enabled = true;
                else vButton2.Enabled = false;
            }
        }

        /// <summary>
        /// Список указателей всмомогательных устройств с параметрами
        /// из общего списка
        /// </summary>
        private void createListBoxDevice()
        {
            LBDevice.Items.Clear();
            int tl = 0, j = 0 ;
            string s;
            VIBlend.WinForms.Controls.ListItem itm;
            // Requires a valid LBSH selection. Keeps types with _subType 0 and types matching the
            // zone: line type 0 needs _subType 2, and any other line type needs _subType 1. For
            // example, on a line with _typeLine 0, a type with _subType 1 is skipped.
            foreach (TypeDevice td in pribor._arrTypeDevice)
            {
                tl = (pribor._arrLineIN[LBSH.SelectedIndex]._typeLine == 0) ? 2 : 1;
                if ((td._subType == tl) || (td._subType == 0))
                {
                    s = td._nameDevice;
                    itm = new VIBlend.WinForms.Controls.ListItem();
                    itm.Text = s;
                    itm.Value = td._typeDevice;
                    LBDevice.Items.Add(itm);
                }
                j++;
            }
            LBDevice.SelectedIndex = -1;
        }

        /// <summary>
        /// Список указателей линий ПС
        /// </summary>
        private void createListBoxSH()
        {
            int i = 0;
            LBSH.Items.Clear();
            VIBlend.WinForms.Controls.ListItem itm;
            // Each item's Value is its zero-based position in _arrLineIN, while the text numbers
            // zones from 1; line type 0 is labeled as fire, and any other type as security.
            foreach (LinesIN lin in pribor._arrLineIN)
            {
                itm = new VIBlend.WinForms.Controls.ListItem();
                itm.Text = "Зона " + (i + 1).ToString() + " (" + ((lin._typeLine == 0) ? "Пожарный" : "Охранный") + ")";
                itm.Value = i;
                LBSH.Items.Add(itm);
                i++;
            }
        }    

        /// <summary>
        /// The log is cleared on every showing, but strTemp is kept, so a first message equal to
        /// the last one shown before is still skipped.
        /// </summary>
        private void WriteDevice_Shown(object sender, EventArgs e)
        {
            vRTB.Text = "";
            arrList.Clear();
        }

        /// <summary>
        /// Finish is sent only while the exit button is enabled; the _nummZone setter and CloseForm
        /// both disable it.
        /// </summary>
        private void WriteDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (vButton1.Enabled)
            {
                frm.fillQueueWriteEntityDeviceFinish();
            }
        }
    }

    /// <summary>
    /// Pairs one log line with the color it is drawn in.
    /// </summary>
    class StringRTF
    {
        private Color color;
        private string text;

        public string _text
        {
            get { return text; }
            set { text = value; }
        }

        public Color _color
        {
            get { return color; }
            set { color = value; }
        }

        public StringRTF(string text, Color color)
        {
            this.color = color;
            this.text = text;
        }
    }
}
