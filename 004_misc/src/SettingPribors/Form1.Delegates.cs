/*
 * Declares the private delegate types of Form1. Each one fixes a method signature: some take no
 * arguments, such as percentD and EndWriteD, and others carry a status label, a text, a colour, a
 * byte position or a key's bytes.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Management.Instrumentation;

namespace SettingPribors
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private delegate void AddDeviceRREventD(int nummZone,int type, int address);
        private delegate void AddIdentifKeyDelegate(string action, byte[] keyData, int type);
        private delegate void ChangeAnalisTypeDelegate(string act);
        private delegate void ChangeConfigD();
        private delegate void ChangeStateDevice(string text, string type, int address, System.Drawing.Color color);
        private delegate void ChangeStateLabel(ToolStripStatusLabel ctrl, string text, System.Drawing.Color color);
        /// <summary>
        /// Unlike ChangeStateLabel, this one targets any Control and passes a raw byte array
        /// instead of a colour.
        /// </summary>
        private delegate void ChangeStateLabelTest(Control ctrl,string text, Byte[] b);
        private delegate void ChangeStateLineRRD(int bt);
        private delegate void CloseFoormDeviceWriteD();
        private delegate void EndWriteD();
        private delegate void UpdateGridKommAndDeviceChangePriborDelegate();
        private delegate void UpdateGridKommDelegate(int numm);
        private delegate void isConnectD(bool isConn);
        /// <summary>
        /// isKomm1D, isKomm2D and isRRD have identical parameter lists but are distinct delegate
        /// types, so an instance of one cannot be assigned to another without wrapping it in a new
        /// delegate.
        /// </summary>
        private delegate void isKomm1D(ToolStripStatusLabel ctrl, int posByte, string textKomm);
        private delegate void isKomm2D(ToolStripStatusLabel ctrl, int posByte, string textKomm);
        private delegate void isRRD(ToolStripStatusLabel ctrl, int posByte, string textKomm);
        private delegate void percentD();
    }
}
