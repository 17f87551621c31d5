using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Ixtario.DataBase;
using Ixtario.Monitoring;
using Xunit;

namespace SettingPribors.Tests
{
    public class OleDbDatabaseTests
    {
        // A fresh <name>.sar made the README's way: sqlite3 <file> ".read <name>.sql" in stubs/schema
        internal static string MakeDatabase(string name)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "schema")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string dir = Path.Combine(Path.GetTempPath(), "SettingPribors.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name + ".sar");
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + file + "\" \".read " + name + ".sql\"");
            psi.WorkingDirectory = Path.Combine(root, "stubs", "schema");
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(20000));
                Assert.Equal(0, p.ExitCode);
            }
            return file;
        }

        [Fact]
        public void MonitoringObjectIsInsertedThenUpdatedInItsCategory()
        {
            AccessDatabase ldb = new AccessDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MakeDatabase("Monitoring"));
            Category cat = new Category(1, "Приборы", 1);
            cat.Classes.Add(new Category.ServerClass(2401, "Гранит"));
            cat.WriteCategory(ldb, 3);

            DateTime t = new DateTime(2026, 12, 10, 18, 30, 5);
            Ixtario.Monitoring.Object obj = new Ixtario.Monitoring.Object(17, 2401, "Гранит-8 'склад'", t, 1, "<b>Норма</b>", new byte[] { 1, 2, 3 });
            obj.WriteObject(ldb, 3);
            int id = obj.IDObject;

            obj.Caption = "Гранит-8 офис";
            obj.Status = 2;
            obj.StatusTime = t.AddHours(1);
            obj.Data = new byte[] { 9, 8 };
            obj.WriteObject(ldb, 3);

            DataTable rows = ldb.SelectTableQuery("Select * from [Object]");
            Assert.Single(rows.Rows);
            DataRow r = rows.Rows[0];
            Assert.Equal(id, obj.IDObject);
            Assert.Equal(id, (int)r["IDObject"]);
            Assert.Equal(cat.IDCategory, (int)r["IDCategory"]);
            Assert.True(cat.IDCategory > 0);
            Assert.Equal("Гранит-8 офис", r["Caption"]);
            Assert.Equal(2, (int)r["Status"]);
            Assert.Equal(t.AddHours(1), (DateTime)r["StatusTime"]);
            Assert.Equal(new byte[] { 9, 8 }, (byte[])r["Data"]);
            Assert.Equal("<b>Норма</b>", r["Html"]);
            Assert.Equal("Приборы", obj.GetCategoryName(ldb, 3));
        }
    }
}
