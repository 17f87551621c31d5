using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using Xunit;

namespace SettingPribors.Tests
{
    /// <summary>
    /// Меню "Сервис", "Помощь", "Файл - Выход" и "Конфигурация" главного окна, запущенного как в Program.
    /// Модальные окна программы отвечает таймер теста (Answers).
    /// </summary>
    public class Form1ServiceTests
    {
        [Fact]
        public void UpdateCheckAnswersNewerAndSameVersion()
        {
            List<string> requests = new List<string>();
            string body = "";
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Thread serve = new Thread(delegate ()
            {
                try
                {
                    while (true)
                        using (TcpClient c = server.AcceptTcpClient())
                        {
                            NetworkStream s = c.GetStream();
                            StreamReader r = new StreamReader(s, Encoding.ASCII);
                            string line = r.ReadLine();
                            lock (requests) requests.Add(line);
                            while (!string.IsNullOrEmpty(line))
                                line = r.ReadLine();
                            byte[] b = Encoding.ASCII.GetBytes(body);
                            byte[] h = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                            s.Write(h, 0, h.Length);
                            s.Write(b, 0, b.Length);
                        }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            serve.IsBackground = true;
            serve.Start();

            // адрес сайта в коде постоянный: запрос уходит через прокси http_proxy на этой машине
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            try
            {
                using (Session ses = new Session(null))
                {
                    int vers = (int)typeof(Form1).GetField("versProgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ses.f);

                    body = (vers + 1) + "\r\nSettingPribors_new.exe\r\nSettingPribors_new.7z";
                    MsBox newer = ClickAndFind<MsBox>(ses.f, "Сервис", "Проверка обновлений");
                    Assert.StartsWith("Доступна новая версия программы.", newer._text);
                    Assert.True(newer._isReff);
                    Assert.Equal("http://vendor-site.example/soft/SettingPribors_new.exe", newer._reff1);
                    Assert.Equal("http://vendor-site.example/soft/SettingPribors_new.7z", newer._reff2);
                    newer.Close();

                    body = vers + "\r\nSettingPribors.exe\r\nSettingPribors.7z";
                    MsBox same = ClickAndFind<MsBox>(ses.f, "Сервис", "Проверка обновлений");
                    Assert.Equal("На вашем компьютере установлена последняя версия программы.", same._text);
                    Assert.False(same._isReff);
                    same.Close();
                }
                Assert.Equal(2, requests.Count);
                Assert.All(requests, r => Assert.StartsWith("GET http://vendor-site.example/soft/soft_granit_version.txt HTTP/", r));
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("http_proxy", null);
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            }
        }

        [Fact]
        public void AboutOpensTheAboutWindow()
        {
            Form1 f = StartForm1();
            try
            {
                About about = ClickAndFind<About>(f, "Помощь", "О программе");
                Assert.Equal("О программе", about.Text);
                Assert.True(about.Visible);
                about.Close();
            }
            finally
            {
                CloseForm1(f);
            }
        }

        [Fact]
        public void ConfigurationMenuSelectsItsTab()
        {
            // Гранит-8Р: коммуникаторы GT и IP, радиорасширитель - все вкладки доступны
            using (Session ses = new Session("003852313032307E00007300007A000000"))
            {
                // конфигурация считана из прибора (Файл - Считать из прибора): вкладки заполнены, меню доступно
                Menu(ses.f, "Файл", "Считать из прибора").PerformClick();
                Assert.True(Pump(() => Available(ses.f, "Конфигурация", "Коммуникатор") && Available(ses.f, "Конфигурация", "Состояния"), 60000), Status(ses.f));
                vTabControl tabs = (vTabControl)Find(ses.f, c => c is vTabControl && ((vTabControl)c).TabCount == 7);
                Control btUpdate = Find(ses.f, c => c.Name == "btUpdate");
                string[,] items = {
                    { "Зоны", "Зоны" }, { "Ключи", "Ключи" }, { "Радиоустройства", "Радиоустройства" },
                    { "Коммуникатор", "Коммуникаторы" }, { "Состояния", "Состояния" }, { "Основные настройки", "Основные настройки" } };
                for (int i = 0; i < items.GetLength(0); i++)
                {
                    Menu(ses.f, "Конфигурация", items[i, 0]).PerformClick();
                    Pump(() => false, 100);
                    Assert.Equal(items[i, 1], tabs.SelectedTab.Text);
                    // кнопка обновления состояний - только на вкладке состояний
                    Assert.Equal(items[i, 0] == "Состояния", btUpdate.Visible);
                }
            }
        }

        [Fact]
        public void ExitAsksThenClosesTheDatabasesAndEndsThePortThread()
        {
            using (Session ses = new Session(null))
            {
                Form1 f = ses.f;
                Thread tr = (Thread)typeof(Form1).GetField("tr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                IDbConnection connIntegr = (IDbConnection)typeof(Form1).GetField("connIntegr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                Assert.Equal(ConnectionState.Open, connIntegr.State);
                List<string> asked = new List<string>();

                // "Отмена": программа остаётся
                using (new Answers(d => { asked.Add(Texts(d)); return Press(d, d.CancelButton); }))
                    Menu(f, "Файл", "Выход").PerformClick();
                Assert.Contains("Вы действительно хотите закрыть программу?", asked[0]);
                Assert.False(f.IsDisposed);
                Assert.True(tr.IsAlive);

                // "OK": окно закрыто, базы закрыты, поток обмена с прибором завершён
                using (new Answers(d => { asked.Add(Texts(d)); return Press(d, d.AcceptButton); }))
                    Menu(f, "Файл", "Выход").PerformClick();
                Pump(() => f.IsDisposed, 5000);
                Assert.Equal(2, asked.Count);
                Assert.True(f.IsDisposed);
                Assert.Equal(ConnectionState.Closed, connIntegr.State);
                Assert.True(tr.Join(5000));
            }
        }

        [Fact]
        public void WriteSoftRunsFupdateOnThePanelPortAndFindsThePanelAgain()
        {
            // программа проверяет файл Application.StartupPath + "\\fupdate.exe" (вне Windows без MONO_IOMAP - имя с "\\"),
            // а Process.Start в Mono запускает его с "/" вместо "\\": стенд-ин кладётся по обоим путям
            string[] fupdate = { Application.StartupPath + "\\fupdate.exe", Path.Combine(Application.StartupPath, "fupdate.exe") };
            bool placed = false;
            using (Session ses = new Session(null))
            {
                string soft = Path.Combine(ses.dir, "granit8.hex");
                File.WriteAllText(soft, ":020000040000FA\r\n:00000001FF\r\n");
                try
                {
                    // без fupdate.exe рядом с программой - сообщение
                    List<string> said = new List<string>();
                    if (!File.Exists(fupdate[0]))
                    {
                        using (new Answers(d => { said.Add(Texts(d)); return Press(d, d.AcceptButton); }))
                            Menu(ses.f, "Сервис", "Перепрошить прибор").PerformClick();
                        Assert.Contains("Файл fupdate.exe не найден в папке", said[0]);
                        placed = true;
                        foreach (string path in fupdate.Distinct())
                            File.Copy(Path.Combine(Here, "fupdate.exe"), path, true);
                    }

                    // WriteSoft: поток обмена остановлен, выбор файла, запуск fupdate.exe на порту прибора, закрытие
                    FieldInfo trField = typeof(Form1).GetField("tr", BindingFlags.NonPublic | BindingFlags.Instance);
                    Thread before = (Thread)trField.GetValue(ses.f);
                    bool stopped = false;
                    string result = null;
                    using (new Answers(d =>
                    {
                        if (d is WriteSoft)
                        {
                            stopped = !before.IsAlive;
                            string state = Texts(d);
                            if (state.Contains("Выберите файл прошивки."))
                                return Press(d, Find(d, c => c.Text == "Выбрать файл и записать"));
                            if (state.Contains("Идет запись прошивки"))
                                return false;
                            result = state;
                            return Press(d, d.CancelButton);
                        }
                        if (d.AcceptButton != null && d.GetType().Name == "DialogForm")
                        {
                            Control name = Find(d, c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                            if (name.Text == soft)
                                return false;
                            name.Text = soft;
                            return Press(d, d.AcceptButton);
                        }
                        return false;
                    }))
                        Menu(ses.f, "Сервис", "Перепрошить прибор").PerformClick();
                    Assert.NotNull(result);
                    Assert.Contains("Прибор на порту " + ses.port, result);
                    Assert.Contains("Прошивка записана.", result);
                    Assert.True(stopped);

                    // новый поток обмена снова находит прибор
                    Assert.NotSame(before, trField.GetValue(ses.f));
                    Assert.True(((Thread)trField.GetValue(ses.f)).IsAlive);
                    Assert.True(Pump(() => Status(ses.f).Contains("обнаружен на " + ses.port), 20000), Status(ses.f));
                }
                finally
                {
                    if (placed)
                        foreach (string path in fupdate)
                            File.Delete(path);
                }
            }
        }

        /// <summary>
        /// Программа с выбранной базой (Файл - Выбрать базу, базы из stubs/schema) и найденным прибором (stubs/Panel):
        /// так пользователю доступны меню "Сервис" и "Конфигурация". conf.ini программы восстанавливается в конце.
        /// </summary>
        sealed class Session : IDisposable
        {
            public readonly string dir;
            public readonly string port;
            public readonly Form1 f;
            readonly Process panel;
            // прочие сообщения программы по ходу работы (например, о коммуникаторе после чтения): "Да"/"OK"
            readonly Answers others = new Answers(d => Press(d, d.AcceptButton), 600);
            readonly string conf = Path.Combine(Application.StartupPath, "conf.ini");
            readonly byte[] confSaved;

            public Session(string meta)
            {
                confSaved = File.Exists(conf) ? File.ReadAllBytes(conf) : null;
                File.Delete(conf);
                dir = Path.GetDirectoryName(OleDbDatabaseTests.MakeDatabase("Integrity"));
                foreach (string name in new[] { "Graphical", "Archive" })
                    File.Move(OleDbDatabaseTests.MakeDatabase(name), Path.Combine(dir, name + ".sar"));
                try
                {
                    panel = StartPanel(Path.Combine(Here, "GranitPanel.exe"), Path.Combine(dir, "panel.bin"), meta, out port);
                    f = StartForm1();
                    using (new Answers(d => { if (!(d is FormSelectDB)) return false; ((FormSelectDB)d)._dir = dir; d.DialogResult = DialogResult.OK; return true; }))
                        Menu(f, "Файл", "Выбрать базу").PerformClick();
                    Assert.True(Pump(() => Status(f).Contains("обнаружен на " + port) && Status(f).Contains("Версия прибора - ") && Available(f, "Сервис", "Проверка обновлений"), 20000), Status(f));
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            public void Dispose()
            {
                try
                {
                    if (f != null)
                        CloseForm1(f);
                }
                finally
                {
                    others.Dispose();
                    if (panel != null)
                        StopPanel(panel);
                    if (confSaved != null)
                        File.WriteAllBytes(conf, confSaved);
                    else
                        File.Delete(conf);
                    Directory.Delete(dir, true);
                }
            }
        }

        static string Here
        {
            get { return Path.GetDirectoryName(new Uri(typeof(Form1ServiceTests).Assembly.CodeBase).LocalPath); }
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>Главное окно как в Program.Main: new Form1(args), показанное и с запущенным потоком порта.</summary>
        static Form1 StartForm1()
        {
            Form1 f = new Form1(new string[0]);
            f.Show();
            Pump(() => typeof(Form1).GetField("tr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) != null, 10000);
            return f;
        }

        /// <summary>Выход с ответом "OK" на вопрос программы (поток порта завершается).</summary>
        static void CloseForm1(Form1 f)
        {
            if (f.IsDisposed)
                return;
            using (new Answers(d => Press(d, d.AcceptButton)))
                f.Close();
            Pump(() => f.IsDisposed, 5000);
        }

        /// <summary>Пункт главного меню; пользователь может его выбрать, только если меню и пункт доступны.</summary>
        static ToolStripMenuItem Menu(Form f, string menu, string item)
        {
            Assert.True(Available(f, menu, item), menu + " - " + item + ": пункт недоступен");
            return MenuItems(f, menu, item)[1];
        }

        static bool Available(Form f, string menu, string item)
        {
            return MenuItems(f, menu, item).All(i => i.Enabled);
        }

        static ToolStripMenuItem[] MenuItems(Form f, string menu, string item)
        {
            MenuStrip ms = (MenuStrip)Find(f, c => c is MenuStrip);
            ToolStripMenuItem top = ms.Items.OfType<ToolStripMenuItem>().First(i => i.Text == menu);
            return new[] { top, top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item) };
        }

        /// <summary>Пункт меню, после которого открывается немодальное окно T.</summary>
        static T ClickAndFind<T>(Form1 f, string menu, string item) where T : Form
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Menu(f, menu, item).PerformClick();
            T found = null;
            Pump(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault(x => !before.Contains(x))) != null, 10000);
            Assert.NotNull(found);
            return found;
        }

        static string Status(Form1 f)
        {
            StatusStrip ss = (StatusStrip)Find(f, c => c is StatusStrip);
            return string.Join(" | ", ss.Items.Cast<ToolStripItem>().Select(i => i.Text));
        }

        static Control Find(Control root, Func<Control, bool> match)
        {
            if (match(root))
                return root;
            foreach (Control c in root.Controls)
            {
                Control r = Find(c, match);
                if (r != null)
                    return r;
            }
            return null;
        }

        /// <summary>Тексты окна: надписи его контролов; у MessageBox Mono текст рисуется самим окном (msgbox_text).</summary>
        static string Texts(Control root)
        {
            StringBuilder sb = new StringBuilder();
            FieldInfo msg = root.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (msg != null)
                sb.Append(msg.GetValue(root)).Append('\n');
            foreach (Control c in root.Controls)
                sb.Append(c.Text).Append('\n').Append(Texts(c));
            return sb.ToString();
        }

        /// <summary>Нажатие кнопки окна после выхода из обработчика таймера (вложенный модальный цикл не блокирует таймер).</summary>
        static bool Press(Form d, object button)
        {
            Button b = button as Button;
            if (b == null)
                return false;
            d.BeginInvoke(new MethodInvoker(b.PerformClick));
            return true;
        }

        static bool Pump(Func<bool> until, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (true)
            {
                Application.DoEvents();
                if (until())
                    return true;
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Ответы на модальные окна: таймер находит верхнее открытое модальное окно и передаёт его обработчику,
        /// один раз на каждое состояние окна (его тексты); окно, на которое не ответили за 30 с, закрывается,
        /// чтобы тест не зависал.
        /// </summary>
        sealed class Answers : IDisposable
        {
            static readonly List<Answers> active = new List<Answers>();
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            readonly DateTime end;
            readonly HashSet<string> answered = new HashSet<string>();
            public readonly List<string> Said = new List<string>();

            public Answers(Func<Form, bool> answer, int seconds = 30)
            {
                end = DateTime.Now.AddSeconds(seconds);
                active.Add(this);
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    // отвечает последний созданный
                    if (active[active.Count - 1] != this)
                        return;
                    Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                    if (d == null)
                        return;
                    string key = d.GetHashCode() + "\n" + Texts(d);
                    if (DateTime.Now > end)
                        d.BeginInvoke(new MethodInvoker(d.Close));
                    else if (!answered.Contains(key) && answer(d))
                    {
                        answered.Add(key);
                        Said.Add(Texts(d));
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                active.Remove(this);
                timer.Stop();
                timer.Dispose();
            }
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>Стенд-ин прибора (stubs/Panel) на псевдотерминале; порт - ссылка, которую он назвал.</summary>
        static Process StartPanel(string exe, string memory, string meta, out string port)
        {
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + exe + "\" " + (meta != null ? "-meta " + meta + " " : "") + "\"" + memory + "\"");
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            Process p = Process.Start(si);
            string line = null;
            Thread rd = new Thread(() => line = p.StandardOutput.ReadLine());
            rd.Start();
            if (!rd.Join(20000) || line == null || !line.StartsWith("GranitPanel: "))
            {
                StopPanel(p);
                throw new InvalidOperationException("стенд-ин прибора не запустился: " + line);
            }
            port = line.Substring("GranitPanel: ".Length).Split(' ')[0];
            return p;
        }

        static void StopPanel(Process p)
        {
            if (p.HasExited)
                return;
            Process.Start("kill", "-TERM " + p.Id).WaitForExit();
            if (!p.WaitForExit(5000))
                p.Kill();
        }
    }
}
