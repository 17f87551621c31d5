using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixtario.SupportClass;
using VIBlend.WinForms.DataGridView;
using Xunit;

namespace SettingPribors.Tests
{
    public class Form1DbTests
    {
        // Ответы на модальные окна, которые Form1 открывает (ShowDialog, MessageBox): таймер в очереди сообщений
        // находит открытое модальное окно и отвечает на него очередным ответом; по истечении срока закрывает все.
        sealed class Dialogs : IDisposable
        {
            readonly Queue<Func<Form, bool>> answers;
            readonly HashSet<Form> seen = new HashSet<Form>();
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            readonly DateTime deadline = DateTime.Now.AddSeconds(30);
            public readonly List<string> Shown = new List<string>();
            bool busy;

            public Dialogs(params Func<Form, bool>[] answers)
            {
                this.answers = new Queue<Func<Form, bool>>(answers);
                timer.Interval = 50;
                timer.Tick += Tick;
                timer.Start();
            }

            void Tick(object sender, EventArgs e)
            {
                if (busy)
                    return; // ответ на окно сам обрабатывает сообщения
                busy = true;
                try
                {
                    Answer();
                }
                finally
                {
                    busy = false;
                }
            }

            void Answer()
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

        // запрос к базе папки dir (Integrity, Graphical, Archive) через ту же OleDb, что у программы
        static DataView Query(string dir, string db, string sql)
        {
            Type type = typeof(Granit).GetMethod("fillFieldInDB").GetParameters()[0].ParameterType;
            using (IDisposable conn = (IDisposable)Activator.CreateInstance(type, Func.GetConnectionString(Path.Combine(dir, db + ".sar"))))
            {
                type.GetMethod("Open").Invoke(conn, null);
                return (DataView)typeof(Func).GetMethod("getSelectDb").Invoke(null, new object[] { conn, sql });
            }
        }

        // Form1, запущенный с базами папки dir, выбранными ранее ("Выбрать базу" запомнил их в conf.ini)
        static Form1 Start(string dir)
        {
            string ini = Application.StartupPath + "\\conf.ini";
            foreach (string[] db in new[] { new[] { "connIntegr", "Integrity" }, new[] { "connGraph", "Graphical" }, new[] { "connArchiv", "Archive" } })
                Ini.WriteValue("connectionStrings", db[0], Func.GetConnectionString(Path.Combine(dir, db[1] + ".sar")), ini);
            Form1 f = Start();
            // conf.ini один на всех, кто запускает программу из этой папки: база выбирается и в открытом окне
            SelectDb(f, dir);
            return f;
        }

        // Form1, как его создаёт Program, показанный на экране
        static Form1 Start()
        {
            Form1 f = new Form1(new string[0]);
            f.Show();
            Application.DoEvents();
            Hold(f);
            return f;
        }

        // поиск прибора на портах (поток findPort) приостановлен: прибор в этих тестах - ReadFromPanel,
        // а не то, что отзовётся на последовательных портах машины
        static void Hold(Form1 f)
        {
            for (int i = 0; i < 500 && Field<Thread>(f, "tr") == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Thread tr = Field<Thread>(f, "tr");
            if ((tr.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) == 0)
                tr.Suspend();
            for (int i = 0; i < 1000 && (tr.ThreadState & ThreadState.Suspended) == 0; i++)
                Thread.Sleep(20);
            Application.DoEvents();
        }

        // Память Гранита-8 (dataSettings): общие настройки, зоны 1-4 в разделе 1 и 5-8 в разделе 2, один ключ
        // раздела 1, радиодатчики Полюс-Р2 в зоне 2 и Рапид-Р2 в зоне 3, заводской номер 0x00BC614E
        static byte[] PanelMemory()
        {
            byte[] data = new byte[3632];
            for (int i = 0; i < 864; i++)
                data[i] = 255; // коммуникаторов нет
            byte[] general = { 0x0E, 0x2D, 0x01, 0x00, 20, 1, 198, 128, 0, 0, 60, 120, 0x34, 0x12, 4, 1 };
            Array.Copy(general, 0, data, 3200, general.Length);
            for (int zone = 0; zone < 8; zone++)
            {
                data[3072 + zone * 4] = (byte)(zone == 1 || zone == 2 ? 0x05 : 0x25); // тактика 0 у зон 2, 3
                data[3072 + zone * 4 + 3] = (byte)(zone < 4 ? 1 : 2);
            }
            byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 1, 0x0F, 0, 0, 0, 0, 0, 0, 1 };
            Array.Copy(key, 0, data, 1024, key.Length);
            Array.Copy(BitConverter.GetBytes(12345678), 0, data, 3340, 4);
            data[3472] = 1;  // адрес 1: Полюс-Р2, зона 2
            data[3473] = 2;
            data[3477] = 3;  // адрес 2: Рапид-Р2, зона 3
            data[3478] = 3;
            return data;
        }

        // Прибор на порту: поиск порта (поток findPort) приостановлен, и в Form1 положено то, что этот поток
        // оставляет после ответа прибора на страницу 0 (Гранит-8Р с радиорасширителем) и чтения конфигурации
        // ("Считать из прибора": toolStripButton1_Click создаёт радиоустройства, ChangeConfig заполняет гриды)
        static void ReadFromPanel(Form1 f, byte[] memory, string komm1 = "")
        {
            Hold(f);
            foreach (string name in new[] { "countZone", "countZonePribor" })
                typeof(Form1).GetField(name, NP).SetValue(f, 8);
            typeof(Form1).GetField("identifPribor", NP).SetValue(f, BitConverter.ToInt32(memory, 3340));
            foreach (string name in new[] { "isConnect", "typeRRPribor", "isRRKomm" })
                typeof(Form1).GetField(name, NP).SetValue(f, true);
            Field<Granit>(f, "pribor")._typeRRPribor = true;
            typeof(Form1).GetField("isGSMKomm1", NP).SetValue(f, komm1);   // основной коммуникатор (isKomm1E)
            Field<Granit>(f, "pribor")._komm1 = komm1;
            typeof(Form1).GetField("dataSettings", NP).SetValue(f, (byte[])memory.Clone());
            Field<Granit>(f, "pribor").createArrRR(null);
            typeof(Form1).GetMethod("ChangeConfig", NP).Invoke(f, null);
            Application.DoEvents();
        }

        // "Обновить" на вкладке состояний: прибор отвечает страницами состояния 209-213 и радиоустройств
        // 216-227 (их записи с 3472 в памяти), поток вызывает ChangeStateLineRR по последним страницам
        static void UpdateStateFromPanel(Form1 f, byte[] memory)
        {
            typeof(Form1).GetMethod("btUpdateStateGen_Click", NP).Invoke(f, new object[] { null, EventArgs.Empty });
            Array.Copy(memory, 3328, Field<byte[]>(f, "dataSettings"), 3328, 3632 - 3328);
            foreach (int page in new[] { 213, 227 })
                typeof(Form1).GetMethod("ChangeStateLineRR", NP).Invoke(f, new object[] { page });
            Application.DoEvents();
        }

        static void Close(Form1 f)
        {
            Thread tr = Field<Thread>(f, "tr");
            if ((tr.ThreadState & ThreadState.Suspended) != 0)
                tr.Resume();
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

            // следующий запуск; conf.ini общий для всех запусков программы из этой папки - до трёх попыток
            for (int attempt = 1; ; attempt++)
            {
                Form1 g = Start();
                string title = g.Text;
                Close(g);
                if (title.EndsWith(dir) || attempt == 3)
                {
                    Assert.EndsWith(dir, title);
                    break;
                }
                f = Start();
                SelectDb(f, dir);
                Close(f);
            }
        }

        static Func<Form, bool> Name(string name)
        {
            return Dialogs.Answer<InputText>(t => { t._text = name; t.DialogResult = DialogResult.Yes; });
        }

        static object Scalar(string dir, string db, string sql)
        {
            return Query(dir, db, sql)[0][0];
        }

        [Fact]
        public void SaveToArchiveWritesTheDeviceAndASecondSaveUpdatesIt()
        {
            string dir = MakeDbFolder();
            Form1 f = Start(dir);
            try
            {
                // ключ раздела 3, в котором нет зон: сохранение отказано
                byte[] memory = PanelMemory();
                memory[1024 + 15] = 3;
                ReadFromPanel(f, memory);
                Assert.Equal(new[] { "MessageBoxForm: Не все ключи закреплены за разделами содержащими зоны!" },
                    Click(f, "toolStripButton7", Dialogs.Message(DialogResult.OK)));
                Assert.Equal(0, Query(dir, "Integrity", "select * from ПРИБОР").Count);

                ReadFromPanel(f, PanelMemory());
                UpdateStateFromPanel(f, PanelMemory());
                Assert.Equal(new[] { "InputText: Имя конфигурации" }, Click(f, "toolStripButton7", Name("Склад, 2 этаж")));
                DataView pr = Query(dir, "Integrity", "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР, КОД_ТП, РЕЖИМ from ПРИБОР");
                Assert.Equal(1, pr.Count);
                int id = Convert.ToInt32(pr[0][0]);
                Assert.Equal(new object[] { "Склад, 2 этаж", "12345678", 26, 3 }, new[] { pr[0][1], pr[0][2], pr[0][3], pr[0][4] });
                Assert.Equal(8, Query(dir, "Integrity", "select * from ЗОНА where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal(3, Query(dir, "Integrity", "select * from ВЫХОД where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal(new[] { 1, 2 }, Query(dir, "Integrity", "select НОМЕР_РАЗДЕЛА from РАЗДЕЛ order by 1").Cast<DataRowView>().Select(r => Convert.ToInt32(r[0])));
                Assert.Equal("1:1 2:3", string.Join(" ", Query(dir, "Integrity", "select НОМЕР_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК order by 1").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                Assert.Equal("XXCDAB8967452301", Scalar(dir, "Integrity", "select ИДЕНТИФИКАТОР from ИДЕНТИФИКАТОР"));
                Assert.Equal(1, Query(dir, "Integrity", "select * from КЛЮЧИ where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal("1 2 " + id + " Прибор", string.Join(" ", Query(dir, "Archive", "select B, D, C, G from Journal")[0].Row.ItemArray));

                // датчик с адресом 2 удалён из прибора (отмечен в списке радиоустройств, "Удалить", прибор подтвердил)
                vDataGridView dz = Field<vDataGridView>(f, "DGVDeviceZone");
                Assert.Equal("2", dz.RowsHierarchy.Items[1].Caption);
                dz.CellsArea.SetCellValue(dz.RowsHierarchy.Items[1], dz.ColumnsHierarchy.Items[0], true);
                Assert.Equal(new[] { "MessageBoxForm: Вы действительно хотите удалить устройство?" }, Click(f, "toolStripButton8", Dialogs.Message(DialogResult.Yes)));
                typeof(Form1).GetMethod("ChangeAnalisType", NP).Invoke(f, new object[] { "delDev" });
                // пустое имя - имя по номеру прибора
                Click(f, "toolStripButton7", Name(""));
                pr = Query(dir, "Integrity", "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА from ПРИБОР");
                Assert.Equal(1, pr.Count);
                Assert.Equal(new object[] { id, "Прибор №1" }, new[] { Convert.ToInt32(pr[0][0]), pr[0][1] });
                Assert.Equal(8, Query(dir, "Integrity", "select * from ЗОНА").Count);
                Assert.Equal("1:1", string.Join(" ", Query(dir, "Integrity", "select НОМЕР_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                Assert.Equal(1, Query(dir, "Integrity", "select * from КЛЮЧИ").Count);
                Assert.Equal(1, Query(dir, "Archive", "select * from Journal where B = 3 and D = 2 and C = " + id).Count);
            }
            finally
            {
                Close(f);
            }
        }

        // запись прибора в архив, как в предыдущем тесте: считан, состояние обновлено, "Сохранить в архив"
        static void SaveFromPanel(Form1 f, byte[] memory, string name)
        {
            ReadFromPanel(f, memory);
            UpdateStateFromPanel(f, memory);
            Assert.Equal(new[] { "InputText: Имя конфигурации" }, Click(f, "toolStripButton7", Name(name)));
        }

        [Fact]
        public void LoadFromArchiveFillsTheGridsWithTheChosenDevice()
        {
            string dir = MakeDbFolder();
            Form1 f = Start(dir);
            SaveFromPanel(f, PanelMemory(), "Склад");
            byte[] office = PanelMemory();
            Array.Copy(BitConverter.GetBytes(87654321), 0, office, 3340, 4);
            office[3072 + 4 * 4 + 3] = 1;   // зона 5 в разделе 1
            office[1024 + 7] = 2;           // ключ: снятие
            office[3477] = 0;               // без датчика с адресом 2
            office[3201] = 0x2F;            // извещение об отсутствии 220В на ПЦН1
            SaveFromPanel(f, office, "Офис");
            // ключ стёрт в приборе "Склад", конфигурация сохранена снова
            byte[] store = PanelMemory();
            Array.Clear(store, 1024, 16);
            SaveFromPanel(f, store, "Склад");
            Close(f);

            // при следующем запуске: прибор Гранит-8Р без конфигурации, "Загрузить из архива", второй из списка
            Form1 g = Start(dir);
            try
            {
                byte[] empty = PanelMemory();
                Array.Clear(empty, 1024, 16);
                Array.Clear(empty, 3472, 160);
                ReadFromPanel(g, empty);
                List<string> items = null;
                Click(g, "toolStripButton2", Dialogs.Answer<FormArchiv>(a =>
                {
                    ListView lb = Field<ListView>(a, "LBArchive");
                    items = lb.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    lb.Items[0].Selected = false; // щелчок по второй строке
                    lb.Items[1].Selected = true;
                    a.DialogResult = DialogResult.OK;
                }));
                Assert.Equal(new[] { "Склад (12345678)", "Офис (87654321)" }, items);

                Granit p = Field<Granit>(g, "pribor");
                Assert.Equal(new[] { 1, 1, 1, 1, 1, 2, 2, 2 }, p._arrLineIN.Select(l => l._partition));
                Assert.Equal("CDAB8967452301", p._arrKey[0]._tmk);
                Assert.Equal(2, p._arrKey[0]._tma);
                Assert.Equal(1, p._fault220);
                Assert.Equal(new[] { 1 }, p._arrRR.Where(r => r._typeDevice != -1).Select(r => r._addressDevice));
                Assert.Equal(1, p._arrRR[0]._typeDevice);
                vDataGridView zones = Field<vDataGridView>(g, "DGVSHParamm");
                Assert.Equal("Раздел №1", zones.CellsArea.GetCellValue(zones.RowsHierarchy.Items[4], zones.ColumnsHierarchy.Items[1]));
                Assert.Equal(1, Field<vDataGridView>(g, "DGVDeviceZone").RowsHierarchy.Items.Count);

                // "Склад" загружается без стёртого ключа
                Click(g, "toolStripButton2", Dialogs.Answer<FormArchiv>(a => a.DialogResult = DialogResult.OK));
                Assert.Equal(-1, p._arrKey[0]._tma);
                Assert.Equal(0, Field<vDataGridView>(g, "DGVKey").RowsHierarchy.Items.Count);
            }
            finally
            {
                Close(g);
            }
        }

        [Fact]
        public void PrintCardPreviewShowsItsPagesAndPrintsThem()
        {
            string dir = MakeDbFolder();
            Form1 f = Start(dir);
            try
            {
                ReadFromPanel(f, PanelMemory());
                UpdateStateFromPanel(f, PanelMemory());
                decimal pages = 0, printedPages = 0;
                bool printed = false;
                Func<Form, bool> preview = w =>
                {
                    if (!(w is Ixtario.Controls.FrmPrint))
                        return false;
                    pages = Field<decimal>(w, "countPage");
                    if (Field<NumericUpDown>(w, "numericUpDown1").Maximum != pages || pages == 0)
                        return false; // страницы ещё строятся
                    // "Печать": карточка печатается на принтер (очередь PDF) теми же страницами; если перебор страниц
                    // в f1_PrintPage зациклился, сторож через 20 с даёт ему закончиться, и тест падает
                    using (new System.Threading.Timer(_ => { printed = false; typeof(Form1).GetField("counterPrinting", NP).SetValue(f, 3); }, null, 20000, Timeout.Infinite))
                    {
                        printed = true;
                        typeof(Ixtario.Controls.FrmPrint).GetMethod("PrintButton_Click", NP).Invoke(w, new object[] { null, EventArgs.Empty });
                    }
                    printedPages = Field<decimal>(w, "countPage");
                    w.Close();
                    return true;
                };
                Assert.Equal(new[] { "FrmPrint" }, Click(f, "toolStripButton6", preview).Select(t => t.Split(':')[0]));
                // основные настройки и зоны, ключи, радиоустройства
                Assert.Equal(3, pages);
                Assert.True(printed, "печать не закончилась");
                Assert.Equal(3, printedPages);
            }
            finally
            {
                Close(f);
            }
        }

        // значок из меню редактора карт "Интерактивный значок" ставится щелчком в (x, y) на холсте
        static List<string> PutIcon(Form1 f, string icon, int x, int y, params Func<Form, bool>[] answers)
        {
            Ixtario.Controls.GraphEditor ge = Field<Ixtario.Controls.GraphEditor>(f, "graphEditor2");
            using (Dialogs d = new Dialogs(answers))
            {
                Field<ToolStripMenuItem>(ge, "IconActMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == icon).PerformClick();
                Control gp = Field<Control>(ge, "graphPanel1");
                foreach (string on in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                    typeof(Control).GetMethod(on, NP).Invoke(gp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                Application.DoEvents();
                return d.Shown;
            }
        }

        static Func<Form, bool> Choose(int index)
        {
            return Dialogs.Answer<FormSelect>(s => { Field<ListBox>(s, "lbItems").SelectedIndex = index; s.DialogResult = DialogResult.OK; });
        }

        [Fact]
        public void MapsWithZonePartitionAndSensorIconsAreSavedLoadedAndDeleted()
        {
            // значки карт берутся из ТИП_ЭЛЕМЕНТА выбранной базы при запуске (conf.ini общий - до трёх попыток)
            string dir = MakeDbFolder();
            Form1 f = Start(dir);
            for (int attempt = 1; attempt < 3 && Field<ToolStripMenuItem>(Field<Ixtario.Controls.GraphEditor>(f, "graphEditor2"), "IconActMenuItem").DropDownItems.Count == 0; attempt++)
            {
                Close(f);
                f = Start(dir);
            }
            try
            {
                ReadFromPanel(f, PanelMemory());
                UpdateStateFromPanel(f, PanelMemory());
                Field<VIBlend.WinForms.Controls.vTabControl>(f, "vTabControl2").SelectedIndex = 5; // вкладка "Карты"
                Field<Button>(f, "btCreateMap").PerformClick();
                ListView maps = Field<ListView>(f, "LVListMaps");
                Assert.Equal(new[] { "Карта №1" }, maps.Items.Cast<ListViewItem>().Select(i => i.Text));

                Assert.Equal(new[] { "FormSelect: Выбор зоны" }, PutIcon(f, "Зона", 100, 80, Choose(1)));
                Assert.Equal(new[] { "FormSelect: Выбор раздела" }, PutIcon(f, "Раздел", 300, 80, Choose(1)));
                Assert.Equal(new[] { "FormSelectZone: Радиоустройство на карте" }, PutIcon(f, "Полюс-Р2", 200, 200,
                    Dialogs.Answer<FormSelectZone>(z => z.DialogResult = DialogResult.OK)));
                Ixtario.Controls.GraphEditor ge = Field<Ixtario.Controls.GraphEditor>(f, "graphEditor2");
                Assert.Equal(3, ge.Schema.TableRelayElements.Rows.Count);

                // вторая карта со значком зоны 7; переход между картами возвращает каждой её значки
                Field<Button>(f, "btCreateMap").PerformClick();
                Assert.Equal(new[] { "Карта №1", "Карта №2" }, maps.Items.Cast<ListViewItem>().Select(i => i.Text));
                PutIcon(f, "Зона", 150, 150, Choose(6));
                Assert.Equal(1, ge.Schema.TableRelayElements.Rows.Count);
                maps.Items[1].Selected = false;
                maps.Items[0].Selected = true;
                Application.DoEvents();
                Assert.Equal(3, ge.Schema.TableRelayElements.Rows.Count);

                Click(f, "toolStripButton7", Name("Склад"));
                Assert.Equal("Карта №1, Карта №2", string.Join(", ", Query(dir, "Integrity", "select НАИМЕНОВАНИЕ from КАРТЫ_ОБЪЕКТОВ order by 1").Cast<DataRowView>().Select(r => r[0])));
                Assert.True(((byte[])Scalar(dir, "Graphical", "select Pressed from Picture")).Length > 0);
                // элементы карты ссылаются на зону 2, раздел 2 и датчик с адресом 1 этого прибора
                Assert.Equal("29:2 33:2 1:1 29:7", string.Join(" ", Query(dir, "Integrity",
                    "select ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА, coalesce(ЗОНА.НОМЕР_ЗОНЫ, РАЗДЕЛ.НОМЕР_РАЗДЕЛА, ДАТЧИК.НОМЕР_ДАТЧИКА) from ЭЛЕМЕНТЫ_КАРТЫ " +
                    "left join ЗОНА on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 29 and ЗОНА.КОД_ЗОНЫ = ССЫЛКА " +
                    "left join РАЗДЕЛ on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 33 and РАЗДЕЛ.КОД_РАЗДЕЛА = ССЫЛКА " +
                    "left join ДАТЧИК on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 1 and ДАТЧИК.КОД_ДАТЧИКА = ССЫЛКА order by КОД_КАРТЫ, НОМЕР").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                Assert.Equal(4, Query(dir, "Integrity", "select * from ТОЧКА").Count);
                Assert.Equal(2, Query(dir, "Archive", "select * from Journal where G = 'Карта'").Count);

                // повторное сохранение обновляет те же карты
                Click(f, "toolStripButton7", Name("Склад"));
                Assert.Equal("1 2", string.Join(" ", Query(dir, "Integrity", "select КОД_КАРТЫ from КАРТЫ_ОБЪЕКТОВ order by 1").Cast<DataRowView>().Select(r => r[0])));
                Assert.Equal(2, Query(dir, "Graphical", "select * from Picture").Count);
                Assert.Equal(4, Query(dir, "Integrity", "select * from ЭЛЕМЕНТЫ_КАРТЫ").Count);
                Assert.Equal(2, Query(dir, "Archive", "select * from Journal where G = 'Карта' and B = 3").Count);
            }
            finally
            {
                Close(f);
            }

            Form1 g = Start(dir);
            try
            {
                ReadFromPanel(g, PanelMemory());
                Click(g, "toolStripButton2", Dialogs.Answer<FormArchiv>(a => a.DialogResult = DialogResult.OK));
                ListView maps = Field<ListView>(g, "LVListMaps");
                Assert.Equal(new[] { "Карта №1", "Карта №2" }, maps.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(3, Field<Ixtario.Controls.GraphEditor>(g, "graphEditor2").Schema.TableRelayElements.Rows.Count);

                // первая карта удалена
                Field<VIBlend.WinForms.Controls.vTabControl>(g, "vTabControl2").SelectedIndex = 5;
                using (new Dialogs(Dialogs.Message(DialogResult.Yes)))
                    Field<Button>(g, "btDeleteMap").PerformClick();
                Assert.Equal(new[] { "Карта №2" }, maps.Items.Cast<ListViewItem>().Select(i => i.Text));
                Click(g, "toolStripButton7", Name("Склад"));
                Assert.Equal("Карта №2", Scalar(dir, "Integrity", "select НАИМЕНОВАНИЕ from КАРТЫ_ОБЪЕКТОВ"));
                Assert.Equal(1, Query(dir, "Integrity", "select * from ЭЛЕМЕНТЫ_КАРТЫ").Count);
            }
            finally
            {
                Close(g);
            }
        }

        // нажатие левой кнопки мыши на ячейке грида (строка row, верхний столбец column), как его передаёт окно
        static void CellClick(Form1 f, string grid, int row, int column)
        {
            CellClick(f, grid, row, g => g.ColumnsHierarchy.Items[column]);
        }

        static void CellClick(Form1 f, string grid, int row, Func<vDataGridView, HierarchyItem> column)
        {
            vDataGridView g = Field<vDataGridView>(f, grid);
            DataGridView inner = (DataGridView)typeof(vDataGridView).GetProperty("Inner", NP | BindingFlags.Public).GetValue(g);
            int c = Field<Dictionary<HierarchyItem, int>>(g, "columnIndex")[column(g)];
            System.Drawing.Rectangle r = inner.GetCellDisplayRectangle(c, row, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(on, NP).Invoke(inner, new object[] { e });
            Application.DoEvents();
        }

        static string Cell(Form1 f, string grid, int row, int column)
        {
            vDataGridView g = Field<vDataGridView>(f, grid);
            return Convert.ToString(g.CellsArea.GetCellValue(g.RowsHierarchy.Items[row], g.ColumnsHierarchy.Items[column]));
        }

        [Fact]
        public void EditedSettingsZoneIconsPartitionsAndKeyHolderAreSaved()
        {
            string dir = MakeDbFolder();
            // объект 4660 (номер объекта в памяти прибора) предприятия 1: подразделения и их персонал
            foreach (string sql in new[] { "insert into ПРЕДПРИЯТИЕ values (1, 0)", "insert into ОБЪЕКТ values (4660, 4660, 1, 0, 0)",
                "insert into ПОДРАЗДЕЛЕНИЕ values (1, 'Склад', 0, 1), (2, 'Смена 1', 1, 1), (3, 'Офис', 0, 1)",
                "insert into ПЕРСОНАЛ values (5, 'Иванов', 'Иван', 'Иванович', 2, 1), (6, 'Петров', 'Пётр', 'Петрович', 3, 1)" })
                Query(dir, "Integrity", sql);
            Form1 f = Start(dir);
            try
            {
                ReadFromPanel(f, PanelMemory());
                Granit p = Field<Granit>(f, "pribor");

                // "Режим работы ПЦН 1": список режимов под ячейкой, выбран другой
                CellClick(f, "DGVGenParamm", 0, 0);
                VIBlend.WinForms.Controls.vComboBox cb = Field<VIBlend.WinForms.Controls.vComboBox>(f, "cb");
                Assert.True(cb.Visible);
                int before = p._pcn1mode;
                int other = Enumerable.Range(0, cb.Items.Count).First(i => Convert.ToInt32(((VIBlend.WinForms.Controls.ListItem)cb.Items[i]).Value) != before);
                cb.SelectedIndex = other;
                Application.DoEvents();
                ListItemOf(cb, other, out int mode, out string text);
                Assert.Equal(mode, p._pcn1mode);
                Assert.Equal(text, Cell(f, "DGVGenParamm", 0, 0));
                Assert.False(cb.Visible);

                // "Идентификатор прибора (IDExternal)": поле ввода, остаются шестнадцатеричные цифры
                Assert.Equal("Идентификатор прибора (IDExternal)", Field<vDataGridView>(f, "DGVGenParamm").RowsHierarchy.Items[14].Caption);
                CellClick(f, "DGVGenParamm", 14, 0);
                TextBox tb = Field<TextBox>(f, "tb");
                Assert.True(tb.Visible);
                tb.Text = "a-1f";
                Assert.Equal("A1F", p._IDExternal);
                Assert.Equal("A1F", Cell(f, "DGVGenParamm", 14, 0));

                // таблица разделов: зона 5 переносится в раздел 1
                Assert.Equal("Раздел №2", Cell(f, "DGVSHParamm", 4, 1));
                CellClick(f, "DGVPartition", 0, 4);
                Assert.Equal(1, p._arrLineIN[4]._partition);
                Assert.Equal("Раздел №1", Cell(f, "DGVSHParamm", 4, 1));

                // значок "круглосуточная" зоны 1 (первый в группе "Параметры зоны"): щелчок включает, ещё щелчок выключает
                Field<VIBlend.WinForms.Controls.vTabControl>(f, "vTabControl2").SelectedIndex = 1; // вкладка "Зоны"
                Application.DoEvents();
                foreach (int expected in new[] { 1, 0, 1 })
                {
                    CellClick(f, "DGVSHParamm", 0, g => g.ColumnsHierarchy.Items[2].Items[0]);
                    Assert.Equal(expected, p._arrLineIN[0]._notm);
                }

                // держатель ключа 1 - из дерева подразделений объекта
                Field<VIBlend.WinForms.Controls.vTabControl>(f, "vTabControl2").SelectedIndex = 2; // вкладка "Ключи"
                Application.DoEvents();
                CellClick(f, "DGVKey", 0, 4);
                Assert.True(Field<VIBlend.WinForms.Controls.vControlBox>(f, "vCB").Visible);
                TreeView tree = Field<TreeView>(f, "vTV");
                Assert.Equal("Склад: Смена 1: Иванов Иван Иванович; Офис: Петров Пётр Петрович", string.Join("; ", tree.Nodes.Cast<TreeNode>().Select(Branch)));
                typeof(Control).GetMethod("OnMouseDown", NP).Invoke(Field<Control>(f, "vCB"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Application.DoEvents();
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal(5, p._arrKey[0]._idPerson);
                Assert.Equal("Иванов Иван Иванович", Cell(f, "DGVKey", 0, 4));

                Click(f, "toolStripButton7", Name("Склад"));
                Assert.Equal("5 2 1", string.Join(" ", Query(dir, "Integrity", "select КОД_ПЕРСОНАЛА, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ from ИДЕНТИФИКАТОР")[0].Row.ItemArray));
                Assert.Equal(1, Convert.ToInt32(Scalar(dir, "Integrity", "select КРУГЛОСУТОЧНАЯ from ЗОНА where НОМЕР_ЗОНЫ = 1")));
                Assert.Equal("A1F", Scalar(dir, "Integrity", "select IDExternal from ПРИБОР"));
                Assert.Equal(mode, Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_РЕЖИМА from ВЫХОД where НОМЕР_ВЫХОДА = 1 and КОД_ТИПА_ВЫХОДА = 1")));
                Assert.Equal(1, Convert.ToInt32(Scalar(dir, "Integrity", "select НОМЕР_РАЗДЕЛА from ЗОНА inner join РАЗДЕЛ on ЗОНА.КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА where НОМЕР_ЗОНЫ = 5")));
            }
            finally
            {
                Close(f);
            }
        }

        // узел дерева со всеми вложенными: "узел: вложенный: ..."
        static string Branch(TreeNode n)
        {
            return n.Nodes.Count == 0 ? n.Text : n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(Branch));
        }

        static void ListItemOf(VIBlend.WinForms.Controls.vComboBox cb, int index, out int value, out string text)
        {
            VIBlend.WinForms.Controls.ListItem item = (VIBlend.WinForms.Controls.ListItem)cb.Items[index];
            value = Convert.ToInt32(item.Value);
            text = item.Text;
        }

        static List<string> Items(FormArchiv a)
        {
            return Field<ListView>(a, "LBArchive").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        [Fact]
        public void ArchiveListIsFilteredAndADeviceDeleted()
        {
            string dir = MakeDbFolder();
            Form1 f = Start(dir);
            try
            {
                SaveFromPanel(f, PanelMemory(), "Склад");
                byte[] office = PanelMemory();
                Array.Copy(BitConverter.GetBytes(87654321), 0, office, 3340, 4);
                SaveFromPanel(f, office, "Офис");
                // проводной Гранит-8 из АРМ (не радио: в общем списке радиоприбора его нет)
                Query(dir, "Integrity", "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР, РЕЖИМ) values (26, 'Гараж', '555', 2)");
                Query(dir, "Integrity", "insert into ЗОНА(КОД_ПРИБОРА, НОМЕР_ЗОНЫ) select 3, НОМЕР_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = 1");

                List<List<string>> lists = new List<List<string>>();
                Click(f, "toolStripButton2", Dialogs.Answer<FormArchiv>(a =>
                {
                    lists.Add(Items(a));
                    Field<ToolStripItem>(a, "btFilterIdentif").PerformClick();     // этот прибор (заводской номер)
                    lists.Add(Items(a));
                    Field<ToolStripItem>(a, "btFilterCountZone").PerformClick();   // приборы с тем же числом зон
                    lists.Add(Items(a));
                    Field<ToolStripItem>(a, "btFilterAll").PerformClick();
                    ListView lb = Field<ListView>(a, "LBArchive");
                    lb.Items[1].Selected = false;
                    lb.Items[0].Selected = true;
                    Field<ToolStripItem>(a, "btDeleteKonf").PerformClick();
                    lists.Add(Items(a));
                    a.DialogResult = DialogResult.Cancel;
                }));
                Assert.Equal(new[] { "Склад (12345678), Офис (87654321)", "Офис (87654321)", "Склад (12345678), Офис (87654321), Гараж (555)", "Офис (87654321)" },
                    lists.Select(l => string.Join(", ", l)));
                Assert.Equal("Склад", Scalar(dir, "Integrity", "select ХАРАКТЕРИСТИКА from ПРИБОР where УДАЛЕН <> 0"));
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void CommunicatorPhonesAndGprsAreEditedSavedAndLoadedBack()
        {
            string dir = MakeDbFolder();
            // GSM-каналы приёма пульта, на которые коммуникатор передаёт
            Query(dir, "Integrity", "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН) values (0, 2, '9161234567'), (0, 2, '4951234567')");
            Form1 f = Start(dir);
            try
            {
                byte[] memory = PanelMemory();
                memory[278] = 1;   // GT-коммуникатор с одной SIM-картой
                ReadFromPanel(f, memory, "GT");
                Field<VIBlend.WinForms.Controls.vTabControl>(f, "vTabControl2").SelectedIndex = 4; // "Коммуникаторы"
                Application.DoEvents();
                Assert.Equal(new[] { "FormPhone: Телефоны пульта" }, CellClickAnswered(f, "DGVKomm1", 5, 0, Dialogs.Answer<FormPhone>(p =>
                {
                    TextBox[] tb = Field<TextBox[]>(p, "tbNumm");
                    tb[0].Text = "89161234567";
                    tb[1].Text = "84951234567";
                    p.DialogResult = DialogResult.OK;
                })));
                Assert.Equal("9161234567; 4951234567; ", Cell(f, "DGVKomm1", 5, 0));
                // "Наличие GPRS": да - строки GPRS SIM становятся доступны
                Assert.False(Field<vDataGridView>(f, "DGVKomm1").RowsHierarchy.Items[6].Enabled);
                CellClick(f, "DGVKomm1", 3, 0);
                VIBlend.WinForms.Controls.vComboBox cb = Field<VIBlend.WinForms.Controls.vComboBox>(f, "cb");
                cb.SelectedIndex = Enumerable.Range(0, cb.Items.Count).First(i => Convert.ToInt32(((VIBlend.WinForms.Controls.ListItem)cb.Items[i]).Value) == 1);
                Application.DoEvents();
                Assert.True(Field<vDataGridView>(f, "DGVKomm1").RowsHierarchy.Items[6].Enabled);
                Assert.Equal(new[] { "FormGPRS: Настройки GPRS" }, CellClickAnswered(f, "DGVKomm1", 6, 0, Dialogs.Answer<FormGPRS>(g =>
                {
                    g._accessPointName = "internet.mts.ru";
                    g._userNameSIM = "mts";
                    g._passwordSIM = "mts";
                    g.DialogResult = DialogResult.OK;
                })));
                Click(f, "toolStripButton7", Name("Склад"));
                Assert.Equal(4, Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_ТИПА_МОДЕМА from МОДЕМ")));
                Assert.Equal("internet.mts.ru mts mts", string.Join(" ", Query(dir, "Integrity", "select СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_МОДЕМА <> 0")[0].Row.ItemArray));
                Assert.Equal("1 2", string.Join(" ", Query(dir, "Integrity", "select КОД_КАНАЛА_ПОЛУЧАТЕЛЯ from КАНАЛЫ_МОДЕМА order by ПРИОРИТЕТ").Cast<DataRowView>().Select(r => r[0])));
            }
            finally
            {
                Close(f);
            }

            Form1 g2 = Start(dir);
            try
            {
                ReadFromPanel(g2, PanelMemory(), "GT");
                Click(g2, "toolStripButton2", Dialogs.Answer<FormArchiv>(a => a.DialogResult = DialogResult.OK));
                ModemGSM gsm = (ModemGSM)Field<Granit>(g2, "pribor")._arrModem[0];
                Assert.Equal("internet.mts.ru", gsm._accessPointName1);
                Assert.Equal("mts", gsm._userNameSIM1);
                Assert.Equal("9161234567; 4951234567", gsm._numm1._numm + "; " + gsm._numm2._numm);
            }
            finally
            {
                Close(g2);
            }
        }

        static List<string> CellClickAnswered(Form1 f, string grid, int row, int column, params Func<Form, bool>[] answers)
        {
            using (Dialogs d = new Dialogs(answers))
            {
                CellClick(f, grid, row, column);
                return d.Shown;
            }
        }
    }
}
