/*
 * Edits an ordered list of threshold bounds on a horizontal value scale between Minimum and
 * Maximum. Below the scale it shows one table row per bound, naming the event sent and the script
 * run when the value falls below or rises above that bound. lBound holds the bounds in
 * non-decreasing order, and lMessage holds one event ID per scale segment, so it has lBound.Count
 * + 1 entries once any bound exists; AddBound, DelBound and SetMessage keep the two in step, and
 * Paint colours each segment from lMessage. Event and script templates must be added with AddTemp
 * before the first AddBound, because templates, Minimum and Maximum are frozen while bounds exist.
 * In EditMode the mouse handlers select a bound (indLBound), drag it or step it with the arrow
 * triangles, and Paint then moves the four combo boxes onto that bound's row, whose change
 * handlers write back into the selected Bound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
    {
    /// <summary>
    /// Each member's numeric value equals the number of decimal places of the step it names, which
    /// the Increment getter relies on when it casts incr back to this enum.
    /// </summary>
    public enum enumIncriment : byte { Whole, OneDecimal, OneHundredth, OneThousand };

    public partial class BoundEditor : UserControl
        {

        /// <summary>
        /// Lower end of the scale; starts at -100 and is also the value printed on the left rotated
        /// label.
        /// </summary>
        private decimal minimum;

        public decimal Minimum
            {
            get { return minimum; }
            // The new value is silently ignored unless it stays below maximum and no bounds exist
            // yet, so bounds already placed can never fall outside the range.
            set { if (value < maximum && lBound.Count == 0) minimum = value; }
            }

        private decimal maximum;

        public decimal Maximum
            {
            get { return maximum; }
            // Mirrors Minimum: accepted only above minimum and only while the bound list is empty.
            set { if (value > minimum && lBound.Count == 0) maximum = value; }
            }

        /// <summary>
        /// Turns the decimal step into the number of decimal places used by Math.Round and by the
        /// Increment getter: 1 gives 0, 0.1 gives 1, 0.01 gives 2 and 0.001 gives 3. Any other step
        /// leaves incr unchanged.
        /// </summary>
        private void SetIncr()
            {
            if (increment == 1) incr = 0;
            else if ((float)increment == 0.1f) incr = 1;
            else if ((float)increment == 0.01f) incr = 2;
            else if ((float)increment == 0.001f) incr = 3;
            }

        /// <summary>
        /// Step applied by the arrow triangles; set through Increment and starts at 1.
        /// </summary>
        private decimal increment;

        public enumIncriment Increment
            {
            get
                {
                SetIncr();
                return (enumIncriment)incr;
                }
            set
                {
                // new decimal(1, 0, 0, false, n) is 1 scaled by 10^-n, so the three branches below
                // give 0.1, 0.01 and 0.001.
                if (value == enumIncriment.Whole) increment = 1;
                else if (value == enumIncriment.OneDecimal) increment = new decimal(1, 0, 0, false, 1);
                else if (value == enumIncriment.OneHundredth) increment = new decimal(1, 0, 0, false, 2);
                else if (value == enumIncriment.OneThousand) increment = new decimal(1, 0, 0, false, 3);
                }
            }

        /// <summary>
        /// Event templates offered in the Send combo boxes; their IDs are what
        /// Bound.SendMessageDown/Up and lMessage store.
        /// </summary>
        private List<TempEvent> lTempEvent;

        public bool AddTemp(TempEvent tempEvent)
            {
            // Templates are frozen once any bound exists, because bounds and lMessage refer to
            // them by ID. A template whose ID is already present is rejected with false.
            if (lBound.Count > 0) return false;
            var b = lTempEvent.Find(te => te.ID == tempEvent.ID);
            if (b == null)
                {
                lTempEvent.Add(tempEvent);
                return true;
                }
            else return false;
            }

        /// <summary>
        /// Script templates offered in the Act combo boxes, matched by ID against
        /// Bound.ActionDown/Up.
        /// </summary>
        private List<TempScript> lTempScript;

        public bool AddTemp(TempScript tempScript)
            {
            if (lBound.Count > 0) return false;
            var b = lTempScript.Find(ts => ts.ID == tempScript.ID);
            if (b == null)
                {
                lTempScript.Add(tempScript);
                return true;
                }
            else return false;
            }

        /// <summary>
        /// Returns false and keeps both template lists while bounds exist, for the same reason
        /// AddTemp refuses.
        /// </summary>
        public bool ClearTemp()
            {
            if (lBound.Count == 0)
                {
                lTempEvent.Clear();
                lTempScript.Clear();
                return true;
                }
            else return false;
            }

        /// <summary>
        /// Text drawn for a bound side with no matching script, and the caption of the ID 0 entry
        /// in the Act combo boxes.
        /// </summary>
        private string emptyAction;
        public string EmptyAction
            {
            get { return emptyAction; }
            set { emptyAction = value; }
            }

        /// <summary>
        /// Same as EmptyAction for events: drawn when no template matches and used as the caption
        /// of the ID 0 Send entry.
        /// </summary>
        private string emptyEvent;

        public string EmptyEvent
            {
            get { return emptyEvent; }
            set { emptyEvent = value; }
            }

        private List<Bound> lBound;

        /// <summary>
        /// Appends a bound at the right end of the list. Bounds outside Minimum..Maximum, below the
        /// last bound, or whose non-zero SendMessageDown differs from the previous bound's
        /// SendMessageUp are dropped without notice; a value equal to the last bound is accepted.
        /// </summary>
        public void AddBound(Bound b)
            {
            if (b.Value >= minimum && b.Value <= maximum)
                {
                // lMessage gets its first slot here so that after the common resize below it holds
                // Count + 1 entries. Example: the first bound takes length 0 to 1, then 2 after
                // the add; a second bound reuses slot 1 and grows the array to 3.
                if (lBound.Count == 0)
                    //The first lBound
                    Array.Resize(ref lMessage, lMessage.Length + 1);
                else
                    {
                    //There will be lBound
                    if (b.Value < lBound[lBound.Count - 1].Value)
                        // wrong value
                        return;
                    
                    // The segment between two bounds carries one event, so the new bound's
                    // downward message must be empty or agree with the upward message already
                    // stored for that segment.
                    if (b.SendMessageDown != 0 && b.SendMessageDown != lBound[lBound.Count - 1].SendMessageUp)
                        // wrong SendMessageDown
                        return;
                    }

                lBound.Add(b);
                // Slot Count - 1 is the segment just below the new bound; it is written only when
                // the bound brings its own event, otherwise the slot keeps its current value.
                if (lBound[lBound.Count - 1].SendMessageDown != 0)
                    lMessage[lBound.Count - 1] = lBound[lBound.Count - 1].SendMessageDown;
                // Adds the slot for the segment above the new bound, which becomes the topmost
                // segment.
                Array.Resize(ref lMessage, lMessage.Length + 1);
                if (lBound[lBound.Count - 1].SendMessageUp != 0)
                    lMessage[lBound.Count] = lBound[lBound.Count - 1].SendMessageUp;
                Invalidate();
                }
            }

        /// <summary>
        /// Removes the last bound and the topmost segment slot; when the list becomes empty the
        /// remaining lower slot is dropped too, returning lMessage to length 0 as AddBound expects.
        /// </summary>
        public void DelBound()
            {
            Array.Resize(ref lMessage, lMessage.Length - 1);
            lBound.RemoveAt(lBound.Count - 1);
            // A selection pointing at the removed bound is cleared so Paint and the handlers do
            // not index past the list.
            if (indLBound >= lBound.Count)
                indLBound = -1;
            if (lBound.Count == 0) 
                Array.Resize(ref lMessage, lMessage.Length - 1);
            Invalidate();
            }

        /// <summary>
        /// The array is new, but since bounds are edited in place through the list indexer, Bound
        /// is a reference type and the elements are the same objects the editor changes.
        /// </summary>
        public Bound[] ListBounds
            {
            get { return lBound.ToArray(); }
            }

        /// <summary>
        /// Event ID per scale segment: index 0 lies below the first bound, index i between bounds
        /// i-1 and i, and the last index above the last bound; 0 means no event.
        /// </summary>
        private int[] lMessage;

        /// <summary>
        /// Index of the selected bound, or -1 for none; it decides whether combo boxes and arrows
        /// are shown and on which table row.
        /// </summary>
        private int indLBound;

        private int xDown, yDown, xUp, yUp, xMove, yMove;
        /// <summary>
        /// widthTB is the width of the central value column; heightRowTable is the table row height
        /// and also the scale's top offset, taken from the combo box height.
        /// </summary>
        private int widthTB, heightRowTable;
        private string units;

        public string Units
            {
            get { return units; }
            set { units = value; }
            }

        private Color colorUp, colorDoun;

        /// <summary>
        /// incr holds the decimal places from SetIncr; front and back are the left and right scale
        /// margins that hold the rotated min and max labels.
        /// </summary>
        private int incr, front, back;
        private int hScale;

        private Rectangle rScale;
        /// <summary>
        /// Triangle corners of the decrease (ppd) and increase (ppu) arrows, filled in by Paint and
        /// reused by the mouse handlers for hit testing.
        /// </summary>
        private Point[] ppd, ppu;
        /// <summary>
        /// 1 normally and 2 while the matching arrow is pressed; Paint uses the value minus 1 to
        /// pick one of its two outline colours.
        /// </summary>
        private int widthPenUp, widthPenDown;

        private bool editMode;

        public bool EditMode
            {
            get { return editMode; }
            // Switching mode either way clears the selection and resets the cursor, which also
            // ends any drag in progress.
            set
                {
                editMode = value;
                if (indLBound != -1) 
                    indLBound = -1;
                Invalidate();
                Cursor = Cursors.Default;
                }
            }

        public BoundEditor()
            {
            InitializeComponent();

            minimum = -100;
            maximum = 100;
            increment = 1;

            // The control paints everything itself into a back buffer, so dragging a bound redraws
            // without flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;

            lTempEvent = new List<TempEvent>();
            lTempScript = new List<TempScript>();
            lBound = new List<Bound>();
            // Stays empty until the first AddBound; see lMessage for its layout.
            lMessage = new int[0] { };

            colorUp = Color.Honeydew;
            colorDoun = Color.Azure;
            SendUp.BackColor = colorUp;
            ActUp.BackColor = colorUp;

            SendDown.BackColor = colorDoun;
            ActDown.BackColor = colorDoun;

            units = "°C";
            widthTB = 82;
            hScale = 40;

            ppd = new Point[3];
            ppu = new Point[3];
            incr = 0;

            widthPenUp = 1;
            widthPenDown = 1;

            emptyAction = "";
            emptyEvent = "";
            indLBound = -1;
            front = 26;
            back = 26;

            // Row height follows the combo box height; Load and FontChanged read it again after
            // fonts are applied.
            heightRowTable = SendDown.Height;
            }

        /// <summary>
        /// Gives the combo boxes the control's font, then re-reads the row height, since the combo
        /// height follows its font and every row position is built from heightRowTable.
        /// </summary>
        private void BoundEditor_Load(object sender, EventArgs e)
            {
            //Controls Fonts
            SendDown.Font = Font;
            ActDown.Font = Font;

            SendUp.Font = Font;
            ActUp.Font = Font;

            heightRowTable = SendDown.Height;

            Invalidate();
            }

        /// <summary>
        /// Draws the scale, segment colours, min and max labels, bound markers and the table, then
        /// shows or hides the editing combo boxes depending on indLBound.
        /// </summary>
        private void BoundEditor_Paint(object sender, PaintEventArgs e)
            {
            Graphics G = e.Graphics;
            int tp = heightRowTable;
            rScale = new Rectangle(new Point(front, tp), new Size(Width - (back + front), hScale));
            // Pixels per unit of value. Example: width 600 with 26-pixel margins gives 548 pixels
            // over -100..100, so 2.74 per unit, and a bound at 0 lands at x = 100 * 2.74 + 26 =
            // 300.
            float pixl = (Width - (back + front)) / (float)(maximum - minimum);

            G.FillRectangle(new SolidBrush(Color.MintCream), rScale);

            // Colours each segment with its event's colour; segments with ID 0 or an ID not among
            // the templates keep the background fill.
            for (int i = 0; i < lMessage.Length; i++)
                {
                if (lMessage[i] > 0)
                    {
                    var te = lTempEvent.Find(m => (m.ID == lMessage[i]));
                    if (te != null)
                        {
                        //msg=0 && 1bounds => 2 messages
                        Color tec = te.ColorEvent;
                        int left = 0;
                        // Segment i starts at bound i-1, and the first segment at the scale's left
                        // edge. Its width runs to bound i, or to maximum for the top segment.
                        if (i > 0)
                            left = (int)(((float)lBound[i - 1].Value - (float)minimum) * pixl);
                        int wth = 0;
                        if (i == 0)
                            {
                            wth = (int)(((float)lBound[0].Value - (float)minimum) * pixl);
                            }
                        else if (i == lMessage.Length - 1)
                            {
                            wth = (int)(((float)maximum - (float)lBound[i - 1].Value) * pixl);
                            }
                        else
                            { wth = (int)(((float)lBound[i].Value - (float)lBound[i - 1].Value) * pixl); }
                        G.FillRectangle(new SolidBrush(tec), new Rectangle(new Point(left + front, tp), new Size(wth, hScale)));
                        }
                    }
                }

            G.DrawRectangle(new Pen(Color.LightBlue, 2), rScale);

            //Label min
            RectangleF rrMin = new RectangleF(-(heightRowTable + 15 + hScale / 2) / 2, (heightRowTable + 21 + hScale / 2) / 2, heightRowTable + 27 + hScale, front);
            StringFormat tf = new StringFormat();
            tf.Alignment = StringAlignment.Center;
            tf.LineAlignment = StringAlignment.Center;
            Matrix rotateAt = new Matrix();
            // Rotates drawing by -90 degrees about the centre of the label rectangle so the
            // minimum reads vertically in the left margin; the transform is reset right after so
            // later drawing is upright.
            rotateAt.RotateAt(-90, new Point((int)rrMin.X + (int)rrMin.Width / 2, (int)rrMin.Y + (int)rrMin.Height / 2), MatrixOrder.Append);
            G.MultiplyTransform(rotateAt);
            G.DrawString(minimum + " " + units, Font, new SolidBrush(ForeColor), rrMin, tf);
            G.ResetTransform();
            rotateAt.Reset();
            //Label max
            RectangleF rrMax = new RectangleF(Width - (heightRowTable + 18 + hScale / 2), (heightRowTable + 21 + hScale / 2) / 2, heightRowTable + 27 + hScale, front);
            // The same rotation about the right-hand rectangle places the maximum in the right
            // margin.
            rotateAt.RotateAt(-90, new Point((int)rrMax.X + (int)rrMax.Width / 2, (int)rrMax.Y + (int)rrMax.Height / 2), MatrixOrder.Append);
            G.MultiplyTransform(rotateAt);
            G.DrawString(maximum + " " + units, Font, new SolidBrush(ForeColor), rrMax, tf);
            G.ResetTransform();

            //Scale and Bound
            for (int i = 0; i < lBound.Count; i++)
                {
                // Markers use the same value-to-pixel mapping as the segments; WhatBound repeats
                // this geometry for hit testing.
                int x = (int)(((float)lBound[i].Value - (float)minimum) * pixl) + front;

                int tboundWt = 4;
                Color cr = Color.LightCyan;
                if (indLBound == i)
                    {
                    cr = Color.Cyan;
                    }
                // The outline colour is the RGB inverse of the fill so the marker edge contrasts
                // with it.
                Color bContr = Color.FromArgb(cr.A, 255 - cr.R, 255 - cr.G, 255 - cr.B);
                G.FillRectangle(new SolidBrush(cr), new Rectangle(new Point(x - 2, tp), new Size(tboundWt, hScale)));
                G.DrawRectangle(new Pen(bContr), new Rectangle(new Point(x - 3, tp), new Size(tboundWt + 2, hScale)));
                // Only the selected bound shows its value above the scale, in a font one point
                // smaller, centred on its marker.
                if (indLBound == i)
                    {
                    Font f = new Font(Font.Name, Font.Size - 1f);
                    var r2 = G.MeasureString(lBound[i].Value.ToString() + " " + units, f);
                    G.DrawString(lBound[i].Value.ToString() + " " + units, f, new SolidBrush(ForeColor),
                        new PointF(x - r2.Width / 2, heightRowTable / 3));
                    }

                }

            UpdatelVdiscr(G);

            if (indLBound == -1)
                {
                // The visibility check makes the hide and Refresh run once when the selection is
                // cleared rather than on every paint. textBox1 is moved above the control's top,
                // out of view.
                if (SendDown.Visible)
                    {
                    SendDown.Visible = false;
                    SendUp.Visible = false;
                    ActDown.Visible = false;
                    ActUp.Visible = false;
                    textBox1.Top = -rScale.Height;
                    Refresh();
                    }
                }
            else
                {
                // sc[0] is the opaque inverse of BackColor for a normal arrow outline; sc[1] is
                // the same colour at about 100/255 of BackColor's alpha, used while the arrow is
                // pressed with width 2.
                Color[] sc = new Color[2]
                    {
                        Color.FromArgb(BackColor.A,255-BackColor.R,255-BackColor.G,255-BackColor.B),
                        Color.FromArgb((int)(BackColor.A / 255f * 100f), 255 - BackColor.R, 255 - BackColor.G, 255 - BackColor.B),
                    };
                int xt = Width / 2;
                // Top of the selected row, from the same base as UpdatelVdiscr and MouseClick; y2
                // is its bottom.
                int y1 = heightRowTable + 21 + 14 + hScale + heightRowTable * indLBound;
                int y2 = y1 + heightRowTable;
                // The increase arrow points right inside the value cell, which is widthTB wide and
                // centred on xt; with widthTB 82 its base is 29 and its tip 39 pixels right of
                // centre. The decrease arrow mirrors it on the left.
                ppu[0].X = xt + (widthTB / 2 - 12);
                ppu[0].Y = y1;
                ppu[1].X = xt + (widthTB / 2 - 12);
                ppu[1].Y = y2;
                ppu[2].X = xt + (widthTB / 2 - 2);
                ppu[2].Y = y1 + (y2 - y1) / 2;
                G.FillPolygon(new SolidBrush(colorUp), ppu);
                G.DrawPolygon(new Pen(sc[widthPenUp - 1], widthPenUp), ppu);
                ppd[0].X = xt - (widthTB / 2 - 12);
                ppd[0].Y = y1;
                ppd[1].X = xt - (widthTB / 2 - 12);
                ppd[1].Y = y2;
                ppd[2].X = xt - (widthTB / 2 - 2);
                ppd[2].Y = y1 + (y2 - y1) / 2;
                G.FillPolygon(new SolidBrush(colorDoun), ppd);
                G.DrawPolygon(new Pen(sc[widthPenDown - 1], widthPenDown), ppd);

                // A changed row top means a different bound was selected, so all four combo boxes
                // are refilled for it before moving onto its row, and focus goes to textBox1
                // rather than a combo box.
                if (SendDown.Top != y1)
                    {
                    UpdateControls(indLBound,0);
                    SendDown.Top = y1;
                    SendUp.Top = y1;
                    ActDown.Top = y1;
                    ActUp.Top = y1;
                    textBox1.Top = y1 + 6;
                    textBox1.Focus();
                    }
                if (!SendDown.Visible)
                    {
                    SendDown.Visible = true;
                    SendUp.Visible = true;
                    ActDown.Visible = true;
                    ActUp.Visible = true;
                    Refresh();
                    }
                
                }
            }

        /// <summary>
        /// Draws one table row per bound with five cells: down event, down script, value, up event,
        /// up script. Names come from the templates by ID, falling back to EmptyEvent or
        /// EmptyAction in the fore colour; event names use their event colour.
        /// </summary>
        private void UpdatelVdiscr(Graphics G)
            {
            string teStr;
            Color teClr;

            RectangleF rRect;
            StringFormat sf;

            float btrW;
            float baseY;

            for (int i = 0; i < lBound.Count; i++)
                {
                sf = new StringFormat();
                // A quarter of the width left beside the value column, in integer arithmetic like
                // the combo widths in Resize, so cells and combo boxes line up. Example: width 600
                // gives (600 - 82) / 4 = 129.
                btrW = (Width - widthTB) / 4;
                // Rows start 35 pixels below the scale's top offset plus its height, the same base
                // Paint and MouseClick use.
                baseY = heightRowTable + 21 + 14 + hScale;
                TempEvent te = lTempEvent.Find(m => (m.ID == lBound[i].SendMessageDown));
                if (te != null)
                    {
                    teStr = te.Name; teClr = te.ColorEvent;
                    }
                else
                    {
                    teStr = emptyEvent; teClr = ForeColor;
                    }
                rRect = new RectangleF(0, baseY + (heightRowTable * i), btrW, heightRowTable);
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                G.FillRectangle(new SolidBrush(colorDoun), rRect);
                G.DrawString(teStr, Font, new SolidBrush(teClr), rRect, sf);

                TempScript ts = lTempScript.Find(m => (m.ID == lBound[i].ActionDown));
                if (ts != null)
                    {
                    teStr = ts.Name; teClr = ForeColor;
                    }
                else
                    {
                    //If we don't want Actions down, they must be ""
                    //e.g. not 0
                    teStr = emptyAction; teClr = ForeColor;
                    }
                rRect = new RectangleF(btrW, baseY + (heightRowTable * i), btrW, heightRowTable);
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                G.FillRectangle(new SolidBrush(colorDoun), rRect);
                G.DrawString(teStr, Font, new SolidBrush(teClr), rRect, sf);

                // The value cell is not filled, so it shows the control background between the
                // down and up cells.
                rRect = new RectangleF(btrW + btrW, baseY + (heightRowTable * i), widthTB, heightRowTable);
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                teClr = ForeColor;
                G.DrawString(lBound[i].Value + " " + units, Font, new SolidBrush(teClr), rRect, sf);

                te = null;
                te = lTempEvent.Find(m => (m.ID == lBound[i].SendMessageUp));
                if (te != null)
                    {
                    teStr = te.Name; teClr = te.ColorEvent;
                    }
                else
                    {
                    teStr = emptyEvent; teClr = ForeColor;
                    }
                rRect = new RectangleF(btrW + btrW + widthTB, baseY + (heightRowTable * i), btrW, heightRowTable);
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                G.FillRectangle(new SolidBrush(colorUp), rRect);
                G.DrawString(teStr, Font, new SolidBrush(teClr), rRect, sf);

                ts = null;
                ts = lTempScript.Find(m => (m.ID == lBound[i].ActionUp));
                if (ts != null)
                    {
                    teStr = ts.Name; teClr = ForeColor;
                    }
                else
                    {
                    teStr = emptyAction; teClr = ForeColor;
                    }
                rRect = new RectangleF(btrW + btrW + btrW + widthTB, baseY + (heightRowTable * i), btrW, heightRowTable);
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                G.FillRectangle(new SolidBrush(colorUp), rRect);
                G.DrawString(teStr, Font, new SolidBrush(teClr), rRect, sf);
                }
            }

        /// <summary>
        /// False while UpdateControls rebuilds the combo boxes, so the SelectedIndexChanged
        /// handlers ignore the selection changes it makes itself.
        /// </summary>
        bool handClickCB = false;
        /// <summary>
        /// Refills the combo boxes for bound ib: numControl 0 refills all four, otherwise only the
        /// one whose TabIndex matches (SendDown 1, ActDown 2, SendUp 3, ActUp 4; textBox1 has 0).
        /// Each list starts with an ID 0 entry and ends with the bound's current choice selected,
        /// or the ID 0 entry if nothing matches.
        /// </summary>
        private void UpdateControls(int ib, int numControl)
            {
            handClickCB = false;
            if (numControl == 0 || numControl == SendDown.TabIndex)
                {
                SendDown.Items.Clear();
                SendDown.Items.Add(new TempEvent(0, emptyEvent, Color.Transparent));
                SendDown.SelectedIndex = SendDown.Items.Count - 1;

                TempEvent t;
                foreach (TempEvent x in lTempEvent)
                    {
                    t = x;
                    // The segment below bound ib may already carry an event from bound ib-1's
                    // upward message, and then only that event is offered. The first bound owns
                    // its lower segment alone, so it always gets the full list.
                    if (lMessage[ib] == 0 || ib == 0)
                        SendDown.Items.Add(t);
                    else
                        {
                        if (t.ID == lMessage[ib])
                            SendDown.Items.Add(t);
                        }
                    }
                for (int i = 0; i < SendDown.Items.Count; i++)
                    {
                    t = SendDown.Items[i] as TempEvent;
                    if (t.ID == lBound[ib].SendMessageDown)
                        SendDown.SelectedIndex = i;
                    }
                }
            if (numControl == 0 || numControl == ActDown.TabIndex)
                {
                ActDown.Items.Clear();
                ActDown.Items.Add(new TempScript(0, emptyAction));
                ActDown.SelectedIndex = ActDown.Items.Count - 1;
                foreach (TempScript t in lTempScript)
                    {
                    ActDown.Items.Add(t);
                    }
                for (int i = 0; i < ActDown.Items.Count; i++)
                    {
                    TempScript t = ActDown.Items[i] as TempScript;
                    if (lBound[ib].ActionDown == t.ID)
                        ActDown.SelectedIndex = i;
                    }
                }
            if (numControl == 0 || numControl == SendUp.TabIndex)
                {
                SendUp.Items.Clear();
                SendUp.Items.Add(new TempEvent(0, emptyEvent, Color.Transparent));
                SendUp.SelectedIndex = SendUp.Items.Count - 1;
                TempEvent t;
                foreach (TempEvent x in lTempEvent)
                    {
                    t = x;
                    // Same rule for the segment above the bound: limited to the stored event
                    // unless that is empty or the bound is the last one.
                    if (lMessage[ib + 1] == 0 || ib == lBound.Count - 1)
                        SendUp.Items.Add(t);
                    else
                        {
                        if (t.ID == lMessage[ib + 1])
                            SendUp.Items.Add(t);
                        }
                    }
                for (int i = 0; i < SendUp.Items.Count; i++)
                    {
                    t = SendUp.Items[i] as TempEvent;
                    if (t.ID == lBound[ib].SendMessageUp)
                        SendUp.SelectedIndex = i;
                    }
                }
            if (numControl == 0 || numControl == ActUp.TabIndex)
                {
                ActUp.Items.Clear();
                ActUp.Items.Add(new TempScript(0, emptyAction));
                ActUp.SelectedIndex = ActUp.Items.Count - 1;
                foreach (TempScript t in lTempScript)
                    ActUp.Items.Add(t);
                for (int i = 0; i < ActUp.Items.Count; i++)
                    {
                    TempScript t = ActUp.Items[i] as TempScript;
                    if (t.ID == lBound[ib].ActionUp)
                        ActUp.SelectedIndex = i;
                    }
                }
            handClickCB = true;
            }

        /// <summary>
        /// Returns the index of the first bound whose 8-pixel-wide marker strip, spanning the scale
        /// height, contains p, or -1.
        /// </summary>
        private int WhatBound(Point p)
            {
            for (int i = 0; i < lBound.Count; i++)
                {
                int tbWth = 8;
                float pixl = (Width - (back + front)) / (float)(maximum - minimum);
                Rectangle r = new Rectangle((int)(((float)lBound[i].Value - (float)minimum) * pixl) - tbWth / 2 + front, heightRowTable, tbWth, hScale);
                if (r.Contains(p)) return i;
                }
            return -1;
            }

        /// <summary>
        /// Checks a candidate value for the selected bound so bounds stay strictly ordered: the
        /// first bound may reach minimum and the last maximum, but each stays strictly between its
        /// neighbours. One bound may take the whole range; with none, nothing passes. It reads
        /// indLBound, so a bound must be selected.
        /// </summary>
        private bool TestVal(decimal val)
            {
            if (lBound.Count > 1)
                {
                if (indLBound == 0)
                    {
                    if (val >= minimum && val < lBound[indLBound + 1].Value)
                        {
                        return true;
                        }
                    else
                        {
                        return false;
                        }
                    }
                else if (indLBound == lBound.Count - 1)
                    {
                    if (val > lBound[indLBound - 1].Value && val <= maximum)
                        {
                        return true;
                        }
                    else
                        {
                        return false;
                        }
                    }
                else
                    {
                    if (val > lBound[indLBound - 1].Value && val < lBound[indLBound + 1].Value)
                        {
                        return true;
                        }
                    else
                        {
                        return false;
                        }
                    }
                }
            else if (lBound.Count == 1)
                {
                if (val >= minimum && val <= maximum)
                    {
                    return true;
                    }
                else
                    {
                    return false;
                    }
                }
            return false;
            }

        /// <summary>
        /// Works only in edit mode. A press on the scale selects the bound under the pointer or
        /// clears the selection; the Hand cursor set here is the flag MouseMove uses to drag.
        /// </summary>
        private void BoundEditor_MouseDown(object sender, MouseEventArgs e)
            {
            if (!editMode) return;
            if (rScale.Contains(e.X, e.Y))
                {
                xDown = e.X;
                yDown = e.Y;

                indLBound = WhatBound(new Point(xDown, yDown));
                Cursor = Cursors.Default;
                if (indLBound > -1)
                    {
                    Cursor = Cursors.Hand;
                    Invalidate();
                    }
                }
            else
                {
                // A press outside the scale with a bound selected thickens the outline of the
                // arrow under the pointer; MouseUp sets it back to 1.
                if (indLBound > -1)
                    {
                    GraphicsPath GP = new GraphicsPath();
                    GP.AddPolygon(ppu);
                    if (GP.IsVisible(e.X, e.Y))
                        widthPenUp = 2;
                    GP = new GraphicsPath();
                    GP.AddPolygon(ppd);
                    if (GP.IsVisible(e.X, e.Y))
                        widthPenDown = 2;
                    Invalidate();
                    }
                }
            }

        /// <summary>
        /// Drags the selected bound while the Hand cursor from MouseDown is active; otherwise shows
        /// VSplit when hovering over a marker.
        /// </summary>
        private void BoundEditor_MouseMove(object sender, MouseEventArgs e)
            {
            if (!editMode) return;
            if (rScale.Contains(e.X, e.Y))
                {
                xMove = e.X;
                yMove = e.Y;

                if (Cursor == Cursors.Hand && indLBound > -1)
                    {
                    float pixl = (Width - (back + front)) / ((float)maximum - (float)minimum);
                    // Inverse of Paint's mapping. Example: x = 300 at 2.74 pixels per unit gives
                    // 274 / 2.74 = 100 above -100, so 0, then rounded to the increment's decimal
                    // places.
                    decimal va = (decimal)(float)((xMove - front) / pixl) + minimum;
                    if (TestVal(va))
                        {
                        SetIncr();
                        lBound[indLBound].Value = Math.Round(va, incr);
                        Invalidate();
                        }
                    else
                        {
                        // A value outside the allowed gap resets the cursor, which ends the drag
                        // until the next press on the bound.
                        Cursor = Cursors.Default;
                        Invalidate();
                        }
                    }
                else
                    {
                    Cursor = Cursors.Default;
                    if (WhatBound(new Point(xMove, yMove)) > -1)
                        Cursor = Cursors.VSplit;
                    }
                }
            else
                Cursor = Cursors.Default;
            }

        /// <summary>
        /// Ends a drag released over the scale, and resets any pressed arrow outline wherever the
        /// button is released.
        /// </summary>
        private void BoundEditor_MouseUp(object sender, MouseEventArgs e)
            {
            if (!editMode) return;
            if (rScale.Contains(e.X, e.Y))
                {
                xUp = e.X;
                yUp = e.Y;

                if (Cursor == Cursors.Hand) Cursor = Cursors.Default;
                Invalidate();
                }
            if (widthPenUp == 2 || widthPenDown == 2)
                {
                widthPenUp = 1;
                widthPenDown = 1;
                Invalidate();
                }
            }

        /// <summary>
        /// A click on an arrow steps the selected value by the increment if TestVal allows it and
        /// returns; otherwise a click on any table row other than the selected one selects that
        /// row's bound.
        /// </summary>
        private void BoundEditor_MouseClick(object sender, MouseEventArgs e)
            {
            if (!editMode) return;
            if (indLBound > -1)
                {
                GraphicsPath GP = new GraphicsPath();
                GP.AddPolygon(ppu);
                if (GP.IsVisible(e.X, e.Y))
                    {
                    // Example: 20.5 with increment 0.1 becomes 20.6, rounded to one decimal place.
                    decimal vb = lBound[indLBound].Value + increment;
                    SetIncr();
                    if (TestVal(vb))
                        lBound[indLBound].Value = Math.Round(vb, incr);
                    Invalidate();
                    return;
                    }
                GP = new GraphicsPath();
                GP.AddPolygon(ppd);
                if (GP.IsVisible(e.X, e.Y))
                    {
                    decimal vb = lBound[indLBound].Value - increment;
                    SetIncr();
                    if (TestVal(vb))
                        lBound[indLBound].Value = Math.Round(vb, incr);
                    Invalidate();
                    return;
                    }
                }
            for (int i = 0; i < lBound.Count; i++)
                {
                // Rows span the whole control width, so a click anywhere across a row selects it.
                RectangleF r = new RectangleF(0, (heightRowTable + 21 + 14 + hScale) + heightRowTable * i, Width, heightRowTable);
                if (r.Contains(e.X, e.Y) && i != indLBound)
                    {
                    indLBound = i;
                    Invalidate();
                    }
                }
            }

        private void BoundEditor_MouseDoubleClick(object sender, MouseEventArgs e)
            {
            }

        /// <summary>
        /// Lays out the captions above the table and the combo boxes in the four side columns
        /// around the value column. Example: width 600 gives 129-pixel columns at 0, 129, 340 and
        /// 469, with the value column from 258 to 340.
        /// </summary>
        private void BoundEditor_Resize(object sender, EventArgs e)
            {
            // The captions sit 17 pixels above the first row, whose top is heightRowTable + 35 +
            // hScale.
            lblDown.Top = heightRowTable + 18 + hScale;
            lblUp.Top = heightRowTable + 18 + hScale;

            lblDown.Left = 0;
            lblDown.Width = (Width - widthTB) / 2;
            lblUp.Left = lblDown.Right + widthTB;
            lblUp.Width = (Width - widthTB) / 2;

            int rw = (Width - widthTB) / 4;

            SendDown.Left = 0;
            SendDown.Width = rw;
            SendDown.Height = heightRowTable;

            ActDown.Left = rw;
            ActDown.Width = rw;
            ActDown.Height = heightRowTable;

            SendUp.Left = rw + rw + widthTB;
            SendUp.Width = rw;
            SendUp.Height = heightRowTable;

            ActUp.Left = rw + rw + rw + widthTB;
            ActUp.Width = rw;
            ActUp.Height = heightRowTable;

            Invalidate();
            Refresh();
            }

        /// <summary>
        /// Changes made by UpdateControls are ignored. A user choice is stored on the selected
        /// bound, the segment below it is recomputed, and this combo box is refilled.
        /// </summary>
        private void SendDown_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (handClickCB)
                {
                TempEvent te = SendDown.Items[SendDown.SelectedIndex] as TempEvent;
                lBound[indLBound].SendMessageDown = te.ID;
                SetMessage(indLBound);
                Invalidate();
                UpdateControls(indLBound,SendDown.TabIndex);
                textBox1.Focus();                
                }
            }

        /// <summary>
        /// Scripts do not affect lMessage, so only the bound, the table and this combo box are
        /// updated.
        /// </summary>
        private void ActDown_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (handClickCB)
                {
                TempScript ts = ActDown.Items[ActDown.SelectedIndex] as TempScript;
                lBound[indLBound].ActionDown = ts.ID;
                Invalidate();
                UpdateControls(indLBound,ActDown.TabIndex);
                textBox1.Focus();
                }
            }

        private void SendUp_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (handClickCB)
                {
                TempEvent te = SendUp.Items[SendUp.SelectedIndex] as TempEvent;
                lBound[indLBound].SendMessageUp = te.ID;
                // The up message belongs to the segment above the bound, at index indLBound + 1.
                SetMessage(indLBound + 1);
                Invalidate();
                UpdateControls(indLBound,SendUp.TabIndex);
                textBox1.Focus();
                }
            }

        private void ActUp_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (handClickCB)
                {
                TempScript ts = ActUp.Items[ActUp.SelectedIndex] as TempScript;
                lBound[indLBound].ActionUp = ts.ID;
                Invalidate();
                UpdateControls(indLBound,ActUp.TabIndex);
                textBox1.Focus();
                }
            }

        /// <summary>
        /// Recomputes segment ind from the bounds around it: the first segment from bound 0's down
        /// message, the last from the last bound's up message. In a middle segment the previous
        /// bound's non-zero up message wins over this bound's down message, and with both zero it
        /// becomes 0.
        /// </summary>
        private void SetMessage(int ind)
            {
            if (ind > lMessage.Length) return;
            if (ind == 0)
                lMessage[ind] = lBound[ind].SendMessageDown;
            else if (ind == lMessage.Length - 1)
                lMessage[ind] = lBound[ind - 1].SendMessageUp;
            else
                {
                lMessage[ind] = 0;
                if (lBound[ind].SendMessageDown != 0)
                    lMessage[ind] = lBound[ind].SendMessageDown;
                if (lBound[ind-1].SendMessageUp != 0)
                    lMessage[ind] = lBound[ind - 1].SendMessageUp;
                }
            }

        /// <summary>
        /// Moves focus back to textBox1 when a list closes, as the change handlers do.
        /// </summary>
        private void CBDropDownClosed(object sender, EventArgs e)
            {
            textBox1.Focus();
            }

        /// <summary>
        /// Same as Load: the combo boxes take the new font and the row height is re-read from them,
        /// so the scale and table move with it.
        /// </summary>
        private void BoundEditor_FontChanged(object sender, EventArgs e)
            {
            SendDown.Font = Font;
            ActDown.Font = Font;

            SendUp.Font = Font;
            ActUp.Font = Font;
            
            heightRowTable = SendDown.Height;

            Invalidate();
            }
        }
    }
