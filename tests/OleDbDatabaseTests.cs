using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SettingPribors.Tests
{
    public class OleDbDatabaseTests
    {
        // The folders of the databases made by the tests: removed when the run ends (xunit.console unloads the tests' domain)
        static readonly List<string> made = new List<string>();

        static OleDbDatabaseTests()
        {
            // IOException from a locked folder is swallowed so the remaining folders are still
            // removed.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { lock (made) foreach (string dir in made) try { Directory.Delete(dir, true); } catch (IOException) { } };
        }

        // A fresh <name>.sar made the README's way: sqlite3 <file> ".read <name>.sql" in stubs/schema
        internal static string MakeDatabase(string name)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder. If no stubs/schema exists, root turns null at the
            // drive root and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(root, "stubs", "schema")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // A new folder per call, so no two tests share a database file.
            string dir = Path.Combine(Path.GetTempPath(), "SettingPribors.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            lock (made)
                made.Add(dir);
            string file = Path.Combine(dir, name + ".sar");
            // The file path is quoted because the temp path may hold spaces. The .sql name
            // resolves against the working directory.
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + file + "\" \".read " + name + ".sql\"");
            psi.WorkingDirectory = Path.Combine(root, "stubs", "schema");
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                // 20 seconds at most for sqlite3 to build the file.
                Assert.True(p.WaitForExit(20000));
                Assert.Equal(0, p.ExitCode);
            }
            return file;
        }
    }
}
