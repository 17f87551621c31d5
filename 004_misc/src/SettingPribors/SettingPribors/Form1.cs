/*
 * Implements in-place editing for the form's parameter grids: a cell click records the grid name,
 * row and column in form fields, hides every editor, moves the editors over the cell, and lets
 * SetEditControl choose and fill a combo box, text box, IP box or tree combo from the device model
 * in pribor. The value that SetEditControl returns is written straight back into the clicked cell.
 * saveTextCells and eventTextChangeKomm later read those same fields to copy the edited text into
 * pribor and the grid, so a click must come before a save. Other helpers check partition, key and
 * device-to-zone assignments, colour conflicting cells, and build fixed packet headers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VIBlend.Utilities;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;
using es = System.Data.OleDb;
using System.Text.RegularExpressions;

namespace SettingPribors
{
	public partial class Form1 : Form
    {
        /// <summary>
        /// Mouse-click variant. It moves only cb and tb onto the grid's parent, while the
        /// CellEventArgs overload also moves tbIP and vCB.
        /// </summary>
        private void clickCells(vDataGridView dgv, CellMouseEventArgs args)
        {
            #region Глобальные переменные необходимые для работы с дгв
            // rowGrid, columnGrid and nameGrid are form-level state. SetEditControl, saveTextCells
            // and eventTextChangeKomm read them, so they must be set before SetEditControl runs.
            this.rowGrid = args.Cell.RowItem.ItemIndex;
            this.columnGrid = args.Cell.ColumnItem.ItemIndex;
            this.nameGrid = dgv.Name;
            #endregion

            Rectangle rect = args.Cell.Bounds;
            //Вызываем процедуру скрытия всех текстовых контроллов
            this.HideEditingControls();

            #region Переназначения родительского контейнера для необходимых контроллов
            // The editors get the grid's parent as their own parent so that the offset bounds
            // computed below are in the same coordinate space as the grid.
            cb.Parent = dgv.Parent;
            tb.Parent = dgv.Parent;
            #endregion

            // Cell bounds are relative to the cells area, so this shifts them into parent
            // coordinates. Horizontally it adds the scroll, the row header width and the grid X;
            // vertically it adds the column header height, the scroll and the grid Y. Example: a
            // cell at (10,5) with a row header 80 wide, the grid at (12,30), a header 20 high and
            // no scroll ends up at (102,55).
            rect.Offset(dgv.HorizontalScroll + dgv.RowsHierarchy.Width + dgv.Location.X, dgv.ColumnsHierarchy.Height + dgv.VerticalScroll + dgv.Location.Y);
            string value = this.SetEditControl(rect);
            // The cell is overwritten with the editor's starting value. Any path that sets no
            // value, such as a TextBox field on DGVGenParamm outside row 14, writes an empty
            // string into the cell.
            dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], value);
        }

        /// <summary>
        /// Same flow as the mouse overload, but all four editors, including tbIP and vCB, are moved
        /// onto the grid's parent.
        /// </summary>
        private void clickCells(vDataGridView dgv, CellEventArgs args)
        {
            #region Глобальные переменные необходимые для работы с дгв
            this.rowGrid = args.Cell.RowItem.ItemIndex;
            this.columnGrid = args.Cell.ColumnItem.ItemIndex;
            this.nameGrid = dgv.Name;
            #endregion

            Rectangle rect = args.Cell.Bounds;
            //Вызываем процедуру скрытия всех текстовых контроллов
            this.HideEditingControls();

            #region Переназначения родительского контейнера для необходимых контроллов
            cb.Parent = dgv.Parent;
            tb.Parent = dgv.Parent;
            tbIP.Parent = dgv.Parent;
            vCB.Parent = dgv.Parent;
            #endregion

            rect.Offset(dgv.HorizontalScroll + dgv.RowsHierarchy.Width + dgv.Location.X, dgv.ColumnsHierarchy.Height + dgv.VerticalScroll + dgv.Location.Y);

            string value = this.SetEditControl(rect);
            dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[rowGrid], dgv.ColumnsHierarchy.Items[columnGrid], value);
        }

        /// <summary>
        /// Hides and resets all four editors. Each click starts from a blank white state and never
        /// shows two editors at once.
        /// </summary>
        private void HideEditingControls()
        {
            // tb_TextChanged is detached while tb is blanked so that clearing the text does not
            // raise it, then it is attached again. tbIP text is not cleared here; clickTextBoxKomm
            // clears it.
            this.tb.TextChanged -= new EventHandler(this.tb_TextChanged);
            this.tb.Hide();
            this.tb.BackColor = Color.White;
            this.tb.Text = "";
            this.tb.TextChanged += new EventHandler(this.tb_TextChanged);

            this.tbIP.Hide();
            this.tbIP.BackColor = Color.White;
            
            this.cb.Hide();
            this.cb.BackColor = Color.White;
            this.cb.Items.Clear();

            this.vCB.Hide();
            this.vCB.BackColor = Color.White;
        }

        /// <summary>
        /// The first switch passes pribor.controlField the cell coordinates as each grid needs
        /// them, together with the grid name and connection. The second switch then branches on
        /// pribor._typeControl to fill and show one editor and return its text.
        /// </summary>
        private string SetEditControl(Rectangle cellbounds)
        {
            string value = "";
            switch (nameGrid)
            {
                case "DGVGenParamm":
                    this.pribor.controlField(rowGrid, 0, this.nameGrid, connIntegr);
                    break;
                case "DGVSHParamm":
                    // Only this grid passes the column first and the row second. The other grids
                    // pass the row with 0, except DGVKey.
                    this.pribor.controlField(columnGrid, rowGrid, this.nameGrid, connIntegr);
                    break;
                case "DGVKey":
                    // The key number comes from the row header caption minus one, not from the row
                    // position. Caption "5" gives index 4. A non-numeric caption makes
                    // Convert.ToInt32 throw.
                    this.pribor.controlField(columnGrid, Convert.ToInt32(this.DGVKey.RowsHierarchy.Items[rowGrid].Caption) - 1, this.nameGrid, connIntegr);
                    break;
                case "DGVKomm1":
                    this.pribor.controlField(rowGrid, 0, this.nameGrid, connIntegr);
                    if (pribor._arrModem[0]._typeModem == 2)
                        this.tbIP.Maska = true;
                    break;
                case "DGVKomm2":
                    this.pribor.controlField(rowGrid, 0, this.nameGrid, connIntegr);
                    if (pribor._arrModem[1]._typeModem == 2)
                        this.tbIP.Maska = true;
                    break;
            }

            // Only "ComboBox", "TextBox" and "ControlBox" show an editor. Any other value leaves
            // every editor hidden and returns an empty string.
            switch (pribor._typeControl)
            {
                case "ComboBox":
                    this.cb.Items.Clear();

                    value = "";
                    int count = 0;
                    // One ListItem is added per NV entry, with Text and Value taken from name and
                    // value. count tracks the item's position, so SelectedIndex lands on the last
                    // entry whose value equals its select. If no entry matches, nothing is
                    // selected after the Clear above.
                    foreach (NV myNV in pribor._arrNV)
                    {
                        ListItem comboItem = new ListItem();
                        try
                        {
                            comboItem.Description = myNV.name;
                        }
                        catch
                        {
                            comboItem.Description = "Неизвестный параметр.";
                        }
                        comboItem.Text = myNV.name;
                        comboItem.Value = myNV.value;

                        cb.Items.Add(comboItem);
                        if (myNV.value == myNV.select)
                        {
                            cb.SelectedIndex = count;
                        }
                        count++;
                    }
                    // cb.Text is read after the selection loop, so it reflects the text of the
                    // chosen item.
                    value = cb.Text;
                    this.ShowEditControl(cb, cellbounds);
                    break;
                case "TextBox":
                    switch (this.nameGrid)
                    {
                        case "DGVGenParamm":
                            // On DGVGenParamm only row 14 gets a text editor here. It is capped at
                            // 4 characters and loaded from _IDExternal, which saveTextCells later
                            // filters to hex digits.
                            if (this.rowGrid == 14)
                            {
                                tb.MaxLength = 4;
                                tb.Text = pribor._IDExternal;
                                value = tb.Text;
                                this.ShowEditControl(tb, cellbounds);
                            }
                            break;
                        case "DGVSHParamm":
                            // The zone name is indexed by the clicked row, so row n edits
                            // _arrLineIN[n].
                            tb.Text = pribor._arrLineIN[this.rowGrid]._nameZone;
                            value = tb.Text;
                            this.ShowEditControl(tb, cellbounds);
                            break;
                        case "DGVKomm1":
                            // clickTextBoxKomm first loads tb or tbIP for modem 0 and this row.
                            // The modem type then decides which box is shown: 1 shows tb, 2 shows
                            // tbIP, and any other type shows none and returns "".
                            this.clickTextBoxKomm(0, this.rowGrid);
                            if (pribor._arrModem[0]._typeModem == 1)
                            {
                                value = tb.Text;
                                this.ShowEditControl(tb, cellbounds);
                            }
                            else if (pribor._arrModem[0]._typeModem == 2)
                            {
                                value = tbIP.Text;
                                this.ShowEditControl(tbIP, cellbounds);
                            }
                            break;
                        case "DGVKomm2":
                            this.clickTextBoxKomm(1, this.rowGrid);
                            if (pribor._arrModem[1]._typeModem == 1)
                            {

                                value = tb.Text;
                                this.ShowEditControl(tb, cellbounds);
                            }
                            else if (pribor._arrModem[1]._typeModem == 2)
                            {

                                value = tbIP.Text;
                                this.ShowEditControl(tbIP, cellbounds);
                            }
                            break;
                    }
                    break;

                case "ControlBox":
                    // Uses the same caption-minus-one key index as the DGVKey case above. _tma of
                    // that key picks which subdivision query runs.
                    int keyIndex = Convert.ToInt32(this.DGVKey.RowsHierarchy.Items[rowGrid].Caption) - 1;
                    int tma = pribor._arrKey[keyIndex]._tma;
                    // The tree and indexNodePerson are reset so that a person chosen in an earlier
                    // click does not carry over. personPordazd sets indexNodePerson again only if
                    // it finds this key's person.
                    this.vTV.Nodes.Clear();
                    this.indexNodePerson = "";
                    DataView view = new DataView();
                    // tma 1 or 2 loads the top-level subdivisions (КОД_РОДИТЕЛЯ = 0) of the
                    // enterprise linked to object pribor._nummObj. tma 126 loads the top-level
                    // subdivisions of every enterprise flagged ОХРАННОЕ. Any other tma keeps the
                    // empty DataView, so the tree stays empty.
                    switch (tma)
                    {
                        case 1:
                        case 2:
                            view = Func.getSelectDb(connIntegr, "SELECT ПОДРАЗДЕЛЕНИЕ.КОД_ПОДРАЗДЕЛЕНИЯ as idPodrazd, ПОДРАЗДЕЛЕНИЕ.НАИМЕНОВАНИЕ as namePodrazd FROM (ПРЕДПРИЯТИЕ INNER JOIN ПОДРАЗДЕЛЕНИЕ ON ПРЕДПРИЯТИЕ.КОД_ПРЕДПРИЯТИЯ = ПОДРАЗДЕЛЕНИЕ.КОД_ПРЕДПРИЯТИЯ) INNER JOIN ОБЪЕКТ ON ПОДРАЗДЕЛЕНИЕ.КОД_ПРЕДПРИЯТИЯ=ОБЪЕКТ.КОД_ПРЕДПРИЯТИЯ where ОБЪЕКТ.КОД_ОБЪЕКТА=" + pribor._nummObj + " AND ПОДРАЗДЕЛЕНИЕ.КОД_РОДИТЕЛЯ = 0");
                            break;
                        case 126:
                            view = Func.getSelectDb(connIntegr, "SELECT ПОДРАЗДЕЛЕНИЕ.КОД_ПОДРАЗДЕЛЕНИЯ as idPodrazd, ПОДРАЗДЕЛЕНИЕ.НАИМЕНОВАНИЕ as namePodrazd FROM ПРЕДПРИЯТИЕ INNER JOIN ПОДРАЗДЕЛЕНИЕ ON ПРЕДПРИЯТИЕ.КОД_ПРЕДПРИЯТИЯ = ПОДРАЗДЕЛЕНИЕ.КОД_ПРЕДПРИЯТИЯ where ПОДРАЗДЕЛЕНИЕ.КОД_РОДИТЕЛЯ = 0 and ПРЕДПРИЯТИЕ.ОХРАННОЕ = true");
                            break;
                    }
                    // Each root subdivision gets a styled node whose Value is -1, which marks it
                    // as a subdivision rather than a person. Its child subdivisions are added
                    // before its own staff, while deeper levels add staff first.
                    foreach (DataRowView dr in view)
                    {
                        vTreeNode tn1 = new vTreeNode();
                        tn1.Text = dr["namePodrazd"].ToString();
                        tn1.Value = -1;
                        tn1.UseThemeBackground = false;
                        tn1.UseThemeTextColor = false;
                        tn1.BackgroundBorder = Color.Aquamarine;
                        tn1.ForeColor = Color.DimGray;
                        vTV.Nodes.Add(tn1);
                        recursPordazd(tn1, Convert.ToInt32(dr["idPodrazd"]), pribor._arrKey[keyIndex]._idPerson);
                        personPordazd(tn1, Convert.ToInt32(dr["idPodrazd"]), pribor._arrKey[keyIndex]._idPerson);
                    }
                    // The returned value is the full name of the key's person, or "" when nobody
                    // matched. vCB.Text is set after the control is shown.
                    value = this.indexNodePerson;
                    this.ShowEditControl(vCB, cellbounds);
                    vCB.Text = value;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Builds the subdivision tree depth-first with one query per subdivision. For each child
        /// of id it adds a node, then that child's staff, then recurses into the child's own
        /// children. Recursion stops at subdivisions that have no children.
        /// </summary>
        private void recursPordazd(vTreeNode tnParent, int id, int value)
        {
            DataView view = Func.getSelectDb(connIntegr, "SELECT КОД_ПОДРАЗДЕЛЕНИЯ, НАИМЕНОВАНИЕ FROM ПОДРАЗДЕЛЕНИЕ where КОД_РОДИТЕЛЯ = " + id);

            foreach (DataRowView dr in view)
            {
                vTreeNode tn1 = new vTreeNode();
                tn1.Text = dr["НАИМЕНОВАНИЕ"].ToString();
                tn1.Value = -1;
                tnParent.Nodes.Add(tn1);
                personPordazd(tn1, Convert.ToInt32(dr["КОД_ПОДРАЗДЕЛЕНИЯ"]), value);
                recursPordazd(tn1, Convert.ToInt32(dr["КОД_ПОДРАЗДЕЛЕНИЯ"]), value);
            }
        }

        /// <summary>
        /// Adds one node per person of subdivision id, labelled surname, first name and patronymic.
        /// Its Value is the person code as a string, unlike the -1 used for subdivision nodes.
        /// </summary>
        private void personPordazd(vTreeNode tnParent, int id, int value)
        {
            DataView dataView = Func.getSelectDb(connIntegr, "SELECT КОД_ПЕРСОНАЛА, ФАМИЛИЯ, ИМЯ, ОТЧЕСТВО FROM ПЕРСОНАЛ where КОД_ПОДРАЗДЕЛЕНИЯ = " + id);

            foreach (DataRowView dataRow in dataView)
            {
                vTreeNode tn1 = new vTreeNode();
                tn1.Text = dataRow["ФАМИЛИЯ"].ToString() + " " + dataRow["ИМЯ"].ToString() + " " + dataRow["ОТЧЕСТВО"].ToString();
                tn1.Value = dataRow["КОД_ПЕРСОНАЛА"].ToString();
                tn1.UseThemeBackground = false;
                tnParent.Nodes.Add(tn1);
                // When the person code equals the key's assigned person, the node is selected and
                // its text becomes indexNodePerson. If several nodes match, the last one added
                // wins.
                if (value == Convert.ToInt32(dataRow["КОД_ПЕРСОНАЛА"]))
                {
                    this.indexNodePerson = tn1.Text;
                    tn1.Selected = true;
                }
            }
        }

        /// <summary>
        /// Loads tb or tbIP with the stored value for modem nummKomm and the given row. Both change
        /// handlers are detached during loading so that setting the text raises no handler, and
        /// they are reattached at the end.
        /// </summary>
        private void clickTextBoxKomm(int nummKomm, int row)
        {
            this.tb.TextChanged -= new EventHandler(this.tb_TextChanged);
            this.tbIP.IPDNSChanged -= new Ixtario.Controls.IPDNS.TextChangedEventHandler(this.tb_TextChanged);
            this.tb.Text = "";
            this.tbIP.Text = "";
            // For a type 1 modem, row 1 loads SIM1 and row 2 loads SIM2. The casts to ModemGSM or
            // ModemIP throw InvalidCastException if the element is not of that class.
            if (pribor._arrModem[nummKomm]._typeModem == 1)
            {
                switch (row)
                {
                    case 1:
                        this.tb.Text = ((ModemGSM)pribor._arrModem[nummKomm])._nummOwnSim1;
                        break;
                    case 2:
                        this.tb.Text = ((ModemGSM)pribor._arrModem[nummKomm])._nummOwnSim2;
                        break;
                }
            }
            else if (pribor._arrModem[nummKomm]._typeModem == 2)
            {
                // For a type 2 modem, rows 0, 1, 2, 6 and 8 show the LAN address, mask, gateway,
                // WAN address and destination, converted from byte arrays to text. Any other row
                // leaves both boxes empty.
                switch (row)
                {
                    case 0:
                        this.tbIP.Text = Func.convertIPArrByteToStrint(((ModemIP)pribor._arrModem[nummKomm])._IPAddressLAN);
                        break;
                    case 1:
                        this.tbIP.Text = Func.convertIPArrByteToStrint(((ModemIP)pribor._arrModem[nummKomm])._maskNet);
                        break;
                    case 2:
                        this.tbIP.Text = Func.convertIPArrByteToStrint(((ModemIP)pribor._arrModem[nummKomm])._gateway);
                        break;
                    case 6:
                        this.tbIP.Text = Func.convertIPArrByteToStrint(((ModemIP)pribor._arrModem[nummKomm])._IPAddressWAN);
                        break;
                    case 8:
                        this.tbIP.Text = Func.convertIPArrByteToStrint(((ModemIP)pribor._arrModem[nummKomm])._IPDestination);
                        break;
                }
            }
            this.tbIP.IPDNSChanged += new Ixtario.Controls.IPDNS.TextChangedEventHandler(this.tb_TextChanged);
            this.tb.TextChanged += new EventHandler(this.tb_TextChanged);
        }

        /// <summary>
        /// Places the editor over the cell, shows it, brings it in front of the grid and focuses
        /// it. The font is then set to 16 pt Tahoma on DGVSHParamm and 9 pt Tahoma elsewhere, with
        /// a new Font created on every call.
        /// </summary>
        private void ShowEditControl(Control control, Rectangle cellbounds)
        {
            control.Bounds = cellbounds;
            control.Show();
            control.BringToFront();
            control.Focus();
            if (this.nameGrid == "DGVSHParamm")
                control.Font = new Font(new FontFamily("Tahoma"), (float)16);
            else
                control.Font = new Font(new FontFamily("Tahoma"), (float)9);
        }

        /// <summary>
        /// Copies the edited text into pribor and the clicked cell, using the grid, row and column
        /// recorded by the last clickCells.
        /// </summary>
        private void saveTextCells()
        {
            switch (this.nameGrid)
            {
                case "DGVGenParamm":
                    // Row 13 stores the object number. Empty text becomes 0, and non-numeric text
                    // makes int.Parse throw a FormatException.
                    if (this.rowGrid == 13)
                    {
                        this.pribor._nummObj = int.Parse((tb.Text == "") ? "0" : tb.Text);
                        DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[columnGrid], tb.Text);
                    }
                    if (this.rowGrid == 14)
                    {
                        // Row 14 keeps only hex digits and uppercases them. "1g2f" becomes "12F".
                        // If the text was not all hex, tb is rewritten with the cleaned value and
                        // the caret moves to its end. Lowercase hex such as "ab" passes the check,
                        // so tb keeps "ab" while the model and cell get "AB".
                        Regex reg = new Regex(@"^[a-fA-F0-9]*$");
                        Match m = reg.Match(tb.Text);
                        pribor._IDExternal = Regex.Replace(tb.Text, @"[^a-fA-F0-9]*", "").ToUpper();
                        if (!m.Success)
                        {
                            tb.Text = pribor._IDExternal;
                            tb.SelectionStart = pribor._IDExternal.Length;
                        }
                        DGVGenParamm.CellsArea.SetCellValue(DGVGenParamm.RowsHierarchy.Items[rowGrid], DGVGenParamm.ColumnsHierarchy.Items[columnGrid], pribor._IDExternal);
                    }
                    break;
                case "DGVSHParamm":
                    this.pribor._arrLineIN[this.rowGrid]._nameZone = this.tb.Text;
                    DGVSHParamm.CellsArea.SetCellValue(DGVSHParamm.RowsHierarchy.Items[rowGrid], DGVSHParamm.ColumnsHierarchy.Items[columnGrid], tb.Text);
                    break;
                case "DGVKey":
                    this.pribor._arrKey[this.rowGrid]._def = this.tb.Text;
                    DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[columnGrid], tb.Text);
                    break;
                case "DGVKomm1":
                    // eventTextChangeKomm validates and stores the value first, and the cell is
                    // filled afterwards. When a duplicate phone number has cleared tb, the cell
                    // receives "".
                    this.eventTextChangeKomm(0);
                    if (this.pribor._arrModem[0]._typeModem == 1)
                        DGVKomm1.CellsArea.SetCellValue(DGVKomm1.RowsHierarchy.Items[rowGrid], DGVKomm1.ColumnsHierarchy.Items[columnGrid], tb.Text);
                    else if (this.pribor._arrModem[0]._typeModem == 2)
                        DGVKomm1.CellsArea.SetCellValue(DGVKomm1.RowsHierarchy.Items[rowGrid], DGVKomm1.ColumnsHierarchy.Items[columnGrid], tbIP.Text);
                    break;
                case "DGVKomm2":
                    this.eventTextChangeKomm(1);
                    if (this.pribor._arrModem[1]._typeModem == 1)
                        DGVKomm2.CellsArea.SetCellValue(DGVKomm2.RowsHierarchy.Items[rowGrid], DGVKomm2.ColumnsHierarchy.Items[columnGrid], tb.Text);
                    else if (this.pribor._arrModem[1]._typeModem == 2)
                        DGVKomm2.CellsArea.SetCellValue(DGVKomm2.RowsHierarchy.Items[rowGrid], DGVKomm2.ColumnsHierarchy.Items[columnGrid], tbIP.Text);
                    break;
            }
        }

        /// <summary>
        /// Stores the edited modem field selected by rowGrid into modem indKomm.
        /// </summary>
        private void eventTextChangeKomm(int indKomm)
        {
            DataView view;
            DataView view1;
            switch (pribor._arrModem[indKomm]._typeModem)
            {
                // For a type 1 modem, rows 1 and 2 count channels that have the same phone number
                // but belong to modems of other devices; single quotes are doubled inside the SQL
                // literal. A count above zero sets qqqqqq to the row number, shows a message,
                // clears tb and leaves the model unchanged. Otherwise tb.Text is stored as SIM1 or
                // SIM2.
                case 1:
                    switch (rowGrid)
                    {
                        case 1:
                            view = Func.getSelectDb(this.connIntegr, "select Count(*) from КАНАЛ inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ПРИБОРА <> " + pribor._idPribor + " and КАНАЛ.ТЕЛЕФОН = '" + tb.Text.Replace("'", "''") + "'");
                            if (Convert.ToInt32(view[0][0]) > 0)
                            {
                                qqqqqq = 1;
                                MessageBox.Show("Введенный вами номер уже имеется в системе.", nameProgramms, MessageBoxButtons.OK);
                                tb.Text = "";
                            }
                            else
                                ((ModemGSM)pribor._arrModem[indKomm])._nummOwnSim1 = tb.Text;
                            break;
                        case 2:
                            view1 = Func.getSelectDb(this.connIntegr, "select Count(*) from КАНАЛ inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ПРИБОРА <> " + pribor._idPribor + " and КАНАЛ.ТЕЛЕФОН = '" + tb.Text.Replace("'", "''") + "'");
                            if (Convert.ToInt32(view1[0][0]) > 0)
                            {
                                qqqqqq = 2;
                                MessageBox.Show("Введенный вами номер уже имеется в системе.", nameProgramms, MessageBoxButtons.OK);
                                tb.Text = "";
                            }
                            else
                                ((ModemGSM)pribor._arrModem[indKomm])._nummOwnSim2 = tb.Text;
                            break;
                    }
                    break;
                // For a type 2 modem, the same row-to-field mapping as clickTextBoxKomm applies,
                // with tbIP.Text parsed back into a byte array.
                case 2:
                    switch (rowGrid)
                    {
                        case 0:
                            ((ModemIP)pribor._arrModem[indKomm])._IPAddressLAN = Func.convertIPStrintToArrByte(tbIP.Text);
                            break;
                        case 1:
                            ((ModemIP)pribor._arrModem[indKomm])._maskNet = Func.convertIPStrintToArrByte(tbIP.Text);
                            break;
                        case 2:
                            ((ModemIP)pribor._arrModem[indKomm])._gateway = Func.convertIPStrintToArrByte(tbIP.Text);
                            break;
                        case 6:
                            ((ModemIP)pribor._arrModem[indKomm])._IPAddressWAN = Func.convertIPStrintToArrByte(tbIP.Text);
                            break;
                        case 8:
                            ((ModemIP)pribor._arrModem[indKomm])._IPDestination = Func.convertIPStrintToArrByte(tbIP.Text);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns false only when value is 1 and one of two checks fails. Either zone xZone
        /// belongs to exactly one partition, or a key uses partition xPart and that partition has
        /// at most one zone. Example: value 1 and countPart 1 gives false. Any value other than 1
        /// gives true.
        /// </summary>
        private bool validPartition(int xPart, int xZone, int value)
        {
            bool validNumber = false;
            bool otv = false;
            bool sh = false;
            int countPart = 0;
            int countLine = 0;
            // The same i serves as a partition index in the first test and as a zone index in the
            // second, both bounded by countZone.
            for (int i = 0; i < countZone; i++)
            {
                if (pribor._arrPartition[i]._arrZone[xZone] == 1)
                    countPart++;
                if (pribor._arrPartition[xPart]._arrZone[i] == 1)
                    countLine++;
            }
            if (countPart == 1 && value == 1)
                sh = false;
            else
                sh = true;
            // The zone-count check on the partition applies only when some key has _partition
            // equal to xPart. With no such key, otv stays true.
            int index = pribor._arrKey.FindIndex(key => { if (key._partition == xPart) return true; else return false; }); ;
            if (index != -1)
            {
                if (countLine <= 1 && value == 1)
                    otv = false;
                else
                    otv = true;
            }
            else
                otv = true;
            if (otv && sh != false)
                validNumber = true;
            else
                validNumber = false;
            return validNumber;
        }

        /// <summary>
        /// Returns the index of the first key whose _tma is -1, or -1 when no key has it. An empty
        /// key list returns 0.
        /// </summary>
        private int findLeerKey()
        {
            int found = 0;
            if (pribor._arrKey.Count != 0)
            {
                for (int i = 0; i < 64; i++)
                {
                    found = pribor._arrKey.FindIndex(key => { if (key._tma == -1) return true; else return false; });
                    if (found != -1) break;
                }
            }
            else
                found = 0;
            return found;
        }

        /// <summary>
        /// Returns false if any input line has a matching RR on the same line number. Mode 0 lines
        /// are paired with subType 1 RRs, and mode 2 or 3 lines with subType 2 RRs; lines in other
        /// modes never match. An empty line list returns true.
        /// </summary>
        private bool validDeviceZone()
        {
            bool result = true;
            foreach (LinesIN line in pribor._arrLineIN)
            {
                List<RR> RRpoi = new List<RR>();
                if (line._mode == 0)
                {
                    RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 1 && line._idLine == rr._nummLine) return true; else return false; });
                }
                else if (line._mode == 2 || line._mode == 3)
                {
                    RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 2 && line._idLine == rr._nummLine) return true; else return false; });
                }
                if (RRpoi.Count != 0)
                    result = false;
            }
            return result;
        }

        private bool validOneDeviceZone(int index)
        {
            List<RR> RRpoi = new List<RR>();
            if (pribor._arrLineIN[index]._mode == 0)
            {
                RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 1 && pribor._arrLineIN[index]._idLine == rr._nummLine) return true; else return false; });
            }
            else if (pribor._arrLineIN[index]._mode == 2 || pribor._arrLineIN[index]._mode == 3)
            {
                RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 2 && pribor._arrLineIN[index]._idLine == rr._nummLine) return true; else return false; });
            }
            return true;
        }

        /// <summary>
        /// Uses the same line-to-RR pairing as validDeviceZone. drawSH colours column 3 of each
        /// line's row in DGVSHParamm red on a match and white otherwise, but only when the grid has
        /// more than two columns. drawDevice does the same for DGVDeviceZone rows.
        /// </summary>
        private void validDeviceZoneChangeColor(bool drawSH, bool drawDevice)
        {
            if (drawSH)
            {
                foreach (LinesIN line in pribor._arrLineIN)
                {
                    List<RR> RRpoi = new List<RR>();
                    if (line._mode == 0)
                    {
                        RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 1 && line._idLine == rr._nummLine) return true; else return false; });
                    }
                    else if (line._mode == 2 || line._mode == 3)
                    {
                        RRpoi = pribor._arrRR.FindAll(rr => { if (rr._subType == 2 && line._idLine == rr._nummLine) return true; else return false; });
                    }
                    if (DGVSHParamm.ColumnsHierarchy.Items.Count > 2)
                    {
                        if (RRpoi.Count != 0)
                        {
                            DGVSHParamm.CellsArea.SetCellDrawStyle(DGVSHParamm.RowsHierarchy.Items[line._idLine - 1], DGVSHParamm.ColumnsHierarchy.Items[3], changeColorCell(DGVSHParamm, 1, 1, Color.Red, Color.Black));
                        }
                        else
                        {
                            DGVSHParamm.CellsArea.SetCellDrawStyle(DGVSHParamm.RowsHierarchy.Items[line._idLine - 1], DGVSHParamm.ColumnsHierarchy.Items[3], changeColorCell(DGVSHParamm, 1, 1, Color.White, Color.Black));
                        }
                    }
                }
            }
            if (drawDevice)
            {
                // countDif advances only for RRs whose _typeDevice is not -1, so the n-th such RR
                // colours row n of DGVDeviceZone.
                int countDif = 0;
                foreach (RR rr in pribor._arrRR)
                {
                    if (rr._typeDevice != -1)
                    {
                        List<LinesIN> lnPoi = new List<LinesIN>();

                        if (rr._subType == 1)
                        {
                            lnPoi = pribor._arrLineIN.FindAll(line => { if (line._mode == 0 && line._idLine == rr._nummLine) return true; else return false; });
                        }
                        else if (rr._subType == 2)
                        {
                            lnPoi = pribor._arrLineIN.FindAll(line => { if ((line._mode == 2 || line._mode == 3)) { if (line._idLine == rr._nummLine) return true; } return false; });
                        }
                        if (lnPoi.Count != 0)
                        {
                            DGVDeviceZone.CellsArea.SetCellDrawStyle(DGVDeviceZone.RowsHierarchy.Items[countDif], changeColorCell(DGVDeviceZone, 1, 1, Color.Red, Color.Black));
                        }
                        else
                        {
                            DGVDeviceZone.CellsArea.SetCellDrawStyle(DGVDeviceZone.RowsHierarchy.Items[countDif], changeColorCell(DGVDeviceZone, 1, 1, Color.White, Color.Black));
                        }
                        countDif++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a 23-byte buffer with its first six bytes set, the first being 23, equal to the
        /// array length. The remaining bytes stay zero for the caller to fill.
        /// </summary>
        private byte[] createArrByteForPocketsWrite()
        {
            byte[] head = new byte[23];
            head[0] = 23;
            head[1] = 255;
            head[2] = 44;
            head[3] = 0;
            head[4] = 0;
            head[5] = 0;
            return head;
        }

        /// <summary>
        /// Returns a 7-byte buffer with its first five bytes set, the first being 7, equal to the
        /// array length. The last two bytes stay zero.
        /// </summary>
        private byte[] createArrByteForPocketsRead()
        {
            byte[] head = new byte[7];
            head[0] = 7;
            head[1] = 255;
            head[2] = 61;
            head[3] = 0;
            head[4] = 0;
            return head;
        }
    }
}
