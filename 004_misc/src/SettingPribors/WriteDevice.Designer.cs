namespace SettingPribors
{
    partial class WriteDevice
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WriteDevice));
            this.vButton1 = new VIBlend.WinForms.Controls.vButton();
            this.vRTB = new VIBlend.WinForms.Controls.vRichTextBox();
            this.LBDevice = new VIBlend.WinForms.Controls.vListBox();
            this.LBSH = new VIBlend.WinForms.Controls.vListBox();
            this.vGroupBox1 = new VIBlend.WinForms.Controls.vGroupBox();
            this.vLabel3 = new VIBlend.WinForms.Controls.vLabel();
            this.vLabel2 = new VIBlend.WinForms.Controls.vLabel();
            this.vButton2 = new VIBlend.WinForms.Controls.vButton();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButton1
            // 
            this.vButton1.AllowAnimations = true;
            this.vButton1.BackColor = System.Drawing.Color.Transparent;
            this.vButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButton1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vButton1.Location = new System.Drawing.Point(0, 339);
            this.vButton1.Name = "vButton1";
            this.vButton1.RoundedCornersMask = ((byte)(15));
            this.vButton1.Size = new System.Drawing.Size(563, 30);
            this.vButton1.TabIndex = 1;
            this.vButton1.Text = "Выход";
            this.vButton1.UseVisualStyleBackColor = false;
            this.vButton1.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vRTB
            // 
            this.vRTB.AllowAnimations = false;
            this.vRTB.AllowFocused = false;
            this.vRTB.AllowHighlight = false;
            this.vRTB.BackColor = System.Drawing.Color.White;
            this.vRTB.ControlBorderColor = System.Drawing.Color.FromArgb(39, 39, 39);
            this.vRTB.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRTB.GleamWidth = 1;
            this.vRTB.Location = new System.Drawing.Point(0, 229);
            this.vRTB.MaxLength = int.MaxValue;
            this.vRTB.Multiline = true;
            this.vRTB.Name = "vRTB";
            this.vRTB.Readonly = true;
            this.vRTB.Size = new System.Drawing.Size(563, 110);
            this.vRTB.TabIndex = 3;
            this.vRTB.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            // 
            // LBDevice
            // 
            this.LBDevice.Location = new System.Drawing.Point(282, 35);
            this.LBDevice.Name = "LBDevice";
            this.LBDevice.RoundedCornersMaskListItem = ((byte)(15));
            this.LBDevice.Size = new System.Drawing.Size(251, 150);
            this.LBDevice.TabIndex = 5;
            this.LBDevice.Text = "vListBox1";
            this.LBDevice.VIBlendScrollBarsTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.LBDevice.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.LBDevice.SelectedIndexChanged += new System.EventHandler(this.LBDevice_SelectedIndexChanged);
            // 
            // LBSH
            // 
            this.LBSH.Location = new System.Drawing.Point(20, 35);
            this.LBSH.Name = "LBSH";
            this.LBSH.RoundedCornersMaskListItem = ((byte)(15));
            this.LBSH.Size = new System.Drawing.Size(256, 150);
            this.LBSH.TabIndex = 2;
            this.LBSH.Text = "vListBox1";
            this.LBSH.VIBlendScrollBarsTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.LBSH.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.LBSH.SelectedIndexChanged += new System.EventHandler(this.LBSH_SelectedIndexChanged);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.LBDevice);
            this.vGroupBox1.Controls.Add(this.LBSH);
            this.vGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(563, 199);
            this.vGroupBox1.TabIndex = 6;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.UseThemeBorderColor = true;
            this.vGroupBox1.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.Color.Transparent;
            this.vLabel3.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.TextOnly;
            this.vLabel3.Ellipsis = false;
            this.vLabel3.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel3.Location = new System.Drawing.Point(279, 14);
            this.vLabel3.Multiline = true;
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(250, 15);
            this.vLabel3.TabIndex = 7;
            this.vLabel3.Text = "Выбор типа устройства";
            this.vLabel3.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel3.UseMnemonics = true;
            this.vLabel3.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(4));
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.Color.Transparent;
            this.vLabel2.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.TextOnly;
            this.vLabel2.Ellipsis = false;
            this.vLabel2.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel2.Location = new System.Drawing.Point(23, 17);
            this.vLabel2.Multiline = true;
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(250, 15);
            this.vLabel2.TabIndex = 6;
            this.vLabel2.Text = "Выбор зоны";
            this.vLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel2.UseMnemonics = true;
            this.vLabel2.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(4));
            // 
            // vButton2
            // 
            this.vButton2.AllowAnimations = true;
            this.vButton2.BackColor = System.Drawing.Color.Transparent;
            this.vButton2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vButton2.Location = new System.Drawing.Point(0, 199);
            this.vButton2.Name = "vButton2";
            this.vButton2.RoundedCornersMask = ((byte)(15));
            this.vButton2.Size = new System.Drawing.Size(563, 30);
            this.vButton2.TabIndex = 8;
            this.vButton2.Text = "Начать запись радиоустройств";
            this.vButton2.UseVisualStyleBackColor = false;
            this.vButton2.VIBlendTheme = ((VIBlend.Utilities.VIBLEND_THEME)(17));
            this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // WriteDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 372);
            this.Controls.Add(this.vButton1);
            this.Controls.Add(this.vRTB);
            this.Controls.Add(this.vButton2);
            this.Controls.Add(this.vGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WriteDevice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Запись устройств";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WriteDevice_FormClosing);
            this.Shown += new System.EventHandler(this.WriteDevice_Shown);
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private VIBlend.WinForms.Controls.vButton vButton1;
        private VIBlend.WinForms.Controls.vRichTextBox vRTB;
        private VIBlend.WinForms.Controls.vListBox LBDevice;
        private VIBlend.WinForms.Controls.vListBox LBSH;
        private VIBlend.WinForms.Controls.vGroupBox vGroupBox1;
        private VIBlend.WinForms.Controls.vButton vButton2;
        private VIBlend.WinForms.Controls.vLabel vLabel3;
        private VIBlend.WinForms.Controls.vLabel vLabel2;
    }
}
