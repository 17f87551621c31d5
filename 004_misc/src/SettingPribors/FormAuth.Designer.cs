namespace SettingPribors
{
    partial class FormAuth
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
            this.vLabel1 = new VIBlend.WinForms.Controls.vLabel();
            this.tbPermitCode = new VIBlend.WinForms.Controls.vTextBox();
            this.btOk = new VIBlend.WinForms.Controls.vButton();
            this.btCancel = new VIBlend.WinForms.Controls.vButton();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.Color.Transparent;
            this.vLabel1.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.TextOnly;
            this.vLabel1.Ellipsis = false;
            this.vLabel1.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel1.Location = new System.Drawing.Point(29, 12);
            this.vLabel1.Multiline = true;
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(128, 19);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Код аутентификации";
            this.vLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel1.UseMnemonics = true;
            this.vLabel1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            // 
            // tbPermitCode
            // 
            this.tbPermitCode.BackColor = System.Drawing.Color.White;
            this.tbPermitCode.BoundsOffset = new System.Drawing.Size(1, 1);
            this.tbPermitCode.ControlBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(39)))), ((int)(((byte)(39)))));
            this.tbPermitCode.DefaultText = "Empty...";
            this.tbPermitCode.Location = new System.Drawing.Point(29, 37);
            this.tbPermitCode.MaxLength = 32767;
            this.tbPermitCode.Name = "tbPermitCode";
            this.tbPermitCode.PasswordChar = '\0';
            this.tbPermitCode.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tbPermitCode.SelectionLength = 0;
            this.tbPermitCode.SelectionStart = 0;
            this.tbPermitCode.Size = new System.Drawing.Size(216, 23);
            this.tbPermitCode.TabIndex = 1;
            this.tbPermitCode.Text = "0";
            this.tbPermitCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tbPermitCode.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            this.tbPermitCode.TextChanged += new System.EventHandler(this.tbPermitCode_TextChanged);
            // 
            // btOk
            // 
            this.btOk.AllowAnimations = true;
            this.btOk.BackColor = System.Drawing.Color.Transparent;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(29, 66);
            this.btOk.Name = "btOk";
            this.btOk.RoundedCornersMask = ((byte)(15));
            this.btOk.Size = new System.Drawing.Size(110, 30);
            this.btOk.TabIndex = 2;
            this.btOk.Text = "Записать";
            this.btOk.UseVisualStyleBackColor = false;
            this.btOk.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.AllowAnimations = true;
            this.btCancel.BackColor = System.Drawing.Color.Transparent;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(145, 66);
            this.btCancel.Name = "btCancel";
            this.btCancel.RoundedCornersMask = ((byte)(15));
            this.btCancel.Size = new System.Drawing.Size(100, 30);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Отмена";
            this.btCancel.UseVisualStyleBackColor = false;
            this.btCancel.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // FormAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 120);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.tbPermitCode);
            this.Controls.Add(this.vLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormAuth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Аутентификация";
            this.ResumeLayout(false);
        }

        #endregion

        private VIBlend.WinForms.Controls.vLabel vLabel1;
        private VIBlend.WinForms.Controls.vTextBox tbPermitCode;
        private VIBlend.WinForms.Controls.vButton btOk;
        private VIBlend.WinForms.Controls.vButton btCancel;
    }
}
