using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace SettingPribors
{
    public partial class FormArchiv : System.Windows.Forms.Form
    {
        private Granit pribor;
        public bool _typeRRPribor { set { typeRRPribor = value; } }
        private OleDbConnection connIntegr, connGraph;
        public DataView _dv { get { return dv; } set { dv = value; } }
        private DataView dv;

        private int countZone,identif;
        public int _countZone { set { countZone = value; } }
        
        public int _identif 
        { 
            set 
            { 
                identif = value;
                if (identif == -1)
                {
                    btFilterIdentif.Enabled = false;
                }
                else
                {
                    if (LBArchive.Items.Count > 0)
                    {
                        btFilterIdentif.Enabled = true;
                    }
                }
            }
        }
        public byte[] _dataSettings { get { return dataSettings; } set { dataSettings = value; } }
        private byte[] dataSettings;
        private int idPriborDB = -1;
        private bool isRead = true;

        private Form1 frm;
        private int idPriborDBPribor = -1;

        public bool _isRead
        {
            set
            {
                isRead = value;
                if (!isRead)
                {
                    btCancel.Visible = false;
                    btOK.Visible = false;
                    LBArchive.Height = this.ClientSize.Height - toolStrip1.Height;
                    LoadArchiv("All");
                }
                else
                {
                    LoadArchiv("All");
                    btCancel.Visible = true;
                    btOK.Visible = true;
                    LBArchive.Height = this.ClientSize.Height - btOK.Height - toolStrip1.Height - 3;
                }
            }
        }

        public OleDbConnection _connIntegr { set { connIntegr = value; } }
        public OleDbConnection _connGraph { set { connGraph = value; } }
        public Granit _pribor
        {
            get { return pribor; }
            set { pribor = value; }
        }

        public int _idPriborDB
        {
            get { return idPriborDB; }
            set { idPriborDB = value; idPriborDBPribor = idPriborDB; }
        }

        private bool typeRRPribor;

        public string _nameConf
        {
            get
            {
                return LBArchive.SelectedItems[0].Text;
            }
        }

        public FormArchiv(Form1 frm)
        {
            this.frm = frm;
            InitializeComponent();
            enabledControls();
        }

        private void LoadArchiv(string action)
        {
            LBArchive.Items.Clear();
            switch (action)
            {
                case "All":
                    string text1 = "";
                    switch (countZone)
                    {
                        case 3:
                            text1 = " КОД_ТП = 24 and";
                            break;

                        case 5:
                            text1 = " КОД_ТП = 25 and";
                            break;

                        case 8:
                            text1 = " КОД_ТП = 26 and";
                            break;

                        case 12:
                            text1 = " КОД_ТП = 27 and";
                            break;
                    }

                    dv = Func.getSelectDb(connIntegr,
                    "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР from ПРИБОР where" + text1 + " РЕЖИМ = " + (typeRRPribor ? 3 : 2) + " and УДАЛЕН = false");
                    break;

                case "Id":
                    dv = Func.getSelectDb(connIntegr, "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + identif + "' and УДАЛЕН = false");
                    break;

                case "countZone":
                    dv = Func.getSelectDb(connIntegr, "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР from ПРИБОР where КОД_ПРИБОРА in (select КОД_ПРИБОРА from ЗОНА group by КОД_ПРИБОРА having Count(*) = " + countZone + ") and УДАЛЕН = false");
                    break;
            }

            foreach (DataRowView drv in dv)
            {
                ListViewItem itm = new ListViewItem();
                itm.Text = drv["ХАРАКТЕРИСТИКА"] + " (" + drv["ЗАВОДСКОЙ_НОМЕР"] + ")";
                itm.Tag = Convert.ToInt32(drv["КОД_ПРИБОРА"]);
                LBArchive.Items.Add(itm);
                if (LBArchive.SelectedItems.Count == 0)
                    if (LBArchive.Items.Count != 0) LBArchive.Items[0].Selected = true;
            }

            enabledControls();
            if (LBArchive.Items.Count == 0) btOK.Enabled = false;
        }

        private void saveConfig()
        {
            InputText frm = new InputText();
            frm._HeaderText = "Имя конфигурации";
            LoadArchiv("All");
        }

        private void btDeleteKonf_Click(object sender, EventArgs e)
        {
            deletePribor(idPriborDB);
            LoadArchiv("All");
        }

        private void enabledControls()
        {
            bool isEnabled = LBArchive.Items.Count > 0 ? true : false;
            btDeleteKonf.Enabled = isEnabled;
            btCopyConfig.Enabled = isEnabled;
            btFilterAll.Enabled = isEnabled;
            btFilterCountZone.Enabled = isEnabled;
            btFilterIdentif.Enabled = isEnabled;
        }

        private void btCopyConfig_Click(object sender, EventArgs e)
        {
            copyConfig();
        }

        private void btFilterAll_Click(object sender, EventArgs e)
        {
            LoadArchiv("All");
        }

        private void btFilterIdentif_Click(object sender, EventArgs e)
        {
            LoadArchiv("Id");
        }

        private void btFilterCountZone_Click(object sender, EventArgs e)
        {
            LoadArchiv("countZone");
        }

        private void LBArchive_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isEnable = false;
            if (LBArchive.SelectedItems.Count > 0)
            {
                idPriborDB = Convert.ToInt32(LBArchive.Items[LBArchive.SelectedItems[0].Index].Tag);
                isEnable = true;
                btDeleteKonf.Enabled = isEnable;
            }
            else
            {
                idPriborDB = -1;
                isEnable = false;
                btDeleteKonf.Enabled = isEnable;
            }

            DataView tempDv = Func.getSelectDb(connIntegr, "select * from ЗОНА where КОД_ПРИБОРА = " + idPriborDB);
            if (tempDv != null)
            {
                countZone = tempDv.Count;
            }
        }

        private void deletePribor(int idPr)
        {
            try
            {
                if (idPr != idPriborDBPribor)
                    Func.getUpdatеDb(connIntegr, "update ПРИБОР set УДАЛЕН = true where КОД_ПРИБОРА = " + idPr);
                else MessageBox.Show("Эта конфигурация загружена в данный момент. Удалить её нельзя.");
            }
            catch { }
            if (LBArchive.SelectedItems.Count > 0)
            {                
                btDeleteKonf.Enabled = true;
            }
            else btDeleteKonf.Enabled = false;
        }

        private void copyConfig()
        {
            int numLoad = -1;
            DataView dv = Func.getSelectDb(connIntegr, "select Max(Id) from Pribors");
            if (dv != null)
            {
                if (dv.Count != 0)
                {
                    numLoad = Convert.ToInt32(dv[0][0]) + 1;
                }
            }

            InputText frm = new InputText();
            frm._HeaderText = "Имя копии конфигурации";
            frm._text = "Прибор №" + numLoad;
            if (frm.ShowDialog() == DialogResult.Yes)
            {
                try
                {
                    Func.getInsertDb(connIntegr, "insert into Pribors(Id, Definition, Data, IsDelete, Identif, CountZone) select " + numLoad + ", '" + frm._text.Replace("'", "") + "', Now, 0, Identif, CountZone from Pribors where Id = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into KeyAttribute(IdPribor, IdKey, IdPartition, SortKey, Identif, Attribute, Def) select " + numLoad + ", IdKey, IdPartition, SortKey, Identif, Attribute, Def from KeyAttribute where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into KeyParamm(IdPribor, IdKey, [Position], Line0, Line1, Line2, Line3, Line4, Line5, Line6, Line7, Line8, Line9, Line10, Line11) select " + numLoad + ", IdKey, [Position], Line0, Line1, Line2, Line3, Line4, Line5, Line6, Line7, Line8, Line9, Line10, Line11 from KeyParamm where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into KommGSMParamm(IdPribor, [Position], DialNummGTS, WaitAnswer, CountSIM, TimeSwitchSIM, NummObject, QueryPass, RemoutControl, Mikr, ZaprosGTS, ZoneDisableGTS, ZoneRemoutControl, NummBalans1, NummBalans2, MarkBalans1, MarkBalans2, LastLimitBalans1, LastLimitBalans2, TopTemperature1, TopTemperature2, BottomTemperature1, BottomTemperature2, KontrAfterFailure) select " + numLoad + ", [Position], DialNummGTS, WaitAnswer, CountSIM, TimeSwitchSIM, NummObject, QueryPass, RemoutControl, Mikr, ZaprosGTS, ZoneDisableGTS, ZoneRemoutControl, NummBalans1, NummBalans2, MarkBalans1, MarkBalans2, LastLimitBalans1, LastLimitBalans2, TopTemperature1, TopTemperature2, BottomTemperature1, BottomTemperature2, KontrAfterFailure from KommGSMParamm where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into LineParamm(IdPribor, [Position], TypeLine, Notm, NumPcn, Mode, DelSet, Silent, DelSir, NumPcnFault, DelSiriZv) select " + numLoad + ", [Position], TypeLine, Notm, NumPcn, Mode, DelSet, Silent, DelSir, NumPcnFault, DelSiriZv from LineParamm where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into NameZone(IdPribor, [Position], NameZone) select " + numLoad + ", [Position], NameZone from NameZone where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into genParamm(IdPribor, [Position], CountZone, Pcn1mode, Pcn2mode, Pcn3mode, NumFaultPcn, Fault220, ZV, FireZv, AutoSet, FireNoGet) select " + numLoad + ", [Position], CountZone, Pcn1mode, Pcn2mode, Pcn3mode, NumFaultPcn, Fault220, ZV, FireZv, AutoSet, FireNoGet from genParamm where IdPribor = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into UsersParamm(IdPribor, [Position], NumberPhone, [Canal], TimeDialing, [Event], IdLine, SettingSMS, IdKey, NotSendTM, [Password]) select " + numLoad + ", [Position], NumberPhone, [Canal], TimeDialing, [Event], IdLine, SettingSMS, IdKey, NotSendTM, [Password] from UsersParamm where IdPribor = " + idPriborDB);
                }
                catch { }
            }

            LoadArchiv("All");
            LBArchive.EnsureVisible(LBArchive.Items.Count - 1);
            LBArchive.Items[LBArchive.Items.Count - 1].Selected = true;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
