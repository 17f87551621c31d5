/*
 * Handles the form's toolbar commands and grid edits for one device configuration: reading it from
 * the device, loading it from an archive dialog, checking it and writing it to the device, saving
 * it to the database, printing, and deleting checked devices. The read and write commands set
 * shared fields (actionRead, buttonRW, dataSettings and the progress counters) and fill queue
 * through fillQueue. They then post isConnE(false) to statusStrip1. Before a read, write, load or
 * save, the schema open in graphEditor2 is stored back into pribor's selected map, so edits on the
 * map are kept. Grid edit helpers change pribor's line array in memory, or update the LineParamm
 * and NameZone tables directly. Those updates are keyed by idPriborDB and a zero-based row
 * position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ixtario.RaldadorUsb;
using System.Drawing.Printing;
using System.Data.OleDb;
using Microsoft.Win32;
using Ixtario.Controls;
using System.Text.RegularExpressions;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A click on any of these parameter grids closes open editing controls through
        /// HideEditingControls; the five handlers below do the same for their own grids.
        /// </summary>
        void DGVGenParamm_MouseClick(object sender, MouseEventArgs e)
        {
            HideEditingControls();
        }

        void DGVSHParamm_MouseClick(object sender, MouseEventArgs args)
        {
            HideEditingControls();    
        }

        void DGVPartition_MouseClick(object sender, MouseEventArgs args)
        {
            HideEditingControls();
        }

        void DGVKey_MouseClick(object sender, MouseEventArgs args)
        {
            HideEditingControls();
        }

        void DGVKomm1_MouseClick(object sender, MouseEventArgs e)
        {
            HideEditingControls();
        }

        void DGVKomm2_MouseClick(object sender, MouseEventArgs e)
        {
            HideEditingControls();
        }

        void tbeNumber_TextChanged(object sender, EventArgs e)
        {
            string s = ((VIBlend.WinForms.Controls.vTextBox)(((VIBlend.WinForms.DataGridView.TextBoxEditor)(sender)))).Text;
        }

        /// <summary>
        /// Runs on every change in the password cell editor, whose text box is reached by casting
        /// sender to TextBoxEditor and then to vTextBox. Both warnings are advisory and never undo
        /// the edit. After them, every non-digit is removed and the caret is moved to the end. For
        /// example, "12a4" becomes "124".
        /// </summary>
        void tbePassword_TextChanged(object sender, EventArgs e)
        {
            string s = ((VIBlend.WinForms.Controls.vTextBox)(((VIBlend.WinForms.DataGridView.TextBoxEditor)(sender)))).Text;
            if (s.Length > 0)
            {
                // This pattern matches one digit, comma or plus anywhere in the text, so "12a"
                // passes and only text with none of them, such as "abc", raises the warning.
                Regex reg = new Regex(@"[0-9,\+]");
                Match s1 = reg.Match(s);
                if (!(s1.Success))
                {
                    MessageBox.Show("Пароль это числовой параметр.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            try
            {
                // The length is checked before non-digits are stripped, so "1234a67" (seven
                // characters) warns even though it is cut down to the six digits "123467".
                if (s.Length > 6)
                {
                    MessageBox.Show("Пароль не может превышать 6 цифр.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
            }
            ((VIBlend.WinForms.Controls.vTextBox)(((VIBlend.WinForms.DataGridView.TextBoxEditor)(sender)))).Text = System.Text.RegularExpressions.Regex.Replace(s, "[^0-9]", "");
            ((VIBlend.WinForms.Controls.vTextBox)(((VIBlend.WinForms.DataGridView.TextBoxEditor)(sender)))).SelectionStart = ((VIBlend.WinForms.Controls.vTextBox)(((VIBlend.WinForms.DataGridView.TextBoxEditor)(sender)))).Text.Length;
        }

        void vCheckBoxRR_CheckedChanged(object sender, EventArgs e)
        {
        }

        void vCheckBoxKomm_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts a configuration read from the device. It blocks the buttons, switches to the
        /// first tab and closes the grid editors. It then resets the read buffer and the progress
        /// counters, queues the read commands and rebuilds pribor's RR array from connLocal. The
        /// window title is set to show that the data came from the device, along with the folder of
        /// the integration database.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            blockButtom();
            waitNumberDevice = 0;
            if (LVListMaps.SelectedItems.Count != 0)
            {
                // Saves the schema currently open in the editor into the selected map slot before
                // the read replaces the data.
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._shema = graphEditor2.Schema;
            }
            actionRead = "config";
            buttonRW = "read";
            waitNumberDevice = 0;
            vTabControl2.SelectedIndex = 0;
            cloceFocusDGV();
            // Replaces any earlier buffer with a new, zeroed 3632-byte array for this read.
            dataSettings = new byte[3632];
            percentLoadForLabel = 0;
            fillQueue("read");
            pribor.createArrRR(connLocal);
            // The queue length right after filling is kept as the total used for the progress
            // percentage; percentLoadForLabel was reset to 0 just before.
            countCMDforPercent = queue.Count;
            this.Text = nameProgramms + "   Считано из прибора." + "      " + Ixtario.SupportClass.Func.getDirDB(connIntegr.DataSource);
            // BeginInvoke on statusStrip1 runs isConnE(false) asynchronously on the control's UI
            // thread.
            statusStrip1.BeginInvoke(new isConnectD(isConnE), new object[] { false });
        }

        /// <summary>
        /// Opens FormArchiv in read mode with the current device, connections, serial number and
        /// zone count. If the user confirms and a stored device id comes back, pribor is rebuilt
        /// from that record and the grids are recreated and refilled.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (LVListMaps.SelectedItems.Count != 0)
            {
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._shema = graphEditor2.Schema;
            }
            FormArchiv f1 = new FormArchiv(this);
            f1._typeRRPribor = typeRRPribor;
            f1._pribor = pribor;
            f1._connIntegr = connIntegr;
            f1._connGraph = connGraph;
            f1._identif = identifPribor;
            f1._countZone = countZone;
            f1._isRead = true;
            if (f1.ShowDialog() == DialogResult.OK)
            {
                // -1 means the dialog returned no stored device, so nothing is reloaded.
                if (f1._idPriborDB != -1)
                {
                    // Both GSM flags are cleared first because fillObjects passes them to
                    // pribor.createArrModem.
                    isGSMKomm1 = "";
                    isGSMKomm2 = "";
                    fillObjects();
                    pribor._idPribor = f1._idPriborDB;
                    pribor._keyCrypt = keyCrypt1;
                    pribor.createArrTypeDevice(connIntegr);
                    pribor.EmptyPartition();
                    pribor.createArrRR(connLocal);
                    // Field values are loaded from the database only after the type, partition and
                    // RR arrays above have been rebuilt.
                    pribor.fillFieldInDB(connIntegr, connGraph, f1._idPriborDB);
                    createGrids();
                    fillGrids(true);
                }
            }
        }

        /// <summary>
        /// Writes the configuration to the device after three checks. Device types must match zone
        /// types, the zone count must equal the device's zone count, and every key's partition must
        /// contain at least one input line. Each failed check shows its own message and writes
        /// nothing.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            blockButtom();
            waitNumberDevice = 0;
            if (LVListMaps.SelectedItems.Count != 0)
            {
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._shema = graphEditor2.Schema;
            }
            if (validDeviceZone())
            {
                vTabControl2.SelectedIndex = 0;
                cloceFocusDGV();
                if (countZone == countZonePribor)
                {
                    bool b = false;
                    // b becomes true when any partition whose _index equals a key's _partition has
                    // no LinesIN with that partition. A key whose partition number matches no
                    // Partition is not flagged.
                    foreach (Key item in pribor._arrKey)
                    {
                        foreach (Partition item2 in pribor._arrPartition.FindAll(pa=>pa._index==item._partition))
                        {
                            List<LinesIN> k = pribor._arrLineIN.FindAll(l=>l._partition==item2._index);
                            if (k == null || k.Count==0)
                            {
                                b = true;
                            }
                        }
                    }
                    if (!b)
                    {
                        buttonRW = "write";
                        FormAuth f1 = new FormAuth();
                        f1._nameProgramms = nameProgramms;
                        // Looks up the stored device by serial number, with single quotes doubled
                        // so the value stays a valid SQL literal.
                        DataView idPribors = Ixtario.SupportClass.Func.getSelectDb(connIntegr, " select НОМЕР_ПРИБОРА, ConfigCode from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + Convert.ToString((object)identifPribor).Replace("'", "''") + "' and УДАЛЕН = false");
                        if (idPribors != null && idPribors.Count != 0)
                        {
                            // Picks the next config code from the stored one. 0 stays 0, and 1 to
                            // 127 become 128. From 128 upward it adds 1 and wraps values above 255
                            // back to 128, so 200 becomes 201 and 255 becomes 128. A negative
                            // stored value matches no branch, and configCode keeps its previous
                            // value.
                            if (Convert.ToInt32(idPribors[0]["ConfigCode"]) == 0)
                            {
                                configCode = 0;
                            }
                            else if (Convert.ToInt32(idPribors[0]["ConfigCode"]) > 0 && Convert.ToInt32(idPribors[0]["ConfigCode"]) < 128)
                            {
                                configCode = 128;
                            }
                            else if (Convert.ToInt32(idPribors[0]["ConfigCode"]) >= 128)
                            {
                                configCode = Convert.ToInt32(idPribors[0]["ConfigCode"]) + 1;
                                configCode = configCode > 255 ? 128 : configCode;
                            }
                            // The auth form's text box is enabled only when the device already
                            // exists in the database.
                            f1._isTbEnabled = true;
                        }
                        else
                        {
                            configCode = 0;
                            f1._isTbEnabled = false;
                        }
                        // When UsePermit is 1, the permit code comes from FormAuth and the write
                        // starts only after OK. Any other value writes with permit code 0. If the
                        // query returns nothing, no write is queued.
                        DataView dv = Ixtario.SupportClass.Func.getSelectDb(connIntegr, "select UsePermit from PCNDB");
                        if (dv != null && dv.Count != 0)
                        {
                            if (Convert.ToInt32(dv[0][0]) == 1)
                            {
                                if (f1.ShowDialog() == DialogResult.OK)
                                {
                                    pribor._configState = configState;
                                    pribor._configCode = configCode;
                                    pribor._permitCode = f1._permitCode;
                                    // convertFieldInByte encodes pribor's fields into dataSettings
                                    // before the write commands are queued from that buffer.
                                    dataSettings = pribor.convertFieldInByte(dataSettings, connIntegr, pribor._idPribor);
                                    fillQueue("write");
                                    countCMDforPercent = queue.Count;
                                    percentLoadForLabel = 0;
                                    statusStrip1.BeginInvoke(new isConnectD(isConnE), new object[] { false });
                                }
                            }
                            else
                            {
                                pribor._configState = configState;
                                pribor._configCode = configCode;
                                pribor._permitCode = 0;
                                dataSettings = pribor.convertFieldInByte(dataSettings, connIntegr, pribor._idPribor);
                                fillQueue("write");
                                countCMDforPercent = queue.Count;
                                percentLoadForLabel = 0;
                                statusStrip1.BeginInvoke(new isConnectD(isConnE), new object[] { false });
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Не все ключи закреплены за разделами содержащими зоны!", nameProgramms);
                    }
                }
                else
                {
                    MessageBox.Show("Количество зон созданной конфигурации и прибора не совпадают!", nameProgramms);
                }
            }
            else
            {
                MessageBox.Show("Не все типы датчиков соответствуют типам зон. Запись в прибор отменена.", nameProgramms, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Saves the configuration to the database after the same type check and key-to-partition
        /// check used before writing. It does not compare zone counts. The dialog-driven save is
        /// done by saveArchiv(true).
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            if (validDeviceZone())
            {
                bool b = false;
                foreach (Key item in pribor._arrKey)
                {
                    foreach (Partition item2 in pribor._arrPartition.FindAll(pa => pa._index == item._partition))
                    {
                        List<LinesIN> k = pribor._arrLineIN.FindAll(l => l._partition == item2._index);
                        if (k == null || k.Count == 0)
                        {
                            b = true;
                        }
                    }
                }
                if (!b)
                {
                    saveArchiv(true);
                }
                else
                {
                    MessageBox.Show("Не все ключи закреплены за разделами содержащими зоны!", nameProgramms);
                }
            }
            else
            {
                MessageBox.Show("Не все типы датчиков соответствуют типам зон. Сохранение отменено.", nameProgramms, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Stores the edited map and then creates a database record for the configuration through
        /// createPriborDB. The default name is built from the device number found by serial number,
        /// or from getNewIdPribor when the device has no record yet. If either query throws, the
        /// name stays "Гранит". When r is true, the name dialog is shown and only a Yes result
        /// saves. When r is false, the dialog is skipped and f1._text still holds the default name.
        /// </summary>
        void saveArchiv(bool r)
        {
            if (LVListMaps.SelectedItems.Count != 0)
            {
                // Unlike the other handlers, this stores a new GraphSchema built from the editor's
                // name, map, a Copy() of its relay-element table and its element list, together
                // with the graph bytes from getArrGraph.
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._shema = new Ixtario.Controls.GraphSchema(graphEditor2.Schema.Name, graphEditor2.Schema.ArrMap, graphEditor2.Schema.TableRelayElements.Copy(), graphEditor2.Schema._listEll);
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._byteGraph = graphEditor2.getArrGraph();
            }
            InputText f1 = new InputText();
            f1._HeaderText = "Имя конфигурации";
            string s = "Гранит";
            try
            {
                DataView idPribors = Ixtario.SupportClass.Func.getSelectDb(connIntegr, " select НОМЕР_ПРИБОРА from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + Convert.ToString((object)identifPribor).Replace("'", "''") + "' and УДАЛЕН = false");
                if (idPribors != null && idPribors.Count != 0)
                {
                    s = "Прибор №" + idPribors[0][0].ToString();
                }
                else
                {
                    s = "Прибор №" + pribor.getNewIdPribor(connIntegr);
                }
            }
            catch
            {
            }
            f1._text = s;
            if (r)
            {
                if (f1.ShowDialog() == DialogResult.Yes)
                {
                    // An empty name from the dialog falls back to the default name s.
                    if (f1._text != "")
                    {
                        pribor.createPriborDB(f1._text, connIntegr, connGraph, connArchiv, dataSettings);
                    }
                    else
                    {
                        pribor.createPriborDB(s, connIntegr, connGraph, connArchiv, dataSettings);
                    }
                }
            }
            else
            {
                if (f1._text != "")
                {
                    pribor.createPriborDB(f1._text, connIntegr, connGraph, connArchiv, dataSettings);
                }
                else
                {
                    pribor.createPriborDB(s, connIntegr, connGraph, connArchiv, dataSettings);
                }
            }
        }

        /// <summary>
        /// Opens the print form with 20-unit margins on every side. counterPrinting is reset both
        /// here and at each BeginPrint, so every print run starts counting pages from 0. Pages are
        /// drawn by f1_PrintPage, and f1_FormClosed runs when the form closes.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            counterPrinting = 0;
            FrmPrint f1 = new FrmPrint();
            f1.FormClosed += new FormClosedEventHandler(f1_FormClosed);
            f1._marginsBottom = 20;
            f1._marginsLeft = 20;
            f1._marginsTop = 20;
            f1._marginsRight = 20;
            tr.Suspend();
            f1.BeginPrint += delegate(object o, ref System.Drawing.Printing.PrintEventArgs a) { counterPrinting = 0; };
            f1.PrintPage += new FrmPrint.DelegatOfPrintPage(f1_PrintPage);
            f1.ShowDialog();
        }

        /// <summary>
        /// Collects the devices checked in column 0 of DGVDeviceZone and queues their deletion
        /// after confirmation. Each checked row's caption is stored minus 1 as a byte, so row "5"
        /// is stored as 4. Unused slots stay 0xFF. Any exception, such as a caption that is not a
        /// number or more checked rows than arrDelDevice holds, is caught and ignored without a
        /// message.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {
                indexPocketDelDevice = 0;
                int index = 0;
                arrDelDevice = Ixtario.SupportClass.Func.fillArrayByte(arrDelDevice, 0xFF);
                for (int i = 0; i < DGVDeviceZone.RowsHierarchy.Items.Count; i++)
                {
                    if (Convert.ToBoolean(DGVDeviceZone.CellsArea.GetCellValue(DGVDeviceZone.RowsHierarchy.Items[i], DGVDeviceZone.ColumnsHierarchy.Items[0])))
                    {
                        int numm = Convert.ToInt32(DGVDeviceZone.RowsHierarchy.Items[i].Caption) - 1;
                        arrDelDevice[index] = (byte)numm;
                        index++;
                    }
                }
                // Compares the array with an all-0xFF array of the same length to detect whether
                // at least one row was checked.
                if (!Ixtario.SupportClass.Func.comparArr(arrDelDevice, Ixtario.SupportClass.Func.fillArrayByte(new byte[arrDelDevice.Length], 0xFF)))
                {
                    DialogResult dr = MessageBox.Show("Вы действительно хотите удалить устройство?", nameProgramms, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        indexPocketDelDevice = 0;
                        // The queue is cleared so that only the delete commands are queued.
                        queue.Clear();
                        fillQueueWriteEntity("DelDevice");
                    }
                }
            }
            catch
            {
            }
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            wd._pribor = pribor;
            wd._nummZone = -99;
            wd.ShowDialog();
        }

        /// <summary>
        /// Loads the element pictures for classes 2, 28, 4 and 3, decodes each from its stored
        /// bytes into a Bitmap, and registers it as a graph-editor template by element type code.
        /// Code 2 registers two templates that share one bitmap. Code 35 and unlisted codes add
        /// nothing.
        /// </summary>
        void AddTemplateIcon()
        {
            DataView dv = Ixtario.SupportClass.Func.getSelectDb(connIntegr, "select КОД_ТИПА_ЭЛЕМЕНТА, КАРТИНКА from ТИП_ЭЛЕМЕНТА WHERE IDClass in(2,28, 4, 3)");
            foreach (DataRowView drv in dv)
            {
                byte[] b = (byte[])drv["КАРТИНКА"];
                System.IO.MemoryStream picStream = new System.IO.MemoryStream(b);
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(picStream);
                switch (Convert.ToInt32(drv["КОД_ТИПА_ЭЛЕМЕНТА"]))
                {
                    case 1: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Polus2, true, bmp, "Полюс-Р2", "Полюс-Р2"); break;
                    case 2:
                        {
                            graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Prizma2, true, bmp, "Призма -Р2", "Призма -Р2"); 
                            graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Prizma2M, true, bmp, "Призма -Р2M", "Призма -Р2-220В"); 
                            break;
                        }
                    case 3: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Rapid2, true, bmp, "Рапид-Р2", "Рапид-Р2"); break;
                    case 4: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.DIP2, true, bmp, "ДИП-Р2", "ДИП-Р2"); break;
                    case 36: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.IPR2, true, bmp, "ИПР-Р2", "ИПР-Р2"); break;
                    case 34: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Pribor, true, bmp, "Прибор", "Прибор"); break;
                    case 33: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Razdel, true, bmp, "Раздел", "Раздел"); break;
                    case 29: graphEditor2.AddTemplateIcon((int)Ixtario.RaldadorUsb.TypeDevises.DeviceRele.Zona, true, bmp, "Зона", "Зона"); break; 
                    case 35: break; 
                }
            }
        }
        /// <summary>
        /// Copies the serial number and zone count into pribor before its field, line, partition,
        /// modem and key arrays are built from connLocal. It then disables the graph editor and
        /// refreshes the map list.
        /// </summary>
        void fillObjects()
        {
            pribor._identifPribor = identifPribor;
            pribor._countZone = countZone;
            pribor.getArrField(connLocal);
            pribor.createArrLine(connLocal);
            pribor.createArrPartition(connLocal);
            pribor.createArrModem(connLocal, isGSMKomm1, isGSMKomm2);
            pribor.createArrKey(connLocal);
            graphEditor2.Enabled = false;
            fillLVMaps();
        }

        void createGrids()
        {
            createGridGenParamm();
            createGridHS();
            createGridKey();
            createGridPartition();
            createGridKomm1();
            createGridKomm2();
            ResizeControls();
        }

        /// <summary>
        /// Refills every settings grid and the map list. vis only makes the tab control visible,
        /// and false leaves its visibility as it is.
        /// </summary>
        void fillGrids(bool vis)
        {
            if (vis)
            {
        vTabControl2.Visible = true;
            }
            fillCBPZ();
            fillGridGenParamm();
            fillGridHS();
            fillGridHSIcons();
            fillGridPartition();
            fillGridDeviceZone();
            fillGridHSListDevice();
            fillLVMaps();
            EnabledKey();
            EnabledP();
        }

        /// <summary>
        /// Makes sure the UsbFlags value IgnoreHWSerNum04036001 under HKLM holds a first byte of
        /// 0x01. If reading the value throws, for example because it is missing and the cast gives
        /// null, the inner catch writes it. If the key cannot be opened, or opening it returns
        /// null, the exception reaches the outer catch. That catch asks the user to run the program
        /// as administrator and exits.
        /// </summary>
        void createRegistryKey()
        {
            try
            {
                byte[] byUsbFlags = new byte[] { 0x00 };
                byte[] byUsbFlags1 = new byte[] { 0x01 };
                RegistryKey rk;
                    rk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\UsbFlags", true);
                    try
                    {
                        byUsbFlags = (byte[])rk.GetValue("IgnoreHWSerNum04036001");
                        if (byUsbFlags[0] != (byte)0x01)
                        {
                            rk.SetValue("IgnoreHWSerNum04036001", byUsbFlags1, RegistryValueKind.Binary);
                        }
                    }
                    catch
                    {
                        rk.SetValue("IgnoreHWSerNum04036001", byUsbFlags1, RegistryValueKind.Binary);
                    }
                    finally
                    {
                          rk.Close();
                    }
            }
            catch
            {
                MessageBox.Show("Программе не удалось получить доступ к реестру. Запустите программу с правами администратора. Для этого необходимо на ярлыке программы нажать правую кнопку мыши и выбрать пункт меню 'Запуск от имени администратора'", nameProgramms);
                Application.Exit();
            }
        }

        /// <summary>
        /// Calls CloseEditor(false) on six settings grids so that no cell editor stays open.
        /// </summary>
        void cloceFocusDGV()
        {
            DGVStateGenParamm.CloseEditor(false);
            DGVSHParamm.CloseEditor(false);
            DGVDeviceZone.CloseEditor(false);
            DGVKey.CloseEditor(false);
            DGVPartition.CloseEditor(false);
            DGVKomm1.CloseEditor(false);
        }

        /// <summary>
        /// Finds the highest index among icon keys made of name plus one trailing digit. The digit
        /// is read by subtracting 48, the code of '0'. With keys "X0", "X1" and "X2" and name "X",
        /// the result is 2. It returns -1 when no key matches and reads only one trailing
        /// character.
        /// </summary>
        int getMaxValueImage(string name)
        {
            int m = -1;
            for (int i = 0; i < imgListIconHS.Images.Count; i++)
            {
                string s = imgListIconHS.Images.Keys[i];
                if (s.Remove(s.Length - 1) == name)
                {
                    int f = s[s.Length - 1]-48;
                    m = f > m ? f : m;
                }
            }
            return m;
        }

        /// <summary>
        /// Changes a zone's line type from the type combo box in column 0 of the given row. The
        /// change is allowed only while no DevParamm rows belong to that zone; DevParamm numbers
        /// zones from 1 (row + 1), while LineParamm Position is the zero-based row. Type 0 sets
        /// Mode 0 and DelSet 0 and disables Silent and DelSir (-1). Type 1 sets Mode 2, enables
        /// Silent and DelSir at 0 and disables DelSet.
        /// </summary>
        void changeTypeHS(int column, int row)
        {
            DataView dv1 = Ixtario.SupportClass.Func.getSelectDb(conn, "select * from LineParamm where idPribor = " + idPriborDB);
            if (dv1 != null && dv1.Count != 0)
            {
                VIBlend.WinForms.Controls.vComboBox cb = (VIBlend.WinForms.Controls.vComboBox)((VIBlend.WinForms.DataGridView.ComboBoxEditor)DGVSHParamm.CellsArea.GetCellEditor(DGVSHParamm.RowsHierarchy.Items[row], DGVSHParamm.ColumnsHierarchy.Items[0]).Control);
                if (cb.SelectedIndex != -1 && cb.Items[cb.SelectedIndex].Value!=null)
                {
                    DataView dv = Ixtario.SupportClass.Func.getSelectDb(conn, "select Count(*) from DevParamm where IdPribor = " + idPriborDB + " and idLine = " + (row + 1));
                    if (dv != null && Convert.ToInt32(dv[0][0]) == 0)
                    {
                        string isMode0 = "";
                        int i = Convert.ToInt32(cb.Items[cb.SelectedIndex].Value);
                        switch (i)
                        {
                            case (byte)0:
                                {
                                    isMode0 = "Mode = 0, DelSet = 0, Silent = -1, DelSir = -1";
                                    break;
                                }
                            case (byte)1:
                                {
                                    isMode0 = "Mode = 2, Silent = 0, DelSir = 0, DelSet = -1";
                                    break;
                                }
                        }
                        Ixtario.SupportClass.Func.getUpdatеDb(conn, "update LineParamm set TypeLine = " + cb.Items[cb.SelectedIndex].Value + ", " + isMode0 + " where IdPribor = " + idPriborDB + " and [Position] = " + row);
                    }
                    else
                    {
                        MessageBox.Show("Нельзя изменить тип зоны, потому что в её составе уже имеются радиоустройства.", nameProgramms);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a click on an icon cell of the zone grid to pribor's line entry. Most columns
        /// toggle a flag between 0 and 1. A toggle maps -1 to 0, because any non-zero value becomes
        /// 0. m is the highest icon index available for the field shown in that column.
        /// </summary>
        void changeIconHS(int column, int row)
        {
            string s = pribor._arrFieldLine[column + 2]._nameField;
            int m = getMaxValueImage(s);
            switch (column)
            {
                case 0: pribor._arrLineIN[row]._notm = pribor._arrLineIN[row]._notm == 0 ? 1 : 0; break;
                case 1: pribor._arrLineIN[row]._numPcnFault = pribor._arrLineIN[row]._numPcnFault == 0 ? 1 : 0; break;
                // For type 0 the mode is forced to 0 and DelSet toggles. For type 1 the mode
                // alternates between 2 and 3. Mode 3 then sets DelSet to 0, and mode 2 disables it
                // with -1.
                case 2:
                    if (pribor._arrLineIN[row]._typeLine == 0)
                    {
                        pribor._arrLineIN[row]._mode = 0;
                        pribor._arrLineIN[row]._delSet = pribor._arrLineIN[row]._delSet == 0 ? 1 : 0;
                    }
                    else if (pribor._arrLineIN[row]._typeLine == 1)
                    {
                        pribor._arrLineIN[row]._mode = pribor._arrLineIN[row]._mode == 2 ? 3 : 2;
                    }
                    if (pribor._arrLineIN[row]._mode == 3)
                    {
                        pribor._arrLineIN[row]._delSet = 0;
                    }
                    else
                    {
                        if (pribor._arrLineIN[row]._mode != 0)
                        {
                            pribor._arrLineIN[row]._delSet = -1;
                        }
                    }
                    break;
                // Steps DelSet through 0 to m and back to 0 only when DelSet is enabled and the
                // type is not 0. With m = 3, the values go 0, 1, 2, 3, 0.
                case 3:
                    if (!(pribor._arrLineIN[row]._delSet == -1 || pribor._arrLineIN[row]._typeLine == 0))
                    {
                        if (pribor._arrLineIN[row]._delSet < m)
                        {
                            pribor._arrLineIN[row]._delSet = pribor._arrLineIN[row]._delSet + 1;
                        }
                        else
                        {
                            pribor._arrLineIN[row]._delSet = 0;
                        }
                    }
                    break;
                // Columns 4 to 6 apply only to type 1 lines; on other types the flag is set to -1.
                case 4:
                    if (pribor._arrLineIN[row]._typeLine == 1)
                    {
                        pribor._arrLineIN[row]._silent = pribor._arrLineIN[row]._silent == 0 ? 1 : 0;
                    }
                    else
                    {
                        pribor._arrLineIN[row]._silent = -1;
                    }
                    break;
                case 5:
                    if (pribor._arrLineIN[row]._typeLine == 1)
                    {
                        pribor._arrLineIN[row]._delSir = pribor._arrLineIN[row]._delSir == 0 ? 1 : 0;
                    }
                    else
                    {
                        pribor._arrLineIN[row]._delSir = -1;
                    }
                    break;
                case 6:
                    if (pribor._arrLineIN[row]._typeLine == 1)
                    {
                        pribor._arrLineIN[row]._delSirZv = pribor._arrLineIN[row]._delSirZv == 0 ? 1 : 0;
                    }
                    else
                    {
                        pribor._arrLineIN[row]._delSirZv = -1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves a zone name by its zero-based position. A null value is stored as an empty string,
        /// and single quotes are doubled for the SQL literal.
        /// </summary>
        void changeTextHS(int column, int row, string value)
        {
             Ixtario.SupportClass.Func.getUpdatеDb(conn, "update NameZone set NameZone = '" + (value ?? "").Replace("'", "''") + "' where IdPribor = " + idPriborDB + " and [Position] = " + row);
        }

        void RefrechIconHS()
        {
            fillGridHS();
        }

        void SelectTabNavig(int tabIndex)
        {

            
        }

        /// <summary>
        /// Both branches rebuild and show the default settings; auto first sets countZone to the
        /// device's zone count.
        /// </summary>
        void createPanelPribors(bool auto)
        {
            if (!auto)
            {
                isSourceData = "default";
                createSettings();
                viewSettings();
            }
            else
            {
                countZone = countZonePribor;
                isSourceData = "default";
                createSettings();
                viewSettings();
            }
        }

        /// <summary>
        /// Fills the grids and state views only for a selected database record (idPriborDB not -1).
        /// analizTypePribor always runs. GSM faults are written to the database only after an
        /// "allConfig" read. When isRRKomm is set, the RR device state is filled again and its grid
        /// is shown.
        /// </summary>
        void viewSettings()
        {
            if (idPriborDB != -1)
            {
                fillGridGenParamm();
                if (typeRRPribor)
                {
                    validAndCheckMode();
                }
                fillGridHS();
                fillGridKey();
                fillStateGenParamm();
                fillStateLine();
                fillStateDeviceRR();
                if (actionRead == "allConfig")
                {
                    convertFailtGSMtoDB();
                }
                fillGridDeviceZone();
                fillCBPZ();
                vLabelInfoKey.Text = "";
                ResizeControls();
                checkOverflow();
                EnableKeyAttribute();
                if (isRRKomm)
                {
                    fillStateDeviceRR();
                    DGVStateDeviceRR.Visible = true;
                }
            }
            analizTypePribor();
        }

        /// <summary>
        /// Runs the same update once per zone, setting DelSet to 0 on every LineParamm row of this
        /// device whose Mode is 0.
        /// </summary>
        void validAndCheckMode()
        {
            for (int i = 0; i < countZone; i++)
            {
                Ixtario.SupportClass.Func.getUpdatеDb(conn, "update LineParamm set DelSet = 0 where idPribor = " + idPriborDB + " and Mode = 0");
            }
        }

        /// <summary>
        /// If the selected record is marked deleted, the user chooses between dropping it and
        /// restoring it under a name entered in a dialog. An empty name restores it as 'По
        /// умолчанию'. In both cases idPriborDB is set to -1 afterwards. The device object and the
        /// partition, zone, device and key grids are then created regardless of that choice.
        /// </summary>
        void createSettings()
        {
            if (idPriborDB != -1)
            {
                DataView dv = Ixtario.SupportClass.Func.getSelectDb(conn, "select * from Pribors where Id = " + idPriborDB);
                if (dv != null && dv.Count != 0)
                {
                    if (Convert.ToInt32(dv[0]["IsDelete"]) == 1)
                    {
                        DialogResult dr1 = MessageBox.Show("Сохранить прежние настройки?", nameProgramms, MessageBoxButtons.YesNo);
                        if (dr1 == DialogResult.No)
                        {
                            deletePribor(idPriborDB);
                            idPriborDB = -1;
                        }
                        else
                        {
                            InputText f1 = new InputText();
                            f1._HeaderText = "Имя конфигурации";
                            f1._text = "Прибор №" + idPriborDB;
                            DialogResult dr = f1.ShowDialog();
                            if (dr == DialogResult.Yes)
                            {
                                if (f1._text == "")
                                {
                                    Ixtario.SupportClass.Func.getUpdatеDb(conn, "update Pribors set IsDelete = 0, Definition = 'По умолчанию' where Id =" + idPriborDB);
                                }
                                else
                                {
                                    Ixtario.SupportClass.Func.getUpdatеDb(conn, "update Pribors set IsDelete = 0, Definition = '" + (f1._text ?? "").Replace("'", "''") + "' where Id =" + idPriborDB);
                                }
                            }
                            idPriborDB = -1;
                        }
                    }
                }
            }
            cteatePribor();
            createGridPartition();
            createGridHS();
            createGridDeviceZone();
            createGridKey();
        }
    }
}
