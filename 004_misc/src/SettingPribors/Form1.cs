/*
 * Handles selection, mouse-down, click and mouse-move events for the form's VIBlend grids of
 * device settings. Selections become edits of the shared pribor object, and pointer moves become
 * tooltips and cursor changes. Selection handlers read the cell's column and row indexes and
 * choose a branch by column, or, for the modem grids, by modem type and then row. A branch either
 * hands the event to clickCells, opens a modal dialog whose result is copied back into pribor, or
 * just clears the selection. Both modem grids share eventClickKomm and eventMoveKomm, where an
 * index of 0 or 1 picks the modem in _arrModem and the grid to update. Fields columnHS and rowHS
 * keep the last handled cell, and rTemp and cTemp keep the last hovered cell, so each move handler
 * reshows a tooltip only when the pointer enters a different cell.
 */
namespace SettingPribors
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using VIBlend.Utilities;
    using VIBlend.WinForms.DataGridView;
    using System.Drawing;
    public partial class Form1 : Form
    {
        /// <summary>
        /// ClickCell для общих параметров.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVSHParamm_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
            // The whole body sits in a try with an empty catch, so an exception from indexing
            // hierarchy items or from any called helper ends the handler with no message, and the
            // remaining steps, including clearing isClickHSIcon, are skipped.
            try
            {
                // Runs only when the cell has just become selected and isClickHSIcon is set. A
                // selection made while the flag is clear is ignored and leaves the flag as it is.
                if (args.Cell.Selected && isClickHSIcon)
                {
                    // The indexes are kept in fields so that changeIconHS and the unselect calls
                    // below work on the same cell.
                    this.columnHS = args.Cell.ColumnItem.ItemIndex;
                    this.rowHS = args.Cell.RowItem.ItemIndex;
                    // Depth 1 is a sub-column nested under a top-level header, and Depth 0 is a
                    // top-level column. The two depths are handled separately because a
                    // sub-column's ItemIndex counts only within its parent.
                    if (args.Cell.ColumnItem.Depth == 1)
                    {
                        // The parent header's index decides the action. Only sub-columns under
                        // top-level column 2 are handled here, and clicks on other sub-columns
                        // fall through to the flag reset.
                        int index = args.Cell.ColumnItem.ItemAbove.ItemIndex;
                        if (index == 2)
                        {
                            // changeIconHS receives the sub-column index and the row, and
                            // fillGridHSIcons then refills the grid so the change shows.
                            changeIconHS(this.columnHS, this.rowHS);
                            fillGridHSIcons();
                            // The selection is cleared right away, so a later click on the same
                            // cell raises a new selection change.
                            this.DGVSHParamm.CellsArea.UnSelectCell(this.DGVSHParamm.RowsHierarchy.Items[this.rowHS], this.DGVSHParamm.ColumnsHierarchy.Items[3].Items[this.columnHS]);
                            HideEditingControls();
                        }
                    }
                    else if (args.Cell.ColumnItem.Depth == 0)
                    {
                        // For top-level columns, the column index alone picks the action. The
                        // cases below cover columns 0 to 3, and any other column only resets the
                        // flag.
                        switch (this.columnHS)
                        {
                            // Column 0 is edited through the shared clickCells path, with the grid
                            // taken from sender.
                            case 0: //столбец 0 - Область (0:) общие параметры
                                this.clickCells((vDataGridView)sender, args);
                                break;
                            // Column 1 gets no editor, so any open editing control is hidden.
                            case 1: //столбец 1 - Время контроля подключения 0-255 сек (0:)
                                HideEditingControls();
                                break;
                            // A selection in column 2 is cleared at once, and nothing else
                            // happens.
                            case 2: //столбец 2 - Сообщение в контроллер при нарушении 14 символов (0:)
                                this.DGVSHParamm.CellsArea.UnSelectCell(this.DGVSHParamm.RowsHierarchy.Items[this.rowHS], this.DGVSHParamm.ColumnsHierarchy.Items[this.columnHS]);
                                break;
                            // Rows are 0-based and zone numbers are 1-based, so row 0 is zone 1
                            // and row 4 is zone 5.
                            case 3: //столбец 3 - Содержание сообщения по переходу шлейфа в нарушение (0:), иконки 
                                this.nummZone = this.rowHS + 1;
                                // The dialog opens only while isConnect is true. In either case
                                // the cell is deselected afterwards.
                                if (isConnect)
                                {
                                    // The device object and the zone number are set on wd before
                                    // ShowDialog, which blocks until that form closes.
                                    this.wd._pribor = this.pribor;
                                    this.wd._nummZone = this.nummZone;
                                    this.wd.ShowDialog();
                                }
                                this.DGVSHParamm.CellsArea.UnSelectCell(this.DGVSHParamm.RowsHierarchy.Items[this.rowHS], this.DGVSHParamm.ColumnsHierarchy.Items[this.columnHS]);
                                break;
                        }
                    }
                    // Reset after every handled selection, so each later action in this grid needs
                    // the flag to be set again first.
                    isClickHSIcon = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Left empty, so a changed value in this grid runs no code here.
        /// </summary>
        private void DGVSHParamm_CellValueChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {

        }

        /// <summary>
        /// Left empty, so a plain click on this grid does nothing here.
        /// </summary>
        private void DGVSHParamm_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Клик на grid партиции.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVPartition_CellMouseDown(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            // Each column is a zone index and each row is a partition index in
            // pribor._arrPartition.
            int columnIndex = args.Cell.ColumnItem.ItemIndex;
            int rowIndex = args.Cell.RowItem.ItemIndex;
            // Clears this zone's flag in partitions 0 to countZone-1 before setting it in the
            // clicked one. A zone therefore ends up assigned to a single partition among those
            // cleared. For example, a click at row 2, column 5 sets _arrZone[5] to 0 in every
            // partition in that range and then to 1 in partition 2.
            for (int i = 0; i < this.countZone; i++)
            {
                this.pribor._arrPartition[i]._arrZone[columnIndex] = 0;
            }
            this.pribor._arrPartition[rowIndex]._arrZone[columnIndex] = 1;

            // Redraws the changed cell and then the zone grid's partition display, so both views
            // match the new assignment.
            this.fillCellPartition(rowIndex, columnIndex);
            this.fillPartitionInGridZone();

        }

        /// <summary>
        /// Left empty, so partition selection changes are not handled here.
        /// </summary>
        private void DGVPartition_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {

        }

        /// <summary>
        /// Left empty, so header selection changes in the partition grid are not handled here.
        /// </summary>
        private void DGVPartition_HierarchyItemSelectionChanged(object sender, VIBlend.WinForms.DataGridView.HierarchyItemEventArgs args)
        {

        }

        /// <summary>
        /// Клик Cell для Modem.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVKomm_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
            // Acts only when the cell has just become selected and its row item is Enabled. Rows
            // that are disabled in the hierarchy ignore clicks.
            if (args.Cell.Selected && this.DGVKomm1.RowsHierarchy.Items[args.Cell.RowItem.ItemIndex].Enabled)
            {
                // cb_SelectedValueChanged is detached while eventClickKomm runs, so value changes
                // made to cb during that call do not trigger it. The handler is attached again
                // once the call returns.
                this.cb.SelectedValueChanged -= new System.EventHandler(this.cb_SelectedValueChanged);
                // Index 0 selects the first modem in _arrModem together with DGVKomm1.
                this.eventClickKomm(args.Cell.ColumnItem.ItemIndex, args.Cell.RowItem.ItemIndex, 0, sender, args);
                this.cb.SelectedValueChanged += new System.EventHandler(this.cb_SelectedValueChanged);
            }
        }

        private void DGVKomm2_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
            // Same checks as for the first modem grid, applied to DGVKomm2's row items.
            if (args.Cell.Selected && this.DGVKomm2.RowsHierarchy.Items[args.Cell.RowItem.ItemIndex].Enabled)
            {
                this.cb.SelectedValueChanged -= new System.EventHandler(this.cb_SelectedValueChanged);
                // Index 1 selects the second modem in _arrModem together with DGVKomm2.
                this.eventClickKomm(args.Cell.ColumnItem.ItemIndex, args.Cell.RowItem.ItemIndex, 1, sender, args);
                this.cb.SelectedValueChanged += new System.EventHandler(this.cb_SelectedValueChanged);
            }
        }

        /// <summary>
        /// Dispatches on the type of modem indKomm. Type 1 is then dispatched by row, with rows 5,
        /// 6 and 7 opening dialogs and rows 0 to 4 and 8 to 12 going to clickCells. Type 2 sends
        /// every row to clickCells. Any other modem type, or a type 1 row outside those listed,
        /// does nothing.
        /// </summary>
        private void eventClickKomm(int c, int r, int indKomm, object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
            switch (this.pribor._arrModem[indKomm]._typeModem)
            {
                // Type 1 is handled as ModemGSM, so every cast below throws InvalidCastException
                // if _arrModem[indKomm] is a different class.
                case 1: //Телефония
                    {
                        switch (r)
                        {
                            case 5: //Номера
                                {
                                    // The phone dialog receives the database connection, the
                                    // device id, an optional value read from the database and all
                                    // eight current numbers before it is shown.
                                    FormPhone fPhone = new FormPhone();
                                    fPhone._connIntegr = this.connIntegr;
                                    fPhone._idPribora = this.idPriborDB;
                                    // The SQL text is built by concatenating pribor._idState into
                                    // the WHERE clause. The first row's ДЛИНА_GSM is passed on
                                    // only when the result is neither null nor empty. Otherwise
                                    // fPhone._idState keeps whatever value it already had.
                                    DataView dv2 = Func.getSelectDb(this.connIntegr, "select ДЛИНА_GSM from ГОРОД where КОД_ГОРОДА =" + this.pribor._idState);
                                    if (dv2 != null && dv2.Count != 0)
                                    {
                                        fPhone._idState = Convert.ToInt32(dv2[0]["ДЛИНА_GSM"]);
                                    }

                                    // Numbers 1 to 8 and the GPRS flag are copied into the dialog,
                                    // so it starts from the device's current settings.
                                    fPhone._isGPRS = ((ModemGSM)this.pribor._arrModem[indKomm])._isGPRS;
                                    fPhone._numm1 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm1;
                                    fPhone._numm2 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm2;
                                    fPhone._numm3 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm3;
                                    fPhone._numm4 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm4;
                                    fPhone._numm5 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm5;
                                    fPhone._numm6 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm6;
                                    fPhone._numm7 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm7;
                                    fPhone._numm8 = ((ModemGSM)this.pribor._arrModem[indKomm])._numm8;

                                    // The edited numbers are copied back only on DialogResult.OK,
                                    // so Cancel leaves pribor unchanged and the cell untouched.
                                    if (fPhone.ShowDialog() == DialogResult.OK)
                                    {
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm1 = fPhone._numm1;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm2 = fPhone._numm2;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm3 = fPhone._numm3;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm4 = fPhone._numm4;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm5 = fPhone._numm5;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm6 = fPhone._numm6;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm7 = fPhone._numm7;
                                        ((ModemGSM)this.pribor._arrModem[indKomm])._numm8 = fPhone._numm8;

                                        // The cell text lists _numm for each of entries 1 to 6
                                        // whose _idCanal is not -1, each followed by "; ". For
                                        // example, if only entries 1 and 3 have channels, with
                                        // numbers 111 and 333, the text is "111; 333; ". If every
                                        // entry is -1, the text is empty.
                                        string strValue = "";
                                        // Any exception while building the text or writing the
                                        // cell is swallowed. pribor already holds the new numbers
                                        // by that point.
                                        try
                                        {

                                            // The modem index is repeated as a literal 0 or 1 in
                                            // each branch, and it also selects which grid receives
                                            // the text.
                                            if (indKomm == 0)
                                            {
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm1._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm1._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm2._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm2._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm3._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm3._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm4._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm4._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm5._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm5._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[0])._numm6._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[0])._numm6._numm) + "; ";
                                                }

                                                // The value is written and the cell is then
                                                // deselected, so clicking the same cell again opens
                                                // the dialog again.
                                                this.DGVKomm1.CellsArea.SetCellValue(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c], strValue);
                                                this.DGVKomm1.CellsArea.UnSelectCell(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c]);
                                            }
                                            else if (indKomm == 1)
                                            {
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm1._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm1._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm2._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm2._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm3._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm3._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm4._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm4._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm5._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm5._numm) + "; ";
                                                }
                                                if (((ModemGSM)this.pribor._arrModem[1])._numm6._idCanal != -1)
                                                {
                                                    strValue += Convert.ToString(((ModemGSM)this.pribor._arrModem[1])._numm6._numm) + "; ";
                                                }

                                                // Mirrors the first-grid branch for DGVKomm2, using
                                                // the second modem's entries.
                                                this.DGVKomm2.CellsArea.SetCellValue(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c], strValue);
                                                this.DGVKomm2.CellsArea.UnSelectCell(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c]);
                                            }
                                        }
                                        catch { }
                                    }
                                    // Breaks out of the row switch. The outer break for the modem
                                    // type follows it.
                                    break;
                                }
                            // Row 6 edits the first SIM's access point, user name and password. It
                            // opens only when _countSIM is not 0.
                            case 6: //GPRS
                                {
                                    if (((ModemGSM)this.pribor._arrModem[indKomm])._countSIM != 0)
                                    {
                                        // The dialog is seeded with the current first-SIM values,
                                        // so a user who only changes one field keeps the others.
                                        FormGPRS fGPRS = new FormGPRS();
                                        fGPRS._accessPointName = ((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName1;
                                        fGPRS._userNameSIM = ((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM1;
                                        fGPRS._passwordSIM = ((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM1;
                                        // Values are copied back only on DialogResult.OK. Any
                                        // other result changes nothing.
                                        if (fGPRS.ShowDialog() == DialogResult.OK)
                                        {
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName1 = fGPRS._accessPointName;
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM1 = fGPRS._userNameSIM;
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM1 = fGPRS._passwordSIM;

                                            string strValue = "";
                                            try
                                            {
                                                if (indKomm == 0)
                                                {
                                                    // Builds "apn; user; password", with any part for
                                                    // which isStringSet is false replaced by an empty
                                                    // string. For example, access point "apn1", no user
                                                    // and password "p" give "apn1; ; p".
                                                    strValue = (isStringSet(((ModemGSM)this.pribor._arrModem[0])._accessPointName1) ? ((ModemGSM)this.pribor._arrModem[0])._accessPointName1 : "") + "; " + 
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[0])._userNameSIM1) ? ((ModemGSM)this.pribor._arrModem[0])._userNameSIM1 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[0])._passwordSIM1) ? ((ModemGSM)this.pribor._arrModem[0])._passwordSIM1 : "");
                                                    // The cell shows the joined text only when the
                                                    // access point is not the empty string. Otherwise
                                                    // the cell is blanked, even if a user name or
                                                    // password is set.
                                                    if (((ModemGSM)this.pribor._arrModem[0])._accessPointName1 != "")
                                                    {
                                                        this.DGVKomm1.CellsArea.SetCellValue(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c], strValue);
                                                    }
                                                    else
                                                    {
                                                        this.DGVKomm1.CellsArea.SetCellValue(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c], "");
                                                    }
                                                    // Deselecting lets a second click on the same cell
                                                    // reopen the dialog.
                                                    this.DGVKomm1.CellsArea.UnSelectCell(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c]);
                                                }
                                                else if (indKomm == 1)
                                                {
                                                    // Same composition as above, taken from the second
                                                    // modem's first-SIM fields.
                                                    strValue = (isStringSet(((ModemGSM)this.pribor._arrModem[1])._accessPointName1) ? ((ModemGSM)this.pribor._arrModem[1])._accessPointName1 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[1])._userNameSIM1) ? ((ModemGSM)this.pribor._arrModem[1])._userNameSIM1 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[1])._passwordSIM1) ? ((ModemGSM)this.pribor._arrModem[1])._passwordSIM1 : "");
                                                    // A blank access point again blanks the whole cell
                                                    // in the second grid.
                                                    if (((ModemGSM)this.pribor._arrModem[1])._accessPointName1 != "")
                                                    {
                                                        this.DGVKomm2.CellsArea.SetCellValue(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c], strValue);
                                                    }
                                                    else
                                                    {
                                                        this.DGVKomm2.CellsArea.SetCellValue(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c], "");
                                                    }
                                                    this.DGVKomm2.CellsArea.UnSelectCell(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c]);
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    break;
                                }
                            // Row 7 edits the second SIM and requires _countSIM to be neither 0
                            // nor 1. A device with one SIM therefore cannot open this row.
                            case 7: //GPRS
                                {
                                    if (((ModemGSM)this.pribor._arrModem[indKomm])._countSIM != 0 && ((ModemGSM)this.pribor._arrModem[indKomm])._countSIM != 1)
                                    {
                                        // Seeded from the second-SIM fields (suffix 2), which are
                                        // kept apart from the first SIM's fields.
                                        FormGPRS fGPRS = new FormGPRS();
                                        fGPRS._accessPointName = ((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName2;
                                        fGPRS._userNameSIM = ((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM2;
                                        fGPRS._passwordSIM = ((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM2;
                                        if (fGPRS.ShowDialog() == DialogResult.OK)
                                        {
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName2 = fGPRS._accessPointName;
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM2 = fGPRS._userNameSIM;
                                            ((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM2 = fGPRS._passwordSIM;

                                            string strValue = "";
                                            try
                                            {
                                                if (indKomm == 0)
                                                {
                                                    // Builds the "apn; user; password" text from the
                                                    // second-SIM fields, applying the same isStringSet
                                                    // rule.
                                                    strValue = (isStringSet(((ModemGSM)this.pribor._arrModem[0])._accessPointName2) ? ((ModemGSM)this.pribor._arrModem[0])._accessPointName2 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[0])._userNameSIM2) ? ((ModemGSM)this.pribor._arrModem[0])._userNameSIM2 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[0])._passwordSIM2) ? ((ModemGSM)this.pribor._arrModem[0])._passwordSIM2 : "");
                                                    // A blank second access point blanks the cell,
                                                    // mirroring the first-SIM rule.
                                                    if (((ModemGSM)this.pribor._arrModem[0])._accessPointName2 != "")
                                                    {
                                                        this.DGVKomm1.CellsArea.SetCellValue(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c], strValue);
                                                    }
                                                    else
                                                    {
                                                        this.DGVKomm1.CellsArea.SetCellValue(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c], ""); 
                                                    }
                                                    this.DGVKomm1.CellsArea.UnSelectCell(this.DGVKomm1.RowsHierarchy.Items[r], this.DGVKomm1.ColumnsHierarchy.Items[c]);
                                                }
                                                else if (indKomm == 1)
                                                {
                                                    // Same second-SIM text, taken from the second modem.
                                                    strValue = (isStringSet(((ModemGSM)this.pribor._arrModem[1])._accessPointName2) ? ((ModemGSM)this.pribor._arrModem[1])._accessPointName2 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[1])._userNameSIM2) ? ((ModemGSM)this.pribor._arrModem[1])._userNameSIM2 : "") + "; " +
                                                        (isStringSet(((ModemGSM)this.pribor._arrModem[1])._passwordSIM2) ? ((ModemGSM)this.pribor._arrModem[1])._passwordSIM2 : "");
                                                    if (((ModemGSM)this.pribor._arrModem[1])._accessPointName2 != "")
                                                    {
                                                        this.DGVKomm2.CellsArea.SetCellValue(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c], strValue);
                                                    }
                                                    else
                                                    {
                                                        this.DGVKomm2.CellsArea.SetCellValue(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c], ""); 
                                                    }
                                                    this.DGVKomm2.CellsArea.UnSelectCell(this.DGVKomm2.RowsHierarchy.Items[r], this.DGVKomm2.ColumnsHierarchy.Items[c]);
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    break;
                                }
                            // Rows with no dialog of their own go to the generic clickCells
                            // editor.
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12: //Остальные 
                                {
                                    this.clickCells((vDataGridView)sender, args);
                                    break;
                                }
                        }
                        // Ends the type 1 case after the row dispatch.
                        break;
                    }
                // Type 2 has no per-row dialogs, so every row goes to clickCells.
                case 2: //Связной
                    {
                        this.clickCells((vDataGridView)sender, args);
                        break;
                    }
            }
        }

        private void DGVStateDeviceRR_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
        }

        private void DGVDeviceZone_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
        }


        private void DGVKey_CellValueChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {

        }

        /// <summary>
        /// ClickCell для ТМ-кнопок.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVKey_CellSelectionChanged(object sender, VIBlend.WinForms.DataGridView.CellEventArgs args)
        {
            // Acts only on the transition to selected. The cell's indexes are stored in columnHS
            // and rowHS before the column switch.
            if (args.Cell.Selected)
            {
                this.columnHS = args.Cell.ColumnItem.ItemIndex;
                this.rowHS = args.Cell.RowItem.ItemIndex;
                switch (this.columnHS)
                {
                    // Column 0 takes no action on selection.
                    case 0: //столбец 0 - Область
                        break;
                    // Column 1 gets no editor here, so any open editor is hidden.
                    case 1: //столбец 1 - Время активации
                        HideEditingControls();
                        break;
                    case 2: //столбец 2 - Управляемая Партиция
                        clickCells((vDataGridView)sender, args);
                        break;
                    case 3: //столбец 3 - Действие при нажатии
                        // Column 3 is editable only when the key's _tma value is 1 or 5. For any
                        // other value the selection stays and nothing opens.
                        if (this.pribor._arrKey[this.rowHS]._tma == 1 || this.pribor._arrKey[this.rowHS]._tma == 5)
                        {
                            clickCells((vDataGridView)sender, args);
                        }
                        break;
                    case 4: //столбец 4 - Сообщение в контроллер
                        clickCells((vDataGridView)sender, args);
                        break;

                }
            }
        }

        private void DGVKey_Click(object sender, EventArgs e)
        {
            // The grid's default theme cell style is given a white fill for both normal and
            // selected states.
            GridCellStyle defaultStyle = GridTheme.GetDefaultTheme(this.DGVKey.VIBlendTheme).GridCellStyle;
            defaultStyle.FillStyle = new FillStyleSolid(Color.White);
            defaultStyle.FillStyleSelected = new FillStyleSolid(Color.White);
            // Applies that style row by row across all rows, which replaces any per-row colouring
            // set earlier.
            for (int i = 0; i < this.DGVKey.RowsHierarchy.Items.Count; i++)
            {
                this.DGVKey.CellsArea.SetCellDrawStyle(this.DGVKey.RowsHierarchy.Items[i], defaultStyle);
            }
            // The info label is cleared together with the colouring, so the two stay consistent.
            this.vLabelInfoKey.Text = "";
        }

        #region ROMASHKA
        /// <summary>
        /// Mouse_move - ромашка для DGVSHParamm - регулировка по клеточкам над чем бы курсор двигался.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVSHParamm_CellMouseMove(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            // Indexes of the cell under the pointer. These are compared with rTemp and cTemp to
            // detect entry into a new cell.
            int r = args.Cell.RowItem.ItemIndex;
            int c = args.Cell.ColumnItem.ItemIndex;
            // Over a sub-column (Depth 1) the cursor is reset and the new cell is recorded, but no
            // tooltip is shown.
            if (args.Cell.ColumnItem.Depth == 1)
            {
                this.DGVSHParamm.Cursor = Cursors.Default;
                if (r != rTemp || c != cTemp)
                {
                    // Reads the line-in mode for the hovered row, which requires r to be a valid
                    // index into pribor._arrLineIN.
                    int mode = this.pribor._arrLineIN[r]._mode;
                    rTemp = r;
                    cTemp = c;
                }
            }
            else
            {
                // Over top-level columns, work is done only on entering a different cell, so the
                // tooltip is not redrawn on every mouse move within one cell.
                if (r != rTemp || c != cTemp)
                {
                    // Column 0 shows the general edit hint.
                    if (c == 0)
                    {
                        vToolTip1.Hide(this.DGVSHParamm);
                        vToolTip1.Show("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки.", this.DGVSHParamm);
                    }
                    else if (c == 2)
                    {
                        vToolTip1.Hide(this.DGVSHParamm);
                        vToolTip1.Show("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки. \n\rМаксимальное количество 14 символов.  \n\rВведенный текст будет отображен в тексте сообщения. \n\rЗавершите ввод нажатием кнопки 'Enter'", this.DGVSHParamm);
                    }
                    else if (c == 4)
                    {
                        this.DGVSHParamm.Cursor = Cursors.Hand;
                        vToolTip1.Hide(this.DGVSHParamm);
                        vToolTip1.Show("Для добавления радиоустройств кликните левой \n\r кнопкой мыши по области ячейки.", this.DGVSHParamm);
                    }
                    else 
                    {
                        this.DGVSHParamm.Cursor = Cursors.Default;
                        vToolTip1.Hide(this.DGVSHParamm);
                    }
                    // Recording the cell stops the same tooltip from being reshown until the
                    // pointer moves to another cell.
                    rTemp = r;
                    cTemp = c;
                }
            }
        }

        /// <summary>
        /// Mouse_move - ромашка для DGVGenParamm - регулировка по клеточкам над чем бы курсор двигался.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVGenParamm_CellMouseMove(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            int r = args.Cell.RowItem.ItemIndex;
            int c = args.Cell.ColumnItem.ItemIndex;
            // Only column 0 shows a hint, and it is shown once on entering each new cell.
            if (c == 0)
            {
                if (r != rTemp || c != cTemp)
                {
                    vToolTip1.Hide(this.DGVGenParamm);
                    vToolTip1.Show("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки.", this.DGVGenParamm);
                    rTemp = r;
                    cTemp = c;
                }
            }
            else
            {
                // Elsewhere the tooltip is hidden on every move, and the last cell is not updated.
                vToolTip1.Hide(this.DGVGenParamm);
            }
        }

        /// <summary>
        /// Mouse_move - ромашка для DGVKey - регулировка по клеточкам над чем бы курсор двигался.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVKey_CellMouseMove(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            int r = args.Cell.RowItem.ItemIndex;
            int c = args.Cell.ColumnItem.ItemIndex;
            // Columns 2 and 3 show the general edit hint.
            if (c < 4 && c > 1)
            {
                if (r != rTemp || c != cTemp)
                {
                    vToolTip1.Hide(this.DGVKey);
                    vToolTip1.Show("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки.", this.DGVKey);
                    rTemp = r;
                    cTemp = c;
                }
            }
            else if (c == 4)
            {
                if (r != rTemp || c != cTemp)
                {
                    vToolTip1.Hide(this.DGVKey);
                    vToolTip1.Show("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки. \n\rЗавершите ввод нажатием кнопки 'Enter'", this.DGVKey);
                    rTemp = r;
                    cTemp = c;
                }
            }
            else
            {
                vToolTip1.Hide(this.DGVKey);
            }
        }

        /// <summary>
        /// Mouse_move - ромашка для DGVKomm1 - регулировка по клеточкам над чем бы курсор двигался.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVKomm_CellMouseMove(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            int r = args.Cell.RowItem.ItemIndex;
            int c = args.Cell.ColumnItem.ItemIndex;
            // Index 0 ties the first modem in _arrModem to DGVKomm1 inside eventMoveKomm.
            this.eventMoveKomm(c, r, 0);
        }

        /// <summary>
        /// Mouse_move - ромашка для DGVKomm2 - регулировка по клеточкам над чем бы курсор двигался.
        /// </summary>
        /// <param name="sender"> Грид. </param>
        /// <param name="args"> Аргументы. </param>
        private void DGVKomm2_CellMouseMove(object sender, VIBlend.WinForms.DataGridView.CellMouseEventArgs args)
        {
            int r = args.Cell.RowItem.ItemIndex;
            int c = args.Cell.ColumnItem.ItemIndex;
            // Index 1 ties the second modem to DGVKomm2.
            this.eventMoveKomm(c, r, 1);
        }

        /// <summary>
        /// Builds the tooltip text from the modem type and row, then shows it only when hovering
        /// column 0 of the matching grid. The message stays empty for modem types other than 1 and
        /// 2, and for type 1 rows outside 0 to 9.
        /// </summary>
        private void eventMoveKomm(int c, int r, int indKomm)
        {
            string message = "";
            switch (this.pribor._arrModem[indKomm]._typeModem)
            {
                case 1: //Телефония
                    {
                        switch (r)
                        {
                            // Lists the first six numbers whose _idCanal is not -1, each followed
                            // by "; ", matching the text written to the cell by eventClickKomm.
                            case 5: //Номера
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm1._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm1._numm) + "; ";
                                }
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm2._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm2._numm) + "; ";
                                }
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm3._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm3._numm) + "; ";
                                }
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm4._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm4._numm) + "; ";
                                }
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm5._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm5._numm) + "; ";
                                }
                                if (((ModemGSM)this.pribor._arrModem[indKomm])._numm6._idCanal != -1)
                                {
                                    message += Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._numm6._numm) + "; ";
                                }
                                break;
                            // Joins access point, user and password with "; ", with a null part
                            // adding nothing to the concatenation. Unlike the cell text, the
                            // tooltip applies no isStringSet filter.
                            case 6: //GPRS
                                message = Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName1) + "; " + Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM1) + "; " + Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM1);
                                break;
                            // Same layout as row 6, using the second-SIM fields.
                            case 7: //GPRS
                                message = Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._accessPointName2) + "; " + Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._userNameSIM2) + "; " + Convert.ToString(((ModemGSM)this.pribor._arrModem[indKomm])._passwordSIM2);
                                break;
                            // Rows with no special content show the general edit hint.
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 8:
                            case 9: //Остальные 
                                message = Convert.ToString("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки.");
                                break;
                        }
                        break;
                    }
                // For type 2 every row shows the general edit hint.
                case 2: //Связной
                    {
                        message = Convert.ToString("Для редактирования кликните левой \n\r кнопкой мыши по области ячейки.");
                        break;
                    }
            }
            // The message is computed for every column, but a tooltip is shown only over column 0
            // and only on entering a new cell. Every other column hides it.
            if(indKomm == 0)
            {
                if (c == 0)
                {
                    if (r != rTemp || c != cTemp)
                    {
                        vToolTip1.Hide(this.DGVKomm1);
                        vToolTip1.Show(message, this.DGVKomm1);
                        rTemp = r;
                        cTemp = c;
                    }
                }
                else
                {
                    vToolTip1.Hide(this.DGVKomm1);
                }
            }
            else if(indKomm == 1)
            {
                // Same rule for the second grid. rTemp and cTemp are shared with the first grid
                // and with the other move handlers.
                if (c == 0)
                {
                    if (r != rTemp || c != cTemp)
                    {
                        vToolTip1.Hide(this.DGVKomm2);
                        vToolTip1.Show(message, this.DGVKomm2);
                        rTemp = r;
                        cTemp = c;
                    }
                }
                else
                {
                    vToolTip1.Hide(this.DGVKomm2);
                }
            }
        }
        #endregion
    }
}
