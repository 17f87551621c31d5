/*
 * Represents a rectangular text box defined by two corner points in koordEl. It holds either
 * literal text (TextHand, first constructor) or one column of the panel's TableRelayFields data
 * table (TextBD, second constructor). The font, colour and alignment setters mark the panel and
 * element as edited, and when the panel's first child control is a TextBox they copy the new value
 * into it. DrawEl normalizes the corners to a box at least 10 units wide and high and writes them
 * back into koordEl, then draws fill, border and text under the same rotation and panel scaling
 * that ContainsInEl uses. PrintEl and GEToArray read the stored corners directly, and
 * SetStringFormat turns the nine-way alignment into a StringFormat for both drawing paths.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Windows.Forms;


namespace Ixtario.Controls
{
    [Serializable()]
    public class StringEl : GraphEllement
    {
        #region Переменные
        /// <summary>
        /// Font, font colour and alignment serve both text kinds; CopyEl hands the same Font
        /// reference to the copy.
        /// </summary>
        protected Font font;
        protected Color colorFont;
        protected enumAllignText allignText;
        /// <summary>
        /// Literal content for TextHand; the TextBD constructor does not set it, so it stays empty
        /// there unless Text is assigned.
        /// </summary>
        protected string text = "";
        /// <summary>
        /// Used as a column index into TableRelayFields at draw and print time, and written as a
        /// single byte by GEToArray.
        /// </summary>
        protected int indexField; // номер поля в таблице для вывода значений (для типа enumTypeGrahpElement.TextBD)
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор, присваивает имя и координаты графического примитива с текстом
        /// </summary>
        /// <param name="IdEl">Внутренний идентификатор вставки</param>
        /// <param name="Koord">Координаты графического примитива (контрольные точки)в предельных габаритах графического примитива</param>
        /// <param name="SizePen">Ширина пера</param>
        /// <param name="ColorBorder">Цвет пера</param>
        /// <param name="ColorFone">Цвет фона</param>
        /// <param name="Font">Стиль и размер шрифта</param>
        /// <param name="Text">Отображаемый текст</param>
        /// <param name="ColorFont">Цвет шрифта</param>
        /// <param name="AllignText">Выравнивание в габаритах</param>
        public StringEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Color colorFone, Font font, string text, Color colorFont, enumAllignText allignText)
            : base(idEl,  koordEl, sizePen, colorBorder, colorFone)
        {
            // Literal text element: the stored text is drawn as given.
            typeEl = enumTypeGrahpElement.TextHand;
            this.text = text;
            this.font = font;
            this.colorFont = colorFont;
            this.allignText = allignText;
        }
        /// <summary>
        /// Конструктор, присваивает имя и координаты графического примитива с текстом из таблицы данных
        /// </summary>
        /// <param name="IdEl">Внутренний идентификатор вставки</param>
        /// <param name="Koord">Координаты графического примитива (контрольные точки)в предельных габаритах графического примитива</param>
        /// <param name="SizePen">Ширина пера</param>
        /// <param name="ColorBorder">Цвет пера</param>
        /// <param name="ColorFone">Цвет фона</param>
        /// <param name="Font">Стиль и размер шрифта</param>
        /// <param name="indField">Индекс поля для вывода в качестве текста</param>
        /// <param name="ColorFont">Цвет шрифта</param>
        /// <param name="AllignText">Выравнивание в габаритах</param>
        public StringEl(int idEl, Point[] koordEl, int sizePen, Color colorBorder, Color colorFone, Font font, int indField, Color colorFont, enumAllignText allignText)
            : base(idEl,  koordEl, sizePen, colorBorder, colorFone)
        {
            // Data-bound element: the shown text is looked up at draw time from column indField of
            // the panel's table.
            typeEl = enumTypeGrahpElement.TextBD;
            indexField = indField;
            this.font = font;
            this.colorFont = colorFont;
            this.allignText = allignText;
        }
        #endregion
        #region Свойства


        /// <summary>
        /// Свойство - текст примитива
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                // The value is stored for both kinds, but only a TextHand element marks itself and
                // the panel as edited, since a TextBD element draws table values instead of this
                // text.
                text = value;
                if (TypeEl == enumTypeGrahpElement.TextHand)
                {
                    if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                    edited = true;
                }
            }
        }
        /// <summary>
        /// Свойство - шрифт текста элемента
        /// </summary>
        public Font FontText
        {
            get { return font; }
            set
            {
                // Sets the edited flags and, when the panel's first child control is a TextBox,
                // gives that box the new font.
                font = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;

                if (CurrentGraphPanel != null)
                {
                    if (CurrentGraphPanel.Controls.Count > 0)
                    {
                        TextBox rtb = CurrentGraphPanel.Controls[0] as TextBox;
                        if (rtb != null) rtb.Font = FontText; 
                    }
                }

            }
        }

        /// <summary>
        /// Свойство - Цвет шрифта
        /// </summary>
        public Color ColorFont
        {
            get { return colorFont; }
            set
            {
                // Same pattern as FontText, applied to the TextBox foreground colour.
                colorFont = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;
                if (CurrentGraphPanel != null)
                {
                    if (CurrentGraphPanel.Controls.Count > 0)
                    {
                        TextBox rtb = CurrentGraphPanel.Controls[0] as TextBox;
                        if (rtb != null) rtb.ForeColor = ColorFont; 
                    }
                }

            }
        }
        /// <summary>
        /// Свойство - Выравнивание текста
        /// </summary>
        public enumAllignText AllignText
        {
            get { return allignText; }
            set
            {
                allignText = value;
                if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                edited = true;

                if (CurrentGraphPanel != null)
                {
                    if (CurrentGraphPanel.Controls.Count > 0)
                    {
                        TextBox rtb = CurrentGraphPanel.Controls[0] as TextBox;
                        if (rtb != null)
                        {
                            // A TextBox has only horizontal alignment: the three Center values map
                            // to Center, the three Right values to Right, and None and the Left
                            // values to Left.
                            if (AllignText == enumAllignText.Center || AllignText == enumAllignText.CenterBottom || AllignText == enumAllignText.CenterTop)
                                rtb.TextAlign = HorizontalAlignment.Center;
                            else if (AllignText == enumAllignText.RightBottom || AllignText == enumAllignText.RightCenter || AllignText == enumAllignText.RightTop)
                                rtb.TextAlign = HorizontalAlignment.Right;
                            else
                                rtb.TextAlign = HorizontalAlignment.Left;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Копирует графический примитив
        /// </summary>
        /// <returns>Графический примитив - копия
        /// </returns>
        public override GraphEllement CopyEl()
        {
            // Before copying, every child control of the panel is disabled and focus returns to
            // the panel.
            if (CurrentGraphPanel != null)
            {
                foreach (System.Windows.Forms.Control c in CurrentGraphPanel.Controls)
                    c.Enabled = false;
                CurrentGraphPanel.Focus();
            }
            StringEl rrCopy=null;
            if (TypeEl == enumTypeGrahpElement.TextHand)
            {
                // The corners go through ToArray, so the copy gets its own array, while the Font
                // instance is shared.
                rrCopy = new StringEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, colorBack, font, text, colorFont, allignText);
            }
            else if (TypeEl == enumTypeGrahpElement.TextBD)
            {
                rrCopy = new StringEl(idEl, koordEl.ToArray(), (int)sizePen, colorBorder, colorBack, font, indexField, colorFont, allignText);
            }

            // As in the polygon copy, edit state, the active handle (-1), the parent and selection
            // are reset on the copy.
            rrCopy.AngleRotate = this.AngleRotate;
            rrCopy.CurrentGraphPanel = this.CurrentGraphPanel;
            rrCopy.LineStyle = this.lineStyle;
            rrCopy.isEdit = false;
            rrCopy.NummCornerRect = -1;
            rrCopy.Parent = null;
            rrCopy.selected = false;
            return (GraphEllement)rrCopy;
        }
        /// <summary>
        /// Свойство - Индекс поля для вывода
        /// </summary>
        public int IndexField
        {
            // Setting the index does not raise the edited flags, unlike the other style setters.
            get { return indexField; }
            set { indexField = value; }
        }


        #endregion
        #region Методы
        /// <summary>
        /// Определяет, находится ли точка внутри графического элемента (поиск для курсора)
        /// </summary>
        /// <param name="x">Координата х</param>
        /// <param name="y">Координата y</param>
        /// <returns></returns>
        public override bool ContainsInEl(int x, int y)
        {
            // The box's four corners are rotated about the box centre, then by the parent
            // rotation, then scaled to the panel size outside edit mode, and the resulting
            // quadrilateral is tested against the panel point (x, y).
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
           
            // The pivot halves the corner differences with integer division, e.g. corners (10,20)
            // and (31,41) give (20,30); at least two points must exist.
            m.RotateAt(this.AngleRotate, new PointF((float)(koordEl[0].X + (koordEl[1].X - koordEl[0].X)/2),(float)(koordEl[0].Y+(koordEl[1].Y-koordEl[0].Y)/2)), MatrixOrder.Append);
            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }

            // The four corners are built from the two stored points, going around the box, so
            // AddPolygon receives a closed quadrilateral.
            Point[] rP = new Point[4];
            rP[0] = new Point(koordEl[0].X, koordEl[0].Y);
            rP[1] = new Point(koordEl[1].X, koordEl[0].Y);
            rP[2] = new Point(koordEl[1].X, koordEl[1].Y);
            rP[3] = new Point(koordEl[0].X, koordEl[1].Y);
            m.TransformPoints(rP);
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(rP);
            bool vsb = gp.IsVisible(x, y);

            return vsb;
        }
        /// <summary>
        /// Задание формата для шрифта
        /// </summary>
        /// <returns>Параметры формата текста</returns>
        private StringFormat SetStringFormat()
        {
            // Alignment sets the horizontal placement and LineAlignment the vertical one; None is
            // treated like LeftTop, and any unlisted value keeps the StringFormat defaults, Near
            // for both.
            StringFormat sFormat = new StringFormat();
            if (allignText == enumAllignText.None)
            {
                sFormat.Alignment = StringAlignment.Near;
                sFormat.LineAlignment = StringAlignment.Near;
            }
            else if (allignText == enumAllignText.LeftTop)
            {
                sFormat.Alignment = StringAlignment.Near;
                sFormat.LineAlignment = StringAlignment.Near;
            }
            else if (allignText == enumAllignText.CenterTop)
            {
                sFormat.Alignment = StringAlignment.Center;
                sFormat.LineAlignment = StringAlignment.Near;
            }
            else if (allignText == enumAllignText.RightTop)
            {
                sFormat.Alignment = StringAlignment.Far;
                sFormat.LineAlignment = StringAlignment.Near;
            }
            else if (allignText == enumAllignText.LeftCenter)
            {
                sFormat.Alignment = StringAlignment.Near;
                sFormat.LineAlignment = StringAlignment.Center;
            }
            else if (allignText == enumAllignText.Center)
            {
                sFormat.Alignment = StringAlignment.Center;
                sFormat.LineAlignment = StringAlignment.Center;
            }
            else if (allignText == enumAllignText.RightCenter)
            {
                sFormat.Alignment = StringAlignment.Far;
                sFormat.LineAlignment = StringAlignment.Center;
            }
            else if (allignText == enumAllignText.LeftBottom)
            {
                sFormat.Alignment = StringAlignment.Near;
                sFormat.LineAlignment = StringAlignment.Far;
            }
            else if (allignText == enumAllignText.CenterBottom)
            {
                sFormat.Alignment = StringAlignment.Center;
                sFormat.LineAlignment = StringAlignment.Far;
            }
            else if (allignText == enumAllignText.RightBottom)
            {
                sFormat.Alignment = StringAlignment.Far;
                sFormat.LineAlignment = StringAlignment.Far;
            }
            return sFormat;
        }
        /// <summary>
        /// Отрисовка графического примитива
        /// </summary>
        /// <param name="g">Объект отрисовки</param>
        public override void DrawEl(Graphics g)
        {
            // Handles come from the base implementation and are computed from the corners before
            // the normalization below.
            base.calkActionRectangle();
            // необходимо исправить исходные координаты для отображения 
            int x, y, h, w;
            // A box narrower than 10 units, including one dragged right to left, becomes 10 wide
            // starting at point 1: X values 50 and 45 give x=45, w=10, while 50 and 55 give x=55,
            // w=10.
            if (koordEl[1].X - koordEl[0].X >= 10)
            {
                x = koordEl[0].X;
                w = koordEl[1].X - koordEl[0].X;
            }
            else
            {
                x = koordEl[1].X;
                w = 10;
            }

            // The same rule applies vertically with a 10-unit minimum height.
            if (koordEl[1].Y - koordEl[0].Y >= 10)
            {
                y = koordEl[0].Y;
                h = koordEl[1].Y - koordEl[0].Y;
            }
            else
            {
                y = koordEl[1].Y;
                h = 10;
            }
            // The normalized corners are written back into koordEl, so drawing changes the stored
            // model, and ContainsInEl, PrintEl and GEToArray later see these values.
            changeKoord(x, y,0);
            changeKoord(x+w,y+h,1);
            Rectangle rOut = new Rectangle(x, y, w, h);

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            // The pivot is the box centre with integer halving, e.g. x=10 and w=21 give 20.
            m.RotateAt(this.AngleRotate, new PointF(x + w / 2, y + h / 2), MatrixOrder.Append);

            if (Parent != null)
            {
                // Unlike the polygon's DrawEl, the parent rotation is applied for any parent, not
                // only a group.
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }

            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale((float)CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, (float)CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }

            g.MultiplyTransform(m);

            // The box is filled only when the background is not fully transparent, and outlined
            // only when the pen width is positive.
            if (colorBack.A != 0) g.FillRectangle(new SolidBrush(colorBack), rOut);
            if (sizePen > 0)
            {
                Pen rPen = new Pen(colorBorder, (float)sizePen);
                rPen.DashStyle = lineStyle;
                rPen.DashCap = DashCap.Flat;
                g.DrawRectangle(rPen, rOut);
            }
            StringFormat sFormat = SetStringFormat();
            string strOut;
            if (TypeEl == enumTypeGrahpElement.TextHand)
            {
                g.DrawString(text, font, new SolidBrush(colorFont), rOut, sFormat);
            }
            else if (TypeEl == enumTypeGrahpElement.TextBD)
            {
                // Default message for a missing data table; either mode replaces it when a table
                // exists.
                strOut = "Отсутствует таблица данных";
                if (CurrentGraphPanel.EditMode)
                {
                    if (CurrentGraphPanel.TableRelayFields != null)
                    {
                        // In edit mode the column name is shown in brackets instead of a value,
                        // e.g. a column Price becomes "[ Price ]".
                        strOut = "[ " + CurrentGraphPanel.TableRelayFields.Columns[indexField].ColumnName + " ]";
                    }
                }
                else
                {
                    if (CurrentGraphPanel.TableRelayFields != null)
                    {
                        if (CurrentGraphPanel.TableRelayFields.Rows.Count > 0)
                        {
                            // Outside edit mode the value comes from the panel's current row; an
                            // empty table shows a second message instead.
                            strOut = CurrentGraphPanel.TableRelayFields.Rows[CurrentGraphPanel.CurrentRowInTableRelayFields][indexField].ToString();
                        }
                        else
                        {
                            strOut = "В таблице данных нет данных";
                        }
                    }
                }
                g.DrawString(strOut, font, new SolidBrush(colorFont), rOut, sFormat);
            }

            // OutRect is the bounding box of the segment between the two normalized corners, which
            // equals the drawn box before rotation; base.DrawEl runs under the same transform
            // before the reset.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(koordEl[0], koordEl[1]);
            RectangleF rSub = gp.GetBounds();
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
            // Printing uses the stored corners without the 10-unit normalization, so it matches
            // the screen once DrawEl has already normalized them.
            int x = koordEl[0].X;
            int y = koordEl[0].Y;
            int h = koordEl[1].Y - koordEl[0].Y;
            int w = koordEl[1].X - koordEl[0].X;

            Pen rPen = new Pen(colorBorder, (float)sizePen);
            rPen.DashStyle = lineStyle;
            rPen.DashCap = DashCap.Flat;

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

            m.RotateAt(this.AngleRotate, new PointF(x + w / 2, y + h / 2), MatrixOrder.Append);


            if (Parent != null)
            {
                m.RotateAt(Parent.AngleRotate, new PointF(Parent.OutRect.X + Parent.OutRect.Width / 2, Parent.OutRect.Y + Parent.OutRect.Height / 2), MatrixOrder.Append);
            }
            // Scale is appended before translation, so the offsets are not multiplied by kScale,
            // and panel resize scaling is not applied.
            m.Scale(kScale, kScale, MatrixOrder.Append);
            m.Translate(offsetX, offsetY, MatrixOrder.Append);
            g.MultiplyTransform(m);

            if (colorBack.A != 0) g.FillRectangle(new SolidBrush(colorBack), new Rectangle(x, y, w, h));
            // Testing the Pen width here is equivalent to the sizePen > 0 check in DrawEl.
            if (rPen.Width > 0) g.DrawRectangle(rPen, new Rectangle(x, y, w, h));

            StringFormat sFormat = SetStringFormat();
            string strOut;

            if (TypeEl == enumTypeGrahpElement.TextHand)
            {
                g.DrawString(text, font, new SolidBrush(colorFont), new Rectangle(x, y, w, h), sFormat);
            }
            else if (TypeEl == enumTypeGrahpElement.TextBD)
            {
                // A data-bound element prints no text when the table is missing or empty, whereas
                // DrawEl draws a message in those cases.
                if (CurrentGraphPanel.TableRelayFields != null)
                {
                    if (CurrentGraphPanel.TableRelayFields.Rows.Count > 0)
                    {
                        strOut = CurrentGraphPanel.TableRelayFields.Rows[CurrentGraphPanel.CurrentRowInTableRelayFields][indexField].ToString();
                        g.DrawString(strOut, font, new SolidBrush(colorFont), new Rectangle(x, y, w, h), sFormat);
                    }
                }
            }
            g.ResetTransform();
        }

        /// <summary>
        /// Метод для передачи объекта в массив байтов
        /// </summary>
        /// <returns>Массив байтов описывающий объек</returns>
        public override byte[] GEToArray()
        {
            // The size is 29 fixed bytes plus one byte per font-name character, then either 2
            // length bytes plus one byte per text character (TextHand) or one index byte (TextBD);
            // font Arial with text Hi gives 31+5+2 = 38. Other types return null.
            int sizeArr = 0;
            if (TypeEl == enumTypeGrahpElement.TextHand)
            {
                sizeArr = 31 + font.Name.Length+ text.Length ;
            }
            else if (TypeEl == enumTypeGrahpElement.TextBD)
            {
                sizeArr = 30 + font.Name.Length;
            }
            else return null;
            byte[] array = new byte[sizeArr];

            
            array[0] = (byte)this.typeEl; // Тип графического примитива

            // Bytes 1..8 hold the two corners as Int16 values in BitConverter byte order;
            // Convert.ToInt16 throws OverflowException outside the Int16 range.
            System.BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(array, 1); // 0-я точка Х
            System.BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(array, 3); // 0-я точка Y
            System.BitConverter.GetBytes(Convert.ToInt16(koordEl[1].X)).CopyTo(array, 5); // 1-я точка Х
            System.BitConverter.GetBytes(Convert.ToInt16(koordEl[1].Y)).CopyTo(array, 7); // 1-я точка У

            // Bytes 9..19 follow the same order as the polygon's tail: style/pen nibbles, border
            // ARGB, fill ARGB, then the angle at 18..19.
            array[9] = (byte)(((byte)this.lineStyle << 4) | (byte)this.sizePen); //стиль[4бита]+толщина[4бита]

            array[10] = this.colorBorder.A; // элемент прозрачности
            array[11] = this.colorBorder.R; // элемент R
            array[12] = this.colorBorder.G; // элемент G
            array[13] = this.colorBorder.B; // элемент B

            array[14] = this.colorBack.A; // элемент прозрачности
            array[15] = this.colorBack.R; // элемент R
            array[16] = this.colorBack.G; // элемент G
            array[17] = this.colorBack.B; // элемент B

            System.BitConverter.GetBytes(Convert.ToInt16(angleRotate)).CopyTo(array, 18); //угол поворота в градусах

            // Byte 20 holds the alignment enum value, and bytes 21..24 hold the font colour ARGB.
            array[20] = (byte)this.AllignText;

            array[21] = this.colorFont.A; // элемент прозрачности
            array[22] = this.colorFont.R; // элемент R
            array[23] = this.colorFont.G; // элемент G
            array[24] = this.colorFont.B; // элемент B

            // Style bits: 1 bold, 2 italic, 4 underline, 8 strikeout, e.g. bold italic gives 3.
            byte cFontStyle = 0;
            if (font.Bold) cFontStyle++;
            if (font.Italic) cFontStyle+=2;
            if (font.Underline) cFontStyle+=4;
            if (font.Strikeout) cFontStyle+=8;
            array[25] = cFontStyle;

            // The size is split into whole units and hundredths, e.g. 10.5 gives 10 and 50, and
            // 10.25 gives 10 and 25.
            array[26] = (byte)font.Size;
            array[27] = (byte)((font.Size - array[26]) * 100);

            // Byte 28 stores the font name length and the name starts at 29; later offsets are
            // computed from array[28], so for Arial the text length goes to 34..35 and the text
            // starts at 36.
            array[28] = (byte)font.Name.Length;
            GL.ToAsciiArray(font.Name).CopyTo(array, 29);

            if (TypeEl == enumTypeGrahpElement.TextHand)
            {
                System.BitConverter.GetBytes(Convert.ToInt16(text.Length)).CopyTo(array, 29 + array[28]); //число букв в строковом представлении
                GL.ToAsciiArray(text).CopyTo(array, 29 + array[28] + 2);
            }
            else if (TypeEl == enumTypeGrahpElement.TextBD)
            {
                // A TextBD element ends with one byte for the column index.
                array[29 + array[28]] = (byte)this.indexField;
            }
            return array;
        }

        #endregion

    }
}
