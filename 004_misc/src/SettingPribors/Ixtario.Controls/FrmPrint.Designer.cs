namespace Ixtario.Controls
{
	partial class FrmPrint
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton Page1Button;
		private System.Windows.Forms.ToolStripButton Page2Button;
		private System.Windows.Forms.ToolStripButton Page3Button;
		private System.Windows.Forms.ToolStripButton PrintButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripButton Page4Button;
		private System.Windows.Forms.ToolStripButton Page6Button;
		private System.Windows.Forms.ToolStripButton PrintChoiceButton;
		private System.Windows.Forms.ToolStripButton PageSetupButton;
		private System.Windows.Forms.ToolStripDropDownButton ZoomButton;
		private System.Windows.Forms.ToolStripMenuItem ZoomButtonAuto;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton500;	
		private System.Windows.Forms.ToolStripMenuItem ZoomButton200;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton150;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton100;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton75;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton50;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton25;
		private System.Windows.Forms.ToolStripMenuItem ZoomButton10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.PrintDialog printDialog1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrint));
			this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.PrintChoiceButton = new System.Windows.Forms.ToolStripButton();
			this.PageSetupButton = new System.Windows.Forms.ToolStripButton();
			this.PrintButton = new System.Windows.Forms.ToolStripButton();
			this.ZoomButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.ZoomButtonAuto = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton500 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton200 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton150 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton100 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton75 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton50 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton25 = new System.Windows.Forms.ToolStripMenuItem();
			this.ZoomButton10 = new System.Windows.Forms.ToolStripMenuItem();
			this.Page1Button = new System.Windows.Forms.ToolStripButton();
			this.Page2Button = new System.Windows.Forms.ToolStripButton();
			this.Page3Button = new System.Windows.Forms.ToolStripButton();
			this.Page4Button = new System.Windows.Forms.ToolStripButton();
			this.Page6Button = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// printPreviewControl1
			// 
			this.printPreviewControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
																				   | System.Windows.Forms.AnchorStyles.Left) 
																				   | System.Windows.Forms.AnchorStyles.Right);
			this.printPreviewControl1.AutoZoom = false;
			this.printPreviewControl1.Document = this.printDocument1;
			this.printPreviewControl1.Location = new System.Drawing.Point(0, 28);
			this.printPreviewControl1.Name = "printPreviewControl1";
			this.printPreviewControl1.Size = new System.Drawing.Size(552, 506);
			this.printPreviewControl1.TabIndex = 0;
			this.printPreviewControl1.Zoom = 0.40290846877673225;
			// 
			// printDocument1
			// 
			this.printDocument1.OriginAtMargins = true;
			this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			this.printDocument1.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_EndPrint);
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// pageSetupDialog1
			// 
			this.pageSetupDialog1.AllowPrinter = false;
			this.pageSetupDialog1.Document = this.printDocument1;
			this.pageSetupDialog1.EnableMetric = true;
			this.pageSetupDialog1.ShowNetwork = false;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					  this.PrintChoiceButton,
																					  this.PageSetupButton,
																					  this.PrintButton,
																					  this.toolStripSeparator,
																					  this.ZoomButton,
																					  this.toolStripSeparator2,
																					  this.Page1Button,
																					  this.Page2Button,
																					  this.Page3Button,
																					  this.Page4Button,
																					  this.Page6Button,
																					  this.toolStripLabel1});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(552, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(116, 22);
			this.toolStripLabel1.Text = "Страница                    ";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.numericUpDown1.Location = new System.Drawing.Point(491, 2);
			this.numericUpDown1.Minimum = new System.Decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(50, 20);
			this.numericUpDown1.TabIndex = 2;
			this.numericUpDown1.Value = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// printDialog1
			// 
			this.printDialog1.AllowCurrentPage = true;
			this.printDialog1.AllowPrintToFile = false;
			this.printDialog1.AllowSomePages = true;
			this.printDialog1.UseEXDialog = true;
			// 
			// PrintChoiceButton
			// 
			this.PrintChoiceButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PrintChoiceButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintChoiceButton.Image")));
			this.PrintChoiceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PrintChoiceButton.Name = "PrintChoiceButton";
			this.PrintChoiceButton.Size = new System.Drawing.Size(23, 22);
			this.PrintChoiceButton.Text = "&Печать";
			this.PrintChoiceButton.ToolTipText = "Выбор принтера";
			this.PrintChoiceButton.Click += new System.EventHandler(this.PrintChoiceButton_Click);
			// 
			// PageSetupButton
			// 
			this.PageSetupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PageSetupButton.Image = ((System.Drawing.Image)(resources.GetObject("PageSetupButton.Image")));
			this.PageSetupButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PageSetupButton.Name = "PageSetupButton";
			this.PageSetupButton.Size = new System.Drawing.Size(23, 22);
			this.PageSetupButton.Text = "&Печать";
			this.PageSetupButton.ToolTipText = "Параметры страницы";
			this.PageSetupButton.Click += new System.EventHandler(this.PageSetupButton_Click);
			// 
			// PrintButton
			// 
			this.PrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PrintButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintButton.Image")));
			this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new System.Drawing.Size(23, 22);
			this.PrintButton.Text = "&Печать";
			this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
			// 
			// ZoomButton
			// 
			this.ZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ZoomButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							 this.ZoomButtonAuto,
																							 this.ZoomButton500,
																							 this.ZoomButton200,
																							 this.ZoomButton150,
																							 this.ZoomButton100,
																							 this.ZoomButton75,
																							 this.ZoomButton50,
																							 this.ZoomButton25,
																							 this.ZoomButton10});
			this.ZoomButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomButton.Image")));
			this.ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ZoomButton.Name = "ZoomButton";
			this.ZoomButton.Size = new System.Drawing.Size(29, 22);
			this.ZoomButton.Text = "toolStripDropDownButton1";
			this.ZoomButton.ToolTipText = "Масштаб";
			// 
			// ZoomButtonAuto
			// 
			this.ZoomButtonAuto.Name = "ZoomButtonAuto";
			this.ZoomButtonAuto.Size = new System.Drawing.Size(114, 22);
			this.ZoomButtonAuto.Text = "Авто";
			this.ZoomButtonAuto.Click += new System.EventHandler(this.ZoomButtonAuto_Click);
			// 
			// ZoomButton500
			// 
			this.ZoomButton500.Name = "ZoomButton500";
			this.ZoomButton500.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton500.Text = "500%";
			this.ZoomButton500.Click += new System.EventHandler(this.ZoomButton500_Click);
			// 
			// ZoomButton200
			// 
			this.ZoomButton200.Name = "ZoomButton200";
			this.ZoomButton200.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton200.Text = "200%";
			this.ZoomButton200.Click += new System.EventHandler(this.ZoomButton200_Click);
			// 
			// ZoomButton150
			// 
			this.ZoomButton150.Name = "ZoomButton150";
			this.ZoomButton150.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton150.Text = "150%";
			this.ZoomButton150.Click += new System.EventHandler(this.ZoomButton150_Click);
			// 
			// ZoomButton100
			// 
			this.ZoomButton100.Name = "ZoomButton100";
			this.ZoomButton100.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton100.Text = "100%";
			this.ZoomButton100.Click += new System.EventHandler(this.ZoomButton100_Click);
			// 
			// ZoomButton75
			// 
			this.ZoomButton75.Name = "ZoomButton75";
			this.ZoomButton75.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton75.Text = "75%";
			this.ZoomButton75.Click += new System.EventHandler(this.ZoomButton75_Click);
			// 
			// ZoomButton50
			// 
			this.ZoomButton50.Name = "ZoomButton50";
			this.ZoomButton50.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton50.Text = "50%";
			this.ZoomButton50.Click += new System.EventHandler(this.ZoomButton50_Click);
			// 
			// ZoomButton25
			// 
			this.ZoomButton25.Name = "ZoomButton25";
			this.ZoomButton25.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton25.Text = "25%";
			this.ZoomButton25.Click += new System.EventHandler(this.ZoomButton25_Click);
			// 
			// ZoomButton10
			// 
			this.ZoomButton10.Name = "ZoomButton10";
			this.ZoomButton10.Size = new System.Drawing.Size(114, 22);
			this.ZoomButton10.Text = "10%";
			this.ZoomButton10.Click += new System.EventHandler(this.ZoomButton10_Click);
			// 
			// Page1Button
			// 
			this.Page1Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Page1Button.Image = global::SettingPribors.Properties.Resources._1list;
			this.Page1Button.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Page1Button.Name = "Page1Button";
			this.Page1Button.Size = new System.Drawing.Size(23, 22);
			this.Page1Button.ToolTipText = "Одна страница";
			this.Page1Button.Click += new System.EventHandler(this.Page1Button_Click);
			// 
			// Page2Button
			// 
			this.Page2Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Page2Button.Image = global::SettingPribors.Properties.Resources._2list;
			this.Page2Button.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Page2Button.Name = "Page2Button";
			this.Page2Button.Size = new System.Drawing.Size(23, 22);
			this.Page2Button.ToolTipText = "Две страницы";
			this.Page2Button.Click += new System.EventHandler(this.Page2Button_Click);
			// 
			// Page3Button
			// 
			this.Page3Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Page3Button.Image = global::SettingPribors.Properties.Resources._3list;
			this.Page3Button.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Page3Button.Name = "Page3Button";
			this.Page3Button.Size = new System.Drawing.Size(23, 22);
			this.Page3Button.ToolTipText = "Три страницы";
			this.Page3Button.Click += new System.EventHandler(this.Page3Button_Click);
			// 
			// Page4Button
			// 
			this.Page4Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Page4Button.Image = global::SettingPribors.Properties.Resources._4list;
			this.Page4Button.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Page4Button.Name = "Page4Button";
			this.Page4Button.Size = new System.Drawing.Size(23, 22);
			this.Page4Button.ToolTipText = "Четыре страницы";
			this.Page4Button.Click += new System.EventHandler(this.Page4Button_Click);
			// 
			// Page6Button
			// 
			this.Page6Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Page6Button.Image = global::SettingPribors.Properties.Resources._6list;
			this.Page6Button.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Page6Button.Name = "Page6Button";
			this.Page6Button.Size = new System.Drawing.Size(23, 22);
			this.Page6Button.ToolTipText = "Шесть страниц";
			this.Page6Button.Click += new System.EventHandler(this.Page6Button_Click);
			// 
			// FrmPrint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(552, 533);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.printPreviewControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(560, 560);
			this.Name = "FrmPrint";
			this.Text = "FrmPrint";
			this.Load += new System.EventHandler(this.FrmPrint_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
} 
