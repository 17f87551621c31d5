/*
 * Shows schedule blocks in panel2. Each block is one day type, or one specific date, and holds an
 * IntEditor for each registered template. Templates must be added with AddShablon before intervals
 * load, because AddInterval drops events without a template and builds each new block from the
 * current template list. Clicking button1 opens the panel3 picker, button3 creates the block, and
 * button2 deletes the focused block while buffering deletion rows. GetIntervals exports intervals
 * plus buffered deletions as a nine-column table, and AddIntervals reads such rows back and clears
 * the buffer. panel1 is shown only when templates exist and both enableBlocs and handControl are
 * true.
 */
namespace Ixtario.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;

    public partial class TableShed : UserControl
    {
        #region Временные переменные

        /// <summary>
        /// Templates, unique by event id because AddShablon skips duplicates. Every block created
        /// later receives one editor per entry.
        /// </summary>
        private List<ShablonIntEditor> listShablon;
        /// <summary>
        /// Deletion rows waiting to be reported. button2_Click fills it, GetIntervals appends it to
        /// its result, and AddIntervals empties it.
        /// </summary>
        private DataTable dtBuffer;
        private Boolean handControl;
        private Boolean enableBlocs;
        /// <summary>
        /// The block that last raised Enter. It is the target of button2_Click.
        /// </summary>
        private BlocIntervals currentBlInt;
        /// <summary>
        /// Copied to every new block and pushed to existing blocks by the LogicSheduler setter.
        /// </summary>
        enumLogicSheduler logicSheduler;

        #endregion

        public TableShed()
        {
            InitializeComponent();

            listShablon = new List<ShablonIntEditor>();

            // handControl starts false, so panel1 stays hidden even after templates are added
            // until HandControl is set true.
            enableBlocs = true;
            if (listShablon.Count > 0)
                panel1.Visible = enableBlocs && handControl;
            else
                panel1.Visible = false;

            // Column layout shared with GetIntervals: 0 day type, 1 day, 2 month, 3 year, 4 event
            // id, 5 begin time, 6 end time, 7 control flag, 8 edit mode.
            dtBuffer = new DataTable();
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));  //0
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));   //1
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));   //2
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));   //3
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int64"));   //4
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));   //5
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));   //6
            dtBuffer.Columns.Add("", System.Type.GetType("System.Boolean"));   //7
            dtBuffer.Columns.Add("", System.Type.GetType("System.Int32"));  //8
        }

        /// <summary>
        /// Blocks already in panel2 do not get an editor for the new template; only blocks created
        /// afterwards do.
        /// </summary>
        public void AddShablon(long idEv, String txtEv, int mCI, Boolean ctrlEv)
        {
            foreach (ShablonIntEditor s in listShablon)
            {
                if (s.IDEvent == idEv)
                    return;
            }

            listShablon.Add(new ShablonIntEditor(idEv, txtEv, mCI, ctrlEv));

            if (listShablon.Count > 0)
                panel1.Visible = enableBlocs && handControl;
            else
                panel1.Visible = false;
        }

        /// <summary>
        /// Only the template list is emptied. Existing blocks keep their editors, and panel1 is
        /// hidden.
        /// </summary>
        public void ClearShablon()
        {
            listShablon.Clear();

            if (listShablon.Count > 0)
                panel1.Visible = enableBlocs && handControl;
            else
                panel1.Visible = false;
        }

        public int CountShablon
        {
            get
            {
                return listShablon.Count;
            }
        }

        /// <summary>
        /// Returns the live list, so edits made through it skip the duplicate check and the panel1
        /// update.
        /// </summary>
        public List<ShablonIntEditor> ListShablon
        {
            get
            {
                return listShablon;
            }
        }

        /// <summary>
        /// Opens the picker just above panel1 with a 5 px gap: for heights 150, 40 and 56, Top is
        /// 49. Then it rebuilds the type list and locks panel1 and panel2 until OK or Cancel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            panel3.Top = this.Height - panel1.Height - panel3.Height - 5;

            cmbTypeDay.Items.Clear();
            cmbTypeDay.Items.AddRange(new object[] {"Рабочие дни", "Выходные дни", "Праздничные дни",
                                                        "Понедельник", "Вторник", "Среда", "Четверг", 
                                                        "Пятница", "Суббота", "Воскресенье", "На дату" });
            // Removes each day type already used by a block, so each non-date type can have only
            // one block. The date entry always stays, because button3 checks for duplicate dates
            // itself.
            foreach (Control c in panel2.Controls)
            {
                BlocIntervals bl = c as BlocIntervals;
                if (bl != null)
                {
                    if (bl.TypeDay != (int)enumTypeDay.Date)
                    {
                        if (bl.TypeDay == (int)enumTypeDay.WorkDay)
                            cmbTypeDay.Items.Remove("Рабочие дни");
                        else if (bl.TypeDay == (int)enumTypeDay.Weekend)
                            cmbTypeDay.Items.Remove("Выходные дни");
                        else if (bl.TypeDay == (int)enumTypeDay.Holiday)
                            cmbTypeDay.Items.Remove("Праздничные дни");
                        else if (bl.TypeDay == (int)enumTypeDay.Monday)
                            cmbTypeDay.Items.Remove("Понедельник");
                        else if (bl.TypeDay == (int)enumTypeDay.Tuesday)
                            cmbTypeDay.Items.Remove("Вторник");
                        else if (bl.TypeDay == (int)enumTypeDay.Wednesday)
                            cmbTypeDay.Items.Remove("Среда");
                        else if (bl.TypeDay == (int)enumTypeDay.Thursday)
                            cmbTypeDay.Items.Remove("Четверг");
                        else if (bl.TypeDay == (int)enumTypeDay.Friday)
                            cmbTypeDay.Items.Remove("Пятница");
                        else if (bl.TypeDay == (int)enumTypeDay.Saturday)
                            cmbTypeDay.Items.Remove("Суббота");
                        else if (bl.TypeDay == (int)enumTypeDay.Sunday)
                            cmbTypeDay.Items.Remove("Воскресенье");
                    }
                }
            }

            // The date combos are reset before the type is chosen. The type selection fires
            // cmbTypeDay_SelectedIndexChanged, which decides whether they are shown.
            cmbDay.SelectedIndex = 0;
            cmbMonth.SelectedIndex = 0;
            cmbYear.SelectedIndex = 0;

            cmbTypeDay.SelectedIndex = 0;

            panel3.Visible = true;
            panel2.Enabled = false;
            panel1.Enabled = false;
        }

        /// <summary>
        /// Only intervals not in New mode produce rows, each marked Delete. Intervals that only
        /// existed on screen are dropped without a trace.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (currentBlInt != null)
            {
                if (MessageBox.Show("Удалить блок расписаний " + currentBlInt.ToString() + "?", "",
                              MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    for (int j = 0; j < currentBlInt.CountIE; j++)
                    {
                        IntEditor cIE = currentBlInt.GetIntEditorbyIndex(j);
                        // Called before the list is read, so the deletion rows describe the same
                        // intervals that GetIntervals would have exported.
                        cIE.UnionIntersectingIntervals();

                        for (int i = 0; i < cIE.ListIntervals.Count; i++)
                            if (cIE.ListIntervals[i].EditMode != enumEdit.New)
                            {
                                DataRow dr = dtBuffer.NewRow();

                                dr[0] = Convert.ToInt32(currentBlInt.TypeDay);
                                dr[1] = Convert.ToInt32(currentBlInt.Day);
                                dr[2] = Convert.ToInt32(currentBlInt.Month);
                                dr[3] = Convert.ToInt32(currentBlInt.Year);
                                dr[4] = Convert.ToInt64(cIE.IDEvent);
                                dr[5] = Convert.ToInt32(cIE.ListIntervals[i].BeginTime);
                                dr[6] = Convert.ToInt32(cIE.ListIntervals[i].EndTime);
                                dr[7] = Convert.ToBoolean(cIE.ControlEvent);
                                dr[8] = Convert.ToInt32(enumEdit.Delete);

                                dtBuffer.Rows.Add(dr);
                            }
                    }

                    // The block is removed and disposed, and the selection is cleared, which
                    // leaves button2 disabled until another block raises Enter.
                    panel2.Controls.Remove(currentBlInt);
                    currentBlInt.Dispose();
                    currentBlInt = null;

                    if (currentBlInt != null)
                        button2.Enabled = true;
                    else
                        button2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// For a date it refuses a block whose day, month and year indexes match an existing dated
        /// block. In that case panel3 stays open and the panels stay locked.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (TypeDayByText(cmbTypeDay.SelectedItem.ToString()) == enumTypeDay.Date)
            {
                foreach (Control c in panel2.Controls)
                {
                    BlocIntervals bl = c as BlocIntervals;
                    if (bl != null)
                    {
                        if (bl.TypeDay == (int)enumTypeDay.Date && bl.Day == cmbDay.SelectedIndex &&
                            bl.Month == cmbMonth.SelectedIndex && bl.Year == cmbYear.SelectedIndex)
                        {
                            MessageBox.Show("Расписание " + bl.ToString() + " уже есть");
                            return;
                        }
                    }
                }
            }

            panel3.Visible = false;

            // Day, month and year are combo indexes, with the first entry as 0. Picking "2005 год"
            // stores year 5. Non-date blocks receive the indexes reset in button1_Click.
            BlocIntervals blocInt = new BlocIntervals(TypeDayByText(cmbTypeDay.SelectedItem.ToString()), cmbDay.SelectedIndex,
                                              cmbMonth.SelectedIndex, cmbYear.SelectedIndex);
            blocInt.EditMode = false;
            blocInt.LogicSheduler = logicSheduler;
            // Subscribing to Enter lets button2 target this block once it takes focus.
            blocInt.Enter += new EventHandler(blocIntervals_Enter);

            for (int i = 0; i < listShablon.Count; i++)
            {
                blocInt.AddIntEditor(listShablon[i].IDEvent, listShablon[i].TextEvent,
                                     listShablon[i].MaxCountIntervals, listShablon[i].ControlVisible);
            }

            panel2.Controls.Add(blocInt);
            blocInt.TabStop = true;
            blocInt.Dock = DockStyle.Top;

            panel2.Enabled = true;
            panel1.Enabled = true;
        }

        /// <summary>
        /// Cancels the picker without creating a block and unlocks both panels.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            panel3.Visible = false;
            panel2.Enabled = true;
            panel1.Enabled = true;
        }

        // Свойство - разрешает редактирование расписания
        public Boolean HandControl
        {
            get
            {
                return handControl;
            }
            // Recomputes panel1 visibility with the same rule used after template changes.
            set
            {
                handControl = value;
                if (listShablon.Count > 0)
                    panel1.Visible = enableBlocs && handControl;
                else
                    panel1.Visible = false;
            }
        }

        // Свойство - позволяет/запрещает редактирование расписаний
        public Boolean EnableBlocs
        {
            get
            {
                return enableBlocs;
            }
            // Enables or disables every child of panel2, then recomputes panel1 visibility.
            set
            {
                enableBlocs = value;
                for (int i = 0; i < panel2.Controls.Count; i++)
                {
                    panel2.Controls[i].Enabled = enableBlocs;
                }

                if (listShablon.Count > 0)
                    panel1.Visible = enableBlocs && handControl;
                else
                    panel1.Visible = false;
            }
        }

        // Очистка представления
        public void ClearBlocs()
        {
            // Removes all blocks from the panel. dtBuffer and currentBlInt are left as they are.
            panel2.Controls.Clear();
        }

        /// <summary>
        /// Any text other than the ten fixed names, including the last picker entry, maps to Date.
        /// </summary>
        private enumTypeDay TypeDayByText(String txtDay)
        {
            if (txtDay == "Рабочие дни")
                return enumTypeDay.WorkDay;
            else if (txtDay == "Выходные дни")
                return enumTypeDay.Weekend;
            else if (txtDay == "Праздничные дни")
                return enumTypeDay.Holiday;
            else if (txtDay == "Понедельник")
                return enumTypeDay.Monday;
            else if (txtDay == "Вторник")
                return enumTypeDay.Tuesday;
            else if (txtDay == "Среда")
                return enumTypeDay.Wednesday;
            else if (txtDay == "Четверг")
                return enumTypeDay.Thursday;
            else if (txtDay == "Пятница")
                return enumTypeDay.Friday;
            else if (txtDay == "Суббота")
                return enumTypeDay.Saturday;
            else if (txtDay == "Воскресенье")
                return enumTypeDay.Sunday;
            else
                return enumTypeDay.Date;
        }

        /// <summary>
        /// Remembers the focused block as the deletion target and enables button2.
        /// </summary>
        private void blocIntervals_Enter(object sender, EventArgs e)
        {
            BlocIntervals bl = sender as BlocIntervals;

            if (bl != null)
            {
                currentBlInt = bl;

                if (currentBlInt != null)
                    button2.Enabled = true;
                else
                    button2.Enabled = false;
            }
        }

        /// <summary>
        /// The day, month and year combos are visible only while the picker's selection maps to
        /// Date.
        /// </summary>
        private void cmbTypeDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TypeDayByText(cmbTypeDay.SelectedItem.ToString()) == enumTypeDay.Date)
            {
                cmbDay.Visible = true;
                cmbMonth.Visible = true;
                cmbYear.Visible = true;
            }
            else
            {
                cmbDay.Visible = false;
                cmbMonth.Visible = false;
                cmbYear.Visible = false;
            }
        }

        public enumLogicSheduler LogicSheduler
        {
            get
            {
                return logicSheduler;
            }
            // Stores the value for future blocks and pushes it into each block already in panel2.
            set
            {
                logicSheduler = value;

                foreach (Control c in panel2.Controls)
                {
                    BlocIntervals bl = c as BlocIntervals;
                    if (bl != null)
                    {
                        bl.LogicSheduler = logicSheduler;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the times as an Old interval, meaning already stored. GetIntervals(false) then
        /// skips it, and deleting its block buffers a Delete row for it.
        /// </summary>
        public void AddInterval(enumTypeDay td, int d, int m, int y, long idEv, int bTime, int eTime, Boolean ctrl)
        {
            AddInterval(td, d, m, y, idEv, new TimeInterval(bTime, eTime, enumEdit.Old), ctrl);
        }
        /// <summary>
        /// Добавить интервал в TableShed
        /// </summary>
        /// <param name="td">День недели, дата, рабочий день и т.д.</param>
        /// <param name="d">День числа. Если -1, то все</param>
        /// <param name="m">Месяц числа. Если -1, то все</param>
        /// <param name="y">Год числа. Если -1, то все</param>
        public void AddInterval(enumTypeDay td, int d, int m, int y, long idEv, TimeInterval intrvl, Boolean ctrl)
        {
            // Rows for an event id with no registered template are silently ignored.
            Boolean findShablon = false;

            foreach (ShablonIntEditor s in listShablon)
            {
                if (s.IDEvent == idEv)
                {
                    findShablon = true;
                    break;
                }
            }

            if (!findShablon)
                return;

            BlocIntervals resBlInt = null;

            foreach (Control c in panel2.Controls)
            {
                BlocIntervals bl = c as BlocIntervals;
                if (bl != null)
                {
                    // A non-date type matches on type alone, so all its rows share one block. A
                    // date must also match day, month and year.
                    if (td != enumTypeDay.Date)
                    {
                        if (bl.TypeDay == (int)td)
                        {
                            resBlInt = bl;
                            break;
                        }
                    }
                    else
                    {
                        if (bl.TypeDay == (int)td && bl.Day == d && bl.Month == m &&
                            bl.Year == y)
                        {
                            resBlInt = bl;
                            break;
                        }
                    }
                }
            }

            // findShablon already guarantees at least one template here. A missing block is built
            // like one from button3_Click and filled with editors for all templates.
            if ((resBlInt == null) && listShablon.Count > 0)
            {
                resBlInt = new BlocIntervals(td, d, m, y);
                resBlInt.EditMode = false;
                resBlInt.LogicSheduler = logicSheduler;
                resBlInt.Enter += new EventHandler(blocIntervals_Enter);

                for (int i = 0; i < listShablon.Count; i++)
                {
                    resBlInt.AddIntEditor(listShablon[i].IDEvent, listShablon[i].TextEvent,
                                         listShablon[i].MaxCountIntervals,
                                         listShablon[i].ControlVisible);     
                }

                panel2.Controls.Add(resBlInt);
                resBlInt.TabStop = true;
                resBlInt.Dock = DockStyle.Top;
            }

            if (resBlInt != null)
            {
                // The interval goes to the editor with the matching id. The ctrl flag is set on
                // the whole editor, so the last row loaded for an event in a block decides it.
                for (int j = 0; j < resBlInt.CountIE; j++)
                {
                    if (resBlInt.GetIntEditorbyIndex(j).IDEvent == idEv)
                    {
                        IntEditor tmpIE = resBlInt.GetIntEditorbyIndex(j);

                        tmpIE.AddInterval(intrvl);

                        tmpIE.ControlEvent = ctrl;


                    }
                }
            }
        }

        /// <summary>
        /// At least eight columns are required, since columns 0 to 7 are read and column 8 is
        /// ignored. Any row that throws is skipped without notice.
        /// </summary>
        public void AddIntervals(DataTable dt)
        {
            if (dt.Columns.Count < 8)
                return;

            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    // Column 0 is unboxed straight to enumTypeDay rather than converted, so a
                    // value of another boxed type throws and the row is skipped.
                    AddInterval(
                            (enumTypeDay)(dr[0]),
                            Convert.ToInt32(dr[1]),
                            Convert.ToInt32(dr[2]),
                            Convert.ToInt32(dr[3]),
                            Convert.ToInt64(dr[4]),
                            Convert.ToInt32(dr[5]),
                            Convert.ToInt32(dr[6]),
                            Convert.ToBoolean(dr[7])
                        );
                }
                catch
                {
                }
            }

            // Pending deletions are discarded once a table has been loaded.
            dtBuffer.Rows.Clear();
        }

        /// <summary>
        /// With All true, every interval is exported. With All false, only intervals whose edit
        /// mode is not Old are exported. For a Monday block whose editor 7 holds an Old 60–120 and
        /// a New 200–300, false yields one row with 7, 200, 300.
        /// </summary>
        public DataTable GetIntervals(Boolean All)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("", System.Type.GetType("System.Int32"));  //0
            dt.Columns.Add("", System.Type.GetType("System.Int32"));   //1
            dt.Columns.Add("", System.Type.GetType("System.Int32"));   //2
            dt.Columns.Add("", System.Type.GetType("System.Int32"));   //3
            dt.Columns.Add("", System.Type.GetType("System.Int64"));   //4
            dt.Columns.Add("", System.Type.GetType("System.Int32"));   //5
            dt.Columns.Add("", System.Type.GetType("System.Int32"));   //6
            dt.Columns.Add("", System.Type.GetType("System.Boolean"));   //7
            dt.Columns.Add("", System.Type.GetType("System.Int32"));  //8

            foreach (Control c in panel2.Controls)
            {
                BlocIntervals bl = c as BlocIntervals;
                if (bl != null)
                {
                    for (int i = 0; i < bl.CountIE; i++)
                    {
                        IntEditor cIE = bl.GetIntEditorbyIndex(i);
                        cIE.UnionIntersectingIntervals();

                        for (int j = 0; j < cIE.ListIntervals.Count; j++)
                        {
                            Boolean convert = false;
                            if (All)
                            {
                                convert = true;
                            }
                            else
                            {
                                if (cIE.ListIntervals[j].EditMode != enumEdit.Old)
                                {
                                    convert = true;
                                }
                            }

                            if (convert)
                            {
                                DataRow dr = dt.NewRow();

                                dr[0] = Convert.ToInt32(bl.TypeDay);
                                dr[1] = Convert.ToInt32(bl.Day);
                                dr[2] = Convert.ToInt32(bl.Month);
                                dr[3] = Convert.ToInt32(bl.Year);
                                dr[4] = Convert.ToInt64(cIE.IDEvent);
                                dr[5] = Convert.ToInt32(cIE.ListIntervals[j].BeginTime);
                                dr[6] = Convert.ToInt32(cIE.ListIntervals[j].EndTime);
                                dr[7] = Convert.ToBoolean(cIE.ControlEvent);
                                // Unlike the other columns, column 8 carries each interval's own
                                // edit mode, so callers can tell new or changed rows apart.
                                dr[8] = Convert.ToInt32(cIE.ListIntervals[j].EditMode);

                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
            }

            // Buffered Delete rows are appended but not cleared. Each call returns them again
            // until AddIntervals empties the buffer.
            foreach (DataRow dr in dtBuffer.Rows)
            {
                try
                {
                    DataRow drnew = dt.NewRow();

                    drnew[0] = dr[0];
                    drnew[1] = dr[1];
                    drnew[2] = dr[2];
                    drnew[3] = dr[3];
                    drnew[4] = dr[4];
                    drnew[5] = dr[5];
                    drnew[6] = dr[6];
                    drnew[7] = dr[7];
                    drnew[8] = dr[8];

                    dt.Rows.Add(drnew);
                } catch { }
            }

            return dt;
        }
    }
}
