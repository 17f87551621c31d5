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
    // Заменитель прибора stubs/Panel (GranitPanel.exe рядом с тестами) на время теста: память - файл страниц
    sealed class PanelStandIn : IDisposable
    {
        readonly Process proc;
        public readonly string Memory, Port;

        public PanelStandIn(string dir, string pages, string options = "")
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
            Port = line.Result.Split(' ')[1];
        }

        // ключ, приложенный к прибору (null - убран)
        public string Key
        {
            set
            {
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
                if (parts.Length == 2 && int.Parse(parts[0]) == page)
                    return parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToByte(s, 16)).ToArray();
            }
            return new byte[16];
        }

        // страница, изменённая извне (прибор сам меняет состояния зон)
        public void SetPage(int page, string bytes)
        {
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
        }
    }

    // Form1, созданная как в Program.Main (Application.Run(new Form1(args))) на своём потоке;
    // тест действует как пользователь и отвечает на модальные окна
    sealed class PanelApp : IDisposable
    {
        public Form1 Form;
        readonly Thread ui;
        readonly List<Exception> errors = new List<Exception>();
        readonly ThreadExceptionEventHandler onError;
        const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public PanelApp()
        {
            // базы АРМ «Лавина», выбранные ранее ("Файл → Выбрать базу" записывает их в conf.ini)
            string ini = Application.StartupPath + "\\conf.ini";
            Ini.WriteValue("connectionStrings", "connIntegr", Func.GetConnectionString(OleDbDatabaseTests.MakeDatabase("Integrity")), ini);
            Ini.WriteValue("connectionStrings", "connGraph", Func.GetConnectionString(OleDbDatabaseTests.MakeDatabase("Graphical")), ini);
            Ini.WriteValue("connectionStrings", "connArchiv", Func.GetConnectionString(OleDbDatabaseTests.MakeDatabase("Archive")), ini);

            // исключения в обработчиках окна (без отладчика Mono показал бы окно ошибки)
            onError = (s, e) => { if (Thread.CurrentThread == ui) lock (errors) errors.Add(e.Exception); };
            Application.ThreadException += onError;
            ManualResetEvent shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                try
                {
                    Form = new Form1(new string[0]);
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e)
                {
                    lock (errors)
                        errors.Add(e);
                    shown.Set();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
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

        // действие пользователя: может открыть модальное окно, поэтому не ждём его конца
        public void Do(Action a)
        {
            Form.BeginInvoke(a);
        }

        public T Field<T>(string name)
        {
            FieldInfo fi = typeof(Form1).GetField(name, all);
            return Get(() => (T)fi.GetValue(Form));
        }

        public void Wait(Func<bool> condition, string what, int ms = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!Get(condition))
            {
                Assert.True(sw.ElapsedMilliseconds < ms, "не дождались: " + what + " (" + Diag() + ")");
                Thread.Sleep(100);
            }
        }

        string Diag()
        {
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
                Assert.True(sw.ElapsedMilliseconds < ms, "не дождались: " + what + " (" + Diag() + ")");
                Thread.Sleep(100);
            }
        }

        // обмен с прибором закончен (очередь пакетов пуста)
        public void Idle()
        {
            Wait(() => ((System.Collections.ICollection)typeof(Form1).GetField("queue", all).GetValue(Form)).Count == 0, "конец обмена");
        }

        // пункт меню или кнопка панели, когда они доступны
        public void Menu(string item)
        {
            Wait(() => Field<ToolStripItem>(item).Enabled, item);
            Do(() => Field<ToolStripItem>(item).PerformClick());
        }

        public string Status(string label)
        {
            return Get(() => Field<ToolStripStatusLabel>(label).Text);
        }

        // прибор найден; конфигурация считана в гриды ("Считать из прибора")
        public void Connect()
        {
            Wait(() => Field<bool>("isConnect") && Field<int>("countZonePribor") > 0, "прибор найден");
            Assert.True(Field<bool>("isDBRaldador"), "база не выбрана");
            Wait(() => Field<ToolStripItem>("toolStripButton1").Enabled, "кнопка чтения");
        }

        public void ReadConfig()
        {
            Connect();
            Menu("записатьВПриборToolStripMenuItem");
            Wait(() => Field<bool>("isReadConfig") && Field<string>("actionRead") == "" && Field<Control>("vTabControl2").Visible, "конфигурация считана");
        }

        // открытое поверх Form1 окно, которое подходит
        public Form Dialog(Func<Form, bool> match, string what, int ms = 30000)
        {
            Form found = null;
            Wait(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && match(f))) != null, what, ms);
            return found;
        }

        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", all);
            return fi == null ? null : (string)fi.GetValue(f);
        }

        // окно сообщения с этим текстом закрывается ответом пользователя
        public string Answer(string text, DialogResult result)
        {
            Form box = Dialog(f => (MessageText(f) ?? "").Contains(text), "сообщение «" + text + "»");
            string all = MessageText(box);
            Get(() => box.DialogResult = result);
            return all;
        }

        // значение ячейки грида (столбец - по номеру среди верхних)
        public string Cell(string grid, int row, int column)
        {
            return Get(() =>
            {
                vDataGridView g = Field<vDataGridView>(grid);
                return Convert.ToString(g.CellsArea.GetCellValue(g.RowsHierarchy.Items[row], g.ColumnsHierarchy.Items[column]));
            });
        }

        public int Rows(string grid)
        {
            return Get(() => Field<vDataGridView>(grid).RowsHierarchy.Items.Count);
        }

        // нажатие мыши на ячейке грида, как его передаёт окно
        public void Click(string grid, int row, Func<vDataGridView, HierarchyItem> column)
        {
            Do(() =>
            {
                vDataGridView g = Field<vDataGridView>(grid);
                DataGridView inner = (DataGridView)typeof(vDataGridView).GetProperty("Inner", all).GetValue(g);
                HierarchyItem col = column(g);
                int c = ((Dictionary<HierarchyItem, int>)typeof(vDataGridView).GetField("columnIndex", all).GetValue(g))[col];
                System.Drawing.Rectangle r = inner.GetCellDisplayRectangle(c, row, false);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(on, all).Invoke(inner, new object[] { e });
            });
        }

        public void Dispose()
        {
            if (ui.IsAlive)
            {
                // поток findPort останавливается до закрытия: exitForm закрывает порт раньше, чем прерывает поток,
                // и опрос закрытого порта в этот промежуток (исключение в потоке) завершил бы процесс тестов
                Thread tr = Field<Thread>("tr");
                if (tr != null)
                {
                    tr.Abort();
                    tr.Join(10000);
                }
                Do(() => Form.Close());
                try
                {
                    Answer("Вы действительно хотите закрыть программу?", DialogResult.OK);
                }
                catch (Exception) { }
                ui.Join(20000);
            }
            Application.ThreadException -= onError;
            lock (errors)
                Assert.True(errors.Count == 0, string.Join("\n", errors));
        }
    }

    // Память прибора для тестов: Гранит-8Р (версии 12/34), GT-коммуникатор, радиорасширитель, 8 зон, 3 ключа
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
            "201: 0E 2D 01 00 14 01 00 00 00 00 3C 78 00 00 01 00\n" +
            // состояние: питание, заводской номер 12345678; зоны в норме, 12 В
            "209: 00 00 00 00 00 00 00 00 03 00 8C 00 78 56 34 12\n" +
            "210: 01 78 01 78 01 78 01 78 01 78 01 78 01 78 09 78\n" +
            // радиоустройства: ДИП-Р2 в зоне 2, Полюс-Р2 в зоне 8
            "218: 04 02 03 00 00 01 08 03 00 00 00 00 00 00 00 00\n";
    }

    public class Form1PanelTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "SettingPribors.Panel." + Guid.NewGuid().ToString("N"));

        public Form1PanelTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // findPort: прибор, ответ которого на приветствие не сходится по контрольной сумме, не принят;
        // исправный найден на своём порту, строка состояния называет модель, версии, коммуникатор и расширитель
        [Fact]
        public void AutoDetectFindsThePanelAndNamesItInTheStatusBar()
        {
            using (PanelApp app = new PanelApp())
            {
                using (PanelStandIn bad = new PanelStandIn(dir, PanelMemory.Pages, "-badsum 0"))
                {
                    Thread.Sleep(4000);
                    Assert.False(app.Field<bool>("isConnect"));
                    Assert.Equal("Прибор отсутствует", app.Status("infoCom"));
                }
                using (PanelStandIn panel = new PanelStandIn(dir, PanelMemory.Pages))
                {
                    app.Connect();
                    app.Wait(() => app.Status("infoIdentif") != "Заводской номер - ---" && app.Status("infoIdentif") != "Заводской номер - Нет", "заводской номер");
                    Assert.Equal("Гранит-8РЛ обнаружен на " + panel.Port, app.Status("infoCom"));
                    Assert.Equal("Версия прибора - 12", app.Status("infoHW"));
                    Assert.Equal("Версия прошивки - 34", app.Status("infoFW"));
                    Assert.Equal("Основной коммуникатор - GT", app.Status("infoKomm1"));
                    Assert.Equal("Резервный коммуникатор - нет", app.Status("infoKomm2"));
                    Assert.Equal("Радиорасширитель - есть", app.Status("infoRR"));
                    Assert.Equal("Заводской номер - 12-34-56-78", app.Status("infoIdentif"));
                }
            }
        }

        // "Считать из прибора": прибор, отвечающий ошибкой на страницу основных параметров, прерывает чтение
        // сообщением о сбое; у исправного зоны, ключи, коммуникатор и радиоустройства приходят в гриды
        [Fact]
        public void ReadConfigurationFillsTheGridsFromThePanel()
        {
            using (PanelStandIn bad = new PanelStandIn(Path.Combine(dir, "bad"), PanelMemory.Pages, "-refuse 201"))
            using (PanelApp app = new PanelApp())
            {
                app.Connect();
                app.Menu("записатьВПриборToolStripMenuItem");
                app.Answer("При обмене данными с прибором произошел сбой. Повторите процедуру.", DialogResult.OK);
            }
            using (PanelStandIn panel = new PanelStandIn(dir, PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();

                Assert.Equal(8, app.Rows("DGVSHParamm"));
                Assert.Equal(3, app.Rows("DGVKey"));
                Assert.Equal("F6E5D4C3B2A101", app.Cell("DGVKey", 0, 1));
                Assert.Equal("66554433221101", app.Cell("DGVKey", 1, 1));
                Assert.Equal("CCBBAA99887701", app.Cell("DGVKey", 2, 1));
                Assert.Equal("9161234567", app.Cell("DGVKomm1", 1, 0));
                Assert.StartsWith("internet", app.Cell("DGVKomm1", 6, 0));
                Assert.Equal(2, app.Rows("DGVDeviceZone"));
            }
        }

        // "Обновить" на вкладке состояний: новые состояния зон и связь радиоустройств, которые прибор сообщает
        [Fact]
        public void StateRefreshShowsTheZoneAndDeviceStatesThePanelReports()
        {
            using (PanelStandIn panel = new PanelStandIn(dir, PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Assert.Equal("Норма", app.Cell("DGVStateLine", 1, 1));
                Assert.Equal("Пожарная", app.Cell("DGVStateLine", 7, 0));
                Assert.Equal("Норма", app.Cell("DGVStateLine", 7, 1));
                Assert.Equal("Есть", app.Cell("DGVStateDeviceRR", 0, 3));

                // зона 2 - тревога при 10 В, зона 8 - пожар, ДИП-Р2 (адрес 0) без связи
                panel.SetPage(210, "01 78 04 64 01 78 01 78 01 78 01 78 01 78 0D 78");
                panel.SetPage(218, "04 02 80 00 00 01 08 03 00 00 00 00 00 00 00 00");
                app.Menu("состоянияToolStripMenuItem");
                app.Do(() => ((Button)app.Field<Control>("btUpdate")).PerformClick());
                app.Wait(() => app.Field<string>("actionRead") == "" && app.Cell("DGVStateDeviceRR", 0, 3) == "Нет", "обновление состояний");

                Assert.Equal("Охранная", app.Cell("DGVStateLine", 1, 0));
                Assert.Equal("Тревога", app.Cell("DGVStateLine", 1, 1));
                Assert.Equal("10 В.", app.Cell("DGVStateLine", 1, 2));
                Assert.Equal("Норма", app.Cell("DGVStateLine", 2, 1));
                Assert.Equal("Пожар", app.Cell("DGVStateLine", 7, 1));
                Assert.Equal("Есть", app.Cell("DGVStateDeviceRR", 1, 3));
            }
        }

        // Ключи: ключ ТМ, приложенный к прибору (страница 228), повторно - уже есть; брелок через радиорасширитель;
        // поиск приложенного ключа; удаление отмеченного
        [Fact]
        public void KeysAreAddedFromThePanelFoundAndDeleted()
        {
            using (PanelStandIn panel = new PanelStandIn(dir, PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                app.Menu("ключиToolStripMenuItem");
                Func<string> info = () => app.Field<Control>("vLabelInfoKey").Text;

                // ключ ТМ: окно ожидания закрывается, когда прибор прочитал ключ
                app.Do(() => ((Button)app.Field<Control>("btAddKey")).PerformClick());
                app.Dialog(f => f is AddKey, "окно ключа ТМ");
                panel.Key = "01123456789ABC";
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && app.Rows("DGVKey") == 4, "ключ ТМ добавлен");
                Assert.Equal("BC9A7856341201", app.Cell("DGVKey", 3, 1));
                Assert.Equal("", info());

                // тот же ключ ещё раз
                app.Do(() => ((Button)app.Field<Control>("btAddKey")).PerformClick());
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && info() != "", "повторный ключ");
                Assert.Equal("Ключ уже имеется в системе.", info());
                Assert.Equal(4, app.Rows("DGVKey"));
                panel.Key = null;

                // брелок: нажатие всех кнопок - прибор сообщает его номер
                app.Do(() => ((Button)app.Field<Control>("btAddKeyRR")).PerformClick());
                app.Dialog(f => f is AddKey, "окно брелока");
                panel.Key = "05AABBCCDDEEFF";
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && app.Rows("DGVKey") == 5, "брелок добавлен");
                Assert.Equal("FFEEDDCCBBAA05", app.Cell("DGVKey", 4, 1));
                Assert.Equal(5, app.Get(() => app.Field<Granit>("pribor")._arrKey[4]._tma));

                // поиск ключа 1 (после выхода радиорасширителя из режима записи)
                app.Idle();
                panel.Key = "01A1B2C3D4E5F6";
                app.Do(() => ((Button)app.Field<Control>("btFindKey")).PerformClick());
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && info() != "", "поиск ключа");
                Assert.Equal("Ключ найден в системе.", info());
                Assert.True(app.Get(() => app.Field<vDataGridView>("DGVKey").RowsHierarchy.Items[0].Selected));
                panel.Key = null;

                // удаление ключа 2
                app.Click("DGVKey", 1, g => g.ColumnsHierarchy.Items[0]);
                app.Do(() => ((Button)app.Field<Control>("btDelKey")).PerformClick());
                Assert.Equal("Вы действительно хотите удалить ключ '66554433221101'?", app.Answer("Вы действительно хотите удалить ключ", DialogResult.Yes));
                app.Wait(() => app.Rows("DGVKey") == 4, "ключ удалён");
                Assert.Equal(new[] { "F6E5D4C3B2A101", "CCBBAA99887701", "BC9A7856341201", "FFEEDDCCBBAA05" }, Enumerable.Range(0, 4).Select(r => app.Cell("DGVKey", r, 1)));
                Assert.Equal(-1, app.Get(() => app.Field<Granit>("pribor")._arrKey[1]._tma));
            }
        }

        // Радиоустройства: запись устройств через WriteDevice, пока у прибора есть свободные адреса 0-31,
        // удаление отмеченных, запись периодов радиорасширителя
        [Fact]
        public void RadioDevicesAreAddedDeletedAndThePeriodsWritten()
        {
            // 30 Полюс-Р2 в зоне 8 по адресам 0-29
            byte[] devices = new byte[160];
            for (int a = 0; a < 30; a++)
            {
                devices[a * 5] = 1;
                devices[a * 5 + 1] = 8;
                devices[a * 5 + 2] = 3;
            }
            string pages = string.Join("\n", PanelMemory.Pages.Split('\n').Where(l => !l.StartsWith("218:")))
                + string.Concat(Enumerable.Range(0, 10).Select(i => (218 + i) + ": " + BitConverter.ToString(devices, i * 16, 16).Replace("-", " ") + "\n"));
            using (PanelStandIn panel = new PanelStandIn(dir, pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Assert.Equal(30, app.Rows("DGVDeviceZone"));
                app.Menu("радиоустройстваToolStripMenuItem");

                // ИПР-Р2 и ДИП-Р2 в зону 3: прибор даёт им адреса 30 и 31, третьему адреса нет
                app.Menu("toolStripButton9");
                WriteDevice wd = (WriteDevice)app.Dialog(f => f is WriteDevice, "окно записи устройств");
                Func<string, object> wdField = name => typeof(WriteDevice).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wd);
                VIBlend.WinForms.Controls.vListBox zones = (VIBlend.WinForms.Controls.vListBox)wdField("LBSH"), types = (VIBlend.WinForms.Controls.vListBox)wdField("LBDevice");
                VIBlend.WinForms.Controls.vRichTextBox log = (VIBlend.WinForms.Controls.vRichTextBox)wdField("vRTB");
                app.Get(() => zones.SelectedIndex = 2);
                foreach (int type in new[] { 36, 4, 36 })
                {
                    app.Get(() => types.SelectedIndex = -1);
                    app.Get(() => types.SelectedIndex = Enumerable.Range(0, types.Items.Count).First(i => Convert.ToInt32(types.Items[i].Value) == type));
                    app.Do(() => ((Button)wdField("vButton2")).PerformClick());
                    if (app.Rows("DGVDeviceZone") < 32)
                        app.Wait(() => log.TextBox.Text.Contains("успешно добавлено") && app.Rows("DGVDeviceZone") == (type == 36 ? 31 : 32), "устройство записано");
                }
                app.Wait(() => log.TextBox.Text.Contains("Адресное пространство прибора заполнено."), "прибор заполнен");
                app.Do(() => ((Button)wdField("vButton1")).PerformClick());
                app.Wait(() => !wd.Visible, "окно записи закрыто");
                Assert.Equal(32, app.Rows("DGVDeviceZone"));
                Assert.Equal(new byte[] { 36, 3, 3, 0, 0, 4, 3, 3, 0, 0 }, panel.Page(227).Skip(6).Take(10));
                Assert.Equal(new[] { "ИПР-Р2", "3" }, new[] { app.Cell("DGVDeviceZone", 30, 1), app.Cell("DGVDeviceZone", 30, 2) });
                Assert.Equal(new[] { "ДИП-Р2", "3" }, new[] { app.Cell("DGVDeviceZone", 31, 1), app.Cell("DGVDeviceZone", 31, 2) });

                // удаление устройств с адресами 1, 31 и 32 (после выхода радиорасширителя из режима записи)
                app.Idle();
                foreach (int row in new[] { 0, 30, 31 })
                    app.Click("DGVDeviceZone", row, g => g.ColumnsHierarchy.Items[0]);
                app.Menu("toolStripButton8");
                app.Answer("Вы действительно хотите удалить устройство?", DialogResult.Yes);
                app.Answer("Устройство успешно удалено!!!", DialogResult.OK);
                app.Wait(() => app.Rows("DGVDeviceZone") == 29, "устройства удалены");
                Assert.Equal(new byte[5], panel.Page(218).Take(5));
                Assert.Equal(new byte[10], panel.Page(227).Skip(6).Take(10));
                Assert.Equal(new byte[] { 1, 8, 3, 0, 0 }, panel.Page(218).Skip(5).Take(5));

                // периоды: опрос 24 сек, контроль 5 мин
                app.Idle();
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vComboBox>("cbP").SelectedIndex = 1);
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vComboBox>("cbZ").SelectedIndex = 1);
                app.Do(() => ((Button)app.Field<Control>("vButton1")).PerformClick());
                app.Answer("Настройки радиорасширителя успешно записаны!!!", DialogResult.OK);
                Assert.Equal(new byte[] { 38, 3 }, panel.Page(55).Skip(2).Take(2));
            }
        }

        // "Записать в прибор": ключ раздела без зон не даёт записать; после правки разделов прибор хранит
        // новые зоны разделов и маски ключей, а программа - записанный образ arrProg.bin
        [Fact]
        public void WriteConfigurationStoresTheEditsInThePanel()
        {
            string arrProg = Application.StartupPath + "/arrProg.bin";
            File.Delete(arrProg);
            using (PanelStandIn panel = new PanelStandIn(dir, PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                app.Menu("ключиToolStripMenuItem");
                // зона 8 - в раздел 2: у ключа раздела 3 не остаётся зон
                app.Click("DGVPartition", 1, g => g.ColumnsHierarchy.Items[7]);
                app.Menu("записатьВПриборToolStripMenuItem1");
                app.Answer("Не все ключи закреплены за разделами содержащими зоны!", DialogResult.OK);
                Assert.False(File.Exists(arrProg));
                Assert.Equal(3, panel.Page(194)[15]);

                // зона 4 - в раздел 3
                app.Menu("ключиToolStripMenuItem");
                app.Click("DGVPartition", 2, g => g.ColumnsHierarchy.Items[3]);
                app.Menu("записатьВПриборToolStripMenuItem1");
                app.WaitFile(() => panel.Page(193)[15] == 3 && panel.Page(194)[15] == 2, "запись зон в прибор");
                app.Idle();

                Assert.Equal(new byte[] { 0x25, 0, 0, 1, 0x25, 0, 0, 1, 0x25, 0, 0, 1, 0x25, 0, 0, 3 }, panel.Page(193));
                Assert.Equal(new byte[] { 0x25, 0, 0, 2, 0x25, 0, 0, 2, 0x25, 0, 0, 2, 0x01, 0, 0, 2 }, panel.Page(194));
                Assert.Equal(0x07, panel.Page(65)[8]);   // ключ раздела 1: зоны 1-3
                Assert.Equal(0xF0, panel.Page(66)[8]);   // раздела 2: зоны 5-8
                Assert.Equal(0x08, panel.Page(67)[8]);   // раздела 3: зона 4
                Assert.Equal(new byte[] { 9, 1, 6, 1, 2, 3, 4, 5, 6, 7 }, panel.Page(9).Take(10));
                byte[] image = File.ReadAllBytes(arrProg);
                Assert.Equal(3632, image.Length);
                Assert.Equal(panel.Page(193), image.Skip(3072).Take(16));
            }
        }
    }
}
