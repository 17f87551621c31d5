/*
 * Borderless splash window whose only content is a centred label filling it. It has no buttons or
 * close box, so the code that shows it must also close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SettingPribors
{
    /// <summary>
    /// Заставка на время загрузки программы (закрывается в Form1_Shown)
    /// </summary>
    public class FormLoad : Form
    {
        public FormLoad()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label.Text = "Настройка прибора Гранит\r\n\r\nЗагрузка...";
            this.Controls.Add(label);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Kept out of the taskbar, so the splash adds no taskbar entry.
            this.ShowInTaskbar = false;
            this.BackColor = Color.Silver;
            this.Size = new Size(360, 140);
        }
    }
}
