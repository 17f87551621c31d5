/*
 * Models a rectangle, optionally filled, given by two opposite corners in koordEl. It is rotated
 * like the other elements: by its own angle about its centre, by the parent's angle about the
 * parent's OutRect centre, and by panel scaling on screen outside edit mode. DrawEl enforces a
 * minimum 10x10 size before drawing and records OutRect and the handles. PrintEl draws the stored
 * corners unchanged, using a print scale and offset. GEToArray writes a fixed 20-byte record that
 * adds the background colour to the layout LineEl uses.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    /// <summary>
    /// Описывает графический примитив прямоугольник и ее основные характеристики
    /// </summary>
    [Serializable]
    public class RectangleEl : GraphEllement
    {
        /// <summary>
        /// Конструктор применяется при создании графичискго объекта
        /// </summary>        
        public RectangleEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Color colorFone)
            : base(idEl, koordEl, sizePen, colorBorder, colorFone)
        { typeEl = enumTypeGrahpElement.Rectangle; }

        public override GraphEllement CopyEl()
        {
            // The copy gets its own point array and keeps both colours and the style. Edit state,
            // selection, the active handle and the parent are reset, while the panel is shared.
            return new RectangleEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, colorBack)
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
        public override bool ContainsInEl(int x, int y)
        {
            Matrix transform = new Matrix();
            transform.RotateAt(AngleRotate, new PointF(koordEl[0].X + (koordEl[1].X - koordEl[0].X) / 2
                                        , koordEl[0].Y + (koordEl[1].Y - koordEl[0].Y) / 2), MatrixOrder.Append);
            if (Parent != null)
            {// если элемент Parent переключается
                transform.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2
                                         , Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                transform.Scale((float)CurrentGraphPanel.Width / CurrentGraphPanel.BeginWidth
                                            , (float)CurrentGraphPanel.Height / CurrentGraphPanel.BeginHeight
                                            , System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            // All four corners are transformed and tested as a polygon, so IsVisible accepts
            // clicks anywhere inside the rotated, scaled rectangle, not only on its border.
            Point[] pMt = new Point[4];
            pMt[0] = new Point(koordEl[0].X, koordEl[0].Y);
            pMt[1] = new Point(koordEl[1].X, koordEl[0].Y);
            pMt[2] = new Point(koordEl[1].X, koordEl[1].Y);
            pMt[3] = new Point(koordEl[0].X, koordEl[1].Y);

            transform.TransformPoints(pMt);
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(pMt);
            bool bool_retVal = gp.IsVisible(x, y);
            return bool_retVal;
        }

        /// <summary>
        /// Рисование прямоугольнка на переданной графической поверхности
        /// </summary>
        /// <param name="g">графич куда рисовать</param>
        public override void DrawEl(Graphics g)
        {
            
            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = System.Drawing.Drawing2D.DashCap.Flat;            
            calkActionRectangle();

            int x1, y1, width, heigth;
            // Each side is at least 10 pixels. When the stored span is under 10, including when
            // the second corner lies left of or above the first, that corner's coordinate becomes
            // the origin: X values 100 and 40 give x1 = 40 and width 10.
            if (koordEl[1].X - koordEl[0].X >= 10) { x1 = koordEl[0].X; width = koordEl[1].X - koordEl[0].X; } else { x1 = koordEl[1].X; width = 10; }
            if (koordEl[1].Y - koordEl[0].Y >= 10) { y1 = koordEl[0].Y; heigth = koordEl[1].Y - koordEl[0].Y; } else { y1 = koordEl[1].Y; heigth = 10; }
            
            // The normalized corners are passed to changeKoord for index 0 and index 1 before
            // OutRect is read from koordEl below.
            changeKoord(x1, y1, 0);
            changeKoord(x1+width,y1+heigth, 1);

            Matrix matrix = new Matrix();
            // The rotation centre is the centre of the normalized rectangle.
            matrix.RotateAt(AngleRotate, new Point(x1 + width/2, y1 + heigth/2), MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2
                                         , Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / CurrentGraphPanel.BeginWidth
                            , (float)CurrentGraphPanel.Height / CurrentGraphPanel.BeginHeight
                            , System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            g.MultiplyTransform(matrix);
            // The fill is skipped for a fully transparent background, and the border for a
            // zero-width pen. Both draw the untransformed rectangle, leaving rotation and scaling
            // to g's matrix.
            if (colorBack.A != 0) g.FillRectangle(new SolidBrush(colorBack), new Rectangle(x1, y1, width, heigth));
            if (p.Width > 0) g.DrawRectangle(p, new Rectangle(x1, y1, width, heigth));
            GraphicsPath graph = new GraphicsPath();            
            // The bounding box of the diagonal between the two corners matches the rectangle
            // itself.
            graph.AddLine(koordEl[0], koordEl[1]);
            RectangleF boundGarph = graph.GetBounds();
            //резмеры внешенго прямоугольника для графичико объекта в _ДИЗАЙНЕРЕ_
            this.OutRect = new Rectangle((int)boundGarph.X

                                        , (int)boundGarph.Y
                                        , (int)boundGarph.Width
                                        , (int)boundGarph.Height);
            base.DrawEl(g);
            g.ResetTransform();
        }

        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // Printing uses the stored corners directly, without the 10-pixel minimum or a handle
            // update.
            int x1 = koordEl[0].X, y1 = koordEl[0].Y;
            int heigth = koordEl[1].Y - koordEl[0].Y;
            int width = koordEl[1].X - koordEl[0].X;
            
            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
            
            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate, new Point(x1 + width / 2, y1 + heigth / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2
                                         , Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Scale and translate are appended after the rotations, so offsetX and offsetY are in
            // output units and are not multiplied by kScale.
            matrix.Scale(kScale, kScale, MatrixOrder.Append);
            matrix.Translate(offsetX, offsetY, MatrixOrder.Append);            
            g.MultiplyTransform(matrix);

            if (colorBack.A != 0) g.FillRectangle(new SolidBrush(colorBack), new Rectangle(x1, y1, width, heigth));
            if (p.Width > 0) g.DrawRectangle(p, new Rectangle(x1, y1, width, heigth));
            
            g.ResetTransform();
        }

        /// <summary>
        /// Перевод элемента в массив битов
        /// </summary>
        /// <returns></returns>
        public override byte[] GEToArray()
        {
            // 20 = 1 тип+2*2корд1+2*2 корд2+1 толщ и стиль линии+4цвет1+4цвет2+2угла = 20
            byte[] retByte = new byte[20];
            // Layout: byte 0 is the type, and bytes 1-8 hold the two corners as 16-bit X, Y pairs.
            // Byte 9 has the style in the high four bits and the pen width in the low bits. Bytes
            // 10-13 hold the border ARGB, bytes 14-17 the background ARGB, and bytes 18-19 the
            // angle as a 16-bit integer.
            retByte[0] = (byte)this.typeEl;
            // Convert.ToInt16 throws OverflowException for coordinates outside the 16-bit range.
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(retByte, 1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(retByte, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(retByte, 5);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(retByte, 7);
            //Толщина линии 1-16 бит и стиль линии 3-4т 
            retByte[9] = (byte)((byte)((byte)lineStyle<<4) | (byte)sizePen);
            retByte[10] = colorBorder.A;
            retByte[11] = colorBorder.R;
            retByte[12] = colorBorder.G;
            retByte[13] = colorBorder.B;
            retByte[14] = colorBack.A;
            retByte[15] = colorBack.R;
            retByte[16] = colorBack.G;
            retByte[17] = colorBack.B;
            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(retByte, 18);
            return retByte;
        }
    }    
}
