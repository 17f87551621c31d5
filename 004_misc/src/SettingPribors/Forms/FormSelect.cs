/*
 * Lists either partitions or zones to pick from and returns the zero-based choice in _res.
 * Partitions take precedence when _arrPartition is set; otherwise zones from _arrLine are shown
 * with their names. With neither list set, the list and the title stay empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Выбор зоны или раздела для значка на карте
    /// </summary>
    public class FormSelect : Form
    {
        private ListBox lbItems;

        public int _countZone { get; set; }
        public DataTable _tableRelation { get; set; }
        public List<LinesIN> _arrLine { get; set; }
        public List<Partition> _arrPartition { get; set; }

        /// <summary>Индекс выбранной зоны или раздела (с нуля)</summary>
        public int _res
        {
            get { return lbItems.SelectedIndex; }
        }

        public FormSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbItems = new ListBox();
            this.lbItems.Location = new Point(12, 12);
            this.lbItems.Size = new Size(260, 200);
            this.lbItems.DoubleClick += new EventHandler(btOk_Click);

            Button btOk = new Button();
            btOk.Location = new Point(116, 220);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            btOk.Click += new EventHandler(btOk_Click);

            Button btCancel = new Button();
            btCancel.Location = new Point(197, 220);
            btCancel.Size = new Size(75, 25);
            btCancel.Text = "Отмена";
            btCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = btOk;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(284, 257);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(btOk);
            this.Controls.Add(btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(FormSelect_Load);
        }

        private void FormSelect_Load(object sender, EventArgs e)
        {
            lbItems.Items.Clear();
            if (_arrPartition != null)
            {
                this.Text = "Выбор раздела";
                // The count is capped by both _countZone and the list size: a _countZone of 8 with
                // 5 partitions shows 5 items.
                for (int i = 0; i < _countZone && i < _arrPartition.Count; i++)
                    lbItems.Items.Add("Раздел " + (i + 1));
            }
            else if (_arrLine != null)
            {
                this.Text = "Выбор зоны";
                for (int i = 0; i < _countZone && i < _arrLine.Count; i++)
                    lbItems.Items.Add("Зона " + (i + 1) + " " + _arrLine[i]._nameZone);
            }
            if (lbItems.Items.Count != 0)
                lbItems.SelectedIndex = 0;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // OK and double-click share this handler, which ignores them until something is
            // selected.
            if (lbItems.SelectedIndex == -1)
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
