/*
 * Event handlers for the settings form: the combo box `cb` and text box `tb` act as editors over
 * cells of several VIBlend grids. They write the chosen value into the `pribor` model and the
 * shown text back into the cell. The shared fields `nameGrid`, `rowGrid` and `columnGrid` tell
 * each handler which grid and cell is being edited, so they must be set before an editor raises
 * its events. The two communication grids hand off to `eventSelectedValueKomm`, which branches on
 * the modem type and enables or disables dependent rows. The key grid and the line grid also
 * refresh neighbouring cells after a change.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;


using VIBlend.WinForms.DataGridView;
using VIBlend.WinForms.Controls;
using System.Reflection.Emit;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs when the user picks an item in the shared combo box: it finds the grid being edited
        /// from `nameGrid`, stores the item's numeric `Value` in the matching model field and puts
        /// the item's `Text` into the cell. If `nameGrid` matches none of the cases, the combo box
        /// is still hidden but nothing else changes.
        /// </summary>
        private void cb_SelectedValueChanged(object sender, EventArgs e)
        {
            // The editor is hidden before the grid cells are updated, so the grid shows the new
            // text rather than the overlaid control.
            cb.Hide();
            int cbValue = 0;
            string text = "";
            
            switch (nameGrid)
            {
                case "DGVGenParamm":
                    // `SelectedItem` must be a `ListItem` whose `Value` converts to an int;
                    // otherwise the cast or the `Convert.ToInt32` call throws.
                    cbValue = Convert.ToInt32(((ListItem)(cb.SelectedItem)).Value);
                    text = ((ListItem)(cb.SelectedItem)).Text;

                    // The row index alone picks the general parameter to set: rows 0 to 16 each
                    // map to one `pribor` field. Any other row changes no field and only gets
                    // unselected below.
                    switch (rowGrid)
                    {
                        case 0:
                            pribor._pcn1mode = cbValue;
                            // The text is always written to column 0, whatever `columnGrid` holds.
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 1:
                            pribor._pcn2mode = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 2:
                            pribor._pcn3 = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 3:
                            pribor._fireZv = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 4:
                            pribor._autoSet = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 5:
                            pribor._fireNoGet = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 6:
                            pribor._zv = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 7:
                            pribor._IWork = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 8:
                            pribor._numFaultPcn = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 9:
                            pribor._fault220 = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 10:
                            pribor._MainNumKomm = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 11:
                            pribor._TimeToReserve = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 12:
                            pribor._TimeToMain = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 13:
                            pribor._nummObj = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 14:
                            pribor._statePribor = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 15:
                            pribor._idState = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                        case 16:
                            pribor._IWorkDisarmed = cbValue;
                            DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[0], text);
                            break;
                    }
                    // The unselect uses `columnGrid`, unlike the writes above, which use column 0.
                    DGVGenParamm.CellsArea.UnSelectCell(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[columnGrid]);
                    break;
                case "DGVSHParamm":
                    cbValue = Convert.ToInt32(((ListItem)(cb.SelectedItem)).Value);
                    text = ((ListItem)(cb.SelectedItem)).Text;
                    // The line's dependent settings are reset only when the type really changes,
                    // so choosing the same type again keeps the mode and delays the user already
                    // set.
                    if (pribor._arrLineIN[rowGrid]._typeLine != cbValue)
                    {
                        pribor._arrLineIN[rowGrid]._typeLine = cbValue;
                        // Type 0 gets mode 0 and -1 for `_silent` and `_delSir`. Any other type
                        // gets mode 3 and 0 for all of these, so the two branches leave different
                        // sentinel values in the same fields.
                        if (pribor._arrLineIN[rowGrid]._typeLine == 0)
                        {
                            pribor._arrLineIN[rowGrid]._mode = 0;
                            pribor._arrLineIN[rowGrid]._silent = -1;
                            pribor._arrLineIN[rowGrid]._delSir = -1;
                            pribor._arrLineIN[rowGrid]._delSirZv = 0;
                            pribor._arrLineIN[rowGrid]._delSet = 0;
                        }
                        else
                        {
                            pribor._arrLineIN[rowGrid]._mode = 3;
                            pribor._arrLineIN[rowGrid]._delSet = 0;
                            pribor._arrLineIN[rowGrid]._silent = 0;
                            pribor._arrLineIN[rowGrid]._delSir = 0;
                            pribor._arrLineIN[rowGrid]._delSirZv = 0;
                        }
                    }
                    DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[rowGrid], DGVSHParamm.ColumnsHierarchy.Items[columnGrid], text);
                    DGVSHParamm.CellsArea.UnSelectCell(DGVSHParamm.RowsHierarchy.Items[rowGrid], DGVSHParamm.ColumnsHierarchy.Items[columnGrid]);
                    // The icon row is rebuilt from `rowHS`, the row tracked by the icon mouse
                    // handlers, and not from `rowGrid`.
                    fillGridHSIconsOne(rowHS);
                    // When the line at `rowGrid` passes the device-zone check, the zone colouring
                    // is refreshed.
                    if (validOneDeviceZone(rowGrid))
                    {
                        validDeviceZoneChangeColor(true, true);
                    }
                    DGVSHParamm.Refresh();
                    break;
                case "DGVKey":
                    cbValue = Convert.ToInt32(((ListItem)(cb.SelectedItem)).Value);
                    text = ((ListItem)(cb.SelectedItem)).Text;
                    // The key index comes from the row caption, not from the row position: a row
                    // captioned "3" edits `_arrKey[2]`. The caption must therefore be a number of
                    // 1 or more.
                    int keyIndex = Convert.ToInt32(DGVKey.RowsHierarchy.Items[rowGrid].Caption) - 1;

                    switch (columnGrid)
                    {
                        case 2:
                            pribor._arrKey[keyIndex]._tma = cbValue;
                            DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[columnGrid], text);
                            // Only `_tma` values 1 and 5 use a partition. For any other value,
                            // column 3 is cleared but `_partition` keeps its old value.
                            if ((pribor._arrKey[keyIndex]._tma != 1) && (pribor._arrKey[keyIndex]._tma != 5))
                            {
                                DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[3], "");
                            }
                            else
                            {
                                // A partition of 0 is replaced by 1 before display, so a key whose
                                // type needs a partition never shows or keeps partition 0.
                                if (pribor._arrKey[keyIndex]._partition != 0)
                                {
                                    DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[3], "Раздел " + pribor._arrKey[keyIndex]._partition);
                                }
                                else
                                {
                                    pribor._arrKey[keyIndex]._partition = 1;
                                    DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[3], "Раздел " + pribor._arrKey[keyIndex]._partition);
                                }
                            }
                            DGVKey.Refresh();
                            break;
                        case 3:
                            // Column 3 holds the partition picker; its value is stored as is, with
                            // no check against `_tma`.
                            pribor._arrKey[keyIndex]._partition = cbValue;
                            DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[columnGrid], text);
                            break;
                    }
                    DGVKey.CellsArea.UnSelectCell(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[columnGrid]);
                    break;
                case "DGVKomm1":
                    // Each communication grid passes its modem index (0 or 1) and the grid itself,
                    // so one method serves both.
                    eventSelectedValueKomm(0, DGVKomm1, Convert.ToInt32(((ListItem)(cb.SelectedItem)).Value), ((ListItem)(cb.SelectedItem)).Text);
                    DGVKomm1.Refresh();
                    break;
                case "DGVKomm2":
                    eventSelectedValueKomm(1, DGVKomm2, Convert.ToInt32(((ListItem)(cb.SelectedItem)).Value), ((ListItem)(cb.SelectedItem)).Text);
                    DGVKomm2.Refresh();
                    break;
            }
        }
        private void cb_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies a combo-box choice to modem `indKomm` shown in `dgv`. The meaning of `rowGrid`
        /// depends on the modem type: type 1 is cast to `ModemGSM` and type 2 to `ModemIP`. Every
        /// cell write and the final unselect target column 0.
        /// </summary>
        private void eventSelectedValueKomm(int indKomm, vDataGridView dgv, int cbValue, string text)
        {
            // This overwrites the shared `columnGrid` field, so later handlers also see column 0
            // for this grid.
            columnGrid = 0;
            // If the device has no modem at this index, nothing is stored, written or unselected.
            if (pribor._arrModem.Count > indKomm)
            {
                // Types other than 1 and 2 fall through with no change, but the cell is still
                // unselected.
                switch (pribor._arrModem[indKomm]._typeModem)
                {
                    case 1:

                        switch (rowGrid)
                        {
                            case 0:
                                ((ModemGSM)pribor._arrModem[indKomm])._countSIM = cbValue;
                                // For SIM count and GPRS, `controlField` is called first and the
                                // cell text then comes from `pribor.getTextParamm()`. The `text`
                                // argument is not used on these two rows.
                                pribor.controlField(0, 1, "DGVKomm" + (indKomm + 1), connIntegr);
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], pribor.getTextParamm());
                                // The SIM count decides which rows can be edited. With 0 SIMs,
                                // rows 1–4, 6, 7, 10 and 11 are disabled. With 1 SIM, rows 1 and 3
                                // are enabled and rows 2 and 4 are not. With 2 SIMs, rows 1–4 are
                                // all enabled.
                                switch (cbValue)
                                {
                                    case 0:
                                        dgv.RowsHierarchy.Items[1].Enabled = false;
                                        dgv.RowsHierarchy.Items[2].Enabled = false;
                                        dgv.RowsHierarchy.Items[3].Enabled = false;
                                        dgv.RowsHierarchy.Items[4].Enabled = false;
                                        dgv.RowsHierarchy.Items[6].Enabled = false;
                                        dgv.RowsHierarchy.Items[7].Enabled = false;
                                        dgv.RowsHierarchy.Items[10].Enabled = false;
                                        dgv.RowsHierarchy.Items[11].Enabled = false;
                                        break;
                                    case 1:
                                        dgv.RowsHierarchy.Items[1].Enabled = true;
                                        dgv.RowsHierarchy.Items[2].Enabled = false;
                                        dgv.RowsHierarchy.Items[3].Enabled = true;
                                        dgv.RowsHierarchy.Items[4].Enabled = false;
                                        // With one SIM, rows 6, 10 and 11 follow the GPRS flag and
                                        // row 7 stays disabled in both cases.
                                        if (((ModemGSM)pribor._arrModem[indKomm])._isGPRS != 0)
                                        {
                                            dgv.RowsHierarchy.Items[6].Enabled = true;
                                            dgv.RowsHierarchy.Items[7].Enabled = false;
                                            dgv.RowsHierarchy.Items[10].Enabled = true;
                                            dgv.RowsHierarchy.Items[11].Enabled = true;
                                        }
                                        else
                                        {
                                            dgv.RowsHierarchy.Items[6].Enabled = false;
                                            dgv.RowsHierarchy.Items[7].Enabled = false;
                                            dgv.RowsHierarchy.Items[10].Enabled = false;
                                            dgv.RowsHierarchy.Items[11].Enabled = false;
                                        }
                                        break;
                                    // With two SIMs, rows 6, 7, 10 and 11 are enabled whether
                                    // `_isGPRS` is 0 or not.
                                    case 2:
                                        dgv.RowsHierarchy.Items[1].Enabled = true;
                                        dgv.RowsHierarchy.Items[2].Enabled = true;
                                        dgv.RowsHierarchy.Items[3].Enabled = true;
                                        dgv.RowsHierarchy.Items[4].Enabled = true;
                                        if (((ModemGSM)pribor._arrModem[indKomm])._isGPRS != 0)
                                        {
                                            dgv.RowsHierarchy.Items[6].Enabled = true;
                                            dgv.RowsHierarchy.Items[7].Enabled = true;
                                            dgv.RowsHierarchy.Items[10].Enabled = true;
                                            dgv.RowsHierarchy.Items[11].Enabled = true;
                                        }
                                        else
                                        {
                                            dgv.RowsHierarchy.Items[6].Enabled = true;
                                            dgv.RowsHierarchy.Items[7].Enabled = true;
                                            dgv.RowsHierarchy.Items[10].Enabled = true;
                                            dgv.RowsHierarchy.Items[11].Enabled = true;
                                        }
                                        break;

                                }
                                break;
                            // The GPRS row goes through `controlField` with index 3, the same way
                            // the SIM-count row uses index 0.
                            case 3:
                                ((ModemGSM)pribor._arrModem[indKomm])._isGPRS = cbValue;
                                pribor.controlField(3, 1, "DGVKomm" + (indKomm + 1), connIntegr);
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], pribor.getTextParamm());
                                // Setting GPRS to 0 disables rows 6, 7, 10 and 11 whatever the SIM
                                // count.
                                if (cbValue == 0)
                                {
                                    dgv.RowsHierarchy.Items[6].Enabled = false;
                                    dgv.RowsHierarchy.Items[7].Enabled = false;
                                    dgv.RowsHierarchy.Items[10].Enabled = false;
                                    dgv.RowsHierarchy.Items[11].Enabled = false;
                                }
                                else
                                {
                                    // With GPRS on, rows 6, 7, 10 and 11 follow the same SIM-count
                                    // table as the SIM-count row above. The two tables must change
                                    // together, or the row states will depend on which setting was
                                    // edited last. For example, 1 SIM gives rows 6, 10 and 11
                                    // enabled and row 7 disabled on both paths.
                                    switch (((ModemGSM)pribor._arrModem[indKomm])._countSIM)
                                    {
                                        case 0:
                                            dgv.RowsHierarchy.Items[6].Enabled = false;
                                            dgv.RowsHierarchy.Items[7].Enabled = false;
                                            dgv.RowsHierarchy.Items[10].Enabled = false;
                                            dgv.RowsHierarchy.Items[11].Enabled = false;
                                            break;
                                        case 1:
                                            dgv.RowsHierarchy.Items[6].Enabled = true;
                                            dgv.RowsHierarchy.Items[7].Enabled = false;
                                            dgv.RowsHierarchy.Items[10].Enabled = true;
                                            dgv.RowsHierarchy.Items[11].Enabled = true;
                                            break;
                                        case 2:
                                            dgv.RowsHierarchy.Items[6].Enabled = true;
                                            dgv.RowsHierarchy.Items[7].Enabled = true;
                                            dgv.RowsHierarchy.Items[10].Enabled = true;
                                            dgv.RowsHierarchy.Items[11].Enabled = true;
                                            break;
                                    }
                                }
                                break;
                            // Rows 4 and 8 to 12 store the numeric value and show the item text
                            // directly. Rows 1, 2, 5, 6 and 7 have no case here and leave the
                            // model unchanged.
                            case 4:
                                ((ModemGSM)pribor._arrModem[indKomm])._timeSwitchSIM = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 8:
                                ((ModemGSM)pribor._arrModem[indKomm])._intervalTestMessage = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 9:
                                ((ModemGSM)pribor._arrModem[indKomm])._periodRepeatMessage = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 10:
                                ((ModemGSM)pribor._arrModem[indKomm])._UDPPortLocal = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 11:
                                ((ModemGSM)pribor._arrModem[indKomm])._UDPPortRemout = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 12:
                                ((ModemGSM)pribor._arrModem[indKomm])._nummKeyCrypt = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                        }
                        break;
                    // For an IP modem, rows 3, 4, 5, 7 and 8 are handled; other rows change
                    // nothing.
                    case 2:
                        switch (rowGrid)
                        {
                            case 3://UDP
                                ((ModemIP)pribor._arrModem[indKomm])._UDPPort = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 4: //интервал тестовых сообщений
                                ((ModemIP)pribor._arrModem[indKomm])._intervalTestMessage = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 5: // Количество повторов сообщения
                                ((ModemIP)pribor._arrModem[indKomm])._countRepeatMessage = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            case 7: // Номер ключа шифрования
                                ((ModemIP)pribor._arrModem[indKomm])._nummKeyCrypt = cbValue;
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                            // The recipient row stores both the item's id and an address parsed
                            // from its display text by `Func.convertIPStrintToArrByte`, so the
                            // items in this list must carry the address as their text.
                            case 8: //Получатель
                                ((ModemIP)pribor._arrModem[indKomm])._idDestination = cbValue;
                                ((ModemIP)pribor._arrModem[indKomm])._IPDestination = Func.convertIPStrintToArrByte(text);
                                dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], text);
                                break;
                        }
                        break;
                }

                // Reached for any modem type once the modem exists, so the edited cell loses its
                // selection even when no field changed.
                dgv.CellsArea.UnSelectCell(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid]);
            }
        }

        /// <summary>
        /// Runs on every edit in the shared text box: for a communication grid whose modem is of
        /// type 1, it may rewrite the text, then it saves the cell through `saveTextCells`.
        /// </summary>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            // The handler detaches itself because setting `Text` below raises `TextChanged` again.
            // Without this it would recurse into itself and call `saveTextCells` repeatedly.
            tb.TextChanged -= new EventHandler(tb_TextChanged);
            // Any exception here, such as a missing `_arrModem` entry, is swallowed, so
            // `saveTextCells` and the re-attach below still run.
            try
            {
                if (nameGrid == "DGVKomm1")
                    if (pribor._arrModem[0]._typeModem == 1)
                    {
                        Regex regex = new Regex("");
                        regex = new Regex(@"{/d}*");
                        Match mat = regex.Match(((TextBox)sender).Text);
                        if (!mat.Success)
                            ((TextBox)sender).Text = Regex.Replace(((TextBox)sender).Text, @"[^{\d}]*", "");
                    }
                if (nameGrid == "DGVKomm2")
                    if (pribor._arrModem[1]._typeModem == 1)
                    {
                        Regex regex = new Regex("");
                        regex = new Regex(@"{/d}*");
                        Match mat = regex.Match(((TextBox)sender).Text);
                        if (!mat.Success)
                            ((TextBox)sender).Text = Regex.Replace(((TextBox)sender).Text, @"[^{\d}]*", "");
                    }
            }
            catch
            {
            }
            // The current text is saved before the handler is attached again, so saving does not
            // trigger another pass through this method.
            saveTextCells();
            tb.TextChanged += new EventHandler(tb_TextChanged);
        }

        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, which closes the editors through `HideEditingControls`.
            if (e.KeyValue == 13)
            { HideEditingControls(); }
        }

        private void tb_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxTypeHs_ChangeIndex(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables in `cbZ` only the items whose value is greater than `cbP`'s value times 36,
        /// divided by 25. The product is divided as integers before `Math.Floor`. For example,
        /// `cbP` value 10 gives 360 / 25 = 14, so `cbZ` items with values 15 and up are enabled and
        /// those up to 14 are disabled.
        /// </summary>
        private void cbP_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListItem li in cbZ.Items)
            {
                // Each item's `Value` must convert to an int, and `cbP` must have a selected item,
                // or `Convert.ToInt32` or the `.Value` access throws.
                if (Math.Floor((double)(Convert.ToInt32(cbP.SelectedItem.Value) * 36 / 25)) < Convert.ToInt32(li.Value))
                {
                    li.Enabled = true;
                }
                else
                {
                    li.Enabled = false;
                }
            }
            // If the first `cbZ` item has just been disabled while nothing or that item is
            // selected, the selection moves to index 1. There is no check that index 1 is itself
            // enabled.
            if ((cbZ != null) && (cbZ.Items.Count != 0) && (!cbZ.Items[0].Enabled))
            {
                if ((cbZ.SelectedIndex == -1) || (cbZ.SelectedIndex == 0))
                {
                    cbZ.SelectedIndex = 1;
                }
            }
        }

        private void cbeNotSendTM_Enter(object sender, EventArgs e)
        {
        }

        private void vTabControl2_Resize(object sender, System.EventArgs e)
        {
            // Controls are laid out again whenever the tab control changes size.
            ResizeControls();
        }

        private void DGVGenParamm_CellMouseDown(object sender, CellMouseEventArgs args)
        {
            // The sender is cast to `vDataGridView`, so `clickCells` works on whichever grid
            // raised the event.
            clickCells((vDataGridView)sender, args);
        }

        private void DGVSHParamm_MouseDown(object sender, MouseEventArgs e)
        {
            // This only sets `isClickHSIcon`; the flag is read elsewhere.
            isClickHSIcon = true;
        }

        private void DGVSHParamm_MouseUp(object sender, MouseEventArgs e)
        {
            // The line grid has nested column headers. The icon cell sits under child `columnHS`
            // of top-level column 2 in row `rowHS`, and it is unselected on mouse release so it
            // does not stay highlighted.
            DGVSHParamm.CellsArea.UnSelectCell(DGVSHParamm.RowsHierarchy.Items[rowHS], DGVSHParamm.ColumnsHierarchy.Items[2].Items[columnHS]);
        }
    }
}
