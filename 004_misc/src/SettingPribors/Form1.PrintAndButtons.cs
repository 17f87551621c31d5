/*
 * Builds a printed settings report for the device and handles the form's key, state-reading and
 * map buttons. f1_PrintPage runs once per printed page: counterPrinting picks which section to
 * draw, and a loop at the end moves counterPrinting past sections that have nothing to print and
 * sets HasMorePages. The data comes from the pribor collections, from flags such as isRRKomm,
 * isGSMKomm1 and isGSMKomm2, and from the settings grids. The key handlers queue read or write
 * entities, set action and actionKey, and show a modal AddKey dialog; they clear that state once
 * the dialog closes. The map handlers keep the LVListMaps items in the same order as
 * pribor._arrGraphShema, so a selected item's Index is also its schema index.
 */
namespace SettingPribors
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO.Ports;
    using System.Windows.Forms;
    using VIBlend.WinForms.Controls;
    using VIBlend.WinForms.DataGridView;
    using SettingPribors.Properties;
    using System.Linq;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Draws one page per call. counterPrinting has to be 0 to 3 on entry: 0 is general and
        /// zone settings, 1 is communicators, 2 is keys and 3 is radio devices. Any other value
        /// matches no case in the paging loop below and leaves isExit true, so a print run has to
        /// start with counterPrinting set to 0.
        /// </summary>
        private void f1_PrintPage(object sender, ref PrintPageEventArgs e)
        {
            SolvaLioPrint.GraphicsPrint graphs = new SolvaLioPrint.GraphicsPrint(e);

            graphs.AddText(String.Format("Гранит ({0} линий)  время печати {1}", countZone, DateTime.Now), 0,
            new Font(this.Font.FontFamily, 10), StringAlignment.Center);

            // Prints dataSettings[3328] minus 48 as a number, plus a suffix letter when
            // dataSettings[3330] equals 82. For example, a stored 52 prints as "Гранит-4".
            graphs.AddText(String.Format("Гранит-{0}{1}", dataSettings[3328] - 48, (dataSettings[3330] == 82) ? "Р" : "").ToString(), 0,
            new Font(this.Font.FontFamily, 10), StringAlignment.Center);

            // An identifPribor of zero is printed as a word, not as the number 0.
            graphs.AddText(String.Format("Заводской номер - " + ((identifPribor == 0) ? "отсутствует" : identifPribor.ToString())), 0,
            new Font(this.Font.FontFamily, 10), StringAlignment.Center);

            // Only keys whose _tma is not -1 are counted. The count is worked out on every page
            // because the paging loop at the end uses it to decide whether a key page follows.
            int countKey = pribor._arrKey.FindAll(delegate(Key k)
                {
                    if (k._tma != -1)
                        return true;
                    return false;
                }).Count;
            // Radio devices with _typeDevice -1 are left out. This is the same filter that case 3
            // uses, so the summary count matches the rows on the radio page.
            int countRR = pribor._arrRR.FindAll(delegate(RR rr)
                { 
                    if (rr._typeDevice != -1)
                        return true;
                    return false;
                }).Count;


            switch (counterPrinting)
            {
                case 0:
                    {
                        DataTable dtGen = new DataTable();
                        DataColumn column1 = new DataColumn();
                        DataColumn column2 = new DataColumn();

                        dtGen.Columns.Add(column1);
                        dtGen.Columns.Add(column2);

                        DataView dvGen = new DataView(dtGen);

                        // Each general-parameter row becomes caption plus first-column value. If
                        // the value is null, ToString throws and the empty catch leaves that row
                        // partly blank, but the row is still added, so the printed row count
                        // matches the grid.
                        for (int i = 0; i < DGVGenParamm.RowsHierarchy.Items.Count; ++i)
                        {
                            DataRow row = dtGen.NewRow();

                            try
                            {
                                row[0] = DGVGenParamm.RowsHierarchy.Items[i].Caption;
                                row[1] = DGVGenParamm.CellsArea.GetCellValue(DGVGenParamm.RowsHierarchy.Items[i], DGVGenParamm.ColumnsHierarchy.Items[0]).ToString();
                            }
                            catch
                            {
                            }

                            dtGen.Rows.Add(row);

                        }
                        int[] sizeColumn = new int[] { 300, 300 };
                        string[] nameColumn = new string[] { "Параметр", "Значение" };

                        graphs.AddTable(dvGen, sizeColumn, nameColumn, "Основные настройки", StringAlignment.Near, 0, 500, this.Font, 1);

                        DataTable dtSh = new DataTable();
                        // The ten unnamed columns are filled by position and must stay in step
                        // with the ten entries of sizeSh and nameSh.
                        for (int i = 0; i < 10; ++i)
                        {
                            dtSh.Columns.Add(new DataColumn());
                        }

                        DataView dvSh = new DataView(dtSh);

                        foreach (LinesIN line in pribor._arrLineIN)
                        {
                            DataRow row = dtSh.NewRow();

                            row[0] = line._idLine;
                            row[1] = (line._typeLine == 0) ? "Пож." : "Охр.";
                            try
                            {
                                // Zone ids are 1-based, so the grid row is _idLine - 1. Only the
                                // text after the first space is kept: "2 Office" prints "Office".
                                // With no space, IndexOf gives -1 and Substring(0) keeps the whole
                                // string.
                                String sub = DGVSHParamm.CellsArea.GetCellValue(DGVSHParamm.RowsHierarchy.Items[line._idLine - 1], DGVSHParamm.ColumnsHierarchy.Items[1]).ToString();
                                int sp = sub.IndexOf(" ");
                                row[2] = sub.Substring(sp + 1);
                            }
                            catch
                            {
                            }
                            row[3] = (line._notm == 0) ? "Нет" : "Да";
                            // _numPcnFault is stored from zero and printed from one, so 0 prints
                            // as "1".
                            row[4] = (line._numPcnFault + 1).ToString();
                            // Only modes 0, 2 and 3 get a tactic label; any other mode leaves
                            // column 5 empty. For mode 0, _delSet chooses between the two labels.
                            switch (line._mode)
                            {
                                case 0:
                                    if (line._delSet == 0)
                                        row[5] = "1ИП/2ИП";
                                    else
                                        row[5] = "Разведка";
                                    break;
                                case 2:
                                    row[5] = "Открытая дверь";
                                    break;
                                case 3:
                                    row[5] = "Закрытая дверь";
                                    break;
                            }
                            // The delay column is filled only for mode 3, where _delSet 0 to 3
                            // maps to 0, 32, 64 and 96 (_delSet times 32). A _delSet outside 0 to
                            // 3 leaves the cell empty.
                            if (line._mode == 3)
                            {
                                switch (line._delSet)
                                {
                                    case 0:
                                        row[6] = "0";
                                        break;
                                    case 1:
                                        row[6] = "32";
                                        break;
                                    case 2:
                                        row[6] = "64";
                                        break;
                                    case 3:
                                        row[6] = "96";
                                        break;
                                }
                            }
                            else
                                row[6] = "---";
                            // Columns 7 to 9 apply only when _typeLine is 1 or more. A _typeLine
                            // of 0 gets dashes, and a negative value leaves them empty. Column 9
                            // depends on _delSir: when _delSir is 0 it prints a dash instead of
                            // reading _delSirZv.
                            if (line._typeLine >= 1)
                            {
                                row[7] = (line._silent == 0) ? "Выключена" : "Включена";
                                row[8] = (line._delSir == 0) ? "Выключена" : "Включена";
                                if (line._delSir != 0)
                                    row[9] = (line._delSirZv == 0) ? "Выключена" : "Включена";
                                else
                                    row[9] = "---";
                            }
                            else if (line._typeLine == 0)
                            {
                                row[7] = "---";
                                row[8] = "---";
                                row[9] = "---";
                            }

                            dtSh.Rows.Add(row);

                        }
                        // The widths add up to 770, and the table below is given 700.
                        int[] sizeSh = new int[] { 20, 30, 45, 95, 85, 100, 90, 80, 85, 140 };
                        string[] nameSh = new string[] { "№", "Тип", "Раздел", "Круглосуточный", "Вним. на ПЦН", "Тактика", "Задержка пост.", "Тихая тревога", "Задержка сир.", "Зад. извещ. по зад. сир." };

                        graphs.AddTable(dvSh, sizeSh, nameSh, "Настройки зон", StringAlignment.Near, 0, 700, this.Font, 1);

                        // The radio device count is printed only when isRRKomm is set.
                        graphs.AddText("Радиорасширитель - " + ((isRRKomm) ? ("есть (" + countRR + " радиоустройств)") : "нет"), 0,
                            new Font(this.Font.FontFamily, 10), StringAlignment.Near);

                        // The communicator flags are strings; any non-empty value means present.
                        // The same test decides whether page 1 is printed at all.
                        graphs.AddText("Коммуникатор основной - " + ((isGSMKomm1 != "") ? "есть" : "нет"), 0,
                            new Font(this.Font.FontFamily, 10), StringAlignment.Near);

                        graphs.AddText("Коммуникатор резервный- " + ((isGSMKomm2 != "") ? "есть" : "нет"), 0,
                            new Font(this.Font.FontFamily, 10), StringAlignment.Near);

                        graphs.AddText("Ключи - " + ((countKey == 0) ? "отсутствуют" : countKey.ToString()), 0,
                            new Font(this.Font.FontFamily, 10), StringAlignment.Near);
                    }
                    break;
                case 1:
                    // When both communicators are present, both tables are drawn on the same page.
                    if (isGSMKomm1 != "")
                    {
                        int[] sizeColumn = new int[] { 300, 300 };
                        string[] nameColumn = new string[] { "Параметр", "Значение" };

                        graphs.AddTable(printKomm(DGVKomm1), sizeColumn, nameColumn, "Настройки коммуникатора основного", StringAlignment.Near,0, 500, this.Font, 1);
                    }
                    if (isGSMKomm2 != "")
                    {
                        int[] sizeColumn = new int[] { 300, 300 };
                        string[] nameColumn = new string[] { "Параметр", "Значение" };

                        graphs.AddTable(printKomm(DGVKomm2), sizeColumn, nameColumn, "Настройки коммуникатора резервного", StringAlignment.Near,0, 500, this.Font, 1);
                    }
                    break;
                case 2:
                    {
                        DataTable dtKey = new DataTable();
                        DataColumn column1 = new DataColumn();
                        DataColumn column2 = new DataColumn();
                        DataColumn column3 = new DataColumn();
                        DataColumn column4 = new DataColumn();
                        DataColumn column5 = new DataColumn();

                        dtKey.Columns.Add(column1);
                        dtKey.Columns.Add(column2);
                        dtKey.Columns.Add(column3);
                        dtKey.Columns.Add(column4);
                        dtKey.Columns.Add(column5);

                        DataView dvKey = new DataView(dtKey);

                        // Convert.ToInt32 makes each key caption a plain number, so "007" prints
                        // as "7". Cells that are null print as "---" instead of going through the
                        // try/catch used for the other tables.
                        for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
                        {
                            DataRow row = dtKey.NewRow();

                            row[0] = (Convert.ToInt32(DGVKey.RowsHierarchy.Items[i].Caption)).ToString();
                            if (DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[1]) != null)
                                row[1] = DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[1]).ToString();
                            else
                                row[1] = "---";
                            if (DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[2]) != null)
                                row[2] = DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[2]).ToString();
                            else
                                row[2] = "---";
                            if (DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[3]) != null)
                                row[3] = DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[3]).ToString();
                            else
                                row[3] = "---";
                            if (DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[4]) != null)
                                row[4] = DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[4]).ToString();
                            else
                                row[4] = "---";
                            
                            dtKey.Rows.Add(row);
                        }
                        int[] sizeColumn = new int[] { 25, 120, 100, 100, 400 };
                        string[] nameColumn = new string[] { "№", "Идентификатор", "Аттрибут", "Раздел", "Фио"};

                        graphs.AddTable(dvKey, sizeColumn, nameColumn, "Ключи", StringAlignment.Near,0, 800, this.Font, 1);
                        break;
                    }
                case 3:
                    {
                        DataTable dt = new DataTable();

                        DataColumn column1 = new DataColumn();
                        DataColumn column2 = new DataColumn();
                        DataColumn column3 = new DataColumn();

                        dt.Columns.Add(column1);
                        dt.Columns.Add(column2);
                        dt.Columns.Add(column3);

                        DataView dv = new DataView(dt);

                        // Only devices whose _typeDevice is not -1 are listed, which matches
                        // countRR.
                        foreach (RR rr in pribor._arrRR)
                        {
                            if (rr._typeDevice != -1)
                            {
                                DataRow row = dt.NewRow();
                                row[0] = rr._addressDevice.ToString();
                                row[1] = rr._nameDevice;
                                row[2] = rr._nummLine.ToString();

                                dt.Rows.Add(row);
                            }
                        }

                        int[] sizeColumn = { 200, 200, 200 };
                        string[] nameColumn = new string[] { "Адрес", "Тип", "Зона" };

                        graphs.AddTable(dv, sizeColumn, nameColumn, "Радиоустройства", StringAlignment.Near, 0, 800, this.Font, 1);
                    }
                    break;
            }

            // Moves to the next page. isExit is set to false to leave the loop, and a section with
            // nothing to show is passed through within the same call. Example: no communicators, 3
            // keys, and radio devices with isRRKomm set. After page 0, case 0 sets counterPrinting
            // to 1 and keeps looping. Case 1 sets it to 2 and stops with HasMorePages true. The
            // key page is printed next, and case 2 then moves to 3. After the radio page,
            // counterPrinting is -1 and HasMorePages is false.
            bool isExit = true;

            //заставляет продолжать проходить через switch до момента провижение условия с его последующим завершением

            while (isExit)
            {
                switch (counterPrinting)
                {
                    case 0:
                        counterPrinting = 1;
                        e.HasMorePages = true;
                        if (isGSMKomm1 != "" || isGSMKomm2 != "")
                            isExit = false;
                        break;
                    case 1:
                        // HasMorePages is set to true even when there are no keys; in that case
                        // the loop carries on into case 2, which may set it back to false in the
                        // same call.
                        counterPrinting = 2;
                        e.HasMorePages = true;
                        if (countKey != 0)
                            isExit = false;
                        break;
                    case 2:
                        // A radio page follows only when there are radio devices and isRRKomm is
                        // set. Otherwise printing ends here and counterPrinting is set to -1.
                        if (countRR != 0)
                        {
                            if (isRRKomm)
                            {
                                counterPrinting = 3;
                                e.HasMorePages = true;
                                isExit = false;
                            }
                            else
                            {
                                counterPrinting = -1;
                                e.HasMorePages = false;
                                isExit = false;
                            }
                        }
                        else
                        {
                            counterPrinting = -1;
                            e.HasMorePages = false;
                            isExit = false;
                        }
                        break;
                    case 3:
                        counterPrinting = -1;
                        e.HasMorePages = false;
                        isExit = false;
                        break;
                }
            }
        }

        private void f1_FormClosed(object sender, FormClosedEventArgs e)
        {
            tr.Resume();
        }
        /// <summary>
        /// Builds a two-column view of caption and first-column value from a communicator grid.
        /// Rows with Height 0 are skipped, so only rows that are visible in the grid are printed. A
        /// null value leaves the row partly blank through the empty catch, but the row is still
        /// added.
        /// </summary>
        private DataView printKomm(vDataGridView dgv)
        {
            DataTable dt = new DataTable();
            DataColumn column1 = new DataColumn();
            DataColumn column2 = new DataColumn();

            dt.Columns.Add(column1);
            dt.Columns.Add(column2);

            DataView dv = new DataView(dt);
            
            for (int i = 0; i < dgv.RowsHierarchy.Items.Count; ++i)
            {
                if (dgv.RowsHierarchy.Items[i].Height != 0)
                {
                    DataRow row = dt.NewRow();
                    try
                    {
                        row[0] = dgv.RowsHierarchy.Items[i].Caption;
                        row[1] = dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[i], dgv.ColumnsHierarchy.Items[0]).ToString();
                    }
                    catch
                    {
                    }
                    dt.Rows.Add(row);
                }
            }
            return dv;
        }
        private void vBtDelDeviceZone1_Click(object sender, EventArgs e)
        {
        }
        private void btAddUsers_Click(object sender, EventArgs e)
        {
        }

        private void btDelUsers_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Queues the key read before the modal dialog opens. ShowDialog blocks, so the queue is
        /// cleared and action and actionKey are reset only after the user closes the dialog; no key
        /// entities are left pending after that.
        /// </summary>
        private void btAddKey_Click(object sender, EventArgs e)
        {
            fillQueueReadEntity("addKey");

            vLabelInfoKey.Text = "";

            actionKey = "addKey";

            msBoxAddKey = new AddKey(this);
            msBoxAddKey._brelok = false;
            msBoxAddKey._text = "Прикоснитесь ключом к скважине ТМ!!!";
            msBoxAddKey.ShowDialog(this);
            queue.Clear();

            action = "";
            actionKey = "";
        }
        /// <summary>
        /// Sets deviceIndex before queuing the three write entities, in order: the write-mode
        /// switch, the add-device command, then the add-device state.
        /// </summary>
        private void btAddKeyRR_Click(object sender, EventArgs e)
        {
            actionKey = "addKey";

            vLabelInfoKey.Text = "";
            
            msBoxAddKey = new AddKey(this);
            msBoxAddKey._brelok = true;
            msBoxAddKey._text = "Подождите...";

            deviceIndex = 10;

            fillQueueWriteEntity("modeWriteRR");

            fillQueueWriteEntity("AddDevice");

            fillQueueWriteEntity("stateAddDevice");

            msBoxAddKey._text = "Нажмите одновременно все кнопки!!!";

            // After the dialog closes, the queue is cleared first, then modeNoWriteRR is queued,
            // so it is the only pending write. The device-zone grid is then refilled and EnabledP
            // is called.
            msBoxAddKey.ShowDialog(this);


            action = "";
            actionKey = "";

            queue.Clear();

            fillQueueWriteEntity("modeNoWriteRR");
            fillGridDeviceZone();
            EnabledP();

        }
        /// <summary>
        /// Same flow as btAddKey, but with actionKey "findKey". This handler does not clear the
        /// queue after the dialog closes.
        /// </summary>
        private void btFindKey_Click(object sender, EventArgs e)
        {
            fillQueueReadEntity("addKey");

            vLabelInfoKey.Text = "";

            actionKey = "findKey";

            msBoxAddKey = new AddKey(this);

            msBoxAddKey._brelok = false;
            msBoxAddKey._text = "Прикоснитесь ключом к скважине!!!";
            msBoxAddKey.ShowDialog(this);
            action = "";
            actionKey = "";
        }
        private void btDelKey_Click(object sender, EventArgs e)
        {
            vLabelInfoKey.Text = "";
            deleteKeyInDB(); 
        }
        /// <summary>
        /// Saves the editor's current schema into the selected map before the refresh. The selected
        /// item's Index is used directly as the _arrGraphShema index.
        /// </summary>
        private void btUpdateStateGen_Click(object sender, EventArgs e)
        {
            if (LVListMaps.SelectedItems.Count != 0)
            {
                pribor._arrGraphShema[LVListMaps.SelectedItems[0].Index]._shema = graphEditor2.Schema;
            }

            actionRead = "configParamm";

            // The queue is cleared before the state reads are added, and countCMDforPercent stores
            // its size afterwards as the total for the progress percentage. The radio-line state
            // is read only when isRRKomm is set.
            queue.Clear();

            fillQueueReadEntity("stateGenParamm");
            fillQueueReadEntity("stateLineParamm");

            if (isRRKomm)
                fillQueueReadEntity("stateLineRR");

            countCMDforPercent = queue.Count;
            percentLoadForLabel = 0;

            DGVStateGenParamm.Visible = true;
            DGVStateLine.Visible = true;
        }
        private void vBtPrint_Click(object sender, EventArgs e)
        {
        }

        private void vButton1_Click(object sender, EventArgs e)
        {
            fillQueueWriteEntity("SettingDevice");
        }

        /// <summary>
        /// Finds the lowest map number from 1 to item count + 1 that no schema uses yet. For
        /// example, with maps 1 and 3 in a two-item list, 1 is taken and 2 is free, so "Карта №2"
        /// is added. Count + 1 numbers are tried, so a free one exists while the list and the
        /// schema array have the same length.
        /// </summary>
        private void btCreateMap_Click(object sender, EventArgs e)
        {
            for (int i = 1; i <= LVListMaps.Items.Count + 1; ++i)
            {
                List<GShema> gshemes = pribor._arrGraphShema.FindAll(delegate(GShema gs)
                {
                    if (gs._nummMap == i)
                        return true;
                    return false;
                });

                if (gshemes == null || gshemes.Count == 0)
                {
                    pribor._arrGraphShema.Add(new GShema("Карта №" + i, graphEditor2.Schema, graphEditor2.getArrGraph()));
                    pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._nummMap = i;
                    break;
                }
            }
            
            // The new schema is always the last entry, so its _idShema is its index in the list.
            pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._idShema = pribor._arrGraphShema.Count - 1;

            // Copies the first 12 bytes of the current map into a new array, so the new schema
            // does not share ArrMap with the editor's schema. ArrMap needs at least 12 bytes, or
            // Array.Copy throws.
            byte[] arrTemp = new byte[12];
            Array.Copy(graphEditor2.Schema.ArrMap, 0, arrTemp, 0, 12);

            pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._shema = new Ixtario.Controls.GraphSchema(graphEditor2.Schema.Name, arrTemp, Func.fillTableRelay());
            pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._shema.Name = "Карта №" + pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._nummMap;
            graphEditor2.Enabled = true;

            // The list item's Tag stores the new schema index. Selecting the item keeps the list
            // and the editor pointing at the same map.
            ListViewItem lvi = new ListViewItem();
            lvi.Text = pribor._arrGraphShema[pribor._arrGraphShema.Count - 1]._shema.Name;
            lvi.Tag = pribor._arrGraphShema.Count - 1;
            LVListMaps.Items.Add(lvi);
            LVListMaps.Items[LVListMaps.Items.Count - 1].Selected = true;
        }

        private void btDeleteMap_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first. It then removes the schema at the selected item's
            // Index, which relies on the list order matching _arrGraphShema.
            if (LVListMaps.SelectedItems.Count != 0 && MessageBox.Show("Вы действительно хотите удалить карту?", nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                pribor._arrGraphShema.RemoveAt(LVListMaps.SelectedItems[0].Index);
                graphEditor2.ClearMap();
                // After ClearMap, ArrMap is replaced with a new 12-byte copy of itself, so the
                // editor's schema holds its own array.
                byte[] arrTemp = new byte[12];
                Array.Copy(graphEditor2.Schema.ArrMap, 0, arrTemp, 0, 12);
                graphEditor2.Schema.ArrMap = arrTemp;

                // fillLVMaps rebuilds the list without the deleted map. The first remaining map is
                // selected; if none are left, the editor is disabled.
                fillLVMaps();
                if (LVListMaps.Items.Count != 0)
                {
                    LVListMaps.Items[0].Selected = true;
                }
                else
                    graphEditor2.Enabled = false;
            }
        }
    }
}
