/*
 * Draws a rectangular picture element on a graph panel, rotated about its own centre and about its
 * parent's. It also hit-tests it, prints it and packs it into bytes for database storage. A
 * PictureHand element owns its Bitmap, which is either passed in or decoded from stored bytes. A
 * PictureBD element holds only a column index and reads image bytes from the panel's
 * TableRelayFields at the panel's current row each time it is drawn or printed. DrawEl,
 * ContainsInEl and PrintEl chain the same transforms: own rotation, parent rotation, then view
 * scaling or print scaling and offset. arrPict caches the encoded picture between GEToArray calls
 * and is cleared whenever Bmp is replaced.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Picture Element -tip: typeEl = enumTypeGrahpElement.PictureHand
    /// </summary>
    [Serializable]
    public class PictureEl : GraphEllement
    {
        #region Fields

        protected Bitmap bmp;
        /// <summary>
        /// The column in TableRelayFields used by PictureBD. GEToArray stores it as one byte.
        /// </summary>
        protected int indexField;
        /// <summary>
        /// Written at offset 16 by GEToArray for PictureHand, and reset to 0 whenever Bmp changes.
        /// </summary>
        protected int formatSave;
        /// <summary>
        /// Encoded picture bytes reused by GEToArray. Null means they are rebuilt from bmp on the
        /// next call.
        /// </summary>
        private byte[] arrPict;

        #endregion

        #region Constructors
        // Конструктор для рисованного элемента
        public PictureEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Bitmap bmp) : 
            base(idEl, koordEl, sizePen, colorBorder, Color.Transparent)
        {
            // formatSave starts at 0 and arrPict at null, so GEToArray encodes bmp itself the
            // first time.
            typeEl = enumTypeGrahpElement.PictureHand;
            this.bmp = bmp;
        }

        // Конструктор для рисованного элемента при чтении графических элементов из БД
        public PictureEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, byte[] arr): 
            base(idEl, koordEl, sizePen, colorBorder, Color.Transparent)
        {
            // arr is copied into arrPict, so later changes to arr do not reach the element, and
            // GEToArray writes these bytes back without re-encoding. The MemoryStream stays open,
            // since a GDI+ Bitmap built from a stream needs that stream for the bitmap's lifetime.
            // A null arr throws.
            typeEl = enumTypeGrahpElement.PictureHand;
            arrPict = new byte[arr.Length];
            arr.CopyTo(arrPict, 0);
            MemoryStream stBMP = new MemoryStream();
            stBMP.Write(arrPict, 0, arrPict.Length);
            stBMP.Position = 0;
            bmp = new Bitmap(stBMP);
        }

        //БД 
        public PictureEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, int indField) :
            base(idEl, koordEl, sizePen, colorBorder, Color.Transparent)
        {
            // No bitmap is held. The image comes from column indField of the panel's data table at
            // draw or print time.
            typeEl = enumTypeGrahpElement.PictureBD;
            indexField = indField;
        }

        #endregion

        #region Properties

        public Bitmap Bmp
        {
            get
            {
                return bmp;
            }
            // Replacing the bitmap flags the element and panel as edited. It also clears
            // formatSave and arrPict, so the next GEToArray encodes the new image rather than
            // reusing old bytes.
            set
            {
                bmp = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;
                formatSave = 0;
                arrPict = null;
            }
        }
        public int IndexField
        {
            get
            {
                return indexField;
            }
            set
            {
                indexField = value;
            }
        }
        public int FormatSave
        {
            get
            {
                return formatSave;
            }
            set
            {
                formatSave = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Before copying, every child control of the panel is disabled and the panel takes focus.
        /// The copy keeps idEl, corners, pen width, border colour, rotation, line style and panel.
        /// It starts unselected, out of edit state, with no parent and corner index -1. A
        /// PictureHand copy gets its own Bitmap but no arrPict, so its bytes are encoded afresh.
        /// </summary>
        public override GraphEllement CopyEl()
        {
            // Отменяем ловлю событий от мыши для предотвращения сбоев
            if (CurrentGraphPanel != null)
            {
                foreach (Control ct in CurrentGraphPanel.Controls) ct.Enabled = false;
                CurrentGraphPanel.Focus();
            }
            PictureEl pCopy = null;
            if (typeEl == enumTypeGrahpElement.PictureHand)
            {
                Bitmap bmpCopy = bmp != null ? new Bitmap(bmp) : null;
                pCopy = new PictureEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, bmpCopy);
            }
            else if (typeEl == enumTypeGrahpElement.PictureBD)
            {
                pCopy = new PictureEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, indexField);
            }
            pCopy.AngleRotate = AngleRotate;
            pCopy.CurrentGraphPanel = CurrentGraphPanel;
            pCopy.LineStyle = lineStyle;
            pCopy.isEdit = false;
            pCopy.NummCornerRect = -1;
            pCopy.Parent = null;
            pCopy.selected = false;
            return pCopy;
        }

        public override bool ContainsInEl(int x, int y)
        {
            Matrix m = new Matrix();
            // The centre uses integer division before becoming a PointF, and Matrix.RotateAt takes
            // degrees. Example: corners (10, 10) and (25, 30) give centre (17, 20).
            m.RotateAt(AngleRotate, new PointF(koordEl[0].X + (koordEl[1].X - koordEl[0].X) / 2, koordEl[0].Y + (koordEl[1].Y - koordEl[0].Y) / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Масштабирование
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale(CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }

            // All four corners are transformed and tested as a polygon, so a rotated picture
            // registers hits only inside its turned outline.
            Point[] pts = new Point[4];
            pts[0] = new Point(koordEl[0].X, koordEl[0].Y);
            pts[1] = new Point(koordEl[1].X, koordEl[0].Y);
            pts[2] = new Point(koordEl[1].X, koordEl[1].Y);
            pts[3] = new Point(koordEl[0].X, koordEl[1].Y);
            m.TransformPoints(pts);
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(pts);
            Boolean b = gp.IsVisible(x, y);
            return b;
        }

        public override void DrawEl(Graphics g)
        {
            Pen pn = new Pen(colorBorder, sizePen);
            pn.DashStyle = lineStyle;
            pn.DashCap = DashCap.Flat;
            calkActionRectangle();
            int X, Y, W, H;
            // A span under 10, including any negative span, is replaced by a width or height of 10
            // starting at the second corner. Example: X corners 100 and 40 give X = 40 and W = 10;
            // corners 40 and 100 keep X = 40 and W = 60. The normalised box is then written back
            // through changeKoord.
            if ((koordEl[1].X - koordEl[0].X) >= 10)
            {
                X = koordEl[0].X;
                W = koordEl[1].X - koordEl[0].X;
            }
            else
            {
                X = koordEl[1].X;
                W = 10;
            }
            if ((koordEl[1].Y - koordEl[0].Y) >= 10)
            {
                Y = koordEl[0].Y;
                H = koordEl[1].Y - koordEl[0].Y;
            }
            else
            {
                Y = koordEl[1].Y;
                H = 10;
            }
            changeKoord(X, Y, 0);
            changeKoord(X + W, Y + H, 1);
            Matrix m = new Matrix();
            // Rotation is about the centre of the normalised box, not the raw corners.
            m.RotateAt(AngleRotate, new Point(X + W / 2, Y + H / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Масштабирование
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale(CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }
            // The whole transform is applied to g, so the image, border and base drawing all use
            // untransformed coordinates. ResetTransform at the end restores identity, not any
            // transform g already carried.
            g.MultiplyTransform(m);

            // Рисование картинки
            if (typeEl == enumTypeGrahpElement.PictureHand)
            {
                if (bmp != null)
                {
                    // An exception from DrawImage is swallowed, and the border is still drawn
                    // afterwards.
                    try
                    {
                        g.DrawImage(bmp, new Rectangle(X, Y, W, H), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                    }
                    catch
                    {
                    }
                }
                else if (bmp == null && CurrentGraphPanel.EditMode)
                {
                    // In edit mode a missing bitmap is shown as a tiled text placeholder; outside
                    // edit mode nothing is drawn for it.
                    Bitmap b = TextureText(" Введите изображение ", H, W);
                    g.DrawImage(b, new Rectangle(X, Y, W, H), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel);
                    b.Dispose();
                }
            }
            else if (typeEl == enumTypeGrahpElement.PictureBD)
            {
                Bitmap b;
                // In edit mode no image is loaded. The tile shows the bound column's name, or a
                // missing-table message.
                if (CurrentGraphPanel.EditMode)
                {
                    if (CurrentGraphPanel.TableRelayFields != null)
                    {
                        b = TextureText("[ " + CurrentGraphPanel.TableRelayFields.Columns[indexField].ColumnName + " ]", H, W);
                    }
                    else
                    {
                        b = TextureText("Отсутствует таблица данных", H, W);
                    }
                }
                else
                {
                    if (CurrentGraphPanel.TableRelayFields != null)
                    {
                        if (CurrentGraphPanel.TableRelayFields.Rows.Count > 0)
                        {
                            try
                            {
                                // Reads the cell at the panel's current row. A null or non-byte[]
                                // cell, or bytes that do not decode, fall into the catch and show
                                // a placeholder tile.
                                byte[] arr = CurrentGraphPanel.TableRelayFields.Rows[CurrentGraphPanel.CurrentRowInTableRelayFields][indexField] as byte[];
                                MemoryStream msArr = new MemoryStream(arr);
                                // The decoded image is copied into a new Bitmap, so the stream can
                                // be disposed while b stays usable.
                                using (Bitmap src = new Bitmap(msArr)) b = new Bitmap(src);
                                msArr.Dispose();
                            }
                            catch
                            {
                                b = TextureText("Нет изображения", H, W);
                            }
                        }
                        else
                        {
                            b = TextureText("В таблице данных нет данных", H, W);
                        }
                    }
                    else
                    {
                        b = TextureText("Отсутствует таблица данных", H, W);
                    }
                }
                // Every PictureBD branch leaves b assigned, and b is disposed right after drawing.
                g.DrawImage(b, new Rectangle(X, Y, W, H), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel);
                b.Dispose();
            }
            if (sizePen > 0) g.DrawRectangle(pn, new Rectangle(X, Y, W, H));
            // OutRect is the bounding box of the two stored corners before any transform.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(koordEl[0], koordEl[1]);
            RectangleF rf = gp.GetBounds();
            OutRect = new Rectangle((int)rf.X, (int)rf.Y, (int)rf.Width, (int)rf.Height);
            // The base drawing runs while the element's transform is still applied.
            base.DrawEl(g);
            g.ResetTransform();

        }   // end DrawEl

        /// <summary>
        /// The corners are not normalised: width and height come straight from them and may be
        /// negative. The transform chain is own rotation, parent rotation, kScale, then offset. No
        /// edit-mode placeholders are drawn, and PictureBD read or decode failures are swallowed,
        /// printing no image.
        /// </summary>
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            int X = koordEl[0].X;
            int Y = koordEl[0].Y;
            int H = koordEl[1].Y - koordEl[0].Y;
            int W = koordEl[1].X - koordEl[0].X;
            Pen pn = new Pen(colorBorder, sizePen);
            pn.DashStyle = lineStyle;
            pn.DashCap = DashCap.Flat;

            Matrix m = new Matrix();
            m.RotateAt(AngleRotate, new Point(X + W / 2, Y + H / 2), MatrixOrder.Append);
            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // масштабирование
            m.Scale(kScale, kScale, MatrixOrder.Append);
            // сдвиг координат
            m.Translate(offsetX, offsetY, MatrixOrder.Append);
            g.MultiplyTransform(m);
            // Рисование картинки
            if (typeEl == enumTypeGrahpElement.PictureHand)
            {
                if (bmp != null)
                {
                    try
                    {
                        g.DrawImage(bmp, new Rectangle(X, Y, W, H), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                    }
                    catch
                    {
                    }
                }
            }
            else if (typeEl == enumTypeGrahpElement.PictureBD)
            {
                if (CurrentGraphPanel.TableRelayFields != null)
                {
                    if (CurrentGraphPanel.TableRelayFields.Rows.Count > 0)
                    {
                        try
                        {
                            byte[] arr = CurrentGraphPanel.TableRelayFields.Rows[CurrentGraphPanel.CurrentRowInTableRelayFields][indexField] as byte[];
                            MemoryStream msArr = new MemoryStream(arr);
                            Bitmap b = new Bitmap(msArr);
                            g.DrawImage(b, new Rectangle(X, Y, W, H), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel);
                            msArr.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            if (sizePen > 0) g.DrawRectangle(pn, new Rectangle(X, Y, W, H));
            g.ResetTransform();

        }   // end PirintEl

        /// <summary>
        /// Draws a 90 by 50 tile: WhiteSmoke background with the text centred in Silver italic
        /// Arial 9. The tile is repeated with TileFlipXY over a w by h bitmap, so larger areas show
        /// mirrored copies. The caller owns the returned bitmap and must dispose it.
        /// </summary>
        private static Bitmap TextureText(string txt, int h, int w)
        {
            SolidBrush b = new SolidBrush(Color.WhiteSmoke);
            Bitmap bmpCell = new Bitmap(90, 50);
            Graphics gr = Graphics.FromImage(bmpCell);
            gr.FillRectangle(b, new Rectangle(0, 0, 90, 50));
            b.Color = Color.Silver;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            gr.DrawString(txt, new Font("Arial", 9, FontStyle.Italic), b, new Rectangle(0, 0, 90, 50), format);
            TextureBrush tBr = new TextureBrush(bmpCell);
            tBr.WrapMode = WrapMode.TileFlipXY;
            Bitmap bmp = new Bitmap(w, h);
            Graphics grr = Graphics.FromImage(bmp);
            grr.FillRectangle(tBr, new RectangleF(0, 0, w, h));
            gr.Dispose();
            grr.Dispose();
            b.Dispose();
            tBr.Dispose();
            return bmp;
        }   // end TetureText

        /// <summary>
        /// Преобразование объекта к массиву (для записи в ДБ)
        /// </summary>
        /// <returns></returns>
        public override byte[] GEToArray()
        {
            int N = 0, Nbmp = 0;
            if (typeEl == enumTypeGrahpElement.PictureHand)
            {
                Nbmp = 0;
                // Bytes are produced only when arrPict is missing; an existing arrPict is reused
                // as is. If bmp is null, Nbmp stays 0 and no picture bytes are written.
                if (arrPict == null && bmp != null)
                {
                    arrPict = GL.BMPtoMinArr(bmp);
                    Nbmp = arrPict.Length;
                }
                else if (arrPict != null && bmp != null) Nbmp = arrPict.Length;
                // PictureHand takes 21 bytes plus the picture; PictureBD takes 17. The type is at
                // 0, four Int16 coordinates at 1..8, the packed style at 9, the ARGB border at
                // 10..13, the Int16 angle at 14, and formatSave or indexField at 16. PictureHand
                // adds the Int32 picture length at 17 and the bytes from 21. Example: a 1000 byte
                // picture gives N = 1021.
                N = 1 + 4 * 2 + 1 + 4 + 2 + 1 + 4 + Nbmp;
            }
            else if (typeEl == enumTypeGrahpElement.PictureBD) N = 1 + 4 * 2 + 1 + 4 + 2 + 1;
            else return null;
            byte[] arrEl = new byte[N];

            arrEl[0] = (Byte)typeEl;
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(arrEl, 1);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(arrEl, 3);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(arrEl, 5);
            BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(arrEl, 7);
            // The line style goes in the upper four bits and the pen width in the lower four.
            // Example: style 1 with width 2 gives 0x12. Only widths 0..15 keep their value in this
            // packing.
            arrEl[9] = (byte)(((int)lineStyle << 4) | (int)sizePen);
            arrEl[10] = colorBorder.A;
            arrEl[11] = colorBorder.R;
            arrEl[12] = colorBorder.G;
            arrEl[13] = colorBorder.B;
            BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(arrEl, 14);
            if (typeEl == enumTypeGrahpElement.PictureHand)
            {
                arrEl[16] = (Byte)formatSave;
                BitConverter.GetBytes(Convert.ToInt32(Nbmp)).CopyTo(arrEl, 17);
                if (Nbmp > 0) arrPict.CopyTo(arrEl, 21);
            }else if (typeEl == enumTypeGrahpElement.PictureBD) arrEl[16] = (Byte)indexField;
            return arrEl;
        }   // end GEToArray

        #endregion

   }   // end Picture
}
