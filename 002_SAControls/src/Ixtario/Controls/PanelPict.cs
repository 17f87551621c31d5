/*
 * A WinForms control that lays out GuardUnit tiles in a centred grid, paints them, blinks the
 * borders of units whose processing status is not Неопределено, and maps mouse positions back to
 * tiles for tooltips and click events. Units arrive through the ListGU wrapper's events or through
 * a MapsUC's events; AddGU drops duplicate IDObj values, subscribes to the unit's events, resorts
 * the list, and FillGU picks a column count that makes the grid fit the control's height. The tile
 * geometry (W, H, otstup, mcountGUinRow) is set only in the Paint handler, and PaintGU,
 * FindGUfromMouse, the status handler and the timer all reuse it. blinkGU is a subset of lGU, and
 * SetTimer1 keeps the timer running while that subset is non-empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

namespace Ixtario.Controls
{
    public partial class PanelPict : UserControl
    {
        /// <summary>
        /// Starts at 0, and AddGU accepts a new unit only while lGU.Count is below this, so nothing
        /// is added until MaxCountGU is set to a positive value.
        /// </summary>
        private int maxCountGU;
        /// <summary>
        /// Requested column count: 25 in the constructor, then replaced by FillGU on each resize,
        /// add or remove, or set directly through CountGUinRow.
        /// </summary>
        private int countGUinRow;
        /// <summary>
        /// Set in Paint to the smaller of countGUinRow and lGU.Count; it stays 0 until a paint with
        /// units has run, and every position calculation checks it is positive before dividing by
        /// it.
        /// </summary>
        private int mcountGUinRow; // количество элементов для отображение в одной строчке
        private int otstup;  // для горизонтального центрирования по середнине 
        private int W; // ширина элемента
        private int H; // высота элемента
        private int borderWidthGU;

        private bool newInterfase;
        private bool textShow;
        
        /// <summary>
        /// Tile height as a fraction of width: a 30-pixel-wide tile becomes (int)(30 * 0.65) = 19
        /// pixels high.
        /// </summary>
        private float kWH = 0.65f;

        private List<GuardUnit> lGU = new List<GuardUnit>(); // до InitializeComponent: под Mono Resize приходит из него
        /// <summary>
        /// Units whose status is not Неопределено; the timer toggles their borders, and SetTimer1
        /// keeps the timer enabled while this list has any entries.
        /// </summary>
        private List<GuardUnit> blinkGU;
        /// <summary>
        /// UpdatePict sets this to true before copying into a stored unit; if the copy leads to
        /// GU_TextChange resorting and invalidating the whole control, that handler clears it, and
        /// the single-tile repaint is skipped.
        /// </summary>
        bool UpdPic = false;
        private int distance;
        /// <summary>
        /// map_AddUnit accepts a map unit only when its IDCentralMonitoring equals this value.
        /// </summary>
        private int idCentralMonitoring;

        /// <summary>
        /// Raised by SetTimer1 with true while any unit is blinking and with false when none is.
        /// </summary>
        public delegate void DelegatOfChangedProsessing(object source, bool InProcessing);
        /// <summary>
        /// The index passed to handlers is the unit's zero-based position in the sorted lGU.
        /// </summary>
        public delegate void DelegatOfMouseClickUnit(object source, MouseEventArgs e, GuardUnit gu, int index);
        public delegate void DelegatOfMouseDoubleClickUnit(object source, MouseEventArgs e, GuardUnit gu, int index);

        #region Инициализация
        /// <summary>
        /// The control styles make painting double-buffered and user-drawn, and ResizeRedraw
        /// repaints the whole surface on every resize.
        /// </summary>
        public PanelPict()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            countGUinRow = 25;
            distance = 3;
            borderWidthGU = 2;
            lGU = new List<GuardUnit>();
            blinkGU = new List<GuardUnit>();

        }
        #region ListGU
        /// <summary>
        /// Each get builds a new GuardUnits over lGU and subscribes this control's handlers to it,
        /// so units added, removed or cleared through the returned object update this grid.
        /// </summary>
        public GuardUnits ListGU
        {
            get
            {
                GuardUnits gus = new GuardUnits(this.lGU);
                gus.AddUnit += lg_AddUnit;
                gus.RemoveUnit += lg_RemoveUnit;
                gus.ClearUnits += lg_ClearUnits;

                return gus;
            }
        }

        /// <summary>
        /// Clearing blinkGU before calling SetTimer1 makes it stop the timer and raise
        /// ChangedProsessing with false.
        /// </summary>
        private void lg_ClearUnits()
        {
            blinkGU.Clear();
            lGU.Clear();

            this.Invalidate();

            SetTimer1();
        }

        /// <summary>
        /// Unsubscribing stops this control from reacting to a unit it no longer shows; the unit is
        /// also taken out of blinkGU so the timer does not look for a position it no longer has.
        /// </summary>
        private void lg_RemoveUnit(GuardUnit gu)
        {
            gu.TextChange -= GU_TextChange;
            gu.StatusChange -= GU_StatusChange;
            blinkGU.Remove(gu);
            lGU.Remove(gu);

            Sorting();
            FillGU();

            SetTimer1();
        }

        private void lg_AddUnit(GuardUnit gu)
        {
            AddGU(gu);
        }
        #endregion
        #region SelectedGU
        public GuardUnit SelectedGU
        {
            get { return selectedGU; }
        }
        #endregion
        #region Публичные методы
        /// <summary>
        /// Tries 1, 2, 3 … columns and stops at the first count whose UsedHeight fits the control's
        /// Height, with 80 as the cap. Example: Width 831, Height 541, 100 units, distance 3: at 10
        /// columns the height is 546, which is too tall, and at 11 it is 496, so countGUinRow
        /// becomes 11.
        /// </summary>
        public void FillGU()
        {
            int curcntinrow = 1;

            while (UsedHeight(lGU.Count, curcntinrow) > this.Height)
            {
                curcntinrow++;
                if (curcntinrow > 80)
                {
                    curcntinrow = 80;
                    break;
                }
            }

            countGUinRow = curcntinrow;

            this.Invalidate();
        }

        /// <summary>
        /// Replaces lGU with a new sorted list and leaves an empty list as it is. With two orderby
        /// clauses the second is the primary key and the stable sort keeps NumObj order among units
        /// with equal Text; when text is hidden the units are ordered by NumObj only.
        /// </summary>
        private void Sorting()
        {
            if (lGU.Count > 0)
            {               

                IOrderedEnumerable<GuardUnit> o;
                List<GuardUnit> l = default;

                if (textShow)
                {
                    o = from GuardUnit in lGU
                        orderby GuardUnit.NumObj
                        orderby GuardUnit.Text
                        select GuardUnit;
                }
                else
                {
                    o = from GuardUnit in lGU
                        orderby GuardUnit.NumObj
                        select GuardUnit;
                }
                l = o.ToList();

                lGU = l;
            }
        }
        #endregion
        #region EventGU
        /// <summary>
        /// Resorts only when text is shown and the unit's Text differs from the value passed in,
        /// since only then can the order change.
        /// </summary>
        private void GU_TextChange(object source, string e)
        {
            GuardUnit gu = (GuardUnit)source;

            if (gu == null)
                return;

            if (textShow && gu.Text != e)
            {
                Sorting();
                this.Invalidate();
                UpdPic = false;
            }

        }

        /// <summary>
        /// Blink phase, flipped on each timer tick; on-phase ticks may show the status colour, and
        /// off-phase ticks make the border black.
        /// </summary>
        private bool flBlick = false;

        /// <summary>
        /// A unit returning to Неопределено is taken out of blinkGU and its border is drawn once at
        /// once so it does not stay in the last blink colour; any other status adds the unit to
        /// blinkGU once per IDObj. After that the tile is repainted and the timer state is updated.
        /// </summary>
        private void GU_StatusChange(object source, enumMoveOnAlarm alarm)
        {
            GuardUnit mGU = (GuardUnit)source;

            if (mGU == null)
                return;

            if (mGU.StProcessing == enumStatusProcessing.Неопределено)
            {
                GuardUnit gu = blinkGU.Find(delegate (GuardUnit gu2) { return gu2.IDObj == mGU.IDObj; });
                if (gu != null)
                {
                    if (mcountGUinRow > 0)
                    {
                        blinkGU.Remove(gu);

                        // The position comes from the zero-based index: column = index %
                        // mcountGUinRow and row = index / mcountGUinRow. Example: index 27 with 25
                        // columns, W 30, H 19 and distance 3 gives x = otstup + 3 + 33 * 2 and y =
                        // 3 + 22 * 1 = 25.
                        int x = otstup + (distance + (distance + W) * ((lGU.IndexOf(gu)) % mcountGUinRow)); // Текущего элемента по горизонтали
                        int y = distance + (distance + H) * ((lGU.IndexOf(gu)) / mcountGUinRow);             // по вертикали

                        // The border is forced to black only when there is no map or the unit has
                        // no geographic coordinates; otherwise the unit keeps its current border
                        // colour.
                        if (this.map == null || (this.map != null && mGU.GeographCoordinat.IsEmpty))
                            gu.CurrentBorderColor = Color.Black;

                        Pen p = new Pen(gu.CurrentBorderColor, borderWidthGU);
                        this.CreateGraphics().DrawRectangle(p, x, y, W, H);
                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                GuardUnit gu = blinkGU.Find(delegate (GuardUnit gu2) { return gu2.IDObj == mGU.IDObj; });
                if (gu == null)
                    blinkGU.Add(mGU);
            }

            // PaintGU takes a one-based index; if the unit is not in lGU, IndexOf returns -1,
            // which becomes 0, and PaintGU skips it.
            PaintGU(CreateGraphics(), lGU.IndexOf(mGU) + 1);

            SetTimer1();
        }

        public event DelegatOfChangedProsessing ChangedProsessing;
        #endregion
        #region Add обновление GU
        /// <summary>
        /// A new IDObj is added if there is capacity, then the list is resorted and refitted. An
        /// IDObj already in lGU is instead merged into the stored instance by UpdatePict, so lGU
        /// never holds two units with the same ID.
        /// </summary>
        private void AddGU(GuardUnit GU)
        {
            bool flAdd = false;
            GuardUnit gu = lGU.Find(delegate (GuardUnit gu2) { return gu2.IDObj == GU.IDObj; });

            if (gu == null)
            {
                if (lGU.Count < maxCountGU)
                {
                    if (this.map == null || (this.map != null && GU.GeographCoordinat.IsEmpty))
                        GU.CurrentBorderColor = Color.Black;

                    GU.TextChange += GU_TextChange;
                    GU.StatusChange += GU_StatusChange;

                    enumStatusProcessing sp = GU.StProcessing;
                    GU.StProcessing = sp;

                    lGU.Add(GU);
                    flAdd = true;

                    // A unit that arrives with a status other than Неопределено starts blinking
                    // straight away.
                    if (GU.StProcessing != enumStatusProcessing.Неопределено)
                    {
                        
                        if (!blinkGU.Contains(GU))
                        {
                            blinkGU.Add(GU);
                        }

                        SetTimer1();
                    }
                }
            }
            else
            {
                UpdatePict(GU);
            }

            if (flAdd)
            {
                Sorting();
                FillGU();
            }
        }

        #region CopyGU
        /// <summary>
        /// Copies the incoming unit's data into the instance already in lGU, keeping that instance
        /// and its event subscriptions, and redraws only that tile, and only when CompareGU reports
        /// a difference.
        /// </summary>
        private void UpdatePict(GuardUnit GU)
        {
            GuardUnit gu = lGU.Find(delegate (GuardUnit gu2) { return gu2.IDObj == GU.IDObj; });

            if (gu != null)
            {
                UpdPic = true;
                if (!GuardUnit.CompareGU(GU, gu))
                {

                    GuardUnit.CopyGuardUnit(GU, gu);

                    if (UpdPic)
                        PaintGU(CreateGraphics(), lGU.IndexOf(gu) + 1);
                }
            }
        }

        #endregion
        #endregion
        #region Get GU
        /// <summary>
        /// Takes a zero-based index and returns a new GuardUnit filled by CopyGuardUnit rather than
        /// the stored instance, or null when the index is out of range.
        /// </summary>
        GuardUnit GetGUbyIndex(int index)
        {
            if (index < lGU.Count && index >= 0)
            {
                GuardUnit guf = lGU[index];

                if (guf != null)
                {
                    GuardUnit guN = new GuardUnit(guf.IDObj, guf.NumObj);
                    GuardUnit.CopyGuardUnit(guf, guN);

                    return guN;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Looks a unit up by IDObj and, like GetGUbyIndex, returns a new instance filled from it,
        /// or null when no unit matches.
        /// </summary>
        GuardUnit GetGUbyID(long ID)
        {
            GuardUnit guf = lGU.Find(delegate (GuardUnit gu) { return gu.IDObj == ID; });

            if (guf != null)
            {
                GuardUnit guN = new GuardUnit(guf.IDObj, guf.NumObj);
                GuardUnit.CopyGuardUnit(guf, guN);

                return guN;
            }
            else
                return null;


        }
        #endregion

        #region Initialisation Properties
        /// <summary>
        /// Passed on to each unit's PaintPict; the control repaints only when the value changes.
        /// </summary>
        public bool NewInterfase
        {
            get { return newInterfase; }
            set
            {
                if (newInterfase != value)
                {
                    newInterfase = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// The sort order depends on this flag, so a change resorts lGU before repainting.
        /// </summary>
        public bool TextShow
        {
            get { return textShow; }
            set
            {
                if (textShow != value)
                {
                    textShow = value;
                    Sorting();
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Прочие public свойства Height Widht countGUinRow maxCountGU
        /// <summary>
        /// The tile size from the last paint; it is 0 by 0 before any paint with units.
        /// </summary>
        public Size SizeGU
        {
            get { return new Size(W, H); }
        }

        /// <summary>
        /// Negative values are stored as 0, which stops AddGU from adding anything.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int MaxCountGU
        {
            get { return maxCountGU; }
            set
            {
                if (value < 0)
                    maxCountGU = 0;
                else
                    maxCountGU = value;
            }
        }

        /// <summary>
        /// Clamped to 1..80, but the next FillGU, run on resize, add or remove, replaces the value.
        /// </summary>
        public int CountGUinRow
        {
            get { return countGUinRow; }
            set
            {
                if (value < 1)
                    countGUinRow = 1;
                else if (value > 80)
                    countGUinRow = 80;
                else
                    countGUinRow = value;

                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Works out the tile width for cntinrow columns, scales it by kWH, and multiplies by the
        /// number of rows rounded up, then adds the top and bottom gaps. Example: Width 831,
        /// distance 3, 100 units, 11 columns: w = 828 / 11 - 3 = 72, h = 46, rows = 10, giving 49 *
        /// 10 + 6 = 496.
        /// </summary>
        public int UsedHeight(int cnt, int cntinrow)
        {
            int w = (this.Width - distance) / cntinrow - distance;
            int h = (int)(w * kWH);

            return ((h + distance) * (cnt / cntinrow + ((cnt % cntinrow == 0) ? 0 : 1))) + distance + distance;
        }

        /// <summary>
        /// The gap between tiles and around the grid, clamped to 0..8.
        /// </summary>
        public int Distance
        {
            get { return distance; }
            set
            {
                if (value < 0)
                    distance = 0;
                else if (value > 8)
                    distance = 8;
                else
                    distance = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// The pen width for tile borders, clamped to 1..6.
        /// </summary>
        public int BorderWidthGU
        {
            get { return borderWidthGU; }
            set
            {
                if (value < 1)
                    borderWidthGU = 1;
                else if (value > 6)
                    borderWidthGU = 6;
                else
                    borderWidthGU = value;

                this.Invalidate();
            }
        }
        #endregion
        #region Resize
        private void PanelPict_Resize(object sender, EventArgs e)
        {
            FillGU();
        }
        #endregion
        #region Клики мыши
        public event DelegatOfMouseClickUnit MouseClickUnit;
        public event DelegatOfMouseDoubleClickUnit MouseDoubleClickUnit;


        private GuardUnit selectedGU;

        /// <summary>
        /// selectedGU is updated only when a MouseClickUnit handler is subscribed; FindGUfromMouse
        /// turns the one-based selectedIndexGU into the zero-based list index passed to the
        /// handler.
        /// </summary>
        private void PanelPict_MouseClick(object sender, MouseEventArgs e)
        {
            FindGUfromMouse(e);

            if (selectedIndexGU > 0)
            {
                if (MouseClickUnit != null)
                {
                    selectedGU = lGU[selectedIndexGU - 1];

                    if (MouseClickUnit != null)
                        MouseClickUnit(this, e, lGU[selectedIndexGU - 1], selectedIndexGU - 1);

                }
            }
        }

        /// <summary>
        /// Works like the single click but raises MouseDoubleClickUnit.
        /// </summary>
        private void PanelPict_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FindGUfromMouse(e);

            if (selectedIndexGU > 0 && MouseDoubleClickUnit != null)
            {
                if (MouseDoubleClickUnit != null)
                {
                    selectedGU = lGU[selectedIndexGU - 1];

                    if (MouseDoubleClickUnit != null)
                        MouseDoubleClickUnit(this, e, lGU[selectedIndexGU - 1], selectedIndexGU - 1);

                }

            }
        }

        /// <summary>
        /// One-based index of the tile under the mouse; 0 means the mouse is over no tile.
        /// </summary>
        private int selectedIndexGU = 0;
        /// <summary>
        /// The tooltip title is "(NumObj - [Text])  ToolTipText", and the bracketed part is left
        /// out when Text is empty or equal to the number. The title is written only when it
        /// changes, and the tooltip is switched off when the mouse leaves all tiles.
        /// </summary>
        private void PanelPict_MouseMove(object sender, MouseEventArgs e)
        {
            FindGUfromMouse(e);

            if (selectedIndexGU > 0)
            {
                string header = lGU[selectedIndexGU - 1].NumObj.ToString() +
                                ((lGU[selectedIndexGU - 1].NumObj.ToString() == lGU[selectedIndexGU - 1].Text || lGU[selectedIndexGU - 1].Text == "") ? "" : $" - [{lGU[selectedIndexGU - 1].Text}]");


                header = $"({header})" +
                         $"  {lGU[selectedIndexGU - 1].ToolTipText}";


                if (toolTip1.ToolTipTitle != header)
                    toolTip1.ToolTipTitle = header;

                if (!toolTip1.Active)
                    toolTip1.Active = true;
            }
            else
            {
                toolTip1.ToolTipTitle = "";
                toolTip1.Active = false;
            }
        }

        /// <summary>
        /// Integer division picks the grid cell under the mouse, then the tile's actual rectangle
        /// is tested so gaps and margins give 0. Example: otstup 1, W 30, distance 3: at X 40 the
        /// column is 39 / 33 + 1 = 2, whose tile spans 37..67, so it is a hit; at X 35 it is the
        /// same column but outside the tile, so the result is 0.
        /// </summary>
        private void FindGUfromMouse(MouseEventArgs e)
        {
            if (lGU.Count > 0 && mcountGUinRow > 0)
            {
                int x = (e.X - otstup) / (W + distance) + 1;
                int y = e.Y / (H + distance) + 1;

                selectedIndexGU = (y - 1) * mcountGUinRow + x;

                int xx = otstup + (distance + (distance + W) * ((selectedIndexGU - 1) % mcountGUinRow)); // Текущего элемента по горизонтали
                int yy = distance + (distance + H) * ((selectedIndexGU - 1) / mcountGUinRow);             // по вертикали

                Rectangle rectGU = new Rectangle(xx, yy, W, H);
                if (!rectGU.Contains(e.X, e.Y))
                    selectedIndexGU = 0;
            }
            else
                selectedIndexGU = 0;


            // The last row can be partly filled, so cells beyond the unit count also give 0.
            if (selectedIndexGU > lGU.Count)
                selectedIndexGU = 0;
        }
        #endregion
        /// <summary>
        /// Any other background colour is put back to Transparent straight away.
        /// </summary>
        private void PanelPict_BackColorChanged(object sender, EventArgs e)
        {
            if (this.BackColor != Color.Transparent)
                this.BackColor = Color.Transparent;
        }

        #region Paint Отрисовка в главном окне
        /// <summary>
        /// The only place the grid geometry is computed, so the event handlers and timer draw
        /// correct positions only after this has run.
        /// </summary>
        private void PanelPict_Paint(object sender, PaintEventArgs e)
        {
            if (lGU.Count == 0)
                return;

            if (countGUinRow == 0)
                countGUinRow = 30;

            // With fewer units than requested columns, the columns shrink to the unit count and
            // the tiles widen to fill the width.
            if (countGUinRow > lGU.Count)
                mcountGUinRow = lGU.Count;
            else
                mcountGUinRow = countGUinRow;

            W = ((this.Width - distance) / mcountGUinRow) - distance; // ширина элемента
            H = (int)(W * kWH); // высота элемента

            // Centres the grid. Example: Width 831, distance 3, 25 columns: W = 33 - 3 = 30, and
            // (831 - 33 * 25 - 3) / 2 = 1.
            otstup = ((this.Width - ((W + distance) * mcountGUinRow)) - (distance)) / 2;  // для горизонтального центрирования по середнине 
                                                                            // только если не меняем размер GU

            for (int count = 1; count <= lGU.Count; count++)
                PaintGU(e.Graphics, count);
        }

        /// <summary>
        /// Index is one-based; the unit draws its own picture first, then the border is drawn over
        /// it at the current borderWidthGU.
        /// </summary>
        private void PaintGU(Graphics G, int index)
        {
            if (mcountGUinRow > 0 && index > 0)
            {
                int x = otstup + (distance + (distance + W) * ((index - 1) % mcountGUinRow)); // Текущего элемента по горизонтали
                int y = distance + (distance + H) * ((index - 1) / mcountGUinRow);             // по вертикали

                lGU[index - 1].PaintPict(G, newInterfase, textShow, x, y, W, H);

                // Надо перерисовывать границу так как, если измениться размер GU, то границы не будет нужной ширины
                Pen p = new Pen(lGU[index - 1].CurrentBorderColor, borderWidthGU);
                G.DrawRectangle(p, x, y, W, H);
                p.Dispose();
                p = null;
            }

        }
        #endregion
        #region ID центрального пульта
        public int IDCentralMonitoring
        {
            get { return idCentralMonitoring; }
            set { idCentralMonitoring = value; }
        }
        #endregion

        /// <summary>
        /// КартаПо адрессу карта будит заменена
        /// </summary>
        public MapsUC Map
        {
            // Subscribes to the map's selection and unit events, so unit changes on the map reach
            // this grid; whether a map is set also decides which units get a black border.
            get { return map; }
            set
            {
                map = value;
                if (map != null) map.ChangeSelectedGU += map_ChangeSelectedGU;
                if (map != null) map.AddUnit += map_AddUnit;
                if (map != null) map.RemoveUnit += map_RemoveUnit;
                if (map != null) map.ClearUnits += map_ClearUnits;
            }
        }

        /// <summary>
        /// Only units of this control's central monitoring are taken; after adding, the incoming
        /// status is copied onto the entry found by ListGU[gu.IDObj].
        /// </summary>
        private void map_AddUnit(GuardUnit gu)
        {
            if (idCentralMonitoring == gu.IDCentralMonitoring)
            {
                AddGU(gu);
                this.ListGU[gu.IDObj].StProcessing = gu.StProcessing;
            }
        }

        /// <summary>
        /// Mirrors lg_RemoveUnit for units removed on the map.
        /// </summary>
        private void map_RemoveUnit(GuardUnit gu)
        {
            gu.TextChange -= GU_TextChange;
            gu.StatusChange -= GU_StatusChange;
            blinkGU.Remove(gu);
            lGU.Remove(gu);

            Sorting();
            FillGU();

            SetTimer1();
        }
        /// <summary>
        /// Mirrors lg_ClearUnits for the map's clear.
        /// </summary>
        private void map_ClearUnits()
        {
            blinkGU.Clear();
            lGU.Clear();

            this.Invalidate();

            SetTimer1();
        }

        private MapsUC map;

        /// <summary>
        /// A selection change on the map refits the columns and repaints.
        /// </summary>
        private void map_ChangeSelectedGU(object source)
        {
            FillGU();
        }


        /// <summary>
        /// Raises ChangedProsessing on every call, even if the timer state does not change.
        /// </summary>
        private void SetTimer1()
        {
            if (blinkGU.Count == 0)
            {
                timer1.Enabled = false;

                if(ChangedProsessing != null)
                    ChangedProsessing(this, false);
            }
            else if (blinkGU.Count > 0)
            {
                timer1.Enabled = true;

                if (ChangedProsessing != null)
                    ChangedProsessing(this,true);
            }
        }

        /// <summary>
        /// Each tick flips the phase. For a unit with no map or no coordinates, an on-phase tick
        /// turns a non-black border black and a black border into its status colour, and an
        /// off-phase tick makes it black. Example: an Аварийное unit goes red, black, red, and so
        /// on. Units on the map keep their colour but are redrawn.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (blinkGU.Count > 0)
            {
                flBlick = !flBlick;

                foreach (GuardUnit gu in blinkGU)
                {
                    if (mcountGUinRow > 0)
                    {
                        int x = otstup + (distance + (distance + W) * ((lGU.IndexOf(gu)) % mcountGUinRow)); // Текущего элемента по горизонтали
                        int y = distance + (distance + H) * ((lGU.IndexOf(gu)) / mcountGUinRow);             // по вертикали

                        if (this.map == null || (this.map != null && gu.GeographCoordinat.IsEmpty))
                        {
                            if (flBlick)
                            {
                                if (gu.CurrentBorderColor != Color.Black)
                                    gu.CurrentBorderColor = Color.Black;
                                else
                                {
                                    if (gu.StProcessing == enumStatusProcessing.Неопределено)
                                        gu.CurrentBorderColor = Color.Black;
                                    else if (gu.StProcessing == enumStatusProcessing.Аварийное)
                                        gu.CurrentBorderColor = Color.Red;
                                    else if (gu.StProcessing == enumStatusProcessing.Внимание)
                                        gu.CurrentBorderColor = Color.Gold;
                                }
                            }
                            else
                                gu.CurrentBorderColor = Color.Black;
                        }

                        Pen p = new Pen(gu.CurrentBorderColor, borderWidthGU);
                        // Draws straight onto the control's surface outside Paint, so the change
                        // shows at once, and the next full paint redraws it.
                        using (Graphics g = this.CreateGraphics())
                            g.DrawRectangle(p, x, y, W, H);
                        p.Dispose();
                        p = null;
                    }
                }
            }
        }
    }
}
