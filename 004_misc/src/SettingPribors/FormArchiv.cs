/*
 * Shows device configurations from the ПРИБОР table and lets the user filter the list, soft-delete
 * a configuration or deep-copy one with all its child rows. The caller must set the connection,
 * the zone count, the mode flag and the identifier before setting _isRead, because that setter
 * runs the first LoadArchiv. Selecting a row stores its key in idPriborDB and refreshes countZone
 * from the ЗОНА table, and copy and delete then act on that key. The key given through _idPriborDB
 * is also kept as the loaded configuration, which deletion refuses to touch.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace SettingPribors
{
    public partial class FormArchiv : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used here only to obtain the next free device number when a copy is made.
        /// </summary>
        private Granit pribor;
        /// <summary>
        /// Chooses РЕЖИМ = 3 when true and 2 when false in the "All" filter. It is not re-applied
        /// until the next load.
        /// </summary>
        public bool _typeRRPribor { set { typeRRPribor = value; } }
        /// <summary>
        /// Every query and update in this form goes through connIntegr.
        /// </summary>
        private OleDbConnection connIntegr, connGraph;
        /// <summary>
        /// Holds the result of the most recent LoadArchiv query, which is also the source of the
        /// list items.
        /// </summary>
        public DataView _dv { get { return dv; } set { dv = value; } }
        private DataView dv;

        /// <summary>
        /// countZone selects the device type in the "All" filter and the exact zone count in the
        /// "countZone" filter. It is overwritten whenever the selection changes. identif is the
        /// serial number for the "Id" filter.
        /// </summary>
        private int countZone,identif;
        public int _countZone { set { countZone = value; } }
        
        public int _identif 
        { 
            set 
            { 
                identif = value;
                // A value of -1 means there is no identifier, so the Id filter stays off. Any
                // other value turns the filter on only if the list already has rows.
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
        /// <summary>
        /// Key of the selected row, or -1 when nothing is selected. Copy and delete work on this
        /// key.
        /// </summary>
        private int idPriborDB = -1;
        private bool isRead = true;

        private Form1 frm;
        /// <summary>
        /// Key of the configuration that is currently loaded. deletePribor refuses to delete it.
        /// </summary>
        private int idPriborDBPribor = -1;

        public bool _isRead
        {
            set
            {
                isRead = value;
                // With ClientSize height 258, toolbar 25 and button 30, read-only-off mode gives
                // the list 258 - 25 = 233 pixels. Read mode gives 258 - 30 - 25 - 3 = 200, which
                // leaves room for the OK and Cancel row at y 227.
                if (!isRead)
                {
                    btCancel.Visible = false;
                    btOK.Visible = false;
                    LBArchive.Height = this.ClientSize.Height - toolStrip1.Height;
                    LoadArchiv("All");
                }
                else
                {
                    // The load runs before the buttons are shown, so an empty result has already
                    // disabled OK by the time it becomes visible.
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
            // Both keys are set together, which marks this configuration as loaded. Later
            // selections change only idPriborDB, so the protected key stays fixed.
            set { idPriborDB = value; idPriborDBPribor = idPriborDB; }
        }

        private bool typeRRPribor;

        public string _nameConf
        {
            get
            {
                // Returns "ХАРАКТЕРИСТИКА (ЗАВОДСКОЙ_НОМЕР)" of the selected row. A row must be
                // selected, otherwise SelectedItems[0] throws.
                return LBArchive.SelectedItems[0].Text;
            }
        }

        public FormArchiv(Form1 frm)
        {
            this.frm = frm;
            InitializeComponent();
            // The list is still empty here, so every toolbar button starts disabled.
            enabledControls();
        }

        /// <summary>
        /// Rebuilds the list from one of three queries chosen by action. Only rows with УДАЛЕН =
        /// false are ever shown.
        /// </summary>
        private void LoadArchiv(string action)
        {
            LBArchive.Items.Clear();
            switch (action)
            {
                case "All":
                    string text1 = "";
                    // Zone counts 3, 5, 8 and 12 map to КОД_ТП 24, 25, 26 and 27, and any other
                    // count adds no type condition. Example: countZone 5 with typeRRPribor false
                    // gives "where КОД_ТП = 25 and РЕЖИМ = 2 and УДАЛЕН = false". text1 starts
                    // with a space and ends with "and" so that it fits between "where" and "
                    // РЕЖИМ".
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
                    // The identifier is compared as quoted text against ЗАВОДСКОЙ_НОМЕР, with no
                    // mode or type condition.
                    dv = Func.getSelectDb(connIntegr, "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + identif + "' and УДАЛЕН = false");
                    break;

                case "countZone":
                    // Keeps devices whose ЗОНА row count equals countZone exactly, in either mode.
                    dv = Func.getSelectDb(connIntegr, "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР from ПРИБОР where КОД_ПРИБОРА in (select КОД_ПРИБОРА from ЗОНА group by КОД_ПРИБОРА having Count(*) = " + countZone + ") and УДАЛЕН = false");
                    break;
            }

            foreach (DataRowView drv in dv)
            {
                ListViewItem itm = new ListViewItem();
                itm.Text = drv["ХАРАКТЕРИСТИКА"] + " (" + drv["ЗАВОДСКОЙ_НОМЕР"] + ")";
                // The Tag carries КОД_ПРИБОРА, and LBArchive_SelectedIndexChanged reads it back as
                // idPriborDB.
                itm.Tag = Convert.ToInt32(drv["КОД_ПРИБОРА"]);
                LBArchive.Items.Add(itm);
                // Only the first row added after Clear gets selected, so each reload starts on the
                // top row.
                if (LBArchive.SelectedItems.Count == 0)
                    if (LBArchive.Items.Count != 0) LBArchive.Items[0].Selected = true;
            }

            // Toolbar buttons follow the item count, and OK is disabled when the list is empty.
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
            // Whatever filter was active, the list returns to "All" afterwards.
            deletePribor(idPriborDB);
            LoadArchiv("All");
        }

        private void enabledControls()
        {
            // All five toolbar buttons are enabled together only when the list has rows.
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
                // The selected row's Tag becomes the working key. With no selection the key falls
                // back to -1.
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

            // countZone becomes the number of ЗОНА rows of the selected device. Example: selecting
            // an 8-zone device sets countZone to 8, so the next "All" load narrows to КОД_ТП = 26
            // and the countZone filter to devices with exactly 8 zones.
            DataView tempDv = Func.getSelectDb(connIntegr, "select * from ЗОНА where КОД_ПРИБОРА = " + idPriborDB);
            if (tempDv != null)
            {
                countZone = tempDv.Count;
            }
        }

        /// <summary>
        /// Deletion only sets УДАЛЕН = true, so the row disappears from every filter but stays in
        /// the table. Errors from the update are swallowed, and the delete button is then reset
        /// from the current selection.
        /// </summary>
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
            // The new device number is taken before the dialog opens. It prefills the name as
            // "Прибор №N" and is stored in НОМЕР_ПРИБОРА of the copy.
            int numLoad = pribor.getNewIdPribor(connIntegr);

            InputText frm = new InputText();
            frm._HeaderText = "Имя копии конфигурации";
            frm._text = "Прибор №" + numLoad;
            // The copy runs only when the dialog returns Yes. Single quotes are removed from the
            // entered name before it is put into the SQL text.
            if (frm.ShowDialog() == DialogResult.Yes)
            {
                int idCopy = -1;
                try
                {
                    // копия прибора под новым кодом и номером, подчинённые записи - по номерам блока, раздела, зоны, ключа, модема
                    idCopy = Func.getInsertDb(connIntegr, "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ДАННЫЕ, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, ID, ЗАВОДСКОЙ_НОМЕР, ВРЕМЯ_ИЗМЕНЕНИЯ, ВРЕМЯ_ВЫГРУЗКИ, ВРЕМЯ_ПРОГРАММИРОВАНИЯ, РЕЖИМ, НОМЕР_ПРИБОРА, КОД_РМ, PermanentTest, ЗАПИСЬ, ConfigCode, PermitCode, IDExternal) select КОД_ТП, '" + frm._text.Replace("'", "") + "', ДАННЫЕ, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, ID, ЗАВОДСКОЙ_НОМЕР, Now, Now, Now, РЕЖИМ, " + numLoad + ", КОД_РМ, PermanentTest, ЗАПИСЬ, ConfigCode, PermitCode, IDExternal from ПРИБОР where КОД_ПРИБОРА = " + idPriborDB, "ПРИБОР", "КОД_ПРИБОРА");
                    // The order of these inserts matters. Each child insert finds its new parent
                    // keys by joining on numbers (block, section, zone, key, modem) against rows
                    // already copied under idCopy, so a child copied before its parents would
                    // match nothing.
                    Func.getInsertDb(connIntegr, "insert into БЛОК(КОД_ПРИБОРА, КОД_ТБ, КОД_ОБЪЕКТА, НОМЕР_БЛОКА) select " + idCopy + ", КОД_ТБ, КОД_ОБЪЕКТА, НОМЕР_БЛОКА from БЛОК where КОД_ПРИБОРА = " + idPriborDB, "БЛОК", "КОД_БЛОКА");
                    Func.getInsertDb(connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) select " + idCopy + ", БЛОК_1.КОД_БЛОКА, ВЫХОД.КОД_ТИПА_ВЫХОДА, ВЫХОД.НОМЕР_ВЫХОДА, ВЫХОД.КОД_РЕЖИМА from (ВЫХОД inner join БЛОК on ВЫХОД.КОД_БЛОКА = БЛОК.КОД_БЛОКА) inner join БЛОК AS БЛОК_1 on БЛОК.НОМЕР_БЛОКА = БЛОК_1.НОМЕР_БЛОКА where ВЫХОД.КОД_ПРИБОРА = " + idPriborDB + " and БЛОК_1.КОД_ПРИБОРА = " + idCopy);
                    Func.getInsertDb(connIntegr, "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, НАИМЕНОВАНИЕ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ, УДАЛЕН) select " + idCopy + ", БЛОК_1.КОД_БЛОКА, РАЗДЕЛ.НОМЕР_РАЗДЕЛА, РАЗДЕЛ.НАИМЕНОВАНИЕ, РАЗДЕЛ.КОД_ОБЪЕКТА, РАЗДЕЛ.КОД_ПРЕДПРИЯТИЯ, РАЗДЕЛ.УДАЛЕН from (РАЗДЕЛ inner join БЛОК on РАЗДЕЛ.КОД_БЛОКА = БЛОК.КОД_БЛОКА) inner join БЛОК AS БЛОК_1 on БЛОК.НОМЕР_БЛОКА = БЛОК_1.НОМЕР_БЛОКА where РАЗДЕЛ.КОД_ПРИБОРА = " + idPriborDB + " and БЛОК_1.КОД_ПРИБОРА = " + idCopy);
                    // Zones need both new sections and new blocks, so they must come after those
                    // two inserts. Sensors then match the copied zones by НОМЕР_ЗОНЫ.
                    Func.getInsertDb(connIntegr, "insert into ЗОНА(КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ТЗ, НОМЕР_ЗОНЫ, ХАРАКТЕРИСТИКА, ДАННЫЕ, КРУГЛОСУТОЧНАЯ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ) select " + idCopy + ", БЛОК_1.КОД_БЛОКА, РАЗДЕЛ_1.КОД_РАЗДЕЛА, ЗОНА.КОД_ТЗ, ЗОНА.НОМЕР_ЗОНЫ, ЗОНА.ХАРАКТЕРИСТИКА, ЗОНА.ДАННЫЕ, ЗОНА.КРУГЛОСУТОЧНАЯ, ЗОНА.КОД_ОБЪЕКТА, ЗОНА.КОД_ПРЕДПРИЯТИЯ from (((ЗОНА inner join РАЗДЕЛ on ЗОНА.КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА) inner join РАЗДЕЛ AS РАЗДЕЛ_1 on РАЗДЕЛ.НОМЕР_РАЗДЕЛА = РАЗДЕЛ_1.НОМЕР_РАЗДЕЛА) inner join БЛОК on ЗОНА.КОД_БЛОКА = БЛОК.КОД_БЛОКА) inner join БЛОК AS БЛОК_1 on БЛОК.НОМЕР_БЛОКА = БЛОК_1.НОМЕР_БЛОКА where ЗОНА.КОД_ПРИБОРА = " + idPriborDB + " and РАЗДЕЛ_1.КОД_ПРИБОРА = " + idCopy + " and БЛОК_1.КОД_ПРИБОРА = " + idCopy + " order by ЗОНА.КОД_ЗОНЫ");
                    Func.getInsertDb(connIntegr, "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) select ДАТЧИК.КОД_ТИПА_ДАТЧИКА, ЗОНА_1.КОД_ЗОНЫ, ДАТЧИК.НОМЕР_ДАТЧИКА, " + idCopy + " from (ДАТЧИК inner join ЗОНА on ДАТЧИК.КОД_ЗОНЫ = ЗОНА.КОД_ЗОНЫ) inner join ЗОНА AS ЗОНА_1 on ЗОНА.НОМЕР_ЗОНЫ = ЗОНА_1.НОМЕР_ЗОНЫ where ЗОНА.КОД_ПРИБОРА = " + idPriborDB + " and ЗОНА_1.КОД_ПРИБОРА = " + idCopy);
                    Func.getInsertDb(connIntegr, "insert into КЛЮЧИ(КОД_ПРИБОРА, КОД_ИДЕНТИФИКАТОРА, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, ХАРАКТЕРИСТИКА, ДАННЫЕ, УДАЛЕН) select " + idCopy + ", КОД_ИДЕНТИФИКАТОРА, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, ХАРАКТЕРИСТИКА, ДАННЫЕ, УДАЛЕН from КЛЮЧИ where КОД_ПРИБОРА = " + idPriborDB);
                    // Section-key links are rebuilt from the copied keys and sections, so they
                    // must follow both inserts.
                    Func.getInsertDb(connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) select РАЗДЕЛ_1.КОД_РАЗДЕЛА, КЛЮЧИ_1.КОД_КЛЮЧА from ((([Р-К] inner join КЛЮЧИ on [Р-К].КОД_КЛЮЧА = КЛЮЧИ.КОД_КЛЮЧА) inner join РАЗДЕЛ on [Р-К].КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА) inner join КЛЮЧИ AS КЛЮЧИ_1 on КЛЮЧИ.НОМЕР_КЛЮЧА = КЛЮЧИ_1.НОМЕР_КЛЮЧА) inner join РАЗДЕЛ AS РАЗДЕЛ_1 on РАЗДЕЛ.НОМЕР_РАЗДЕЛА = РАЗДЕЛ_1.НОМЕР_РАЗДЕЛА where КЛЮЧИ.КОД_ПРИБОРА = " + idPriborDB + " and КЛЮЧИ_1.КОД_ПРИБОРА = " + idCopy + " and РАЗДЕЛ_1.КОД_ПРИБОРА = " + idCopy);
                    Func.getInsertDb(connIntegr, "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ВЕРСИЯ, WanAddress, КОД_ГОРОДА, ИДЕНТИФИКАТОР, ПАРОЛЬ, LocalPort, RemotePort) select " + idCopy + ", КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ВЕРСИЯ, WanAddress, КОД_ГОРОДА, ИДЕНТИФИКАТОР, ПАРОЛЬ, LocalPort, RemotePort from МОДЕМ where КОД_ПРИБОРА = " + idPriborDB);
                    Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) select МОДЕМ_1.КОД_МОДЕМА, КАНАЛ.КОД_ТИПА_КАНАЛА, КАНАЛ.ТЕЛЕФОН, КАНАЛ.НОМЕР, КАНАЛ.СОЕДИНЕНИЕ, КАНАЛ.ЛОГИН, КАНАЛ.ПАРОЛЬ from (КАНАЛ inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА) inner join МОДЕМ AS МОДЕМ_1 on МОДЕМ.НОМЕР_МОДЕМА = МОДЕМ_1.НОМЕР_МОДЕМА where МОДЕМ.КОД_ПРИБОРА = " + idPriborDB + " and МОДЕМ_1.КОД_ПРИБОРА = " + idCopy);
                    // The source channel is remapped through the modem number plus channel type
                    // and number. КОД_КАНАЛА_ПОЛУЧАТЕЛЯ is copied unchanged.
                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) select КАНАЛ_1.КОД_КАНАЛА, КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ, КАНАЛЫ_МОДЕМА.ПОРТ from (((КАНАЛЫ_МОДЕМА inner join КАНАЛ on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ.КОД_КАНАЛА) inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА) inner join МОДЕМ AS МОДЕМ_1 on МОДЕМ.НОМЕР_МОДЕМА = МОДЕМ_1.НОМЕР_МОДЕМА) inner join КАНАЛ AS КАНАЛ_1 on (КАНАЛ_1.КОД_МОДЕМА = МОДЕМ_1.КОД_МОДЕМА and КАНАЛ_1.КОД_ТИПА_КАНАЛА = КАНАЛ.КОД_ТИПА_КАНАЛА and КАНАЛ_1.НОМЕР = КАНАЛ.НОМЕР) where МОДЕМ.КОД_ПРИБОРА = " + idPriborDB + " and МОДЕМ_1.КОД_ПРИБОРА = " + idCopy + " order by КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");
                }
                catch (Exception ex)
                {
                    // If the device row was already created, it is marked deleted so that a
                    // partial copy does not appear in the list. Child rows inserted before the
                    // failure stay in their tables.
                    if (idCopy != -1)
                    {
                        try
                        {
                            Func.getUpdatеDb(connIntegr, "update ПРИБОР set УДАЛЕН = true where КОД_ПРИБОРА = " + idCopy);
                        }
                        catch { }
                    }
                    MessageBox.Show(ex.Message);
                }
            }

            // This reload runs even after Cancel. It then scrolls to and selects the last row,
            // where the new copy is expected.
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
            // btOK has DialogResult OK, so the caller sees OK and can read _nameConf and
            // _idPriborDB.
            this.Close();
        }
    }
}
