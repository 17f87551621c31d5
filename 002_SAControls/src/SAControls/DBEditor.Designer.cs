using System;
using VIBlend.WinForms.DataGridView;

namespace Ixtario.Controls
{
    public partial class DBEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization1 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBEditor));
            this.cb = new System.Windows.Forms.ComboBox();
            this.dgv = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.dp = new System.Windows.Forms.DateTimePicker();
            this.ud = new System.Windows.Forms.NumericUpDown();
            this.tb = new System.Windows.Forms.TextBox();
            this.ResizeTimer = new System.Windows.Forms.Timer(this.components);
            this.LVP = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.sc = new System.Windows.Forms.SplitContainer();
            this.Caption = new System.Windows.Forms.Label();
            this.ts = new System.Windows.Forms.ToolStrip();
            this.ButtonAdd = new System.Windows.Forms.ToolStripSplitButton();
            this.ButtonSave = new System.Windows.Forms.ToolStripButton();
            this.ButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.ButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.bt = new System.Windows.Forms.Button();
            this.hl = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sc)).BeginInit();
            this.sc.Panel1.SuspendLayout();
            this.sc.Panel2.SuspendLayout();
            this.sc.SuspendLayout();
            this.ts.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb
            // 
            this.cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb.FormattingEnabled = true;
            this.cb.Location = new System.Drawing.Point(758, 474);
            this.cb.Name = "cb";
            this.cb.Size = new System.Drawing.Size(22, 22);
            this.cb.TabIndex = 38;
            this.cb.Visible = false;
            this.cb.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedValueChanged);
            // 
            // dgv
            // 
            this.dgv.AllowAnimations = false;
            this.dgv.AllowCellMerge = false;
            this.dgv.AllowClipDrawing = false;
            this.dgv.AllowContextMenuColumnChooser = false;
            this.dgv.AllowContextMenuFiltering = false;
            this.dgv.AllowContextMenuGrouping = false;
            this.dgv.AllowContextMenuSorting = false;
            this.dgv.AllowCopyPaste = false;
            this.dgv.AllowDefaultContextMenu = true;
            this.dgv.AllowDragDropIndication = false;
            this.dgv.AllowHeaderItemHighlightOnCellSelection = true;
            this.dgv.AutoUpdateOnListChanged = false;
            this.dgv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.dgv.BindingProgressEnabled = false;
            this.dgv.BindingProgressSampleRate = 20000;
            this.dgv.CellsArea.AllowCellMerge = true;
            this.dgv.CellsArea.ConditionalFormattingEnabled = false;
            this.dgv.ColumnsHierarchy.AllowDragDrop = false;
            this.dgv.ColumnsHierarchy.AllowResize = true;
            this.dgv.ColumnsHierarchy.AutoStretchColumns = false;
            this.dgv.ColumnsHierarchy.Fixed = false;
            this.dgv.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.EnableColumnChooser = false;
            this.dgv.EnableResizeToolTip = true;
            this.dgv.EnableToolTips = true;
            this.dgv.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dgv.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dgv.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Off;
            this.dgv.GroupingDefaultHeaderTextVisible = false;
            this.dgv.GroupingEnabled = false;
            this.dgv.HorizontalScroll = 0;
            this.dgv.HorizontalScrollBarLargeChange = 10;
            this.dgv.HorizontalScrollBarSmallChange = 1;
            this.dgv.ImageList = null;
            this.dgv.Localization = dataGridLocalization1;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.MultipleSelectionEnabled = false;
            this.dgv.Name = "dgv";
            this.dgv.PivotColumnsTotalsEnabled = false;
            this.dgv.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.Cell;
            this.dgv.PivotRowsTotalsEnabled = false;
            this.dgv.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.Cell;
            this.dgv.RowsHierarchy.AllowDragDrop = false;
            this.dgv.RowsHierarchy.AllowResize = true;
            this.dgv.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.dgv.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.dgv.RowsHierarchy.Fixed = false;
            this.dgv.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.dgv.ScrollBarsEnabled = true;
            this.dgv.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dgv.SelectionBorderEnabled = true;
            this.dgv.SelectionBorderWidth = 2;
            this.dgv.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.CELL;
            this.dgv.Size = new System.Drawing.Size(803, 157);
            this.dgv.TabIndex = 36;
            this.dgv.ToolTipDuration = 5000;
            this.dgv.ToolTipShowDelay = 1500;
            this.dgv.VerticalScroll = 0;
            this.dgv.VerticalScrollBarLargeChange = 10;
            this.dgv.VerticalScrollBarSmallChange = 1;
            this.dgv.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.FINANCE;
            this.dgv.VirtualModeCellDefault = false;
            this.dgv.CellMouseDown += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.dgv_CellMouseDown);
            // 
            // dp
            // 
            this.dp.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dp.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dp.Location = new System.Drawing.Point(814, 478);
            this.dp.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.dp.Name = "dp";
            this.dp.Size = new System.Drawing.Size(18, 20);
            this.dp.TabIndex = 31;
            this.dp.Visible = false;
            this.dp.ValueChanged += new System.EventHandler(this.dp_ValueChanged);
            // 
            // ud
            // 
            this.ud.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ud.Location = new System.Drawing.Point(786, 477);
            this.ud.Name = "ud";
            this.ud.Size = new System.Drawing.Size(22, 20);
            this.ud.TabIndex = 30;
            this.ud.Visible = false;
            this.ud.ValueChanged += new System.EventHandler(this.ud_ValueChanged);
            // 
            // tb
            // 
            this.tb.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb.Location = new System.Drawing.Point(729, 476);
            this.tb.Name = "tb";
            this.tb.Size = new System.Drawing.Size(23, 20);
            this.tb.TabIndex = 29;
            this.tb.Visible = false;
            this.tb.TextChanged += new System.EventHandler(this.tb_TextChanged);
            this.tb.Leave += new System.EventHandler(this.tb_Leave);
            // 
            // ResizeTimer
            // 
            this.ResizeTimer.Interval = 200;
            this.ResizeTimer.Tick += new System.EventHandler(this.ResizeTimer_Tick);
            // 
            // LVP
            // 
            this.LVP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LVP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.LVP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LVP.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.LVP.FullRowSelect = true;
            this.LVP.GridLines = true;
            this.LVP.Location = new System.Drawing.Point(0, 0);
            this.LVP.MultiSelect = false;
            this.LVP.Name = "LVP";
            this.LVP.ShowItemToolTips = true;
            this.LVP.Size = new System.Drawing.Size(803, 298);
            this.LVP.TabIndex = 43;
            this.LVP.UseCompatibleStateImageBehavior = false;
            this.LVP.View = System.Windows.Forms.View.Details;
            this.LVP.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.LVP_ColumnWidthChanged);
            this.LVP.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LVP_ItemSelectionChanged);
            this.LVP.DoubleClick += new System.EventHandler(this.LVP_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Свойство";
            this.columnHeader1.Width = 470;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Значение";
            this.columnHeader2.Width = 251;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 16;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Width = 17;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Width = 14;
            // 
            // sc
            // 
            this.sc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sc.Location = new System.Drawing.Point(8, 65);
            this.sc.Name = "sc";
            this.sc.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sc.Panel1
            // 
            this.sc.Panel1.Controls.Add(this.dgv);
            this.sc.Panel1MinSize = 50;
            // 
            // sc.Panel2
            // 
            this.sc.Panel2.Controls.Add(this.LVP);
            this.sc.Panel2MinSize = 100;
            this.sc.Size = new System.Drawing.Size(803, 459);
            this.sc.SplitterDistance = 157;
            this.sc.TabIndex = 44;
            // 
            // Caption
            // 
            this.Caption.AutoSize = true;
            this.Caption.BackColor = System.Drawing.Color.Transparent;
            this.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Caption.Location = new System.Drawing.Point(10, 9);
            this.Caption.Name = "Caption";
            this.Caption.Size = new System.Drawing.Size(92, 18);
            this.Caption.TabIndex = 45;
            this.Caption.Text = "Classname";
            // 
            // ts
            // 
            this.ts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ts.AutoSize = false;
            this.ts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ts.Dock = System.Windows.Forms.DockStyle.None;
            this.ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ButtonAdd,
            this.ButtonSave,
            this.ButtonDelete,
            this.ButtonHelp,
            this.toolStripSeparator,
            this.ButtonPrint});
            this.ts.Location = new System.Drawing.Point(8, 34);
            this.ts.Name = "ts";
            this.ts.Size = new System.Drawing.Size(803, 27);
            this.ts.TabIndex = 46;
            this.ts.Text = "toolStrip1";
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("ButtonAdd.Image")));
            this.ButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(82, 24);
            this.ButtonAdd.Text = "&Создать";
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // ButtonSave
            // 
            this.ButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSave.Image")));
            this.ButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new System.Drawing.Size(82, 24);
            this.ButtonSave.Text = "Со&хранить";
            this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("ButtonDelete.Image")));
            this.ButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(71, 24);
            this.ButtonDelete.Text = "&Удалить";
            this.ButtonDelete.ToolTipText = "Удалить";
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("ButtonHelp.Image")));
            this.ButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(70, 24);
            this.ButtonHelp.Text = "Спр&авка";
            this.ButtonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 27);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrint.Image")));
            this.ButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new System.Drawing.Size(23, 24);
            this.ButtonPrint.Text = "&Печать";
            // 
            // ButtonClose
            // 
            this.ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonClose.BackColor = System.Drawing.Color.IndianRed;
            this.ButtonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ButtonClose.Location = new System.Drawing.Point(778, 9);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(34, 22);
            this.ButtonClose.TabIndex = 47;
            this.ButtonClose.Text = "x";
            this.ButtonClose.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonClose.UseVisualStyleBackColor = false;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // bt
            // 
            this.bt.Location = new System.Drawing.Point(838, 478);
            this.bt.Name = "bt";
            this.bt.Size = new System.Drawing.Size(23, 25);
            this.bt.TabIndex = 48;
            this.bt.UseVisualStyleBackColor = true;
            this.bt.Visible = false;
            this.bt.Click += new System.EventHandler(this.bt_Click);
            // 
            // hl
            // 
            this.hl.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hl.Location = new System.Drawing.Point(817, 462);
            this.hl.Name = "hl";
            this.hl.Size = new System.Drawing.Size(33, 15);
            this.hl.TabIndex = 49;
            this.hl.TabStop = true;
            this.hl.Tag = "";
            this.hl.Text = "hyperlink";
            this.hl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.hl.Visible = false;
            this.hl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.hl_LinkClicked);
            // 
            // DBEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.hl);
            this.Controls.Add(this.bt);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.ts);
            this.Controls.Add(this.Caption);
            this.Controls.Add(this.sc);
            this.Controls.Add(this.cb);
            this.Controls.Add(this.dp);
            this.Controls.Add(this.ud);
            this.Controls.Add(this.tb);
            this.Name = "DBEditor";
            this.Size = new System.Drawing.Size(819, 533);
            this.Load += new System.EventHandler(this.PropertyTable_Load);
            this.Resize += new System.EventHandler(this.PropertyTable_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.ud)).EndInit();
            this.sc.Panel1.ResumeLayout(false);
            this.sc.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sc)).EndInit();
            this.sc.ResumeLayout(false);
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cb;
        private vDataGridView dgv;
        private System.Windows.Forms.DateTimePicker dp;
        private System.Windows.Forms.NumericUpDown ud;
        private System.Windows.Forms.TextBox tb;
        private System.Windows.Forms.Timer ResizeTimer;
        private System.Windows.Forms.ListView LVP;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.SplitContainer sc;
        private System.Windows.Forms.Label Caption;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStrip ts;
        private System.Windows.Forms.ToolStripButton ButtonSave;
        private System.Windows.Forms.ToolStripButton ButtonPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton ButtonDelete;
        private System.Windows.Forms.ToolStripButton ButtonHelp;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.ToolStripSplitButton ButtonAdd;
        private System.Windows.Forms.Button bt;
        private System.Windows.Forms.LinkLabel hl;
    }
}
