using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Ixtario.Controls;
using ServerPort;
using SettingPribors.Objects;
using VIBlend.WinForms.Controls;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        #region Переменные

        // редакторы ячеек гридов
        private vComboBox cb;
        private TextBox tb;
        private IPDNS tbIP;
        private vControlBox vCB;
        private vTreeView vTV;

        // формы
        private FormLoad fl;
        private WriteDevice wd;
        private WriteSoft ws;
        private AddKey msBoxAddKey;

        // прибор и обмен с ним
        private Granit pribor;
        private GShema gs;
        private Queue<ObjPockets> queue;
        private cSerialPort sPort;
        private Thread tr;

        // соединения с базами данных
        private OleDbConnection conn;
        private OleDbConnection connLocal;
        private OleDbConnection connIntegr;
        private OleDbConnection connGraph;
        private OleDbConnection connArchiv;

        private string action = "";
        private string actionKey = "";
        private string actionRead = "";
        private string actionRW = "";
        private string buttonRW = "";
        private string dirDB = "";
        private string isGSMKomm1 = "";
        private string isGSMKomm2 = "";
        private string isSourceData = "";
        private string message = "";
        private string nameGrid = "";
        private string nameProgramms = "Настройка прибора Гранит";
        private string port = "";
        private string versHard = "";
        private string versPribor = "";
        private string versWeaving = "";
        private string warningKey = "";
        private string licenseKey = "";
        private string indexNodePerson = "";

        private int addressDev;
        private int columnGrid;
        private int columnHS;
        private int configCode;
        private int configState = 198; // состояние конфигурации по умолчанию, как в Granit
        private int countAttempt;
        private int countByte;
        private int countCMDforPercent;
        private int counterIsConnect;
        private int counterPrinting;
        private int countError;
        private int counterWarningKey;
        private int countZone;
        private int countZonePribor;
        private int cTemp;
        private int rTemp;
        private int deviceIndex;
        private int dopInfoDip;
        private int identifPribor;
        private int identifPriborOldDMD;
        private int idPriborDB = -1;
        private int ind;
        private int indexPocketDelDevice;
        private int mask = 0xFF; // маска байта длины пакета
        private int nummZone;
        private int p;
        private int z;
        private int percentLoadForLabel;
        private int qqqqqq;
        private int rowGrid;
        private int rowHS;
        private int stateDevice;
        private int versProgr = 3610;
        private int waitNumberDevice;

        private bool isClickHSIcon;
        private bool isCloseWriteDevice;
        private bool isConnect;
        private bool isConnectOld;
        private bool isDBRaldador;
        private bool isErrorSettingsRR;
        private bool isLoadKomm1;
        private bool isLoadKomm2;
        private bool isNextCommand = true;
        private bool isReadConfig;
        private bool isRRKomm;
        private bool isUpdateKomm1;
        private bool isUpdateKomm2;
        private bool typeRRPribor;

        private byte[] arrDelDevice = new byte[32];
        private byte[] dataSettings = new byte[3632];
        private byte[] keyCrypt1;
        private byte[] pocketNull = new byte[17];
        private byte[] tempPock;

        private Point partitionKey;

        #endregion

        public Form1(string[] args)
        {
            //заставка на время загрузки
            fl = new FormLoad();
            fl.Show();
            Application.DoEvents();

            InitializeComponent();
            vLabelInfoKey.Text = "";
            labelInfo.Text = "";
            //вкладки появляются с первой конфигурацией (fillGrids)
            vTabControl2.Visible = false;

            //Редакторы ячеек гридов
            cb = new vComboBox();
            cb.Visible = false;
            cb.SelectedValueChanged += new EventHandler(cb_SelectedValueChanged);
            cb.TextChanged += new EventHandler(cb_TextChanged);

            tb = new TextBox();
            tb.Visible = false;
            tb.TextChanged += new EventHandler(tb_TextChanged);
            tb.KeyDown += new KeyEventHandler(tb_KeyDown);
            tb.VisibleChanged += new EventHandler(tb_VisibleChanged);

            tbIP = new IPDNS();
            tbIP.Visible = false;
            tbIP.IPDNSChanged += new IPDNS.TextChangedEventHandler(tb_TextChanged);

            //Дерево держателей ключей в выпадающем списке
            vTV = new vTreeView();
            vTV.AfterSelect += new TreeViewEventHandler(vTV_AfterSelect);
            vCB = new vControlBox();
            vCB.Visible = false;
            vCB.ContentControl = vTV;

            queue = new Queue<ObjPockets>();
            cteatePribor();
            gs = new GShema("", graphEditor2.Schema, null);

            //Подключение баз данных, выбранных ранее (tsmSelectDB_Click)
            try
            {
                string fileIni = Application.StartupPath + "\\conf.ini";
                connIntegr = new OleDbConnection(Ini.ReadValue("connectionStrings", "connIntegr", fileIni));
                connGraph = new OleDbConnection(Ini.ReadValue("connectionStrings", "connGraph", fileIni));
                connArchiv = new OleDbConnection(Ini.ReadValue("connectionStrings", "connArchiv", fileIni));
                connIntegr.Open();
                connGraph.Open();
                connArchiv.Open();
                DataView dt = Func.getSelectDb(connIntegr, "select dbVer, Main from PCNdb");
                if ((Convert.ToInt32(dt[0]["dbVer"]) >= 630) && Convert.ToInt32(dt[0]["Main"]) == 0)
                {
                    isDBRaldador = true;
                    this.Text = nameProgramms + "    " + Func.getDirDB(connIntegr.DataSource);
                }
            }
            catch
            {
                isDBRaldador = false;
            }
            //таблицы прежней локальной базы (Pribors, LineParamm, ...) лежат в базе Integrity
            conn = connIntegr;
            connLocal = connIntegr;
            pribor._isDBRaldador = isDBRaldador;
            if (isDBRaldador)
            {
                pribor.createArrTypeDevice(connIntegr);
                AddTemplateIcon();
            }

            wd = new WriteDevice(this, connIntegr);

            graphEditor2.AddingActIcon += graphEditor2_AddingActIcon;
            graphEditor2.MouseClick += new MouseEventHandler(graphEditor2_MouseClick);

            //Флаг драйвера FTDI в реестре есть только в Windows
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                createRegistryKey();

            isConnE(false);
            timer1.Start();
        }
    }
}
