/*
 * Represents a filled and outlined polygon whose vertices live in the inherited koordEl list, and
 * supplies the polygon's drawing, printing, hit testing, vertex dragging and byte serialization
 * for the base GraphEllement. DrawEl, ContainsInEl and GetGraphicsPath build the same chain of
 * transforms. First comes rotation by AngleRotate about the centre of the vertex bounds. Next
 * comes the parent's rotation about the centre of Parent.OutRect, which DrawEl applies only for a
 * Groupe parent. Last, outside edit mode, the shape is scaled by the panel's current size over its
 * initial size. DrawEl also refreshes the vertex handles and stores the untransformed bounds in
 * OutRect, which PrintEl later uses as its rotation pivot, so printing relies on an earlier draw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;


namespace Ixtario.Controls
{
    /// <summary>
    /// Описывает многоугольник
    /// </summary>
    [Serializable()]
    public class PoligonEl : GraphEllement
    {
        #region Конструкторы
        /// <summary>
        /// Конструктор, присваивает координаты графического примитива
        /// </summary>
        /// <param name="IdEl">Внутренний идентификатор вставки</param>
        /// <param name="SizePen">Ширина пера</param>
        /// <param name="ColorBorder">Цвет пера</param>
        /// <param name="ColorFone">Цвет фона</param>
        public PoligonEl(int idEl,  int sizePen, Color colorBorder, Color colorFone)
            : base(idEl, sizePen, colorBorder, colorFone)
        {
            // Marks the element as an area type; GEToArray writes this value as the first byte.
            typeEl = enumTypeGrahpElement.Region;
        }
        #endregion
        #region Методы
        /// <summary>
        /// Метод возвращает копию графического примитива
        /// </summary>
        /// <returns>Копию графического примитива</returns>
        public override GraphEllement CopyEl()
        {
            // The copy keeps the same idEl, pen width and colours; vertices are appended one at a
            // time to the copy's KoordEl rather than handing over this element's list.
            PoligonEl rrCopy = new PoligonEl(idEl, (int)sizePen, colorBorder, colorBack);

            foreach (Point p1 in koordEl)
            {
                Point pp = new Point(p1.X, p1.Y);
                rrCopy.KoordEl.Add(pp);
            }

            rrCopy.AngleRotate = this.AngleRotate;
            rrCopy.CurrentGraphPanel = this.CurrentGraphPanel;
            rrCopy.LineStyle = this.lineStyle;
            // Editing and selection state, the active handle (-1 means none, as Action checks) and
            // the group parent are reset, so the copy starts as a free, unselected element.
            rrCopy.isEdit = false;
            rrCopy.NummCornerRect = -1;
            rrCopy.Parent = null;
            rrCopy.selected = false;
            return (GraphEllement)rrCopy;
        }

        /// <summary>
        /// Вычисление габаритов области действия (10х10 - по умолчанию)
        /// в модели для графического элемента
        /// </summary>
        internal override void calkActionRectangle()
        {
            // Each vertex gets a 6x6 handle whose top-left is 5 units up and left of the vertex,
            // so a vertex at (100,50) gets the handle (95,45,6,6), covering 95..101 by 45..51.
            int SizeCorner=6;
            int rHalfSize = SizeCorner/2;
            int rSize = SizeCorner-1;
            // The array is rebuilt on each call, so its length matches the current vertex count
            // after points are added or removed.
            cornerEl = new RectangleF[koordEl.Count];
            for (int i = 0; i < koordEl.Count; i++)
                cornerEl[i] = new RectangleF(koordEl[i].X-rSize, koordEl[i].Y - rSize,SizeCorner,SizeCorner);
        }

        /// <summary>
        /// Определяет, находится ли точка внутри графического элемента (поиск для курсора)
        /// </summary>
        /// <param name="x">Координата х</param>
        /// <param name="y">Координата y</param>
        /// <returns></returns>
        public override bool ContainsInEl(int x, int y)
        {

            // This first path only measures the untransformed bounds, whose centre becomes the
            // rotation pivot.
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            RectangleF rSub = gp.GetBounds();

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            // Width and height are truncated and halved with integer division before adding, e.g.
            // bounds (10,20,31,11) give the pivot (25,25).
            m.RotateAt(this.AngleRotate, new Point((int)rSub.X + (int)rSub.Width / 2, (int)rSub.Y + (int)rSub.Height / 2), MatrixOrder.Append);

            // Appending keeps the order: own rotation first, then the parent's rotation about its
            // OutRect centre, so a grouped polygon turns with its parent.
            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Outside edit mode the panel may have been resized; scaling by Width/BeginWidth and
            // Height/BeginHeight maps model coordinates to the current size, e.g. 800/400 doubles
            // X.
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }

            gp.Dispose();
            gp = null;
            // A fresh path from the raw vertices is transformed so the test runs in panel
            // coordinates; x and y are therefore panel coordinates, not model coordinates.
            gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            gp.Transform(m);
            bool vsb = gp.IsVisible(x,y);

            gp.Dispose();
            gp = null;
            return vsb;

           
        }

        /// <summary>
        /// Returns the outline with the same rotation, parent rotation and panel scaling as
        /// ContainsInEl; the caller receives a new GraphicsPath and is responsible for disposing
        /// it.
        /// </summary>
        public GraphicsPath GetGraphicsPath()
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            RectangleF rSub = gp.GetBounds();

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            m.RotateAt(this.AngleRotate, new Point((int)rSub.X + (int)rSub.Width / 2, (int)rSub.Y + (int)rSub.Height / 2), MatrixOrder.Append);

            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }

            gp.Dispose();
            gp = null;
            gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            gp.Transform(m);

            return gp;
        }
        /// <summary>
        /// Действия с примитивом во время редактирования
        /// </summary>
        /// <param name="actionEll">Тип действия</param>
        /// <param name="nummCornerRect">Номер активного угла области действия</param>
        /// <param name="xDown">Координата X точки фиксирования события</param>
        /// <param name="yDown">Координата Y точки фиксирования события</param>
        /// <param name="xMove">Координата Х изменения примитива</param>
        /// <param name="yMove">Координата Y изменения примитива</param>
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {
            // A handle index other than -1 means a vertex is being dragged, and changeKoord moves
            // that vertex to (xMove, yMove); otherwise the base class handles the action.
            if (nummCornerRect != -1) changeKoord(xMove, yMove, nummCornerRect);
            else
                base.Action(actionEll, nummCornerRect, xDown, yDown, xMove, yMove);
        }

        /// <summary>
        /// Отрисовка графического примитива по его описанию
        /// </summary>
        /// <param name="g">Объект отрисовки графических элементов</param>
        public override void DrawEl(Graphics g)
        {
            // Fewer than three vertices give no area, so nothing is drawn and OutRect and the
            // handles keep their previous values.
            if (koordEl.Count < 3) return;
            Pen rPen = new Pen(colorBorder, (float)sizePen);
            rPen.DashStyle = lineStyle;
            rPen.DashCap = DashCap.Flat;

            // Handles are recomputed before drawing so they follow vertices moved by Action.
            calkActionRectangle();
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            RectangleF rSub = gp.GetBounds();

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            m.RotateAt(this.AngleRotate, new Point((int)rSub.X + (int)rSub.Width / 2, (int)rSub.Y + (int)rSub.Height / 2), MatrixOrder.Append);

            if (Parent != null)
            {
                // Unlike ContainsInEl and GetGraphicsPath, the parent rotation is applied here
                // only when the parent is a group.
                if (Parent.TypeEl == enumTypeGrahpElement.Groupe)
                {
                    m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
                }
            }
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);

            }
            // The matrix is multiplied onto the transform g already carries, and ResetTransform at
            // the end sets g back to identity, so a transform the caller set before this call is
            // not restored.
            g.MultiplyTransform(m);
            if (koordEl.Count > 1)
            {
                // A fully transparent background (alpha 0) skips the fill, leaving only the
                // outline.
                if (colorBack.A != 0)
                {
                    g.FillPolygon(new SolidBrush(colorBack), koordEl.ToArray());
                }
                g.DrawPolygon(rPen, koordEl.ToArray());

            }

            // OutRect keeps the untransformed bounds truncated to integers, and PrintEl uses it as
            // its pivot; base.DrawEl runs while the transform is still active.
            OutRect = new Rectangle((int)rSub.X, (int)rSub.Y, (int)rSub.Width, (int)rSub.Height);
            base.DrawEl(g);
            g.ResetTransform();

        }

        /// <summary>
        /// Печать графического примитива
        /// </summary>
        /// <param name="g">Поверхность вывода</param>
        /// <param name="offsetX">Смещение по X</param>
        /// <param name="offsetY">Смещение по Y</param>
        /// <param name="kScale">Коэффициент масштабирования</param>
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // The pivot comes from OutRect as set by the last DrawEl call, not from the current
            // vertices.
            int rX = OutRect.X;
            int rY = OutRect.Y;
            int rH = OutRect.Height;
            int rW = OutRect.Width;

            Pen rPen = new Pen(colorBorder, (float)sizePen);
            rPen.DashStyle = lineStyle;
            rPen.DashCap = DashCap.Flat;

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            m.RotateAt(this.AngleRotate, new PointF(rX + rW / 2, rY + rH / 2), MatrixOrder.Append);

            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Scale is appended before translation, so offsetX and offsetY are in output units and
            // are not multiplied by kScale; the panel resize scale used by DrawEl does not apply
            // here.
            m.Scale(kScale, kScale, MatrixOrder.Append);
            m.Translate(offsetX, offsetY, MatrixOrder.Append);

            g.MultiplyTransform(m);
            // Unlike DrawEl there is no three-vertex minimum, so two vertices already reach the
            // fill and outline calls.
            if (koordEl.Count > 1)
            {
                if (colorBack.A != 0)
                {
                    g.FillPolygon(new SolidBrush(colorBack), koordEl.ToArray());
                }
                g.DrawPolygon(rPen, koordEl.ToArray());

            }
            g.ResetTransform();

        }

        /// <summary>
        /// Метод для передачи объекта в массив байтов
        /// </summary>
        /// <returns>Массив байтов описывающий объек</returns>
        public override byte[] GEToArray()
        {
            // Layout: 1 type byte, 2 count bytes, 4 bytes per vertex, then 11 trailing bytes
            // (style/pen, border ARGB, fill ARGB, 2-byte angle); three vertices give 14 + 12 = 26
            // bytes.
            int sizeArr = 14 + koordEl.Count*4;
            byte[] array = new byte[sizeArr];

            array[0] = (byte)this.typeEl; // Тип графического примитива

            // Count, coordinates and angle are Int16 values in BitConverter's machine byte order;
            // Convert.ToInt16 throws OverflowException for values outside -32768..32767.
            System.BitConverter.GetBytes(Convert.ToInt16(koordEl.Count)).CopyTo(array,1); //число координат
            for (int i = 0; i < koordEl.Count; i++)
            {
                // Vertex i occupies bytes 3+4i to 6+4i, X first; three vertices fill bytes 3..14.
                System.BitConverter.GetBytes(Convert.ToInt16(koordEl[i].X)).CopyTo(array, 3 + i * 4); // 0-я точка Х
                System.BitConverter.GetBytes(Convert.ToInt16(koordEl[i].Y)).CopyTo(array, 5 + i * 4); // 0-я точка Y
            }

            // Tail fields are addressed from the end of the array, so they follow the vertex block
            // whatever the count (index 15 for 26 bytes); the high nibble holds the DashStyle
            // value and the low nibble the pen width, e.g. Dash (1) with width 2 gives 0x12.
            array[sizeArr - 11] = (byte)(((byte)this.lineStyle << 4) | (byte)this.sizePen); //стиль[4бита]+толщина[4бита]

            array[sizeArr - 10] = this.colorBorder.A; // элемент прозрачности
            array[sizeArr - 9] = this.colorBorder.R; // элемент R
            array[sizeArr - 8] = this.colorBorder.G; // элемент G
            array[sizeArr - 7] = this.colorBorder.B; // элемент B

            array[sizeArr - 6] = this.colorBack.A; // элемент прозрачности
            array[sizeArr - 5] = this.colorBack.R; // элемент R
            array[sizeArr - 4] = this.colorBack.G; // элемент G
            array[sizeArr - 3] = this.colorBack.B; // элемент B

            // The angle fills the last two bytes, e.g. indexes 24 and 25 for three vertices.
            System.BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(array, sizeArr - 2); //угол поворота в градусах

            return array;
        }
        #endregion

    }
}
