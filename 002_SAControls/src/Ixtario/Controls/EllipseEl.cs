/*
 * Represents an ellipse filling the box between koordEl[0] and koordEl[1], with a border pen and a
 * fill color. DrawEl clamps the box to at least 10 pixels per side. It applies the element's
 * rotation, the parent's rotation and, outside edit mode, the panel's resize scale, then fills and
 * outlines the ellipse and refreshes OutRect. ContainsInEl hit-tests with the same transform,
 * PrintEl draws with a print scale and offset, and GEToArray packs the element into 20 bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

namespace Ixtario.Controls {
    [Serializable()]
    public class EllipseEl : GraphEllement {
        public EllipseEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Color colorFone) :
            base(idEl, koordEl, sizePen, colorBorder, colorFone) {
            typeEl = enumTypeGrahpElement.Ellipse;
        }

        /// <summary>
        /// Returns an unselected, non-edited copy with its own coordinate array and fill color, no
        /// parent and no active handle, sharing the panel.
        /// </summary>
        public override GraphEllement CopyEl() {

            return new EllipseEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, colorBack) {
                AngleRotate = this.AngleRotate,
                CurrentGraphPanel = this.CurrentGraphPanel,
                LineStyle = this.lineStyle,
                isEdit = false,
                NummCornerRect = -1,
                Parent = null,
                selected = false
            };
        }

        /// <summary>
        /// Tests against the filled ellipse, so any inside point counts even when the fill is
        /// transparent; CurrentGraphPanel must be set.
        /// </summary>
        public override bool ContainsInEl(int x, int y) {
            int X = 0, Y = 0, H = 0, W = 0;

            // A side under 5 pixels reaches 5 past the second corner: X values 50 and 48 give X
            // 43, W 7, spanning 43–50. Larger sides keep their sign, so a reversed box keeps a
            // negative width here.
            if (Math.Abs(koordEl[1].X - koordEl[0].X) >= 5) {
                X = koordEl[0].X;
                W = koordEl[1].X - koordEl[0].X;
            } else {
                X = koordEl[1].X - 5;
                W = koordEl[0].X - koordEl[1].X + 5;
            }
            if (Math.Abs(koordEl[1].Y - koordEl[0].Y) >= 5) {
                Y = koordEl[0].Y;
                H = koordEl[1].Y - koordEl[0].Y;
            } else {
                Y = koordEl[1].Y - 5;
                H = koordEl[0].Y - koordEl[1].Y + 5;
            }
            Rectangle r = new Rectangle(X,Y,W,H);

            // Rotates about the unclamped box centre, then about the parent's OutRect centre, then
            // scales outside edit mode, as DrawEl does.
            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(AngleRotate, new PointF(koordEl[0].X + (koordEl[1].X - koordEl[0].X)/2, koordEl[0].Y + (koordEl[1].Y - koordEl[0].Y)/2), MatrixOrder.Append);
            if (Parent != null) {
                myMatrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            if (!CurrentGraphPanel.EditMode) myMatrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddEllipse(r);
            path.Transform(myMatrix);

            bool f = path.IsVisible(x, y);
            path.Dispose();
            path = null;

            return f;
        }

        /// <summary>
        /// Fills and outlines under the composed transform, refreshes OutRect and calls the base
        /// drawing before resetting g to identity.
        /// </summary>
        public override void DrawEl(Graphics g) {
            Pen p = new Pen(colorBorder, (float)sizePen);
            p.DashStyle = this.lineStyle;
            p.DashCap = DashCap.Flat;

            calkActionRectangle();

            int X, Y, H, W;

            // A side under 10 pixels, or reversed, becomes 10 from the second corner: X values 50
            // and 45 give X 45, W 10.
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

            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(AngleRotate, (PointF)new Point(X + W / 2, Y + H / 2), MatrixOrder.Append);

            if (Parent != null) {
                myMatrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            if (!CurrentGraphPanel.EditMode) myMatrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);

            g.MultiplyTransform(myMatrix);

            // A fully transparent fill is skipped, and a zero-width pen draws no border.
            if (colorBack.A != 0) {
                g.FillEllipse(new SolidBrush(colorBack), new Rectangle(koordEl[0].X, koordEl[0].Y, koordEl[1].X - koordEl[0].X, koordEl[1].Y - koordEl[0].Y));
            }
            if (p.Width > 0) g.DrawEllipse(p, new Rectangle(koordEl[0].X, koordEl[0].Y, koordEl[1].X - koordEl[0].X, koordEl[1].Y - koordEl[0].Y));

            // OutRect is the untransformed bounds of the two corners.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(koordEl[0], koordEl[1]);
            RectangleF r = path.GetBounds();
            OutRect = new Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);

            base.DrawEl(g);
            g.ResetTransform();
        }

        /// <summary>
        /// Draws at the stored coordinates without clamping; the offset is added after kScale, so
        /// it is not scaled.
        /// </summary>
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale) {
            int X, Y, H, W;

            X = koordEl[0].X;
            Y= koordEl[0].Y;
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

            myMatrix.Scale(kScale, kScale, MatrixOrder.Append);
            myMatrix.Translate(offsetX, offsetY, MatrixOrder.Append);
            g.MultiplyTransform(myMatrix);

            if (colorBack.A != 0) g.FillEllipse(new SolidBrush(colorBack), new Rectangle(X, Y, W, H));
            if (p.Width > 0) g.DrawEllipse(p,new Rectangle(X, Y, W, H));

            g.ResetTransform();
        }

        /// <summary>
        /// Same layout as ArcEl's up to byte 13, then fill ARGB at 14–17 and rotation at 18–19,
        /// with no angles or arrow; coordinates beyond Int16 make Convert.ToInt16 throw.
        /// </summary>
        public override byte[] GEToArray() {
            byte[] res = new byte[20];

            res[0] = (byte)typeEl;
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(res, 1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(res, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(res, 5);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(res, 7);

            res[9] = (byte)(((int)lineStyle << 4) | (int)sizePen);

            res[10] = colorBorder.A;
            res[11] = colorBorder.R;
            res[12] = colorBorder.G;
            res[13] = colorBorder.B;

            res[14] = colorBack.A;
            res[15] = colorBack.R;
            res[16] = colorBack.G;
            res[17] = colorBack.B;

            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(res, 18);

            return res;
        }
    }


}
