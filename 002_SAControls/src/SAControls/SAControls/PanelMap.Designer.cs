namespace Ixtario.Controls
{
    partial class PanelMap
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMap));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.searchButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ZMinus = new System.Windows.Forms.ToolStripButton();
            this.z1 = new System.Windows.Forms.ToolStripButton();
            this.z2 = new System.Windows.Forms.ToolStripButton();
            this.z3 = new System.Windows.Forms.ToolStripButton();
            this.z4 = new System.Windows.Forms.ToolStripButton();
            this.z5 = new System.Windows.Forms.ToolStripButton();
            this.z6 = new System.Windows.Forms.ToolStripButton();
            this.z7 = new System.Windows.Forms.ToolStripButton();
            this.z8 = new System.Windows.Forms.ToolStripButton();
            this.z9 = new System.Windows.Forms.ToolStripButton();
            this.z10 = new System.Windows.Forms.ToolStripButton();
            this.z11 = new System.Windows.Forms.ToolStripButton();
            this.z12 = new System.Windows.Forms.ToolStripButton();
            this.z13 = new System.Windows.Forms.ToolStripButton();
            this.z14 = new System.Windows.Forms.ToolStripButton();
            this.z15 = new System.Windows.Forms.ToolStripButton();
            this.z16 = new System.Windows.Forms.ToolStripButton();
            this.z17 = new System.Windows.Forms.ToolStripButton();
            this.z18 = new System.Windows.Forms.ToolStripButton();
            this.z19 = new System.Windows.Forms.ToolStripButton();
            this.ZPlus = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Gibrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Traffic = new System.Windows.Forms.ToolStripButton();
            this.refreshTraffic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MeasureDistance = new System.Windows.Forms.ToolStripButton();
            this.AllLabel = new System.Windows.Forms.ToolStripButton();
            this.Lists = new System.Windows.Forms.ToolStripSplitButton();
            this.ListAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ListAllNum = new System.Windows.Forms.ToolStripMenuItem();
            this.ListAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.ListDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.ListNoConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.Unconfirmed = new System.Windows.Forms.ToolStripMenuItem();
            this.HideList = new System.Windows.Forms.ToolStripMenuItem();
            this.ListMobil = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.mapsUC1 = new MapsUC();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchButton,
            this.toolStripSeparator1,
            this.ZMinus,
            this.z1,
            this.z2,
            this.z3,
            this.z4,
            this.z5,
            this.z6,
            this.z7,
            this.z8,
            this.z9,
            this.z10,
            this.z11,
            this.z12,
            this.z13,
            this.z14,
            this.z15,
            this.z16,
            this.z17,
            this.z18,
            this.z19,
            this.ZPlus,
            this.toolStripSeparator2,
            this.Gibrid,
            this.toolStripSeparator3,
            this.Traffic,
            this.refreshTraffic,
            this.toolStripSeparator4,
            this.MeasureDistance,
            this.AllLabel,
            this.Lists,
            this.ProgressBar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Size = new System.Drawing.Size(1068, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // searchButton
            // 
            this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.searchButton.Image = ((System.Drawing.Image)(resources.GetObject("searchButton.Image")));
            this.searchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(24, 22);
            this.searchButton.Text = "toolStripButton9";
            this.searchButton.ToolTipText = "Поиск точки по адресу";
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ZMinus
            // 
            this.ZMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZMinus.Image = ((System.Drawing.Image)(resources.GetObject("ZMinus.Image")));
            this.ZMinus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZMinus.Name = "ZMinus";
            this.ZMinus.Size = new System.Drawing.Size(24, 22);
            this.ZMinus.Text = "toolStripButton1";
            this.ZMinus.ToolTipText = "Уменьшить масштаб";
            this.ZMinus.Click += new System.EventHandler(this.ZMinus_Click);
            // 
            // z1
            // 
            this.z1.AutoSize = false;
            this.z1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z1.Name = "z1";
            this.z1.Size = new System.Drawing.Size(6, 18);
            this.z1.ToolTipText = "1";
            // 
            // z2
            // 
            this.z2.AutoSize = false;
            this.z2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z2.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z2.Name = "z2";
            this.z2.Size = new System.Drawing.Size(6, 18);
            this.z2.ToolTipText = "2";
            // 
            // z3
            // 
            this.z3.AutoSize = false;
            this.z3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z3.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z3.Name = "z3";
            this.z3.Size = new System.Drawing.Size(6, 18);
            this.z3.ToolTipText = "3";
            // 
            // z4
            // 
            this.z4.AutoSize = false;
            this.z4.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z4.Name = "z4";
            this.z4.Size = new System.Drawing.Size(6, 18);
            this.z4.ToolTipText = "4";
            // 
            // z5
            // 
            this.z5.AutoSize = false;
            this.z5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z5.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z5.Name = "z5";
            this.z5.Size = new System.Drawing.Size(6, 18);
            this.z5.ToolTipText = "5";
            // 
            // z6
            // 
            this.z6.AutoSize = false;
            this.z6.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z6.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z6.Name = "z6";
            this.z6.Size = new System.Drawing.Size(6, 18);
            this.z6.ToolTipText = "6";
            // 
            // z7
            // 
            this.z7.AutoSize = false;
            this.z7.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z7.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z7.Name = "z7";
            this.z7.Size = new System.Drawing.Size(6, 18);
            this.z7.ToolTipText = "7";
            // 
            // z8
            // 
            this.z8.AutoSize = false;
            this.z8.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.z8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z8.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z8.Name = "z8";
            this.z8.Size = new System.Drawing.Size(6, 18);
            this.z8.ToolTipText = "8";
            // 
            // z9
            // 
            this.z9.AutoSize = false;
            this.z9.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z9.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z9.Name = "z9";
            this.z9.Size = new System.Drawing.Size(6, 18);
            this.z9.ToolTipText = "9";
            // 
            // z10
            // 
            this.z10.AutoSize = false;
            this.z10.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z10.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z10.Name = "z10";
            this.z10.Size = new System.Drawing.Size(6, 18);
            this.z10.ToolTipText = "10";
            // 
            // z11
            // 
            this.z11.AutoSize = false;
            this.z11.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z11.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z11.Name = "z11";
            this.z11.Size = new System.Drawing.Size(6, 18);
            this.z11.ToolTipText = "11";
            // 
            // z12
            // 
            this.z12.AutoSize = false;
            this.z12.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z12.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z12.Name = "z12";
            this.z12.Size = new System.Drawing.Size(6, 18);
            this.z12.ToolTipText = "12";
            // 
            // z13
            // 
            this.z13.AutoSize = false;
            this.z13.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z13.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z13.Name = "z13";
            this.z13.Size = new System.Drawing.Size(6, 18);
            this.z13.ToolTipText = "13";
            // 
            // z14
            // 
            this.z14.AutoSize = false;
            this.z14.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z14.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z14.Name = "z14";
            this.z14.Size = new System.Drawing.Size(6, 18);
            this.z14.ToolTipText = "14";
            // 
            // z15
            // 
            this.z15.AutoSize = false;
            this.z15.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z15.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z15.Name = "z15";
            this.z15.Size = new System.Drawing.Size(6, 18);
            this.z15.ToolTipText = "15";
            // 
            // z16
            // 
            this.z16.AutoSize = false;
            this.z16.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z16.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z16.Name = "z16";
            this.z16.Size = new System.Drawing.Size(6, 18);
            this.z16.ToolTipText = "16";
            // 
            // z17
            // 
            this.z17.AutoSize = false;
            this.z17.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z17.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z17.Name = "z17";
            this.z17.Size = new System.Drawing.Size(6, 18);
            this.z17.ToolTipText = "17";
            // 
            // z18
            // 
            this.z18.AutoSize = false;
            this.z18.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z18.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z18.Name = "z18";
            this.z18.Size = new System.Drawing.Size(6, 18);
            this.z18.ToolTipText = "18";
            // 
            // z19
            // 
            this.z19.AutoSize = false;
            this.z19.BackColor = System.Drawing.SystemColors.ControlDark;
            this.z19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.z19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.z19.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.z19.Name = "z19";
            this.z19.Size = new System.Drawing.Size(6, 18);
            this.z19.ToolTipText = "19";
            // 
            // ZPlus
            // 
            this.ZPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZPlus.Image = ((System.Drawing.Image)(resources.GetObject("ZPlus.Image")));
            this.ZPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZPlus.Name = "ZPlus";
            this.ZPlus.Size = new System.Drawing.Size(24, 22);
            this.ZPlus.Text = "&Сохранить";
            this.ZPlus.ToolTipText = "Увеличить масштаб";
            this.ZPlus.Click += new System.EventHandler(this.ZPlus_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // Gibrid
            // 
            this.Gibrid.AutoSize = false;
            this.Gibrid.CheckOnClick = true;
            this.Gibrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Gibrid.Image = ((System.Drawing.Image)(resources.GetObject("Gibrid.Image")));
            this.Gibrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Gibrid.Name = "Gibrid";
            this.Gibrid.Size = new System.Drawing.Size(64, 24);
            this.Gibrid.Text = "Гибрид";
            this.Gibrid.ToolTipText = "Номера домов и названия улиц";
            this.Gibrid.CheckStateChanged += new System.EventHandler(this.toolStripButton_CheckStateChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // Traffic
            // 
            this.Traffic.AutoSize = false;
            this.Traffic.CheckOnClick = true;
            this.Traffic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Traffic.Image = ((System.Drawing.Image)(resources.GetObject("Traffic.Image")));
            this.Traffic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Traffic.Name = "Traffic";
            this.Traffic.Size = new System.Drawing.Size(64, 24);
            this.Traffic.Text = "\"Пробки\"";
            this.Traffic.ToolTipText = "Интенсивность движения транспорта";
            this.Traffic.CheckStateChanged += new System.EventHandler(this.toolStripButton_CheckStateChanged);
            // 
            // refreshTraffic
            // 
            this.refreshTraffic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshTraffic.Image = ((System.Drawing.Image)(resources.GetObject("refreshTraffic.Image")));
            this.refreshTraffic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshTraffic.Name = "refreshTraffic";
            this.refreshTraffic.Size = new System.Drawing.Size(24, 22);
            this.refreshTraffic.Text = "toolStripButton2";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // MeasureDistance
            // 
            this.MeasureDistance.CheckOnClick = true;
            this.MeasureDistance.Image = ((System.Drawing.Image)(resources.GetObject("MeasureDistance.Image")));
            this.MeasureDistance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MeasureDistance.Name = "MeasureDistance";
            this.MeasureDistance.Size = new System.Drawing.Size(78, 22);
            this.MeasureDistance.Text = "Линейка";
            this.MeasureDistance.ToolTipText = "Измерение растояния между двумя точками или серией точек (в метрах)";
            this.MeasureDistance.CheckStateChanged += new System.EventHandler(this.toolStripButton_CheckStateChanged);
            // 
            // AllLabel
            // 
            this.AllLabel.CheckOnClick = true;
            this.AllLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AllLabel.Image = ((System.Drawing.Image)(resources.GetObject("AllLabel.Image")));
            this.AllLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AllLabel.Name = "AllLabel";
            this.AllLabel.Size = new System.Drawing.Size(66, 22);
            this.AllLabel.Text = "Все метки";
            this.AllLabel.ToolTipText = "Показывать подписи для всех меток или только крайних";
            this.AllLabel.CheckStateChanged += new System.EventHandler(this.toolStripButton_CheckStateChanged);
            // 
            // Lists
            // 
            this.Lists.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Lists.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Lists.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ListAll,
            this.ListAllNum,
            this.ListAlarm,
            this.ListDevice,
            this.ListNoConnect,
            this.Unconfirmed,
            this.HideList,
            this.ListMobil});
            this.Lists.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Lists.Name = "Lists";
            this.Lists.Size = new System.Drawing.Size(64, 22);
            this.Lists.Tag = "0";
            this.Lists.Text = "Списки";
            this.Lists.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // ListAll
            // 
            this.ListAll.Name = "ListAll";
            this.ListAll.Size = new System.Drawing.Size(222, 22);
            this.ListAll.Tag = "1";
            this.ListAll.Text = "Все объекты - по статусу";
            // 
            // ListAllNum
            // 
            this.ListAllNum.Name = "ListAllNum";
            this.ListAllNum.Size = new System.Drawing.Size(222, 22);
            this.ListAllNum.Tag = "2";
            this.ListAllNum.Text = "Все объекты - по номерам";
            // 
            // ListAlarm
            // 
            this.ListAlarm.Name = "ListAlarm";
            this.ListAlarm.Size = new System.Drawing.Size(222, 22);
            this.ListAlarm.Tag = "3";
            this.ListAlarm.Text = "Тревоги";
            // 
            // ListDevice
            // 
            this.ListDevice.Name = "ListDevice";
            this.ListDevice.Size = new System.Drawing.Size(222, 22);
            this.ListDevice.Tag = "4";
            this.ListDevice.Text = "Неисправности";
            // 
            // ListNoConnect
            // 
            this.ListNoConnect.Name = "ListNoConnect";
            this.ListNoConnect.Size = new System.Drawing.Size(222, 22);
            this.ListNoConnect.Tag = "5";
            this.ListNoConnect.Text = "Потеря связи";
            // 
            // Unconfirmed
            // 
            this.Unconfirmed.Name = "Unconfirmed";
            this.Unconfirmed.Size = new System.Drawing.Size(222, 22);
            this.Unconfirmed.Tag = "6";
            this.Unconfirmed.Text = "Неподтвержденные";
            // 
            // HideList
            // 
            this.HideList.Name = "HideList";
            this.HideList.Size = new System.Drawing.Size(222, 22);
            this.HideList.Tag = "0";
            this.HideList.Text = "Убрать список";
            // 
            // ListMobil
            // 
            this.ListMobil.Name = "ListMobil";
            this.ListMobil.Size = new System.Drawing.Size(222, 22);
            this.ListMobil.Tag = "7";
            this.ListMobil.Text = "Мобильные объекты";
            // 
            // ProgressBar
            // 
            this.ProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ProgressBar.AutoSize = false;
            this.ProgressBar.Maximum = 210;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(100, 18);
            this.ProgressBar.Step = 1;
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Right;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(853, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(215, 469);
            this.listView1.TabIndex = 3;
            this.listView1.TabStop = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 160;
            // 
            // mapsUC1
            // 
            this.mapsUC1.Cursor = System.Windows.Forms.Cursors.Default;
            this.mapsUC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapsUC1.EditMode = false;
            this.mapsUC1.FontGU = new System.Drawing.Font("Arial", 8F);
            this.mapsUC1.Location = new System.Drawing.Point(0, 25);
            this.mapsUC1.MapType = TypeMap.GoogleMap;
            this.mapsUC1.Name = "mapsUC1";
            this.mapsUC1.NewInterfase = false;
            this.mapsUC1.UnitShowTrack = null;
            this.mapsUC1.Size = new System.Drawing.Size(853, 469);
            this.mapsUC1.TabIndex = 4;
            this.mapsUC1.TextShow = false;
            this.mapsUC1.ViewPict = enumViewPict.Ellips;
            // 
            // PanelMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mapsUC1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "PanelMap";
            this.Size = new System.Drawing.Size(1068, 494);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton searchButton;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.ToolStripButton ZMinus;
        private System.Windows.Forms.ToolStripButton z1;
        private System.Windows.Forms.ToolStripButton z2;
        private System.Windows.Forms.ToolStripButton z3;
        private System.Windows.Forms.ToolStripButton z4;
        private System.Windows.Forms.ToolStripButton z5;
        private System.Windows.Forms.ToolStripButton z6;
        private System.Windows.Forms.ToolStripButton z7;
        private System.Windows.Forms.ToolStripButton z8;
        private System.Windows.Forms.ToolStripButton z9;
        private System.Windows.Forms.ToolStripButton z10;
        private System.Windows.Forms.ToolStripButton z11;
        private System.Windows.Forms.ToolStripButton z12;
        private System.Windows.Forms.ToolStripButton z13;
        private System.Windows.Forms.ToolStripButton z14;
        private System.Windows.Forms.ToolStripButton z15;
        private System.Windows.Forms.ToolStripButton z16;
        private System.Windows.Forms.ToolStripButton z17;
        private System.Windows.Forms.ToolStripButton z18;

        private System.Windows.Forms.ToolStripButton z19;
        private System.Windows.Forms.ToolStripButton ZPlus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton Gibrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton Traffic;
        private System.Windows.Forms.ToolStripButton refreshTraffic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton MeasureDistance;
        private System.Windows.Forms.ToolStripButton AllLabel;
        private System.Windows.Forms.ToolStripSplitButton Lists;
        private System.Windows.Forms.ToolStripMenuItem ListAll;
        private System.Windows.Forms.ToolStripMenuItem ListAllNum;
        private System.Windows.Forms.ToolStripMenuItem ListAlarm;
        private System.Windows.Forms.ToolStripMenuItem ListDevice;
        private System.Windows.Forms.ToolStripMenuItem ListNoConnect;
        private System.Windows.Forms.ToolStripMenuItem Unconfirmed;
        private System.Windows.Forms.ToolStripMenuItem HideList;
        private System.Windows.Forms.ToolStripMenuItem ListMobil;
        private System.Windows.Forms.ToolStripProgressBar ProgressBar;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private MapsUC mapsUC1;


    }
}
