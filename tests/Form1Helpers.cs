using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VIBlend.WinForms.DataGridView;
using Xunit;
using Func = Ixtario.SupportClass.Func;

namespace SettingPribors.Tests
{
    // Память прибора для тестов: Гранит-8Р (версии 12/34), GT-коммуникатор, радиорасширитель, 8 зон, 3 ключа,
    // номер объекта 4660, заводской номер 0x12345678
    static class PanelMemory
    {
        public const string Pages =
            "0: 00 38 52 32 31 34 33 7E 00 00 00 00 00 7A 00 00 00\n" +
            // коммуникатор 1 (GSM): число SIM 1, свой номер SIM1 9161234567, точка доступа internet, тест 30 мин
            "9: 09 01 06 01 02 03 04 05 06 07 00 00 00 00 00 00\n" +
            "18: 00 00 00 00 00 00 01 00 69 6E 74 65 72 6E 65 74\n" +
            "27: 00 00 00 00 1E 00 00 00 00 00 00 00 00 00 00 00\n" +
            // радиорасширитель: контроль 30 мин, опрос 8 сек
            "55: 00 00 E1 01 00 00 00 00 00 00 00 00 00 00 00 00\n" +
            // ключи: номер (7 байт), тип, зоны раздела, ..., раздел
            "65: 01 A1 B2 C3 D4 E5 F6 01 0F 00 00 00 00 00 00 01\n" +
            "66: 01 11 22 33 44 55 66 01 70 00 00 00 00 00 00 02\n" +
            "67: 01 77 88 99 AA BB CC 02 80 00 00 00 00 00 00 03\n" +
            // зоны 1-4 охранные (раздел 1), 5-7 охранные (раздел 2), 8 пожарная (раздел 3)
            "193: 25 00 00 01 25 00 00 01 25 00 00 01 25 00 00 01\n" +
            "194: 25 00 00 02 25 00 00 02 25 00 00 02 01 00 00 03\n" +
            // основные параметры: режимы ПЦН, ток 20, номер объекта 4660 (12 34)
            "201: 0E 2D 01 00 14 01 00 00 00 00 3C 78 34 12 01 00\n" +
            // состояние: питание, заводской номер 0x12345678; зоны в норме, 12 В
            "209: 00 00 00 00 00 00 00 00 03 00 8C 00 78 56 34 12\n" +
            "210: 01 78 01 78 01 78 01 78 01 78 01 78 01 78 09 78\n" +
            // радиоустройства: ДИП-Р2 в пожарной зоне 8 (адрес 1), Полюс-Р2 в зоне 2 (адрес 2)
            "218: 04 08 03 00 00 01 02 03 00 00 00 00 00 00 00 00\n";

        // та же память с другими страницами ("номер: байты"; без байтов - пустая страница)
        public static string With(params string[] pages)
        {
            Func<string, string> number = line => line.Split(':')[0];
            // A page is matched by the text before the colon, so "9" replaces "9" but not "09".
            // Replaced pages are dropped and the given ones appended at the end. The empty string
            // after the final "\n" is filtered out, and every line gets "\n" back.
            return string.Concat(Pages.Split('\n').Where(l => l != "" && !pages.Any(p => number(p) == number(l))).Concat(pages).Select(l => l + "\n"));
        }
    }

    // Заменитель прибора stubs/Panel (GranitPanel.exe рядом с тестами) на время теста: память - файл страниц
    sealed class PanelStandIn : IDisposable
    {
        readonly Process proc;
        readonly string dir = Path.Combine(Path.GetTempPath(), "SettingPribors.Panel." + Guid.NewGuid().ToString("N"));
        public readonly string Memory, Port;

        public PanelStandIn(string pages, string options = "")
        {
            Directory.CreateDirectory(dir);
            Memory = Path.Combine(dir, "panel.txt");
            File.WriteAllText(Memory, pages);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GranitPanel.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + options + " \"" + Memory + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables.Remove("LD_PRELOAD");
            proc = Process.Start(psi);
            Task<string> line = Task.Run(() => proc.StandardOutput.ReadLine());
            Assert.True(line.Wait(30000), "заменитель прибора не запустился");
            Assert.StartsWith("GranitPanel: ", line.Result);
            // The port is the second space-separated word of the first output line, for example
            // "GranitPanel: PORT" gives PORT.
            Port = line.Result.Split(' ')[1];
        }

        // ключ, приложенный к прибору (null - убран)
        public string Key
        {
            set
            {
                // File.Delete does not throw when the key file is already absent.
                if (value == null)
                    File.Delete(Memory + ".key");
                else
                    File.WriteAllText(Memory + ".key", value);
            }
        }

        // страница памяти из файла (0 - ответ на страницу 0)
        public byte[] Page(int page)
        {
            foreach (string line in File.ReadAllLines(Memory))
            {
                string[] parts = line.Split(':');
                // Lines without exactly one colon are skipped. A non-numeric page number makes
                // int.Parse throw.
                if (parts.Length == 2 && int.Parse(parts[0]) == page)
                    return parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToByte(s, 16)).ToArray();
            }
            // A page missing from the file reads as 16 zero bytes. A page written with no bytes
            // ("9:") reads as an empty array instead.
            return new byte[16];
        }

        // страница, изменённая извне (прибор сам меняет состояния зон)
        public void SetPage(int page, string bytes)
        {
            // The prefix includes the colon, so replacing page 1 leaves "18:" and "193:" alone.
            List<string> lines = File.ReadAllLines(Memory).Where(l => !l.StartsWith(page + ":")).ToList();
            lines.Add(page + ": " + bytes);
            Thread.Sleep(20);
            File.WriteAllLines(Memory, lines);
        }

        public void Dispose()
        {
            if (!proc.HasExited)
            {
                Process.Start("kill", "-TERM " + proc.Id).WaitForExit(5000);
                if (!proc.WaitForExit(10000))
                    proc.Kill();
            }
            proc.Dispose();
            // A leftover temporary folder does not fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    // Form1, созданная как в Program.Main (Application.Run(new Form1(args))) на своём потоке;
    // тест действует как пользователь и отвечает на модальные окна
    sealed class PanelApp : IDisposable
    {
        public Form1 Form;
        public readonly string Db;
        readonly Thread ui;
        readonly List<Exception> errors = new List<Exception>();
        readonly ThreadExceptionEventHandler onError;
        const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        // папка с базами АРМ «Лавина» Integrity, Graphical, Archive, сделанными из схемы (README)
        public static string MakeDbFolder()
        {
            // Integrity stays where it was made. Graphical and Archive are moved next to it as
            // .sar files.
            string dir = Path.GetDirectoryName(OleDbDatabaseTests.MakeDatabase("Integrity"));
            foreach (string name in new[] { "Graphical", "Archive" })
                File.Move(OleDbDatabaseTests.MakeDatabase(name), Path.Combine(dir, name + ".sar"));
            return dir;
        }

        public PanelApp() : this(MakeDbFolder())
        {
        }

        // db - базы, выбранные ранее ("Файл → Выбрать базу" записывает их в conf.ini); null - те, что в conf.ini
        public PanelApp(string db)
        {
            // WindowsFormsSynchronizationContext в Mono передаёт вызовы через один статический контрол, созданный в потоке,
            // первым обратившемся к классу: он создаётся здесь, в потоке теста, а не в потоке окна, который кончается с тестом
            // (переданное следующими тестами, например завершения загрузки тайлов WebClient в ControlsTests, не выполнилось бы)
            new WindowsFormsSynchronizationContext().Dispose();
            Db = db;
            string ini = Application.StartupPath + "\\conf.ini";
            // With db null, conf.ini is left unchanged.
            if (db != null)
                foreach (string[] conn in new[] { new[] { "connIntegr", "Integrity" }, new[] { "connGraph", "Graphical" }, new[] { "connArchiv", "Archive" } })
                    Ini.WriteValue("connectionStrings", conn[0], Func.GetConnectionString(Path.Combine(db, conn[1] + ".sar")), ini);

            // исключения в обработчиках окна (без отладчика Mono показал бы окно ошибки)
            onError = (s, e) => { if (Thread.CurrentThread == ui) lock (errors) errors.Add(e.Exception); };
            Application.ThreadException += onError;
            ManualResetEvent shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                try
                {
                    // Form1 is created on the window thread, so Invoke and BeginInvoke run there.
                    Form = new Form1(new string[0]);
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                    // окна, оставшиеся в потоке (скрытое "Printing" предпросмотра печати Mono), освобождаются, как в .NET
                    // в конце Application.Run: в Mono это делает ExitThread
                    Application.ExitThread();
                }
                catch (Exception e)
                {
                    // A failure to build or run Form1 sets shown, so the constructor reports the
                    // error at once instead of waiting 60 s.
                    lock (errors)
                        errors.Add(e);
                    shown.Set();
                }
            });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            // As a background thread, a window that never closes does not keep the test process
            // alive.
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(60000), "Form1 не показана");
            lock (errors)
                Assert.True(errors.Count == 0, string.Join("\n", errors));
        }

        public T Get<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        // действие пользователя: может открыть модальное окно, поэтому не ждём его конца (задача - конец действия);
        // ждём его начала: Invoke следующего Get в Mono бывает выполнен раньше этого BeginInvoke (так Get видел
        // ячейку до щелчка по ней)
        public Task Do(Action a)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            ManualResetEventSlim started = new ManualResetEventSlim(false);
            Form.BeginInvoke(new MethodInvoker(() =>
            {
                started.Set();
                try
                {
                    a();
                }
                finally
                {
                    // done is set in finally, so a throwing action still ends the task. The
                    // exception itself stays on the window thread, where onError records it for
                    // Dispose.
                    done.SetResult(true);
                }
            }));
            // On the window thread InvokeRequired is false and the delegate cannot start until the
            // current one returns, so waiting for started there would only run out the 60 s.
            if (Form.InvokeRequired)
                Assert.True(started.Wait(60000), "действие не началось");
            return done.Task;
        }

        public T Field<T>(string name)
        {
            FieldInfo fi = typeof(Form1).GetField(name, all);
            return Get(() => (T)fi.GetValue(Form));
        }

        public void Wait(Func<bool> condition, string what, int ms = 60000)
        {
            WaitFile(() => Get(condition), what, ms);
        }

        // действие закончилось (с ответами на окна, которые оно открыло)
        public void Wait(Task action, string what)
        {
            if (!action.Wait(60000))
                Assert.Fail("не дождались: " + what + " (" + Diag() + ")");
        }

        string Diag()
        {
            // Fields named "info…" are status labels and show their text. Other fields show their
            // raw value.
            return Get(() => string.Join("; ", new[] { "infoCom", "actionRead", "actionRW", "action", "isReadConfig", "isNextCommand", "countError", "message", "isGSMKomm1", "waitNumberDevice", "countZone", "countZonePribor", "isRRKomm" }
                .Select(n => n + "=" + Convert.ToString(n.StartsWith("info") ? Field<ToolStripStatusLabel>(n).Text : typeof(Form1).GetField(n, all).GetValue(Form)))
                .Concat(new[] { "queue=" + ((System.Collections.ICollection)typeof(Form1).GetField("queue", all).GetValue(Form)).Count,
                    "forms=" + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.Text + "|" + MessageText(f))), "errors=" + string.Join(",", errors.Select(e => e.Message)) })));
        }

        // условие вне окна (память прибора, файлы)
        public void WaitFile(Func<bool> condition, string what, int ms = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                // The condition is always evaluated at least once. The timeout is checked only
                // after it fails.
                if (sw.ElapsedMilliseconds > ms)
                    Assert.Fail("не дождались: " + what + " (" + Diag() + ")");
                Thread.Sleep(100);
            }
        }

        // обмен с прибором закончен (очередь пакетов пуста)
        public void Idle()
        {
            Wait(() => ((System.Collections.ICollection)typeof(Form1).GetField("queue", all).GetValue(Form)).Count == 0, "конец обмена");
        }

        // пункт меню или кнопка панели (имя поля Form1), когда они доступны
        public Task Menu(string item)
        {
            // PerformClick does nothing on a disabled item, so the item is awaited first.
            Wait(() => Field<ToolStripItem>(item).Enabled, item);
            return Do(() => Field<ToolStripItem>(item).PerformClick());
        }

        // пункт главного меню по надписям, как его видит пользователь: меню и пункт доступны
        public Task Menu(string menu, string item)
        {
            Func<ToolStripMenuItem[]> items = () =>
            {
                // The menu is looked up again on every poll. First throws if no item has that
                // text.
                ToolStripMenuItem top = Field<MenuStrip>("menuStrip1").Items.OfType<ToolStripMenuItem>().First(i => i.Text == menu);
                return new[] { top, top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item) };
            };
            Wait(() => items().All(i => i.Enabled), menu + " → " + item);
            return Do(() => items()[1].PerformClick());
        }

        public string Status(string label)
        {
            return Get(() => Field<ToolStripStatusLabel>(label).Text);
        }

        // прибор найден; конфигурация считана в гриды ("Считать из прибора")
        public void Connect()
        {
            // countZonePribor above zero means the zone count has been read from the panel.
            Wait(() => Field<bool>("isConnect") && Field<int>("countZonePribor") > 0, "прибор найден");
            Assert.True(Field<bool>("isDBRaldador"), "база не выбрана");
            Wait(() => Field<ToolStripItem>("toolStripButton1").Enabled, "кнопка чтения");
        }

        public void ReadConfig()
        {
            Connect();
            Wait(Menu("записатьВПриборToolStripMenuItem"), "начало чтения");
            // вкладки показаны (ChangeConfig) и снова доступны, как их видит пользователь в конце индикатора чтения
            // (percentE с пустой очередью): щелчок по недоступной вкладке пропал бы
            Wait(() => Field<bool>("isReadConfig") && Field<string>("actionRead") == "" && Field<Control>("vTabControl2").Visible && Field<Control>("vTabControl2").Enabled, "конфигурация считана");
        }

        // открытое поверх Form1 окно, которое подходит
        public Form Dialog(Func<Form, bool> match, string what, int ms = 30000)
        {
            Form found = null;
            // Form1 itself and hidden forms never match.
            Wait(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && match(f))) != null, what, ms);
            return found;
        }

        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", all);
            // Forms without a msgbox_text field give null, which matches no text.
            return fi == null ? null : (string)fi.GetValue(f);
        }

        // окно сообщения с этим текстом закрывается ответом пользователя
        public string Answer(string text, DialogResult result)
        {
            // The text only has to be contained in the message. The whole message is returned.
            Form box = Dialog(f => (MessageText(f) ?? "").Contains(text), "сообщение «" + text + "»");
            string all = MessageText(box);
            // Setting DialogResult closes the modal box and ends the action that opened it.
            Get(() => box.DialogResult = result);
            return all;
        }

        // модальное окно T закрывается ответом пользователя: fill заполняет его и задаёт DialogResult
        public void Answer<T>(Action<T> fill) where T : Form
        {
            T d = (T)Dialog(f => f is T && f.Modal, "окно " + typeof(T).Name);
            // The returned action is not awaited. fill runs on the window thread after this
            // returns.
            Do(() => fill(d));
        }

        // значение ячейки грида (столбец - по номеру среди верхних)
        public string Cell(string grid, int row, int column)
        {
            return Get(() =>
            {
                vDataGridView g = Field<vDataGridView>(grid);
                // Row and column index the top-level items. An index out of range throws inside
                // Get.
                return Convert.ToString(g.CellsArea.GetCellValue(g.RowsHierarchy.Items[row], g.ColumnsHierarchy.Items[column]));
            });
        }

        public int Rows(string grid)
        {
            return Get(() => Field<vDataGridView>(grid).RowsHierarchy.Items.Count);
        }

        // нажатие мыши на ячейке грида, как его передаёт окно
        public Task Click(string grid, int row, Func<vDataGridView, HierarchyItem> column)
        {
            return Do(() =>
            {
                vDataGridView g = Field<vDataGridView>(grid);
                DataGridView inner = (DataGridView)typeof(vDataGridView).GetProperty("Inner", all).GetValue(g);
                HierarchyItem col = column(g);
                // columnIndex maps a hierarchy column to its column in the inner grid.
                int c = ((Dictionary<HierarchyItem, int>)typeof(vDataGridView).GetField("columnIndex", all).GetValue(g))[col];
                // A cell scrolled out of view gives an empty rectangle, and the click would land
                // at 0,0. The row must be visible.
                System.Drawing.Rectangle r = inner.GetCellDisplayRectangle(c, row, false);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                // Down, up and click are sent in the order a real mouse produces them.
                foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(on, all).Invoke(inner, new object[] { e });
            });
        }

        public void Dispose()
        {
            if (ui.IsAlive && !Form.IsDisposed)
            {
                // поток findPort останавливается до закрытия: exitForm закрывает порт раньше, чем прерывает поток,
                // и опрос закрытого порта в этот промежуток (исключение в потоке) завершил бы процесс тестов
                Thread tr = Field<Thread>("tr");
                if (tr != null)
                {
                    tr.Abort();
                    tr.Join(10000);
                }
                // модальные окна, оставленные упавшим тестом, закрываются: иначе программа не закончится, и её окна
                // останутся рядом с окнами следующих тестов
                Do(() => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToArray()) f.DialogResult = DialogResult.Cancel; }).Wait(10000);
                // Close asks for confirmation, answered below. If no question appears, the failed
                // Answer is swallowed so that Dispose still joins the thread and checks errors.
                Do(() => Form.Close());
                try
                {
                    Answer("Вы действительно хотите закрыть программу?", DialogResult.OK);
                }
                catch (Exception) { }
                ui.Join(20000);
            }
            // шрифты закрытой программы освобождает поток финализатора: здесь, пока никакое окно не рисует (libgdiplus
            // однажды упал с double free в GdipDeleteFont, освобождая шрифт одновременно с работой окон следующего теста)
            GC.Collect();
            // The wait for pending finalizers makes the freeing finish before the next test opens
            // windows.
            GC.WaitForPendingFinalizers();
            // The handler is removed before the final assertion, so a failing assertion does not
            // leave it attached for later tests.
            Application.ThreadException -= onError;
            lock (errors)
                Assert.True(errors.Count == 0, string.Join("\n", errors));
        }
    }
}
