namespace Ixtario.Controls
{
    partial class BoundEditor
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
            lblUp = new System.Windows.Forms.Label();
            lblDown = new System.Windows.Forms.Label();
            ActUp = new System.Windows.Forms.ComboBox();
            ActDown = new System.Windows.Forms.ComboBox();
            SendUp = new System.Windows.Forms.ComboBox();
            SendDown = new System.Windows.Forms.ComboBox();
            textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblUp
            // 
            lblUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblUp.BackColor = System.Drawing.Color.Transparent;
            lblUp.Location = new System.Drawing.Point(332, 99);
            lblUp.Name = "lblUp";
            lblUp.Size = new System.Drawing.Size(266, 12);
            lblUp.TabIndex = 7;
            lblUp.Text = "Реакция на повышение выше порогового уровня";
            lblUp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDown
            // 
            lblDown.BackColor = System.Drawing.Color.Transparent;
            lblDown.Location = new System.Drawing.Point(3, 99);
            lblDown.Name = "lblDown";
            lblDown.Size = new System.Drawing.Size(266, 13);
            lblDown.TabIndex = 6;
            lblDown.Text = "Реакция на понижение ниже порогового уровня";
            lblDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ActUp
            // 
            ActUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ActUp.BackColor = System.Drawing.SystemColors.Control;
            ActUp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ActUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ActUp.FormattingEnabled = true;
            ActUp.Items.AddRange(new object[] {
            "Нет реакции",
            "Включить",
            "Отключить"});
            ActUp.Location = new System.Drawing.Point(468, 114);
            ActUp.Name = "ActUp";
            ActUp.Size = new System.Drawing.Size(130, 21);
            ActUp.TabIndex = 4;
            ActUp.SelectedIndexChanged += new System.EventHandler(this.ActUp_SelectedIndexChanged);
            ActUp.DropDownClosed += new System.EventHandler(this.CBDropDownClosed);
            // 
            // ActDown
            // 
            ActDown.BackColor = System.Drawing.SystemColors.Control;
            ActDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ActDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ActDown.FormattingEnabled = true;
            ActDown.Items.AddRange(new object[] {
            "Нет реакции",
            "Включить",
            "Отключить"});
            ActDown.Location = new System.Drawing.Point(139, 114);
            ActDown.Name = "ActDown";
            ActDown.Size = new System.Drawing.Size(130, 21);
            ActDown.TabIndex = 2;
            ActDown.SelectedIndexChanged += new System.EventHandler(this.ActDown_SelectedIndexChanged);
            ActDown.DropDownClosed += new System.EventHandler(this.CBDropDownClosed);
            // 
            // SendUp
            // 
            SendUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            SendUp.BackColor = System.Drawing.SystemColors.Control;
            SendUp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            SendUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            SendUp.FormattingEnabled = true;
            SendUp.Items.AddRange(new object[] {
            "Не отправлять",
            "Норма",
            "Внимание",
            "Критическое значение"});
            SendUp.Location = new System.Drawing.Point(332, 114);
            SendUp.Name = "SendUp";
            SendUp.Size = new System.Drawing.Size(130, 21);
            SendUp.TabIndex = 3;
            SendUp.SelectedIndexChanged += new System.EventHandler(this.SendUp_SelectedIndexChanged);
            SendUp.DropDownClosed += new System.EventHandler(this.CBDropDownClosed);
            // 
            // SendDown
            // 
            SendDown.BackColor = System.Drawing.SystemColors.Control;
            SendDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            SendDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            SendDown.FormattingEnabled = true;
            SendDown.Items.AddRange(new object[] {
            "Не отправлять",
            "Норма",
            "Внимание",
            "Критическое значение"});
            SendDown.Location = new System.Drawing.Point(3, 114);
            SendDown.Name = "SendDown";
            SendDown.Size = new System.Drawing.Size(130, 21);
            SendDown.TabIndex = 1;
            SendDown.SelectedIndexChanged += new System.EventHandler(this.SendDown_SelectedIndexChanged);
            SendDown.DropDownClosed += new System.EventHandler(this.CBDropDownClosed);
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.SystemColors.Control;
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            textBox1.Location = new System.Drawing.Point(6, 121);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(94, 10);
            textBox1.TabIndex = 0;
            // 
            // BoundEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(lblUp);
            this.Controls.Add(lblDown);
            this.Controls.Add(ActUp);
            this.Controls.Add(ActDown);
            this.Controls.Add(SendUp);
            this.Controls.Add(SendDown);
            this.Controls.Add(textBox1);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(600, 140);
            this.Name = "BoundEditor";
            this.Size = new System.Drawing.Size(600, 140);
            this.Load += new System.EventHandler(this.BoundEditor_Load);
            this.FontChanged += new System.EventHandler(this.BoundEditor_FontChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BoundEditor_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BoundEditor_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.BoundEditor_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BoundEditor_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BoundEditor_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BoundEditor_MouseUp);
            this.Resize += new System.EventHandler(this.BoundEditor_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUp;
        private System.Windows.Forms.Label lblDown;
        private System.Windows.Forms.ComboBox ActUp;
        private System.Windows.Forms.ComboBox ActDown;
        private System.Windows.Forms.ComboBox SendUp;
        private System.Windows.Forms.ComboBox SendDown;
        private System.Windows.Forms.TextBox textBox1;
        }
    }
