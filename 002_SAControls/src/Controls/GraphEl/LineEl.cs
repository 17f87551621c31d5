/*
 * Models a straight line between two stored points, koordEl[0] and koordEl[1], with an optional
 * arrowhead at either end or both ends. Drawing, printing and hit testing build the same kind of
 * matrix. It first rotates by the element's own angle about the line's midpoint. It then rotates
 * by the parent group's angle about the centre of the parent's OutRect. For screen drawing outside
 * edit mode, it finally scales by the panel's current-to-initial size ratio. DrawEl also refreshes
 * the handles and OutRect, and GEToArray packs the line into a fixed 17-byte record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    /// <summary>
    /// Описывает графический примитив прямая линия и ее основные характеристики
    /// </summary>
    [Serializable]
    public class LineEl:GraphEllement
    {
        /// <summary>
        /// Chooses which ends get an arrowhead: None draws a plain line, and Start, End or Both
        /// attach the same custom cap to the matching pen end.
        /// </summary>
        private enumArrow arrow;
        /// <summary>
        /// Конструктор применяется при создании графичискго объекта
        /// </summary>        
        public LineEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder)
            : base(idEl, koordEl, sizePen, colorBorder, Color.Transparent)
        {
            typeEl = enumTypeGrahpElement.Line;   
            // A new line starts without arrowheads, and the constructor passes a transparent
            // background because a line has no fill.
            arrow = enumArrow.None;
        }

        public enumArrow Arrow
        {
            get { return arrow;}
            set { arrow = value;}
        }

        public override GraphEllement CopyEl()
        {

            // ToArray gives the copy its own point array, so moving its ends leaves this line
            // alone. The panel is shared, while edit state, selection, the active handle (-1) and
            // the parent are cleared so the copy starts detached.
            return new LineEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder)
                      {
                          AngleRotate = AngleRotate,                          
                          CurrentGraphPanel = CurrentGraphPanel,
                          LineStyle = lineStyle,                 
                          Arrow = arrow,
                          isEdit = false,
                          NummCornerRect = -1,
                          Parent = null,
                          selected = false
                      };

        }

        /// <summary>
        /// Вычисление ректанглов или сегментов взаимодействия с графическим объектом и их размещение на плоскости (в CornerEl)
        /// </summary>
        internal override void calkActionRectangle()
        {
            // Handles are 6-pixel squares. The start handle is shifted 5 pixels up and left, the
            // end handle only 1: a start at (100,50) gives (95,45,6,6), and an end at (200,80)
            // gives (199,79,6,6).
            int rectSize = 6;
            int cornerRectHalf = rectSize / 2;
            int cornerRectLess1 = rectSize - 1;

            //внутренний прямоугольник
            int xP = (koordEl[1].X - koordEl[0].X) / 2 - cornerRectHalf;
            int yP = (koordEl[1].Y - koordEl[0].Y) / 2 - cornerRectHalf;
            
            // A line has two handles, index 0 for the start and index 1 for the end, and Action
            // receives these indices as nummCornerRect.
            cornerEl = new RectangleF[2];
            // 0 - Угловая точка фигуры (левый вержний угол внешнего прямоугольника)
            cornerEl[0] = new RectangleF(koordEl[0].X - cornerRectLess1, koordEl[0].Y - cornerRectLess1, rectSize, rectSize);
            // 1 - Угловая точка внешнего прямоугольника
            cornerEl[1] = new RectangleF(koordEl[1].X - 1, koordEl[1].Y - 1, rectSize, rectSize);
        }
        public override bool ContainsInEl(int x, int y)
        {
            Matrix transform = new Matrix();
            // Rebuilds the matrix DrawEl uses, in the same append order, so a click is tested
            // against the line where it appears rather than against its stored coordinates. The
            // transform is applied to copies of the points, so koordEl keeps its values.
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

            Point[] pMt = new Point[2];
            pMt[0] = new Point(koordEl[0].X, koordEl[0].Y);
            pMt[1] = new Point(koordEl[1].X, koordEl[1].Y);
            transform.TransformPoints(pMt);
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(pMt[0], pMt[1]);

            // IsOutlineVisible with a 10-wide pen accepts points within about 5 pixels of the
            // transformed segment, which gives the thin line a usable click target.
            bool bool_retVal =  gp.IsOutlineVisible(new Point(x, y), new Pen(Color.Black, 10));
            gp.Dispose();
            gp = null;
            return bool_retVal;
        }

        /// <summary>
        /// Проведение действий на плоскости при использовании примитивов, заданных в элементе
        /// </summary>        
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {

            // In Mark mode, nummCornerRect picks the handle: 0 drags the start to the mouse, and 1
            // drags the end. Any other value, such as -1 for the body, goes to changeKoord with
            // both the press position and the current mouse position.
            if (actionEll == enumActionEl.Mark)
            {
                switch (nummCornerRect)
                {
                    case 0:
                        koordEl[0] = new Point(xMove, yMove);
                        break;
                    case 1:
                        koordEl[1] = new Point(xMove, yMove);
                        break;
                    default:
                        changeKoord(xDown, yDown, xMove, yMove);
                        break;
                }


            }
            else
            {
                // Outside Mark mode the start stays fixed and the end follows the mouse, so the
                // line is stretched out from where it was first placed.
                koordEl[1] = new Point(xMove, yMove);
            }
        }
        /// <summary>
        /// Рисование линии на переданной графической поверхности
        /// </summary>
        /// <param name="g">графич куда рисовать</param>
        public override void DrawEl(Graphics g)
        {
            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
            // Handles are computed from the coordinates as they stand before the short-length
            // check below.
            calkActionRectangle();

            int distX;
            int distY;
            distX = koordEl[1].X - koordEl[0].X;
            distY = koordEl[1].Y - koordEl[0].Y;
            // For a segment shorter than 14 pixels, such as (10,10) to (15,10) with length 5, the
            // current end point is passed to changeKoord with index 1.
            if (Math.Sqrt(distX * distX + distY * distY) < 14)
                changeKoord(koordEl[0].X + distX, koordEl[0].Y + distY, 1);
            Matrix matrix = new Matrix();
            // This is the same matrix as in ContainsInEl: own rotation about the midpoint, then
            // the parent's rotation about its OutRect centre, then panel scaling when not in edit
            // mode. Append keeps that order.
            matrix.RotateAt(AngleRotate, new Point(koordEl[0].X+distX/2, koordEl[0].Y+distY/2), MatrixOrder.Append);
            if (Parent != null)
            {
                matrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2
                                         , Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float) CurrentGraphPanel.Width/CurrentGraphPanel.BeginWidth
                                            , (float) CurrentGraphPanel.Height/CurrentGraphPanel.BeginHeight
                                            , System.Drawing.Drawing2D.MatrixOrder.Append);

            }            
            g.MultiplyTransform(matrix);
            if (arrow != enumArrow.None)
            {
                GraphicsPath gpath = new GraphicsPath();
                // The cap is two arms meeting at the origin, (0,0)-(-1,-4) and (0,0)-(-4,-1). The
                // 45-degree turn maps their ends to about (2.1,-3.5) and (-2.1,-3.5), symmetric
                // about the cap's axis. GDI+ scales these cap units by the pen width.
                gpath.AddLine(new Point(0, 0), new Point(-1, -4));
                gpath.AddLine(new Point(0, 0), new Point(-4, -1));
                Matrix mp = new Matrix();
                mp.RotateAt(45, new Point(0, 0), MatrixOrder.Append);
                gpath.Transform(mp);
                // Passing null as the fill path makes the arrowhead an open stroke, and the round
                // stroke caps soften its tips.
                CustomLineCap lCap = new CustomLineCap(null, gpath);
                lCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                if (arrow == enumArrow.Start || arrow == enumArrow.Both) p.CustomStartCap = lCap;
                if (arrow == enumArrow.End || arrow == enumArrow.Both) p.CustomEndCap = lCap;
            }

                                     
            g.DrawLine(p, koordEl[0], koordEl[1]);
            // OutRect is the untransformed bounding box of the two points: a horizontal line from
            // (10,20) to (60,20) gives (10,20,50,0).
            GraphicsPath graph = new GraphicsPath();
                graph.AddLine(koordEl[0], koordEl[1]);
            RectangleF boundGarph = graph.GetBounds();
            this.OutRect = new Rectangle((int)boundGarph.X

                                        , (int)boundGarph.Y                                        
                                        , (int)boundGarph.Width
                                        , (int)boundGarph.Height);

            // base.DrawEl runs while this element's matrix is still set. ResetTransform then
            // returns g to identity for the next element.
            base.DrawEl(g);
            g.ResetTransform();
        }

        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // Printing repeats the drawing steps but skips the handles, the minimum-length check
            // and the OutRect update. It replaces panel scaling with the print scale and offset,
            // and builds the arrowhead exactly as DrawEl does.
            Pen p = new Pen(colorBorder, sizePen);
            p.DashStyle = lineStyle;
            p.DashCap = System.Drawing.Drawing2D.DashCap.Flat;      

            Matrix matrix = new Matrix();
            matrix.RotateAt(AngleRotate, new Point(koordEl[0].X + (koordEl[1].X - koordEl[0].X) / 2
                                        , koordEl[0].Y + (koordEl[1].Y - koordEl[0].Y) / 2), MatrixOrder.Append);
            if (Parent != null)
            {  matrix.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2
                                         , Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            matrix.Scale(kScale, kScale, MatrixOrder.Append);//пропорционально иУх менять, иначе сдвиг криволинейный (осей нет, поворот замешан
            matrix.Translate(offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Append);//смещение начала координат в соответственно пролож и страниц            
            g.MultiplyTransform(matrix);            
            
            if (arrow != enumArrow.None)
            {
                GraphicsPath gpath = new GraphicsPath();
                gpath.AddLine(new Point(0, 0), new Point(-1, -4));
                gpath.AddLine(new Point(0, 0), new Point(-4, -1));
                Matrix mp = new Matrix();
                mp.RotateAt(45, new Point(0, 0), MatrixOrder.Append);
                gpath.Transform(mp);
                CustomLineCap lCap = new CustomLineCap(null, gpath);
                lCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                if (arrow == enumArrow.Start || arrow == enumArrow.Both) p.CustomStartCap = lCap;
                if (arrow == enumArrow.End || arrow == enumArrow.Both) p.CustomEndCap = lCap;
            }
                                  
            g.DrawLine(p, koordEl[0], koordEl[1]);            
            g.ResetTransform();
            
        }
        /// <summary>
        /// Перевод элемента в массив битов
        /// </summary>
        /// <returns></returns>
        public override byte[] GEToArray()
        {
            // 17 =1 тип+2*2корд1+2*2 корд2+1 толщ и стиль линии+4цвет+2угла+1 стрелки = 17
            byte[] retByte = new byte[17];
            // Record layout: byte 0 is the type, and bytes 1-8 hold the start and end X and Y as
            // 16-bit values. Byte 9 holds style and pen width, bytes 10-13 the border colour as A,
            // R, G, B, bytes 14-15 the angle, and byte 16 the arrow value.
            retByte[0] = (byte)this.typeEl;
            // Convert.ToInt16 throws OverflowException for coordinates outside -32768..32767, and
            // BitConverter writes the bytes in the machine's byte order.
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(retByte,1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(retByte, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(retByte, 5);
            // Byte 9, written next, puts the dash style in the high four bits and ORs the pen
            // width into the low bits: Dash (1) with width 3 gives 0x13.
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(retByte, 7);
            //Толщина линии 1-16 бит и стиль линии 3-4
            retByte[9] = (byte)((byte)((byte)lineStyle << 4) | (byte)sizePen);
            retByte[10] = colorBorder.A;
            retByte[11] = colorBorder.R;
            retByte[12] = colorBorder.G;
            retByte[13] = colorBorder.B;            
            // The angle gets two bytes, so it is converted to a 16-bit integer first.
            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(retByte, 14);
            retByte[16] = (byte)arrow;
            return retByte;
        }
    }    
}
