using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;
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
    

        static FieldInfo Field(string name)
        {
            return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static string Cell(vDataGridView dgv, int row, HierarchyItem column)
        {
            return Convert.ToString(dgv.CellsArea.GetCellValue(dgv.RowsHierarchy.Items[row], column));
        }

        // findPort calls ChangeConfig when the read queue is empty: the memory read from the panel goes into the grids
        [Fact]
        public void ConfigurationReadFromThePanelFillsTheGrids()
        {
            Form1 form = new Form1(new string[0]);
            try
            {
                Type connType = Field("connIntegr").FieldType;
                object conn = Activator.CreateInstance(connType, Ixtario.SupportClass.Func.GetConnectionString(OleDbDatabaseTests.MakeDatabase("Integrity")));
                connType.GetMethod("Open").Invoke(conn, null);
                Field("connIntegr").SetValue(form, conn);
                Field("countZone").SetValue(form, 4);
                byte[] data = new byte[3632];
                data[3200] = 2;          // ПЦН1: замкнут, если тревога
                data[3072 + 4 * 2] = 0x30; // зона 3: охранная
                Field("dataSettings").SetValue(form, data);

                typeof(Form1).GetMethod("ChangeConfig", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

                vDataGridView gen = (vDataGridView)Field("DGVGenParamm").GetValue(form);
                Assert.Equal(18, gen.RowsHierarchy.Items.Count);
                Assert.Equal("Замкнут, если тревога", Cell(gen, 0, gen.ColumnsHierarchy.Items[0]));
                vDataGridView zones = (vDataGridView)Field("DGVSHParamm").GetValue(form);
                Assert.Equal(4, zones.RowsHierarchy.Items.Count);
                Assert.Equal(7, zones.ColumnsHierarchy.Items[2].Items.Count);
                Assert.Equal("Пожарная", Cell(zones, 0, zones.ColumnsHierarchy.Items[0]));
                Assert.Equal("Охранная", Cell(zones, 2, zones.ColumnsHierarchy.Items[0]));
                vDataGridView partitions = (vDataGridView)Field("DGVPartition").GetValue(form);
                Assert.Equal(4, partitions.RowsHierarchy.Items.Count);
                Assert.Equal(4, partitions.ColumnsHierarchy.Items.Count);
                vDataGridView komm = (vDataGridView)Field("DGVKomm1").GetValue(form);
                Assert.Equal("Количество SIM", komm.RowsHierarchy.Items[0].Caption);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
