/*
 * Records the person picked in the tree as the holder of the key whose grid row is being edited,
 * and shows that person's text in the combo box and in the grid cell.
 */
using System;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Держатель ключа, выбранный в дереве подразделений и персонала (SetEditControl, столбец "Держатель" DGVKey)
        /// </summary>
        private void vTV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            vTreeNode node = e.Node as vTreeNode;
            if (node == null || Convert.ToInt32(node.Value) == -1 || nameGrid != "DGVKey")
                return;
            // The row caption is the one-based key number, so caption "3" writes into _arrKey[2].
            pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[rowGrid].Caption) - 1]._idPerson = Convert.ToInt32(node.Value);
            indexNodePerson = node.Text;
            vCB.Text = node.Text;
            DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[rowGrid], DGVKey.ColumnsHierarchy.Items[columnGrid], node.Text);
        }
    }
}
