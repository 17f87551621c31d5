/*
 * A WinForms user control that draws one day (0 to 1440 minutes) as a 576-pixel strip at 2.5
 * minutes per pixel, with each interval painted over a background whose colours depend on whether
 * the schedule logic is Allowed or Forbidden. Mouse and key handlers select, drag, resize, add and
 * delete intervals, sharing the selected index, the drag start and the hit rectangles that
 * WhatInterval refreshes. Each change sets the interval's EditMode (New, Modify or Delete) instead
 * of dropping rows at once, except that New rows can be removed outright. TimeInterval holds one
 * interval in minutes and, in its setters, clamps it to the day, keeps it at least 15 minutes long
 * and rounds to 5 minutes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    public class IntEditor : UserControl
    {
        /// <summary>
        /// Owns the tooltip and timer created in InitializeComponent; Dispose releases them through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// One-shot timer (2000 ms) that clears ToolTipError after the interval-limit message has
        /// been shown.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox checkControl;
        private System.Windows.Forms.Label lblEvent;

        //---------------------------------------------------------

        private Rectangle rSh = new Rectangle();
        /// <summary>
        /// Hit rectangles of the interval last found by WhatInterval: whole body, then 3-pixel left
        /// and right edge strips; all zero when no interval was hit.
        /// </summary>
        private Rectangle rCInt = new Rectangle();
        private Rectangle rLCInt = new Rectangle();
        private Rectangle rRCInt = new Rectangle();

        /// <summary>
        /// Every interval, including ones marked Delete that are still kept so their deletion can
        /// be reported through EditMode.
        /// </summary>
        private List<TimeInterval> LInt;

        /// <summary>
        /// indLInt is the selected interval (-1 for none); startX is the mouse x at the start of a
        /// drag.
        /// </summary>
        private int indLInt = -1, startX = 0;
        /// <summary>
        /// bt/et hold the interval's times at mouse-down so a drag is always applied to the
        /// original values; otstup is the pixel x where minute 0 sits (130 with the event label, 10
        /// without).
        /// </summary>
        private int bt = 0, et = 0, otstup = 130;

        /// <summary>
        /// Which part of the selected interval a drag moves: both bounds, only the start, or only
        /// the end.
        /// </summary>
        private enum whatMove {AllIntrvl=1, Left=2, Right=3,None=0 }
        private whatMove WhatMove;

        public bool WriteScale = true;

        /// <summary>
        /// Height in pixels of the band above the strip that holds the hour ticks and numbers.
        /// </summary>
        private int HLegend = 7;

        /// <summary>
        /// Upper limit on intervals not marked Delete; additions beyond it are refused.
        /// </summary>
        private int maxCountInt;
        /// <summary>
        /// Allowed or Forbidden; the paint handler swaps the strip and interval colours on this
        /// value.
        /// </summary>
        private enumLogicSheduler logicSheduler;

        /// <summary>
        /// Values above zero make SetAppearance show the event label.
        /// </summary>
        private long idEvent;

        /// <summary>
        /// Text appended to the hover tooltip; set when an addition is refused and cleared by
        /// timer1.
        /// </summary>
        private string ToolTipError = "";
        //-----------------------------------------------------------------------

        public IntEditor()
            : base()
        {
            // Must run first: it creates lblEvent, checkControl and timer1, which the following
            // lines use.
            InitializeComponent();

            LInt = new List<TimeInterval>();

            maxCountInt = 1;
            idEvent = 0;
            lblEvent.Text = "";
            checkControl.Visible = true;
            // The designer enables timer1, so it is stopped here and only started by a refused
            // double-click.
            timer1.Stop();

            // Fixes otstup and width for the default state: idEvent 0 with the checkbox visible
            // gives otstup 10 and width 720.
            SetAppearance();
        }

        /// <summary>
        /// idEv below zero is stored as 0 and mCI below one as 1, so the limit always allows at
        /// least one interval.
        /// </summary>
        public IntEditor(long idEv, string txtEv, int mCI, bool ctrlEv)
            : base()
        {
            InitializeComponent();

            LInt = new List<TimeInterval>();

            if (mCI > 0) maxCountInt = mCI; else maxCountInt = 1;
            if (idEv >= 0) idEvent = idEv; else idEvent = 0;
            lblEvent.Text = txtEv;
            
            checkControl.Visible = ctrlEv;
            timer1.Stop();

            SetAppearance();
        }

        /// <summary>
        /// Standard designer disposal: releases the container holding the tooltip and timer, then
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires every mouse, key, paint and resize handler; the
        /// 840x34 to 600x20 size bounds match the widths that SetAppearance chooses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkControl = new System.Windows.Forms.CheckBox();
            this.lblEvent = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // checkControl
            // 
            this.checkControl.BackColor = System.Drawing.SystemColors.Control;
            this.checkControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkControl.Location = new System.Drawing.Point(720, 3);
            this.checkControl.Name = "checkControl";
            this.checkControl.Size = new System.Drawing.Size(120, 17);
            this.checkControl.TabIndex = 3;
            this.checkControl.TabStop = false;
            this.checkControl.Text = "Не контролировать";
            this.toolTip1.SetToolTip(this.checkControl, "Обязательное наступление события в разрешенные интервалы");
            this.checkControl.UseVisualStyleBackColor = false;
            this.checkControl.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.checkControl.MouseEnter += new System.EventHandler(this.checkBox1_MouseEnter);
            this.checkControl.MouseLeave += new System.EventHandler(this.checkBox1_MouseLeave);
            this.checkControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkControl_MouseUp);
            // 
            // lblEvent
            // 
            this.lblEvent.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblEvent.Location = new System.Drawing.Point(0, 0);
            this.lblEvent.Name = "lblEvent";
            this.lblEvent.Size = new System.Drawing.Size(120, 20);
            this.lblEvent.TabIndex = 4;
            this.lblEvent.Text = "Событие";
            this.lblEvent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblEvent, "Событие расписания");
            this.lblEvent.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            this.lblEvent.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // IntEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblEvent);
            this.Controls.Add(this.checkControl);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(840, 34);
            this.MinimumSize = new System.Drawing.Size(600, 20);
            this.Name = "IntEditor";
            this.Size = new System.Drawing.Size(840, 20);
            this.toolTip1.SetToolTip(this, "Клик - выделить, Дв.клик - добавить, Ctrl+, Alt+ стрелки  - изменение границ, Del - удалить");
            this.BackColorChanged += new System.EventHandler(this.IntEditor_BackColorChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IntEditor_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IntEditor_KeyDown);
            this.Leave += new System.EventHandler(this.IntEditor_Leave);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.IntEditor_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IntEditor_MouseDown);
            this.MouseLeave += new System.EventHandler(this.IntEditor_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IntEditor_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IntEditor_MouseUp);
            this.Resize += new System.EventHandler(this.IntEditor_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes the caller makes show on the next repaint.
        /// </summary>
        public List<TimeInterval> ListIntervals
        {
            get { return LInt; }
        }

        /// <summary>
        /// Changing visibility also reflows the layout, because otstup and width depend on it.
        /// </summary>
        public bool ControlVisible
        {
            get
            {
                return this.checkControl.Visible;
            }
            set
            {
                checkControl.Visible = value;
                SetAppearance();
            }
        }

        /// <summary>
        /// Picks the layout from two flags: otstup is 130 when idEvent &gt; 0 (room for the
        /// 120-pixel label) and 10 otherwise; width is 840 with label and checkbox, 720 with one of
        /// them and 600 with neither.
        /// </summary>
        private void SetAppearance()
        {
            if (idEvent > 0 & checkControl.Visible)
            {
                lblEvent.Visible = true;

                otstup = 130;

                this.Width = 840;
            }
            else if (idEvent <= 0 & checkControl.Visible)
            {
                lblEvent.Visible = false;

                otstup = 10;

                this.Width = 720;
            }

            else if (idEvent > 0 & !checkControl.Visible)
            {
                lblEvent.Visible = true;

                otstup = 130;

                this.Width = 720;
            }
            else if (idEvent <= 0 & !checkControl.Visible)
            {
                lblEvent.Visible = false;

                otstup = 10;

                this.Width = 600;
            }

            // Puts the checkbox just right of the 576-pixel strip; with otstup 130 it lands at x
            // 720, the designer position.
            checkControl.Left = otstup + 590;
        }

        /// <summary>
        /// Paints in three layers: strip background, intervals (skipping Delete-marked ones), then
        /// hour ticks and numbers; the selected interval gets a lighter fill and 4-pixel edge bars.
        /// </summary>
        private void IntEditor_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // rSh is recalculated on every paint, and the mouse handlers test against it, so they
            // rely on a paint having run after any layout change.
            rSh.X = otstup; 
            rSh.Y = HLegend;
            rSh.Width = 576; // 1440 / 2.5
            rSh.Height = this.Height-HLegend;

            // Allowed mode shows the day as salmon with green intervals; Forbidden swaps the two
            // colours.
            Color cCursor = Color.Aqua; 
            Color cDis = Color.Salmon;
            Color cChosen = Color.LightGreen;
            if (logicSheduler == enumLogicSheduler.Forbidden)
            {
                    cDis = Color.LightGreen;
                    cChosen = Color.Salmon;
            }

            using (Font fnt = new Font("MScerif", 6))
            {

                // One brush is reused for every fill and label by changing its Color, and it is
                // disposed at the end.
                SolidBrush br = new SolidBrush(cDis);
                e.Graphics.FillRectangle(br, rSh);

                for (int i1 = 0; i1 < LInt.Count; i1++)
                {
                    if (LInt[i1].EditMode != enumEdit.Delete )
                    {
                        // Minutes to pixels: 600 minutes (10:00) gives 600 / 2.5 = 240, plus
                        // otstup.
                        int x1 = (int)(LInt[i1].BeginTime / 2.5) + otstup;
                        int x2 = (int)(LInt[i1].EndTime / 2.5) + otstup;

                        if (i1 == indLInt)
                             { if(logicSheduler == enumLogicSheduler.Allowed)  br.Color = Color.LightCyan;
                               else                                            br.Color = Color.MistyRose;
                             }
                        else br.Color = cChosen;
                        // Intervals fill the full height below the legend band.
                        g.FillRectangle(br, new Rectangle(x1, HLegend, x2 - x1, this.Height - HLegend));

                        if (i1 == indLInt)
                        {
                            if (logicSheduler == enumLogicSheduler.Allowed) br.Color = Color.LimeGreen; 
                            else br.Color = Color.IndianRed;
                            // The edge bars are 4 pixels wide, a little wider than the 3-pixel
                            // edge hit strips in WhatInterval.
                            g.FillRectangle(br, new Rectangle(x1, HLegend, 4, this.Height - HLegend));
                            g.FillRectangle(br, new Rectangle(x2 - 4, HLegend, 4, this.Height - HLegend));                                   
                        }
                    }
                }

                // 25 ticks from hour 0 to 24 at 24 pixels each, since 60 minutes / 2.5 = 24; tick
                // 24 lands at the strip's right end, 576.
                for (int i1 = 0; i1 <= 24; i1++ )
                {
                    // A short 4-pixel-wide silver mark at the top of the strip for each hour.
                    e.Graphics.DrawLine(new Pen(Brushes.Silver, 4), i1 * 24+otstup-1, HLegend+1, i1 * 24+otstup+1, HLegend+1);
                    // The public WriteScale flag turns off only the hour numbers; the tick marks
                    // are always drawn.
                    if (WriteScale)
                    {
                        br.Color = Color.Black;
                        e.Graphics.DrawString(i1.ToString(), fnt, br, new Point(i1 * 24+otstup-3, -1));
                    }

                }
                br.Dispose();
                br = null;
            } // using font
        }

        // перерасчет при изменении размера
        private void IntEditor_Resize(object sender, EventArgs e)
        {
            // Only a repaint is needed, as rSh and all interval positions are worked out again in
            // the paint handler.
            this.Invalidate();
        }

        //возвращает индекс указанного интервала
        private int WhatInterval(int x)
        {
            // Returns the first interval not marked Delete whose drawn rectangle holds x, testing
            // at two thirds of the height so only x matters; the order of the list decides ties
            // between overlaps.
            for (int i = 0; i < LInt.Count; i++)
            {
                if (LInt[i].EditMode != enumEdit.Delete)
                {
                    int x1 = (int)(LInt[i].BeginTime / 2.5) + otstup;
                    int x2 = (int)(LInt[i].EndTime / 2.5) + otstup;

                    Rectangle rInt = new Rectangle(x1, HLegend, x2 - x1, this.Height - HLegend);
                    if (rInt.Contains(x, this.Height / 3 * 2))
                    {
                        // Side effect used by the mouse handlers: the body and edge rectangles of
                        // the hit interval are saved for later Contains tests.
                        rCInt.X = x1; rCInt.Y = HLegend; rCInt.Width = x2 - x1; rCInt.Height = this.Height - HLegend;
                        rLCInt.X = x1; rLCInt.Y = HLegend; rLCInt.Width = 3; rLCInt.Height = this.Height - HLegend;
                        rRCInt.X = x2 - 3; rRCInt.Y = HLegend; rRCInt.Width = 3; rRCInt.Height = this.Height - HLegend;

                        return i;
                    }
                }


            }
            // On a miss all three rectangles are zeroed so stale edges from an earlier hit cannot
            // match.
            rCInt.X = 0; rCInt.Y = 0; rCInt.Width = 0; rCInt.Height = 0;
            rLCInt.X = 0; rLCInt.Y = 0; rLCInt.Width = 0; rLCInt.Height = 0;
            rRCInt.X = 0; rRCInt.Y = 0; rRCInt.Width = 0; rRCInt.Height = 0;

            return -1;
        }
       
        /// <summary>
        /// Minutes to "hh:mm": 605 gives 10:05 and 1440 gives 24:00.
        /// </summary>
        private string TimeByInd(int time)
        {
            int h = time / 60;
            int m = time % 60;

            return h.ToString("00") + ":" + m.ToString("00");
        }


        /// <summary>
        /// A press inside the strip always clears the selection first; a left press then selects
        /// the interval under the cursor and records the drag start.
        /// </summary>
        private void IntEditor_MouseDown(object sender, MouseEventArgs e)
        {
            if (rSh.Contains(e.X, e.Y))
            {
                indLInt = -1;
                if (e.Button == MouseButtons.Left)
                {
                    // Also refreshes rCInt, rLCInt and rRCInt, which the checks below depend on.
                    indLInt = WhatInterval(e.X);
                    if (indLInt >= 0)
                    {
                        // bt and et keep the original bounds so every MouseMove offset is applied
                        // from these values, not added onto the last one.
                        startX = e.X;
                        bt = LInt[indLInt].BeginTime;
                        et = LInt[indLInt].EndTime;

                        // Cursor time is (x - otstup) * 2.5; 100 pixels into the strip reads
                        // 04:10.
                        toolTip1.ToolTipTitle = "№ " + (indLInt + 1).ToString() + "  " + TimeByInd(LInt[indLInt].BeginTime) + " - " + TimeByInd(LInt[indLInt].EndTime) + "    курсор - " + TimeByInd((int)((e.X - otstup) * 2.5));
                        toolTip1.Active = true;
                        
                        // The checks run body, left edge, right edge, so an edge hit overrides the
                        // body hit that always comes first.
                        if (rCInt.Contains(e.X, e.Y))
                        {
                            this.Cursor = Cursors.Hand;
                            WhatMove = whatMove.AllIntrvl;
                        }
                        if (rLCInt.Contains(e.X, e.Y))
                        {
                            this.Cursor = Cursors.Hand;
                            WhatMove = whatMove.Left;
                        }
                        if (rRCInt.Contains(e.X, e.Y))
                        {
                            this.Cursor = Cursors.Hand;
                            WhatMove = whatMove.Right;
                        }
                    }
                }
                this.Invalidate();
            }
            else
            {
                // A press outside the strip cancels any drag mode but leaves the selection as it
                // was.
                WhatMove = whatMove.None;
            }
        }
        /// <summary>
        /// With the left button down and an interval selected, drags it; in every case then updates
        /// the tooltip and the cursor shape for whatever lies under the pointer.
        /// </summary>
        private void IntEditor_MouseMove(object sender, MouseEventArgs e)
        {
            if (rSh.Contains(e.X, e.Y))
            {
                int tb = -1;

                // WhatMove decides which bounds move: Left moves only BeginTime, Right only
                // EndTime, any other value moves both.
                if (e.Button == MouseButtons.Left && indLInt >= 0)
                {
                    // Pixels to minutes with integer maths: 3 pixels gives 15 / 2 = 7, so 600
                    // becomes 607 and the setter rounds it to 605; -3 pixels gives -7, and 593
                    // rounds to 595.
                    if (WhatMove != whatMove.Right && e.X < startX) LInt[indLInt].BeginTime = bt + (e.X - startX) * 5 / 2;
                    if (WhatMove != whatMove.Left)  LInt[indLInt].EndTime = et + (int)(e.X - startX) * 5 / 2;
                    // Begin moves before End when dragging left and after it when dragging right,
                    // because each setter keeps 15 minutes to the other bound; moving 600-660
                    // right by 100 minutes with Begin first would stop Begin at 645 against the
                    // old end.
                    if (WhatMove != whatMove.Right && e.X >= startX) LInt[indLInt].BeginTime = bt + (e.X - startX) * 5 / 2;


                    // A New interval keeps New so it is still inserted, not updated.
                    if (LInt[indLInt].EditMode != enumEdit.New) LInt[indLInt].EditMode = enumEdit.Modify;

                    // WhatInterval is called only to move the hit rectangles to the new position;
                    // indLInt is put back before the queued repaint runs, so the dragged interval
                    // stays selected.
                    tb = indLInt;
                    indLInt = WhatInterval(e.X);
                    this.Invalidate();
                    indLInt = tb;
                    tb = -1;
                }

                // Hover handling, also run after a drag step.
                tb = WhatInterval(e.X);
                if (tb >= 0)
                {
                    toolTip1.ToolTipTitle = "№ " + (tb + 1).ToString() + "  " + TimeByInd(LInt[tb].BeginTime) + " - " + TimeByInd(LInt[tb].EndTime) + "    курсор - " + TimeByInd((int)((e.X - otstup) * 2.5));
                    toolTip1.Active = true;
               
                    this.Cursor = Cursors.Default;
                    // Cursor shapes are only shown for the selected interval; later matches win,
                    // so the 3-pixel edges show VSplit over the SizeWE body.
                    if (indLInt == tb)
                    {
                        // The shape, and with it WhatMove, is only updated while no button is
                        // pressed, so it cannot change in the middle of a drag.
                        if (e.Button != MouseButtons.Left)
                        {
                            if (rCInt.Contains(e.X, e.Y))
                            {
                                this.Cursor = Cursors.SizeWE;
                                WhatMove = whatMove.AllIntrvl;
                            }
                            if (rLCInt.Contains(e.X, e.Y))
                            {
                                this.Cursor = Cursors.VSplit;
                                WhatMove = whatMove.Left;
                            }
                            if (rRCInt.Contains(e.X, e.Y))
                            {
                                this.Cursor = Cursors.VSplit;
                                WhatMove = whatMove.Right;
                            }
                        }
                        else { this.Cursor = Cursors.Hand; }
                    }
                }
                else
                {
                    // Over empty strip the tooltip shows the cursor time and any pending limit
                    // message.
                    toolTip1.ToolTipTitle = "курсор - " + TimeByInd((int)((e.X - otstup) * 2.5))+ToolTipError;
                    toolTip1.Active = true;

                    this.Cursor = Cursors.Default;
                    this.Invalidate();
                }
            }
            else
            {
                // Leaving the strip hides the tooltip but keeps the selection.
                this.Cursor = Cursors.Default;
                toolTip1.Active = false;
            }

        }
        /// <summary>
        /// Ends a drag; WhatMove is only reset if the button is released over the strip.
        /// </summary>
        private void IntEditor_MouseUp(object sender, MouseEventArgs e)
        {
            startX = 0;
            if (rSh.Contains(e.X, e.Y)) WhatMove = whatMove.None; 
        }
        /// <summary>
        /// Adds a one-hour New interval starting at the full hour under the cursor, if the limit
        /// allows.
        /// </summary>
        private void IntEditor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (rSh.Contains(e.X, e.Y))
            {
                // Delete-marked intervals do not count toward the limit.
                if (CountVisibleInt() < maxCountInt)
                {
                    // Rounds the clicked time down to the hour: x = otstup + 100 gives 250
                    // minutes, 250 - 250 % 60 = 240, so the new interval is 04:00-05:00.
                    int nbt = (int)((e.X - otstup) * 2.5) - ((int)((e.X - otstup) * 2.5) % 60);
                    LInt.Add(new TimeInterval(nbt, nbt + 60, enumEdit.New));

                    this.Invalidate();
                
                }
                else 
                {
                    // At the limit the message is added to the hover tooltip and timer1 clears it
                    // about 2 seconds later.
                    ToolTipError = "  Максимальное количество интервалов "+maxCountInt.ToString();
                    timer1.Start();
                }
            }
        }
        /// <summary>
        /// x = 0 is always left of the strip (otstup is at least 10), so this clears the selection
        /// and the hit rectangles.
        /// </summary>
        private void IntEditor_MouseLeave(object sender, EventArgs e)
        {
            indLInt = WhatInterval(0);
            this.Cursor = Cursors.Default;
            WhatMove = whatMove.None;
            this.Invalidate();
        }
        /// <summary>
        /// Losing focus drops the selection so the keys act on nothing until the next click.
        /// </summary>
        private void IntEditor_Leave(object sender, EventArgs e)
        {
            indLInt = -1;
        }

        // объединяем пересекающиеся интервалы
        public void UnionIntersectingIntervals()
        {
            // Collects indices of New intervals to remove from the list; intervals that are not
            // New are only marked Delete and stay in the list.
            List<int> indToDelete = new List<int>();

            // Tests every ordered pair, so a pair that shares a start or an end, and so fails the
            // strict containment tests one way, is still caught by an overlap branch the other way
            // round.
            for (int i = 0; i < LInt.Count; i++)
            {
                for (int j = 0; j < LInt.Count; j++)
                {
                    // Once an interval is marked Delete it is skipped, so each index enters
                    // indToDelete at most once.
                    if (i != j && LInt[i].EditMode != enumEdit.Delete && LInt[j].EditMode != enumEdit.Delete)
                    {
                        // эдентичные интервалы
                        if (LInt[i].BeginTime == LInt[j].BeginTime && LInt[i].EndTime == LInt[j].EndTime)
                        {
                            // For identical intervals a New one is dropped; otherwise j is marked
                            // Delete and i remains.
                            if (LInt[i].EditMode == enumEdit.New)
                                { indToDelete.Add(i); LInt[i].EditMode = enumEdit.Delete; }
                            else
                            {
                                if (LInt[j].EditMode == enumEdit.New) indToDelete.Add(j);
                                LInt[j].EditMode = enumEdit.Delete;
                            }
                        }


                        // первый интервал внутри второго
                        else if (LInt[i].BeginTime > LInt[j].BeginTime && LInt[i].EndTime < LInt[j].EndTime)
                        {
                            // If i lies strictly inside j, a New i is dropped; an existing i takes
                            // j's bounds and is marked Modify, and j is marked Delete.
                            if (LInt[i].EditMode == enumEdit.New)
                                { indToDelete.Add(i); LInt[i].EditMode = enumEdit.Delete; }
                            else
                            {
                                LInt[i].BeginTime = LInt[j].BeginTime;
                                LInt[i].EndTime = LInt[j].EndTime;
                                LInt[i].EditMode = enumEdit.Modify;

                                if (LInt[j].EditMode == enumEdit.New) indToDelete.Add(j);
                                LInt[j].EditMode = enumEdit.Delete;
                            }
                        }
                        // второй инт внутри первого
                        else if (LInt[i].BeginTime < LInt[j].BeginTime && LInt[i].EndTime > LInt[j].EndTime)
                        {
                            // Mirror of the branch above with i and j swapped: the inner j is
                            // dropped, or takes i's bounds.
                            if (LInt[j].EditMode == enumEdit.New)
                                { indToDelete.Add(j); LInt[j].EditMode = enumEdit.Delete; }
                            else
                            {
                                LInt[j].BeginTime = LInt[i].BeginTime;
                                LInt[j].EndTime = LInt[i].EndTime;
                                LInt[j].EditMode = enumEdit.Modify;

                                if (LInt[i].EditMode == enumEdit.New) indToDelete.Add(i);
                                LInt[i].EditMode = enumEdit.Delete;
                            }
                        }
                        // второй накактывает на первый
                        else if (LInt[i].BeginTime <= LInt[j].EndTime && LInt[i].EndTime > LInt[j].EndTime)
                        {
                            // i starts within or exactly at the end of j and ends after it, so
                            // touching intervals merge too; with j 08:00-10:00 and a New i
                            // 09:00-11:00, j becomes 08:00-11:00 and i is dropped.
                            if (LInt[i].EditMode == enumEdit.New)
                            {
                                LInt[j].EndTime = LInt[i].EndTime;
                                if (LInt[j].EditMode != enumEdit.New) LInt[j].EditMode = enumEdit.Modify; //else j не трогаем
                                
                                indToDelete.Add(i); LInt[i].EditMode = enumEdit.Delete;
                            }
                            else
                            {
                                LInt[i].BeginTime = LInt[j].BeginTime;
                                LInt[i].EditMode = enumEdit.Modify;

                                if (LInt[j].EditMode == enumEdit.New)indToDelete.Add(j);
                                LInt[j].EditMode = enumEdit.Delete;
                            }
                        }
                        // первый наактывает на второй
                        else if (LInt[i].EndTime >= LInt[j].BeginTime && LInt[i].BeginTime < LInt[j].BeginTime)
                        {
                            // i starts before j and ends at or after j's start: a New i stretches
                            // j back to i's start; an existing i takes j's end and j is marked
                            // Delete.
                            if (LInt[i].EditMode == enumEdit.New)
                            {
                                LInt[j].BeginTime = LInt[i].BeginTime;
                                if (LInt[j].EditMode != enumEdit.New) LInt[j].EditMode = enumEdit.Modify;

                                indToDelete.Add(i); LInt[i].EditMode = enumEdit.Delete;
                            }
                            else
                            {
                                LInt[i].EndTime = LInt[j].EndTime;
                                LInt[i].EditMode = enumEdit.Modify;

                                if (LInt[j].EditMode == enumEdit.New) indToDelete.Add(j);
                                LInt[j].EditMode = enumEdit.Delete;                          
                            }
                        }

                    }
                }
            }

            // Removal runs from the highest index down so earlier removals do not shift indices
            // still to be removed.
            indToDelete.Sort();
            for( int i=indToDelete.Count-1; i>=0; i--)
            {
                // Removes by object reference, which is the entry at that index.
                LInt.Remove(LInt[indToDelete[i]]);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Any other background colour is set back to Transparent, which fires this handler once
        /// more with no further change.
        /// </summary>
        private void IntEditor_BackColorChanged(object sender, EventArgs e)
        {
            if (this.BackColor != Color.Transparent) this.BackColor = Color.Transparent;
        }

        // управление клавишами
        // Alt+стрелки - конец интервала
        // Ctrl+стрелки - начало интервала
        // Del - удалить
        private void IntEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only on the selected interval: Alt+arrows move its end, Ctrl+arrows its
            // start, Del removes it; other modifier combinations are ignored.
            if (indLInt != -1)
            {
                int dX=0;

                this.Cursor = new Cursor(Cursor.Current.Handle);
                // Current pixel bounds, used to put the mouse cursor on the edge being moved.
                int x1 = (int)(LInt[indLInt].BeginTime / 2.5) + otstup;
                int x2 = (int)(LInt[indLInt].EndTime / 2.5) + otstup;

                if (e.Alt == true & e.Control == false)
                {
                    // двигаем курсор
                    Point sc=this.PointToScreen(new Point(x2 - 2, HLegend + (this.Height - HLegend) / 2));
                        // The cursor is first placed 2 pixels inside the right edge, then shifted
                        // by dX to follow the change.
                        Cursor.Position=sc;
                  
                   
                    if (e.KeyCode == Keys.Right)
                    {
                        // Each press moves the bound by 5 minutes, which is 2 pixels at 2.5
                        // minutes per pixel, hence dX = 2.
                        LInt[indLInt].EndTime = LInt[indLInt].EndTime + 5;
                        this.Invalidate();
                        toolTip1.ToolTipTitle = "№ " + (indLInt + 1).ToString() + "  " + TimeByInd(LInt[indLInt].BeginTime) + " - " + TimeByInd(LInt[indLInt].EndTime);
                        toolTip1.Active = true;

                        dX = 2;
                    }
                    else if (e.KeyCode == Keys.Left)
                    {
                        LInt[indLInt].EndTime = LInt[indLInt].EndTime - 5;
                        this.Invalidate();
                        toolTip1.ToolTipTitle = "№ " + (indLInt + 1).ToString() + "  " + TimeByInd(LInt[indLInt].BeginTime) + " - " + TimeByInd(LInt[indLInt].EndTime);
                        toolTip1.Active = true;

                        dX = -2;
                    }
                        // With no arrow key dX stays 0, so the cursor only jumps to the edge.
                        Cursor.Position = new Point(Cursor.Position.X+dX, Cursor.Position.Y);
                }
                else if (e.Alt == false & e.Control == true)
                {
                    // двигаем курсор
                    Point sc = this.PointToScreen(new Point(x1 + 2, HLegend+(this.Height-HLegend)/2));
                    // Same steps as the Alt block, but for the start edge, 2 pixels inside it.
                    Cursor.Position = sc;

                    if (e.KeyCode == Keys.Right)
                    {
                        LInt[indLInt].BeginTime = LInt[indLInt].BeginTime + 5;
                        this.Invalidate();
                        toolTip1.ToolTipTitle = "№ " + (indLInt + 1).ToString() + "  " + TimeByInd(LInt[indLInt].BeginTime) + " - " + TimeByInd(LInt[indLInt].EndTime);
                        toolTip1.Active = true;

                        dX = 2;
                    }
                    else if (e.KeyCode == Keys.Left)
                    {
                        LInt[indLInt].BeginTime = LInt[indLInt].BeginTime - 5;
                        this.Invalidate();
                        toolTip1.ToolTipTitle = "№ " + (indLInt + 1).ToString() + "  " + TimeByInd(LInt[indLInt].BeginTime) + " - " + TimeByInd(LInt[indLInt].EndTime);
                        toolTip1.Active = true;

                        dX = -2;
                    }

                    Cursor.Position = new Point(Cursor.Position.X + dX, Cursor.Position.Y);
               
                }
                else if (e.Alt == false & e.Control == false)
                {
                    if (e.KeyCode == Keys.Delete)
                    {
                        // A New interval was never stored, so it is removed outright; any other is
                        // only marked Delete so it stays in the list while no longer drawn or
                        // counted.
                        if (LInt[indLInt].EditMode == enumEdit.New) LInt.Remove(LInt[indLInt]);
                        else LInt[indLInt].EditMode = enumEdit.Delete;
                        indLInt = -1;
                        this.Invalidate();
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Adds with EditMode Nothing, as loaded intervals; does nothing silently when the limit is
        /// reached.
        /// </summary>
        public void AddInterval(int newbt, int newet)
        {
            if (this.CountVisibleInt() < maxCountInt)
            {
                LInt.Add(new TimeInterval(newbt, newet));

                this.Invalidate();
            }
        }

        /// <summary>
        /// Stores a new object with the same bounds and mode, so later changes to the argument do
        /// not reach the list.
        /// </summary>
        public void AddInterval(TimeInterval newInt)
        {
            if (this.CountVisibleInt() < maxCountInt)
            {
                LInt.Add(new TimeInterval(newInt.BeginTime, newInt.EndTime, newInt.EditMode));
                this.Invalidate();
            }
        }

        /// <summary>
        /// Adds items in order until the limit is reached and drops the rest silently; each gets
        /// EditMode Nothing whatever the source's mode was.
        /// </summary>
        public void AddIntervalFromArr(TimeInterval[] newInts)
        {
            for (int i = 0; i < newInts.Count(); i++)
            {
                if (this.CountVisibleInt() < maxCountInt)
                {
                    LInt.Add(new TimeInterval(newInts[i].BeginTime, newInts[i].EndTime));
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Counts intervals not marked Delete; the limit checks and the double-click use it.
        /// </summary>
        private int CountVisibleInt()
        {
            int visC=0;
            foreach (TimeInterval ti in LInt)
            {
                if (ti.EditMode != enumEdit.Delete) visC++;
            }
            return visC;
        }

        /// <summary>
        /// Indexes the full list, Delete-marked entries included; returns the stored object itself,
        /// or null when the index is out of range.
        /// </summary>
        public TimeInterval GetIntervalbyIndex(int index)
        {
            if ((LInt.Count > 0) && (index >= 0) && (index < LInt.Count))
            {
                return LInt[index];
            }
            return null;
        }

        public int MaxCountInt
        {
            get
            {
                return maxCountInt;
            }
            set
            {
                // Any positive value, even the current one, clears all intervals; zero or less is
                // ignored.
                if (value > 0)
                {
                    LInt.Clear();
                    maxCountInt = value;
                    this.Invalidate();
                }
            }
        }

        public enumLogicSheduler LogicSheduler
        {
            get
            {
                return logicSheduler;
            }
            set
            {
                // Only the colours change, so a repaint is enough.
                logicSheduler = value;
                this.Invalidate();
            }
        }


        /// <summary>
        /// Runs once per start: clears the limit message and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ToolTipError = "";
            timer1.Stop();
        }

        /// <summary>
        /// The label shows the current state: "Контролировать" in bold when checked, "Не
        /// контролировать" otherwise.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chb = (CheckBox)sender;
            if (chb != null)
                if (chb.Checked)
                {
                    chb.Text = "Контролировать";
                    chb.Font = new Font(chb.Font.Name, chb.Font.Size, FontStyle.Bold);
                }
                else
                {
                    chb.Text = "Не контролировать";
                    chb.Font = new Font(chb.Font.Name, chb.Font.Size, FontStyle.Regular);
                }
        }
        /// <summary>
        /// Clears the title so the tooltip over the checkbox or label shows only its own text, not
        /// interval details left from the strip.
        /// </summary>
        private void checkBox1_MouseEnter(object sender, EventArgs e)
        {
            toolTip1.ToolTipTitle = "";
            toolTip1.Active = true;
        }
        private void label1_MouseEnter(object sender, EventArgs e)
        {
            toolTip1.ToolTipTitle = "";
            toolTip1.Active = true;


        }
        /// <summary>
        /// Hides the tooltip, which the strip handlers turn on again.
        /// </summary>
        private void checkBox1_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
        }
        private void label1_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
        }

        /// <summary>
        /// Setting the event id reflows the layout, since the label appears only for ids above
        /// zero.
        /// </summary>
        public long IDEvent
        {
            set
            {
                idEvent = value;
                SetAppearance();
            }
            get
            {
                return idEvent;
            }
        }

        public string TextEvent
        {
            set
            {
                lblEvent.Text = value;
            }
            get
            {
                return lblEvent.Text;
            }
        }
        /// <summary>
        /// Setting it from code fires CheckedChanged and updates the label, but the MouseUp handler
        /// does not run, so no interval is marked Modify.
        /// </summary>
        public bool ControlEvent
        {
            set
            {
                checkControl.Checked = value;
            }
            get
            {
                return checkControl.Checked;
            }
        }

        /// <summary>
        /// A click on the checkbox marks every interval that is neither New nor Delete as Modify,
        /// so the change counts as an edit of those intervals.
        /// </summary>
        private void checkControl_MouseUp(object sender, MouseEventArgs e)
        {
            foreach (TimeInterval ti in LInt)
            {
                if (ti.EditMode != enumEdit.New && ti.EditMode != enumEdit.Delete) ti.EditMode = enumEdit.Modify;
            }
        }
    }

    /// <summary>
    /// Holds one interval as minutes from midnight and its edit state; the setters keep values
    /// inside 0..1440 and 5-minute steps.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Класс с описанием параметров интервала
    /// </summary>
    public class TimeInterval
    {
        /// <summary>
        /// Minutes from 00:00, 0 to 1440.
        /// </summary>
        private int beginTime;
        private int endTime;
        private enumEdit editMode;

        /// <summary>
        /// конструктор без параметров
        /// </summary>
        public TimeInterval()
        {
            // Fields are set directly, as the setters would enforce the 15-minute rule against the
            // other bound.
            this.endTime = 0;
            this.beginTime = 0;
            this.editMode = enumEdit.Nothing;
        }

        /// <summary>
        /// конструктор с заданием начала и конца интервала
        /// </summary>
        /// <param name="bT">Начало</param>
        /// <param name="eT">Конец</param>
        public TimeInterval(int bT, int eT)
        {
            // EndTime is set before BeginTime because beginTime starts at 0: (600, 660) sets end
            // 660, then begin 600 passes 660 - 600 >= 15; in the other order begin would become 0
            // - 15 = -15.
            this.EndTime = eT;
            this.BeginTime = bT;
            this.editMode = enumEdit.Nothing;
        }

        /// <summary>
        /// конструктор с заданием начала и конца интервала и режима редактирования
        /// </summary>
        /// <param name="bT">Начало</param>
        /// <param name="eT">Конец</param>
        /// <param name="edMod">Режим редактирования</param>
        public TimeInterval(int bT, int eT, enumEdit edMod)
        {
            // Same order as the constructor above, for the same reason.
            this.EndTime = eT;
            this.BeginTime = bT;
            this.editMode = edMod;
        }

        /// <summary>
        /// Начало интервала в мин от 0 :00
        /// </summary>
        public int BeginTime
        {
            get { return this.beginTime; }
            set
            {
                // Checks in order: below 0 gives 0, above 1440 gives 1440, less than 15 before the
                // end gives end - 15 without rounding, else rounds to the nearest 5: 62 becomes 60
                // and 63 becomes 65.
                if (value < 0) this.beginTime = 0;
                else if (value > 24 * 60) this.beginTime = 24 * 60;
                else if (this.endTime - value < 15) this.beginTime = this.endTime - 15;
                else
                    // обновляем начало интервала (округл до 5)
                    this.beginTime = value + ((value % 5 > 0) ? ((value % 5 > 2) ? 5 - value % 5 : -1 * (value % 5)) : 0);
            }
        }

        /// <summary>
        /// Конец интервала в мин от 0 :00
        /// </summary>
        public int EndTime
        {
            get { return this.endTime; }
            set
            {
                // Mirror of BeginTime: clamps to 0..1440, else keeps the end at least 15 after the
                // start (begin + 15, not rounded), else rounds: 662 gives 660, 663 gives 665.
                if (value < 0) this.endTime = 0;
                else if (value > 24 * 60) this.endTime = 24 * 60;
                else if (value - this.beginTime < 15) this.endTime = this.beginTime + 15;
                else
                    // обновляем конец интервала (округл до 5)
                    this.endTime = value + ((value % 5 > 0) ? ((value % 5 > 2) ? 5 - value % 5 : -1 * (value % 5)) : 0);
            }
        }

        /// <summary>
        /// режим редактирования
        /// Nothing - без изменения
        /// New - новый
        /// Modify - изменен
        /// Delete - для удаления
        /// </summary>
        public enumEdit EditMode
        {
            // Plain field with no checks; the editor, not this class, keeps the New/Modify/Delete
            // transitions.
            get { return this.editMode; }
            set { this.editMode = value; }
        }

        /// <summary>
        /// Перегрузка ToString
        /// </summary>
        /// <returns>Строка hh:mm - hh:mm</returns>
        public override string ToString()
        {
            // Hours and minutes of each bound; 1440 shows as 24:00.
            int h1 = this.beginTime / 60;
            int m1 = this.beginTime % 60;
            int h2 = this.endTime / 60;
            int m2 = this.endTime % 60;
            
            return h1.ToString("00") + ":" +
                   m1.ToString("00") + " - " +
                   h2.ToString("00") + ":" +
                   m2.ToString("00");
        } 
    }


    // класс IntEditor принимает список объектов класа TimeInterval, отражает их в
    // виде двух цветов и подсвечивает их при наведении курсора, позволяет 
    // объединять интервалы, добавлять новые с помощью двойного клика и 
    // изменять их параметры мышью и клавишами и фиксирует их
    // состояние в виде об устойствах EditMode, которые затем используются
    // при обратной записи в базу данных
}
