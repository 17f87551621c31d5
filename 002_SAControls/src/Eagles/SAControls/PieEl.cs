/*
 * Holds a pie-slice graph element: a wedge of the ellipse inscribed in the rectangle between two
 * corner points, cut by a start angle and a sweep angle in degrees. Ten markers serve it: eight
 * resize handles on the rectangle's corners and edge midpoints, plus two on the arc's ends that
 * drag the start angle and the sweep. Drawing forces a minimum size of 10 px and writes the
 * normalised corners back into the point list. Rotation, rotation about the parent, and edit-mode
 * scaling follow the same order as the other elements. GEToArray writes a fixed 24-byte record
 * with the angles rounded to whole degrees.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    //Класс представляющий графический элемент Сектор
    [Serializable]
    public class PieEl : GraphEllement
    {
        //Угол начала дуги
        protected double startAngle;
        //Угол покрытия
        protected double sweepAngle;

        /// <summary>
        /// koordEl must supply at least two points, taken as opposite corners; Angle1 is the start
        /// angle and Angle2 the sweep, both in degrees.
        /// </summary>
        public PieEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Color colorFone, float Angle1, float Angle2)
            : base(idEl, koordEl, sizePen, colorBorder, colorFone)
        {
            typeEl = enumTypeGrahpElement.Pie;
            startAngle = Angle1;
            sweepAngle = Angle2;
        }

        //Угол начала дуги
        public double StartAngle
        {
            get { return startAngle; }
            set
            {
                // Both angle setters mark the element and its panel, if any, as edited; Action
                // writes the fields directly and does not set these flags.
                startAngle = value;
                if (CurrentGraphPanel != null)
                    CurrentGraphPanel.EditedIt = true;
                edited = true;
            }
        }

        //Угол покрытия
        public double SweepAngle
        {
            get { return sweepAngle; }
            set
            {
                sweepAngle = value;
                if (CurrentGraphPanel != null)
                    CurrentGraphPanel.EditedIt = true;
                edited = true;
            }
        }

        //Копирование элемента
        public override GraphEllement CopyEl()
        {
            // ToArray gives the copy its own point array, and the angles pass through float, so
            // values finer than float precision are lost.
            return new PieEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, colorBack,
                (float)startAngle, (float)sweepAngle)
            {
                AngleRotate = AngleRotate,
                CurrentGraphPanel = CurrentGraphPanel,
                LineStyle = lineStyle,
                isEdit = false,
                NummCornerRect = -1,
                Parent = null,
                selected = false
            };
        }

        //рассчитать дополнительные маркеры
        internal override void calkActionRectangle()
        {
            //размер маркера (в пиксилях)
            int diametr = 6;

            //внутренние координаты
            int d = diametr / 2;
            int e = diametr - 1;
            // wid2 and wid3 are half the width and height minus 3, which centres the mid-edge
            // markers; for corners (0,0) and (100,60), the top-middle marker spans 47..53 around x
            // = 50.
            int wid2 = (koordEl[1].X - koordEl[0].X) / 2 - d;
            int wid3 = (koordEl[1].Y - koordEl[0].Y) / 2 - d;

            // Slots 0–7 are set here; slots 8 and 9, the arc-end markers, are left empty until
            // GetArcStartEnd fills them.
            cornerEl = new RectangleF[10];
            cornerEl[0] = new RectangleF(koordEl[0].X - e, koordEl[0].Y - e, diametr, diametr);
            cornerEl[1] = new RectangleF(koordEl[0].X + wid2, koordEl[0].Y - e, diametr, diametr);
            cornerEl[2] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y - e, diametr, diametr);
            cornerEl[3] = new RectangleF(koordEl[0].X - e, koordEl[0].Y + wid3, diametr, diametr);
            cornerEl[4] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y + wid3, diametr, diametr);
            cornerEl[5] = new RectangleF(koordEl[0].X - e, koordEl[1].Y - 1, diametr, diametr);
            cornerEl[6] = new RectangleF(koordEl[0].X + wid2, koordEl[1].Y - 1, diametr, diametr);
            cornerEl[7] = new RectangleF(koordEl[1].X - 1, koordEl[1].Y - 1, diametr, diametr);
        }

        //Получить маркеры начала и конца дуги
        private void GetArcStartEnd(Rectangle r)
        {
            GraphicsPath gp = new GraphicsPath();
            // A zero sweep is replaced by 0.05° in the field itself, so the arc has points to
            // read; the change persists.
            if (sweepAngle == 0) sweepAngle = 0.05;
            gp.AddArc(r, (float)startAngle, (float)sweepAngle);

            SizeF size = new SizeF(7, 7);
            // The first and last path points are the arc's start and end; each gets a 7 px marker
            // positioned 3 px up and left of it.
            PointF p = new PointF(gp.PathPoints[0].X - 3, gp.PathPoints[0].Y - 3);
            cornerEl[8] = new RectangleF(p, size);
            p = new PointF(gp.PathPoints[gp.PathPoints.Length - 1].X - 3, gp.PathPoints[gp.PathPoints.Length - 1].Y - 3);
            cornerEl[9] = new RectangleF(p, size);

            gp.Dispose();
            gp = null;
        }

        //Триггер - проверяет попадает ли указанная точка на контур
        public override bool ContainsInEl(int x, int y)
        {
            Rectangle r = new Rectangle(koordEl[0].X, koordEl[0].Y, koordEl[1].X - koordEl[0].X, koordEl[1].Y - koordEl[0].Y);
            // A rectangle dragged up or left is normalised: X = 100 with width -40 becomes X = 60,
            // width 40; zero sizes become 1 so the pie has area.
            if (r.Width < 0)
            {
                r.Width = Math.Abs(r.Width);
                r.X = r.X - r.Width;
            }
            if (r.Height < 0)
            {
                r.Height = Math.Abs(r.Height);
                r.Y = r.Y - r.Height;
            }
            if (r.Width == 0) r.Width = 1;
            if (r.Height == 0) r.Height = 1;
            Matrix matrix = new Matrix();
            // The rotation centre uses the raw corner points, not the normalised rectangle; the
            // two give the same midpoint.
            matrix.RotateAt(AngleRotate,
                new PointF(koordEl[0].X + ((koordEl[1].X - koordEl[0].X) / 2), koordEl[0].Y + ((koordEl[1].Y - koordEl[0].Y) / 2)),
                MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate,
                    new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2),
                    MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth,
                    (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight,
                    System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            GraphicsPath gp = new GraphicsPath();
            gp.AddPie(r, (float)startAngle, (float)sweepAngle);
            gp.Transform(matrix);
            // IsVisible tests the filled wedge, so a click anywhere inside the slice counts as a
            // hit, not only on its outline.
            bool res = gp.IsVisible(x, y);
            gp.Dispose();
            gp = null;
            return res;
        }

        //Действия над элементом - редактирование, ...
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {
            if (nummCornerRect == 8)
            {
                // Marker 8 sets the start angle from the pointer: GL.CalcAngle's result is shifted
                // by 270 and wrapped with %, which keeps the sign of a negative input.
                startAngle = (GL.CalcAngle(OutRect, new System.Drawing.Point(xMove, yMove), false) + 270) % 360;

                GetArcStartEnd(OutRect);
            }
            else if (nummCornerRect == 9)
            {
                double endAngle = (GL.CalcAngle(OutRect, new System.Drawing.Point(xMove, yMove), false) + 270) % 360;
                //Получим угол конца закрашивания
                double startAngle = this.startAngle;
                // A negative angle is mapped to its positive equivalent, 360 + a; for example -30
                // becomes 330. The local copy leaves the start angle itself unchanged.
                if (startAngle < 0) startAngle = 180 + (180 - Math.Abs(startAngle));
                if (endAngle < 0) endAngle = 180 + (180 - Math.Abs(endAngle));
                double angle = endAngle - startAngle;
                // The new sweep keeps the direction the old one had. With start 330 and end 30 the
                // raw difference is -300; a sweep that was positive becomes -300 + 360 = 60.
                if (angle > 0 && sweepAngle <= 0)
                {
                    sweepAngle = angle - 360;
                }
                else if (angle < 0 && sweepAngle >= 0)
                {
                    sweepAngle = angle + 360;
                }
                else
                {
                    sweepAngle = angle;
                }
                // A zero result is set to 1° so the slice stays visible and its end markers stay
                // apart.
                if (sweepAngle == 0) sweepAngle = 1;
                GetArcStartEnd(OutRect);
            }
            else
                base.Action(actionEll, nummCornerRect, xDown, yDown, xMove, yMove);
        }

        //Нарисовать
        public override void DrawEl(Graphics g)
        {
            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = DashCap.Flat;

            // The markers are computed from the corners as they are before this method enforces
            // the minimum size below.
            calkActionRectangle();

            int x;
            int y;
            int w;
            int h;
            //Масштабируем в координаты построения
            if ((koordEl[1].X - koordEl[0].X) >= 10)
            {
                x = koordEl[0].X;
                w = koordEl[1].X - koordEl[0].X;
            }
            else
            {
                x = koordEl[1].X;
                w = 10;
            }
            if ((koordEl[1].Y - koordEl[0].Y) >= 10)
            {
                y = koordEl[0].Y;
                h = koordEl[1].Y - koordEl[0].Y;
            }
            else
            {
                y = koordEl[1].Y;
                h = 10;
            }
            // The normalised corners are written back into the point list, so the element keeps
            // its minimum size after the first draw.
            changeKoord(x, y, 0);
            changeKoord(x + w, y + h, 1);

            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate, (PointF)new Point(x + w / 2, y + h / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate,
                    new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2),
                    MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth,
                    (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }
            g.MultiplyTransform(matrix);

            Rectangle r = new Rectangle(x, y, w, h);
            // The wedge is filled only when the background colour is not fully transparent; the
            // outline is always drawn.
            if (colorBack.A != 0)
            {
                g.FillPie(new SolidBrush(colorBack), r, (float)startAngle, (float)sweepAngle);
            }
            g.DrawPie(p, r, (float)startAngle, (float)sweepAngle);
            // The arc markers are placed on the rectangle actually drawn, so they match the
            // visible slice.
            GetArcStartEnd(r);
            GraphicsPath gp = new GraphicsPath();
            // The bounds of the diagonal between the two corners give the element's box, which is
            // stored in OutRect.
            gp.AddLine(koordEl[0], koordEl[1]);
            RectangleF rectF = gp.GetBounds();
            OutRect = new Rectangle((int)rectF.X, (int)rectF.Y, (int)rectF.Width, (int)rectF.Height);

            base.DrawEl(g);

            // In edit mode the start marker is ringed in green and the end marker in violet, drawn
            // with the same pen set to 2 px.
            if (isEdit)
            {
                p.Width = 2;
                p.Color = Color.Green;
                g.DrawEllipse(p, cornerEl[8]);
                p.Color = Color.Violet;
                g.DrawEllipse(p, cornerEl[9]);
            }
            g.ResetTransform();
        }

        //Печать
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // Printing uses the raw corners without the 10 px minimum; width and height may be
            // negative if DrawEl has not run.
            int x = koordEl[0].X;
            int y = koordEl[0].Y;
            int h = koordEl[1].Y - koordEl[0].Y;
            int w = koordEl[1].X - koordEl[0].X;

            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = DashCap.Flat;

            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate, (PointF)new Point(x + w / 2, y + h / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate,
                    new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2),
                    MatrixOrder.Append);
            }
            matrix.Scale(kScale, kScale, MatrixOrder.Append);
            matrix.Translate(offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Append);

            g.MultiplyTransform(matrix);

            if (colorBack.A != 0)
                g.FillPie(new SolidBrush(colorBack), new Rectangle(x, y, w, h), (float)startAngle, (float)sweepAngle);
            // A zero-width pen skips the outline, so only the fill prints.
            if (p.Width > 0)
                g.DrawPie(p, new Rectangle(x, y, w, h), (float)startAngle, (float)sweepAngle);
            g.ResetTransform();
        }

        //Получить массив для сохранения в файле
        public override byte[] GEToArray()
        {
            // The fixed layout is: type at 0, four Int16 coordinates at 1–8, style and pen width
            // at 9, border ARGB at 10–13, background ARGB at 14–17, and rotation, start and sweep
            // as Int16 at 18, 20 and 22.
            byte[] buf = new byte[24];
            //Тип элемента
            buf[0] = (byte)typeEl;
            //Координаты
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(buf, 1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(buf, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(buf, 5);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(buf, 7);
            //Стили линии
            buf[9] = (byte)(((int)lineStyle << 4) | (int)sizePen);//Стиль линии + толщина карандаша
            //Цвета
            buf[10] = colorBorder.A;
            buf[11] = colorBorder.R;
            buf[12] = colorBorder.G;
            buf[13] = colorBorder.B;
            buf[14] = colorBack.A;
            buf[15] = colorBack.R;
            buf[16] = colorBack.G;
            buf[17] = colorBack.B;
            //Поворот
            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(buf, 18);
            //Углы
            BitConverter.GetBytes(Convert.ToInt16(startAngle)).CopyTo(buf, 20);
            //Углы
            BitConverter.GetBytes(Convert.ToInt16(sweepAngle)).CopyTo(buf, 22);

            // Angles are rounded to whole degrees by Convert.ToInt16, so a stored 0.05° sweep is
            // written as 0.
            return buf;
        }
    }
}
