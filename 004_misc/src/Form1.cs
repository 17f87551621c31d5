/*
 * Fills the form's grids from the in-memory pribor model. Most methods walk the first countZone
 * entries of pribor arrays and write text, icons or fill colours into the DGVSHParamm and
 * DGVPartition grids, so those grids must already hold at least countZone rows and the needed
 * column items. In contrast, fillGridDeviceZone and fillGridKey clear their grids and build the
 * rows themselves from pribor._arrRR and pribor._arrKey. fillGridPartition also writes back into
 * the model: after colouring the partition matrix, it stores each zone's partition number in
 * _arrLineIN[i]._partition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
namespace SettingPribors
{
    public partial class Form1 : Form
    {
        #region Методы
        /// <summary>
        /// Заполнение таблицы иконками. SETree
        /// </summary>
        private void fillGridHSIcons()
        {
            int ind = 0;    // свой счётчик: поле ind - позиция в принимаемом от прибора пакете (BildPocket)
            // Each of the first countZone input lines fills one DGVSHParamm row, and the seven
            // icon cells sit under column group 2; that group must have seven children or Items[j]
            // throws.
            for (int i = 0; i < countZone; i++)
            {
                // Lines whose _typeLine is not 4 get icons built from their field values; lines
                // with _typeLine 4 get the "empty" icon in all seven cells.
                if (pribor._arrLineIN[i]._typeLine != 4)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        // ImageList key lookups return -1 when no image has the key, so a field
                        // value without a matching icon still yields an index; the cell then gets
                        // -1.
                        int indexImg = 0;
                        switch (j)
                        {
                            case 0:
                                // The key is a prefix plus the raw field value, e.g. _notm 2 gives
                                // "Note2"; the image list needs one entry per possible value.
                                indexImg = imgListIconHS.Images.IndexOfKey("Note" + pribor._arrLineIN[i]._notm);
                                break;
                            case 1:
                                indexImg = imgListIconHS.Images.IndexOfKey("numPcn" + pribor._arrLineIN[i]._numPcnFault);
                                break;
                            case 2:
                                // When _mode is above 1 its own value picks the icon, e.g. _mode 3
                                // gives "Mode3". Otherwise _delSet picks it, so _mode 0 with
                                // _delSet 1 also gives "Mode1".
                                if (pribor._arrLineIN[i]._mode > 1)
                                    indexImg = imgListIconHS.Images.IndexOfKey("Mode" + pribor._arrLineIN[i]._mode);
                                else
                                    indexImg = imgListIconHS.Images.IndexOfKey("Mode" + pribor._arrLineIN[i]._delSet);
                                break;
                            case 3:
                                // Lines with _typeLine 0 show no icon in columns 3 to 5; in this
                                // branch only _typeLine values other than 0 and 4 reach the
                                // value-based keys.
                                if (pribor._arrLineIN[i]._typeLine != 0)
                                    indexImg = imgListIconHS.Images.IndexOfKey("DelSet" + pribor._arrLineIN[i]._delSet);
                                else
                                    indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 4:
                                if (pribor._arrLineIN[i]._typeLine != 0)
                                    indexImg = imgListIconHS.Images.IndexOfKey("silent" + pribor._arrLineIN[i]._silent);
                                else
                                    indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 5:
                                if (pribor._arrLineIN[i]._typeLine != 0)
                                    indexImg = imgListIconHS.Images.IndexOfKey("delSir" + pribor._arrLineIN[i]._delSir);
                                else
                                    indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 6:
                                // The last column shows a value only when _delSir is 1 as well,
                                // e.g. _delSir 1 and _delSirZv 2 give "delSirZv2"; any other
                                // _delSir leaves it empty.
                                if (pribor._arrLineIN[i]._typeLine != 0 && pribor._arrLineIN[i]._delSir == 1)
                                    indexImg = imgListIconHS.Images.IndexOfKey("delSirZv" + pribor._arrLineIN[i]._delSirZv);
                                else
                                    indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                        }
                        // The display mode is switched to Image before the index is set, so the
                        // cell renders the icon instead of a value.
                        DGVSHParamm.CellsArea.SetCellDisplaySettings(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], VIBlend.WinForms.DataGridView.DisplaySettings.Image);
                        DGVSHParamm.CellsArea.SetCellImage(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], indexImg);
                        ind++;
                    }
                }
                else if (pribor._arrLineIN[i]._typeLine == 4)
                {
                    // All seven cells are still rewritten, so any icons left from an earlier type
                    // of this line are replaced by "empty".
                    for (int j = 0; j < 7; j++)
                    {
                        int indexImg = 0;
                        switch (j)
                        {
                            case 0:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 1:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 2:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 3:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 4:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 5:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                            case 6:
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                                break;
                        }
                        DGVSHParamm.CellsArea.SetCellDisplaySettings(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], VIBlend.WinForms.DataGridView.DisplaySettings.Image);
                        DGVSHParamm.CellsArea.SetCellImage(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], indexImg);
                        ind++;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the grid HS icons one.
        /// </summary>
        /// <param name="indOne">The ind one.</param>
        private void fillGridHSIconsOne(int indOne)
        {
            // Redraws the icons of one row with the same rules as fillGridHSIcons; both methods
            // must change together or a full refill and a single-row refresh will show different
            // icons.
            if (pribor._arrLineIN[indOne]._typeLine != 4)
            {
                for (int j = 0; j < 7; j++)
                {
                    int indexImg = 0;
                    switch (j)
                    {
                        case 0:
                            indexImg = imgListIconHS.Images.IndexOfKey("Note" + pribor._arrLineIN[indOne]._notm);
                            break;
                        case 1:
                            indexImg = imgListIconHS.Images.IndexOfKey("numPcn" + pribor._arrLineIN[indOne]._numPcnFault);
                            break;
                        case 2:
                            // Same rule as the full fill: _mode above 1 selects "Mode" plus _mode,
                            // otherwise "Mode" plus _delSet.
                            if (pribor._arrLineIN[indOne]._mode > 1)
                                indexImg = imgListIconHS.Images.IndexOfKey("Mode" + pribor._arrLineIN[indOne]._mode);
                            else
                                indexImg = imgListIconHS.Images.IndexOfKey("Mode" + pribor._arrLineIN[indOne]._delSet);
                            break;
                        case 3:
                            if (pribor._arrLineIN[indOne]._typeLine != 0)
                                indexImg = imgListIconHS.Images.IndexOfKey("DelSet" + pribor._arrLineIN[indOne]._delSet);
                            else
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 4:
                            if (pribor._arrLineIN[indOne]._typeLine != 0)
                                indexImg = imgListIconHS.Images.IndexOfKey("silent" + pribor._arrLineIN[indOne]._silent);
                            else
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 5:
                            if (pribor._arrLineIN[indOne]._typeLine != 0)
                                indexImg = imgListIconHS.Images.IndexOfKey("delSir" + pribor._arrLineIN[indOne]._delSir);
                            else
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 6:
                            // Requires both a _typeLine other than 0 and _delSir equal to 1,
                            // matching the full fill.
                            if (pribor._arrLineIN[indOne]._typeLine != 0 && pribor._arrLineIN[indOne]._delSir == 1)
                                indexImg = imgListIconHS.Images.IndexOfKey("delSirZv" + pribor._arrLineIN[indOne]._delSirZv);
                            else
                                indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                    }
                    DGVSHParamm.CellsArea.SetCellDisplaySettings(DGVSHParamm.RowsHierarchy.Items[indOne], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], VIBlend.WinForms.DataGridView.DisplaySettings.Image);
                    DGVSHParamm.CellsArea.SetCellImage(DGVSHParamm.RowsHierarchy.Items[indOne], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], indexImg);
                }
            }
            else if (pribor._arrLineIN[indOne]._typeLine == 4)
            {
                // _typeLine 4 blanks every icon cell of this row.
                for (int j = 0; j < 7; j++)
                {
                    int indexImg = 0;
                    switch (j)
                    {
                        case 0:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 1:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 2:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 3:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 4:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 5:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                        case 6:
                            indexImg = imgListIconHS.Images.IndexOfKey("empty");
                            break;
                    }
                    DGVSHParamm.CellsArea.SetCellDisplaySettings(DGVSHParamm.RowsHierarchy.Items[indOne], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], VIBlend.WinForms.DataGridView.DisplaySettings.Image);
                    DGVSHParamm.CellsArea.SetCellImage(DGVSHParamm.RowsHierarchy.Items[indOne], DGVSHParamm.ColumnsHierarchy.Items[2].Items[j], indexImg);
                }
            }
        }

        /// <summary>
        /// Заполнение таблицы с входами пульта
        /// </summary>
        private void fillGridHS()
        {
            // Rewrites the text column of every zone row from pribor.
            DGVSHParamm.ScrollBarsEnabled = true;
            // The change handler is detached while the values are written by code, so these writes
            // do not run DGVSHParamm_CellValueChanged; it is reattached after the loop.
            DGVSHParamm.CellValueChanged -= DGVSHParamm_CellValueChanged;
            for (int i = 0; i < countZone; i++)//цикл для всех строк
            {
                // controlField is called for the current row and column, and getTextParamm is read
                // right after it, so the two calls stay together in this order for each row.
                pribor.controlField(columnGrid, i, "DGVSHParamm", connIntegr);
                DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[0], pribor.getTextParamm());
            }
            // Reattaching only once keeps a single subscription, since the handler was removed
            // exactly once above.
            DGVSHParamm.CellValueChanged += DGVSHParamm_CellValueChanged;
            DGVSHParamm.Refresh();
        }

        /// <summary>
        /// Заполнение таблицы с перечнем оборудований
        /// </summary>
        private void fillGridHSListDevice()
        {
            // Builds, for each zone row, a summary of the devices tied to that line in column 3.
            for (int i = 0; i < countZone; i++)
            {
                string text = "";
                // Only records with _type 23 whose _nummLine equals the 1-based line number count;
                // row i shows line i + 1.
                List<RR> rr = pribor._arrRR.FindAll(x => x._type == 23 && x._nummLine == i + 1);
                // Devices are grouped by type in the order of _arrTypeDevice. E.g. two records of
                // one type named "A" and one of type "B" give the text " A - 2 B - 1", taking the
                // name from the first record of each group.
                foreach (TypeDevice td in pribor._arrTypeDevice)
                {
                    List<RR> rrtd = rr.FindAll(x => x._typeDevice == td._typeDevice);
                    if (rrtd.Count != 0)
                        text += " " + rrtd[0]._nameDevice + " - " + rrtd.Count;
                }
                // An empty text means no matching records, so the cell shows a prompt to click and
                // add devices instead.
                if (text == "")
                    DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[3], "Нет устройств. Для добавления нажмите на ячейку.");
                else
                    DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[3], text);
            }
            DGVSHParamm.Refresh();
        }

        /// <summary>
        /// Заполнение таблицы привязка устройств к зонам
        /// </summary>
        private void fillGridDeviceZone()
        {
            // Rebuilds the device-to-zone grid from scratch: a DataTable with a delete check
            // column, a type column and a zone column is filled, bound, then given editors and
            // captions.
            DGVDeviceZone.RowsHierarchy.Clear();
            DGVDeviceZone.ScrollBarsEnabled = true;
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("Удалить", typeof(System.Boolean));
            dt.Columns.Add(dc);
            dc = new DataColumn("Тип", typeof(System.String));
            dt.Columns.Add(dc);
            dc = new DataColumn("Зона", typeof(System.String));
            dt.Columns.Add(dc);
            DGVDeviceZone.RowsHierarchy.Clear();
            int index = 0;//дополнительный индекс строк таблицы
            // Only records with _typeDevice other than -1 add a table row. index counts every
            // record, so it stays equal to rr's position in _arrRR and fillGridOneDevice reads the
            // same record.
            foreach (RR rr in pribor._arrRR)
            {
                if (rr._typeDevice != -1)
                {
                    fillGridOneDevice(dt, rr._addressDevice, index);
                }
                index++;
            }
            // With no devices the grid keeps its cleared rows and the binding, widths, editors and
            // colouring below are skipped.
            if (dt.Rows.Count != 0)
            {
                #region Настройка грида
                // The DataTable is bound first; row items exist only after DataBind, and the
                // editor and caption steps below need them.
                DGVDeviceZone.DataSource = dt;
                DGVDeviceZone.DataBind();
                // The row header is hidden while rows are being set up and shown again after
                // captions are set.
                DGVDeviceZone.RowsHierarchy.Visible = false;
                if (DGVDeviceZone.RowsHierarchy.Items.Count != 0)
                {
                    DGVDeviceZone.ColumnsHierarchy.Items[0].Width = 60;
                    DGVDeviceZone.ColumnsHierarchy.Items[1].Width = 200;
                    DGVDeviceZone.ColumnsHierarchy.Items[2].Width = 200;
                }
                // Here index counts only the rows that were added, so it matches the bound grid
                // rows, which follow the same filter and order.
                index = 0;//дополнительный индекс строк таблицы
                foreach (RR rr in pribor._arrRR)
                {
                    if (rr._typeDevice != -1)
                    {
                        VIBlend.WinForms.DataGridView.CheckBoxEditor check = new VIBlend.WinForms.DataGridView.CheckBoxEditor();
                        DGVDeviceZone.CellsArea.SetCellEditor(DGVDeviceZone.RowsHierarchy.Items[index], DGVDeviceZone.ColumnsHierarchy.Items[0], check);
                        // Each row caption is the device address, so rows are labelled by address
                        // rather than by position.
                        DGVDeviceZone.RowsHierarchy.Items[index].Caption = rr._addressDevice.ToString();
                        index++;
                    }
                }
                DGVDeviceZone.RowsHierarchy.Visible = true;
                // Colouring and enabling run only after binding and captions, so they see the
                // complete grid.
                validDeviceZoneChangeColor(true, true);
                EnabledP();
                DGVDeviceZone.Refresh();
                #endregion
            }
        }
        /// <summary>
        /// Заполнение грида с привязкой устройств к зонам
        /// </summary>
        /// <param name="nummDev">Номер привязанного устройства</param>
        private void fillGridOneDevice(DataTable dt, int nummDev, int index)
        {
            DGVKey.ScrollBarsEnabled = true;
            // Adds one row for the record at position index in _arrRR: the device name goes into
            // the type column and the line number into the zone column. The delete column keeps
            // the new row's default.
            DataRow drNew = dt.NewRow();
            drNew[1] = pribor._arrRR[index]._nameDevice;
            drNew[2] = pribor._arrRR[index]._nummLine;
            dt.Rows.Add(drNew);
        }

        /// <summary>
        /// Заполнение таблицы разделов
        /// </summary>
        private void fillGridPartition()
        {
            // Called for every partition and zone pair. Each fillCellPartition call repaints the
            // whole column xZone for all rows, so the colours depend only on the zone index.
            for (int i = 0; i < countZone; i++)//цикл для всех разделов
                for (int j = 0; j < countZone; j++)//цикл для всех зон
                    fillCellPartition(i, j);
            // After the matrix is painted, each zone's partition is written into DGVSHParamm and
            // into the model.
            fillPartitionInGridZone();
        }

        /// <summary>
        /// Заполнение ячеек грида с разделами
        /// </summary>
        /// <param name="xPart">Индекс раздела</param>
        /// <param name="xZone">Индекс зоны</param>
        private void fillCellPartition(int xPart, int xZone)
        {
            // Row i is partition i: a cell is black when partition i holds zone xZone (flag 1) and
            // white otherwise. Both the normal and the selected fill get the colour, so selecting
            // a cell does not hide its state.
            for (int i = 0; i < countZone; i++)
            {
                // A fresh style is taken from the default theme for each cell, so every cell gets
                // its own style object with its own fill.
                VIBlend.Utilities.GridCellStyle gridCellStyle = VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVPartition.VIBlendTheme).GridCellStyle;
                System.Drawing.Color color = pribor._arrPartition[i]._arrZone[xZone] == 1 ? System.Drawing.Color.Black : System.Drawing.Color.White;
                gridCellStyle.FillStyle = new VIBlend.Utilities.FillStyleSolid(color);
                gridCellStyle.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(color);
                DGVPartition.CellsArea.SetCellDrawStyle(DGVPartition.RowsHierarchy.Items[i], DGVPartition.ColumnsHierarchy.Items[xZone], gridCellStyle);
            }
            DGVPartition.Refresh();
        }

        /// <summary>
        /// Заполнение одной ячейки в таблице с разделами
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="color"></param>
        private void fillCellPartitionWarning(int x, int y, System.Drawing.Color color)
        {
            // Paints one cell at row x and column y of the partition grid with the given colour,
            // for both the normal and the selected fill.
            VIBlend.Utilities.GridCellStyle gridCellStyle = VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVPartition.VIBlendTheme).GridCellStyle;
            gridCellStyle.FillStyle = new VIBlend.Utilities.FillStyleSolid(color);
            gridCellStyle.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(color);
            DGVPartition.CellsArea.SetCellDrawStyle(DGVPartition.RowsHierarchy.Items[x], DGVPartition.ColumnsHierarchy.Items[y], gridCellStyle);
            DGVPartition.Refresh();
        }

        /// <summary>
        /// Заполнение грида с входами прибора
        /// </summary>
        private void fillPartitionInGridZone()
        {
            for (int i = 0; i < countZone; i++)//цикл для всех строк
            {
                // FindIndex returns the first partition whose flag for zone i is 1, or -1 when
                // none has it; a zone marked in two partitions is shown with the first one.
                int index = pribor._arrPartition.FindIndex(x => x._arrZone[i] == 1);//Получение индекса раздела в котором находится данная зона
                // E.g. zone i found in the partition at index 1 shows "Раздел №2"; a zone with no
                // partition shows an empty cell.
                DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[i], DGVSHParamm.ColumnsHierarchy.Items[1], index == -1 ? "" : "Раздел №" + (index + 1));
                // The model keeps the 1-based partition number, so -1 from FindIndex becomes 0 for
                // a zone without a partition.
                pribor._arrLineIN[i]._partition = index + 1;
            }
        }
        /// <summary>
        /// Заполнение грида Таблица кодов id и карт
        /// </summary>
        private void fillGridKey()
        {
            // Rebuilds the key grid: keys with _tma -1 are skipped, and each other key gets a row
            // with its code, parameter texts and the owner's name.
            DGVKey.RowsHierarchy.Clear();
            DGVKey.ScrollBarsEnabled = true;
            int i = 0;//дополнительный индекс строк таблицы
            foreach (Key rr in pribor._arrKey)
            {
                if (rr._tma != -1)
                {
                    // The row is added with the key number as its caption, and the returned item
                    // is used to fill the row's cells.
                    VIBlend.WinForms.DataGridView.HierarchyItem hi = DGVKey.RowsHierarchy.Items.Add(rr._nummKey.ToString());
                    // Every "X" is removed from the code before display, e.g. "AB12XX" is shown as
                    // "AB12".
                    DGVKey.CellsArea.SetCellValue(hi, DGVKey.ColumnsHierarchy.Items[1], rr._tmk.Replace("X", ""));
                    // The index passed here is i, which counts every key including skipped ones,
                    // so it matches the key's position in _arrKey, not its grid row.
                    pribor.controlField(2, i, "DGVKey", connIntegr);
                    DGVKey.CellsArea.SetCellValue(hi, DGVKey.ColumnsHierarchy.Items[2], pribor.getTextParamm());
                    // Column 3 gets a value only for _tma 1 or 5; for other keys it is left unset.
                    if (rr._tma == 1 || rr._tma == 5)
                    {
                        pribor.controlField(3, i, "DGVKey", connIntegr);
                        DGVKey.CellsArea.SetCellValue(hi, DGVKey.ColumnsHierarchy.Items[3], pribor.getTextParamm());
                    }
                    // The owner's name is read from the ПЕРСОНАЛ table by _idPerson, with the
                    // value joined directly into the query text.
                    DataView dvPerson = Func.getSelectDb(connIntegr, @"select ФАМИЛИЯ, ИМЯ, ОТЧЕСТВО from ПЕРСОНАЛ where КОД_ПЕРСОНАЛА = " + rr._idPerson);
                    // A null result or no matching person leaves the owner column empty instead of
                    // showing a name.
                    if (dvPerson != null && dvPerson.Count != 0)
                    {
                        DGVKey.CellsArea.SetCellValue(hi, DGVKey.ColumnsHierarchy.Items[4],
                             dvPerson[0]["ФАМИЛИЯ"] + " " + dvPerson[0]["ИМЯ"] + " " + dvPerson[0]["ОТЧЕСТВО"]);
                    }
                    else
                    {
                        DGVKey.CellsArea.SetCellValue(hi, DGVKey.ColumnsHierarchy.Items[4], "");
                    }
                }
                // i grows for every key, skipped or not, keeping it aligned with _arrKey
                // positions.
                i++;
            }
            // Column widths are set only when at least one row exists.
            if (DGVKey.RowsHierarchy.Items.Count != 0)
            {
                DGVKey.ColumnsHierarchy.Items[0].Width = 60;
                DGVKey.ColumnsHierarchy.Items[1].Width = 200;
                DGVKey.ColumnsHierarchy.Items[2].Width = 150;
                DGVKey.ColumnsHierarchy.Items[3].Width = 150;
                DGVKey.ColumnsHierarchy.Items[4].Width = 250;
            }
            // i is reset and now counts only the shown rows, so it matches grid row positions; the
            // same _tma filter keeps the two loops in step.
            i = 0;//дополнительный индекс строк таблицы
            foreach (Key rr in pribor._arrKey)
            {
                if (rr._tma != -1)
                {
                    // A separate check box editor is created for each row and placed in column 0.
                    VIBlend.WinForms.DataGridView.CheckBoxEditor check = new VIBlend.WinForms.DataGridView.CheckBoxEditor();
                    DGVKey.CellsArea.SetCellEditor(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[0], check);
                    DGVKey.RowsHierarchy.Items[i].Caption = rr._nummKey.ToString();
                    i++;
                }
            }
            DGVKey.RowsHierarchy.Visible = true;
            DGVKey.Refresh();
        }

        /// <summary>
        /// Заполнение строки таблицы кодов ключей
        /// </summary>
        /// <param name="nummKey">Номер ключа</param>
        private void fillGridOneKey(DataTable dt, int nummKey, int index)
        {
            DGVKey.ScrollBarsEnabled = true;
            // Fills one DataTable row for the key at position nummKey in _arrKey. The table must
            // have at least five columns, and column 0 is set to 1.
            DataRow drNew = dt.NewRow();
            drNew[0] = 1;
            drNew[1] = pribor._arrKey[nummKey]._tmk.Replace("X", "");
            pribor.controlField(2, nummKey, "DGVKey", connIntegr);
            drNew[2] = pribor.getTextParamm();
            // Here column 3 is filled only for _tma 1; for every other key it keeps the new row's
            // default.
            if (pribor._arrKey[nummKey]._tma == 1)
            {
                // As in fillGridKey, controlField is called for column 3 and the key, and its text
                // is read at once with getTextParamm.
                pribor.controlField(3, nummKey, "DGVKey", connIntegr);
                drNew[3] = pribor.getTextParamm();
            }
            DataView dvPerson = Func.getSelectDb(connIntegr, @"select ФАМИЛИЯ, ИМЯ, ОТЧЕСТВО from ПЕРСОНАЛ where КОД_ПЕРСОНАЛА = " + pribor._arrKey[nummKey]._idPerson);
            // The owner's full name is stored only when the query returns a person; otherwise
            // column 4 keeps its default.
            if (dvPerson != null && dvPerson.Count != 0)
                drNew[4] = dvPerson[0]["ФАМИЛИЯ"] + " " + dvPerson[0]["ИМЯ"] + " " + dvPerson[0]["ОТЧЕСТВО"];
            dt.Rows.Add(drNew);
        }
        #endregion
    }
}
