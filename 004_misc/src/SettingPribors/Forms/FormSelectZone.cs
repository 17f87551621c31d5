/*
 * Lets the user pick either a device already recorded in _arrRR whose type equals _idClass, or a
 * new device placed in a zone from _arrLine. The caller fills the properties before showing the
 * form. The Load handler then builds both lists, and afterwards _newDev, _nummDev and _indexZone
 * report the choice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Значок радиоустройства на карте: выбрать записанное устройство или записать новое в зону
    /// </summary>
    public class FormSelectZone : Form
    {
        private RadioButton rbOld;
        private RadioButton rbNew;
        private ComboBox cbDev;
        private ComboBox cbZone;

        public int _idClass { get; set; }
        /// <summary>1 - устройство привязывается к зоне, 0 - без зоны</summary>
        public int _typeLineDev { get; set; }
        public List<LinesIN> _arrLine { get; set; }
        public DataTable _tableRelation { get; set; }
        public List<RR> _arrRR { get; set; }

        /// <summary>Записать новое устройство</summary>
        public bool _newDev
        {
            get { return rbNew.Checked; }
        }

        /// <summary>Номер зоны нового устройства (-99 - без зоны)</summary>
        public int _indexZone
        {
            // The zone number is the list position plus one, not the _idLine shown in the item
            // text. It is -99 when the device type takes no zone or when nothing is selected.
            get { return (_typeLineDev == 1 && cbZone.SelectedIndex != -1) ? cbZone.SelectedIndex + 1 : -99; }
        }

        /// <summary>Номер выбранного записанного устройства в _arrRR (с единицы), -1 - не выбрано</summary>
        public int _nummDev
        {
            // Returns the stored one-based position in _arrRR, not the combo index: with device
            // types 2, 5, 2 and an _idClass of 2, the second item gives 3.
            get { return cbDev.SelectedIndex == -1 ? -1 : ((ListItemDev)cbDev.SelectedItem).numm; }
        }

        private class ListItemDev
        {
            public int numm;
            public string text;
            public override string ToString() { return text; }
        }

        public FormSelectZone()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rbOld = new RadioButton();
            this.rbOld.Location = new Point(12, 12);
            this.rbOld.Size = new Size(260, 20);
            this.rbOld.Text = "Записанное в прибор устройство";
            this.rbOld.Checked = true;

            this.cbDev = new ComboBox();
            this.cbDev.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDev.Location = new Point(30, 36);
            this.cbDev.Size = new Size(242, 21);

            this.rbNew = new RadioButton();
            this.rbNew.Location = new Point(12, 66);
            this.rbNew.Size = new Size(260, 20);
            this.rbNew.Text = "Записать новое устройство в зону";

            this.cbZone = new ComboBox();
            this.cbZone.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbZone.Location = new Point(30, 90);
            this.cbZone.Size = new Size(242, 21);

            Button btOk = new Button();
            btOk.Location = new Point(116, 124);
            btOk.Size = new Size(75, 25);
            btOk.Text = "OK";
            btOk.DialogResult = DialogResult.OK;

            Button btCancel = new Button();
            btCancel.Location = new Point(197, 124);
            btCancel.Size = new Size(75, 25);
            btCancel.Text = "Отмена";
            btCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = btOk;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(284, 161);
            this.Controls.Add(this.rbOld);
            this.Controls.Add(this.cbDev);
            this.Controls.Add(this.rbNew);
            this.Controls.Add(this.cbZone);
            this.Controls.Add(btOk);
            this.Controls.Add(btCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Радиоустройство на карте";
            this.Load += new EventHandler(FormSelectZone_Load);
        }

        private void FormSelectZone_Load(object sender, EventArgs e)
        {
            cbDev.Items.Clear();
            if (_arrRR != null)
                for (int i = 0; i < _arrRR.Count; i++)
                    if (_arrRR[i]._typeDevice == _idClass)
                    {
                        ListItemDev item = new ListItemDev();
                        item.numm = i + 1;
                        item.text = _arrRR[i]._nameDevice + ", адрес " + _arrRR[i]._addressDevice;
                        cbDev.Items.Add(item);
                    }
            // When no recorded device matches, the new-device option is preselected.
            if (cbDev.Items.Count != 0)
                cbDev.SelectedIndex = 0;
            else
                rbNew.Checked = true;

            cbZone.Items.Clear();
            if (_arrLine != null)
                foreach (LinesIN line in _arrLine)
                    cbZone.Items.Add("Зона " + line._idLine + " " + line._nameZone);
            if (cbZone.Items.Count != 0)
                cbZone.SelectedIndex = 0;
            // The zone list is filled in all cases but is enabled only when _typeLineDev is 1.
            cbZone.Enabled = _typeLineDev == 1;
        }
    }
}
