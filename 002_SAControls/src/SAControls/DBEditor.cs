/*
 * Edits records of a class that is described by metadata. Class, member and query text come from
 * the Access database (LDB), while rows are read from and written to the SQL Server database
 * (SDB). SetControl must be called after Mode is set; it loads the rows into the grid (dgv) and
 * the selected row's properties into the list (LVP), and the splitter shows one or both according
 * to Regime. Selecting a cell or list item sets RIndex and PIndex and places a hidden editor
 * control over it; each accepted value goes through PutValue into the cached row, the views and a
 * pending command on that row's Context, which ButtonSave_Click later executes. Reference
 * properties open a nested DBEditor whose events are relayed to this control's own events, and
 * IgnoreEvent is raised around programmatic changes so the change handlers do not treat them as
 * user input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VIBlend.WinForms.DataGridView;
using VIBlend.Utilities;

using Ixtario.DataBase;
using Ixtario.MetaData;
using static Ixtario.MetaData.Metadata;

namespace Ixtario.Controls
{
    public partial class DBEditor : UserControl
    {
        /// <summary>
        /// Raised so the host can remove this editor: by the close button, after saving when Mode
        /// is not Edit, and after deleting in the Single regime.
        /// </summary>
        public delegate void ControlClosedHandler();
        public delegate void InstanceChangedHandler();
        /// <summary>
        /// bt_Click and hl_LinkClicked store the host's answer as the new property value;
        /// MenuItem_Click ignores it.
        /// </summary>
        public delegate object InstanceMenuHandler(Context context);
        public delegate void InstanceSavedHandler(Context context, CallMode mode);
        /// <summary>
        /// When a handler returns a non-null Context, that record becomes the property value; a
        /// null answer makes LVP_DoubleClick open a nested editor instead.
        /// </summary>
        public delegate Context ReferenceEditHandler(Context context, CallMode mode);

        /// <summary>
        /// Nested editors are wired to InstanceSaved and the other private relays, so events raised
        /// at any depth reach the outermost host.
        /// </summary>
        public event InstanceSavedHandler InstanceSavedEvent;
        public event InstanceChangedHandler InstanceChangedEvent;
        public event InstanceMenuHandler InstanceMenuEvent;
        public event ControlClosedHandler ControlClosedEvent;
        public event ReferenceEditHandler ReferenceEditEvent;

        /// <summary>
        /// SetAppearance maps each regime to the splitter panels: MasterDetail shows grid and list,
        /// Multiple only the grid, Single only the property list.
        /// </summary>
        private enum ShowRegime
        {
            MasterDetail = 0,
            Multiple = 1,
            Single = 2
        }

        /// <summary>
        /// SDB serves instance rows, entity captions and the save and delete procedures; LDB serves
        /// the metadata tables mClass, mMember, mContent and mExpression.
        /// </summary>
        SqlServerDatabase SDB = null;
        AccessDatabase LDB = null;

        private ShowRegime Regime = ShowRegime.MasterDetail;
        /// <summary>
        /// Public so a caller, such as ShowNestedControl, can set it before SetControl, which reads
        /// it.
        /// </summary>
        public CallMode Mode = CallMode.Edit;
        /// <summary>
        /// The numeric order matters: SetControl calls SetParent only for values above EditType,
        /// and CreateMenu and SetMenu build and enable the editing commands only for 0.
        /// </summary>
        public enum CallMode
        {
            Edit = 0, //вызов из mdi-контейнера по меню редактирования Объект-класса
            EditReference = 1, //вызов из pick-list по кнопке ссылочного типа
            EditType = 2, //вызов из pick-list при выборе подтипа
            Create = 3, //вызов из mdi-контейнера по меню создания Объект-класса
            CreateReference = 4, //вызов из pick-list при создании ссылочного типа
            CreateOuter = 5 //вызов из pick-list по кнопке создания дочернего типа
        }
        /// <summary>
        /// Hierarchy built from RootContext.AbsClsID; FindClass maps a class id to its metadata.
        /// </summary>
        ClassHyerarchy ClassBranch = null;
        /// <summary>
        /// RootClass is the class the editor was opened for and fixes the grid column layout;
        /// CurrentClass is the actual class of the selected row and may have more members than
        /// RootClass.
        /// </summary>
        ClassData RootClass = null;
        ClassData CurrentClass = null;
        /// <summary>
        /// Metadata of the property at PIndex, read by the editors, LoadCombobox,
        /// AppendCommandParametr and PutValue.
        /// </summary>
        ContentData CContent = null;
        DataTable CTable = null;
        public Context RootContext;
        /// <summary>
        /// InstanceContext and CurrentRow run parallel to the grid rows; entries are filled lazily
        /// on first selection, and SetAfterDeleting removes one index from both together with the
        /// table row and grid row.
        /// </summary>
        public Context[] InstanceContext;
        /// <summary>
        /// Each cached row holds the raw value of member i at index i and its display text at i
        /// plus the CurrentClass member count.
        /// </summary>
        DataRow[] CurrentRow;
        /// <summary>
        /// Selected row index, or -1 when nothing is selected.
        /// </summary>
        int RIndex = -1;
        /// <summary>
        /// Index into CurrentClass.MemContents; the matching grid column is PIndex plus the
        /// RootClass member count, because the first RootClass-count columns hold raw values.
        /// </summary>
        int PIndex = -1;
        /// <summary>
        /// Raised while code changes controls itself, so the change handlers return early.
        /// </summary>
        bool IgnoreEvent = false;
        /// <summary>
        /// Set by any accepted edit and cleared by save or delete; while set, SetMenu disables Add,
        /// Delete and the method buttons, and closing asks whether to save.
        /// </summary>
        bool IsChanged = false;
        /// <summary>
        /// Latest child editor; InstanceSaved reads its Mode to decide how to treat a saved record.
        /// </summary>
        DBEditor NestedEditor;
        /// <summary>
        /// Cell styles made in PropertyTable_Load: ncs keeps the theme fill, scs is light green for
        /// saved cells, fcs light pink, ecs light yellow for edited cells.
        /// </summary>
        GridCellStyle ncs;
        GridCellStyle fcs;
        GridCellStyle scs;
        GridCellStyle ecs;
        /// <summary>
        /// Fraction of the list width that ResizeTimer_Tick gives the first list column.
        /// </summary>
        float FirstColumnWidth;

        public DBEditor()
        {
            InitializeComponent();
        }

        private void PropertyTable_Load(object sender, EventArgs e)
        {
            // Raised across the method so that adding columns does not reach
            // LVP_ColumnWidthChanged.
            IgnoreEvent = true;
            LVP.Columns.Clear();
            // Two visible columns and two zero-width ones; LoadPropertyTable puts each member's
            // index in the third and its name in the fourth, and the selection handlers read the
            // index back.
            LVP.Columns.Add("Свойство", (int)(LVP.Width * 0.7), HorizontalAlignment.Left);
            LVP.Columns.Add("Значение", (int)(LVP.Width * 0.3), HorizontalAlignment.Left);
            LVP.Columns.Add("Индекс", 0, HorizontalAlignment.Left);
            LVP.Columns.Add("Наименование", 0, HorizontalAlignment.Left);
            // Once the timer fires, this overrides the 70 percent width above and gives the first
            // column half the list.
            FirstColumnWidth = 0.5F;

            HideEditingControls();
            // Turning the timer off and on restarts its 200 ms interval, so the column layout runs
            // once after a burst of layout events settles.
            ResizeTimer.Enabled = false;
            ResizeTimer.Enabled = true;

            ncs = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;
            scs = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;
            scs.FillStyle = new FillStyleSolid(Color.LightGreen);
            fcs = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;
            fcs.FillStyle = new FillStyleSolid(Color.LightPink);
            ecs = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;
            ecs.FillStyle = new FillStyleSolid(Color.LightYellow);
            IgnoreEvent = false;
        }

        //установка элемента интерфейса 
        public void SetControl(SqlServerDatabase sdb, AccessDatabase ldb, Context e)
        {
            // Order is fixed: the table must be loaded and a row selected before SetParent and
            // AppendCommandParametr, which write into the row and context at RIndex.
            SDB = sdb;
            LDB = ldb;
            RootContext = new Context(e, e.Mode);
            ClassBranch = new ClassHyerarchy(RootContext.AbsClsID, 0, LDB);
            RootClass = ClassBranch.FindClass(e.AbsClsID);
            Caption.Text = RootClass.ClassCaption;
            // MasterDetail is used only when opened in Edit mode without a record id, listing all
            // records of the class or of a parent; a given record or any other mode uses Single.
            if (Mode == CallMode.Edit && RootContext.InsID == 0)
            {
                Regime = ShowRegime.MasterDetail;
            }  else
            {
                Regime = ShowRegime.Single;
            }
            LoadInstanceTable();
            SetAppearance();
            if (Mode > CallMode.EditType) SetParent();
            // For a new record the pending command is created now with only the key and parent
            // values, so it exists before any property is edited.
            if (RootContext.Mode == Context.EditMode.Insert) AppendCommandParametr("", true);
            CreateMenu();
            SetMenu();
        }

        //вызов пустого объекта после успешного сохранения 
        private void ResetControl(Context e)
        {
            // Reuses this control for a new record of the class chosen from the Add menu; unlike
            // SetControl it does not create the pending command up front.
            ClearControl();
            Mode = CallMode.Create;
            CurrentClass = ClassBranch.FindClass(e.InsClsID);
            RootContext = new Context(e, e.Mode);
            Caption.Text = RootClass.ClassCaption;
            Regime = ShowRegime.Single;
            LoadInstanceTable();
            SetAppearance();
            SetParent();
            CreateMenu();
            SetMenu();
        }

        //метод для загрузки таблицы записей Объект-класса 
        private void LoadInstanceTable()
        {
            // The grid stays hidden until binding and column layout are done.
            dgv.Visible = false;
            ClearControl();
            string sql = "";
            switch (Mode)
            {
                case CallMode.Edit: //объект-класс для просмотра и редактирования свойств
                    string add = "";
                    // With a record id in the Single regime the view is filtered by the first
                    // member's field; otherwise, with a parent record, by the link member, giving
                    // the parent's children; with neither, every row is read. Example: link member
                    // Owner and parent id 7 give "Select * from qItem where Owner = 7" for a class
                    // named Item.
                    if (RootContext.InsID > 0 && Regime == ShowRegime.Single)
                    {
                        add = RootClass.MemContents[0].MyMember.MyField.FieldName + " = " + RootContext.InsID;
                    } else
                    {
                        if (RootContext.Parent != null)
                        {
                            if (RootContext.Parent.InsID > 0) add = RootContext.MbrName + " = " + RootContext.Parent.InsID;
                        }
                    }
                    if (add.Length > 0) add = " where " + add;
                    sql = "Select * from q" + RootClass.ClassName.Trim() + add;
                    break;
                case CallMode.EditReference: //ссылочный объект-класс для просмотра и редактирования свойств
                    CurrentClass = ClassBranch.FindClass(RootContext.InsClsID);
                    sql = "Select * from q" + CurrentClass.ClassName.Trim() + " where " + CurrentClass.MemContents[0].MyMember.MyField.FieldName + " = " + RootContext.InsID;
                    break;
                case CallMode.EditType: //выбор типа Объект-класса
                case CallMode.Create: //создание новой записи Объект-класса
                case CallMode.CreateReference: //создание ссылочного Объект-класса
                case CallMode.CreateOuter: //создание Объект-класса из pick-list
                    bool fstart = false;
                    // Walks the hierarchy in order: a requested class with ClassType above 1 is
                    // used as is; otherwise the first class after it with ClassType above 1 is
                    // taken.
                    foreach (ClassData o in ClassBranch.Classes)
                    {
                        if (o.IDClass == RootContext.InsClsID)
                        {
                            if (o.ClassType > 1)
                            {
                                CurrentClass = o;
                                break;
                            }
                            else
                            {
                                fstart = true;
                            }
                        }
                        if (o.ClassType > 1 && fstart)
                        {
                            CurrentClass = o;
                            break;
                        }
                    }
                    // The class-level form query is stored under member 0; its key placeholder
                    // receives the context's id, 0 for a new record.
                    sql = GetExpression(CurrentClass.IDClass, 0, ExpressionType.FormConstraint);
                    sql = sql.Replace("@" + CurrentClass.ReqFields.PkeyField, RootContext.InsID.ToString());
                    break;
            }
            CTable = SDB.SelectTableQuery(sql);
            dgv.Clear();
            dgv.DataSource = CTable;
            dgv.ColumnsHierarchy.Fixed = true;
            dgv.RowsHierarchy.Visible = false;
            if (Regime == ShowRegime.MasterDetail) SetObjectTable();
            dgv.Visible = true;
            // Both arrays are sized to the grid rows and start empty; SetInstanceContext and
            // SelectInstance fill an entry when its row is first selected.
            CurrentRow = new DataRow[dgv.RowsHierarchy.Items.Count];
            InstanceContext = new Context[dgv.RowsHierarchy.Items.Count];
            // With no rows RIndex stays -1 from ClearControl and nothing is selected.
            if (CTable.Rows.Count == 0) return;
            RIndex = GetRowIndexByIDObject(RootContext.InsID);
            // Falls back to the first row when the requested id is not listed; PIndex 1 selects
            // the member after the key.
            if (RIndex == -1) RIndex = 0;
            PIndex = 1;
            SelectInstance();
        }

        //метод для загрузки таблицы свойств записи Объект-класса
        private void LoadPropertyTable()
        {
            LVP.Items.Clear();
            // Items are keyed by member name and show the description; subitem 1 holds the value,
            // 2 the member index, 3 the name.
            for (int i = 0; i < CurrentClass.MemContents.Count; i++)
            {
                ContentData ldata = CurrentClass.MemContents[i];
                if (ldata.Interface != 0 && ldata.MyMember.IsHidden != 1)
                {
                    ListViewItem item = LVP.Items.Add(ldata.MyMember.MemberName.Trim(),
                                            ldata.MyMember.MemberDescription.Trim(), -1);
                    // Hex notation shows the raw value, so 255 appears as FF; a value that does
                    // not parse, such as an empty field, shows blank.
                    if (ldata.Notation == 2)
                    {
                        try
                        {
                            int intvalue = int.Parse(CurrentRow[RIndex][i].ToString());
                            item.SubItems.Add(intvalue.ToString("X"));
                        }
                        catch
                        {
                            item.SubItems.Add("");
                        }
                    }
                    else
                    {
                        // Other members show the display text stored after the raw columns.
                        item.SubItems.Add(CurrentRow[RIndex][CurrentClass.MemContents.Count + i].ToString().Trim());
                    }
                    item.SubItems.Add(i.ToString());
                    item.SubItems.Add(ldata.MyMember.MemberName.Trim());
                    // Only members with Interface 1 reach the gray branch here, since Interface 0
                    // and hidden members were skipped above.
                    if (ldata.Interface < 2 || ldata.MyMember.IsHidden == 1)
                    {
                        LVP.Items[ldata.MyMember.MemberName].ForeColor = Color.Gray;
                    }
                    else
                    {
                        if (ldata.MyMember.MemberType == (byte)MemberDataType.Category) LVP.Items[ldata.MyMember.MemberName].ForeColor = Color.DarkBlue;
                    }
                    item.ToolTipText = ldata.MyMember.MemberDescription;
                }
            }
        }

        private int GetRowIndexByIDObject(int idobject)
        {
            // Compares the first grid column, the record id; an empty id matches only when 0 is
            // sought, so 0 finds an unsaved row. Returns -1 when no row matches.
            int index = -1;
            for (int i = 0; i < dgv.RowsHierarchy.Items.Count; i++)
            {
                if (dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[i], dgv.ColumnsHierarchy.Items[0]) == DBNull.Value && idobject == 0)
                {
                    if (idobject == 0)
                    {
                        index = i;
                        break;
                    }
                }
                else
                {
                    if ((int)dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[i], dgv.ColumnsHierarchy.Items[0]) == idobject)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        //установка родительского объекта
        private void SetParent()
        {
            // Finds the member that links to the parent (RootContext.MbrID) and writes the parent
            // id as its raw value, the parent's Entity caption as its text, and that caption into
            // the list.
            for (int i = 0; i < CurrentClass.MemContents.Count; i++)
            {
                if (RootContext.MbrID == CurrentClass.MemContents[i].IDMember)
                {
                    string caption = SDB.SelectStringValue("Select Caption from Entity where ID=" + InstanceContext[RIndex].Parent.InsID);
                    CurrentRow[RIndex][i] = InstanceContext[RIndex].Parent.InsID;
                    CurrentRow[RIndex][i + CurrentClass.MemContents.Count] = caption;
                    LVP.Items[CurrentClass.MemContents[i]._MemberName].SubItems[1].Text = caption;
                    break;
                }
            }
            // Recomputes whether Save may be enabled, since the link may have been the last
            // required value.
            CheckComplete();
        }

        private void UpdateInstanceContext(Context instance, int id)
        {
            // RequiredClassFields supplies the table and the key, type and caption columns of the
            // class; the loop reads them by the names ID, IDClass and Caption, plus the joined
            // ClassCaption. With no row for the id the context keeps its values.
            RequiredClassFields rf = new RequiredClassFields(LDB, instance.AbsClsID, "");
            DataTable table = SDB.SelectTableQuery(" Select " +rf.Key + ", " + rf.Type + ", " + rf.Caption +
                ", [mClass].ClassCaption  from [" + rf.Table + "] left join [mClass] on " + rf.Type + " = [mClass].IDClass where " + rf.Key + " = " + id);
            foreach (DataRow r in table.Rows)
            {
                instance.InsID = (int)r["ID"];
                instance.InsClsID = (int)r["IDClass"];
                instance.InsCap = r["Caption"].ToString();
                instance.InsClsCap = r["ClassCaption"].ToString();
            }
        }


        //установка контекста для выбранной записи Объект-класса, который встречается в свойствах коллекции записей и журнале сохранения
        private void SetInstanceContext()
        {
            // Runs once per row: later selections reuse the stored context, including any pending
            // command, and leave CurrentClass unchanged here.
            if (InstanceContext[RIndex] == null)
            {
                InstanceContext[RIndex] = new Context(RootContext, RootContext.Mode);
                // Grid columns 0, 1 and 2 are expected to hold id, class id and caption; a failed
                // parse leaves 0.
                int.TryParse(dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[0]).ToString(), out InstanceContext[RIndex].InsID);
                int.TryParse(dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[1]).ToString(), out InstanceContext[RIndex].InsClsID);
                InstanceContext[RIndex].InsCap = dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[2]).ToString();
                // The row's own class may be a subclass of RootClass.
                CurrentClass = ClassBranch.FindClass(InstanceContext[RIndex].InsClsID);
                InstanceContext[RIndex].InsClsCap = CurrentClass.ClassCaption;
                // ParentOld keeps the parent as first loaded, before a reference edit replaces
                // Parent.
                if (InstanceContext[RIndex].Parent != null) InstanceContext[RIndex].ParentOld = new Context(InstanceContext[RIndex].Parent, Context.EditMode.Update);
            }
        }

        //установка представления в зависимости от режима открытия объекта и количества объектов
        private void SetAppearance()
        {
            switch (Regime)
            {
                case ShowRegime.MasterDetail:
                    sc.Panel1Collapsed = false;
                    sc.Panel2Collapsed = false;
                    break;
                case ShowRegime.Multiple:
                    sc.Panel1Collapsed = false;
                    sc.Panel2Collapsed = true;
                    break;
                case ShowRegime.Single:
                    sc.Panel2Collapsed = false;
                    sc.Panel1Collapsed = true;
                    break;
            }                                    
        }

        //метод для удаления данных
        public void ClearControl()
        {
            // Raised so that handlers reached while the views are cleared return early.
            IgnoreEvent = true;
            HideEditingControls();
            CreateMenu();
            SetMenu();
            if (CTable != null)
            {
                CTable.Dispose();
                CTable = null;
            }
            CurrentClass = null;
            CContent = null;
            CurrentRow = null;
            InstanceContext = null;
            dgv.Clear();
            dgv.DataSource = null;
            LVP.Items.Clear();
            RIndex = -1;
            PIndex = -1;
            IgnoreEvent = false;
        }

        private void SetAfterDeleting()
        {
            IgnoreEvent = true;
            HideEditingControls();
            // The four row collections are trimmed at the same index so indexes still match across
            // grid, table, cache and contexts. Example: deleting row 2 of 5 makes the old row 3
            // index 2 in all of them.
            InstanceContext[RIndex] = null;
            InstanceContext = InstanceContext.Where((c, i) => i != RIndex).ToArray();
            CurrentRow = CurrentRow.Where((r, i) => i != RIndex).ToArray();
            CTable.Rows.RemoveAt(RIndex);
            dgv.RowsHierarchy.Items.RemoveAt(RIndex);
            dgv.Refresh();
            LVP.Items.Clear();
            // No row is selected afterwards, and IsChanged is cleared because the deleted row's
            // pending command went with it.
            RIndex = -1;
            PIndex = -1;
            CreateMenu();
            SetMenu();
            IsChanged = false;
            IgnoreEvent = false;
        }

        private void SetDefaultState()
        {
            // Called after LoadInstanceTable in the Edit save path; the reselected row's context
            // switches to Update so the next save updates rather than inserts.
            IsChanged = false;
            InstanceContext[RIndex].Mode = Context.EditMode.Update;
            Mode = CallMode.Edit;
            SetAppearance();
            CreateMenu();
            SetMenu();
        }

        //метод для установки параметров листинга объекта
        private void SetObjectTable()
        {
            // Expects the view to return each member twice, raw values first and display texts
            // after; all raw columns and the texts of invisible or hidden members are hidden.
            if (dgv.RowsHierarchy.Items.Count ==0) return;
            int textlength = 0;
            for (int i = 0; i < dgv.ColumnsHierarchy.Items.Count; i++)
            {
                if (i < RootClass.MemContents.Count)
                    dgv.ColumnsHierarchy.Items[i].Hidden = true;
                else
                {
                    int j = i - RootClass.MemContents.Count;
                    if (RootClass.MemContents[j].Interface == 0 || RootClass.MemContents[j].MyMember.IsHidden == 1)
                        dgv.ColumnsHierarchy.Items[i].Hidden = true;
                    else
                    {
                        // First pass gives every visible column an equal share and sums the
                        // trimmed text lengths of the first row.
                        dgv.ColumnsHierarchy.Items[i].Width = dgv.Width / RootClass.MemContents.Count;
                        textlength = textlength + dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[i]).ToString().Trim().Length;
                    }
                }
            }
            // Second pass sizes each visible column by its share of that sum at 90 percent of the
            // grid width, with a 40 pixel floor. Example: grid width 800 and total 40 characters:
            // a 10-character cell gives 800 * 0.25 = 200, so width 180; a 1-character cell gives
            // 20, raised to 40.
            for (int i = RootClass.MemContents.Count; i < dgv.ColumnsHierarchy.Items.Count; i++)
            {
                if (RootClass.MemContents[i - RootClass.MemContents.Count].Interface > 0 &&
                        RootClass.MemContents[i - RootClass.MemContents.Count].MyMember.IsHidden != 1)
                {
                    float lf = ((float)dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[i]).ToString().Trim().Length) / ((float)textlength);
                    if (dgv.Width * lf < 40)
                    {
                        dgv.ColumnsHierarchy.Items[i].Width = 40;
                    } else
                    {
                        dgv.ColumnsHierarchy.Items[i].Width = (int)(dgv.Width * lf * 0.9);
                    }
                }
            }
        }

        private void SelectInstance()
        {
            HideEditingControls();
            SetInstanceContext();
            if (CurrentRow[RIndex] == null) //выборка из таблицы еще не была сделана
            {
                // When the row's class has as many members as the root class, or the record is
                // new, the grid row already holds every value; otherwise the subclass view is read
                // by id for the wider row, and if that read does not return exactly one row the
                // cache entry stays null.
                if (RootClass.MemContents.Count == CurrentClass.MemContents.Count)
                {
                    CurrentRow[RIndex] = CTable.Rows[RIndex];
                } else
                {
                    if (RootContext.Mode == Context.EditMode.Insert)
                    {
                        CurrentRow[RIndex] = CTable.Rows[RIndex];
                    }
                    else
                    {
                        DataTable table = SDB.SelectTableQuery("Select * from q" + CurrentClass.ClassName.Trim() + " where ID=" + InstanceContext[RIndex].InsID);
                        if (table.Rows.Count == 1) CurrentRow[RIndex] = table.Rows[0];
                    }
                }
            }
            LoadPropertyTable();
            CContent = CurrentClass.MemContents[PIndex];
            // Selecting the list item under IgnoreEvent keeps LVP_ItemSelectionChanged from
            // opening an editor.
            IgnoreEvent = true;
            LVP.Items[CContent.MyMember.MemberName].Selected = true;
            LVP.EnsureVisible(LVP.Items[CContent.MyMember.MemberName].Index);
            IgnoreEvent = false;
            dgv.RowsHierarchy.ClearSelection();
            // The selected grid cell is in the text half, at PIndex plus the root member count.
            dgv.CellsArea.SelectCell(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[PIndex + RootClass.MemContents.Count]);
            GridCell sc = dgv.CellsArea.SelectedCells[0];
            dgv.EnsureVisible(sc);
            // Caption reads "Root.Sub:  caption", with the subclass part only when the row's class
            // differs from the root.
            Caption.Text = RootClass.ClassCaption;
            if (RootClass.IDClass != CurrentClass.IDClass)
            {
                Caption.Text = Caption.Text + "." + CurrentClass.ClassCaption;
            }
            Caption.Text = Caption.Text + ":  " + InstanceContext[RIndex].InsCap;
            CreateMenu();
            SetMenu();
        }

        private bool FindInstance(int id)
        {
            // Parses the id column row by row; on a match it selects that row and its first member
            // after the key. With no match RIndex and PIndex keep their values and false is
            // returned.
            int j = 0;
            for (int i = 0; i < dgv.RowsHierarchy.Items.Count; i++)
            {
                int.TryParse(dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[i], dgv.ColumnsHierarchy.Items[0]).ToString(), out j);
                if (j == id)
                {
                    RIndex = i;
                    PIndex = 1;
                    return true;
                }
            }
            return false;
        }


        private void ShowNestedControl(Context newcontext, CallMode mode)
        {
            // The child covers this control below the caption strip, 10 pixels in from the sides
            // and bottom; its Mode must be set before SetControl, which reads it.
            NestedEditor = new DBEditor();
            Controls.Add(NestedEditor);
            NestedEditor.Mode = mode;
            NestedEditor.Visible = false;
            // Wiring the child's events to the private relays passes saves, changes, menu calls
            // and reference requests up through each level.
            NestedEditor.InstanceSavedEvent += InstanceSaved;
            NestedEditor.InstanceChangedEvent += InstanceChanged;
            NestedEditor.ControlClosedEvent += HideNestedControl;
            NestedEditor.InstanceMenuEvent += InstanceMenu;
            NestedEditor.ReferenceEditEvent += ReferenceEdit;
            NestedEditor.Left = 10;
            NestedEditor.Top = 34;
            NestedEditor.Width = Width - 20;
            NestedEditor.Height = Height - NestedEditor.Top - 10;
            NestedEditor.SetControl(SDB, LDB, newcontext);
            NestedEditor.Show();
            NestedEditor.BringToFront();
        }

        private void InstanceSaved(Context context, CallMode mode)
        {
            // Branches on the child's Mode, which tells how this editor asked for the record.
            switch (NestedEditor.Mode)
            {
                case CallMode.CreateOuter:
                    // A record of another class is only reported upward; a record of this class
                    // reloads the table, selects the new row by id and is then reported.
                    if (context.AbsClsID != RootContext.AbsClsID) //дочерний тип
                    {
                        if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                        return;
                    }else //текущий тип
                    {
                        if (context.InsID <= 0) return;
                        LoadInstanceTable();
                        FindInstance(context.InsID);
                        SelectInstance();
                        if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                        context = null;
                    }
                    break;
                case CallMode.EditReference: //если это был вызов для изменения свойства cb.Tag == false
                    // For a child-link editor, a saved record outside the parent's class is only
                    // reported upward.
                    if (RootContext.Parent != null) //текущий объект - дочерняя ссылка 
                     {
                        if (context.AbsClsID != RootContext.Parent.AbsClsID)
                        {
                            if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                            return;
                        }
                    }
                     if (context.InsID <= 0) return;
                    // Reloading the list with the saved id sets cb.SelectedValue and cb.Text to
                    // that record, which PutValue stores as the current property's value.
                    LoadCombobox(context.InsID);
                    PutValue(cb.SelectedValue, cb.Text.Trim());
                    // If the property is the parent link, Parent is replaced by a context made
                    // from the saved one.
                    if (InstanceContext[RIndex].MbrID == CContent.IDMember)
                    {
                        InstanceContext[RIndex].Parent = new Context(context, Context.EditMode.Update);
                    }
                    if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                    break;
                case CallMode.CreateReference: //если это был вызов для создания нового type для ссылки
                    if (RootContext.Parent != null) //текущий объект - дочерняя ссылка 
                    {
                        if (context.AbsClsID != RootContext.Parent.AbsClsID && context.MbrID != CContent.IDMember)
                        {
                            if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                            return;
                        }
                    }
                    // A nonpositive id means nothing was saved, so only the editors are hidden.
                    if (context.InsID <= 0) {
                        HideEditingControls();
                    }
                    else
                    {
                        LoadCombobox(context.InsID);
                        PutValue(cb.SelectedValue, cb.Text.Trim());
                        if (InstanceContext[RIndex].MbrID == CContent.IDMember)
                        {
                            InstanceContext[RIndex].Parent = new Context(context, Context.EditMode.Update);
                        }

                        if (InstanceSavedEvent != null) InstanceSavedEvent(context, NestedEditor.Mode);
                    }
                    break;
            }
        }

        private void InstanceChanged()
        {
            if (InstanceChangedEvent != null) InstanceChangedEvent();
        }

        private void HideNestedControl()
        {
            // Called through the child's close event.
            NestedEditor.Visible = false;
            NestedEditor.Dispose();
        }

        private object InstanceMenu(Context context)
        {
            // Relays to this control's host, returning null when no handler is attached.
            if (InstanceMenuEvent != null) return InstanceMenuEvent(context);
            return null;
        }
        private Context ReferenceEdit(Context context, CallMode mode)
        {
            if (ReferenceEditEvent != null) return ReferenceEditEvent(context, mode);
            return null;
        }


        private int SetEditControl(Rectangle cellbounds)
        { 
            // Picks the editor by CContent.Interface and places it over cellbounds; IgnoreEvent
            // stays raised while values are loaded so the editors' change handlers do not write
            // them back. Returns 1 when the stored value could not be parsed, else 0.
            IgnoreEvent = true;
            HideEditingControls();
            int er = 0;
            int intValue = -1;
            string strValue = "";
            DateTime dateValue = DateTime.Today;
            switch (CContent.Interface)
            {
                // Interface 0, 1 and any code not listed show no editor.
                case 0: //невидим
                    break;
                case 1: // для чтения
                    break;
                case 2: //для записи без подстановки
                    tb.BackColor = Color.White;
                    try
                    {
                        // Hex notation edits the raw value as hex text, 26 becoming 1A.
                        if (CContent.Notation == 2)
                        {
                            int intvalue = int.Parse(CurrentRow[RIndex][PIndex].ToString());
                            strValue = intvalue.ToString("X");
                        }
                        else
                        {
                            strValue = CurrentRow[RIndex][PIndex].ToString();
                        }
                    }
                    catch
                    {
                        er = 1;
                    }
                    tb.Text = strValue.Trim();
                    // Character fields take their length limit from column 1 of the first bounds
                    // row; other formats allow 20 characters.
                    if (CContent._DataFormat == (byte)DataFormatType.Char)
                    {
                        tb.MaxLength = (int)CContent._Bounds.Rows[0][1];
                    }
                    else
                    {
                        tb.MaxLength = 20;
                    }
                    ShowEditControl(tb, cellbounds);
                    break;
                case 3: //для записи с подстановкой
                    cb.BackColor = Color.White;
                    if (!int.TryParse(CurrentRow[RIndex][PIndex].ToString(), out intValue)) er = 1;
                    // Domain members without an SQL constraint get no list editor.
                    if (CContent.MyMember.MemberType == (byte)MemberDataType.Domain &&
                        CContent.Initialization != (byte)InitializationType.SqlConstraint)
                    {
                        break;
                    }
                    LoadCombobox(intValue);
                    // An empty list leaves the combobox hidden.
                    if (cb.Items.Count > 0) ShowEditControl(cb, cellbounds);
                    break;
                case 4://двойной счетчик
                    ud.BackColor = Color.White;
                    if (!int.TryParse(CurrentRow[RIndex][PIndex].ToString(), out intValue)) er = 1;
                    // The first bounds row gives minimum, maximum and increment; a stored value
                    // outside them, or inverted bounds, falls back to the minimum. Example: bounds
                    // 1, 10, 1 and stored 15 give 1.
                    ud.Minimum = (int)CContent._Bounds.Rows[0][0];
                    ud.Maximum = (int)CContent._Bounds.Rows[0][1];
                    ud.Increment = (int)CContent._Bounds.Rows[0][2];
                    if (intValue < ud.Minimum || intValue > ud.Maximum || ud.Minimum > ud.Maximum) intValue = (int)ud.Minimum;
                    ud.Value = intValue;
                    ShowEditControl(ud, cellbounds);
                    break;
                case 5://счетчик дата-время
                    dp.BackColor = Color.White;
                    if (!DateTime.TryParse(CurrentRow[RIndex][PIndex].ToString(), out dateValue)) er = 1;
                    // Dates before the picker's minimum, including the DateTime.MinValue left by a
                    // failed parse, are replaced by today.
                    if (dateValue < dp.MinDate) dateValue = DateTime.Today;
                    dp.Value = dateValue;
                    ShowEditControl(dp, cellbounds);
                    break;
                case 7: //для кнопки
                    // Button and link show the member's Default text; their click handlers ask the
                    // host for a value.
                    bt.Text = CContent.Default;
                    ShowEditControl(bt, cellbounds);
                    break;
                case 8: //для ссылки
                    hl.Text = CContent.Default;
                    ShowEditControl(hl, cellbounds);
                    break;
            }
            IgnoreEvent = false;
            return er;
        }

        //инициализация списка выбора для listboxe по типу атрибута свойства
        private void LoadCombobox(int val)
        {
            // Fills cb with column 0 as value and column 1 as text, taking the rows from a source
            // chosen by member type, then selects val.
            DataTable lt = null;
            string sql = "";
            int intval, i;
            string list;
            switch (CContent.MyMember.MemberType)
            {
                case (byte)MemberDataType.Category: //вызов метода класса ссылочного типа
                    intval = 0;
                    try
                    {
                        // Raw key value of the current row, 0 if it cannot be read as int.
                        intval = (int)CurrentRow[RIndex][0];
                    }
                    catch { }
                    sql = GetExpression(CContent.IDClass, CContent.IDMember, ExpressionType.Query);
                    // Excludes the current record from the candidates by inserting a key test
                    // after "where ChildEntity". Example: key field ID and record 7 turn "where
                    // ChildEntity.Kind = 2" into "where ChildEntity.[ID] <> 7 and ChildEntity.Kind
                    // = 2".
                    sql = sql.Replace("where ChildEntity", "where ChildEntity.[" + CurrentClass.MemContents[0]._FieldName + "] <> " + intval + " and ChildEntity");
                    if (CContent.MyMember._OwnerName.Length > 0) //если поле входит в составной ключ и зависит от другого
                    {
                        // The owner member's raw value in the current row replaces its @
                        // placeholder.
                        for (i = 0; i < CurrentClass.MemContents.Count; i++)
                        {
                            if (CurrentClass.MemContents[i].MyMember.MemberName.Trim() == CContent.MyMember._OwnerName)
                            {
                                sql = sql.Replace("@" + CContent.MyMember._OwnerName, CurrentRow[RIndex][i].ToString());
                                break;
                            }
                        }
                    }
                    // Except for composition members, a row with value 0 is appended;
                    // cb_SelectedValueChanged treats 0 as a request to create a record.
                    if (CContent.MyMember.MemberRole != (byte)MemberRoleType.Composition)
                    {
                        sql = "(" + sql + ") union (Select 0, '[Создать " + CContent._MemberCaption + "]')";
                    } 
                    lt = SDB.SelectTableQuery(sql);
                    break;
                case (byte)MemberDataType.Classifier:
                    if (CContent.MyMember._OwnerName.Length > 0) //если поле входит в составной ключ и зависит от другого
                    {
                        for (i = 0; i < CurrentClass.MemContents.Count; i++)
                        {
                            if (CurrentClass.MemContents[i].MyMember.MemberName.Trim() == CContent.MyMember._OwnerName)
                            {
                                intval = 0;
                                try
                                {
                                    intval = (int)CurrentRow[RIndex][i];
                                }
                                catch { }
                                // The owner's value selects a class id through the member
                                // constraint query, and that class plus its ParentList fill
                                // @RestrictionList. Example: class 12 with ParentList "3, 5" gives
                                // "12, 3, 5"; an empty ParentList gives "12, 0".
                                sql = GetExpression(CContent.IDClass, CContent.IDMember, ExpressionType.MemberConstraint);
                                sql = sql.Replace("@" + CContent.MyMember._OwnerName, intval.ToString());
                                intval = SDB.SelectScalarValue(sql);
                                list = LDB.SelectStringValue("Select ParentList from mClass where IDClass = " + intval);
                                if (string.IsNullOrEmpty(list))
                                    list = "0";
                                sql = GetExpression(CContent.IDClass, CContent.IDMember, ExpressionType.Query);
                                sql = sql.Replace("@RestrictionList", intval + ", " + list);
                                break;
                            }
                        }
                    }
                    else //ограниечение для несоставного ключа
                    {
                        sql = GetExpression(CContent.IDClass, CContent.IDMember, ExpressionType.Query);
                    }
                    // Classifier lists are read from LDB, category lists from SDB.
                    lt = LDB.SelectTableQuery(sql);
                    break;
                default: //формирование списка вручную
                    lt = GetValueList(val);       
                    break;
            }
            // Binding and selecting raise cb's change event, which IgnoreEvent turns away.
            IgnoreEvent = true;
            DataSet data = new DataSet();
            data.Tables.Add(lt);
            cb.DataSource = data.Tables[0];
            cb.ValueMember = data.Tables[0].Columns[0].ColumnName;
            cb.DisplayMember = data.Tables[0].Columns[1].ColumnName;
            cb.SelectedValue = val;
            IgnoreEvent = false;
        }

        private string GetExpression(int idclass, int idmember, ExpressionType type)
        {
            // Member 0 holds class-level expressions such as the form constraint; callers adapt
            // the returned text by string replacement.
            return LDB.SelectStringValue("Select Expression from mExpression where IDClass=" + idclass + " and IDMember=" + idmember +
                                            " and ExpressionType=" + (int)type);
        }

        //метод для проверки sql выражений для выборки данных. Альтернатива - передавать запросы в виде хранимых процедур.
        // Содержит ссылки на поля в виде @field и заменяет их на значения соответствующих свойств в текущей записи
        private string CheckSqlExpression(string sql)
        {
            // Only category members are tried, and only the first whose @name placeholder appears
            // after position 0 is replaced by its raw value in the current row.
            for (int j = 0; j < CurrentClass.MemContents.Count; j++)
            {
                if (CurrentClass.MemContents[j].MyMember.MemberType != (byte)MemberDataType.Category) continue;
                if (sql.IndexOf("@" + CurrentClass.MemContents[j].MyMember.MemberName.Trim()) > 0)
                {
                    sql = sql.Replace("@" + CurrentClass.MemContents[j].MyMember.MemberName.Trim(), CurrentRow[RIndex][j].ToString());
                    break;
                }
            }
            return sql;
        }

        private DataTable GetValueList(int val)
        {
            // Result rows are value, caption and 0, in three untyped columns.
            DataTable resultTB = new DataTable();
            resultTB.Columns.Add();
            resultTB.Columns.Add();
            resultTB.Columns.Add();
            DataTable lookUpTB = null;
            string sql;
            // For SQL-constrained members the UniqueValue column of the member's query lists the
            // values already taken.
            if (CContent.Initialization == (byte)InitializationType.SqlConstraint)
            {
                sql = GetExpression(CContent.IDClass, CContent.IDMember, ExpressionType.Query);
                lookUpTB = SDB.SelectTableQuery(CheckSqlExpression(sql));
            }
            int i, min, max, step;
            DataRow[] rows;
            int curr;
            string rowcap;
            string strformat;
            DataTable spectable;
            // Each bounds row is min, max, step; max below min means no upper limit and step 0
            // means 1, and at most 1001 values are made per bounds row. Example: 1, 5, 2 gives 1,
            // 3 and 5.
            foreach (DataRow lrow in CContent._Bounds.Rows)
            {
                i = 0;
                min = (int)lrow[0];
                max = (int)lrow[1];
                if (max < min) max = int.MaxValue;
                step = (int)lrow[2];
                if (step == 0) step = 1;
                curr = min;
                while (curr <= max)
                {
                    if (i > 1000) { break; };
                    i++;
                    if (CContent.Initialization == (byte)InitializationType.SqlConstraint)
                    {
                        rows = lookUpTB.Select("UniqueValue=" + curr);
                        // Lists only values not yet taken, plus the current one, so the current
                        // value stays selectable.
                        if (rows.Count() == 0 || curr == val)
                        {
                            resultTB.Rows.Add(curr, curr, 0);
                        }
                    }
                    else
                    {
                        rowcap = curr.ToString();
                        // AccessFormat with @name replaced by the value is run as a select on LDB,
                        // and the first column of its last row becomes the caption.
                        if (CContent.MyMember.AccessFormat.Length > 0)
                        {
                            strformat = CContent.MyMember.AccessFormat.Replace("@" + CContent._MemberName, curr.ToString());
                            spectable = LDB.SelectTableQuery("Select " + strformat);
                            foreach (DataRow srow in spectable.Rows)
                            {
                                rowcap = srow[0].ToString();
                            }
                        }
                        resultTB.Rows.Add(curr, rowcap, 0);
                    }
                    curr = curr + step;
                }
            }
            return resultTB;
        }

        //отображение доп контроллов
        private void ShowEditControl(Control control, Rectangle cellbounds)
        {
            // cellbounds must already be in this control's coordinates; the callers add the
            // splitter offsets.
            control.Bounds = cellbounds;
            control.Show();
            control.BringToFront();
            control.Focus();
        }

        //проверка введенного значения
        private bool ConvertStringValue(string strValue)
        {
            int intValue;
            float fltValue;
            DateTime dateValue;
            // Validates by the domain format and, when valid, stores through PutValue; formats not
            // listed are accepted without storing. Int and Real read tb.Text, while Char and
            // DateTime use the argument.
            switch (CContent.MyMember.MyDomain.DataFormat)
            {
                case (byte)DataFormatType.Int:
                    intValue = 0;
                    switch (CContent.Notation)
                    {
                        case 0:
                            if (!int.TryParse(tb.Text.Trim(), out intValue)) return false;
                            break;
                        case 1:
                            if (!int.TryParse(tb.Text.Trim(), out intValue)) return false;
                            break;
                        case 2:
                            // Example: "FF" gives 255; notation 3 leaves the value at 0.
                            try {intValue = int.Parse(tb.Text.Trim(), System.Globalization.NumberStyles.HexNumber); }
                            catch { return false; }
                            break;
                        case 3:
                            break;
                    }
                    if (!CheckIntValue(intValue)) return false;
                    if (!PutValue(intValue, intValue.ToString())) return false;
                    break;
                case (byte)DataFormatType.Real:
                    if (!float.TryParse(tb.Text.Trim(), out fltValue)) return false;
                    if (!CheckRealValue(fltValue)) return false;
                    if (!PutValue(fltValue, fltValue.ToString())) return false;
                    break;
                case (byte)DataFormatType.Char:
                    if (!CheckStringValue(strValue)) return false;
                    if (!PutValue(strValue, strValue)) return false;
                    break;
                case (byte)DataFormatType.DateTime:
                    if (!DateTime.TryParse(strValue, out dateValue)) return false;
                    if (!PutValue(dateValue, dateValue.ToString())) return false;
                    break;
            }
            return true;
        }

        private bool CheckIntValue(int intValue)
        {
            int min, max, step;
            // Accepts a value inside any bounds row that lies on that row's step grid counted from
            // min. Example: 0, 100, 5 accepts 15 and rejects 17. With no bounds rows nothing is
            // accepted.
            foreach (DataRow lrow in CContent._Bounds.Rows)
            {
                min = (int)lrow[0];
                max = (int)lrow[1];
                if (max < min) max = int.MaxValue;
                step = (int)lrow[2];
                if (step == 0) step = 1;
                if (intValue < min || intValue > max) continue; 
                if (step == 1) return true;
                if ((intValue - min) % step == 0) return true;
            }
            return false;
        }
        private bool CheckRealValue(float fltValue)
        {
            float min, max;
            // Bounds are read through their text form; no step applies, and max below min means no
            // upper limit.
            foreach (DataRow lrow in CContent._Bounds.Rows)
            {
                min = Convert.ToSingle(lrow[0].ToString());
                max = Convert.ToSingle(lrow[1].ToString());
                if (max < min) max = float.MaxValue;
                if (fltValue < min || fltValue > max) continue;
                return true;
            }
            return false;
        }
        private bool CheckStringValue(string strValue)
        {
            int min, max;
            // Checks the length only; max below min is taken as 4000.
            foreach (DataRow lrow in CContent._Bounds.Rows)
            {
                min = (int)lrow[0];
                max = (int)lrow[1];
                if (max < min) max = 4000;
                if (strValue.Length < min || strValue.Length > max) continue;
                return true;
            }
            return false;
        }

        //метод для записи новых значений в проперти.
        private bool PutValue(object value, string text)
        {
            // Writes the raw value and text into the cached row, the list and the pending command,
            // then refreshes the menus; with IsChanged set, SetMenu disables Add, Delete and the
            // method buttons. Returns true in every path.
            IsChanged = true;
            if (InstanceChangedEvent != null) InstanceChangedEvent();
            CurrentRow[RIndex][PIndex] = value;
            CurrentRow[RIndex][PIndex + CurrentClass.MemContents.Count] = text;
            if (LVP.Visible) LVP.Items[CContent.MyMember.MemberName].SubItems[1].Text = text;
            AppendCommandParametr(value.ToString()); //ссылку на запись передавать в параметрах
            SetMenu();
            // New records go through CheckComplete, which enables Save only when required values
            // are filled, and skip the grid.
            if (InstanceContext[RIndex].Mode == Context.EditMode.Insert)
            {
                CheckComplete();
                return true;
            }
            // Members beyond the RootClass count have no grid column, so only the list shows them.
            if (PIndex >= RootClass.MemContents.Count) return true;
            dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[PIndex + RootClass.MemContents.Count], text);
            // ecs paints the edited cell yellow until a save repaints it.
            dgv.CellsArea.SetCellDrawStyle(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[PIndex + RootClass.MemContents.Count], ecs);
            dgv.Refresh();
            return true;
        }

        private bool AppendCommandParametr(string strValue, bool blank = false)
        {
            int j;
            // The command is made once per row and seeded with the key member's id and, for a
            // child record, the parent link member's current raw value.
            if (InstanceContext[RIndex].cmd == null)
            {
                InstanceContext[RIndex].cmd = new Context.DatabaseCommand(CurrentClass);
                InstanceContext[RIndex].cmd.NewValue(CurrentClass.MemContents[0].MyMember.MemberName, InstanceContext[RIndex].InsID.ToString());
                if (InstanceContext[RIndex].Parent != null)
                {
                    for (j = 0; j < CurrentClass.MemContents.Count; j++)
                    {
                        if (CurrentClass.MemContents[j].IDMember == InstanceContext[RIndex].MbrID)
                        {
                            InstanceContext[RIndex].cmd.NewValue(CurrentClass.MemContents[j].MyMember.MemberName, CurrentRow[RIndex][j].ToString());
                            break;
                        }
                    }
                }  
            }

            // blank stops after seeding; SetControl uses it for a new record.
            if (blank) return true;
            // Formats numbered above Real are quoted with inner apostrophes doubled, so it's
            // becomes 'it''s'; reals swap a decimal comma for a dot, so 3,5 becomes 3.5.
            if (CContent.MyMember.MyDomain.DataFormat > (byte)DataFormatType.Real)  strValue = "'" + strValue.Replace("'", "''") + "'";
            if (CContent.MyMember.MyDomain.DataFormat == (byte)DataFormatType.Real) strValue = strValue.Replace(",", ".");
            InstanceContext[RIndex].cmd.NewValue(CContent.MyMember.MemberName, strValue);
            // A disabled Save marks the first edit since the last save, so saved and failed
            // highlights on all rows are reset to the plain style.
            if (!ButtonSave.Enabled)
            {
                for (j = 0; j < dgv.RowsHierarchy.Items.Count; j++)
                {
                    dgv.RowsHierarchy.Items[j].CellsStyle = ncs;
                }
            }
            ButtonAdd.Enabled = false;
            ButtonSave.Enabled = true;
            IsChanged = true;
            return true;

        }

        private void PaintEditedCells(int rowindex, GridCellStyle cellstyle)
        {
            // Only cells currently styled ecs or fcs, compared by reference, receive the new
            // style, so other cells keep theirs.
            for (int i=0; i < dgv.ColumnsHierarchy.Items.Count; i++)
            {
                GridCellStyle gc = dgv.CellsArea.GetCellDrawStyle(dgv.RowsHierarchy.Items[rowindex], dgv.ColumnsHierarchy.Items[i]);
                if (gc != null)
                {
                    if (gc == ecs || gc == fcs) dgv.CellsArea.SetCellDrawStyle(dgv.RowsHierarchy.Items[rowindex], dgv.ColumnsHierarchy.Items[i], cellstyle);
                }
            }
            dgv.Refresh();
        }

        //скрытие контролов для редактирования значений свойств
        private void HideEditingControls()
        {
            // Also resets the pink background that marks rejected input.
            tb.Hide();
            tb.BackColor = Color.White;
            cb.Hide();
            cb.BackColor = Color.White;
            ud.Hide();
            ud.BackColor = Color.White;
            dp.Hide();
            dp.BackColor = Color.White;
            bt.Hide();
            hl.Hide();
        }

        //проверка свойств приняка записи Объект-класса
        private bool CheckComplete()
        {
            // Save stays disabled unless every editable visible member has a value or may be
            // empty: an empty blank-initialized domain, related category, classifier or abstract
            // member blocks it, while signs pass.
            ButtonSave.Enabled = false;
            for (int i = 0; i < CurrentClass.MemContents.Count; i++)
            {
                ContentData l = CurrentClass.MemContents[i];
                if (l.MyMember.IsHidden == 1 || l.Interface < 2) continue;
                if (CurrentRow[RIndex][i] == DBNull.Value)
                {
                    switch (l.MyMember.MemberType)
                    {
                        case (byte)MemberDataType.Domain:
                            if (l.Initialization == (byte)InitializationType.Blank) return false;
                            break;
                        case (byte)MemberDataType.Category:
                            if (l.MyMember.Relation > 0) return false;
                            break;
                        case (byte)MemberDataType.Classifier:
                        case (byte)MemberDataType.Abstract:
                            return false;
                        case (byte)MemberDataType.Sign: 
                            break;
                    }
                }
            }
            ButtonSave.Enabled = true;
            return true;
        }

        //инициализация меню (в процессе конструирования) на основании списка методов и префиксов
        private void CreateMenu()
        {
            int i;
            // Removes every toolbar item after the separator at index 4, including method buttons
            // from the previous call.
            for (i = ts.Items.Count - 1; i > 4; i--)
            {
                ts.Items.Remove(ts.Items[i]);
            }
            // In Edit and EditType the Add dropdown lists the concrete classes (ClassType above 1)
            // among the root class and its ChildrenList, each tagged with a Context for a new
            // record of that class.
            if (Mode == CallMode.Edit || Mode == CallMode.EditType)
            {
                ButtonAdd.Enabled = true;
                ButtonAdd.DropDownItems.Clear();
                DataTable newobject = LDB.SelectTableQuery("Select * from [mClass] where ClassType>1 and IDClass in("
                    + RootClass.IDClass + ", " + RootClass.ChildrenList + ")");
                foreach (DataRow r in newobject.Rows)
                {
                    ButtonAdd.DropDownItems.Add("ButtonAdd" + r["ClassName"].ToString(), null, ButtonAddSubitem_Click);
                    ButtonAdd.DropDownItems[ButtonAdd.DropDownItems.Count - 1].Text = r["ClassCaption"].ToString();
                    Context nc = new Context(RootContext, Context.EditMode.Update);
                    nc.InsClsID = (int)r["IDClass"];
                    nc.InsID = 0;
                    nc.InsCap = "";
                    ButtonAdd.DropDownItems[ButtonAdd.DropDownItems.Count - 1].Tag = nc;
                }
            }
            // Method buttons need a selected row with a context, Edit mode and a known class.
            if (RIndex == -1) return;
            if (Mode > 0) return;
            if (CurrentClass == null) return;
            if (InstanceContext[RIndex] == null) return;
            // Action members of the current class and its ancestors; "0" keeps the IN list valid
            // when ParentList is empty. Each button reuses the print icon and carries a Context
            // for this record and member.
            DataTable methods = LDB.SelectTableQuery("Select [mMember].* from [mMember] left join [mContent] on [mMember].IDMember=[mContent].IDMember where [mMember].MemberType="
                                     + (int)MemberDataType.Action + " and [mContent].IDClass in(" + CurrentClass.IDClass + ", " + (CurrentClass.ParentList.Length > 0 ? CurrentClass.ParentList : "0") + ")");
            foreach (DataRow r in methods.Rows)
            {
                ts.Items.Add(r["MemberCaption"].ToString().Trim(), ButtonPrint.Image, MenuItem_Click);
                ts.Items[ts.Items.Count - 1].Name = r["MemberName"].ToString().Trim();
                Context nc = new Context(InstanceContext[RIndex], (int)r["IDMember"], r["MemberName"].ToString().Trim());
                ts.Items[ts.Items.Count - 1].Tag = nc;
            }
        }

        //установка доступности меню на основании режима работы
        private void SetMenu()
        {
            int i;
            // Only Edit mode without unsaved changes enables Add, Delete and the method buttons
            // and disables Save; otherwise those are disabled and Save keeps the state set by
            // edits or CheckComplete.
            if (Mode == 0 && IsChanged == false)
            {
                ButtonAdd.Enabled = true;
                ButtonSave.Enabled = false;
                ButtonDelete.Enabled = true;
                for (i = ts.Items.Count - 1; i > 4; i--)
                {
                    ts.Items[i].Enabled = true;
                }
            }
            else
            {
                ButtonAdd.Enabled = false;
                ButtonDelete.Enabled = false;
                for (i = ts.Items.Count - 1; i > 4; i--)
                {
                    ts.Items[i].Enabled = false;
                }
            }
        }

        //закрыть редактор
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            HideEditingControls();
            // Yes saves before closing, No closes leaving pending commands unsent, Cancel keeps
            // the editor open.
            if (IsChanged)
            {
                switch (MessageBox.Show("Сохранить изменения?", Caption.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        ButtonSave_Click(sender, e);
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        return;
                }
            }
            if (ControlClosedEvent != null) ControlClosedEvent();
        }

        //создать объект. 
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            // The dropdown items do the work; a click on the button itself only hides the editors.
            HideEditingControls();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            HideEditingControls();
            ButtonSave.Enabled = false;
            if (InstanceContext.Count() == 0) return;

            // Each pass runs the pending command of every row; a positive result is the record id,
            // which is stored, reported and painted green, and the command is cleared. A retry
            // therefore reruns only the commands still pending.
            int lErr = 0;
            while (true)
            {
                lErr = 0;
                for (int i = 0; i < InstanceContext.Count(); i++)
                {
                    if (InstanceContext[i] == null) continue;
                    if (InstanceContext[i].cmd == null) continue;
                    InstanceContext[i].cmd.Result = SDB.ExecuteProcedure(InstanceContext[i].cmd.GetCommandText((int)InstanceContext[i].Mode));
                    if (InstanceContext[i].cmd.Result <= 0)
                    {
                        lErr = lErr + 1;
                    }
                    else
                    {
                        InstanceContext[i].InsID = InstanceContext[i].cmd.Result;
                        if (InstanceSavedEvent != null) InstanceSavedEvent(InstanceContext[i], Mode);
                        PaintEditedCells(i, scs);
                        InstanceContext[i].cmd = null;
                    }
                }
                if (lErr > 0)
                {
                    if (MessageBox.Show(lErr + " объектов не были сохранены в базе данных! Повторить?" , "Sql server",
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) ==  DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
  
            // Outside Edit the editor served one record and closes; in Edit the table is reloaded
            // and the selected row returns to update mode.
            if (Mode != CallMode.Edit)
            {
                if (ControlClosedEvent != null) ControlClosedEvent();
            }
            else
            {
                LoadInstanceTable();
                SetDefaultState();
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // An unsaved record has id 0 and nothing to delete.
            if (InstanceContext[RIndex].InsID == 0) return;
            // Calls the class's Delete procedure and selects its return status; -1 means the
            // delete was refused.
            string lSQL = "Declare @res int; Execute @res =[dbo].[Delete" + CurrentClass.ClassName + "] @ID = " + InstanceContext[RIndex].InsID + "; Select @res"; 
            if (SDB.ExecuteProcedure(lSQL) == -1) //функция на сервере вызывается, как fn, потому что так можно получить статус
            {
                MessageBox.Show("Не получается удалить этот элемент!", "Удаление", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                InstanceContext[RIndex].Mode = Context.EditMode.Delete;
                if (InstanceSavedEvent != null) InstanceSavedEvent(InstanceContext[RIndex], Mode);
                // Single closes the editor; the list removes the row and stays open.
                if (Regime == ShowRegime.Single)
                {
                    if (ControlClosedEvent != null) ControlClosedEvent();
                }
                else {
                    SetAfterDeleting();
                }
            }
        }
        
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
        }

        //создать объект из adic.list
        private void ButtonAddSubitem_Click(object sender, EventArgs e)
        {
            HideEditingControls();
            ToolStripItem item = (ToolStripItem)sender;
            // Builds an insert context from the item's tagged class context, with id 0 and no
            // caption.
            Context c = new Context((Context)item.Tag, Context.EditMode.Update);
            c.Mode = Context.EditMode.Insert;
            c.InsID = 0;
            c.InsCap = "";
            // Single reuses this control; the list opens a nested editor on top of itself.
            if (Regime == ShowRegime.Single)
            {
                ResetControl(c);
            } else {
                ShowNestedControl(c, CallMode.CreateOuter);
            }
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            HideEditingControls();
            ToolStripItem item = (ToolStripItem)sender;
            Context c = new Context((Context)item.Tag, Context.EditMode.Update);
            // The host's return value is not used here.
            if (InstanceMenuEvent != null)
            {
                InstanceMenuEvent(c);
            }
        }

        //выбор строки
        private void dgv_CellMouseDown(object sender, CellMouseEventArgs args)
        {
            HideEditingControls();
            RIndex = args.Cell.RowItem.ItemIndex;
            // The text columns start after the RootClass raw columns, so the column index minus
            // that count gives PIndex.
            PIndex = args.Cell.ColumnItem.ItemIndex - RootClass.MemContents.Count;
            SelectInstance();
            Rectangle cellbounds = args.Cell.Bounds;
            // Hidden members are selected but get no editor.
            if (CContent.MyMember.IsHidden == 1) return;
            // Cell bounds are relative to the grid's cell area; adding the splitter origin and the
            // column header height and subtracting the scroll offsets maps them into this control.
            // Example: cell at (100, 20), splitter at (8, 65), header 20 and no scroll give (108,
            // 105).
            cellbounds.Offset(sc.Left - dgv.HorizontalScroll, sc.Top + (dgv.ColumnsHierarchy.Height - dgv.VerticalScroll));
            SetEditControl(cellbounds);
        }

        private void LVP_DoubleClick(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            HideEditingControls();
            // Only a single selected item is handled; its hidden index subitem gives PIndex and
            // CContent.
            if (LVP.SelectedItems.Count != 1) return;
            foreach (ListViewItem item in LVP.SelectedItems)
            {
                if (!int.TryParse(item.SubItems[2].Text, out PIndex))
                {
                    PIndex = -1;
                    return;
                } else
                {
                    CContent = CurrentClass.MemContents[PIndex];
                }
            }
            Context newcontext;
            // Only category members react to a double click.
            if (CContent.MyMember.MemberType == (byte)MemberDataType.Category)
            {
                if (InstanceContext[RIndex].Parent != null)
                {
                    // For the parent link member the host may supply a record, which then becomes
                    // the value and the new Parent; otherwise a nested editor opens on the parent.
                    if (CContent.IDMember == InstanceContext[RIndex].MbrID)
                    {
                        if (ReferenceEditEvent != null)
                        {
                            newcontext = ReferenceEditEvent(new Context(InstanceContext[RIndex].Parent, Context.EditMode.Update), CallMode.EditReference);
                            if (newcontext != null)
                            {
                                LoadCombobox(newcontext.InsID);
                                PutValue(cb.SelectedValue, cb.Text.Trim());
                                InstanceContext[RIndex].Parent = newcontext;
                                if (InstanceSavedEvent != null) InstanceSavedEvent(newcontext, CallMode.EditReference);
                                return;
                            }
                        }
                        ShowNestedControl(InstanceContext[RIndex].Parent, CallMode.EditReference);
                        return;
                    }
                }
                // For other references a context of the referenced class is filled from the stored
                // id, if any, then offered to the host, with a nested editor as fallback.
                newcontext = new Context(CContent.MyMember.Reference, "", "", CContent.MyMember.Reference, "", 0, "");
                if (CurrentRow[RIndex][CContent.MyMember.MemberName] != DBNull.Value)
                    UpdateInstanceContext(newcontext, Convert.ToInt32(CurrentRow[RIndex][CContent.MyMember.MemberName]));
                if (ReferenceEditEvent != null)
                {
                    newcontext = ReferenceEditEvent(newcontext, CallMode.EditReference);
                    if (newcontext != null)
                    {
                        // LoadCombobox turns the returned id into cb's value and text for
                        // PutValue.
                        LoadCombobox(newcontext.InsID);
                        PutValue(cb.SelectedValue, cb.Text.Trim());
                        if (InstanceSavedEvent != null) InstanceSavedEvent(newcontext, CallMode.EditReference);
                        return;
                    }
                }
                ShowNestedControl(newcontext, CallMode.EditReference);
            } 
        }

        private void cb_SelectedValueChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            // PIndex -1 means no property is selected, so the list is hidden.
            if (PIndex == -1)
            {
                cb.Visible = false;
            } else if (Convert.ToInt32(cb.SelectedValue) == 0 && CContent.MyMember.MemberType == (byte)MemberDataType.Category)
            {
                // Value 0 in a category list is the appended create row; it opens a nested editor
                // in CreateReference mode instead of storing 0.
                Context context;
                // For the parent link the new record is of the parent's class; otherwise of the
                // referenced class, with this member's id and name passed along.
                if (CContent.IDMember == InstanceContext[RIndex].MbrID)
                {
                    context = new Context(InstanceContext[RIndex].Parent, Context.EditMode.Update);
                    context.InsID = 0;
                    context.InsCap = "";
                    context.Mode = Context.EditMode.Insert;
                    ShowNestedControl(context, CallMode.CreateReference);
                } else
                {
                    context = new Context(CContent.MyMember.Reference, "", "", CContent.MyMember.Reference, "", 0, "");
                    context.Mode = Context.EditMode.Insert;
                    if (CurrentRow[RIndex][CContent.MyMember.MemberName] != DBNull.Value) //необходимо получить корневой объект
                    {
                        UpdateInstanceContext(context, Convert.ToInt32(CurrentRow[RIndex][CContent.MyMember.MemberName]));
                    }
                    context.MbrID = CContent.IDMember; //это свойство родительского объекта для свойства вз=ссылочного типа
                    context.MbrName = CContent.MyMember.MemberName; // то же
                    ShowNestedControl(context, CallMode.CreateReference);
                }
            } else
            {
                // Choosing another parent also updates the parent context's id and caption before
                // the value is stored.
                if (CContent.MyMember.MemberType == (byte)MemberDataType.Category && CContent.IDMember == InstanceContext[RIndex].MbrID)
                {
                    InstanceContext[RIndex].Parent.InsID = (int)cb.SelectedValue;
                    InstanceContext[RIndex].Parent.InsCap = cb.Text.Trim();
                }
                PutValue(cb.SelectedValue, cb.Text.Trim());
            }
        }

        private void LVP_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event fires for deselection too; only the newly selected item is handled.
            if (!e.IsSelected) return;
            if (IgnoreEvent) return;
            HideEditingControls();
            if (!int.TryParse(e.Item.SubItems[2].Text, out PIndex))
            {
                PIndex = -1;
            }
            else
            {
                CContent = CurrentClass.MemContents[PIndex];
                // In Edit mode with the grid visible, the member's grid cell is selected as well
                // when the member belongs to RootClass.
                if (Mode == 0 && Regime != ShowRegime.Single) { 
                    dgv.CellsArea.ClearSelection();
                    if (PIndex < RootClass.MemContents.Count)
                    {
                        dgv.CellsArea.SelectCell(dgv.RowsHierarchy.Items[RIndex], dgv.ColumnsHierarchy.Items[PIndex + RootClass.MemContents.Count]);
                        GridCell cell = dgv.CellsArea.SelectedCells[0];
                        dgv.EnsureVisible(cell);
                    }
                    dgv.Refresh();
                }
                if (CContent.MyMember.IsHidden == 1) return;
                Rectangle cellbounds = new Rectangle();
                cellbounds = e.Item.SubItems[1].Bounds;
                // Subitem bounds are relative to the list in Panel2; adding the splitter origin
                // and the panel's top maps them into this control.
                cellbounds.Offset(sc.Left, sc.Top + sc.Panel2.Top);
                SetEditControl(cellbounds);
            }
        }

        private void tb_TextChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            // Each change is validated at once: a valid one is stored by ConvertStringValue, an
            // invalid one turns the box pink and restores the stored value, in hex for hex
            // notation.
            if (PIndex == -1)
            {
                tb.Visible = false;
            } else if (!ConvertStringValue(tb.Text.Trim())) 
            {
                tb.BackColor = Color.Pink;
                int hexValue;
                tb.Text = CContent.Notation == 2 && int.TryParse(CurrentRow[RIndex][PIndex].ToString(), out hexValue)
                    ? hexValue.ToString("X") : CurrentRow[RIndex][PIndex].ToString();
            }
        }

        private void dp_ValueChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            if (PIndex == -1)
            {
                dp.Visible = false;
            } else
            { 
            // ConvertStringValue stores the date parsed from its long date text; on success
            // PutValue then stores dp.Value with that text. On failure the stored date is
            // restored.
            if (!ConvertStringValue(dp.Value.ToLongDateString())) 
                {
                    dp.BackColor = Color.Pink;
                    dp.Value = (DateTime)CurrentRow[RIndex][PIndex];
                }
            else PutValue(dp.Value, dp.Value.ToLongDateString());
            }
        }

        private void ud_ValueChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            if (PIndex == -1)
            {
                ud.Visible = false;
                return;
            }
            // Beyond the control's own range, CheckIntValue checks the step grid over all bounds
            // rows; a rejected value restores the stored one, or the minimum when that lies
            // outside the control's range.
            if (!CheckIntValue((int)ud.Value))
            {
                ud.BackColor = Color.Pink;
                int oldValue = (int)CurrentRow[RIndex][PIndex];
                ud.Value = oldValue < ud.Minimum || oldValue > ud.Maximum ? ud.Minimum : oldValue;
            } else PutValue(ud.Value, ud.Value.ToString());
            
        }

        private void PropertyTable_Resize(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            // Editors are hidden because their positions belong to the old layout; the timer
            // restart delays column sizing until resizing pauses for 200 ms.
            HideEditingControls();
            ResizeTimer.Enabled = false;
            ResizeTimer.Enabled = true;
        }

        private void HideLocked_CheckedChanged(object sender, EventArgs e)
        {
            HideEditingControls();
            // Refills the property list and schedules a column layout.
            if (LVP.Visible) LoadPropertyTable();
            ResizeTimer.Enabled = false;
            ResizeTimer.Enabled = true;
        }

        private void LVP_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (IgnoreEvent) return;
            // A user change of the first column is kept as a fraction of the list width, so 300 of
            // 800 pixels gives 0.375 and later resizes keep that proportion; IgnoreEvent skips the
            // timer's own width changes.
            if (e.ColumnIndex == 0)
            {
                FirstColumnWidth = (float)LVP.Columns[0].Width / (float)LVP.Width;
            }
            HideEditingControls();
            ResizeTimer.Enabled = false;
            ResizeTimer.Enabled = true;
        }

        private void tb_Leave(object sender, EventArgs e)
        {
            // Focus is pulled back while the text box is shown, so it stays active until hidden.
            if (tb.Visible) tb.Focus();
        }

        private void ResizeTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself and waits for the next restart.
            ResizeTimer.Enabled = false;
            int lb = 0;
            // When the items are taller than the list, 20 pixels are kept for the vertical scroll
            // bar. Example: width 800 and fraction 0.5 give columns of 400 and 380.
            if (LVP.Items.Count > 0) if (LVP.Height < LVP.Items[0].Bounds.Height * LVP.Items.Count) lb = 20;
            IgnoreEvent = true;
            LVP.Columns[0].Width = (int)(LVP.Width * FirstColumnWidth);
            LVP.Columns[1].Width = LVP.Width - LVP.Columns[0].Width - lb;
            IgnoreEvent = false;
        }

        private void bt_Click(object sender, EventArgs e)
        {
            // The host receives this record's context with the member id and caption; a non-null
            // answer is stored as the value, with its ToString as text.
            Context instance = new Context(InstanceContext[RIndex], CContent.IDMember, CContent.MyMember.MemberCaption);
            if (InstanceMenuEvent != null)
            {
                object result = InstanceMenuEvent(instance);
                if (result != null) PutValue(result, result.ToString());
            }
            bt.Hide();
        }

        private void hl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same exchange as bt_Click, but the link stays visible afterwards.
            Context instance = new Context(InstanceContext[RIndex], CContent.IDMember, CContent.MyMember.MemberCaption);
            if (InstanceMenuEvent != null)
            {
                object result = InstanceMenuEvent(instance);
                if (result != null) PutValue(result, result.ToString());
            }
        }
    }
}
