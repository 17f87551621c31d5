namespace Ixtario.Controls
{
    partial class TableShed
    {
        /// <summary> 
        /// Требуется переменная конструктора.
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
        /// Метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmbTypeDay = new System.Windows.Forms.ComboBox();
            this.cmbDay = new System.Windows.Forms.ComboBox();
            this.cmbMonth = new System.Windows.Forms.ComboBox();
            this.cmbYear = new System.Windows.Forms.ComboBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 40);
            this.panel1.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(103, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Удалить";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Добавить";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(855, 110);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.cmbTypeDay);
            this.panel3.Controls.Add(this.cmbDay);
            this.panel3.Controls.Add(this.cmbMonth);
            this.panel3.Controls.Add(this.cmbYear);
            this.panel3.Controls.Add(this.button4);
            this.panel3.Controls.Add(this.button3);
            this.panel3.Location = new System.Drawing.Point(4, 48);
            this.panel3.MaximumSize = new System.Drawing.Size(575, 56);
            this.panel3.MinimumSize = new System.Drawing.Size(575, 56);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(575, 56);
            this.panel3.TabIndex = 0;
            this.panel3.Visible = false;
            // 
            // cmbTypeDay
            // 
            this.cmbTypeDay.FormattingEnabled = true;
            this.cmbTypeDay.Items.AddRange(new object[] {
            "Рабочие дни",
            "Выходные дни",
            "Праздничные дни",
            "Понедельник",
            "Вторник",
            "Среда",
            "Четверг",
            "Пятница",
            "Суббота",
            "Воскресенье",
            "На дату"});
            this.cmbTypeDay.Location = new System.Drawing.Point(3, 3);
            this.cmbTypeDay.Name = "cmbTypeDay";
            this.cmbTypeDay.Size = new System.Drawing.Size(185, 21);
            this.cmbTypeDay.TabIndex = 0;
            this.cmbTypeDay.TabStop = false;
            this.cmbTypeDay.SelectedIndexChanged += new System.EventHandler(this.cmbTypeDay_SelectedIndexChanged);
            // 
            // cmbDay
            // 
            this.cmbDay.FormattingEnabled = true;
            this.cmbDay.Items.AddRange(new object[] {
            "Любое число",
            "1 число",
            "2 число",
            "3 число",
            "4 число",
            "5 число",
            "6 число",
            "7 число",
            "8 число",
            "9 число",
            "10 число",
            "11 число",
            "12 число",
            "13 число",
            "14 число",
            "15 число",
            "16 число",
            "17 число",
            "18 число",
            "19 число",
            "20 число",
            "21 число",
            "22 число",
            "23 число",
            "24 число",
            "25 число",
            "26 число",
            "27 число",
            "28 число",
            "29 число",
            "30 число",
            "31 число"});
            this.cmbDay.Location = new System.Drawing.Point(194, 3);
            this.cmbDay.Name = "cmbDay";
            this.cmbDay.Size = new System.Drawing.Size(120, 21);
            this.cmbDay.TabIndex = 0;
            this.cmbDay.TabStop = false;
            this.cmbDay.Visible = false;
            // 
            // cmbMonth
            // 
            this.cmbMonth.FormattingEnabled = true;
            this.cmbMonth.Items.AddRange(new object[] {
            "Любой месяц",
            "Январь месяц",
            "Февраль месяц",
            "Март месяц",
            "Апрель месяц",
            "Май месяц",
            "Июнь месяц",
            "Июль месяц",
            "Август месяц",
            "Сентябрь месяц",
            "Октябрь месяц",
            "Ноябрь месяц",
            "Декабрь месяц"});
            this.cmbMonth.Location = new System.Drawing.Point(320, 3);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new System.Drawing.Size(120, 21);
            this.cmbMonth.TabIndex = 0;
            this.cmbMonth.TabStop = false;
            this.cmbMonth.Visible = false;
            // 
            // cmbYear
            // 
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Items.AddRange(new object[] {
            "Любой год",
            "2001 год",
            "2002 год",
            "2003 год",
            "2004 год",
            "2005 год",
            "2006 год",
            "2007 год",
            "2008 год",
            "2009 год",
            "2010 год",
            "2011 год",
            "2012 год",
            "2013 год",
            "2014 год",
            "2015 год",
            "2016 год",
            "2017 год",
            "2018 год",
            "2019 год",
            "2020 год",
            "2021 год",
            "2022 год",
            "2023 год",
            "2024 год",
            "2025 год",
            "2026 год",
            "2027 год",
            "2028 год",
            "2029 год",
            "2030 год",
            "2031 год",
            "2032 год",
            "2033 год",
            "2034 год",
            "2035 год",
            "2036 год",
            "2037 год",
            "2038 год",
            "2039 год",
            "2040 год",
            "2041 год",
            "2042 год",
            "2043 год",
            "2044 год",
            "2045 год",
            "2046 год",
            "2047 год",
            "2048 год",
            "2049 год",
            "2050 год",
            "2051 год",
            "2052 год",
            "2053 год",
            "2054 год",
            "2055 год",
            "2056 год",
            "2057 год",
            "2058 год",
            "2059 год",
            "2060 год"});
            this.cmbYear.Location = new System.Drawing.Point(446, 3);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(120, 21);
            this.cmbYear.TabIndex = 0;
            this.cmbYear.TabStop = false;
            this.cmbYear.Visible = false;
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(491, 29);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = "Отмена";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button3.Location = new System.Drawing.Point(410, 29);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 0;
            this.button3.Text = "Ok";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // TableShed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "TableShed";
            this.Size = new System.Drawing.Size(855, 150);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ComboBox cmbTypeDay;
        private System.Windows.Forms.ComboBox cmbDay;
        private System.Windows.Forms.ComboBox cmbMonth;
        private System.Windows.Forms.ComboBox cmbYear;
    }
}
