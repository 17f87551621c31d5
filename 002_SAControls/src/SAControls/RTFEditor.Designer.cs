using System.Drawing;

namespace Ixtario.Controls
{
	partial class RTFEditor
	{
		/// <summary> 
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region " Управление всплывающими подсказками"
		System.Windows.Forms.ToolTip toolTip1;

		#endregion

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
		/// Требуемый метод для поддержки конструктора - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTFEditor));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLC = new System.Windows.Forms.Button();
            this.btnUC = new System.Windows.Forms.Button();
            this.clrOl = new System.Windows.Forms.Button();
            this.clrP = new System.Windows.Forms.Button();
            this.clrB = new System.Windows.Forms.Button();
            this.clrG = new System.Windows.Forms.Button();
            this.clrR = new System.Windows.Forms.Button();
            this.clrGr = new System.Windows.Forms.Button();
            this.clrBl = new System.Windows.Forms.Button();
            this.SizeNUD = new System.Windows.Forms.NumericUpDown();
            this.btnU = new System.Windows.Forms.Button();
            this.btnI = new System.Windows.Forms.Button();
            this.btnB = new System.Windows.Forms.Button();
            this.RTB = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cut = new System.Windows.Forms.ToolStripMenuItem();
            this.copy = new System.Windows.Forms.ToolStripMenuItem();
            this.paste = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SizeNUD)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnLC);
            this.panel1.Controls.Add(this.btnUC);
            this.panel1.Controls.Add(this.clrOl);
            this.panel1.Controls.Add(this.clrP);
            this.panel1.Controls.Add(this.clrB);
            this.panel1.Controls.Add(this.clrG);
            this.panel1.Controls.Add(this.clrR);
            this.panel1.Controls.Add(this.clrGr);
            this.panel1.Controls.Add(this.clrBl);
            this.panel1.Controls.Add(this.SizeNUD);
            this.panel1.Controls.Add(this.btnU);
            this.panel1.Controls.Add(this.btnI);
            this.panel1.Controls.Add(this.btnB);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(328, 26);
            this.panel1.TabIndex = 0;
            // 
            // btnLC
            // 
            this.btnLC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLC.Location = new System.Drawing.Point(303, 1);
            this.btnLC.Name = "btnLC";
            this.btnLC.Size = new System.Drawing.Size(22, 22);
            this.btnLC.TabIndex = 12;
            this.btnLC.TabStop = false;
            this.btnLC.Text = "a";
            this.toolTip1.SetToolTip(this.btnLC, "Устанавливает все не прописные (малые) буквы для выделенной области");
            this.btnLC.UseVisualStyleBackColor = true;
            this.btnLC.Click += new System.EventHandler(this.btnLC_Click);
            // 
            // btnUC
            // 
            this.btnUC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnUC.Location = new System.Drawing.Point(281, 1);
            this.btnUC.Name = "btnUC";
            this.btnUC.Size = new System.Drawing.Size(22, 22);
            this.btnUC.TabIndex = 11;
            this.btnUC.TabStop = false;
            this.btnUC.Text = "A";
            this.toolTip1.SetToolTip(this.btnUC, "Устанавливает все прописные (большие) буквы для выделенной области");
            this.btnUC.UseVisualStyleBackColor = true;
            this.btnUC.Click += new System.EventHandler(this.btnUC_Click);
            // 
            // clrOl
            // 
            this.clrOl.BackColor = System.Drawing.Color.Olive;
            this.clrOl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrOl.Location = new System.Drawing.Point(253, 1);
            this.clrOl.Name = "clrOl";
            this.clrOl.Size = new System.Drawing.Size(22, 22);
            this.clrOl.TabIndex = 10;
            this.clrOl.TabStop = false;
            this.toolTip1.SetToolTip(this.clrOl, "Устанавливает оливковый цвет шрифта для выделенной области");
            this.clrOl.UseVisualStyleBackColor = false;
            this.clrOl.Click += new System.EventHandler(this.clrOl_Click);
            // 
            // clrP
            // 
            this.clrP.BackColor = System.Drawing.Color.Purple;
            this.clrP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrP.Location = new System.Drawing.Point(231, 1);
            this.clrP.Name = "clrP";
            this.clrP.Size = new System.Drawing.Size(22, 22);
            this.clrP.TabIndex = 9;
            this.clrP.TabStop = false;
            this.toolTip1.SetToolTip(this.clrP, "Устанавливает пурпурный цвет шрифта для выделенной области");
            this.clrP.UseVisualStyleBackColor = false;
            this.clrP.Click += new System.EventHandler(this.clrP_Click);
            // 
            // clrB
            // 
            this.clrB.BackColor = System.Drawing.Color.Blue;
            this.clrB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrB.Location = new System.Drawing.Point(209, 1);
            this.clrB.Name = "clrB";
            this.clrB.Size = new System.Drawing.Size(22, 22);
            this.clrB.TabIndex = 8;
            this.clrB.TabStop = false;
            this.toolTip1.SetToolTip(this.clrB, "Устанавливает синий цвет шрифта для выделенной области");
            this.clrB.UseVisualStyleBackColor = false;
            this.clrB.Click += new System.EventHandler(this.clrB_Click);
            // 
            // clrG
            // 
            this.clrG.BackColor = System.Drawing.Color.LimeGreen;
            this.clrG.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrG.Location = new System.Drawing.Point(187, 1);
            this.clrG.Name = "clrG";
            this.clrG.Size = new System.Drawing.Size(22, 22);
            this.clrG.TabIndex = 7;
            this.clrG.TabStop = false;
            this.toolTip1.SetToolTip(this.clrG, "Устанавливает зелёный цвет шрифта для выделенной области");
            this.clrG.UseVisualStyleBackColor = false;
            this.clrG.Click += new System.EventHandler(this.clrG_Click);
            // 
            // clrR
            // 
            this.clrR.BackColor = System.Drawing.Color.Red;
            this.clrR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrR.Location = new System.Drawing.Point(165, 1);
            this.clrR.Name = "clrR";
            this.clrR.Size = new System.Drawing.Size(22, 22);
            this.clrR.TabIndex = 6;
            this.clrR.TabStop = false;
            this.toolTip1.SetToolTip(this.clrR, "Устанавливает красный цвет шрифта для выделенной области");
            this.clrR.UseVisualStyleBackColor = false;
            this.clrR.Click += new System.EventHandler(this.clrR_Click);
            // 
            // clrGr
            // 
            this.clrGr.BackColor = System.Drawing.Color.Gray;
            this.clrGr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrGr.Location = new System.Drawing.Point(143, 1);
            this.clrGr.Name = "clrGr";
            this.clrGr.Size = new System.Drawing.Size(22, 22);
            this.clrGr.TabIndex = 5;
            this.clrGr.TabStop = false;
            this.toolTip1.SetToolTip(this.clrGr, "Устанавливает серый цвет шрифта для выделенной области");
            this.clrGr.UseVisualStyleBackColor = false;
            this.clrGr.Click += new System.EventHandler(this.clrGr_Click);
            // 
            // clrBl
            // 
            this.clrBl.BackColor = System.Drawing.Color.Black;
            this.clrBl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.clrBl.Location = new System.Drawing.Point(121, 1);
            this.clrBl.Name = "clrBl";
            this.clrBl.Size = new System.Drawing.Size(22, 22);
            this.clrBl.TabIndex = 4;
            this.clrBl.TabStop = false;
            this.toolTip1.SetToolTip(this.clrBl, "Устанавливает черный цвет шрифта для выделенной области");
            this.clrBl.UseVisualStyleBackColor = false;
            this.clrBl.Click += new System.EventHandler(this.clrBl_Click);
            // 
            // SizeNUD
            // 
            this.SizeNUD.Location = new System.Drawing.Point(70, 2);
            this.SizeNUD.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.SizeNUD.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.SizeNUD.Name = "SizeNUD";
            this.SizeNUD.Size = new System.Drawing.Size(47, 20);
            this.SizeNUD.TabIndex = 3;
            this.SizeNUD.TabStop = false;
            this.toolTip1.SetToolTip(this.SizeNUD, "Устанавливает размер шрифта для выделенной области");
            this.SizeNUD.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.SizeNUD.ValueChanged += new System.EventHandler(this.SizeNUD_ValueChanged);
            // 
            // btnU
            // 
            this.btnU.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnU.Location = new System.Drawing.Point(46, 1);
            this.btnU.Name = "btnU";
            this.btnU.Size = new System.Drawing.Size(22, 22);
            this.btnU.TabIndex = 2;
            this.btnU.TabStop = false;
            this.btnU.Text = "П";
            this.toolTip1.SetToolTip(this.btnU, "Устанавливает/отменяет шрифт с подчеркиванием для выделенной области");
            this.btnU.UseVisualStyleBackColor = true;
            this.btnU.Click += new System.EventHandler(this.btnU_Click);
            // 
            // btnI
            // 
            this.btnI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnI.Location = new System.Drawing.Point(24, 1);
            this.btnI.Name = "btnI";
            this.btnI.Size = new System.Drawing.Size(22, 22);
            this.btnI.TabIndex = 1;
            this.btnI.TabStop = false;
            this.btnI.Text = "К";
            this.toolTip1.SetToolTip(this.btnI, "Устанавливает/отменяет шрифт курсивом для выделенной области");
            this.btnI.UseVisualStyleBackColor = true;
            this.btnI.Click += new System.EventHandler(this.btnI_Click);
            // 
            // btnB
            // 
            this.btnB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnB.Location = new System.Drawing.Point(2, 1);
            this.btnB.Name = "btnB";
            this.btnB.Size = new System.Drawing.Size(22, 22);
            this.btnB.TabIndex = 0;
            this.btnB.TabStop = false;
            this.btnB.Text = "Ж";
            this.toolTip1.SetToolTip(this.btnB, "Устанавливает/отменяет жирный шрифт для выделенной области");
            this.btnB.UseVisualStyleBackColor = true;
            this.btnB.Click += new System.EventHandler(this.btnB_Click);
            // 
            // RTB
            // 
            this.RTB.ContextMenuStrip = this.contextMenuStrip1;
            this.RTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB.Location = new System.Drawing.Point(0, 0);
            this.RTB.Name = "RTB";
            this.RTB.Size = new System.Drawing.Size(328, 72);
            this.RTB.TabIndex = 1;
            this.RTB.TabStop = false;
            this.RTB.Text = "";
            this.RTB.SelectionChanged += new System.EventHandler(this.RTB_SelectionChanged);
            this.RTB.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RTB_PreviewKeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cut,
            this.copy,
            this.paste});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(136, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // cut
            // 
            this.cut.Image = ((System.Drawing.Image)(resources.GetObject("cut.Image")));
            this.cut.Name = "cut";
            this.cut.Size = new System.Drawing.Size(135, 22);
            this.cut.Text = "Вырезать";
            this.cut.Click += new System.EventHandler(this.cut_Click);
            // 
            // copy
            // 
            this.copy.Image = ((System.Drawing.Image)(resources.GetObject("copy.Image")));
            this.copy.Name = "copy";
            this.copy.Size = new System.Drawing.Size(152, 22);
            this.copy.Text = "Копировать";
            this.copy.Click += new System.EventHandler(this.copy_Click);
            // 
            // paste
            // 
            this.paste.Image = ((System.Drawing.Image)(resources.GetObject("paste.Image")));
            this.paste.Name = "paste";
            this.paste.Size = new System.Drawing.Size(152, 22);
            this.paste.Text = "Вставить";
            this.paste.Click += new System.EventHandler(this.paste_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // RTFEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.RTB);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(330, 100);
            this.Name = "RTFEditor";
            this.Size = new System.Drawing.Size(328, 98);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SizeNUD)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RichTextBox RTB;
		private System.Windows.Forms.Button clrOl;
		private System.Windows.Forms.Button clrP;
		private System.Windows.Forms.Button clrB;
		private System.Windows.Forms.Button clrG;
		private System.Windows.Forms.Button clrR;
		private System.Windows.Forms.Button clrGr;
		private System.Windows.Forms.Button clrBl;
		private System.Windows.Forms.NumericUpDown SizeNUD;
		private System.Windows.Forms.Button btnU;
		private System.Windows.Forms.Button btnI;
		private System.Windows.Forms.Button btnB;
		private System.Windows.Forms.Button btnLC;
		private System.Windows.Forms.Button btnUC;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem cut;
		private System.Windows.Forms.ToolStripMenuItem copy;
		private System.Windows.Forms.ToolStripMenuItem paste;
		private System.Windows.Forms.Timer timer1;
	}
}
