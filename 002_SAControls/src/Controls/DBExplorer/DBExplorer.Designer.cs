namespace Ixtario.Controls.DBExplorer
{
    partial class DBExplorer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBExplorer));
            this.TreeBox = new VIBlend.WinForms.Controls.vControlBox();
            this.СTV = new System.Windows.Forms.TreeView();
            this.tb = new System.Windows.Forms.TextBox();
            this.ITV = new System.Windows.Forms.TreeView();
            this.ConMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // TreeBox
            // 
            this.TreeBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.TreeBox.BackColorDropDown = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.TreeBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.TreeBox.ContentControl = null;
            this.TreeBox.DropDownMaximumSize = new System.Drawing.Size(1000, 1000);
            this.TreeBox.DropDownMinimumSize = new System.Drawing.Size(10, 10);
            this.TreeBox.DropDownResizeDirection = VIBlend.WinForms.Controls.SizingDirection.BottomLeft;
            this.TreeBox.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.TreeBox.Location = new System.Drawing.Point(8, 14);
            this.TreeBox.Name = "TreeBox";
            this.TreeBox.Size = new System.Drawing.Size(220, 27);
            this.TreeBox.TabIndex = 26;
            this.TreeBox.Text = "ClassName";
            this.TreeBox.UseThemeBackColor = false;
            this.TreeBox.UseThemeDropDownArrowColor = true;
            this.TreeBox.UseThemeFont = false;
            this.TreeBox.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.RED;
            this.TreeBox.Enter += new System.EventHandler(this.TreeBox_Enter);
            // 
            // СTV
            // 
            this.СTV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.СTV.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.СTV.Location = new System.Drawing.Point(32, 440);
            this.СTV.Name = "СTV";
            this.СTV.Size = new System.Drawing.Size(14, 16);
            this.СTV.TabIndex = 29;
            this.СTV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.СTV_AfterSelect);
            // 
            // tb
            // 
            this.tb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tb.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb.Location = new System.Drawing.Point(3, 438);
            this.tb.Name = "tb";
            this.tb.Size = new System.Drawing.Size(23, 20);
            this.tb.TabIndex = 30;
            this.tb.Visible = false;
            // 
            // ITV
            // 
            this.ITV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ITV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ITV.HideSelection = false;
            this.ITV.Location = new System.Drawing.Point(8, 47);
            this.ITV.Name = "ITV";
            this.ITV.Size = new System.Drawing.Size(220, 408);
            this.ITV.TabIndex = 31;
            this.ITV.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ITV_NodeMouseClick);
            // 
            // ConMenu
            // 
            this.ConMenu.Name = "ConMenu";
            this.ConMenu.Size = new System.Drawing.Size(61, 4);
            this.ConMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ConMenu_ItemClicked);
            // 
            // DBExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ITV);
            this.Controls.Add(this.tb);
            this.Controls.Add(this.СTV);
            this.Controls.Add(this.TreeBox);
            this.Name = "DBExplorer";
            this.Size = new System.Drawing.Size(237, 464);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VIBlend.WinForms.Controls.vControlBox TreeBox;
        private System.Windows.Forms.TreeView СTV;
        private System.Windows.Forms.TextBox tb;
        private System.Windows.Forms.TreeView ITV;
        private System.Windows.Forms.ContextMenuStrip ConMenu;
    }
}
