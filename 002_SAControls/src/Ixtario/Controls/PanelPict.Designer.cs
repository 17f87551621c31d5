namespace Ixtario.Controls
{
    partial class PanelPict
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
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 400;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PanelPict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "PanelPict";
            this.Size = new System.Drawing.Size(831, 541);
            this.toolTip1.SetToolTip(this, "(Номер - [Текст]) Наименование, Тип");
            this.BackColorChanged += new System.EventHandler(this.PanelPict_BackColorChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelPict_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PanelPict_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelPict_MouseDoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelPict_MouseMove);
            this.Resize += new System.EventHandler(this.PanelPict_Resize);

            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
    }
}
