/*
 * Drives the main window end to end against a PanelStandIn that serves memory pages, and checks
 * what reaches the grids, the status bar and the panel's pages. Each test opens a PanelStandIn
 * (optionally with a flag that makes it misbehave) and a PanelApp. It then calls Connect or
 * ReadConfig before touching any tab. Form state is read through PanelApp helpers (Field, Cell,
 * Rows, Status) and UI actions go through Do, Get, Menu, Answer and Dialog. Waits poll a condition
 * with a description, so a failure names the step that never finished. Panel pages are changed or
 * inspected directly with SetPage and Page.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VIBlend.WinForms.DataGridView;
using Xunit;
using Func = Ixtario.SupportClass.Func;

namespace SettingPribors.Tests
{
    /// <summary>
    /// Every test builds its own PanelApp and PanelStandIn inside using blocks, so no port or
    /// window carries over from one test to the next.
    /// </summary>
    public class Form1PanelTests
    {
        // findPort: прибор, ответ которого на приветствие не сходится по контрольной сумме, не принят;
        // исправный найден на своём порту, строка состояния называет модель, версии, коммуникатор и расширитель
        [Fact]
        public void AutoDetectFindsThePanelAndNamesItInTheStatusBar()
        {
            // The app is started before any panel exists, so the faulty panel below is met by the
            // app's own detection loop rather than by Connect.
            using (PanelApp app = new PanelApp())
            {
                // With the checksum flag the panel answers the greeting, but detection must reject
                // it.
                using (PanelStandIn bad = new PanelStandIn(PanelMemory.Pages, "-badsum 0"))
                {
                    // Fixed four-second pause so the detection loop can try the faulty panel at
                    // least once; nothing observable marks the end of that attempt.
                    Thread.Sleep(4000);
                    Assert.False(app.Field<bool>("isConnect"));
                    Assert.Equal("Прибор отсутствует", app.Status("infoCom"));
                }
                // Disposing the faulty panel first frees the port, so the working one can be found
                // on its own port.
                using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
                {
                    app.Connect();
                    // Both the dash placeholder and "Нет" mean the serial number is still unknown,
                    // so the wait continues until a real number arrives.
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
        // сообщением о сбое, и недочитанная конфигурация не применяется; у исправного зоны, ключи, коммуникатор
        // и радиоустройства приходят в гриды
        [Fact]
        public void ReadConfigurationFillsTheGridsFromThePanel()
        {
            // A panel that refuses page 201 makes the read fail partway through.
            using (PanelStandIn bad = new PanelStandIn(PanelMemory.Pages, "-refuse 201"))
            using (PanelApp app = new PanelApp())
            {
                app.Connect();
                app.Menu("записатьВПриборToolStripMenuItem");
                app.Answer("При обмене данными с прибором произошел сбой. Повторите процедуру.", DialogResult.OK);
                // An empty actionRead is the form's sign that the exchange has ended, whether it
                // succeeded or failed.
                app.Wait(() => app.Field<string>("actionRead") == "", "конец чтения");
                // The configuration tabs stay hidden, which shows that nothing from the partial
                // read was applied.
                Assert.False(app.Get(() => app.Field<Control>("vTabControl2").Visible));
            }
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                // ReadConfig connects and waits for a full read, so the grids below already hold
                // the panel's configuration.
                app.ReadConfig();

                // With the default pages there are eight zones, three keys and two radio devices.
                Assert.Equal(8, app.Rows("DGVSHParamm"));
                Assert.Equal(3, app.Rows("DGVKey"));
                // Key cells show the stored bytes in reverse order. For example, a key that comes
                // in as 01 A1 B2 C3 D4 E5 F6 appears as F6E5D4C3B2A101.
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
            // The first asserts record the state from the initial read, so the changes after the
            // refresh can be told apart from it.
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Assert.Equal("Норма", app.Cell("DGVStateLine", 1, 1));
                Assert.Equal("Пожарная", app.Cell("DGVStateLine", 7, 0));
                Assert.Equal("Норма", app.Cell("DGVStateLine", 7, 1));
                Assert.Equal("Есть", app.Cell("DGVStateDeviceRR", 0, 3));

                // зона 2 - тревога при 10 В, зона 8 - пожар, ДИП-Р2 (адрес 0) без связи
                panel.SetPage(210, "01 78 04 64 01 78 01 78 01 78 01 78 01 78 0D 78");
                panel.SetPage(218, "04 08 80 00 00 01 02 03 00 00 00 00 00 00 00 00");
                // The state pages are rewritten before the refresh button is pressed, so the
                // refresh reads the new values.
                app.Menu("состоянияToolStripMenuItem");
                app.Do(() => ((Button)app.Field<Control>("btUpdate")).PerformClick());
                // The wait needs both the end of the exchange and the device's link changing to
                // "Нет", because actionRead alone may already be empty before the refresh starts.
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
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                app.Menu("ключиToolStripMenuItem");
                // Read on each call, so it always gives the label's current text after the app
                // updates it.
                Func<string> info = () => app.Field<Control>("vLabelInfoKey").Text;

                // ключ ТМ: окно ожидания закрывается, когда прибор прочитал ключ
                app.Do(() => ((Button)app.Field<Control>("btAddKey")).PerformClick());
                // The panel gets a key only after the waiting window is open, so the app is
                // already polling when the key appears.
                app.Dialog(f => f is AddKey, "окно ключа ТМ");
                panel.Key = "01123456789ABC";
                // Success means the window closed on its own and a fourth row appeared. For
                // example, key 01123456789ABC is shown reversed as BC9A7856341201.
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && app.Rows("DGVKey") == 4, "ключ ТМ добавлен");
                Assert.Equal("BC9A7856341201", app.Cell("DGVKey", 3, 1));
                Assert.Equal("", info());

                // тот же ключ ещё раз
                app.Do(() => ((Button)app.Field<Control>("btAddKey")).PerformClick());
                // A duplicate closes the window without adding a row. The only sign of it is the
                // info label, so the wait is on the label's text.
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && info() != "", "повторный ключ");
                Assert.Equal("Ключ уже имеется в системе.", info());
                Assert.Equal(4, app.Rows("DGVKey"));
                // The key is cleared so the next dialog does not pick up the old key.
                panel.Key = null;

                // брелок: нажатие всех кнопок - прибор сообщает его номер
                app.Do(() => ((Button)app.Field<Control>("btAddKeyRR")).PerformClick());
                app.Dialog(f => f is AddKey, "окно брелока");
                // The expected _tma of 5 below matches the first byte of this fob's number, and
                // the key 01… above went into the grid the same way.
                panel.Key = "05AABBCCDDEEFF";
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && app.Rows("DGVKey") == 5, "брелок добавлен");
                Assert.Equal("FFEEDDCCBBAA05", app.Cell("DGVKey", 4, 1));
                Assert.Equal(5, app.Get(() => app.Field<Granit>("pribor")._arrKey[4]._tma));

                // поиск ключа 1 (после выхода радиорасширителя из режима записи)
                app.Idle();
                // This is the first key from the initial read, so the search must find and select
                // row 0.
                panel.Key = "01A1B2C3D4E5F6";
                app.Do(() => ((Button)app.Field<Control>("btFindKey")).PerformClick());
                app.Wait(() => !Application.OpenForms.OfType<AddKey>().Any() && info() != "", "поиск ключа");
                Assert.Equal("Ключ найден в системе.", info());
                Assert.True(app.Get(() => app.Field<vDataGridView>("DGVKey").RowsHierarchy.Items[0].Selected));
                panel.Key = null;

                // удаление ключа 2
                app.Click("DGVKey", 1, g => g.ColumnsHierarchy.Items[0]);
                app.Do(() => ((Button)app.Field<Control>("btDelKey")).PerformClick());
                // Answer returns the full question text, so the assert checks that the dialog
                // names the marked key.
                Assert.Equal("Вы действительно хотите удалить ключ '66554433221101'?", app.Answer("Вы действительно хотите удалить ключ", DialogResult.Yes));
                app.Wait(() => app.Rows("DGVKey") == 4, "ключ удалён");
                // The remaining keys keep their order, and the deleted key's slot in _arrKey is
                // reset to _tma -1.
                Assert.Equal(new[] { "F6E5D4C3B2A101", "CCBBAA99887701", "BC9A7856341201", "FFEEDDCCBBAA05" }, Enumerable.Range(0, 4).Select(r => app.Cell("DGVKey", r, 1)));
                Assert.Equal(-1, app.Get(() => app.Field<Granit>("pribor")._arrKey[1]._tma));
            }
        }

        // Радиоустройства: запись устройств через WriteDevice, пока у прибора есть свободные адреса 0-31,
        // удаление отмеченных, запись периодов радиорасширителя
        [Fact]
        public void RadioDevicesAreAddedDeletedAndThePeriodsWritten()
        {
            // 30 Полюс-Р2 в зоне 2 по адресам 0-29
            byte[] devices = new byte[160];
            // Each device takes five bytes: type, zone, then a third byte. Thirty devices fill
            // bytes 0-149, which leaves addresses 30 and 31 free at bytes 150-159.
            for (int a = 0; a < 30; a++)
            {
                devices[a * 5] = 1;
                devices[a * 5 + 1] = 2;
                devices[a * 5 + 2] = 3;
            }
            // The 160 bytes are split into ten 16-byte pages, 218 to 227, as hex strings with
            // spaces.
            string pages = PanelMemory.With(Enumerable.Range(0, 10).Select(i => (218 + i) + ": " + BitConverter.ToString(devices, i * 16, 16).Replace("-", " ")).ToArray());
            using (PanelStandIn panel = new PanelStandIn(pages))
            using (PanelApp app = new PanelApp())
            {
                app.ReadConfig();
                Assert.Equal(30, app.Rows("DGVDeviceZone"));
                app.Menu("радиоустройстваToolStripMenuItem");

                // ИПР-Р2 и ДИП-Р2 (пожарные) в пожарную зону 8: прибор даёт им адреса 30 и 31, третьему адреса нет
                app.Menu("toolStripButton9");
                WriteDevice wd = (WriteDevice)app.Dialog(f => f is WriteDevice, "окно записи устройств");
                // WriteDevice's controls are private, so they are reached by reflection on the
                // open dialog instance.
                Func<string, object> wdField = name => typeof(WriteDevice).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wd);
                VIBlend.WinForms.Controls.vListBox zones = (VIBlend.WinForms.Controls.vListBox)wdField("LBSH"), types = (VIBlend.WinForms.Controls.vListBox)wdField("LBDevice");
                VIBlend.WinForms.Controls.vRichTextBox log = (VIBlend.WinForms.Controls.vRichTextBox)wdField("vRTB");
                // Index 7 is the eighth zone in the list, which is zone 8.
                app.Get(() => zones.SelectedIndex = 7);
                // Type 36 is written twice. The second write finds no free address and must
                // trigger the full-memory message.
                foreach (int type in new[] { 36, 4, 36 })
                {
                    // Resetting to -1 first makes the selection change even when the same type is
                    // chosen again.
                    app.Get(() => types.SelectedIndex = -1);
                    app.Get(() => types.SelectedIndex = Enumerable.Range(0, types.Items.Count).First(i => Convert.ToInt32(types.Items[i].Value) == type));
                    app.Do(() => ((Button)wdField("vButton2")).PerformClick());
                    // Once 32 rows exist no device is added, so there is nothing to wait for. The
                    // first 36 gives 31 rows and type 4 gives 32.
                    if (app.Rows("DGVDeviceZone") < 32)
                        app.Wait(() => log.TextBox.Text.Contains("успешно добавлено") && app.Rows("DGVDeviceZone") == (type == 36 ? 31 : 32), "устройство записано");
                }
                // After the third write the log must report that the address space is full.
                app.Wait(() => log.TextBox.Text.Contains("Адресное пространство прибора заполнено."), "прибор заполнен");
                app.Do(() => ((Button)wdField("vButton1")).PerformClick());
                app.Wait(() => !wd.Visible, "окно записи закрыто");
                Assert.Equal(32, app.Rows("DGVDeviceZone"));
                // Page 227 starts at byte 144, so offset 6 is address 30 (byte 150) and offset 11
                // is address 31 (byte 155). Both now hold their type, zone 8 and a 3.
                Assert.Equal(new byte[] { 36, 8, 3, 0, 0, 4, 8, 3, 0, 0 }, panel.Page(227).Skip(6).Take(10));
                Assert.Equal(new[] { "ИПР-Р2", "8" }, new[] { app.Cell("DGVDeviceZone", 30, 1), app.Cell("DGVDeviceZone", 30, 2) });
                Assert.Equal(new[] { "ДИП-Р2", "8" }, new[] { app.Cell("DGVDeviceZone", 31, 1), app.Cell("DGVDeviceZone", 31, 2) });

                // удаление устройств с адресами 1, 31 и 32 (после выхода радиорасширителя из режима записи)
                app.Idle();
                // Rows 0, 30 and 31 are addresses 0, 30 and 31.
                foreach (int row in new[] { 0, 30, 31 })
                    app.Click("DGVDeviceZone", row, g => g.ColumnsHierarchy.Items[0]);
                app.Menu("toolStripButton8");
                app.Answer("Вы действительно хотите удалить устройство?", DialogResult.Yes);
                app.Answer("Устройство успешно удалено!!!", DialogResult.OK);
                app.Wait(() => app.Rows("DGVDeviceZone") == 29, "устройства удалены");
                // Address 0 is zeroed on page 218, as are addresses 30 and 31 on page 227, while
                // address 1 keeps its bytes.
                Assert.Equal(new byte[5], panel.Page(218).Take(5));
                Assert.Equal(new byte[10], panel.Page(227).Skip(6).Take(10));
                Assert.Equal(new byte[] { 1, 2, 3, 0, 0 }, panel.Page(218).Skip(5).Take(5));

                // периоды: опрос 24 сек, контроль 5 мин
                app.Idle();
                // Index 1 in each combo box is chosen; the exact period bytes are then checked on
                // page 55.
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vComboBox>("cbP").SelectedIndex = 1);
                app.Get(() => app.Field<VIBlend.WinForms.Controls.vComboBox>("cbZ").SelectedIndex = 1);
                app.Do(() => ((Button)app.Field<Control>("vButton1")).PerformClick());
                app.Answer("Настройки радиорасширителя успешно записаны!!!", DialogResult.OK);
                Assert.Equal(new byte[] { 38, 3 }, panel.Page(55).Skip(2).Take(2));
            }
        }

        // "Записать в прибор": ключ раздела без зон не даёт записать; после правки режима ПЦН2, типа зоны 7 и разделов
        // прибор хранит новые основные параметры, зоны и маски ключей, а программа - записанный образ arrProg.bin с его суммой
        [Fact]
        public void WriteConfigurationStoresTheEditsInThePanel()
        {
            // Deleting the image first lets the test tell whether the failed write attempt created
            // it.
            string arrProg = Application.StartupPath + "/arrProg.bin";
            File.Delete(arrProg);
            using (PanelStandIn panel = new PanelStandIn(PanelMemory.Pages))
            using (PanelApp app = new PanelApp())
            {
                // choose clicks a grid cell so that the form's shared combo box "cb" opens, then
                // selects the item whose Value matches. The assignment is returned because Get
                // needs a result.
                app.ReadConfig();
                // значение value из списка под ячейкой
                Action<string, int, int> choose = (grid, row, value) =>
                {
                    app.Click(grid, row, g => g.ColumnsHierarchy.Items[0]);
                    app.Get(() =>
                    {
                        VIBlend.WinForms.Controls.vComboBox cb = app.Field<VIBlend.WinForms.Controls.vComboBox>("cb");
                        return cb.SelectedIndex = Enumerable.Range(0, cb.Items.Count).First(i => Convert.ToInt32(((VIBlend.WinForms.Controls.ListItem)cb.Items[i]).Value) == value);
                    });
                };
                // "Режим работы ПЦН 2": из режима 3 в режим 1; зона 7 - "Пожарная"
                choose("DGVGenParamm", 1, 1);
                app.Menu("шлейфыToolStripMenuItem");
                // Row 6 is zone 7, and value 0 sets its type.
                choose("DGVSHParamm", 6, 0);
                app.Menu("ключиToolStripMenuItem");
                // зона 8 - в раздел 2: у ключа раздела 3 не остаётся зон
                app.Click("DGVPartition", 1, g => g.ColumnsHierarchy.Items[7]);
                // This write must be refused before anything reaches the panel, because the key of
                // partition 3 has no zones left.
                app.Menu("записатьВПриборToolStripMenuItem1");
                app.Answer("Не все ключи закреплены за разделами содержащими зоны!", DialogResult.OK);
                // No image file is written and page 194 still has zone 8 in partition 3, so
                // nothing was sent.
                Assert.False(File.Exists(arrProg));
                Assert.Equal(3, panel.Page(194)[15]);

                // зона 4 - в раздел 3
                app.Menu("ключиToolStripMenuItem");
                // Ticking column 3 on row 2 puts zone 4 into partition 3, so every partition key
                // has a zone again.
                app.Click("DGVPartition", 2, g => g.ColumnsHierarchy.Items[3]);
                app.Menu("записатьВПриборToolStripMenuItem1");
                // Each zone takes four bytes, with its partition in the fourth, so byte 15 of
                // pages 193 and 194 is zones 4 and 8.
                app.WaitFile(() => panel.Page(193)[15] == 3 && panel.Page(194)[15] == 2, "запись зон в прибор");
                // Idle lets the rest of the write finish before the other pages are read.
                app.Idle();

                // Page 193 holds zones 1-4 and page 194 holds zones 5-8, each as mode, two zero
                // bytes and partition.
                Assert.Equal(new byte[] { 0x25, 0, 0, 1, 0x25, 0, 0, 1, 0x25, 0, 0, 1, 0x25, 0, 0, 3 }, panel.Page(193));
                // зона 7 - режим 0 (пожарная) без задержек
                Assert.Equal(new byte[] { 0x25, 0, 0, 2, 0x25, 0, 0, 2, 0x00, 0, 0, 2, 0x01, 0, 0, 2 }, panel.Page(194));
                Assert.Equal(0x07, panel.Page(65)[8]);   // ключ раздела 1: зоны 1-3
                Assert.Equal(0xF0, panel.Page(66)[8]);   // раздела 2: зоны 5-8
                Assert.Equal(0x08, panel.Page(67)[8]);   // раздела 3: зона 4
                Assert.Equal(0x06, panel.Page(201)[0]);  // ПЦН1 в режиме 2, ПЦН2 в режиме 1
                Assert.Equal(new byte[] { 9, 1, 6, 1, 2, 3, 4, 5, 6, 7 }, panel.Page(9).Take(10));
                // The image maps panel page p to offset (p - 1) * 16. For example, page 193 sits
                // at 192 * 16 = 3072 and page 201 at 200 * 16 = 3200.
                byte[] image = File.ReadAllBytes(arrProg);
                Assert.Equal(3632, image.Length);
                Assert.Equal(panel.Page(193), image.Skip(3072).Take(16));
                Assert.Equal(0x06, image[3200]);
                // The last byte of the image must equal calcCheckSumm over the whole array, cast
                // to a byte.
                Assert.Equal((byte)Func.calcCheckSumm(image), image[image.Length - 1]);
            }
        }
    }
}
