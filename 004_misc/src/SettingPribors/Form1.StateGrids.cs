/*
 * Shows device status read from the dataSettings byte array in two VIBlend grids on the form. One
 * grid lists general parameters in a single value column, and the other has one row per zone. Each
 * method rebuilds its grid, reads bytes at fixed indices through Func.getIntFromByte, turns each
 * result into a Russian status string and writes it into a cell chosen by row and column position,
 * then calls Refresh. fillStateGenParamm takes its row labels from pribor._arrFieldStateFailure.
 * fillStateLine sizes its rows by countZonePribor and uses isRRKomm to choose whether the voltage
 * column shows.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using VIBlend.WinForms.DataGridView;

namespace SettingPribors
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the general-parameter grid. It has one row per field of
        /// pribor._arrFieldStateFailure and one value column. The cells are written by fixed row
        /// index 0 to 12, so that field list must hold at least 13 entries in the same order as the
        /// steps below, or values land under the wrong labels or the indexing fails.
        /// </summary>
        private void fillStateGenParamm()
        {
            // The grid is cleared and rebuilt on every call, so the single column added next is
            // always at index 0.
            DGVStateGenParamm.Clear();
            DGVStateGenParamm.ColumnsHierarchy.Items.Add("Значение");
            // The value column takes whatever width the 220-wide row headers leave. For a grid 500
            // wide it gets 280.
            DGVStateGenParamm.ColumnsHierarchy.Items[0].Width = DGVStateGenParamm.Width - 220;

            foreach (arrFieldObj field in pribor._arrFieldStateFailure)
            {
                // Rows are added in field-list order, which is what later ties
                // RowsHierarchy.Items[n] to the n-th field name.
                HierarchyItem row = DGVStateGenParamm.RowsHierarchy.Items.Add(field._name);
                row.Resizable = false;
                row.Width = 220;               
            }

            // Rows 0 and 1 come from positions 0 and 1 of byte 3339. Zero gives "Выключена" and
            // anything else "Включена".
            int value = Func.getIntFromByte(dataSettings[3339], 0, 1);

            if(value==0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[0], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Выключена");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[0], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Включена");

            value = Func.getIntFromByte(dataSettings[3339], 1, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[1], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Выключена");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[1], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Включена");

            // Rows 2 to 4 read positions 3, 4 and 5 of the same byte. Position 2 is not read here.
            // Zero gives "Разомкнут" and non-zero "Замкнут".
            value = Func.getIntFromByte(dataSettings[3339], 3, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[2], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Разомкнут");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[2], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Замкнут");

            value = Func.getIntFromByte(dataSettings[3339], 4, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[3], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Разомкнут");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[3], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Замкнут");

            value = Func.getIntFromByte(dataSettings[3339], 5, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[4], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Разомкнут");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[4], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Замкнут");

            // Row 5 is the whole byte 3338 scaled by 0.1 and printed with a " В." suffix, so a raw
            // 125 shows as 12.5 В.
            float volt = dataSettings[3338] * 0.1f;
            DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[5], DGVStateGenParamm.ColumnsHierarchy.Items[0], volt + " В.");

            //Читаем регистр состояния пожарной линиии
            value = Func.getIntFromByte(dataSettings[3336], 0, 1);
            // In the two fire-line rows the mapping is the reverse of the rows above: zero shows
            // "Есть" and non-zero "Нет".
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[6], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Есть");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[6], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Нет");

            value = Func.getIntFromByte(dataSettings[3336], 1, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[7], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Есть");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[7], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Нет");

            // Rows 8 to 11 read byte 3337 at positions 5, 4, 6 and 7, in that order rather than
            // ascending. Zero is "Норма" and non-zero "Неисправность".
            value = Func.getIntFromByte(dataSettings[3337], 5, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[8], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Норма");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[8], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Неисправность");

            value = Func.getIntFromByte(dataSettings[3337], 4, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[9], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Норма");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[9], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Неисправность");

            value = Func.getIntFromByte(dataSettings[3337], 6, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[10], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Норма");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[10], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Неисправность");

            value = Func.getIntFromByte(dataSettings[3337], 7, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[11], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Норма");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[11], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Неисправность");

            // Row 12 reads position 2 of byte 3337. Zero shows "Закрыт" and non-zero "Открыт".
            value = Func.getIntFromByte(dataSettings[3337], 2, 1);
            if (value == 0)
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[12], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Закрыт");
            else
                DGVStateGenParamm.CellsArea.SetCellValue(DGVStateGenParamm.RowsHierarchy.Items[12], DGVStateGenParamm.ColumnsHierarchy.Items[0], "Открыт");

            DGVStateGenParamm.Refresh();
        }

        /// <summary>
        /// Fills the zone grid with one row per zone. Each row has the zone type, the decoded state
        /// and the line voltage, taken from two consecutive bytes per zone starting at
        /// dataSettings[3344].
        /// </summary>
        private void fillStateLine()
        {
            DGVStateLine.Clear();
            // Column headers are fixed and scrollbars are on, so a long zone list scrolls under
            // the headers.
            DGVStateLine.ScrollBarsEnabled = true;
            DGVStateLine.ColumnsHierarchy.Fixed = true;

            HierarchyItem column;
            column = DGVStateLine.ColumnsHierarchy.Items.Add("Тип");
            column.Width = 80;

            column = DGVStateLine.ColumnsHierarchy.Items.Add("Состояние");
            column.Width = 120;

            column = DGVStateLine.ColumnsHierarchy.Items.Add("Напряжение");
            // The voltage column starts hidden at width 0 and is only sized once all rows are
            // filled, depending on isRRKomm.
            column.Width = 0;

            byte[] value = new byte[64];
            // Only 64 bytes are copied, which covers 32 zones at two bytes each. A countZonePribor
            // above 32 would index past this buffer. dataSettings must be at least 3408 long for
            // the copy itself.
            Array.Copy(dataSettings, 3344, value, 0, value.Length);

            // step points at the first byte of the current zone's pair and moves by 2 at the end
            // of each pass. Zone 3 uses value[4] and value[5].
            int step = 0;
            for (int i = 0; i < countZonePribor; i++)
            {

                HierarchyItem row = DGVStateLine.RowsHierarchy.Items.Add((i + 1).ToString()+" зона");
                row.Resizable = false;

                // The value at position 3 of the zone's first byte picks the decoding table: zero
                // selects 17 (security) and any other value selects 18 (fire).
                int typeSensor = Func.getIntFromByte(value[step], 3, 1) == 0 ? 17 : 18;

                // The type text is written only for 0 or 1. Any other result leaves the type cell
                // empty, while typeSensor is still 18 and the fire table below is used.
                if (Func.getIntFromByte(value[step], 3, 1) == 0) //охранная
                    DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[0], "Охранная");
                else if (Func.getIntFromByte(value[step], 3, 1) == 1) //пожарная
                    DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[0], "Пожарная");

                if (typeSensor == 17)  //охранная
                {
                    // The state code is the value returned for positions 0 to 7 of the first byte.
                    // Only codes 0 to 7 have text, so any other code leaves the state cell empty.
                    switch (Func.getIntFromByte(value[step], 0, 7))
                    {
                        case 0x00:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Снята");
                            break;
                        case 0x01:
                        case 0x02:
                        case 0x03:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Норма");
                            break;
                        case 0x04:
                        case 0x05:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Тревога");
                            break;
                        case 0x06:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Норма после автовозврата");
                            break;
                        case 0x07:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Тихая тревога");
                            break;
                    }
                }
                if (typeSensor == 18) //пожарная
                {
                    // Fire zones share codes 0 to 3 with security zones but split 4 and 5 into
                    // first-detector and fire states. Code 6 is a fault and code 7 is
                    // reconnaissance in progress.
                    switch (Func.getIntFromByte(value[step], 0, 7))
                    {
                        case 0x00:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Снята");
                            break;
                        case 0x01:
                        case 0x02:
                        case 0x03:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Норма");
                            break;
                        case 0x04: //1
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Сработал 1 ИП (внимание)");
                            break;
                        case 0x05: //2
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Пожар");
                            break;
                        case 0x06:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Неисправность");
                            break;
                        case 0x07:
                            DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[1], "Идет разведка");
                            break;
                    }
                }

                // The zone's second byte is its voltage in tenths of a volt, so a raw 200 shows as
                // 20 В.
                double voltageLine = value[step + 1] * 0.1;

                DGVStateLine.CellsArea.SetCellValue(DGVStateLine.RowsHierarchy.Items[i], DGVStateLine.ColumnsHierarchy.Items[2], voltageLine + " В.");
                step = step + 2;
            }

            // The voltage column is collapsed to width 0 for the technological module and shown at
            // 90 otherwise. The values are written into it in either case.
            if (isRRKomm) //если это технологический модуль то скрываем напряжения по шлейфам
            {
                DGVStateLine.ColumnsHierarchy.Items[2].Width = 0;
            }
            else //а если это прибор то показываем ...
            {
                DGVStateLine.ColumnsHierarchy.Items[2].Width = 90;
            }

            DGVStateLine.Refresh();
        }

    }
}
