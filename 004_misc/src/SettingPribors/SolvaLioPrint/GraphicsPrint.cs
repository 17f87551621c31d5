/*
 * Lays out text lines and bordered tables down one printed page inside its margins, keeping the
 * next free vertical position in y. An instance serves a single PrintPage event and starts y at
 * the top margin. AddText, AddTable and drawRow each draw at y and move it down by what they drew,
 * so calls must come in page order. The bottom margin is not checked, so content past it is drawn
 * at its y regardless.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

namespace SolvaLioPrint
{
    /// <summary>
    /// Печать текста и таблиц на странице сверху вниз (карточка прибора)
    /// </summary>
    public class GraphicsPrint
    {
        private PrintPageEventArgs e;
        private float y;

        public GraphicsPrint(PrintPageEventArgs e)
        {
            this.e = e;
            this.y = e.MarginBounds.Top;
        }

        /// <summary>
        /// Строка текста
        /// </summary>
        /// <param name="indent">Отступ слева</param>
        public void AddText(string text, int indent, Font font, StringAlignment alignment)
        {
            RectangleF rect = new RectangleF(e.MarginBounds.Left + indent, y, e.MarginBounds.Width - indent, 0);
            // The height comes from wrapping the text to the rectangle's width, so a long line
            // takes several lines' height.
            rect.Height = e.Graphics.MeasureString(text, font, (int)rect.Width).Height;
            StringFormat sf = new StringFormat();
            sf.Alignment = alignment;
            e.Graphics.DrawString(text, font, Brushes.Black, rect, sf);
            y += rect.Height;
        }

        /// <summary>
        /// Таблица с заголовком
        /// </summary>
        /// <param name="sizeColumn">Ширины столбцов (null - поровну)</param>
        /// <param name="nameColumn">Заголовки столбцов (null - без строки заголовков)</param>
        /// <param name="indent">Отступ слева</param>
        /// <param name="width">Ширина таблицы</param>
        /// <param name="lineWidth">Толщина линий</param>
        public void AddTable(DataView dv, int[] sizeColumn, string[] nameColumn, string title, StringAlignment alignment, int indent, int width, Font font, int lineWidth)
        {
            // Leaves half a line of the table font as space above the title.
            y += font.GetHeight(e.Graphics) / 2;
            AddText(title, indent, new Font(font, FontStyle.Bold), alignment);

            int count = dv.Table.Columns.Count;
            float[] w = new float[count];
            float sum = 0;
            for (int i = 0; i < count; i++)
            {
                // Columns past the end of sizeColumn, or all columns when it is null, get weight
                // 1.
                w[i] = (sizeColumn != null && i < sizeColumn.Length) ? sizeColumn[i] : 1;
                sum += w[i];
            }
            for (int i = 0; i < count; i++)
                w[i] = w[i] * Math.Min(width, e.MarginBounds.Width - indent) / sum;

            Pen pen = new Pen(Color.Black, lineWidth);
            if (nameColumn != null)
                drawRow(nameColumn, w, indent, new Font(font, FontStyle.Bold), pen);
            foreach (DataRowView drv in dv)
            {
                string[] cells = new string[count];
                for (int i = 0; i < count; i++)
                    cells[i] = Convert.ToString(drv[i]);
                drawRow(cells, w, indent, font, pen);
            }
        }

        private void drawRow(string[] cells, float[] w, int indent, Font font, Pen pen)
        {
            // Row height is the tallest wrapped cell, but never less than one font line, and every
            // cell gets it so the borders line up.
            float height = font.GetHeight(e.Graphics);
            for (int i = 0; i < w.Length && i < cells.Length; i++)
                height = Math.Max(height, e.Graphics.MeasureString(cells[i], font, (int)w[i]).Height);
            float x = e.MarginBounds.Left + indent;
            for (int i = 0; i < w.Length; i++)
            {
                RectangleF rect = new RectangleF(x, y, w[i], height);
                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                // When there are fewer texts than columns, the remaining columns are drawn as
                // empty bordered cells.
                if (i < cells.Length)
                    e.Graphics.DrawString(cells[i], font, Brushes.Black, rect);
                x += w[i];
            }
            y += height;
        }
    }
}
