/*
 * Holds a polyline graph element: an ordered list of points drawn as connected segments, with
 * optional arrowheads at either end. Drawing, hit-testing and path building apply the same
 * transform: rotation about the points' bounding-box centre, then rotation about the parent's
 * OutRect centre, then, outside edit mode, scaling by the panel's current size over its starting
 * size. DrawEl stores the untransformed bounds in OutRect, and PrintEl later uses them as its
 * rotation centre. Each point gets a square marker, and dragging a marker moves that vertex.
 * GEToArray packs the element into a byte record whose length grows with the point count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    //Класс представляющий графический элемент Многолинейный тип
    [Serializable]
    public class MultyLineEl : GraphEllement
    {
        //Стрелка
        private enumArrow arrow;

        /// <summary>
        /// The base constructor gets a transparent background, so only the border colour affects a
        /// polyline.
        /// </summary>
        public MultyLineEl(int idEl, int sizePen, Color colorBorder)
            : base(idEl, sizePen, colorBorder, Color.Transparent)
        {
            typeEl = enumTypeGrahpElement.MultyLine;
        }

        //Тип стрелки
        public enumArrow Arrow
        {
            get { return arrow; }
            set { arrow = value; }
        }

        //Копирование элемента
        public override GraphEllement CopyEl()
        {
            // The points are added one by one to the copy's own list, so later vertex edits on one
            // element do not move the other's points; the copy keeps the same panel reference.
            MultyLineEl newEl = new MultyLineEl(idEl, (int)sizePen, colorBorder);
            foreach (Point koordEl in this.koordEl)
            {
                newEl.KoordEl.Add(koordEl);
            }
            newEl.AngleRotate = AngleRotate;
            newEl.CurrentGraphPanel = CurrentGraphPanel;
            newEl.LineStyle = lineStyle;
            newEl.Arrow = arrow;

            // The copy starts outside edit mode, with no marker grabbed, no parent and no
            // selection, so it can be placed as a free element.
            newEl.isEdit = false;
            newEl.NummCornerRect = -1;
            newEl.Parent = null;
            newEl.selected = false;
            return newEl;
        }

        //рассчитать дополнительные маркеры
        internal override void calkActionRectangle()
        {

            //размер маркера (в пиксилях)
            int diametr = 6;

            //внутренние координаты
            int d = diametr / 2;
            // Each marker is 6 px square, offset 5 px up and left of its vertex; a vertex at
            // (100,50) gets the rectangle (95,45) to (101,51).
            int e = diametr - 1;


            // The array is rebuilt with one marker per point, so the index of a marker is the
            // index of the vertex it moves in Action.
            cornerEl = new RectangleF[koordEl.Count];
            for (int i = 0; i < koordEl.Count; i++)
            {
                cornerEl[i] = new RectangleF(koordEl[i].X - e, koordEl[i].Y - e, diametr, diametr);
            }
        }

        //Триггер - проверяет попадает ли указанная точка на контур
        public override bool ContainsInEl(int x, int y)
        {
            // An element with no points never reports a hit.
            if (koordEl.Count == 0) return false;
            // This first path is used only for its bounding box, which gives the centre of the
            // element's own rotation.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLines(koordEl.ToArray());
            RectangleF rect = gp.GetBounds();
            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate,
                new PointF(((int)rect.X) + ((int)rect.Width / 2), ((int)rect.Y) + ((int)rect.Height / 2)),
                MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate,
                    new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2),
                    MatrixOrder.Append);
            }
            // In edit mode the panel is shown at its starting size, so no scaling is added;
            // otherwise a panel grown from 400 to 800 px wide scales x by 2.
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth,
                    (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight,
                    System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            gp.Dispose();
            gp = null;
            gp = new GraphicsPath();
            gp.AddLines(koordEl.ToArray());
            gp.Transform(matrix);
            // A 10 px pen widens the outline test, so a click within about 5 px of any segment
            // counts as a hit; the filled area between segments does not.
            bool res = gp.IsOutlineVisible(new Point(x, y), new Pen(Color.Black, 10));

            gp.Dispose();
            gp = null;
            return res;

        }

        //Получить контур элемента
        public GraphicsPath GetGraphicsPath()
        {
            // The bounds come from the points taken as a closed polygon, which gives the same box
            // as the open polyline.
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            RectangleF rect = gp.GetBounds();
            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate,
                new PointF(((int)rect.X) + ((int)rect.Width / 2), ((int)rect.Y) + ((int)rect.Height / 2)),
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
            gp.Dispose();
            gp = null;
            gp = new GraphicsPath();
            // The returned path is the open polyline under the element's full transform; the
            // caller owns it and must dispose it.
            gp.AddLines(koordEl.ToArray());
            gp.Transform(matrix);
            return gp;
        }

        //Действия над элементом - редактирование, ...
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {
            // A grabbed marker index moves that vertex to the pointer position; -1 means no
            // marker, so the move or other action is left to the base class.
            if (nummCornerRect != -1)
                changeKoord(xMove, yMove, nummCornerRect);
            else
                base.Action(actionEll, nummCornerRect, xDown, yDown, xMove, yMove);
        }

        //Нарисовать
        public override void DrawEl(Graphics g)
        {
            // Fewer than two points give no segment to draw, so the method returns before OutRect
            // and the markers are updated.
            if (koordEl.Count < 2) return;

            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = DashCap.Flat;
            // Markers are recomputed on every draw so they follow vertices moved since the last
            // paint.
            calkActionRectangle();

            GraphicsPath gp = new GraphicsPath();
            gp.AddLines(koordEl.ToArray());
            RectangleF rect = gp.GetBounds();
            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate,
                new PointF(((int)rect.X) + ((int)rect.Width / 2), ((int)rect.Y) + ((int)rect.Height / 2)),
                MatrixOrder.Append);
            if (Parent != null)
            {
                // Here the parent's rotation is added only when the parent is a group, while
                // hit-testing and path building add it for any parent.
                if (Parent.TypeEl == enumTypeGrahpElement.Groupe)
                {
                    matrix.RotateAt(Parent.AngleRotate,
                        new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2),
                        MatrixOrder.Append);
                }
            }
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth,
                    (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight,
                    System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            // The transform is multiplied into g, so base.DrawEl also draws under it;
            // ResetTransform at the end leaves g with the identity transform.
            g.MultiplyTransform(matrix);

            if (koordEl.Count > 1)
            {
                if (arrow != enumArrow.None)
                {
                    GraphicsPath cap = new GraphicsPath();
                    // The arrowhead is a V of two short strokes from the line's end point; they
                    // mirror each other about the diagonal, and the 45° turn puts that diagonal on
                    // the cap's axis.
                    cap.AddLine(new Point(0, 0), new Point(-1, -4));
                    cap.AddLine(new Point(0, 0), new Point(-4, -1));
                    Matrix cm = new Matrix();
                    cm.RotateAt(45, new Point(0, 0), System.Drawing.Drawing2D.MatrixOrder.Append);
                    cap.Transform(cm);
                    // Passing only a stroke path makes the cap an open V rather than a filled
                    // triangle; its size scales with the pen width.
                    CustomLineCap cur = new CustomLineCap(null, cap);
                    cur.SetStrokeCaps(LineCap.Round, LineCap.Round);
                    if (arrow == enumArrow.Start || arrow == enumArrow.Both)
                        p.CustomStartCap = cur;
                    if (arrow == enumArrow.End || arrow == enumArrow.Both)
                        p.CustomEndCap = cur;
                }
                g.DrawLines(p, koordEl.ToArray());
            }
            // OutRect holds the untransformed bounding box truncated to whole pixels; PrintEl
            // rotates around its centre.
            OutRect = new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
            base.DrawEl(g);

            g.ResetTransform();
        }

        //Печать
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // Every value comes from OutRect as DrawEl last set it, so an element that was never
            // drawn rotates around an empty rectangle.
            int x = OutRect.X;
            int y = OutRect.Y;
            int h = OutRect.Height;
            int w = OutRect.Width;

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
            // Printing ignores the panel's edit-mode scaling and uses the single kScale factor for
            // both axes, then shifts by the page offset.
            matrix.Scale(kScale, kScale, MatrixOrder.Append);
            matrix.Translate(offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Append);

            g.MultiplyTransform(matrix);
            if (koordEl.Count > 1)
            {
                if (arrow != enumArrow.None)
                {
                    GraphicsPath cap = new GraphicsPath();
                    cap.AddLine(new Point(0, 0), new Point(-1, -4));
                    cap.AddLine(new Point(0, 0), new Point(-4, -1));
                    Matrix cm = new Matrix();
                    cm.RotateAt(45, new Point(0, 0), System.Drawing.Drawing2D.MatrixOrder.Append);
                    cap.Transform(cm);
                    CustomLineCap cur = new CustomLineCap(null, cap);
                    cur.SetStrokeCaps(LineCap.Round, LineCap.Round);
                    if (arrow == enumArrow.Start || arrow == enumArrow.Both)
                        p.CustomStartCap = cur;
                    if (arrow == enumArrow.End || arrow == enumArrow.Both)
                        p.CustomEndCap = cur;
                }
                g.DrawLines(p, koordEl.ToArray());
            }
            g.ResetTransform();
        }

        //Получить массив для сохранения в файле
        public override byte[] GEToArray()
        {
            // The layout is: 1 type byte, a 2-byte point count, 4 bytes per point, then 8 trailing
            // bytes; 3 points give 11 + 12 = 23 bytes.
            int lenArr = 11 + koordEl.Count * 4;
            byte[] buf = new byte[lenArr];
            //Тип элемента
            buf[0] = (byte)typeEl;
            //Кол - во точек
            BitConverter.GetBytes(Convert.ToInt16(koordEl.Count)).CopyTo(buf, 1);
            // Each point takes X at 3 + 4i and Y at 5 + 4i as Int16 in the machine's byte order;
            // Convert.ToInt16 throws OverflowException for a coordinate outside -32768..32767.
            for (int i = 0; i < koordEl.Count; i++)
            {
                //Координаты
                BitConverter.GetBytes(Convert.ToInt16(koordEl[i].X)).CopyTo(buf, 3 + i * 4);
                BitConverter.GetBytes(Convert.ToInt16(koordEl[i].Y)).CopyTo(buf, 5 + i * 4);
            }
            //Стили линии
            buf[lenArr - 8] = (byte)(((int)lineStyle << 4) | (int)sizePen);//Стиль линии + толщина карандаша
            //Цвета
            buf[lenArr - 7] = colorBorder.A;
            // The border colour takes four bytes after the style byte, in A, R, G, B order.
            buf[lenArr - 6] = colorBorder.R;
            buf[lenArr - 5] = colorBorder.G;
            buf[lenArr - 4] = colorBorder.B;
            //Поворот
            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(buf, lenArr - 3);
            //стрелки
            buf[lenArr - 1] = (byte)arrow;

            // For 3 points the trailer sits at 15 (style and pen width packed at bit 4), 16–19
            // (colour), 20–21 (rotation) and 22 (arrow).
            return buf;
        }
    }
}
