using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixtario;
using Ixtario.Controls;
using Ixtario.Monitoring;
using Xunit;

namespace SettingPribors.Tests
{
    public class ControlsTests
    {
        // события мыши так, как их передаёт окно
        static void Mouse(Control c, string on, int x, int y, int clicks = 1, MouseButtons b = MouseButtons.Left)
        {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(b, clicks, x, y, 0) });
        }

        static Form Host(Control c, int w, int h)
        {
            Form f = new Form { ClientSize = new Size(w, h) };
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            Application.DoEvents();
            return f;
        }

        static Bitmap Picture(Control c)
        {
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
            return b;
        }

        [Fact]
        public void TableShedReturnsTheEditedScheduleAsItsDataTable()
        {
            TableShed ts = new TableShed();
            using (Form f = Host(ts, 900, 300))
            {
                ts.AddShablon(7, "Охрана", 3, true);
                DataTable stored = new DataTable();
                for (int i = 0; i < 8; i++) stored.Columns.Add("", i == 4 ? typeof(long) : i == 7 ? typeof(bool) : typeof(int));
                stored.Rows.Add((int)enumTypeDay.WorkDay, -1, -1, -1, 7L, 480, 720, true);
                stored.Rows.Add((int)enumTypeDay.WorkDay, -1, -1, -1, 7L, 780, 1080, true);
                ts.AddIntervals(stored);
                Application.DoEvents();

                DataTable all = ts.GetIntervals(true);
                Assert.Equal(2, all.Rows.Count);
                Assert.Equal((int)enumEdit.Old, all.Rows[0][8]);
                Assert.Equal(0, ts.GetIntervals(false).Rows.Count);

                // двойной клик в 20:00 добавляет час, перетаскивание сдвигает 8:00-12:00 на полчаса
                IntEditor ie = FindEditor(ts);
                ie.Refresh();
                int otstup = 130, y = ie.Height - 5;
                Mouse(ie, "OnMouseDoubleClick", otstup + 480 + 2, y, 2);
                Mouse(ie, "OnMouseDown", otstup + 240, y);
                Mouse(ie, "OnMouseMove", otstup + 252, y);
                Mouse(ie, "OnMouseUp", otstup + 252, y);

                DataTable changed = ts.GetIntervals(false);
                Assert.Equal(2, changed.Rows.Count);
                Assert.Contains(changed.Rows.Cast<DataRow>(), r => (int)r[5] == 510 && (int)r[6] == 750 && (int)r[8] == (int)enumEdit.Modify);
                Assert.Contains(changed.Rows.Cast<DataRow>(), r => (int)r[5] == 1200 && (int)r[6] == 1260 && (int)r[8] == (int)enumEdit.New
                                                            && (int)r[0] == (int)enumTypeDay.WorkDay && (long)r[4] == 7L && (bool)r[7]);
            }
        }

        static IntEditor FindEditor(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is IntEditor) return (IntEditor)x;
                IntEditor ie = FindEditor(x);
                if (ie != null) return ie;
            }
            return null;
        }
    }
}
