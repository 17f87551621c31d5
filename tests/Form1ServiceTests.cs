/*
 * Drives the Service, Help, File and Configuration menus of the main window, with a panel found on
 * a port, and checks the windows, messages and side effects each one leads to. The update check is
 * served by a small HTTP listener inside the test, reached through the http_proxy variable.
 * Firmware writing runs fupdate.exe next to the program and waits for the exchange thread to find
 * the panel again. Menu returns a Task that completes when the menu handler returns; tests wait on
 * it when the handler opens a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using Xunit;

namespace SettingPribors.Tests
{
    /// <summary>
    /// Меню "Сервис", "Помощь", "Файл - Выход" и "Конфигурация" главного окна, запущенного как в Program,
    /// с выбранной базой (базы из stubs/schema) и найденным прибором (stubs/Panel): так пользователю доступны эти меню.
    /// </summary>
    public class Form1ServiceTests
    {
        /// <summary>
        /// The test plays an HTTP proxy on a local port and records every request line it receives.
        /// </summary>
        [Fact]
        public void UpdateCheckAnswersNewerAndSameVersion()
        {
            List<string> requests = new List<string>();
            // The server thread reads body at the time of each request, so setting it before a
            // menu click decides the answer to that check.
            string body = "";
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Thread serve = new Thread(delegate ()
            {
                try
                {
                    // One response per connection, with Connection: close. The loop only ends when
                    // Stop in finally makes AcceptTcpClient throw.
                    while (true)
                        using (TcpClient c = server.AcceptTcpClient())
                        {
                            NetworkStream s = c.GetStream();
                            StreamReader r = new StreamReader(s, Encoding.ASCII);
                            string line = r.ReadLine();
                            lock (requests) requests.Add(line);
                            // Request headers are read and dropped up to the blank line that ends
                            // them.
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
            // As a background thread it cannot keep the test process alive.
            serve.IsBackground = true;
            serve.Start();

            // адрес сайта в коде постоянный: запрос уходит через прокси http_proxy на этой машине
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
            // The default proxy is fetched again after the variable is set, so that the app's
            // request picks up the new http_proxy.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            try
            {
                using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
                using (PanelApp app = new PanelApp())
                {
                    // A version one higher must be reported as newer, and the same version as
                    // current.
                    int vers = app.Field<int>("versProgr");

                    body = (vers + 1) + "\r\nSettingPribors_new.exe\r\nSettingPribors_new.7z";
                    app.Menu("Сервис", "Проверка обновлений");
                    MsBox newer = (MsBox)app.Dialog(f => f is MsBox, "ответ о новой версии");
                    Assert.StartsWith("Доступна новая версия программы.", app.Get(() => newer._text));
                    Assert.True(newer._isReff);
                    Assert.Equal("http://vendor-site.example/soft/SettingPribors_new.exe", newer._reff1);
                    Assert.Equal("http://vendor-site.example/soft/SettingPribors_new.7z", newer._reff2);
                    // The message box is closed on the UI thread through Get, so the next check
                    // can open its own.
                    app.Get(() => { newer.Close(); return 0; });

                    body = vers + "\r\nSettingPribors.exe\r\nSettingPribors.7z";
                    app.Menu("Сервис", "Проверка обновлений");
                    MsBox same = (MsBox)app.Dialog(f => f is MsBox, "ответ о той же версии");
                    Assert.Equal("На вашем компьютере установлена последняя версия программы.", app.Get(() => same._text));
                    Assert.False(same._isReff);
                    app.Get(() => { same.Close(); return 0; });
                }
                // Through a proxy the request line carries the absolute URL of the version file,
                // so each check must have sent exactly one GET for it.
                Assert.Equal(2, requests.Count);
                Assert.All(requests, r => Assert.StartsWith("GET http://vendor-site.example/soft/soft_granit_version.txt HTTP/", r));
            }
            finally
            {
                // Stopping the listener ends the server thread. The proxy is reset so later tests
                // do not send requests to a closed port.
                server.Stop();
                Environment.SetEnvironmentVariable("http_proxy", null);
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            }
        }

        [Fact]
        public void AboutOpensTheAboutWindow()
        {
            // No panel is needed, because the Help menu does not depend on a connection.
            using (PanelApp app = new PanelApp())
            {
                app.Menu("Помощь", "О программе");
                About about = (About)app.Dialog(f => f is About, "окно о программе");
                Assert.True(app.Get(() => about.Visible));
                app.Get(() => { about.Close(); return 0; });
            }
        }

        [Fact]
        public void ConfigurationMenuSelectsItsTab()
        {
            // Гранит-8Р: коммуникатор GT, радиорасширитель - все вкладки доступны
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                // конфигурация считана из прибора (Файл - Считать из прибора): вкладки заполнены, меню доступно
                app.Connect();
                // Reading from the panel is what makes the Configuration menu usable, and
                // isReadConfig confirms the read completed.
                app.Wait(app.Menu("Файл", "Считать из прибора"), "Считать из прибора");
                app.Wait(() => app.Field<bool>("isReadConfig") && app.Field<string>("actionRead") == "", "конфигурация считана");
                vTabControl tabs = app.Field<vTabControl>("vTabControl2");
                Assert.Equal(new[] { "Основные настройки", "Зоны", "Ключи", "Радиоустройства", "Коммуникаторы", "Карты", "Состояния" },
                    app.Get(() => ((TabControl)tabs).TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                // Each pair is a menu item and the tab it must select. Communicator is named in
                // the singular in the menu and in the plural on the tab.
                string[,] items = {
                    { "Зоны", "Зоны" }, { "Ключи", "Ключи" }, { "Радиоустройства", "Радиоустройства" },
                    { "Коммуникатор", "Коммуникаторы" }, { "Состояния", "Состояния" }, { "Основные настройки", "Основные настройки" } };
                // The last pair returns to the first tab and checks that the refresh button is
                // hidden again.
                for (int i = 0; i < items.GetLength(0); i++)
                {
                    app.Wait(app.Menu("Конфигурация", items[i, 0]), items[i, 0]);
                    Assert.Equal(items[i, 1], app.Get(() => tabs.SelectedTab.Text));
                    // кнопка обновления состояний - только на вкладке состояний
                    Assert.Equal(items[i, 0] == "Состояния", app.Get(() => app.Field<Control>("btUpdate").Visible));
                }
            }
        }

        [Fact]
        public void ExitAsksThenClosesTheDatabasesAndEndsThePortThread()
        {
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.Connect();
                // The thread and the connection are kept before exit, so they can still be checked
                // after the form is disposed.
                Thread tr = app.Field<Thread>("tr");
                IDbConnection connIntegr = app.Field<IDbConnection>("connIntegr");
                Assert.Equal(ConnectionState.Open, connIntegr.State);

                // "Отмена": программа остаётся
                Task exit = app.Menu("Файл", "Выход");
                // The exit handler is waiting in a modal question, so the Task only completes once
                // it is answered.
                app.Answer("Вы действительно хотите закрыть программу?", DialogResult.Cancel);
                app.Wait(exit, "отмена выхода");
                Assert.False(app.Form.IsDisposed);
                Assert.True(tr.IsAlive);

                // "OK": окно закрыто, базы закрыты, поток обмена с прибором завершён
                app.Menu("Файл", "Выход");
                app.Answer("Вы действительно хотите закрыть программу?", DialogResult.OK);
                // A longer five-second limit, since closing the databases and the port thread can
                // take time.
                app.WaitFile(() => app.Form.IsDisposed, "окно закрыто", 5000);
                Assert.Equal(ConnectionState.Closed, connIntegr.State);
                // The exchange thread must end on its own within five seconds.
                Assert.True(tr.Join(5000));
            }
        }

        // тексты окна: надписи его контролов
        static string Texts(Control root)
        {
            // Collects the Text of every descendant, each followed by a newline, depth first. The
            // root's own Text is left out.
            return string.Concat(root.Controls.Cast<Control>().Select(c => c.Text + "\n" + Texts(c)));
        }

        /// <summary>
        /// The firmware file is created in the database folder, and fupdate.exe is placed next to
        /// the program only when it is missing.
        /// </summary>
        [Fact]
        public void WriteSoftRunsFupdateOnThePanelPortAndFindsThePanelAgain()
        {
            // программа проверяет файл Application.StartupPath + "\\fupdate.exe" (вне Windows без MONO_IOMAP - имя с "\\"),
            // а Process.Start в Mono запускает его с "/" вместо "\\": стенд-ин кладётся по обоим путям
            string[] fupdate = { Application.StartupPath + "\\fupdate.exe", Path.Combine(Application.StartupPath, "fupdate.exe") };
            // placed records whether the test copied fupdate.exe, so that only files the test
            // created are deleted.
            bool placed = false;
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                string soft = Path.Combine(app.Db, "granit8.hex");
                // Two Intel HEX records: an extended address record and the end-of-file record.
                File.WriteAllText(soft, ":020000040000FA\r\n:00000001FF\r\n");
                try
                {
                    app.Connect();
                    // без fupdate.exe рядом с программой - сообщение
                    if (!File.Exists(fupdate[0]))
                    {
                        // Without fupdate.exe the menu shows a message and returns, which
                        // completes the Task.
                        Task missing = app.Menu("Сервис", "Перепрошить прибор");
                        app.Answer("Файл fupdate.exe не найден в папке", DialogResult.OK);
                        app.Wait(missing, "сообщение о fupdate.exe");
                        // On Windows both paths are the same, so Distinct avoids copying twice.
                        placed = true;
                        foreach (string path in fupdate.Distinct())
                            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fupdate.exe"), path, true);
                    }

                    // WriteSoft: поток обмена остановлен, выбор файла, запуск fupdate.exe на порту прибора, закрытие
                    Thread before = app.Field<Thread>("tr");
                    // Opening the firmware window must stop the exchange thread held in tr.
                    Task writeSoft = app.Menu("Сервис", "Перепрошить прибор");
                    Form ws = app.Dialog(d => d is WriteSoft, "окно перепрошивки");
                    Assert.False(before.IsAlive);
                    Assert.Contains("Выберите файл прошивки.", app.Get(() => Texts(ws)));
                    // The button is found by its caption, because WriteSoft's fields are not used
                    // here.
                    app.Do(() => ((Button)ws.Controls.Cast<Control>().First(c => c.Text == "Выбрать файл и записать")).PerformClick());
                    // The file dialog is recognized by its type name, DialogForm.
                    Form file = app.Dialog(d => d.GetType().Name == "DialogForm", "выбор файла прошивки");
                    // сначала папка файла, затем файл: окно Mono открывается в последней папке (~/.mono/mwf_config)
                    // и не принимает файл, пока та папка не существует
                    foreach (string typed in new[] { app.Db, soft })
                        app.Do(() =>
                        {
                            // all is declared as null first, so the lambda can call itself to walk
                            // every nested control.
                            Func<Control, IEnumerable<Control>> all = null;
                            all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
                            all(file).First(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = typed;
                            ((Button)file.AcceptButton).PerformClick();
                        });
                    // The wait ends once the window has left both the prompt and the progress
                    // text, whether the write succeeded or not.
                    app.Wait(() => !Texts(ws).Contains("Выберите файл прошивки.") && !Texts(ws).Contains("Идет запись прошивки"), "запись прошивки");
                    string result = app.Get(() => Texts(ws));
                    Assert.Contains("Прибор на порту " + panel.Port, result);
                    Assert.Contains("Прошивка записана.", result);
                    // CancelButton closes WriteSoft, which lets the menu handler return and the
                    // Task complete.
                    app.Do(() => ((Button)ws.CancelButton).PerformClick());
                    app.Wait(writeSoft, "закрытие окна перепрошивки");

                    // новый поток обмена снова находит прибор
                    Assert.NotSame(before, app.Field<Thread>("tr"));
                    // The replacement thread must be running and must detect the panel on its own
                    // port again within 20 seconds.
                    Assert.True(app.Field<Thread>("tr").IsAlive);
                    app.Wait(() => app.Status("infoCom").Contains("обнаружен на " + panel.Port), "прибор найден снова", 20000);
                }
                finally
                {
                    // Both paths are deleted; on Windows they are the same path.
                    if (placed)
                        foreach (string path in fupdate)
                            File.Delete(path);
                }
            }
        }
    }
}
