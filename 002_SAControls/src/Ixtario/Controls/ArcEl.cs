/*
 * Represents an arc inside the box between koordEl[0] and koordEl[1], drawn with GDI+ from
 * startAngle over sweepAngle degrees. DrawEl clamps the box and fills the ten handle rectangles in
 * cornerEl: calkActionRectangle sets 0–7 and GetArcStartEnd sets 8 and 9 at the arc's ends. It
 * then draws under one matrix for rotation and panel scaling and refreshes OutRect. Action drags
 * handles 8 and 9 to change the angles and passes all other handles to the base. ContainsInEl
 * repeats the drawing transform for hit testing, PrintEl draws with a print scale and offset, and
 * GEToArray packs the element into 21 bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

namespace Ixtario.Controls {
    /// <summary>
    /// An arc element; the fill color is always passed to the base as transparent, and an arrowhead
    /// can be drawn at either or both ends.
    /// </summary>
    [Serializable()]
    public class ArcEl : GraphEllement {
        /// <summary>
        /// Chooses which ends get an arrowhead cap; unlike the angle properties, setting it marks
        /// nothing as edited.
        /// </summary>
        private enumArrow arrow;
        /// <summary>
        /// Start angle in degrees as Graphics.DrawArc takes it, measured clockwise from the box's
        /// positive x axis.
        /// </summary>
        protected double startAngle;
        /// <summary>
        /// Sweep in degrees from the start; its sign gives the direction, which Action keeps when
        /// the end handle is dragged.
        /// </summary>
        protected double sweepAngle;

        public ArcEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, float Angle1, float Angle2) :
            base(idEl, koordEl, sizePen, colorBorder, Color.Transparent) {
            typeEl = enumTypeGrahpElement.Arc;
            this.startAngle = Angle1;
            this.sweepAngle = Angle2;
        }

        public enumArrow Arrow {
            get { return arrow; }
            set { arrow = value; }
        }

        /// <summary>
        /// Both angle setters raise the panel's EditedIt flag when a panel is attached and always
        /// set edited; Action writes the fields directly and skips these flags.
        /// </summary>
        public double StartAngle {
            get { return startAngle; }
            set {
                startAngle = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;
            }
        }
        public double SweepAngle {
            get { return sweepAngle; }
            set {
                sweepAngle = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;
            }
        }

        /// <summary>
        /// Returns an unselected, non-edited copy with its own coordinate array, no parent and no
        /// active handle (NummCornerRect -1), sharing the panel. The angles pass through the float
        /// constructor, so precision beyond float is lost.
        /// </summary>
        public override GraphEllement CopyEl() {

            return new ArcEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, (float)startAngle, (float)sweepAngle) {
                AngleRotate = this.AngleRotate,
                CurrentGraphPanel = this.CurrentGraphPanel,
                LineStyle = this.lineStyle,
                Arrow = this.arrow,
                isEdit = false,
                NummCornerRect = -1,
                Parent = null,
                selected = false
            };
        }

        /// <summary>
        /// Lays out handles 0–7, six pixels square, at the corners and edge midpoints. With
        /// koordEl[0]=(0,0) and koordEl[1]=(100,60): letter=3, deltal=5, x1=47, y1=27, so handle 1
        /// spans x 47–53 around 50.
        /// </summary>
        internal override void calkActionRectangle() {
            int razmer = 6;

            int letter = razmer / 2;
            int deltal = razmer - 1;
            int x1 = (koordEl[1].X - koordEl[0].X) / 2 - letter;
            int y1 = (koordEl[1].Y - koordEl[0].Y) / 2 - letter;

            // Ten slots are created but only 0–7 are set here; the whole array is replaced, so
            // GetArcStartEnd must run afterwards to fill 8 and 9.
            cornerEl = new RectangleF[10];
            cornerEl[0] = new RectangleF(koordEl[0].X - deltal, koordEl[0].Y - deltal, razmer, razmer);
            cornerEl[1] = new RectangleF(koordEl[0].X + x1, koordEl[0].Y - deltal, razmer, razmer);
            cornerEl[2] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y - deltal, razmer, razmer);
            cornerEl[3] = new RectangleF(koordEl[0].X - deltal, koordEl[0].Y + y1, razmer, razmer);
            cornerEl[4] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y + y1, razmer, razmer);
            cornerEl[5] = new RectangleF(koordEl[0].X - deltal, koordEl[1].Y - 1, razmer, razmer);
            cornerEl[6] = new RectangleF(koordEl[0].X + x1, koordEl[1].Y - 1, razmer, razmer);
            cornerEl[7] = new RectangleF(koordEl[1].X - 1, koordEl[1].Y - 1, razmer, razmer);
        }

        /// <summary>
        /// Puts the start handle (8) and end handle (9), each 7×7, on the first and last points of
        /// a temporary arc path in r, which are the arc's two ends.
        /// </summary>
        private void GetArcStartEnd(Rectangle r) {
            GraphicsPath path = new GraphicsPath();
            // A zero sweep gives no arc to take points from, so it is raised to 0.05 degrees; this
            // changes the stored field too.
            if (sweepAngle == 0) sweepAngle = 0.05;
            path.AddArc(r, (float)startAngle, (float)sweepAngle);
            SizeF s = new SizeF(7, 7);

            PointF p1 = new PointF(path.PathPoints[0].X - 3, path.PathPoints[0].Y - 3);
            cornerEl[8] = new RectangleF(p1, s);

            p1 = new PointF(path.PathPoints[path.PathPoints.Length - 1].X - 3, path.PathPoints[path.PathPoints.Length - 1].Y - 3);
            cornerEl[9] = new RectangleF(p1, s);

            path.Dispose();
            path = null;
        }

        /// <summary>
        /// Reports whether (x, y) lies near the arc's line under the same transform DrawEl uses.
        /// CurrentGraphPanel must be set, since EditMode is read without a null check.
        /// </summary>
        public override bool ContainsInEl(int x, int y) {
            System.Drawing.Rectangle rectangleEl = new System.Drawing.Rectangle(koordEl[0].X, koordEl[0].Y, koordEl[1].X - koordEl[0].X, koordEl[1].Y - koordEl[0].Y);
            // A reversed box is flipped: X values 100 and 40 give width -60, which becomes width
            // 60 at X 40.
            if (rectangleEl.Width < 0) {
                rectangleEl.Width = Math.Abs(rectangleEl.Width);
                rectangleEl.X = rectangleEl.X - rectangleEl.Width;
            }
            if (rectangleEl.Height < 0) {
                rectangleEl.Height = Math.Abs(rectangleEl.Height);
                rectangleEl.Y = rectangleEl.Y - rectangleEl.Height;
            }

            if (rectangleEl.Width == 0) rectangleEl.Width = 1;
            if (rectangleEl.Height == 0) rectangleEl.Height = 1;

            // Appended in order: own rotation about the box centre, then the parent's rotation
            // about its OutRect centre.
            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(AngleRotate, new PointF(koordEl[0].X + (koordEl[1].X - koordEl[0].X) / 2, koordEl[0].Y + (koordEl[1].Y - koordEl[0].Y) / 2), MatrixOrder.Append);
            if (Parent != null) {
                myMatrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            // Outside edit mode, coordinates are scaled by the panel's current size over its
            // starting size; 800 wide over 400 doubles x.
            if (!CurrentGraphPanel.EditMode) myMatrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);

            GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(rectangleEl, (float)startAngle, (float)sweepAngle);
            path.Transform(myMatrix);

            // A 10-pixel pen accepts points about 5 pixels either side of the arc line, not points
            // inside the sector.
            bool f = path.IsOutlineVisible(new Point(x, y), new Pen(Color.Black, 10));
            path.Dispose();
            path = null;

            return f;
        }

        /// <summary>
        /// Handle 8 moves the start and handle 9 the end, both from (xMove, yMove) against OutRect;
        /// other handles go to the base. Both cases refresh handles 8 and 9.
        /// </summary>
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove) {
            if (nummCornerRect == 8) {
                // C# % keeps the sign of the left side, so a negative sum stays negative: -300 +
                // 270 gives -30.
                startAngle = (GL.CalcAngle(OutRect, new Point(xMove, yMove), false) + 270) % 360;
                GetArcStartEnd(OutRect);
            } else if (nummCornerRect == 9) {
                double EndAngle = (GL.CalcAngle(OutRect, new Point(xMove, yMove), false) + 270) % 360;
                double AngleS = startAngle;
                // Negative angles move into 0–360: -30 becomes 180 + 150 = 330.
                if (AngleS < 0) AngleS = 180 + (180 - Math.Abs(AngleS));
                if (EndAngle < 0) EndAngle = 180 + (180 - Math.Abs(EndAngle));
                double newsweepAngle = EndAngle - AngleS;
                // The sweep keeps its old sign so the arc does not flip. Start 330 and end 30 give
                // -300; an old positive sweep turns this into 60, an old negative one keeps -300.
                if (newsweepAngle > 0 && sweepAngle <= 0) {
                    sweepAngle = newsweepAngle - 360;
                } else if (newsweepAngle < 0 && sweepAngle >= 0) {
                    sweepAngle = newsweepAngle + 360;
                } else {
                    sweepAngle = newsweepAngle;
                }
                if (sweepAngle == 0) sweepAngle = 1;
                GetArcStartEnd(OutRect);
            } else base.Action(actionEll, nummCornerRect, xDown, yDown, xMove, yMove);
        }

        /// <summary>
        /// Draws the arc with the element's pen, dash style and arrowheads, refreshes the handles
        /// and OutRect, and in edit mode circles the end handles.
        /// </summary>
        public override void DrawEl(Graphics g) {
            Pen p = new Pen(colorBorder, (float)sizePen);
            p.DashStyle = this.lineStyle;
            p.DashCap = DashCap.Flat;

            calkActionRectangle();

            int X, Y, H, W;

            // A side narrower than 10, or reversed, becomes 10 from the second corner: X values 50
            // and 45 give X 45, W 10, spanning 45–55.
            if (koordEl[1].X - koordEl[0].X >= 10) {
                X = koordEl[0].X;
                W = koordEl[1].X - koordEl[0].X;
            } else {
                X = koordEl[1].X;
                W = 10;
            }
            if (koordEl[1].Y - koordEl[0].Y >= 10) {
                Y = koordEl[0].Y;
                H = koordEl[1].Y - koordEl[0].Y;
            } else {
                Y = koordEl[1].Y;
                H = 10;
            }

            changeKoord(X, Y, 0);
            changeKoord(X + W, Y + H, 1);

            // Same order as ContainsInEl; multiplied onto g so the arc, the base drawing and the
            // edit markers all share it.
            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(AngleRotate, (PointF)new Point(X + W / 2, Y + H / 2), MatrixOrder.Append);

            if (Parent != null) {
                myMatrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            if (!CurrentGraphPanel.EditMode) myMatrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);

            g.MultiplyTransform(myMatrix);

            // The cap is a stroked V of two short legs from the origin; turning them 45 degrees
            // makes them symmetric about the cap's y axis, (-1,-4) going to about (2.1,-3.5) and
            // (-4,-1) to about (-2.1,-3.5).
            if (arrow != enumArrow.None) {
                GraphicsPath gpath = new GraphicsPath();
                gpath.AddLine(new Point(0, 0), new Point(-1, -4));
                gpath.AddLine(new Point(0, 0), new Point(-4, -1));
                Matrix m1 = new Matrix();
                m1.RotateAt(45, new Point(0, 0), MatrixOrder.Append);
                gpath.Transform(m1);

                CustomLineCap aCap = new CustomLineCap(null, gpath);
                aCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                if (arrow == enumArrow.Start || arrow == enumArrow.Both) p.CustomStartCap = aCap;
                if (arrow == enumArrow.End || arrow == enumArrow.Both) p.CustomEndCap = aCap;
            }

            Rectangle r = new Rectangle(X, Y, W, H);
            g.DrawArc(p, r, (float)startAngle, (float)sweepAngle);

            GetArcStartEnd(r);
            // OutRect is the untransformed bounds of the two corners; Action measures the pointer
            // against it.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(koordEl[0], koordEl[1]);
            RectangleF re = path.GetBounds();
            OutRect = new Rectangle((int)re.X, (int)re.Y, (int)re.Width, (int)re.Height);

            base.DrawEl(g);
            // The start handle is circled green and the end handle violet, using the same pen at
            // width 2.
            if (isEdit) {
                p.Width = 2;
                p.Color = Color.Green;
                g.DrawEllipse(p, cornerEl[8]);
                p.Color = Color.Violet;
                g.DrawEllipse(p, cornerEl[9]);
            }

            // Resets to identity rather than restoring the earlier transform, so any transform the
            // caller set on g is cleared too.
            g.ResetTransform();
        }

        /// <summary>
        /// Prints at the stored coordinates without the size clamp or handle updates; after the
        /// rotations, kScale and the offset replace the panel scaling.
        /// </summary>
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale) {
            int X, Y, H, W;

            X = koordEl[0].X;
            Y = koordEl[0].Y;
            H = koordEl[1].Y - koordEl[0].Y;
            W = koordEl[1].X - koordEl[0].X;

            Pen p = new Pen(colorBorder, (float)sizePen);
            p.DashStyle = this.lineStyle;
            p.DashCap = DashCap.Flat;

            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(AngleRotate, (PointF)new Point(X + W / 2, Y + H / 2), MatrixOrder.Append);

            if (Parent != null) {
                myMatrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            // Translation follows scaling, so offsets are not scaled: kScale 2, offsetX 5 and x 10
            // give 25.
            myMatrix.Scale(kScale, kScale, MatrixOrder.Append);
            myMatrix.Translate(offsetX, offsetY, MatrixOrder.Append);
            g.MultiplyTransform(myMatrix);

            if (arrow != enumArrow.None) {
                GraphicsPath gpath = new GraphicsPath();
                gpath.AddLine(new Point(0, 0), new Point(-1, -4));
                gpath.AddLine(new Point(0, 0), new Point(-4, -1));
                Matrix m1 = new Matrix();
                m1.RotateAt(45, new Point(0, 0), MatrixOrder.Append);
                gpath.Transform(m1);

                CustomLineCap aCap = new CustomLineCap(null, gpath);
                aCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                if (arrow == enumArrow.Start || arrow == enumArrow.Both) p.CustomStartCap = aCap;
                if (arrow == enumArrow.End || arrow == enumArrow.Both) p.CustomEndCap = aCap;
            }

            Rectangle r = new Rectangle(X, Y, W, H);
            g.DrawArc(p, r, (float)startAngle, (float)sweepAngle);

            g.ResetTransform();
        }

        /// <summary>
        /// Byte 0 type, 1–8 the corners as Int16, 9 style and pen width, 10–13 border ARGB, 14–15
        /// rotation, 16–17 start, 18–19 sweep, 20 arrow, in the machine's byte order.
        /// </summary>
        public override byte[] GEToArray() {
            byte[] res = new byte[21];

            res[0] = (byte)typeEl;
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(res, 1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(res, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(res, 5);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(res, 7);

            // Line style takes the upper four bits and pen width the lower four, so each must be
            // 0–15 to read back apart.
            res[9] = (byte)(((int)lineStyle << 4) | (int)sizePen);

            res[10] = colorBorder.A;
            res[11] = colorBorder.R;
            res[12] = colorBorder.G;
            res[13] = colorBorder.B;

            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(res, 14);

            // Convert.ToInt16 rounds to whole degrees, halves to even: 44.5 becomes 44 and 45.5
            // becomes 46; values beyond Int16 throw OverflowException.
            BitConverter.GetBytes(Convert.ToInt16(startAngle)).CopyTo(res, 16);
            BitConverter.GetBytes(Convert.ToInt16(sweepAngle)).CopyTo(res, 18);

            res[20] = (byte)arrow;

            return res;
        }

    }
}
