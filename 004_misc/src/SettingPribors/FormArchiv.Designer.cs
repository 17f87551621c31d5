namespace SettingPribors
{
    partial class FormArchiv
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArchiv));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btDeleteKonf = new System.Windows.Forms.ToolStripButton();
            this.btCopyConfig = new System.Windows.Forms.ToolStripButton();
            this.btFilterAll = new System.Windows.Forms.ToolStripButton();
            this.btFilterIdentif = new System.Windows.Forms.ToolStripButton();
            this.btFilterCountZone = new System.Windows.Forms.ToolStripButton();
            this.LBArchive = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.btOK = new VIBlend.WinForms.Controls.vButton();
            this.btCancel = new VIBlend.WinForms.Controls.vButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btDeleteKonf,
            this.btCopyConfig,
            this.btFilterAll,
            this.btFilterIdentif,
            this.btFilterCountZone});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(339, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // btDeleteKonf
            // 
            this.btDeleteKonf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btDeleteKonf.Enabled = false;
            this.btDeleteKonf.Image = ((System.Drawing.Image)(resources.GetObject("btDeleteKonf.Image")));
            this.btDeleteKonf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btDeleteKonf.Name = "btDeleteKonf";
            this.btDeleteKonf.Size = new System.Drawing.Size(23, 22);
            this.btDeleteKonf.Text = "toolStripButton2";
            this.btDeleteKonf.ToolTipText = "Удалить конфигурацию";
            this.btDeleteKonf.Click += new System.EventHandler(this.btDeleteKonf_Click);
            // 
            // btCopyConfig
            // 
            this.btCopyConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btCopyConfig.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btCopyConfig.Image = global::SettingPribors.Properties.Resources.FileInKonf;
            this.btCopyConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btCopyConfig.Name = "btCopyConfig";
            this.btCopyConfig.Size = new System.Drawing.Size(23, 22);
            this.btCopyConfig.Text = "Копировать конфигурацию";
            this.btCopyConfig.Click += new System.EventHandler(this.btCopyConfig_Click);
            // 
            // btFilterAll
            // 
            this.btFilterAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btFilterAll.Image = global::SettingPribors.Properties.Resources.filterId;
            this.btFilterAll.ImageTransparentColor = System.Drawing.Color.White;
            this.btFilterAll.Name = "btFilterAll";
            this.btFilterAll.Size = new System.Drawing.Size(23, 22);
            this.btFilterAll.Text = "Фильтрация отключена (показать все)";
            this.btFilterAll.Click += new System.EventHandler(this.btFilterAll_Click);
            // 
            // btFilterIdentif
            // 
            this.btFilterIdentif.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btFilterIdentif.Image = global::SettingPribors.Properties.Resources.filterZone;
            this.btFilterIdentif.ImageTransparentColor = System.Drawing.Color.White;
            this.btFilterIdentif.Name = "btFilterIdentif";
            this.btFilterIdentif.Size = new System.Drawing.Size(23, 22);
            this.btFilterIdentif.Text = "Фильтрация только для данного прибора";
            this.btFilterIdentif.Click += new System.EventHandler(this.btFilterIdentif_Click);
            // 
            // btFilterCountZone
            // 
            this.btFilterCountZone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btFilterCountZone.Image = global::SettingPribors.Properties.Resources.filterAll;
            this.btFilterCountZone.ImageTransparentColor = System.Drawing.Color.White;
            this.btFilterCountZone.Name = "btFilterCountZone";
            this.btFilterCountZone.Size = new System.Drawing.Size(23, 22);
            this.btFilterCountZone.Text = "Фильтрация по количеству зон (для данного прибора)";
            this.btFilterCountZone.Click += new System.EventHandler(this.btFilterCountZone_Click);
            // 
            // LBArchive
            // 
            this.LBArchive.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnName});
            this.LBArchive.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBArchive.FullRowSelect = true;
            this.LBArchive.GridLines = true;
            this.LBArchive.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.LBArchive.HideSelection = false;
            this.LBArchive.Location = new System.Drawing.Point(0, 0);
            this.LBArchive.Name = "LBArchive";
            this.LBArchive.Size = new System.Drawing.Size(339, 229);
            this.LBArchive.TabIndex = 0;
            this.LBArchive.UseCompatibleStateImageBehavior = false;
            this.LBArchive.View = System.Windows.Forms.View.Details;
            this.LBArchive.SelectedIndexChanged += new System.EventHandler(this.LBArchive_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 180;
            // 
            // columnName
            // 
            this.columnName.Width = 130;
            // 
            // btOK
            // 
            this.btOK.AllowAnimations = true;
            this.btOK.BackColor = System.Drawing.Color.Transparent;
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(0, 227);
            this.btOK.Name = "btOK";
            this.btOK.RoundedCornersMask = ((byte)(15));
            this.btOK.Size = new System.Drawing.Size(169, 30);
            this.btOK.TabIndex = 8;
            this.btOK.Text = "Загрузить";
            this.btOK.UseVisualStyleBackColor = false;
            this.btOK.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.AllowAnimations = true;
            this.btCancel.BackColor = System.Drawing.Color.Transparent;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(170, 227);
            this.btCancel.Name = "btCancel";
            this.btCancel.RoundedCornersMask = ((byte)(15));
            this.btCancel.Size = new System.Drawing.Size(169, 30);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "Отмена";
            this.btCancel.UseVisualStyleBackColor = false;
            this.btCancel.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICEBLUE;
            // 
            // FormArchiv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 258);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.LBArchive);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormArchiv";
            this.ShowInTaskbar = false;
            this.Text = "Архив конфигураций";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btDeleteKonf;
        private System.Windows.Forms.ToolStripButton btCopyConfig;
        private System.Windows.Forms.ToolStripButton btFilterAll;
        private System.Windows.Forms.ToolStripButton btFilterIdentif;
        private System.Windows.Forms.ToolStripButton btFilterCountZone;
        private System.Windows.Forms.ListView LBArchive;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnName;
        private VIBlend.WinForms.Controls.vButton btOK;
        private VIBlend.WinForms.Controls.vButton btCancel;
    }
}
