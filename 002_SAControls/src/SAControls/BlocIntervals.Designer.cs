namespace Ixtario.Controls
{
    partial class BlocIntervals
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmbTypeDay = new System.Windows.Forms.ComboBox();
            this.cmbDay = new System.Windows.Forms.ComboBox();
            this.cmbMonth = new System.Windows.Forms.ComboBox();
            this.cmbYear = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cmbTypeDay);
            this.flowLayoutPanel1.Controls.Add(this.cmbDay);
            this.flowLayoutPanel1.Controls.Add(this.cmbMonth);
            this.flowLayoutPanel1.Controls.Add(this.cmbYear);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(644, 21);
            this.flowLayoutPanel1.TabIndex = 0;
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
            this.cmbTypeDay.Location = new System.Drawing.Point(0, 0);
            this.cmbTypeDay.Margin = new System.Windows.Forms.Padding(0);
            this.cmbTypeDay.Name = "cmbTypeDay";
            this.cmbTypeDay.Size = new System.Drawing.Size(185, 21);
            this.cmbTypeDay.TabIndex = 8;
            this.cmbTypeDay.TabStop = false;
            this.cmbTypeDay.SelectedIndexChanged += new System.EventHandler(this.cmbTypeDay_SelectedIndexChanged);
            this.cmbTypeDay.VisibleChanged += new System.EventHandler(this.cmbTypeDay_SelectedIndexChanged);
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
            this.cmbDay.Location = new System.Drawing.Point(185, 0);
            this.cmbDay.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDay.Name = "cmbDay";
            this.cmbDay.Size = new System.Drawing.Size(120, 21);
            this.cmbDay.TabIndex = 9;
            this.cmbDay.TabStop = false;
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
            this.cmbMonth.Location = new System.Drawing.Point(305, 0);
            this.cmbMonth.Margin = new System.Windows.Forms.Padding(0);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new System.Drawing.Size(120, 21);
            this.cmbMonth.TabIndex = 10;
            this.cmbMonth.TabStop = false;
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
            this.cmbYear.Location = new System.Drawing.Point(425, 0);
            this.cmbYear.Margin = new System.Windows.Forms.Padding(0);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(120, 21);
            this.cmbYear.TabIndex = 11;
            this.cmbYear.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(3, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(809, 21);
            this.label1.TabIndex = 12;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(644, 67);
            this.panel1.TabIndex = 1;
            // 
            // BlocIntervals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(600, 50);
            this.Name = "BlocIntervals";
            this.Size = new System.Drawing.Size(644, 88);
            this.Enter += new System.EventHandler(this.BlocIntervals_Enter);
            this.Leave += new System.EventHandler(this.BlocIntervals_Leave);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox cmbTypeDay;
        private System.Windows.Forms.ComboBox cmbDay;
        private System.Windows.Forms.ComboBox cmbMonth;
        private System.Windows.Forms.ComboBox cmbYear;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
    }
}
