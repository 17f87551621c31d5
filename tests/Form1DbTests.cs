using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixtario.SupportClass;
using Xunit;

namespace SettingPribors.Tests
{
    // Ответы на модальные окна, которые Form1 открывает (ShowDialog, MessageBox): таймер в очереди сообщений
    // находит открытое модальное окно и отвечает на него очередным ответом; по истечении срока закрывает все.
    sealed class Dialogs : IDisposable
    {
        readonly Queue<Func<Form, bool>> answers;
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Timer timer = new Timer();
        readonly DateTime deadline = DateTime.Now.AddSeconds(30);
        public readonly List<string> Shown = new List<string>();

        public Dialogs(params Func<Form, bool>[] answers)
        {
            this.answers = new Queue<Func<Form, bool>>(answers);
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Modal || !f.Visible)
                    continue;
                if (seen.Add(f))
                    Shown.Add(f.GetType().Name + ": " + Text(f));
                if (answers.Count != 0 && answers.Peek()(f))
                    answers.Dequeue();
                else if (DateTime.Now > deadline)
                    f.DialogResult = DialogResult.Abort;
            }
        }

        // текст окна сообщения (MessageBox) или заголовок формы
        public static string Text(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi != null ? (string)fi.GetValue(f) : f.Text;
        }

        public static Func<Form, bool> Answer<T>(Action<T> fill) where T : Form
        {
            return f => { if (!(f is T)) return false; fill((T)f); return true; };
        }

        // окно сообщения: нажать кнопку с результатом r
        public static Func<Form, bool> Message(DialogResult r)
        {
            return f => { if (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) == null) return false; f.DialogResult = r; return true; };
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    public class Form1DbTests
    {
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, NP).GetValue(o);
        }

        // папка с базами Integrity, Graphical, Archive, сделанными из схемы (README)
        static string MakeDbFolder()
        {
            string dir = Path.GetDirectoryName(OleDbDatabaseTests.MakeDatabase("Integrity"));
            foreach (string name in new[] { "Graphical", "Archive" })
                File.Move(OleDbDatabaseTests.MakeDatabase(name), Path.Combine(dir, name + ".sar"));
            return dir;
        }

        // выборка из базы папки dir (Integrity, Graphical, Archive) через ту же OleDb, что у программы
        static DataView Query(string dir, string db, string sql)
        {
            Type type = typeof(Granit).GetMethod("fillFieldInDB").GetParameters()[0].ParameterType;
            using (IDisposable conn = (IDisposable)Activator.CreateInstance(type, Func.GetConnectionString(Path.Combine(dir, db + ".sar"))))
            {
                type.GetMethod("Open").Invoke(conn, null);
                return (DataView)typeof(Func).GetMethod("getSelectDb").Invoke(null, new object[] { conn, sql });
            }
        }

        // Form1, как его создаёт Program, показанный на экране
        static Form1 Start()
        {
            Form1 f = new Form1(new string[0]);
            f.Show();
            Application.DoEvents();
            return f;
        }

        static void Close(Form1 f)
        {
            using (new Dialogs(Dialogs.Message(DialogResult.OK)))
                f.Close();
        }

        static List<string> Click(Form1 f, string item, params Func<Form, bool>[] answers)
        {
            using (Dialogs d = new Dialogs(answers))
            {
                Field<ToolStripItem>(f, item).PerformClick();
                Application.DoEvents();
                return d.Shown;
            }
        }

        static List<string> SelectDb(Form1 f, string dir, params Func<Form, bool>[] more)
        {
            return Click(f, "tsmSelectDB", new[] { Dialogs.Answer<FormSelectDB>(s => { s._dir = dir; s.DialogResult = DialogResult.OK; }) }.Concat(more).ToArray());
        }

        [Fact]
        public void SelectDatabaseChecksTheVersionAndIsUsedAgainAtTheNextStart()
        {
            string dir = MakeDbFolder();
            string old = MakeDbFolder();
            Query(old, "Archive", "update PCNdb set dbVer = 620");
            Form1 f = Start();
            Assert.Equal(new[] { "FormSelectDB: Выбор базы данных" }, SelectDb(f, dir));
            Assert.EndsWith(dir, f.Text);
            // база АРМ старее 6.3.0 (хотя бы одна из трёх) не принимается и не запоминается
            Assert.Equal(new[] { "FormSelectDB: Выбор базы данных", "MessageBoxForm: Необходимо подключиться к базе АРМ Инженера не ниже версии 6.3.0" },
                SelectDb(f, old, Dialogs.Message(DialogResult.OK)));
            Assert.False(Field<ToolStrip>(f, "toolStrip2").Enabled);
            Close(f);

            Form1 g = Start();
            Assert.EndsWith(dir, g.Text);
            Close(g);
        }
    }
}
