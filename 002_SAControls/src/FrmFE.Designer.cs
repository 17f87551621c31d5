namespace Ixtario.Controls
{
	partial class FrmFE
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFE));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.OkToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.CanselToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.MoveStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.downStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LeftStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.upStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DownToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.LeftToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.RightToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.UpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.RotateStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.HorizontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.VerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.ZoomPlusToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.ZoomMinusToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.devicesCombo = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.videoSourcePlayer1 = new AForge.Controls.VideoSourcePlayer();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OkToolStripButton,
            this.CanselToolStripButton,
            this.toolStripSeparator,
            this.MoveStripDropDownButton,
            this.DownToolStripButton,
            this.LeftToolStripButton,
            this.RightToolStripButton,
            this.UpToolStripButton,
            this.RotateStripDropDownButton,
            this.toolStripLabel1,
            this.toolStripProgressBar1,
            this.ZoomPlusToolStripButton,
            this.ZoomMinusToolStripButton,
            this.toolStripSeparator1,
            this.HelpToolStripButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(412, 25);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// OkToolStripButton
			// 
			this.OkToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.OkToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OkToolStripButton.Image")));
			this.OkToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OkToolStripButton.Name = "OkToolStripButton";
			this.OkToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.OkToolStripButton.Text = "&Создать";
			this.OkToolStripButton.ToolTipText = "Ok! вырезать часть изображения\r\n";
			this.OkToolStripButton.Click += new System.EventHandler(this.создатьToolStripButton_Click);
			// 
			// CanselToolStripButton
			// 
			this.CanselToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.CanselToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CanselToolStripButton.Image")));
			this.CanselToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CanselToolStripButton.Name = "CanselToolStripButton";
			this.CanselToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.CanselToolStripButton.Text = "&Открыть";
			this.CanselToolStripButton.ToolTipText = "Отменить редактирование изображения";
			this.CanselToolStripButton.Click += new System.EventHandler(this.открытьToolStripButton_Click);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// MoveStripDropDownButton
			// 
			this.MoveStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.MoveStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downStripMenuItem,
            this.LeftStripMenuItem,
            this.rightStripMenuItem,
            this.upStripMenuItem});
			this.MoveStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("MoveStripDropDownButton.Image")));
			this.MoveStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.MoveStripDropDownButton.Name = "MoveStripDropDownButton";
			this.MoveStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.MoveStripDropDownButton.Text = "toolStripDropDownButton1";
			this.MoveStripDropDownButton.ToolTipText = "Сдвиг изображения";
			this.MoveStripDropDownButton.Visible = false;
			// 
			// downStripMenuItem
			// 
			this.downStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("downStripMenuItem.Image")));
			this.downStripMenuItem.Name = "downStripMenuItem";
			this.downStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.downStripMenuItem.Text = "Сдвинуть фрагмент вниз";
			this.downStripMenuItem.ToolTipText = "Сдвинуть фрагмент вниз";
			this.downStripMenuItem.Click += new System.EventHandler(this.downStripMenuItem_Click);
			// 
			// LeftStripMenuItem
			// 
			this.LeftStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("LeftStripMenuItem.Image")));
			this.LeftStripMenuItem.Name = "LeftStripMenuItem";
			this.LeftStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.LeftStripMenuItem.Text = "Сдвинуть фрагмент влево";
			this.LeftStripMenuItem.ToolTipText = "Сдвинуть фрагмент влево";
			this.LeftStripMenuItem.Click += new System.EventHandler(this.LeftStripMenuItem_Click);
			// 
			// rightStripMenuItem
			// 
			this.rightStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("rightStripMenuItem.Image")));
			this.rightStripMenuItem.Name = "rightStripMenuItem";
			this.rightStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.rightStripMenuItem.Text = "Сдвинуть фрагмент вправо";
			this.rightStripMenuItem.ToolTipText = "Сдвинуть фрагмент вправо";
			this.rightStripMenuItem.Click += new System.EventHandler(this.rightStripMenuItem_Click);
			// 
			// upStripMenuItem
			// 
			this.upStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("upStripMenuItem.Image")));
			this.upStripMenuItem.Name = "upStripMenuItem";
			this.upStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.upStripMenuItem.Text = "Сдвинуть фрагмент вверх";
			this.upStripMenuItem.ToolTipText = "Сдвинуть фрагмент вверх";
			this.upStripMenuItem.Click += new System.EventHandler(this.upStripMenuItem_Click);
			// 
			// DownToolStripButton
			// 
			this.DownToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.DownToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DownToolStripButton.Image")));
			this.DownToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DownToolStripButton.Name = "DownToolStripButton";
			this.DownToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.DownToolStripButton.Text = "&Сохранить";
			this.DownToolStripButton.ToolTipText = "Сдвинуть фрагмент вниз";
			this.DownToolStripButton.Click += new System.EventHandler(this.DownToolStripButton_Click);
			// 
			// LeftToolStripButton
			// 
			this.LeftToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.LeftToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LeftToolStripButton.Image")));
			this.LeftToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.LeftToolStripButton.Name = "LeftToolStripButton";
			this.LeftToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.LeftToolStripButton.Text = "&Печать";
			this.LeftToolStripButton.ToolTipText = "Сдвинуть фрагмент влево";
			this.LeftToolStripButton.Click += new System.EventHandler(this.LeftToolStripButton_Click);
			// 
			// RightToolStripButton
			// 
			this.RightToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.RightToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("RightToolStripButton.Image")));
			this.RightToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RightToolStripButton.Name = "RightToolStripButton";
			this.RightToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.RightToolStripButton.Text = "В&ырезать";
			this.RightToolStripButton.ToolTipText = "Сдвинуть фрагмент вправо";
			this.RightToolStripButton.Click += new System.EventHandler(this.RightToolStripButton_Click);
			// 
			// UpToolStripButton
			// 
			this.UpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.UpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("UpToolStripButton.Image")));
			this.UpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.UpToolStripButton.Name = "UpToolStripButton";
			this.UpToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.UpToolStripButton.Text = "&Копировать";
			this.UpToolStripButton.ToolTipText = "Сдвинуть фрагмент вверх";
			this.UpToolStripButton.Click += new System.EventHandler(this.UpToolStripButton_Click);
			// 
			// RotateStripDropDownButton
			// 
			this.RotateStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.RotateStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.HorizontToolStripMenuItem,
            this.VerticalToolStripMenuItem});
			this.RotateStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("RotateStripDropDownButton.Image")));
			this.RotateStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RotateStripDropDownButton.Name = "RotateStripDropDownButton";
			this.RotateStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.RotateStripDropDownButton.Text = "toolStripDropDownButton2";
			this.RotateStripDropDownButton.ToolTipText = "Вращать изображение";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(228, 22);
			this.toolStripMenuItem1.Text = "Вращать влево";
			this.toolStripMenuItem1.ToolTipText = "Вращать влево";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(228, 22);
			this.toolStripMenuItem2.Text = "Вращать вправо";
			this.toolStripMenuItem2.ToolTipText = "Вращать вправо";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// HorizontToolStripMenuItem
			// 
			this.HorizontToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("HorizontToolStripMenuItem.Image")));
			this.HorizontToolStripMenuItem.Name = "HorizontToolStripMenuItem";
			this.HorizontToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
			this.HorizontToolStripMenuItem.Text = "Отобразить по горизонтали";
			this.HorizontToolStripMenuItem.ToolTipText = "Отобразить по горизонтали";
			this.HorizontToolStripMenuItem.Click += new System.EventHandler(this.HorizontToolStripMenuItem_Click);
			// 
			// VerticalToolStripMenuItem
			// 
			this.VerticalToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("VerticalToolStripMenuItem.Image")));
			this.VerticalToolStripMenuItem.Name = "VerticalToolStripMenuItem";
			this.VerticalToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
			this.VerticalToolStripMenuItem.Text = "Отобразить по вертикали";
			this.VerticalToolStripMenuItem.ToolTipText = "Отобразить по вертикали";
			this.VerticalToolStripMenuItem.Click += new System.EventHandler(this.VerticalToolStripMenuItem_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(28, 22);
			this.toolStripLabel1.Text = "Шаг";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.AutoToolTip = true;
			this.toolStripProgressBar1.Maximum = 10;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(50, 22);
			this.toolStripProgressBar1.Step = 1;
			this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.toolStripProgressBar1.Value = 1;
			this.toolStripProgressBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripProgressBar1_MouseDown);
			this.toolStripProgressBar1.MouseEnter += new System.EventHandler(this.toolStripProgressBar1_MouseEnter);
			// 
			// ZoomPlusToolStripButton
			// 
			this.ZoomPlusToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ZoomPlusToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomPlusToolStripButton.Image")));
			this.ZoomPlusToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ZoomPlusToolStripButton.Name = "ZoomPlusToolStripButton";
			this.ZoomPlusToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.ZoomPlusToolStripButton.Text = "Вст&авка";
			this.ZoomPlusToolStripButton.ToolTipText = "Увеличить фрагмент";
			this.ZoomPlusToolStripButton.Click += new System.EventHandler(this.ZoomPlusToolStripButton_Click);
			// 
			// ZoomMinusToolStripButton
			// 
			this.ZoomMinusToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ZoomMinusToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomMinusToolStripButton.Image")));
			this.ZoomMinusToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ZoomMinusToolStripButton.Name = "ZoomMinusToolStripButton";
			this.ZoomMinusToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.ZoomMinusToolStripButton.Text = "Спр&авка";
			this.ZoomMinusToolStripButton.ToolTipText = "Уменьшить фрагмент";
			this.ZoomMinusToolStripButton.Click += new System.EventHandler(this.ZoomMinusToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// HelpToolStripButton
			// 
			this.HelpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.HelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpToolStripButton.Image")));
			this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.HelpToolStripButton.Name = "HelpToolStripButton";
			this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.HelpToolStripButton.Text = "Спр&авка";
			this.HelpToolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HelpToolStripButton_MouseDown);
			this.HelpToolStripButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HelpToolStripButton_MouseUp);
			// 
			// linkLabel1
			// 
			this.linkLabel1.BackColor = System.Drawing.SystemColors.Info;
			this.linkLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.linkLabel1.Location = new System.Drawing.Point(0, 25);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(322, 143);
			this.linkLabel1.TabIndex = 4;
			this.linkLabel1.Text = resources.GetString("linkLabel1.Text");
			this.linkLabel1.UseCompatibleTextRendering = true;
			this.linkLabel1.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.videoSourcePlayer1);
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(412, 398);
			this.panel1.TabIndex = 6;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 55);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(412, 309);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.devicesCombo);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(412, 55);
			this.panel3.TabIndex = 13;
			// 
			// devicesCombo
			// 
			this.devicesCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.devicesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.devicesCombo.FormattingEnabled = true;
			this.devicesCombo.Location = new System.Drawing.Point(29, 28);
			this.devicesCombo.Name = "devicesCombo";
			this.devicesCombo.Size = new System.Drawing.Size(356, 21);
			this.devicesCombo.TabIndex = 11;
			this.devicesCombo.SelectedIndexChanged += new System.EventHandler(this.devicesCombo_SelectedIndexChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.cancelButton);
			this.panel2.Controls.Add(this.okButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 364);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(412, 34);
			this.panel2.TabIndex = 11;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(272, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(66, 6);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "Ok";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// videoSourcePlayer1
			// 
			this.videoSourcePlayer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.videoSourcePlayer1.AutoSizeControl = true;
			this.videoSourcePlayer1.Location = new System.Drawing.Point(45, 78);
			this.videoSourcePlayer1.Name = "videoSourcePlayer1";
			this.videoSourcePlayer1.Size = new System.Drawing.Size(322, 242);
			this.videoSourcePlayer1.TabIndex = 6;
			this.videoSourcePlayer1.Text = "videoSourcePlayer1";
			this.videoSourcePlayer1.VideoSource = null;
			this.videoSourcePlayer1.NewFrame += new AForge.Controls.VideoSourcePlayer.NewFrameHandler(this.videoSourcePlayer1_NewFrame);
			// 
			// FrmFE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(412, 423);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.toolStrip1);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(660, 690);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(330, 360);
			this.Name = "FrmFE";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ttt";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFE_FormClosing);
			this.Click += new System.EventHandler(this.FrmFE_Click);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmFE_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmFE_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmFE_MouseDown);
			this.MouseLeave += new System.EventHandler(this.FrmFE_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmFE_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmFE_MouseUp);
			this.Resize += new System.EventHandler(this.FrmFE_Resize);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton OkToolStripButton;
		private System.Windows.Forms.ToolStripButton CanselToolStripButton;
		private System.Windows.Forms.ToolStripButton DownToolStripButton;
		private System.Windows.Forms.ToolStripButton LeftToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripButton RightToolStripButton;
		private System.Windows.Forms.ToolStripButton UpToolStripButton;
		private System.Windows.Forms.ToolStripButton ZoomPlusToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton ZoomMinusToolStripButton;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripButton HelpToolStripButton;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Panel panel1;

        private AForge.Controls.VideoSourcePlayer videoSourcePlayer1;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox devicesCombo;
        private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolStripDropDownButton MoveStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem downStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LeftStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rightStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem upStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton RotateStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem HorizontToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem VerticalToolStripMenuItem;

	}

}
