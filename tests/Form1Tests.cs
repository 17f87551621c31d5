using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using Xunit;

namespace SettingPribors.Tests
{
    public class Form1Tests
    {
        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    return (T)c;
                T inner = Find<T>(c);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        // Program.Main: Application.Run(new Form1(args)) — the window is made and shown, findPort starts
        [Fact]
        public void MainWindowOpensWithItsTabsAndLooksForThePanel()
        {
            Form1 form = new Form1(new string[0]);
            Thread tr = null;
            try
            {
                form.Show();
                Stopwatch sw = Stopwatch.StartNew();
                FieldInfo trField = typeof(Form1).GetField("tr", BindingFlags.NonPublic | BindingFlags.Instance);
                while (sw.ElapsedMilliseconds < 10000 && (tr = (Thread)trField.GetValue(form)) == null)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                Assert.NotNull(tr);
                Assert.True(tr.IsAlive);
                Assert.Equal("findPort", tr.Name);
                TabControl tabs = Find<vTabControl>(form);
                List<string> names = new List<string>();
                foreach (TabPage page in tabs.TabPages)
                    names.Add(page.Text);
                Assert.Equal(new[] { "Основные настройки", "Зоны", "Ключи", "Радиоустройства", "Коммуникаторы", "Карты", "Состояния" }, names);
                Assert.True(form.Visible);
            }
            finally
            {
                if (tr != null)
                {
                    tr.Abort();
                    Assert.True(tr.Join(10000));
                }
                form.Dispose();
            }
        }
    }
}
