/*
 * Keeps the status bar, tabs, toolbar and menu items of Form1 in step with three things: the
 * radio-device byte in pocketNull, the connection state, and the progress of a queued command run.
 * isRRE turns one byte into a status word and the isRRKomm flag, and resizes grid columns to
 * match. isConnE enables or disables controls from isConn, isDBRaldador, the GSM strings and
 * isRRKomm. percentE computes progress from queue and countCMDforPercent and locks the UI while
 * commands remain. When the queue is empty, percentE clears the progress and calls isConnE to
 * restore the controls, so the radio tab follows the byte isRRE read last.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using System.Data.SqlClient;

using VIBlend.WinForms.DataGridView;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.Utilities;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads the byte at pocketNull[posByte]. 0x00 and 0xff both clear isRRKomm and disable the
        /// radio menu and add-key button, and 0x7a sets isRRKomm and enables them. Any other value
        /// leaves RRstr empty and isRRKomm unchanged, so the label shows textKomm alone. In the
        /// 0x7a case vTabPage1 is not enabled here; isConnE does that when connected.
        /// </summary>
        private void isRRE(ToolStripStatusLabel ctrl, int posByte, string textKomm)
        {
            string RRstr = "";
            switch (pocketNull[posByte])
            {
                case 0x00:
                    RRstr = "нет";
                    isRRKomm = false;
                    if (vTabPage1.Enabled)
                        vTabPage1.Enabled = false;
                    радиоустройстваToolStripMenuItem.Enabled = false;
                    btAddKeyRR.Enabled = false;
                    // When radio support is absent, a selection on tab index 3 is moved back to
                    // the first tab.
                    if (vTabControl2.SelectedIndex == 3)
                        vTabControl2.SelectedIndex = 0;
                    break;
                case 0xff:
                    RRstr = "поиск";
                    isRRKomm = false;
                    if (vTabPage1.Enabled)
                        vTabPage1.Enabled = false;
                    радиоустройстваToolStripMenuItem.Enabled = false;
                    btAddKeyRR.Enabled = false;
                    if (vTabControl2.SelectedIndex == 3)
                        vTabControl2.SelectedIndex = 0;
                    break;
                case 0x7a:
                    RRstr = "есть";
                    isRRKomm = true;
                    радиоустройстваToolStripMenuItem.Enabled = true;
                    btAddKeyRR.Enabled = true;
                    break;
            }
            // With radio support, column 2 of DGVStateLine is hidden and column 3 of DGVSHParamm
            // fills the grid less 410 pixels (a 900-wide grid gives 490). Without it, column 2
            // returns to 90 and column 3 is hidden. The count checks skip grids whose columns are
            // not built yet, and the empty catch still lets the label text be set.
            try
            {
                if (isRRKomm)
                {
                    if (DGVStateLine.ColumnsHierarchy.Items.Count >= 3)
                        DGVStateLine.ColumnsHierarchy.Items[2].Width = 0;
                    if (DGVSHParamm.ColumnsHierarchy.Items.Count >= 4)
                        DGVSHParamm.ColumnsHierarchy.Items[3].Width = DGVSHParamm.Width - 410;
                }
                else
                {
                    if (DGVStateLine.ColumnsHierarchy.Items.Count >= 3)
                        DGVStateLine.ColumnsHierarchy.Items[2].Width = 90;
                    if (DGVSHParamm.ColumnsHierarchy.Items.Count >= 4)
                        DGVSHParamm.ColumnsHierarchy.Items[3].Width = 0;
                }
            }
            catch { }
            ctrl.Text = textKomm + RRstr;
        }

        /// <summary>
        /// With isDBRaldador set, items that need a device follow isConn, items that need loaded
        /// settings follow vTabControl2.Visible, and some items need both. Without isDBRaldador,
        /// the toolbar and file items are disabled and the device number is hidden.
        /// </summary>
        private void isConnE(bool isConn)
        {
            if (isDBRaldador)
            {
                if (!isConn)
                {
                    // isConn is false in this branch, so this hides the progress bar.
                    infoProgressBar.Visible = isConn;
                    labNummPribor.Visible = false;
                }
                else
                    labNummPribor.Visible = true;

                toolStripButton1.Enabled = isConn;

                if (isConn && vTabControl2.Visible)
                    toolStripButton4.Enabled = true;
                else
                    toolStripButton4.Enabled = false;

                // In this branch toolStripButton2 is enabled whatever the connection state.
                toolStripButton2.Enabled = true;
                toolStripButton7.Enabled = vTabControl2.Visible;
                toolStripButton6.Enabled = vTabControl2.Visible;

                записатьВПриборToolStripMenuItem.Enabled = isConn;
                if (isConn && vTabControl2.Visible)
                    записатьВПриборToolStripMenuItem1.Enabled = true;
                else
                    записатьВПриборToolStripMenuItem1.Enabled = false;

                // The archive-load item mirrors toolStrip2, which percentE disables during a
                // command run.
                if (toolStrip2.Enabled)
                    загрузитьИзАрхиваToolStripMenuItem.Enabled = true;
                else
                    загрузитьИзАрхиваToolStripMenuItem.Enabled = false;

                сохранитьВАрхивToolStripMenuItem.Enabled = vTabControl2.Visible;
                печатьКарточкиToolStripMenuItem.Enabled = vTabControl2.Visible;
                конфигурацияToolStripMenuItem.Enabled = vTabControl2.Visible;

                // The communicator tab is allowed only when at least one GSM string is non-empty.
                // Comparing before assigning means the tab and menu are set only when the state
                // changes.
                if ((isGSMKomm1 != "") || (isGSMKomm2 != ""))
                {
                    if (vTabPage11.Enabled != isConn)
                    {
                        vTabPage11.Enabled = isConn;
                        коммуникаторToolStripMenuItem.Enabled = isConn;
                    }
                }
                else
                    if (vTabPage11.Enabled)
                    {
                        vTabPage11.Enabled = false;
                        коммуникаторToolStripMenuItem.Enabled = false;
                    }

                сервисToolStripMenuItem.Enabled = isConn;
                if (vTabPage12.Enabled != isConn)
                    vTabPage12.Enabled = isConn;

                // isRRKomm comes from isRRE, so the radio tab opens only if the last byte read was
                // 0x7a.
                if (isRRKomm)
                {
                    if (vTabPage1.Enabled != isConn)
                    {
                        vTabPage1.Enabled = isConn;
                        радиоустройстваToolStripMenuItem.Enabled = isConn;
                    }
                }
                else
                    if (vTabPage1.Enabled)
                    {
                        vTabPage1.Enabled = false;
                        радиоустройстваToolStripMenuItem.Enabled = false;
                    }

                состоянияToolStripMenuItem.Enabled = isConn;

                // On disconnect the selection returns to the first tab.
                if (!isConn && (vTabControl2.SelectedIndex != 0))
                    vTabControl2.SelectedIndex = 0;

                // Stores the isConnect field, not the isConn argument; percentE passes isConnect,
                // so the two match on that path.
                isConnectOld = isConnect;
            }
            else
            {
                if (toolStrip2.Enabled)
                {
                    toolStrip2.Enabled = false;
                    записатьВПриборToolStripMenuItem.Enabled = false;
                    записатьВПриборToolStripMenuItem1.Enabled = false;
                    загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
                    сохранитьВАрхивToolStripMenuItem.Enabled = false;
                    печатьКарточкиToolStripMenuItem.Enabled = false;
                }

                labNummPribor.Visible = false;
            }
        }

        /// <summary>
        /// Percent of queued commands done, using integer division. With countCMDforPercent 40 and
        /// 10 still queued, 100 - 1000/40 = 75. A zero count skips this block and avoids dividing
        /// by zero.
        /// </summary>
        private void percentE()
        {
            if (countCMDforPercent != 0)
            {
                if (waitNumberDevice == 0)
                {
                    infoProgressBar.Value = 100 - queue.Count * 100 / countCMDforPercent;
                    labelInfo.Text = (buttonRW == "read" ? "Чтение" : "Запись") + " основных настроек " + infoProgressBar.Value + "%";
                }
                else
                {
                    // While radio devices are read, progress is waitNumberDevice out of 32, so 8
                    // shows 25%.
                    infoProgressBar.Value = waitNumberDevice * 100 / 32;
                    labelInfo.Text = "Чтение радиоустройств " + infoProgressBar.Value + "%";
                }

                if (!infoProgressBar.Visible)
                    infoProgressBar.Visible = true;

                // Locks the tabs, toolbar, file items and database selector until the queue
                // drains.
                if (vTabControl2.Enabled)
                    vTabControl2.Enabled = false;

                if (toolStrip2.Enabled)
                {
                    toolStrip2.Enabled = false;
                    записатьВПриборToolStripMenuItem.Enabled = false;
                    записатьВПриборToolStripMenuItem1.Enabled = false;
                    загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
                    сохранитьВАрхивToolStripMenuItem.Enabled = false;
                    печатьКарточкиToolStripMenuItem.Enabled = false;
                }

                if (tsmSelectDB.Enabled)
                    tsmSelectDB.Enabled = false;
            }
            // Also runs when countCMDforPercent is zero. It resets the counter so the next run
            // must set it again before any progress is shown.
            if (queue.Count == 0)
            {
                infoProgressBar.Value = 0;
                if (infoProgressBar.Visible)
                    infoProgressBar.Visible = false;
                labelInfo.Text = "";
                countCMDforPercent = 0;
                isConnE(isConnect);

                if (!vTabControl2.Enabled)
                    vTabControl2.Enabled = true;
                // The toolbar comes back only when isDBRaldador holds, matching the else branch of
                // isConnE.
                if ((!toolStrip2.Enabled) && isDBRaldador)
                    toolStrip2.Enabled = true;
                if (!tsmSelectDB.Enabled)
                    tsmSelectDB.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer's components container only when disposing is true, then lets the
        /// base Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
