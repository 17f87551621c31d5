/*
 * Builds and maintains parts of the main settings form for one device. fillStateDeviceRR reads up
 * to 32 five-byte records from the raw array dataSettings and turns each non-empty one into a row
 * of the status grid DGVStateDeviceRR. When actionRead is "configParamm", it also copies each
 * record into pribor._arrRR through AddDeviceRR. Helper methods fill the schema list, the period
 * combo boxes and the generic grid combo editors, and they enable or disable toolbar buttons by
 * counting occupied key and device slots in the shared pribor object. deletePribor removes one
 * device's rows from the database behind conn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using VIBlend.WinForms.DataGridView;
using VIBlend.WinForms.Controls;
using VIBlend.Utilities;


using Ixtario.Controls;

namespace SettingPribors {
    //главная форма
    public partial class Form1 {
        /// <summary>
        /// Rebuilds the status grid from scratch: first the columns from
        /// pribor._arrFieldStateDevice, then one row per occupied record in dataSettings, then the
        /// zone grid and the button states.
        /// </summary>
        private void fillStateDeviceRR()
        {
            // Clear drops rows and columns alike, so the columns are added again below. Later code
            // addresses columns 0 to 7 by index, so _arrFieldStateDevice must yield at least eight
            // fields in that order.
            DGVStateDeviceRR.Clear();
            DGVStateDeviceRR.ColumnsHierarchy.Fixed = true;
            DGVStateDeviceRR.ScrollBarsEnabled = true;

            int ind = 0;
            HierarchyItem item;
            foreach (arrFieldObj fo in pribor._arrFieldStateDevice)
            {
                item = DGVStateDeviceRR.ColumnsHierarchy.Items.Add(fo._name);
                item.Resizable = false;
                // The field's _nameField value is converted to an int and used as the column
                // width.
                item.Width = Convert.ToInt32(fo._nameField);
            }
            // i counts every record slot, while ind counts only the rows actually added. The two
            // differ as soon as an empty slot is skipped.
            int i = 0;
            // Records sit 5 bytes apart, so nn runs 3472, 3477, ... 3627: 32 slots, with i from 0
            // to 31. For example, nn = 3477 is slot i = 1 and reads bytes 3477, 3478 and 3479.
            for (int nn = 3472; nn < 3632; nn += 5)
            {
                int t = dataSettings[nn];
                // A type code of 0 marks an empty slot. No row is added, but i still advances
                // below, so later slots keep their numbers.
                if (t != 0)
                {  //если нужно показать

                    // dopInfoDip is overwritten for every shown record. After the loop it holds
                    // the status byte of the last shown record, or its old value if no record was
                    // shown.
                    dopInfoDip = Convert.ToInt32(dataSettings[nn + 2]);

                    // Looks up the type name by the numeric code t. The query text is built by
                    // appending the integer to the SQL string.
                    DataView typeDev = Func.getSelectDb(connIntegr,
                                "select НАИМЕНОВАНИЕ, ПОДТИП_ДАТЧИКА from ТИП_ДАТЧИКА where КОД_ТИПА_ДАТЧИКА = " + t);

                    string typeDevName = "";
                    // If no type row matches the code, the name cell is left as an empty string.
                    if (typeDev.Count != 0) typeDevName = typeDev[0][0].ToString();

                    // The row header shows the running row number ind + 1, while column 0 shows
                    // the slot number i + 1. If slot 0 is empty and slot 1 is filled, the first
                    // row has header 1 and column 0 shows 2.
                    HierarchyItem ddd = DGVStateDeviceRR.RowsHierarchy.Items.Add((ind + 1).ToString());
                    ddd.Resizable = false;

                    DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                DGVStateDeviceRR.ColumnsHierarchy.Items[0], i + 1);
                    DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                DGVStateDeviceRR.ColumnsHierarchy.Items[1], typeDevName);
                    // Column 2 shows the second byte of the record. The same value is later passed
                    // to AddDeviceRR as nummZone.
                    DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                DGVStateDeviceRR.ColumnsHierarchy.Items[2], Convert.ToInt32(dataSettings[nn + 1]));

                    // state is read from the status byte with position 7. It is 0 for "Есть" and 1
                    // for "Нет"; any other result leaves column 3 without text or style. state
                    // also drives the text colour of columns 4 to 7.
                    int state = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 7, 1);

                    if (state == 0)
                    {
                        DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                    DGVStateDeviceRR.ColumnsHierarchy.Items[3], "Есть");
                        // The same flag is passed for background and text. With 1 the cell gets a
                        // red background, but the text stays black either way because colorText is
                        // Black.
                        DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[3],
                                                                            changeColorCell(DGVStateDeviceRR, state, state, Color.Red, Color.Black));
                    }
                    else if (state == 1)
                    {
                        DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                   DGVStateDeviceRR.ColumnsHierarchy.Items[3], "Нет");
                        DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[3],
                                                                            changeColorCell(DGVStateDeviceRR, state, state, Color.Red, Color.Black));
                    }

                    // land1 and land2 are read from positions 0 and 1. Types 1, 2 and 4 use both,
                    // types 6 and 7 use only land1, and type 5 reads land1 as the power flag. Any
                    // other type leaves column 4 empty.
                    int land1 = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 0, 1);
                    int land2 = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 1, 1);
                    switch (t) {
                        case 2:
                        case 4:
                            string battaryStateDosimetr = "";
                            battaryStateDosimetr = (land1 == 1 ? "Батарея 1 - Заряжена" : "Батарея 1 - Разряжена");
                            battaryStateDosimetr += (land2 == 1 ? "; Батарея 2 - Заряжена" : "; Батарея 2 - Разряжена");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[4], battaryStateDosimetr);
                            break;
                        case 6:
                        case 7:
                            string battaryStateMK = "";
                            battaryStateMK = (land1 == 1 ? "Батарея - Заряжена" : "Батарея - Разряжена");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[4], battaryStateMK);
                            break;
                        case 1:
                            // battaryStateDosimetr was declared in the case 2/4 section. A
                            // variable declared in one section is in scope for the whole switch
                            // block, so it is only assigned here.
                            battaryStateDosimetr = "";
                            battaryStateDosimetr = (land1 == 1 ? "Батарея 1 - Заряжена" : "Батарея 1 - Разряжена");
                            battaryStateDosimetr += (land2 == 1 ? "; Батарея 2 - Заряжена" : "; Батарея 2 - Разряжена");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[4], battaryStateDosimetr);
                            break;
                        case 5:
                            string statePitanie = "";
                            statePitanie = (land1 == 1 ? "Питание - Норма" : "Питание - Неисправно");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[4], statePitanie);
                            break;
                    }
                    // Column 4 never gets a red background because stateFon is fixed at 0. Its
                    // text turns grey when state is 1 and stays black otherwise.
                    DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                   DGVStateDeviceRR.ColumnsHierarchy.Items[4],
                                                                        changeColorCell(DGVStateDeviceRR, 0, state, Color.Red, Color.Gray));

                    // Column 5 uses the flag at position 2, only for types 2, 4, 6 and 7. When the
                    // flag is 1, the cell gets a red background; every other type gets "-" without
                    // a style call.
                    switch (t) {
                        case 2:
                        case 4:
                        case 6:
                        case 7:
                            // fr, declared in this section, is in scope for the whole switch. That
                            // is why later sections of a switch reuse it by plain assignment.
                            int fr = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 2, 1);
                            string stateMK = (fr == 1 ? "Неисправность" : "Норма");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[5], stateMK);
                            DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                           DGVStateDeviceRR.ColumnsHierarchy.Items[5],
                                                                               changeColorCell(DGVStateDeviceRR,
                                                                                            Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 2, 1), state, Color.Red, Color.Gray));
                            break;
                        default:
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[5], "-");
                            break;
                    }

                    // Column 6 shows "Открыт" or "Закрыт". Types 6 and 7 take the text from
                    // position 5, type 5 takes it from position 3, and all other types get "-".
                    switch (t) {
                        case 6:
                        case 7:
                            int fr = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 5, 1);
                            string stateInkasator = (fr == 1 ? "Открыт" : "Закрыт");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[6], stateInkasator);
                            DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                           DGVStateDeviceRR.ColumnsHierarchy.Items[6],
                                                                               changeColorCell(DGVStateDeviceRR, Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 5, 1),
                                                                                            state, Color.Red, Color.Gray));
                            break;
                        case 5:
                            fr = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 3, 1);
                            string stateDetector = (fr == 1 ? "Открыт" : "Закрыт");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[6], stateDetector);
                            DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                           DGVStateDeviceRR.ColumnsHierarchy.Items[6],
                                                                               changeColorCell(DGVStateDeviceRR, Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 5, 1),
                                                                                            state, Color.Red, Color.Gray));
                            break;
                        default:
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[6], "-");
                            break;
                    }

                    // Column 7 reads the flag at position 6 and words it by type: "Пожар" for
                    // types 2 and 4, "Тревога" for types 6 and 7, "-" for the rest.
                    switch (t) {
                        case 2:
                        case 4:
                            int fr = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 6, 1);
                            string stateDosimetr = (fr == 1 ? "Пожар" : "Норма");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[7], stateDosimetr);
                            break;
                        case 6:
                        case 7:
                            fr = Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 6, 1);
                            string stateMK = (fr == 1 ? "Тревога" : "Норма");
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[7], stateMK);
                            break;
                        default:
                            DGVStateDeviceRR.CellsArea.SetCellValue(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                       DGVStateDeviceRR.ColumnsHierarchy.Items[7], "-");
                            break;
                    }
                    // Unlike columns 5 and 6, column 7 is styled after the switch for every type.
                    // A "-" cell therefore still turns red when the position 6 flag is 1.
                    DGVStateDeviceRR.CellsArea.SetCellDrawStyle(DGVStateDeviceRR.RowsHierarchy.Items[ind],
                                                                   DGVStateDeviceRR.ColumnsHierarchy.Items[7],
                                                                        changeColorCell(DGVStateDeviceRR, Func.getIntFromByte(Convert.ToInt32(dataSettings[nn + 2]), 6, 1),
                                                                                        state, Color.Red, Color.Gray));

                    // Only in the "configParamm" read mode is each shown record copied into slot i
                    // of pribor._arrRR. The stored address is i + 1, and the second record byte
                    // becomes the line number.
                    if (actionRead == "configParamm") {
                        AddDeviceRR(Convert.ToInt32(dataSettings[nn + 1]), t, i);
                    }

                    ind++;
                }
                i++;
            }
            // These refreshes run after the loop, so EnabledRR counts the slots that AddDeviceRR
            // has just filled.
            fillGridDeviceZone();
            DGVStateDeviceRR.Refresh();
            EnabledRR();
            EnabledP();
        }

        #region maps

        /// <summary>
        /// заполняет список доступных графических схем
        /// </summary>
        public void fillLVMaps()
        {
            // Clear removes the old entries, so calling this again does not duplicate schemas.
            LVListMaps.Clear();

            ListViewItem ttt;
            foreach (GShema gsh in pribor._arrGraphShema)
            {
                ttt = new ListViewItem();
                ttt.Text = gsh._nameShema;
                // The item text holds only the schema name; Tag carries _idShema, which identifies
                // the schema.
                ttt.Tag = gsh._idShema;
                LVListMaps.Items.Add(ttt);
            }
            // With no schemas, nothing is selected and graphEditor2 keeps whatever Enabled state
            // it already had.
            if (LVListMaps.Items.Count != 0)
            {
                LVListMaps.Items[0].Selected = true;
                graphEditor2.Enabled = true;
                //графический редактор схем доступен

            }
        }

        #endregion maps

        //сменить цвет ячейки
        private GridCellStyle changeColorCell(vDataGridView dgv, int stateFon, int stateText, Color colorFon, Color colorText)
        {
            // Takes the cell style of VIBlend's default theme for this grid's theme. If that style
            // is null, null is returned and no colours are set.
            GridCellStyle gridCell = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;

            if (gridCell != null) {
                Color fonColor = Color.White;
                Color textColor = Color.Black;
                // Only a flag equal to exactly 1 switches a colour; 0 or any other value keeps a
                // white background and black text. For example, stateFon 1 with stateText 0 gives
                // a red background with black text.
                if (stateFon == 1) {
                    fonColor = colorFon;
                }
                if (stateText == 1) {
                    textColor = colorText;
                }
                gridCell.FillStyle = new FillStyleSolid(fonColor);
                // The selected style gets the same colours, so selecting the cell does not change
                // how it looks.
                gridCell.FillStyleSelected = new FillStyleSolid(fonColor);
                gridCell.TextColor = textColor;
                gridCell.TextColorSelected = textColor;
            }
            return gridCell;
        }


        #region combobox period and z

        /// <summary>
        /// загружает период ссылки и период записи в устройство
        /// </summary>
        private void fillCBPZ()
        {
            // Only cbP is cleared here; cbZ is cleared further down, just before its own items are
            // added.
            cbP.Items.Clear();

            cbP.DropDownResizeDirection = SizingDirection.Both;
            cbP.DropDownList = true;

            cbZ.DropDownResizeDirection = SizingDirection.Both;
            cbZ.DropDownList = true;

            ListItem item = new ListItem();
            item.Text = "8 cек.";
            // Value is the code compared with the field p; Text is only the label. The pairs are
            // 1, 3, 9 and 25 against 8, 24, 72 and 200 seconds.
            item.Value = 1;
            cbP.Items.Add(item);

            item = new ListItem();
            item.Text = "24 cек.";
            item.Value = 3;
            cbP.Items.Add(item);

            item = new ListItem();
            item.Text = "72 cек.";
            item.Value = 9;
            cbP.Items.Add(item);

            item = new ListItem();
            item.Text = "200 cек.";
            item.Value = 25;
            cbP.Items.Add(item);

            // Index 0 is the default. The loop then selects the item whose Value equals p, so a p
            // matching no item leaves "8 cек." selected.
            cbP.SelectedIndex = 0;
            for (int t = 0; t < cbP.Items.Count; t++) {
                if (p == Convert.ToInt32(cbP.Items[t].Value)) {
                    cbP.SelectedIndex = t;
                }
            }
            // The drop-down is sized to show every item, allowing 5 extra pixels per row.
            cbP.DropDownHeight = cbP.Items.Count * (cbP.ItemHeight + 5);

            cbZ.Items.Clear();

            item = new ListItem();
            item.Text = "1 мин.";
            // The cbZ values are 8, 38, 113 and 225, against 1, 5, 15 and 30 minutes.
            item.Value = 8;
            cbZ.Items.Add(item);

            item = new ListItem();
            item.Text = "5 мин.";
            item.Value = 38;
            cbZ.Items.Add(item);

            item = new ListItem();
            item.Text = "15 мин.";
            item.Value = 113;
            cbZ.Items.Add(item);

            item = new ListItem();
            item.Text = "30 мин.";
            item.Value = 225;
            cbZ.Items.Add(item);

            // "30 мин." is the default unless z matches an item in the loop below.
            cbZ.SelectedIndex = 3;

            foreach (ListItem t in cbZ.Items) {
                // The threshold is floor(P * 36 / 25.0), where P is the selected period's Value,
                // and only intervals with a Value strictly above it stay enabled. P = 25 gives 36
                // and P = 9 gives floor(12.96) = 12, so "1 мин." (8) is disabled in both cases. P
                // = 1 or 3 gives 1 or 4, so everything stays enabled.
                double ttt = Math.Floor(Convert.ToInt32(cbP.SelectedItem.Value) * 36 / 25.0);
                if (ttt < Convert.ToInt32(t.Value)) {
                    t.Enabled = true;
                }
                else {
                    t.Enabled = false;
                }
            }

            // The match on z selects an item whether or not it is enabled, so a disabled interval
            // can end up selected.
            for (int t = 0; t < cbZ.Items.Count; t++) {
                if (z == Convert.ToInt32(cbZ.Items[t].Value)) {
                    cbZ.SelectedIndex = t;
                }
            }
            cbZ.DropDownHeight = cbZ.Items.Count * (cbZ.ItemHeight + 5);
        }

        #endregion combobox period and z

        #region combobox filling

        /// <summary>
        /// Appends generated items to cb without clearing what is already there, and returns the
        /// same editor so the call can be used inline.
        /// </summary>
        private VIBlend.WinForms.DataGridView.ComboBoxEditor fillCb(VIBlend.WinForms.DataGridView.ComboBoxEditor cb, int begin, int end, int step,
                                                            string beginPrefix, string endPrefix, int valueStep)
        {
            // A positive step counts upward from begin to end inclusive. Otherwise the loop counts
            // downward while t stays at or above end.
            if (step > 0) {
                for (int t = begin; t <= end; t += step) {
                    ListItem item = new ListItem();
                    // endPrefix selects the text format. A suffix other than "", " °C", " мин." or
                    // " сек." leaves the item's Text unset.
                    if (endPrefix == "") {
                        item.Text = beginPrefix + t.ToString() + endPrefix;
                    }
                    else if (endPrefix == " °C") {
                        item.Text = beginPrefix + t.ToString() + endPrefix;
                    }
                    else if (endPrefix == " мин.") {
                        // Minutes are split into hours and a remainder. t = 90 gives hour 1 and
                        // the text "1 ч.30 мин.", while t = 45 gives "45 мин.". Both branches
                        // build the same string.
                        int hour = t / 60;
                        if (hour == 0) {
                            item.Text = beginPrefix + ("" + (hour == 0 ? "" : hour + " ч.")) + (t - hour * 60) + endPrefix;
                        }
                        else {
                            item.Text = beginPrefix + ("" + (hour == 0 ? "" : hour + " ч.")) + (t - hour * 60) + endPrefix;
                        }
                    }
                    else if (endPrefix == " сек.") {
                        item.Text = beginPrefix + t.ToString() + endPrefix;
                    }
                    // valueStep = -1 makes each Value equal to t. Any other start numbers the
                    // items consecutively instead: begin 5, step 5 and valueStep 0 give Values 0,
                    // 1 and 2 for 5, 10 and 15.
                    if (valueStep != -1) {
                        item.Value = valueStep;
                        valueStep++;
                    }
                    else {
                        item.Value = t;
                    }
                    cb.Items.Add(item);
                }
            }
            else {
                // The descending branch always uses plain prefix-number-suffix text and Value = t,
                // ignoring valueStep and the minute format.
                for (int t = begin; t >= end; t += step) {
                    ListItem item = new ListItem();
                    item.Text = beginPrefix + t.ToString() + endPrefix;
                    item.Value = t;
                    cb.Items.Add(item);
                }
            }
            return cb;
        }

        /// <summary>
        /// Ascending only, stepping t by koeff. Unlike fillCb, the minute text here is built from
        /// valueStep rather than t, and a " °C" suffix leaves Text unset.
        /// </summary>
        private VIBlend.WinForms.DataGridView.ComboBoxEditor fillCbKoeff(VIBlend.WinForms.DataGridView.ComboBoxEditor cb, int begin, int end, int koeff,
                                                        string beginPrefix, string endPrefix, int valueStep)
        {
            // koeff - коэффициент, так для части времени это 5 мин, для секунд задержки это 1 сек итд 
            for (int t = begin; t <= end; t += koeff) {
                ListItem item = new ListItem();
                if (endPrefix == "") {
                    item.Text = beginPrefix + t.ToString() + endPrefix;
                }
                else if (endPrefix == " мин.") {
                    // The running valueStep is multiplied by 5 to get minutes. valueStep 13 gives
                    // 65, so hour is 1 and the text is "1 ч.5 мин.".
                    int hour = (valueStep * 5) / 60;
                    if (hour == 0) {
                        item.Text = beginPrefix + ("" + (hour == 0 ? "" : hour + " ч.")) + ((valueStep * 5) - hour * 60) + endPrefix;
                    }
                    else {
                        item.Text = beginPrefix + ("" + (hour == 0 ? "" : hour + " ч.")) + ((valueStep * 5) - hour * 60) + endPrefix;
                    }
                }
                else if (endPrefix == " сек.") {
                    item.Text = beginPrefix + t.ToString() + endPrefix;
                }
                // The numbering works as in fillCb: consecutive Values from valueStep, or t when
                // valueStep is -1.
                if (valueStep != -1) {
                    item.Value = valueStep;
                    valueStep++;
                }
                else {
                    item.Value = t;
                }
                cb.Items.Add(item);
            }
            return cb;
        }

        #endregion combobox filling

        #region перечень ключей

        // проверка на количество ключей в приборе
        private void EnabledKey()
        {
            // A key slot counts as occupied when its _tma is not -1.
            List<Key> k = pribor._arrKey.FindAll(delegate(Key rr) {
                if (rr._tma != -1) {
                    return true;
                }
                else {
                    return false;
                }
            }
            );
            // At exactly 63 occupied keys both add buttons are disabled; with none, delete and
            // find are disabled.
            if (k.Count == 63) {
                btAddKey.Enabled = false;
                btAddKeyRR.Enabled = false;
            }
            else {
                btAddKey.Enabled = true;
                btAddKeyRR.Enabled = true;
            }
            if (k.Count == 0) {
                btDelKey.Enabled = false;
                btFindKey.Enabled = false;
            }
            else {
                btDelKey.Enabled = true;
                btFindKey.Enabled = true;
            }
        }

        #endregion перечень ключей

        #region перечень МК.

        // проверка на количество ИД и ПП в приборе
        private void EnabledRR()
        {
            // A device slot counts as occupied when _typeDevice is not -1, the marker that
            // DelDeviceRR writes on removal.
            List<RR> k = pribor._arrRR.FindAll(delegate(RR rr) {
                if (rr._typeDevice != -1) {
                    return true;
                }
                else {
                    return false;
                }
            }
            );
            // At exactly 31 occupied slots toolStripButton9 is disabled; with none,
            // toolStripButton8 is disabled.
            if (k.Count == 31) {
                toolStripButton9.Enabled = false;
            }
            else {
                toolStripButton9.Enabled = true;
            }
            if (k.Count == 0) {
                toolStripButton8.Enabled = false;
            }
            else {
                toolStripButton8.Enabled = true;
            }
        }

        /// <summary>
        /// Writes one device into pribor._arrRR at the zero-based index adress, takes its name and
        /// subtype from the matching type in pribor._arrTypeDevice, and refreshes the dependent
        /// views.
        /// </summary>
        private void AddDeviceRR(int nummZone, int deviceIndex, int adress)
        {
            try {
                // The slot index is zero-based but the stored address is one-based: adress 4
                // stores _addressDevice 5. An index outside the list throws before anything
                // changes, and the catch swallows it.
                pribor._arrRR[adress]._addressDevice = adress + 1;
                pribor._arrRR[adress]._typeDevice = deviceIndex;
                pribor._arrRR[adress]._nummLine = nummZone;
                // Find returns null when no type has this code. The next line then throws, and the
                // empty catch leaves address, type and line already written, but name and subtype
                // unchanged and all refresh calls skipped.
                TypeDevice td = pribor._arrTypeDevice.Find(delegate(TypeDevice rr) {
                    if (rr._typeDevice == deviceIndex) {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                );
                pribor._arrRR[adress]._nameDevice = td._nameDevice;
                pribor._arrRR[adress]._subType = td._subType;
                fillGridHSListDevice();

                // When isCloseWriteDevice is set, the new slot is linked to the current graph
                // element count. CloseFoormDeviceWrite is then queued with BeginInvoke, so it runs
                // later on the UI thread, and clearing the flag means this happens for one added
                // device only.
                if (isCloseWriteDevice) {
                    pribor._arrRR[adress]._indexGraph = graphEditor2.countGraphEl;
                    statusStrip1.BeginInvoke(new CloseFoormDeviceWriteD(CloseFoormDeviceWrite));
                    isCloseWriteDevice = false;
                }
                // The button states, the zone grid and the zone colours are refreshed after the
                // slot and the device list are updated.
                EnabledP();
                fillGridDeviceZone();
                validDeviceZoneChangeColor(true, true);
            }
            catch {
            }
        }

        private void DelDeviceRR()
        {
            try {
                // Entries of arrDelDevice are slot indexes, and 255 marks an unused entry, which
                // is skipped.
                for (int t = 0; t < arrDelDevice.Length; t++) {
                    if (arrDelDevice[t] != 255) {
                        // Only the type and subtype are reset. Address, line and name stay in the
                        // slot, but _typeDevice = -1 makes EnabledRR count it as free.
                        pribor._arrRR[arrDelDevice[t]]._typeDevice = -1;
                        pribor._arrRR[arrDelDevice[t]]._subType = 0;
                    }
                }
                // If an index throws inside the loop, the resets already done stay in place and
                // these refreshes are skipped.
                fillGridDeviceZone();
                fillGridHSListDevice();
                validDeviceZoneChangeColor(true, true);
                EnabledP();
            }
            catch {
            }
        }

        #endregion перечень МК.

        #region Удалить прибор из БД

        /// <summary>
        /// Removes the device row from Pribors and its rows in eight further tables keyed by
        /// IdPribor.
        /// </summary>
        private void deletePribor(int idPr)
        {
            try {
                // The deletes run as separate statements in this order. If one throws, the catch
                // ends the sequence, so earlier tables are already cleared and later ones keep
                // their rows.
                Func.getUpdatеDb(conn, "delete from Pribors where Id = " + idPr);
                Func.getUpdatеDb(conn, "delete from genParamm where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from KeyParamm where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from KeyAttribute where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from KommGSMParamm where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from LineParamm where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from UsersParamm where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from NameZone where IdPribor = " + idPr);
                Func.getUpdatеDb(conn, "delete from DevParamm where IdPribor = " + idPr);
            }
            catch {
            }
        }
        #endregion Удалить прибор из БД
    }
}
