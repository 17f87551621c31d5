/*
 * Compares two ListView rows by the text of one column, for use as a ListView item sorter when
 * sorting by that column.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Сортировка строк ListView по тексту колонки
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int col;

        public ListViewItemComparer(int column)
        {
            col = column;
        }

        public int Compare(object x, object y)
        {
            return String.Compare(Text((ListViewItem)x), Text((ListViewItem)y));
        }

        private string Text(ListViewItem item)
        {
            // A row without that column counts as empty text, so it sorts before any non-empty
            // value.
            return col < item.SubItems.Count ? item.SubItems[col].Text : "";
        }
    }
}
