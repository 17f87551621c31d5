using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ixtario.SupportClass;
using VIBlend.WinForms.DataGridView;
using Xunit;

namespace SettingPribors.Tests
{
    // Архив АРМ «Лавина»: прибор (stubs/Panel) найден и его конфигурация считана ("Считать из прибора"), как у программы
    public class Form1DbTests
    {
        /// <summary>
        /// Binding flags for reaching private instance fields and methods of forms and controls by
        /// reflection.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a misspelled field fails here with a
            // NullReferenceException rather than a clear message.
            return (T)o.GetType().GetField(name, NP).GetValue(o);
        }

        // запрос к базе папки dir (Integrity, Graphical, Archive) через ту же OleDb, что у программы
        static DataView Query(string dir, string db, string sql)
        {
            // The connection type is taken by reflection from fillFieldInDB's first parameter, so
            // the tests use whatever type the program uses. Each call opens a new connection to
            // dir/db.sar and disposes it afterwards.
            Type type = typeof(Granit).GetMethod("fillFieldInDB").GetParameters()[0].ParameterType;
            using (IDisposable conn = (IDisposable)Activator.CreateInstance(type, Func.GetConnectionString(Path.Combine(dir, db + ".sar"))))
            {
                type.GetMethod("Open").Invoke(conn, null);
                return (DataView)typeof(Func).GetMethod("getSelectDb").Invoke(null, new object[] { conn, sql });
            }
        }

        static object Scalar(string dir, string db, string sql)
        {
            // Reads the first column of the first row; an empty result throws.
            return Query(dir, db, sql)[0][0];
        }

        // "Файл → Выбрать базу": папка dir в окне выбора
        static void SelectDb(PanelApp app, string dir, string message = null)
        {
            // The folder chooser is answered with dir and OK. If the program is expected to reject
            // the folder, its message is answered before waiting.
            Task select = app.Menu("tsmSelectDB");
            app.Answer<FormSelectDB>(s => { s._dir = dir; s.DialogResult = DialogResult.OK; });
            if (message != null)
                app.Answer(message, DialogResult.OK);
            app.Wait(select, "выбор базы");
        }

        [Fact]
        public void SelectDatabaseChecksTheVersionAndIsUsedAgainAtTheNextStart()
        {
            // Two fresh folders are used; the second has its Archive version lowered to 620 so
            // that it must be refused.
            string dir = PanelApp.MakeDbFolder();
            string old = PanelApp.MakeDbFolder();
            Query(old, "Archive", "update PCNdb set dbVer = 620");
            // запуск без базы (в conf.ini - папка без баз)
            using (PanelApp app = new PanelApp(Path.Combine(dir, "нет")))
            {
                SelectDb(app, dir);
                Assert.EndsWith(dir, app.Get(() => app.Form.Text));
                // база АРМ старее 6.3.0 (хотя бы одна из трёх) не принимается и не запоминается
                SelectDb(app, old, "Необходимо подключиться к базе АРМ Инженера не ниже версии 6.3.0");
                Assert.False(app.Field<ToolStrip>("toolStrip2").Enabled);
                // снова верная база: архив доступен сразу, без прибора
                SelectDb(app, dir);
                Assert.True(app.Field<ToolStrip>("toolStrip2").Enabled && app.Field<ToolStripItem>("загрузитьИзАрхиваToolStripMenuItem").Enabled);
                // типы радиоустройств - из выбранной базы
                using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
                {
                    // Reading the panel fills the device grid with radio device types from the
                    // currently selected database.
                    app.ReadConfig();
                    Assert.Equal("ДИП-Р2", app.Cell("DGVDeviceZone", 0, 1));
                }
            }
            // следующий запуск - с базой из conf.ini
            using (PanelApp next = new PanelApp(null))
                Assert.EndsWith(dir, next.Get(() => next.Form.Text));
        }

        // "Сохранить в архив" с именем конфигурации name
        static void Save(PanelApp app, string name)
        {
            // toolStripButton7 saves; the name prompt is answered with Yes.
            Task save = app.Menu("toolStripButton7");
            app.Answer<InputText>(t => { t._text = name; t.DialogResult = DialogResult.Yes; });
            app.Wait(save, "сохранение");
        }

        // "Загрузить из архива": строка row списка
        static void Load(PanelApp app, int row)
        {
            // Exactly one archive row, the one at index row, is left selected before OK.
            Task load = app.Menu("toolStripButton2");
            app.Answer<FormArchiv>(a =>
            {
                ListView lb = Field<ListView>(a, "LBArchive");
                foreach (ListViewItem i in lb.Items)
                    i.Selected = i.Index == row;
                a.DialogResult = DialogResult.OK;
            });
            app.Wait(load, "загрузка из архива");
        }

        [Fact]
        public void SaveToArchiveWritesTheDeviceAndASecondSaveUpdatesIt()
        {
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                string dir = app.Db;
                app.ReadConfig();
                // зона 8 - в раздел 2: у ключа раздела 3 не остаётся зон, сохранение отказано
                app.Menu("ключиToolStripMenuItem");
                // Clicking row 1, column 7 of the partition grid moves zone 8; the refused save
                // must leave ПРИБОР empty.
                app.Click("DGVPartition", 1, g => g.ColumnsHierarchy.Items[7]);
                Task refused = app.Menu("toolStripButton7");
                app.Answer("Не все ключи закреплены за разделами содержащими зоны!", DialogResult.OK);
                app.Wait(refused, "отказ в сохранении");
                Assert.Equal(0, Query(dir, "Integrity", "select * from ПРИБОР").Count);

                // Moving zone 8 to the third partition row gives every key's partition a zone
                // again, so this save succeeds.
                app.Click("DGVPartition", 2, g => g.ColumnsHierarchy.Items[7]);
                Save(app, "Склад, 2 этаж");
                DataView pr = Query(dir, "Integrity", "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР, КОД_ТП, РЕЖИМ from ПРИБОР");
                Assert.Equal(1, pr.Count);
                int id = Convert.ToInt32(pr[0][0]);
                // A single device row is expected, with КОД_ТП 26, the panel's serial number and
                // РЕЖИМ 3.
                Assert.Equal(new object[] { "Склад, 2 этаж", "305419896", 26, 3 }, new[] { pr[0][1], pr[0][2], pr[0][3], pr[0][4] });
                Assert.Equal(8, Query(dir, "Integrity", "select * from ЗОНА where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal(3, Query(dir, "Integrity", "select * from ВЫХОД where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal(new[] { 1, 2, 3 }, Query(dir, "Integrity", "select НОМЕР_РАЗДЕЛА from РАЗДЕЛ order by 1").Cast<DataRowView>().Select(r => Convert.ToInt32(r[0])));
                // Each pair is sensor number and type code, ordered by sensor number.
                Assert.Equal("1:4 2:1", string.Join(" ", Query(dir, "Integrity", "select НОМЕР_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК order by 1").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                // Identifiers are stored with a leading "XX". fillFieldInDB removes every X when
                // it loads them back.
                Assert.Equal("XXF6E5D4C3B2A101 XX66554433221101 XXCCBBAA99887701", string.Join(" ", Query(dir, "Integrity", "select ИДЕНТИФИКАТОР from ИДЕНТИФИКАТОР order by НОМЕР_ИДЕНТИФИКАТОРА").Cast<DataRowView>().Select(r => r[0])));
                Assert.Equal(3, Query(dir, "Integrity", "select * from КЛЮЧИ where КОД_ПРИБОРА = " + id).Count);
                Assert.Equal(1, Query(dir, "Integrity", "select * from МОДЕМ").Count);
                // The first save is expected to log a Journal row with B = 1 for this device; the
                // second save below is expected to log B = 3.
                Assert.Equal("1 2 " + id + " Прибор", string.Join(" ", Query(dir, "Archive", "select B, D, C, G from Journal")[0].Row.ItemArray));

                // датчик с адресом 2 удалён из прибора (отмечен в списке радиоустройств, "Удалить", прибор подтвердил)
                app.Idle();
                app.Menu("радиоустройстваToolStripMenuItem");
                app.Click("DGVDeviceZone", 1, g => g.ColumnsHierarchy.Items[0]);
                app.Menu("toolStripButton8");
                app.Answer("Вы действительно хотите удалить устройство?", DialogResult.Yes);
                app.Answer("Устройство успешно удалено!!!", DialogResult.OK);
                // Waits until the device grid shows one row, meaning the removal reached the grid.
                app.Wait(() => app.Rows("DGVDeviceZone") == 1, "устройство удалено");
                // пустое имя - имя по номеру прибора
                Save(app, "");
                pr = Query(dir, "Integrity", "select КОД_ПРИБОРА, ХАРАКТЕРИСТИКА from ПРИБОР");
                Assert.Equal(1, pr.Count);
                Assert.Equal(new object[] { id, "Прибор №1" }, new[] { Convert.ToInt32(pr[0][0]), pr[0][1] });
                Assert.Equal(8, Query(dir, "Integrity", "select * from ЗОНА").Count);
                // Only sensor 1 remains after the removal.
                Assert.Equal("1:4", string.Join(" ", Query(dir, "Integrity", "select НОМЕР_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                Assert.Equal(3, Query(dir, "Integrity", "select * from КЛЮЧИ").Count);
                Assert.Equal(1, Query(dir, "Integrity", "select * from МОДЕМ").Count);
                Assert.Equal(1, Query(dir, "Archive", "select * from Journal where B = 3 and D = 2 and C = " + id).Count);
            }
        }

        // прибор с памятью pages найден в программе с базами dir, конфигурация считана и сохранена в архив под именем name
        static void SaveFromPanel(string dir, string pages, string name)
        {
            using (PanelStandIn panel = new PanelStandIn(pages))
            using (PanelApp app = new PanelApp(dir))
            {
                app.ReadConfig();
                Save(app, name);
            }
        }

        // "Офис": заводской номер 87654321, зона 5 "тихая" в разделе 1, ключ 1 - снятие, без датчика с адресом 2,
        // извещение об отсутствии 220В на ПЦН1
        static readonly string office = PanelMemory.With(
            "209: 00 00 00 00 00 00 00 00 03 00 8C 00 B1 7F 39 05",
            "194: 2D 00 00 01 25 00 00 02 25 00 00 02 01 00 00 03",
            "65: 01 A1 B2 C3 D4 E5 F6 02 0F 00 00 00 00 00 00 01",
            "218: 04 08 03 00 00",
            "201: 0E 2F 01 00 14 01 00 00 00 00 3C 78 34 12 01 00");

        [Fact]
        public void LoadFromArchiveFillsTheGridsWithTheChosenDevice()
        {
            string dir = PanelApp.MakeDbFolder();
            // Two configurations with different serial numbers are saved into the same folder.
            SaveFromPanel(dir, PanelMemory.Pages, "Склад");
            SaveFromPanel(dir, office, "Офис");

            // при следующем запуске: ключи стёрты в приборе "Склад", конфигурация сохранена снова;
            // "Загрузить из архива", второй из списка
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.With("65:", "66:", "67:")))
            using (PanelApp app = new PanelApp(dir))
            {
                app.ReadConfig();
                Save(app, "Склад");
                List<string> items = null;
                Task load = app.Menu("toolStripButton2");
                app.Answer<FormArchiv>(a =>
                {
                    ListView lb = Field<ListView>(a, "LBArchive");
                    items = lb.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    // Row 0 is deselected so that only the second configuration is loaded.
                    lb.Items[0].Selected = false; // щелчок по второй строке
                    lb.Items[1].Selected = true;
                    a.DialogResult = DialogResult.OK;
                });
                app.Wait(load, "загрузка из архива");
                // Archive entries are listed as the name followed by the serial number in
                // parentheses.
                Assert.Equal(new[] { "Склад (305419896)", "Офис (87654321)" }, items);

                Granit p = app.Field<Granit>("pribor");
                app.Get(() =>
                {
                    Assert.Equal(8, p._countZone);
                    // These values come from the second configuration's panel memory, read back
                    // through fillFieldInDB: pcn1 2, pcn2 3, pcn3 1 and IWork 20.
                    Assert.Equal(new[] { 2, 3, 1, 20 }, new[] { p._pcn1mode, p._pcn2mode, p._pcn3, p._IWork });
                    Assert.Equal(1, p._fault220);
                    // Zone partitions and the partition-2 zone flags agree: zones 6 and 7 are in
                    // partition 2, giving flags at indexes 5 and 6.
                    Assert.Equal(new[] { 1, 1, 1, 1, 1, 2, 2, 3 }, p._arrLineIN.Select(l => l._partition));
                    Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 2, 0 }, p._arrLineIN.Select(l => l._mode));
                    Assert.Equal(1, p._arrLineIN[4]._silent);
                    Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0 }, p._arrPartition[1]._arrZone);
                    // _tma 2 is what fillFieldInDB assigns for key type code 4, and the identifier
                    // appears with its X characters removed.
                    Assert.Equal(new object[] { "F6E5D4C3B2A101", 2, 1 }, new object[] { p._arrKey[0]._tmk, p._arrKey[0]._tma, p._arrKey[0]._partition });
                    // Unused sensor slots have _typeDevice -1, so only the sensor at address 1 is
                    // counted.
                    Assert.Equal(new[] { 1 }, p._arrRR.Where(r => r._typeDevice != -1).Select(r => r._addressDevice));
                    Assert.Equal(4, p._arrRR[0]._typeDevice);
                    return 0;
                });
                Assert.Equal("Раздел №1", app.Cell("DGVSHParamm", 4, 1));
                Assert.Equal(1, app.Rows("DGVDeviceZone"));

                // "Склад" загружается без стёртых ключей
                Load(app, 0);
                // Loading the first configuration again leaves key 1 without a type and the key
                // grid empty.
                Assert.Equal(-1, app.Get(() => p._arrKey[0]._tma));
                Assert.Equal(0, app.Rows("DGVKey"));
            }
        }

        [Fact]
        public void PrintCardPreviewShowsItsPagesAndPrintsThem()
        {
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Task print = app.Menu("toolStripButton6");
                Ixtario.Controls.FrmPrint w = (Ixtario.Controls.FrmPrint)app.Dialog(f => f is Ixtario.Controls.FrmPrint, "предпросмотр карточки");
                decimal pages = 0;
                // Waits until the page count is known and the page selector's maximum matches it.
                app.Wait(() => (pages = Field<decimal>(w, "countPage")) != 0 && Field<NumericUpDown>(w, "numericUpDown1").Maximum == pages, "страницы карточки");
                // основные настройки и зоны, коммуникатор, ключи, радиоустройства
                Assert.Equal(4, pages);
                // "Печать": карточка печатается на принтер (очередь PDF, файлы в ~/PDF) теми же страницами; если перебор
                // страниц в f1_PrintPage зациклился, сторож через 20 с даёт ему закончиться, и тест падает
                string pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), file = null;
                // The start time is moved back one second so that a PDF written within the same
                // second as start still counts.
                DateTime start = DateTime.Now.AddSeconds(-1);
                bool printed = true;
                // The timer fires once after 20 seconds; it clears printed and sets
                // counterPrinting to 3 on the form. Disposing the timer when printing returns
                // first stops the callback from running.
                using (new System.Threading.Timer(_ => { printed = false; typeof(Form1).GetField("counterPrinting", NP).SetValue(app.Form, 3); }, null, 20000, Timeout.Infinite))
                    app.Get(() => typeof(Ixtario.Controls.FrmPrint).GetMethod("PrintButton_Click", NP).Invoke(w, new object[] { null, EventArgs.Empty }));
                Assert.True(printed, "печать не закончилась");
                Assert.Equal(4, app.Get(() => Field<decimal>(w, "countPage")));
                // A file only counts once it is newer than start and contains the PDF end marker
                // "%%EOF", so a partly written file is not read.
                app.WaitFile(() => (file = Directory.Exists(pdf) ? Directory.GetFiles(pdf).FirstOrDefault(f => File.GetLastWriteTime(f) > start && File.ReadAllText(f).Contains("%%EOF")) : null) != null, "PDF карточки");
                Assert.Contains("/Count 4", File.ReadAllText(file));
                app.Do(() => w.Close());
                app.Wait(print, "закрытие предпросмотра");
            }
        }

        // значок из меню редактора карт "Интерактивный значок" ставится щелчком в (x, y) на холсте;
        // answer отвечает на окно выбора, которое он открывает
        static void PutIcon(PanelApp app, string icon, int x, int y, Action answer)
        {
            // Picks the icon from the editor's menu by its text, then replays a left-button press,
            // move and release at (x, y) on the canvas through reflection. This runs as a task so
            // that answer can handle the chooser it opens.
            Ixtario.Controls.GraphEditor ge = app.Field<Ixtario.Controls.GraphEditor>("graphEditor2");
            Task put = app.Do(() =>
            {
                Field<ToolStripMenuItem>(ge, "IconActMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == icon).PerformClick();
                Control gp = Field<Control>(ge, "graphPanel1");
                foreach (string on in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                    typeof(Control).GetMethod(on, NP).Invoke(gp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            });
            answer();
            app.Wait(put, "значок " + icon);
        }

        /// <summary>
        /// Returns a deferred answer: it checks the chooser's title and then selects the list entry
        /// at index.
        /// </summary>
        static Action Choose(PanelApp app, string title, int index)
        {
            return () =>
            {
                Form select = app.Dialog(f => f is FormSelect, "окно выбора");
                Assert.Equal(title, app.Get(() => select.Text));
                app.Answer<FormSelect>(s => { Field<ListBox>(s, "lbItems").SelectedIndex = index; s.DialogResult = DialogResult.OK; });
            };
        }

        static string[] Maps(PanelApp app)
        {
            return app.Get(() => app.Field<ListView>("LVListMaps").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        static int Icons(PanelApp app)
        {
            // Counts the element rows of the schema currently shown in the editor.
            return app.Get(() => app.Field<Ixtario.Controls.GraphEditor>("graphEditor2").Schema.TableRelayElements.Rows.Count);
        }

        [Fact]
        public void MapsWithZonePartitionAndSensorIconsAreSavedLoadedAndDeleted()
        {
            string dir = PanelApp.MakeDbFolder();
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            {
                using (PanelApp app = new PanelApp(dir))
                {
                    app.ReadConfig();
                    app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 5); // вкладка "Карты"
                    app.Wait(app.Do(() => app.Field<Button>("btCreateMap").PerformClick()), "новая карта");
                    Assert.Equal(new[] { "Карта №1" }, Maps(app));

                    // List index 1 selects zone 2 and partition 2, as the stored element check
                    // below confirms.
                    PutIcon(app, "Зона", 100, 80, Choose(app, "Выбор зоны", 1));
                    PutIcon(app, "Раздел", 300, 80, Choose(app, "Выбор раздела", 1));
                    // The sensor icon opens a zone chooser that is accepted unchanged; the icon is
                    // tied to the sensor at address 2.
                    PutIcon(app, "Полюс-Р2", 200, 200, () => app.Answer<FormSelectZone>(z => z.DialogResult = DialogResult.OK));
                    Assert.Equal(3, Icons(app));

                    // вторая карта со значком зоны 7; переход между картами возвращает каждой её значки
                    app.Wait(app.Do(() => app.Field<Button>("btCreateMap").PerformClick()), "вторая карта");
                    Assert.Equal(new[] { "Карта №1", "Карта №2" }, Maps(app));
                    PutIcon(app, "Зона", 150, 150, Choose(app, "Выбор зоны", 6));
                    Assert.Equal(1, Icons(app));
                    app.Get(() =>
                    {
                        ListView maps = app.Field<ListView>("LVListMaps");
                        maps.Items[1].Selected = false;
                        // Selecting the first map again must bring back its three icons.
                        return maps.Items[0].Selected = true;
                    });
                    Assert.Equal(3, Icons(app));

                    Save(app, "Склад");
                    Assert.Equal("Карта №1, Карта №2", string.Join(", ", Query(dir, "Integrity", "select НАИМЕНОВАНИЕ from КАРТЫ_ОБЪЕКТОВ order by 1").Cast<DataRowView>().Select(r => r[0])));
                    // The stored picture must have a non-empty Pressed blob.
                    Assert.True(((byte[])Scalar(dir, "Graphical", "select Pressed from Picture")).Length > 0);
                    // элементы карты ссылаются на зону 2, раздел 2 и датчик с адресом 2 (Полюс-Р2) этого прибора
                    Assert.Equal("29:2 33:2 1:2 29:7", string.Join(" ", Query(dir, "Integrity",
                        "select ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА, coalesce(ЗОНА.НОМЕР_ЗОНЫ, РАЗДЕЛ.НОМЕР_РАЗДЕЛА, ДАТЧИК.НОМЕР_ДАТЧИКА) from ЭЛЕМЕНТЫ_КАРТЫ " +
                        "left join ЗОНА on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 29 and ЗОНА.КОД_ЗОНЫ = ССЫЛКА " +
                        "left join РАЗДЕЛ on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 33 and РАЗДЕЛ.КОД_РАЗДЕЛА = ССЫЛКА " +
                        "left join ДАТЧИК on ЭЛЕМЕНТЫ_КАРТЫ.КОД_ТИПА_ЭЛЕМЕНТА = 1 and ДАТЧИК.КОД_ДАТЧИКА = ССЫЛКА order by КОД_КАРТЫ, НОМЕР").Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
                    // Four points are expected after the first save.
                    Assert.Equal(4, Query(dir, "Integrity", "select * from ТОЧКА").Count);
                    Assert.Equal(2, Query(dir, "Archive", "select * from Journal where G = 'Карта'").Count);

                    // повторное сохранение обновляет те же карты
                    Save(app, "Склад");
                    // The second save keeps map codes 1 and 2 and adds no further pictures or
                    // elements; its journal rows use B = 3.
                    Assert.Equal("1 2", string.Join(" ", Query(dir, "Integrity", "select КОД_КАРТЫ from КАРТЫ_ОБЪЕКТОВ order by 1").Cast<DataRowView>().Select(r => r[0])));
                    Assert.Equal(2, Query(dir, "Graphical", "select * from Picture").Count);
                    Assert.Equal(4, Query(dir, "Integrity", "select * from ЭЛЕМЕНТЫ_КАРТЫ").Count);
                    Assert.Equal(2, Query(dir, "Archive", "select * from Journal where G = 'Карта' and B = 3").Count);
                }

                // при следующем запуске карты загружаются из архива, первая удаляется
                using (PanelApp app = new PanelApp(dir))
                {
                    // Connect is used instead of reading the panel, so the configuration comes
                    // only from the archive.
                    app.Connect();
                    Load(app, 0);
                    Assert.Equal(new[] { "Карта №1", "Карта №2" }, Maps(app));
                    Assert.Equal(3, Icons(app));
                    // датчик с адресом 2 знает свою зону и номер своего значка на карте (третий)
                    SettingPribors.RR sensor = app.Get(() => app.Field<Granit>("pribor")._arrRR[1]);
                    Assert.Equal(Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_ЗОНЫ from ДАТЧИК where НОМЕР_ДАТЧИКА = 2")), sensor._idZone);
                    Assert.Equal(3, sensor._indexGraph);

                    app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 5);
                    // Deleting asks for confirmation; after the next save only map 2 and its
                    // single element remain.
                    Task delete = app.Do(() => app.Field<Button>("btDeleteMap").PerformClick());
                    app.Answer("Вы действительно хотите удалить карту?", DialogResult.Yes);
                    app.Wait(delete, "удаление карты");
                    Assert.Equal(new[] { "Карта №2" }, Maps(app));
                    Save(app, "Склад");
                    Assert.Equal("Карта №2", Scalar(dir, "Integrity", "select НАИМЕНОВАНИЕ from КАРТЫ_ОБЪЕКТОВ"));
                    Assert.Equal(1, Query(dir, "Integrity", "select * from ЭЛЕМЕНТЫ_КАРТЫ").Count);
                }
            }
        }

        // значок прибора ссылается на код прибора (КОД_ПРИБОРА), по которому карты прибора ищутся и удаляются, а не на его номер:
        // в новой карте нового и сохранённого прибора и в прежней карте
        [Fact]
        public void MapDeviceIconsReferToTheDeviceKey()
        {
            // A device already in the database takes КОД_ПРИБОРА 1 and number 7, so the saved one
            // gets code 2 and number 8.
            string dir = PanelApp.MakeDbFolder();
            // прибор из АРМ с номером 7: сохраняемый получит код 2 и номер 8
            Query(dir, "Integrity", "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР, РЕЖИМ, НОМЕР_ПРИБОРА) values (26, 'Гараж', '555', 2, 7)");
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp(dir))
            {
                app.ReadConfig();
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 5); // вкладка "Карты"
                app.Wait(app.Do(() => app.Field<Button>("btCreateMap").PerformClick()), "новая карта");
                // The device icon opens no chooser, so the answer does nothing.
                PutIcon(app, "Прибор", 100, 80, () => { });
                Save(app, "Склад");
                // вторая карта со значком прибора; повторное сохранение
                app.Wait(app.Do(() => app.Field<Button>("btCreateMap").PerformClick()), "вторая карта");
                PutIcon(app, "Прибор", 150, 150, () => { });
                Save(app, "Склад");
                // Both type 34 elements reference code 2, not number 8. That matches
                // fillFieldInDB, which compares type 34 elements against ПРИБОР.КОД_ПРИБОРА.
                Assert.Equal(2, Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_ПРИБОРА from ПРИБОР where ХАРАКТЕРИСТИКА = 'Склад'")));
                Assert.Equal("1:2 2:2", string.Join(" ", Query(dir, "Integrity", "select КОД_КАРТЫ, ССЫЛКА from ЭЛЕМЕНТЫ_КАРТЫ where КОД_ТИПА_ЭЛЕМЕНТА = 34 order by КОД_КАРТЫ, КОД_ЭЛЕМЕНТА")
                    .Cast<DataRowView>().Select(r => r[0] + ":" + r[1])));
            }
        }

        // значение из списка под ячейкой (vComboBox cb программы)
        static void ChooseValue(PanelApp app, Func<int, bool> value, out int chosen, out string text)
        {
            // Picks the first list item whose value satisfies the predicate. Selecting it must
            // close the list, and the item's value and text are returned for checks against the
            // device and the grid.
            VIBlend.WinForms.Controls.ListItem item = app.Get(() =>
            {
                VIBlend.WinForms.Controls.vComboBox cb = app.Field<VIBlend.WinForms.Controls.vComboBox>("cb");
                Assert.True(cb.Visible);
                int index = Enumerable.Range(0, cb.Items.Count).First(i => value(Convert.ToInt32(((VIBlend.WinForms.Controls.ListItem)cb.Items[i]).Value)));
                cb.SelectedIndex = index;
                Assert.False(cb.Visible);
                return (VIBlend.WinForms.Controls.ListItem)cb.Items[index];
            });
            chosen = Convert.ToInt32(item.Value);
            text = item.Text;
        }

        [Fact]
        public void EditedSettingsZoneIconsPartitionsAndKeyHolderAreSaved()
        {
            // Seeds object 4660 of enterprise 1 with three subdivisions and two staff members, so
            // the key holder tree has data to show.
            string dir = PanelApp.MakeDbFolder();
            // объект 4660 (номер объекта в памяти прибора) предприятия 1: подразделения и их персонал
            foreach (string sql in new[] { "insert into ПРЕДПРИЯТИЕ values (1, 0)", "insert into ОБЪЕКТ values (4660, 4660, 1, 0, 0)",
                "insert into ПОДРАЗДЕЛЕНИЕ values (1, 'Склад', 0, 1), (2, 'Смена 1', 1, 1), (3, 'Офис', 0, 1)",
                "insert into ПЕРСОНАЛ values (5, 'Иванов', 'Иван', 'Иванович', 2, 1), (6, 'Петров', 'Пётр', 'Петрович', 3, 1)" })
                Query(dir, "Integrity", sql);
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp(dir))
            {
                app.ReadConfig();
                Granit p = app.Field<Granit>("pribor");

                // "Режим работы ПЦН 1": список режимов под ячейкой, выбран другой
                app.Click("DGVGenParamm", 0, g => g.ColumnsHierarchy.Items[0]);
                int before = app.Get(() => p._pcn1mode);
                ChooseValue(app, v => v != before, out int mode, out string text);
                Assert.Equal(mode, app.Get(() => p._pcn1mode));
                Assert.Equal(text, app.Cell("DGVGenParamm", 0, 0));

                // "Идентификатор прибора (IDExternal)": поле ввода, остаются шестнадцатеричные цифры
                Assert.Equal("Идентификатор прибора (IDExternal)", app.Get(() => app.Field<vDataGridView>("DGVGenParamm").RowsHierarchy.Items[14].Caption));
                // The entered "a-1f" must come out as "A1F": characters that are not hexadecimal
                // digits are dropped and letters are upper-cased.
                app.Click("DGVGenParamm", 14, g => g.ColumnsHierarchy.Items[0]);
                app.Get(() =>
                {
                    TextBox tb = app.Field<TextBox>("tb");
                    Assert.True(tb.Visible);
                    return tb.Text = "a-1f";
                });
                Assert.Equal("A1F", app.Get(() => p._IDExternal));
                Assert.Equal("A1F", app.Cell("DGVGenParamm", 14, 0));

                // таблица разделов: зона 5 переносится в раздел 1
                Assert.Equal("Раздел №2", app.Cell("DGVSHParamm", 4, 1));
                // Clicking partition row 0, column 4 moves zone 5 to partition 1, and the zone
                // grid follows.
                app.Click("DGVPartition", 0, g => g.ColumnsHierarchy.Items[4]);
                Assert.Equal(1, app.Get(() => p._arrLineIN[4]._partition));
                Assert.Equal("Раздел №1", app.Cell("DGVSHParamm", 4, 1));

                // значок "круглосуточная" зоны 1 (первый в группе "Параметры зоны"): щелчок включает, ещё щелчок выключает
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 1); // вкладка "Зоны"
                // Three clicks must give 1, 0 and 1, which shows each click toggles the flag.
                foreach (int expected in new[] { 1, 0, 1 })
                {
                    app.Click("DGVSHParamm", 0, g => g.ColumnsHierarchy.Items[2].Items[0]);
                    Assert.Equal(expected, app.Get(() => p._arrLineIN[0]._notm));
                }

                // держатель ключа 1 - из дерева подразделений объекта
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 2); // вкладка "Ключи"
                // Column 4 of the key grid opens the holder picker.
                app.Click("DGVKey", 0, g => g.ColumnsHierarchy.Items[4]);
                app.Get(() =>
                {
                    Assert.True(app.Field<VIBlend.WinForms.Controls.vControlBox>("vCB").Visible);
                    TreeView tree = app.Field<TreeView>("vTV");
                    Assert.Equal("Склад: Смена 1: Иванов Иван Иванович; Офис: Петров Пётр Петрович", string.Join("; ", tree.Nodes.Cast<TreeNode>().Select(Branch)));
                    // A press on the picker's box opens its drop-down.
                    typeof(Control).GetMethod("OnMouseDown", NP).Invoke(app.Field<Control>("vCB"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    return 0;
                });
                // Selects the first person under the first subdivision of the first object branch;
                // that person has code 5.
                app.Get(() => app.Field<TreeView>("vTV").SelectedNode = app.Field<TreeView>("vTV").Nodes[0].Nodes[0].Nodes[0]);
                Assert.Equal(5, app.Get(() => p._arrKey[0]._idPerson));
                Assert.Equal("Иванов Иван Иванович", app.Cell("DGVKey", 0, 4));

                Save(app, "Склад");
                // The saved identifier carries person 5, subdivision 2 and enterprise 1.
                Assert.Equal("5 2 1", string.Join(" ", Query(dir, "Integrity", "select КОД_ПЕРСОНАЛА, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ from ИДЕНТИФИКАТОР order by НОМЕР_ИДЕНТИФИКАТОРА")[0].Row.ItemArray));
                Assert.Equal(1, Convert.ToInt32(Scalar(dir, "Integrity", "select КРУГЛОСУТОЧНАЯ from ЗОНА where НОМЕР_ЗОНЫ = 1")));
                Assert.Equal("A1F", Scalar(dir, "Integrity", "select IDExternal from ПРИБОР"));
                Assert.Equal(mode, Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_РЕЖИМА from ВЫХОД where НОМЕР_ВЫХОДА = 1 and КОД_ТИПА_ВЫХОДА = 1")));
                Assert.Equal(1, Convert.ToInt32(Scalar(dir, "Integrity", "select НОМЕР_РАЗДЕЛА from ЗОНА inner join РАЗДЕЛ on ЗОНА.КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА where НОМЕР_ЗОНЫ = 5")));
            }
        }

        // узел дерева со всеми вложенными: "узел: вложенный: ..."
        static string Branch(TreeNode n)
        {
            // Node A whose child B has one leaf C gives "A: B: C". Siblings are joined with ", ",
            // and a node without children gives only its text.
            return n.Nodes.Count == 0 ? n.Text : n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(Branch));
        }

        static List<string> Items(FormArchiv a)
        {
            return Field<ListView>(a, "LBArchive").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        [Fact]
        public void ArchiveListIsFilteredAndADeviceDeleted()
        {
            string dir = PanelApp.MakeDbFolder();
            SaveFromPanel(dir, PanelMemory.Pages, "Склад");
            using (PanelStandIn panel = new PanelStandIn(office))
            using (PanelApp app = new PanelApp(dir))
            {
                app.ReadConfig();
                Save(app, "Офис");
                // проводной Гранит-8 из АРМ (не радио: в общем списке радиоприбора его нет)
                Query(dir, "Integrity", "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ЗАВОДСКОЙ_НОМЕР, РЕЖИМ) values (26, 'Гараж', '555', 2)");
                // Copies the zone numbers of device 1 to the new device 3, so all three devices
                // have the same number of zones.
                Query(dir, "Integrity", "insert into ЗОНА(КОД_ПРИБОРА, НОМЕР_ЗОНЫ) select 3, НОМЕР_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = 1");

                List<List<string>> lists = new List<List<string>>();
                Task archive = app.Menu("toolStripButton2");
                app.Answer<FormArchiv>(a =>
                {
                    // Snapshots are taken of the full list, the filter by this serial, the filter
                    // by zone count, and the list after deleting row 0.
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
                });
                app.Wait(archive, "архив");
                Assert.Equal(new[] { "Склад (305419896), Офис (87654321)", "Офис (87654321)", "Склад (305419896), Офис (87654321), Гараж (555)", "Офис (87654321)" },
                    lists.Select(l => string.Join(", ", l)));
                // Deletion marks the device with a nonzero УДАЛЕН instead of removing its row.
                Assert.Equal("Склад", Scalar(dir, "Integrity", "select ХАРАКТЕРИСТИКА from ПРИБОР where УДАЛЕН <> 0"));
            }
        }

        // значения гридов конфигурации (верхние столбцы)
        static string Grids(PanelApp app)
        {
            // Every cell of six grids is joined row by row, so any difference in loaded values
            // changes the string.
            return app.Get(() => string.Join("|", new[] { "DGVGenParamm", "DGVSHParamm", "DGVKey", "DGVPartition", "DGVDeviceZone", "DGVKomm1" }.Select(n =>
            {
                vDataGridView g = app.Field<vDataGridView>(n);
                return string.Join(";", g.RowsHierarchy.Items.SelectMany(r => g.ColumnsHierarchy.Items.Select(c => Convert.ToString(g.CellsArea.GetCellValue(r, c)))));
            })));
        }

        [Fact]
        public void ArchiveCopyIsListedLoadsTheSameConfigurationAndIsDeletedAlone()
        {
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Save(app, "Склад");
                // номер пульта у коммуникатора 1: канал приёма пульта, связанный с каналом его SIM-карты
                Query(app.Db, "Integrity", "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН) values (0, 2, '4951234567')");
                Query(app.Db, "Integrity", "insert into КАНАЛЫ_МОДЕМА values (1, 2, 1, 0)");
                Load(app, 0);
                string original = Grids(app);

                // "Копировать" с новым именем: копия - в списке, загружается та же конфигурация
                Task archive = app.Menu("toolStripButton2");
                // The archive form is taken without answering it, so its buttons can be pressed
                // while it stays open.
                FormArchiv a = (FormArchiv)app.Dialog(f => f is FormArchiv && f.Modal, "архив");
                Task copy = app.Do(() => Field<ToolStripItem>(a, "btCopyConfig").PerformClick());
                app.Answer<InputText>(t => { t._text = "Склад, копия"; t.DialogResult = DialogResult.Yes; });
                app.Wait(copy, "копирование");
                Assert.Equal(new[] { "Склад (305419896)", "Склад, копия (305419896)" }, app.Get(() => Items(a)));
                // Only the copy stays selected when OK is pressed.
                app.Do(() => { Field<ListView>(a, "LBArchive").Items[0].Selected = false; a.DialogResult = DialogResult.OK; });
                app.Wait(archive, "загрузка копии");
                // The copy is a separate device with КОД_ПРИБОРА 2 and loads the same grid values.
                Assert.Equal(2, app.Get(() => app.Field<Granit>("pribor")._idPribor));
                Assert.Equal(original, Grids(app));

                // "Удалить" копию: оригинал остаётся в списке и загружается тем же
                archive = app.Menu("toolStripButton2");
                List<string> items = null;
                app.Answer<FormArchiv>(f =>
                {
                    // Row 1, the copy, is deleted; the original must remain listed and load
                    // unchanged.
                    ListView lb = Field<ListView>(f, "LBArchive");
                    lb.Items[0].Selected = false;
                    lb.Items[1].Selected = true;
                    Field<ToolStripItem>(f, "btDeleteKonf").PerformClick();
                    items = Items(f);
                    f.DialogResult = DialogResult.Cancel;
                });
                app.Wait(archive, "удаление копии");
                Assert.Equal(new[] { "Склад (305419896)" }, items);
                Load(app, 0);
                Assert.Equal(original, Grids(app));
            }
        }

        [Fact]
        public void CommunicatorPhonesAndGprsAreEditedSavedAndLoadedBack()
        {
            string dir = PanelApp.MakeDbFolder();
            // GSM-каналы приёма пульта, на которые коммуникатор передаёт
            Query(dir, "Integrity", "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН) values (0, 2, '9161234567'), (0, 2, '4951234567')");
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.With("18: 00 00 00 00 00 00 01")))   // GT-коммуникатор с одной SIM-картой, без GPRS
            {
                using (PanelApp app = new PanelApp(dir))
                {
                    app.ReadConfig();
                    app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 4); // "Коммуникаторы"
                    // Row 5 of the communicator grid opens the console phone dialog.
                    Task phones = app.Click("DGVKomm1", 5, g => g.ColumnsHierarchy.Items[0]);
                    app.Answer<FormPhone>(f =>
                    {
                        TextBox[] tb = Field<TextBox[]>(f, "tbNumm");
                        tb[0].Text = "9161234567";
                        tb[1].Text = "4951234567";
                        f.AcceptButton.PerformClick();
                    });
                    app.Wait(phones, "телефоны пульта");
                    Assert.Equal("9161234567; 4951234567; ", app.Cell("DGVKomm1", 5, 0));
                    // "Наличие GPRS": да - строки GPRS SIM становятся доступны
                    Assert.False(app.Get(() => app.Field<vDataGridView>("DGVKomm1").RowsHierarchy.Items[6].Enabled));
                    app.Click("DGVKomm1", 3, g => g.ColumnsHierarchy.Items[0]);
                    ChooseValue(app, v => v == 1, out int gprs, out string text);
                    Assert.True(app.Get(() => app.Field<vDataGridView>("DGVKomm1").RowsHierarchy.Items[6].Enabled));
                    Task settings = app.Click("DGVKomm1", 6, g => g.ColumnsHierarchy.Items[0]);
                    app.Answer<FormGPRS>(g =>
                    {
                        g._accessPointName = "internet.mts.ru";
                        g._userNameSIM = "mts";
                        g._passwordSIM = "mts";
                        g.DialogResult = DialogResult.OK;
                    });
                    app.Wait(settings, "настройки GPRS");
                    Save(app, "Склад");
                    // Modem type 4 is the code that kommInField reads back as a ModemGSM.
                    Assert.Equal(4, Convert.ToInt32(Scalar(dir, "Integrity", "select КОД_ТИПА_МОДЕМА from МОДЕМ")));
                    Assert.Equal("internet.mts.ru mts mts", string.Join(" ", Query(dir, "Integrity", "select СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_МОДЕМА <> 0")[0].Row.ItemArray));
                    // Destination links are expected in the order the phones were entered.
                    Assert.Equal("1 2", string.Join(" ", Query(dir, "Integrity", "select КОД_КАНАЛА_ПОЛУЧАТЕЛЯ from КАНАЛЫ_МОДЕМА order by ПРИОРИТЕТ").Cast<DataRowView>().Select(r => r[0])));
                }

                // при следующем запуске - из архива
                using (PanelApp app = new PanelApp(dir))
                {
                    app.Connect();
                    Load(app, 0);
                    // After loading, the SIM 1 connection settings and phone come from the channel
                    // rows that kommInField reads, and the destinations fill _numm1 and _numm2.
                    ModemGSM gsm = (ModemGSM)app.Get(() => app.Field<Granit>("pribor")._arrModem[0]);
                    Assert.Equal("internet.mts.ru", gsm._accessPointName1);
                    Assert.Equal("mts", gsm._userNameSIM1);
                    Assert.Equal("9161234567; 4951234567", gsm._numm1._numm + "; " + gsm._numm2._numm);
                    Assert.Equal("9161234567", gsm._nummOwnSim1);
                }
            }
        }

        // Телефоны пульта - каналы станции мониторинга (КАНАЛ): номер, который не канал, не принимается; каналы GSM
        // (в номер, считанный как тип 1, и в пустой) и IP пишутся в прибор каждый в свой номер и считываются обратно
        [Fact]
        public void ConsolePhonesAreStationChannelsWrittenToThePanelAndReadBack()
        {
            string dir = PanelApp.MakeDbFolder();
            // Two GSM channels and one IP channel are added as station channels.
            Query(dir, "Integrity", "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН) values (0, 2, '9267654321'), (0, 2, '9167654321'), (0, 3, '10.20.30.40')");
            // коммуникатор с GPRS, телефон пульта 1: цифры 123 с типом 1
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.With("1: 00 00 00 00 00 00 00 00 00 00 00 00 00 01 02 03", "2: FF 00 00 00 00 00 00 00 00 00 00 00 01 01 00 00")))
            {
                using (PanelApp app = new PanelApp(dir))
                {
                    app.ReadConfig();
                    app.Get(() => app.Field<VIBlend.WinForms.Controls.vTabControl>("vTabControl2").SelectedIndex = 4); // "Коммуникаторы"
                    Task phones = app.Click("DGVKomm1", 5, g => g.ColumnsHierarchy.Items[0]);
                    app.Answer<FormPhone>(f =>
                    {
                        Field<TextBox[]>(f, "tbNumm")[0].Text = "89267654321";
                        f.AcceptButton.PerformClick();
                    });
                    // A number that is not a station channel is rejected, and the phone dialog
                    // opens again for a second answer.
                    app.Answer("Номер 89267654321 не является каналом станции мониторинга.", DialogResult.OK);
                    app.Answer<FormPhone>(f =>
                    {
                        TextBox[] tb = Field<TextBox[]>(f, "tbNumm");
                        tb[0].Text = "9267654321";
                        tb[1].Text = "9167654321";
                        tb[2].Text = "10.20.30.40";
                        f.AcceptButton.PerformClick();
                    });
                    app.Wait(phones, "телефоны пульта");
                    app.Menu("записатьВПриборToolStripMenuItem1");
                    // Waits until byte 14 of panel page 4 reads 2, which the test takes as the
                    // write having reached the panel.
                    app.WaitFile(() => panel.Page(4)[14] == 2, "запись в прибор");
                    app.Idle();
                }
                using (PanelApp app = new PanelApp(dir))
                {
                    app.ReadConfig();
                    // A new program instance reads the panel again, and all three phones must come
                    // back in the order they were entered.
                    Assert.Equal("9267654321; 9167654321; 10.20.30.40; ", app.Cell("DGVKomm1", 5, 0));
                }
            }
        }
    }
}
