// Stand-in for VIBlend's vDataGridView (VIBlend.WinForms.DataGridView): a model of row and column
// hierarchy items and cell values, shown through a System.Windows.Forms.DataGridView inside it, whose mouse
// events raise the VIBlend ones (CellMouseDown, CellMouseMove, CellSelectionChanged, CellValueChanged,
// HierarchyItemSelectionChanged). Styling properties are kept as plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VIBlend.Utilities;
using VIBlend.WinForms.Controls;

namespace VIBlend.WinForms.DataGridView
{
    /// <summary>
    /// Only part of VIBlend's hierarchy model reaches the screen. Top-level row items become rows,
    /// and their sub-items are never shown. Columns go two levels deep: a top item without
    /// sub-items, or each direct sub-item of one, becomes one inner column. VIBlend instead nests
    /// hierarchies further, with expand and collapse buttons. Edits to items go through Changed
    /// into RowsChanged or ColumnsChanged, which patch the inner grid or rebuild it. The updating
    /// counter holds this back while DataBind or Clear refill the model, and the columns and rows
    /// are then rebuilt once.
    /// </summary>
    public enum GridLinesDisplayMode
    {
        Off, Cells, Horizontal, Vertical
    }

    public enum PivotTotalsMode
    {
        Cell, AllHierarchies
    }

    /// <summary>What a cell shows: its value as text, or its image from the grid's ImageList.</summary>
    public enum DisplaySettings
    {
        TextOnly, Image, ImageAndText
    }

    public class DataGridLocalization
    {
    }

    /// <summary>An editor of a cell: its control and the value it holds.</summary>
    public interface IEditor
    {
        Control Control { get; }
        object EditorValue { get; set; }
    }

    /// <summary>A check box in a cell: a click toggles it.</summary>
    public class CheckBoxEditor : CheckBox, IEditor
    {
        public Control Control
        {
            get { return this; }
        }

        public object EditorValue
        {
            get { return Checked; }
            set { Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        }
    }

    /// <summary>A drop-down list shown over the cell; the picked item's text goes into the cell.</summary>
    public class ComboBoxEditor : vComboBox, IEditor
    {
        public ComboBoxEditor()
        {
            DropDownList = true;
        }

        public Control Control
        {
            get { return this; }
        }

        public object EditorValue
        {
            get { return SelectedItem != null ? SelectedItem.Value : null; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    if (Equals(Items[i].Value, value) || Items[i].Text == Convert.ToString(value)) { SelectedIndex = i; return; }
            }
        }
    }

    /// <summary>A text box shown over the cell; its text goes into the cell.</summary>
    public class TextBoxEditor : vTextBox, IEditor
    {
        public Control Control
        {
            get { return this; }
        }

        public object EditorValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    /// <summary>A row or column header; a column may have sub-items (one more header level).</summary>
    public class HierarchyItem
    {
        internal Hierarchy hierarchy;
        internal HierarchyItem parent;
        private readonly HierarchyItemsCollection items;
        private string caption = "";
        internal int width = 100;
        internal bool widthSet;
        private int height;
        private bool hidden;
        private bool enabled = true;
        private bool resizable = true;
        private GridCellStyle cellsStyle;

        public HierarchyItem()
        {
            items = new HierarchyItemsCollection(null, this);
        }

        public HierarchyItem(string caption) : this()
        {
            this.caption = caption ?? "";
        }

        public HierarchyItemsCollection Items
        {
            get { return items; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; Changed(false); }
        }

        /// <summary>The index among the items of the same parent.</summary>
        public int ItemIndex
        {
            get
            {
                if (parent != null) return parent.Items.IndexOf(this);
                return hierarchy != null ? hierarchy.Items.IndexOf(this) : -1;
            }
        }

        public int Depth
        {
            get { return parent == null ? 0 : parent.Depth + 1; }
        }

        /// <summary>The item one level up (null at the top).</summary>
        public HierarchyItem ItemAbove
        {
            get { return parent; }
        }

        /// <summary>The width of a column (of a parent: the sum of its sub-items); of a row, the width of the row headers.</summary>
        public int Width
        {
            get
            {
                if (items.Count == 0) return width;
                int sum = 0;
                foreach (HierarchyItem item in items) sum += item.Width;
                return sum;
            }
            set
            {
                widthSet = true;
                if (items.Count == 0) width = Math.Max(0, value);
                else foreach (HierarchyItem item in items) item.width = Math.Max(0, value / items.Count);
                Changed(false);
            }
        }

        public int Height
        {
            get { return height; }
            set { height = value; Changed(false); }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Changed(false); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(false); }
        }

        /// <summary>Whether the user may drag the width of the column.</summary>
        public bool Resizable
        {
            get { return resizable; }
            set { resizable = value; Changed(false); }
        }

        /// <summary>The style of the cells of this row.</summary>
        public GridCellStyle CellsStyle
        {
            get { return cellsStyle; }
            set { cellsStyle = value; Changed(false); }
        }

        public bool Selected
        {
            get { return Root != null && Root.selectedItems.Contains(this); }
            set { if (Root != null) Root.SetItemSelected(this, value); }
        }

        internal Hierarchy Root
        {
            get { return parent != null ? parent.Root : hierarchy; }
        }

        internal void Changed(bool structure)
        {
            Hierarchy root = Root;
            if (root != null) root.Changed(this, structure);
        }
    }

    public class HierarchyItemsCollection : IEnumerable<HierarchyItem>
    {
        private readonly List<HierarchyItem> list = new List<HierarchyItem>();
        private readonly Hierarchy hierarchy;
        private readonly HierarchyItem owner;

        internal HierarchyItemsCollection(Hierarchy hierarchy, HierarchyItem owner)
        {
            this.hierarchy = hierarchy;
            this.owner = owner;
        }

        public HierarchyItem this[int index]
        {
            get { return list[index]; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public HierarchyItem Add(string caption)
        {
            HierarchyItem item = new HierarchyItem(caption);
            Insert(item, list.Count);
            return item;
        }

        public HierarchyItem Add(HierarchyItem item)
        {
            Insert(item, list.Count);
            return item;
        }

        public void Insert(HierarchyItem item, int index)
        {
            item.hierarchy = hierarchy;
            item.parent = owner;
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
            Changed(item, true);
        }

        public void RemoveAt(int index)
        {
            Remove(list[index]);
        }

        public void Remove(HierarchyItem item)
        {
            if (!list.Remove(item)) return;
            Hierarchy root = Root;
            if (root != null) root.Removed(item);
            item.hierarchy = null;
            item.parent = null;
            Changed(null, true);
        }

        public void Clear()
        {
            Hierarchy root = Root;
            foreach (HierarchyItem item in list)
            {
                if (root != null) root.Removed(item);
                item.hierarchy = null;
                item.parent = null;
            }
            list.Clear();
            Changed(null, true);
        }

        public int IndexOf(HierarchyItem item)
        {
            return list.IndexOf(item);
        }

        public bool Contains(HierarchyItem item)
        {
            return list.Contains(item);
        }

        public IEnumerator<HierarchyItem> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private Hierarchy Root
        {
            get { return owner != null ? owner.Root : hierarchy; }
        }

        private void Changed(HierarchyItem item, bool structure)
        {
            Hierarchy root = Root;
            if (root != null) root.Changed(item, structure);
        }
    }

    /// <summary>The rows or the columns of the grid.</summary>
    public class Hierarchy
    {
        private readonly vDataGridView grid;
        private readonly bool rows;
        private readonly HierarchyItemsCollection items;
        internal readonly List<HierarchyItem> selectedItems = new List<HierarchyItem>();
        private bool visible = true;

        internal Hierarchy(vDataGridView grid, bool rows)
        {
            this.grid = grid;
            this.rows = rows;
            items = new HierarchyItemsCollection(this, null);
        }

        public HierarchyItemsCollection Items
        {
            get { return items; }
        }

        /// <summary>Whether the headers are shown.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; grid.HeadersChanged(); }
        }

        /// <summary>The width of the row headers (0 when hidden).</summary>
        public int Width
        {
            get { return rows && visible ? grid.Inner.RowHeadersWidth : 0; }
            set { if (rows && value > 3) grid.Inner.RowHeadersWidth = value; }
        }

        /// <summary>The height of the column headers (0 when hidden).</summary>
        public int Height
        {
            get { return !rows && visible ? grid.Inner.ColumnHeadersHeight : 0; }
            set { if (!rows && value > 3) grid.Inner.ColumnHeadersHeight = value; }
        }

        public HierarchyItem[] SelectedItems
        {
            get { return selectedItems.ToArray(); }
        }

        /// <summary>
        /// These settings, like the compact-style ones and AutoStretchColumns below, are only
        /// stored. No headers are frozen, dragged, stretched or given expand and collapse buttons
        /// through them. Whether a column can be resized follows each item's Resizable, not
        /// AllowResize.
        /// </summary>
        public bool Fixed { get; set; }
        public bool AllowResize { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool ShowExpandCollapseButtons { get; set; }
        public bool CompactStyleRenderingEnabled { get; set; }
        public int CompactStyleRenderingItemsIndent { get; set; }
        public bool AutoStretchColumns { get; set; }

        public void UnSelectItem(HierarchyItem item)
        {
            SetItemSelected(item, false);
        }

        public void ClearSelection()
        {
            foreach (HierarchyItem item in selectedItems.ToArray()) SetItemSelected(item, false);
        }

        public void Clear()
        {
            items.Clear();
        }

        internal void SetItemSelected(HierarchyItem item, bool selected)
        {
            if (selected == selectedItems.Contains(item)) return;
            if (selected) selectedItems.Add(item);
            else selectedItems.Remove(item);
            grid.ItemSelectionChanged(item);
        }

        internal void Removed(HierarchyItem item)
        {
            selectedItems.Remove(item);
            foreach (HierarchyItem sub in item.Items) selectedItems.Remove(sub);
            grid.ItemRemoved(item, rows);
        }

        internal void Changed(HierarchyItem item, bool structure)
        {
            if (rows) grid.RowsChanged(item, structure);
            else grid.ColumnsChanged(item, structure);
        }
    }

    /// <summary>A cell: where its row and its column cross.</summary>
    public class GridCell
    {
        private readonly vDataGridView grid;
        private readonly HierarchyItem rowItem;
        private readonly HierarchyItem columnItem;

        internal GridCell(vDataGridView grid, HierarchyItem rowItem, HierarchyItem columnItem)
        {
            this.grid = grid;
            this.rowItem = rowItem;
            this.columnItem = columnItem;
        }

        public HierarchyItem RowItem
        {
            get { return rowItem; }
        }

        public HierarchyItem ColumnItem
        {
            get { return columnItem; }
        }

        public bool Selected
        {
            get { return grid.CellsArea.IsSelected(rowItem, columnItem); }
        }

        /// <summary>The cell's rectangle in the cells area, before scrolling.</summary>
        public Rectangle Bounds
        {
            get { return grid.CellBounds(rowItem, columnItem); }
        }

        public override bool Equals(object obj)
        {
            GridCell other = obj as GridCell;
            return other != null && other.rowItem == rowItem && other.columnItem == columnItem;
        }

        public override int GetHashCode()
        {
            return rowItem.GetHashCode() ^ (columnItem.GetHashCode() * 31);
        }
    }

    /// <summary>The cells: values, styles, editors, images and the selection.</summary>
    public class CellsArea
    {
        private class CellData
        {
            public object Value;
            public GridCellStyle Style;
            public IEditor Editor;
            public int ImageIndex = -1;
            public DisplaySettings Display;
        }

        private readonly vDataGridView grid;
        private readonly Dictionary<HierarchyItem, Dictionary<HierarchyItem, CellData>> cells = new Dictionary<HierarchyItem, Dictionary<HierarchyItem, CellData>>();
        private readonly List<GridCell> selected = new List<GridCell>();

        internal CellsArea(vDataGridView grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Both flags are only stored: equal neighbouring cells are not merged and no conditional
        /// formatting is applied, whereas VIBlend's grid does both when they are set.
        /// </summary>
        public bool AllowCellMerge { get; set; }
        public bool ConditionalFormattingEnabled { get; set; }

        public GridCell[] SelectedCells
        {
            get { return selected.ToArray(); }
        }

        public object GetCellValue(HierarchyItem row, HierarchyItem column)
        {
            CellData data = Find(row, column);
            return data == null ? null : data.Value;
        }

        public void SetCellValue(HierarchyItem row, HierarchyItem column, object value)
        {
            CellData data = Get(row, column);
            data.Value = value;
            if (data.Editor != null) data.Editor.EditorValue = value;
            grid.CellChanged(row, column);
            grid.RaiseCellValueChanged(new GridCell(grid, row, column));
        }

        public GridCellStyle GetCellDrawStyle(HierarchyItem row, HierarchyItem column)
        {
            CellData data = Find(row, column);
            return data == null ? null : data.Style;
        }

        public void SetCellDrawStyle(HierarchyItem row, HierarchyItem column, GridCellStyle style)
        {
            Get(row, column).Style = style;
            grid.CellChanged(row, column);
        }

        /// <summary>Gives the style to every cell of the row.</summary>
        public void SetCellDrawStyle(HierarchyItem row, GridCellStyle style)
        {
            foreach (HierarchyItem column in grid.LeafColumns) Get(row, column).Style = style;
            grid.RowChanged(row);
        }

        public IEditor GetCellEditor(HierarchyItem row, HierarchyItem column)
        {
            CellData data = Find(row, column);
            return data == null ? null : data.Editor;
        }

        /// <summary>Attaches the editor; a check box takes the cell's value as true or false.</summary>
        public void SetCellEditor(HierarchyItem row, HierarchyItem column, IEditor editor)
        {
            CellData data = Get(row, column);
            data.Editor = editor;
            if (editor is CheckBoxEditor)
            {
                editor.EditorValue = data.Value;
                data.Value = editor.EditorValue;
            }
            else if (editor != null && data.Value != null) editor.EditorValue = data.Value;
            grid.CellChanged(row, column);
        }

        public void SetCellImage(HierarchyItem row, HierarchyItem column, int imageIndex)
        {
            Get(row, column).ImageIndex = imageIndex;
            grid.CellChanged(row, column);
        }

        public void SetCellDisplaySettings(HierarchyItem row, HierarchyItem column, DisplaySettings settings)
        {
            Get(row, column).Display = settings;
            grid.CellChanged(row, column);
        }

        /// <summary>Selects the cell; without MultipleSelectionEnabled it is then the only one selected.</summary>
        public void SelectCell(HierarchyItem row, HierarchyItem column)
        {
            GridCell cell = new GridCell(grid, row, column);
            if (selected.Contains(cell)) return;
            if (!grid.MultipleSelectionEnabled) ClearSelection();
            selected.Add(cell);
            grid.CellChanged(row, column);
            grid.RaiseCellSelectionChanged(cell);
        }

        public void UnSelectCell(HierarchyItem row, HierarchyItem column)
        {
            GridCell cell = new GridCell(grid, row, column);
            if (!selected.Remove(cell)) return;
            grid.CellChanged(row, column);
            grid.RaiseCellSelectionChanged(cell);
        }

        public void ClearSelection()
        {
            foreach (GridCell cell in selected.ToArray()) UnSelectCell(cell.RowItem, cell.ColumnItem);
        }

        internal void SetValueQuiet(HierarchyItem row, HierarchyItem column, object value)
        {
            Get(row, column).Value = value;
        }

        internal bool IsSelected(HierarchyItem row, HierarchyItem column)
        {
            return selected.Contains(new GridCell(grid, row, column));
        }

        internal GridCellStyle StyleOf(HierarchyItem row, HierarchyItem column)
        {
            CellData data = Find(row, column);
            return data != null && data.Style != null ? data.Style : row.CellsStyle;
        }

        internal void ContentOf(HierarchyItem row, HierarchyItem column, out IEditor editor, out int imageIndex)
        {
            CellData data = Find(row, column);
            editor = data == null ? null : data.Editor;
            imageIndex = data != null && data.Display != DisplaySettings.TextOnly ? data.ImageIndex : -1;
        }

        internal void RemoveItem(HierarchyItem item, bool row)
        {
            if (row) cells.Remove(item);
            else foreach (Dictionary<HierarchyItem, CellData> r in cells.Values) r.Remove(item);
            selected.RemoveAll(c => c.RowItem == item || c.ColumnItem == item || c.ColumnItem.ItemAbove == item);
        }

        internal void Clear()
        {
            cells.Clear();
            selected.Clear();
        }

        private CellData Find(HierarchyItem row, HierarchyItem column)
        {
            Dictionary<HierarchyItem, CellData> r;
            CellData data;
            if (row == null || column == null || !cells.TryGetValue(row, out r) || !r.TryGetValue(column, out data)) return null;
            return data;
        }

        private CellData Get(HierarchyItem row, HierarchyItem column)
        {
            if (row == null || column == null) throw new ArgumentNullException(row == null ? "row" : "column");
            Dictionary<HierarchyItem, CellData> r;
            if (!cells.TryGetValue(row, out r)) cells[row] = r = new Dictionary<HierarchyItem, CellData>();
            CellData data;
            if (!r.TryGetValue(column, out data)) r[column] = data = new CellData();
            return data;
        }
    }

    public class CellEventArgs : EventArgs
    {
        private readonly GridCell cell;

        public CellEventArgs(GridCell cell)
        {
            this.cell = cell;
        }

        public GridCell Cell
        {
            get { return cell; }
        }
    }

    /// <summary>A mouse event on a cell (also a MouseEventArgs, coordinates in the grid).</summary>
    public class CellMouseEventArgs : MouseEventArgs
    {
        private readonly GridCell cell;

        public CellMouseEventArgs(GridCell cell, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            this.cell = cell;
        }

        public GridCell Cell
        {
            get { return cell; }
        }
    }

    public class HierarchyItemEventArgs : EventArgs
    {
        private readonly HierarchyItem item;

        public HierarchyItemEventArgs(HierarchyItem item)
        {
            this.item = item;
        }

        public HierarchyItem HierarchyItem
        {
            get { return item; }
        }
    }

    /// <summary>The grid: rows and columns of hierarchy items, cells between them.</summary>
    public class vDataGridView : Control
    {
        public delegate void CellEventHandler(object sender, CellEventArgs args);
        public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs args);
        public delegate void HierarchyItemEventHandler(object sender, HierarchyItemEventArgs args);

        /// <summary>
        /// Only FULL_ROW_SELECT is checked in this code. FULL_COLUMN_SELECT therefore selects
        /// single cells as CELL does, instead of the whole column.
        /// </summary>
        public enum SELECTION_MODE
        {
            CELL, FULL_ROW_SELECT, FULL_COLUMN_SELECT
        }

        public event CellMouseEventHandler CellMouseDown;
        public event CellMouseEventHandler CellMouseMove;
        public event CellEventHandler CellValueChanged;
        public event CellEventHandler CellSelectionChanged;
        public event HierarchyItemEventHandler HierarchyItemSelectionChanged;

        private static readonly Color SelectedColor = Color.FromArgb(190, 215, 245);

        private readonly InnerGrid inner;
        private readonly Hierarchy rowsHierarchy;
        private readonly Hierarchy columnsHierarchy;
        private readonly CellsArea cellsArea;
        private readonly List<HierarchyItem> leafColumns = new List<HierarchyItem>();
        private readonly Dictionary<HierarchyItem, int> columnIndex = new Dictionary<HierarchyItem, int>();
        private object dataSource;
        private bool suppressClick;
        private bool twoLevelHeaders;
        private IEditor openEditor;
        private GridCell editedCell;
        private int updating;

        public vDataGridView()
        {
            inner = new InnerGrid(this);
            rowsHierarchy = new Hierarchy(this, true);
            columnsHierarchy = new Hierarchy(this, false);
            cellsArea = new CellsArea(this);
            inner.Dock = DockStyle.Fill;
            inner.AllowUserToAddRows = false;
            inner.AllowUserToDeleteRows = false;
            inner.AllowUserToResizeRows = false;
            inner.AllowUserToOrderColumns = false;
            inner.ReadOnly = true;
            inner.MultiSelect = false;
            inner.EditMode = DataGridViewEditMode.EditProgrammatically;
            inner.SelectionMode = DataGridViewSelectionMode.CellSelect;
            inner.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            inner.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            inner.BackgroundColor = SystemColors.AppWorkspace;
            inner.CellFormatting += InnerCellFormatting;
            inner.CellPainting += InnerCellPainting;
            inner.ColumnWidthChanged += InnerColumnWidthChanged;
            inner.Scroll += delegate { CloseEditor(true); };
            Controls.Add(inner);
            ScrollBarsEnabled = true;
        }

        public Hierarchy RowsHierarchy
        {
            get { return rowsHierarchy; }
        }

        public Hierarchy ColumnsHierarchy
        {
            get { return columnsHierarchy; }
        }

        public CellsArea CellsArea
        {
            get { return cellsArea; }
        }

        public ImageList ImageList { get; set; }
        public SELECTION_MODE SelectionMode { get; set; }
        public bool MultipleSelectionEnabled { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
        public DataGridLocalization Localization { get; set; }

        public bool ScrollBarsEnabled
        {
            get { return inner.ScrollBars != ScrollBars.None; }
            set { inner.ScrollBars = value ? ScrollBars.Both : ScrollBars.None; }
        }

        public GridLinesDisplayMode GridLinesDisplayMode
        {
            get
            {
                switch (inner.CellBorderStyle)
                {
                    case DataGridViewCellBorderStyle.None: return GridLinesDisplayMode.Off;
                    case DataGridViewCellBorderStyle.SingleHorizontal: return GridLinesDisplayMode.Horizontal;
                    case DataGridViewCellBorderStyle.SingleVertical: return GridLinesDisplayMode.Vertical;
                    default: return GridLinesDisplayMode.Cells;
                }
            }
            set
            {
                switch (value)
                {
                    case GridLinesDisplayMode.Off: inner.CellBorderStyle = DataGridViewCellBorderStyle.None; break;
                    case GridLinesDisplayMode.Horizontal: inner.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal; break;
                    case GridLinesDisplayMode.Vertical: inner.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical; break;
                    default: inner.CellBorderStyle = DataGridViewCellBorderStyle.Single; break;
                }
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; if (inner != null) inner.BackgroundColor = value; }
        }

        /// <summary>How far the cells are scrolled to the left, in pixels.</summary>
        [DefaultValue(0)]
        public int HorizontalScroll
        {
            get { return inner.HorizontalScrollingOffset; }
            set { if (inner.ColumnCount > 0 && value >= 0) try { inner.HorizontalScrollingOffset = value; } catch (ArgumentException) { } }
        }

        /// <summary>How far the cells are scrolled up, in pixels.</summary>
        [DefaultValue(0)]
        public int VerticalScroll
        {
            get
            {
                int first = inner.FirstDisplayedScrollingRowIndex, y = 0;
                for (int i = 0; i < first && i < inner.RowCount; i++) y += inner.Rows[i].Height;
                return y;
            }
            set
            {
                int y = 0;
                for (int i = 0; i < inner.RowCount; i++)
                {
                    if (y + inner.Rows[i].Height > value)
                    {
                        if (inner.Rows[i].Visible) try { inner.FirstDisplayedScrollingRowIndex = i; } catch (InvalidOperationException) { }
                        return;
                    }
                    y += inner.Rows[i].Height;
                }
            }
        }

        /// <summary>A DataTable (or DataView) whose columns and rows the grid shows.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; DataBind(); }
        }

        /// <summary>
        /// From here to VirtualModeCellDefault, each setting is only stored. No animation,
        /// grouping, pivot totals, context-menu sorting, filtering or column chooser, copy and
        /// paste, tool tips, scroll-bar step sizes or selection border come of them here, where
        /// VIBlend's grid switches those features on.
        /// </summary>
        public bool AllowAnimations { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowClipDrawing { get; set; }
        public bool AllowContextMenuColumnChooser { get; set; }
        public bool AllowContextMenuFiltering { get; set; }
        public bool AllowContextMenuGrouping { get; set; }
        public bool AllowContextMenuSorting { get; set; }
        public bool AllowCopyPaste { get; set; }
        public bool AllowDefaultContextMenu { get; set; }
        public bool AllowDragDropIndication { get; set; }
        public bool AllowHeaderItemHighlightOnCellSelection { get; set; }
        public bool AutoUpdateOnListChanged { get; set; }
        public bool BindingProgressEnabled { get; set; }
        public int BindingProgressSampleRate { get; set; }
        public bool EnableColumnChooser { get; set; }
        public bool EnableResizeToolTip { get; set; }
        public bool EnableToolTips { get; set; }
        public DashStyle GridLinesDashStyle { get; set; }
        public bool GroupingDefaultHeaderTextVisible { get; set; }
        public bool GroupingEnabled { get; set; }
        public int HorizontalScrollBarLargeChange { get; set; }
        public int HorizontalScrollBarSmallChange { get; set; }
        public int VerticalScrollBarLargeChange { get; set; }
        public int VerticalScrollBarSmallChange { get; set; }
        public bool PivotColumnsTotalsEnabled { get; set; }
        public PivotTotalsMode PivotColumnsTotalsMode { get; set; }
        public bool PivotRowsTotalsEnabled { get; set; }
        public PivotTotalsMode PivotRowsTotalsMode { get; set; }
        public DashStyle SelectionBorderDashStyle { get; set; }
        public bool SelectionBorderEnabled { get; set; }
        public int SelectionBorderWidth { get; set; }
        public int ToolTipDuration { get; set; }
        public int ToolTipShowDelay { get; set; }
        public bool VirtualModeCellDefault { get; set; }

        /// <summary>Builds the columns and rows from DataSource.</summary>
        public void DataBind()
        {
            // AutoUpdateOnListChanged is only stored. Later edits to the bound table show only
            // after DataBind runs again, unlike VIBlend's grid, which follows the list's changes
            // itself when that flag is set.
            DataTable table = dataSource as DataTable;
            DataView view = dataSource as DataView;
            if (view != null) table = view.Table;
            updating++;
            try
            {
                rowsHierarchy.Items.Clear();
                columnsHierarchy.Items.Clear();
                cellsArea.Clear();
                if (table == null) return;
                List<HierarchyItem> columns = new List<HierarchyItem>();
                foreach (DataColumn dc in table.Columns) columns.Add(columnsHierarchy.Items.Add(dc.ColumnName));
                IEnumerable rowsSource = view != null ? (IEnumerable)view : table.Rows;
                int n = 0;
                foreach (object o in rowsSource)
                {
                    DataRow dr = o is DataRowView ? ((DataRowView)o).Row : (DataRow)o;
                    if (dr.RowState == DataRowState.Deleted) continue;
                    HierarchyItem row = rowsHierarchy.Items.Add((++n).ToString());
                    for (int i = 0; i < columns.Count; i++) cellsArea.SetValueQuiet(row, columns[i], dr[i]);
                }
            }
            finally
            {
                updating--;
            }
            RebuildColumns();
        }

        /// <summary>Removes every row, column and cell.</summary>
        public void Clear()
        {
            dataSource = null;
            updating++;
            try
            {
                rowsHierarchy.Items.Clear();
                columnsHierarchy.Items.Clear();
                cellsArea.Clear();
            }
            finally
            {
                updating--;
            }
            RebuildColumns();
        }

        public override void Refresh()
        {
            inner.Invalidate();
            base.Refresh();
        }

        public void EnsureVisible(GridCell cell)
        {
            if (cell == null) return;
            EnsureVisible(cell.RowItem);
            int c;
            if (columnIndex.TryGetValue(cell.ColumnItem, out c) && inner.Columns[c].Visible && !inner.Columns[c].Displayed)
                try { inner.FirstDisplayedScrollingColumnIndex = c; } catch (InvalidOperationException) { }
        }

        public void EnsureVisible(HierarchyItem item)
        {
            int r = item == null ? -1 : rowsHierarchy.Items.IndexOf(item);
            if (r >= 0 && r < inner.RowCount && !inner.Rows[r].Displayed)
                try { inner.FirstDisplayedScrollingRowIndex = r; } catch (InvalidOperationException) { }
        }

        /// <summary>Hides the open cell editor; true keeps what it holds in the cell.</summary>
        public void CloseEditor(bool commit)
        {
            if (openEditor == null) return;
            IEditor editor = openEditor;
            GridCell cell = editedCell;
            openEditor = null;
            editedCell = null;
            editor.Control.Visible = false;
            if (commit && cell != null)
            {
                ComboBoxEditor combo = editor as ComboBoxEditor;
                cellsArea.SetCellValue(cell.RowItem, cell.ColumnItem, combo != null ? (object)combo.Text : editor.EditorValue);
            }
        }

        internal System.Windows.Forms.DataGridView Inner
        {
            get { return inner; }
        }

        internal List<HierarchyItem> LeafColumns
        {
            get { return leafColumns; }
        }

        internal void RaiseCellValueChanged(GridCell cell)
        {
            if (updating == 0 && CellValueChanged != null) CellValueChanged(this, new CellEventArgs(cell));
        }

        internal void RaiseCellSelectionChanged(GridCell cell)
        {
            if (CellSelectionChanged != null) CellSelectionChanged(this, new CellEventArgs(cell));
        }

        internal void ItemSelectionChanged(HierarchyItem item)
        {
            int r = rowsHierarchy.Items.IndexOf(item);
            if (r >= 0 && r < inner.RowCount) inner.InvalidateRow(r);
            if (HierarchyItemSelectionChanged != null) HierarchyItemSelectionChanged(this, new HierarchyItemEventArgs(item));
        }

        internal void ItemRemoved(HierarchyItem item, bool row)
        {
            cellsArea.RemoveItem(item, row);
            if (editedCell != null && (editedCell.RowItem == item || editedCell.ColumnItem == item)) CloseEditor(false);
        }

        internal void HeadersChanged()
        {
            inner.RowHeadersVisible = rowsHierarchy.Visible;
            inner.ColumnHeadersVisible = columnsHierarchy.Visible;
        }

        internal void RowsChanged(HierarchyItem item, bool structure)
        {
            if (updating > 0) return;
            int r = item == null ? -1 : rowsHierarchy.Items.IndexOf(item);
            if (structure && r >= 0 && leafColumns.Count > 0 && inner.RowCount == rowsHierarchy.Items.Count - 1)
            {
                if (r == inner.RowCount) inner.Rows.Add(1);
                else inner.Rows.Insert(r, 1);
                RowChanged(item);
                foreach (HierarchyItem column in leafColumns) CellChanged(item, column);
            }
            else if (structure) RebuildRows();
            else if (item != null) RowChanged(item);
        }

        internal void ColumnsChanged(HierarchyItem item, bool structure)
        {
            if (updating > 0) return;
            int c;
            if (structure || item == null || item.Items.Count > 0 && !item.Hidden) RebuildColumns();
            else if (columnIndex.TryGetValue(item, out c))
            {
                inner.Columns[c].Width = Math.Max(2, item.Width);
                inner.Columns[c].Visible = !item.Hidden && item.Width > 0 && (item.ItemAbove == null || !item.ItemAbove.Hidden);
                inner.Columns[c].HeaderText = item.Caption;
                inner.Columns[c].Resizable = item.Resizable ? DataGridViewTriState.True : DataGridViewTriState.False;
            }
            else RebuildColumns();
        }

        internal void RowChanged(HierarchyItem item)
        {
            int r = rowsHierarchy.Items.IndexOf(item);
            if (r < 0 || r >= inner.RowCount) return;
            DataGridViewRow row = inner.Rows[r];
            row.HeaderCell.Value = item.Caption;
            row.Visible = !item.Hidden;
            if (item.Height > 0) row.Height = item.Height;
            if (item.widthSet && item.width > 3 && inner.RowHeadersWidth != item.width) inner.RowHeadersWidth = item.width;
            else if (!item.widthSet) FitRowHeaders(item);
            inner.InvalidateRow(r);
        }

        internal void CellChanged(HierarchyItem rowItem, HierarchyItem columnItem)
        {
            int r = rowsHierarchy.Items.IndexOf(rowItem), c;
            if (r < 0 || r >= inner.RowCount || !columnIndex.TryGetValue(columnItem, out c)) return;
            IEditor editor;
            int image;
            cellsArea.ContentOf(rowItem, columnItem, out editor, out image);
            object value = cellsArea.GetCellValue(rowItem, columnItem);
            inner.Rows[r].Cells[c].Value = editor is CheckBoxEditor || image >= 0 || value == null ? "" : value.ToString();
            inner.InvalidateCell(c, r);
        }

        /// <summary>The cell's rectangle in the cells area, before scrolling.</summary>
        internal Rectangle CellBounds(HierarchyItem rowItem, HierarchyItem columnItem)
        {
            int r = rowsHierarchy.Items.IndexOf(rowItem), c, x = 0, y = 0;
            if (r < 0 || !columnIndex.TryGetValue(columnItem, out c)) return Rectangle.Empty;
            for (int i = 0; i < c; i++) if (inner.Columns[i].Visible) x += inner.Columns[i].Width;
            for (int i = 0; i < r && i < inner.RowCount; i++) if (inner.Rows[i].Visible) y += inner.Rows[i].Height;
            int h = r < inner.RowCount ? inner.Rows[r].Height : inner.RowTemplate.Height;
            return new Rectangle(x, y, inner.Columns[c].Width, h);
        }

        private void RebuildColumns()
        {
            leafColumns.Clear();
            columnIndex.Clear();
            twoLevelHeaders = false;
            foreach (HierarchyItem item in columnsHierarchy.Items)
            {
                if (item.Items.Count == 0) leafColumns.Add(item);
                else
                {
                    twoLevelHeaders = true;
                    foreach (HierarchyItem sub in item.Items) leafColumns.Add(sub);
                }
            }
            inner.Rows.Clear();
            inner.Columns.Clear();
            for (int i = 0; i < leafColumns.Count; i++)
            {
                HierarchyItem item = leafColumns[i];
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.MinimumWidth = 2;
                column.HeaderText = item.Caption;
                column.Width = Math.Max(2, item.Width);
                column.Visible = !item.Hidden && item.Width > 0 && (item.ItemAbove == null || !item.ItemAbove.Hidden);
                column.Resizable = item.Resizable ? DataGridViewTriState.True : DataGridViewTriState.False;
                inner.Columns.Add(column);
                columnIndex[item] = i;
            }
            int headerHeight = Font.Height + 9;
            inner.ColumnHeadersHeight = twoLevelHeaders ? 2 * headerHeight : headerHeight;
            RebuildRows();
        }

        private void RebuildRows()
        {
            inner.Rows.Clear();
            if (leafColumns.Count == 0) return;
            int count = rowsHierarchy.Items.Count;
            if (count > 0) inner.Rows.Add(count);
            for (int r = 0; r < count; r++)
            {
                HierarchyItem item = rowsHierarchy.Items[r];
                DataGridViewRow row = inner.Rows[r];
                row.HeaderCell.Value = item.Caption;
                if (item.Height > 0) row.Height = item.Height;
                if (item.widthSet && item.width > 3) inner.RowHeadersWidth = item.width;
                else if (!item.widthSet) FitRowHeaders(item);
                if (item.Hidden) row.Visible = false;
                foreach (HierarchyItem column in leafColumns) CellChanged(item, column);
            }
        }

        /// <summary>Widens the row headers to a caption that does not fit.</summary>
        private void FitRowHeaders(HierarchyItem item)
        {
            int needed = TextRenderer.MeasureText(item.Caption, inner.RowHeadersDefaultCellStyle.Font ?? Font).Width + 10;
            if (needed > inner.RowHeadersWidth) inner.RowHeadersWidth = needed;
        }

        private void InnerColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            int c = e.Column.Index;
            if (c >= 0 && c < leafColumns.Count && e.Column.Visible) SetWidthQuiet(leafColumns[c], e.Column.Width);
        }

        private static void SetWidthQuiet(HierarchyItem item, int width)
        {
            item.width = width;
        }

        private bool TryGetCell(int rowIndex, int columnIndex, out GridCell cell)
        {
            cell = null;
            if (rowIndex < 0 || columnIndex < 0 || rowIndex >= rowsHierarchy.Items.Count || columnIndex >= leafColumns.Count) return false;
            cell = new GridCell(this, rowsHierarchy.Items[rowIndex], leafColumns[columnIndex]);
            return true;
        }

        private bool IsHighlighted(HierarchyItem row, HierarchyItem column)
        {
            if (cellsArea.IsSelected(row, column)) return true;
            return SelectionMode == SELECTION_MODE.FULL_ROW_SELECT && row.Selected;
        }

        private void InnerCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= rowsHierarchy.Items.Count || e.ColumnIndex >= leafColumns.Count) return;
            HierarchyItem row = rowsHierarchy.Items[e.RowIndex], column = leafColumns[e.ColumnIndex];
            GridCellStyle style = cellsArea.StyleOf(row, column);
            bool selected = IsHighlighted(row, column);
            Color back = inner.DefaultCellStyle.BackColor;
            if (selected) back = style != null && style.FillStyleSelected != null ? style.FillStyleSelected.Color : SelectedColor;
            else if (style != null && style.FillStyle != null) back = style.FillStyle.Color;
            e.CellStyle.BackColor = back;
            e.CellStyle.SelectionBackColor = back;
            Color fore = row.Enabled ? Color.Black : SystemColors.GrayText;
            if (back.GetBrightness() < 0.35f) fore = Color.White;
            if (style != null && !(selected ? style.TextColorSelected : style.TextColor).IsEmpty) fore = selected ? style.TextColorSelected : style.TextColor;
            e.CellStyle.ForeColor = fore;
            e.CellStyle.SelectionForeColor = fore;
        }

        private void InnerCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && twoLevelHeaders && e.ColumnIndex < leafColumns.Count)
            {
                PaintTwoLevelHeader(e);
                return;
            }
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {
                // row header: the caption, without the grid's current-row glyph
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentBackground & ~DataGridViewPaintParts.ContentForeground);
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Value), e.CellStyle.Font, Rectangle.Inflate(e.CellBounds, -3, 0), e.CellStyle.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                e.Handled = true;
                return;
            }
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= rowsHierarchy.Items.Count || e.ColumnIndex >= leafColumns.Count) return;
            HierarchyItem row = rowsHierarchy.Items[e.RowIndex], column = leafColumns[e.ColumnIndex];
            IEditor editor;
            int image;
            cellsArea.ContentOf(row, column, out editor, out image);
            if (!(editor is CheckBoxEditor) && image < 0) return;
            using (SolidBrush brush = new SolidBrush(e.CellStyle.BackColor)) e.Graphics.FillRectangle(brush, e.CellBounds);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            Rectangle b = e.CellBounds;
            if (editor is CheckBoxEditor)
            {
                int size = Math.Min(13, Math.Min(b.Width, b.Height) - 2);
                Rectangle box = new Rectangle(b.X + (b.Width - size) / 2, b.Y + (b.Height - size) / 2, size, size);
                ControlPaint.DrawCheckBox(e.Graphics, box, (Convert.ToBoolean(editor.EditorValue) ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            }
            else if (ImageList != null && image < ImageList.Images.Count)
            {
                Image img = ImageList.Images[image];
                e.Graphics.DrawImage(img, b.X + (b.Width - img.Width) / 2, b.Y + (b.Height - img.Height) / 2, img.Width, img.Height);
            }
            e.Handled = true;
        }

        /// <summary>Column headers in two levels: the parent's caption over its sub-items.</summary>
        private void PaintTwoLevelHeader(DataGridViewCellPaintingEventArgs e)
        {
            HierarchyItem column = leafColumns[e.ColumnIndex];
            HierarchyItem parent = column.ItemAbove;
            Rectangle b = e.CellBounds;
            int half = b.Height / 2;
            using (SolidBrush back = new SolidBrush(e.CellStyle.BackColor)) e.Graphics.FillRectangle(back, b);
            Rectangle lower = new Rectangle(b.X, b.Y + half, b.Width, b.Height - half);
            Rectangle upper = new Rectangle(b.X, b.Y, b.Width, half);
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            Pen line = SystemPens.ControlDark;
            if (parent == null)
            {
                TextRenderer.DrawText(e.Graphics, column.Caption, e.CellStyle.Font, b, e.CellStyle.ForeColor, flags);
            }
            else
            {
                int first = columnIndex[parent.Items[0]], last = columnIndex[parent.Items[parent.Items.Count - 1]];
                Rectangle span = upper;
                for (int i = e.ColumnIndex - 1; i >= first; i--) if (inner.Columns[i].Visible) { span.X -= inner.Columns[i].Width; span.Width += inner.Columns[i].Width; }
                for (int i = e.ColumnIndex + 1; i <= last; i++) if (inner.Columns[i].Visible) span.Width += inner.Columns[i].Width;
                Region clip = e.Graphics.Clip;
                e.Graphics.SetClip(upper);
                TextRenderer.DrawText(e.Graphics, parent.Caption, e.CellStyle.Font, span, e.CellStyle.ForeColor, flags);
                e.Graphics.Clip = clip;
                TextRenderer.DrawText(e.Graphics, column.Caption, e.CellStyle.Font, lower, e.CellStyle.ForeColor, flags);
                e.Graphics.DrawLine(line, lower.Left, lower.Top, lower.Right, lower.Top);
                if (e.ColumnIndex == last) e.Graphics.DrawLine(line, b.Right - 1, b.Top, b.Right - 1, b.Bottom);
                else e.Graphics.DrawLine(line, b.Right - 1, lower.Top, b.Right - 1, b.Bottom);
            }
            if (parent == null) e.Graphics.DrawLine(line, b.Right - 1, b.Top, b.Right - 1, b.Bottom);
            e.Graphics.DrawLine(line, b.Left, b.Bottom - 1, b.Right, b.Bottom - 1);
            e.Handled = true;
        }

        /// <summary>A press on a cell: CellMouseDown, a check box toggles, then the cell (and in FULL_ROW_SELECT its row)
        /// is selected. Returns false where the inner grid does the work (headers, resizing).</summary>
        internal bool InnerMouseDown(MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hit = inner.HitTest(e.X, e.Y);
            suppressClick = false;
            if (hit.Type == DataGridViewHitTestType.RowHeader && hit.RowIndex >= 0 && hit.RowIndex < rowsHierarchy.Items.Count)
            {
                inner.Focus();
                CloseEditor(true);
                OnMouseDown(e);
                HierarchyItem item = rowsHierarchy.Items[hit.RowIndex];
                if (!MultipleSelectionEnabled || (ModifierKeys & Keys.Control) == 0)
                    foreach (HierarchyItem other in rowsHierarchy.SelectedItems) if (other != item) other.Selected = false;
                item.Selected = true;
                return true;
            }
            GridCell cell;
            if (hit.Type != DataGridViewHitTestType.Cell || !TryGetCell(hit.RowIndex, hit.ColumnIndex, out cell))
            {
                CloseEditor(true);
                OnMouseDown(e);
                return false;
            }
            inner.Focus();
            CloseEditor(true);
            OnMouseDown(e);
            if (CellMouseDown != null) CellMouseDown(this, new CellMouseEventArgs(cell, e));
            IEditor editor = cellsArea.GetCellEditor(cell.RowItem, cell.ColumnItem);
            if (e.Button == MouseButtons.Left && editor is CheckBoxEditor && cell.RowItem.Enabled)
            {
                editor.EditorValue = !Convert.ToBoolean(editor.EditorValue);
                cellsArea.SetCellValue(cell.RowItem, cell.ColumnItem, editor.EditorValue);
            }
            if (!cell.Selected && rowsHierarchy.Items.Contains(cell.RowItem))
            {
                bool add = MultipleSelectionEnabled && (ModifierKeys & Keys.Control) != 0;
                if (!add) cellsArea.ClearSelection();
                if (SelectionMode == SELECTION_MODE.FULL_ROW_SELECT)
                {
                    if (!add) foreach (HierarchyItem other in rowsHierarchy.SelectedItems) if (other != cell.RowItem) other.Selected = false;
                    cell.RowItem.Selected = true;
                }
                cellsArea.SelectCell(cell.RowItem, cell.ColumnItem);
            }
            // a handler that put the focus in a control of its own (an editor over the cell) keeps the click from the grid
            suppressClick = !inner.Focused;
            if (!suppressClick && e.Button == MouseButtons.Left && (editor is ComboBoxEditor || editor is TextBoxEditor) && cell.RowItem.Enabled)
            {
                ShowEditor(editor, cell);
                suppressClick = true;
            }
            return true;
        }

        private void ShowEditor(IEditor editor, GridCell cell)
        {
            int r = rowsHierarchy.Items.IndexOf(cell.RowItem), c = columnIndex[cell.ColumnItem];
            Control control = editor.Control;
            if (control.Parent != inner)
            {
                control.Parent = inner;
                control.KeyDown += delegate(object s, KeyEventArgs k)
                {
                    if (k.KeyCode == Keys.Enter) CloseEditor(true);
                    else if (k.KeyCode == Keys.Escape) CloseEditor(false);
                };
                control.Leave += delegate { if (openEditor == editor) CloseEditor(true); };
                ComboBoxEditor combo = control as ComboBoxEditor;
                if (combo != null) combo.SelectionChangeCommitted += delegate { if (openEditor == editor) CloseEditor(true); };
            }
            object value = cellsArea.GetCellValue(cell.RowItem, cell.ColumnItem);
            ComboBoxEditor cb = control as ComboBoxEditor;
            if (cb != null)
            {
                cb.SelectedIndex = -1;
                for (int i = 0; i < cb.Items.Count; i++) if (cb.Items[i].Text == Convert.ToString(value)) cb.SelectedIndex = i;
            }
            else if (value != null) editor.EditorValue = value;
            openEditor = editor;
            editedCell = cell;
            control.Bounds = inner.GetCellDisplayRectangle(c, r, false);
            control.Visible = true;
            control.BringToFront();
            control.Focus();
        }

        internal void InnerMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        internal void InnerMouseMove(MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hit = inner.HitTest(e.X, e.Y);
            GridCell cell;
            if (hit.Type == DataGridViewHitTestType.Cell && TryGetCell(hit.RowIndex, hit.ColumnIndex, out cell) && CellMouseMove != null)
                CellMouseMove(this, new CellMouseEventArgs(cell, e));
            OnMouseMove(e);
        }

        internal void InnerClick(EventArgs e, MouseEventArgs me)
        {
            if (suppressClick) return;
            if (me != null) OnMouseClick(me);
            else OnClick(e);
        }

        /// <summary>The DataGridView that shows the grid; its mouse input goes to the vDataGridView.</summary>
        private class InnerGrid : System.Windows.Forms.DataGridView
        {
            private readonly vDataGridView owner;

            public InnerGrid(vDataGridView owner)
            {
                this.owner = owner;
                DoubleBuffered = true;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (!owner.InnerMouseDown(e)) base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                owner.InnerMouseUp(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                owner.InnerMouseMove(e);
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                owner.InnerClick(e, null);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                owner.InnerClick(e, e);
            }
        }
    }
}
