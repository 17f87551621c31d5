/*
 * Drives the program's WinForms controls as a user would and checks what they draw, store and
 * report. Most tests dock a control in a shown form with Host, feed it mouse events by invoking
 * Control's protected On handlers through reflection, read private fields with Field and sample
 * pixels of a DrawToBitmap copy. Map tests run inside WithTiles, which routes HTTP through a local
 * Stubs.TileServer and supplies a throwaway cache folder. Database tests write metadata into an
 * SQLite file for Metadata.mdb and answer the server's queries from a second file through
 * SqlServerOverSqlite.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixtario;
using Ixtario.Controls;
using Ixtario.Monitoring;
using Ixtario.DataBase;
using Ixtario.MetaData;
using System.Text.RegularExpressions;
using Xunit;

namespace SettingPribors.Tests
{
    public class ControlsTests
    {
        // события мыши так, как их передаёт окно
        static void Mouse(Control c, string on, int x, int y, int clicks = 1, MouseButtons b = MouseButtons.Left)
        {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(b, clicks, x, y, 0) });
        }

        /// <summary>
        /// Docking with Fill makes the control's size the form's client size w by h, which the
        /// tests' pixel coordinates rely on; Show and DoEvents let the handle be created and layout
        /// run first. Disposing the returned form, as every caller does with using, disposes the
        /// control with it.
        /// </summary>
        static Form Host(Control c, int w, int h)
        {
            Form f = new Form { ClientSize = new Size(w, h) };
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Copies what the control currently paints into a new bitmap of its own size; the caller
        /// owns and disposes it.
        /// </summary>
        static Bitmap Picture(Control c)
        {
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
            return b;
        }

        [Fact]
        public void TableShedReturnsTheEditedScheduleAsItsDataTable()
        {
            TableShed ts = new TableShed();
            using (Form f = Host(ts, 900, 300))
            {
                ts.AddShablon(7, "Охрана", 3, true);
                DataTable stored = new DataTable();
                // Eight columns as the schedule stores them: day type, three -1 values, the long 7
                // (the number given to AddShablon), start and end in minutes from midnight, and a
                // flag; the two rows are 8:00-12:00 (480-720) and 13:00-18:00 (780-1080).
                for (int i = 0; i < 8; i++) stored.Columns.Add("", i == 4 ? typeof(long) : i == 7 ? typeof(bool) : typeof(int));
                stored.Rows.Add((int)enumTypeDay.WorkDay, -1, -1, -1, 7L, 480, 720, true);
                stored.Rows.Add((int)enumTypeDay.WorkDay, -1, -1, -1, 7L, 780, 1080, true);
                ts.AddIntervals(stored);
                Application.DoEvents();

                // GetIntervals adds a ninth column, index 8, with the enumEdit state of each
                // interval: rows just loaded are Old, and GetIntervals(false), which the later
                // asserts show returns only changed rows, is empty.
                DataTable all = ts.GetIntervals(true);
                Assert.Equal(2, all.Rows.Count);
                Assert.Equal((int)enumEdit.Old, all.Rows[0][8]);
                Assert.Equal(0, ts.GetIntervals(false).Rows.Count);

                // двойной клик в 20:00 добавляет час, перетаскивание сдвигает 8:00-12:00 на полчаса
                IntEditor ie = FindEditor(ts);
                ie.Refresh();
                // The asserts fit a scale of 2.5 minutes per pixel right of the 130-pixel offset:
                // x = 130 + 482 is 1205 minutes, inside 20:00, giving the new hour 1200-1260;
                // pressing at 130 + 240 (600 minutes, 10:00) catches 8:00-12:00, and 12 pixels of
                // drag move it 30 minutes to 510-750.
                int otstup = 130, y = ie.Height - 5;
                Mouse(ie, "OnMouseDoubleClick", otstup + 480 + 2, y, 2);
                Mouse(ie, "OnMouseDown", otstup + 240, y);
                Mouse(ie, "OnMouseMove", otstup + 252, y);
                Mouse(ie, "OnMouseUp", otstup + 252, y);

                DataTable changed = ts.GetIntervals(false);
                Assert.Equal(2, changed.Rows.Count);
                // The moved interval keeps its 240-minute length and becomes Modify; the added
                // hour is New and carries WorkDay, 7 and true like the loaded rows.
                Assert.Contains(changed.Rows.Cast<DataRow>(), r => (int)r[5] == 510 && (int)r[6] == 750 && (int)r[8] == (int)enumEdit.Modify);
                Assert.Contains(changed.Rows.Cast<DataRow>(), r => (int)r[5] == 1200 && (int)r[6] == 1260 && (int)r[8] == (int)enumEdit.New
                                                            && (int)r[0] == (int)enumTypeDay.WorkDay && (long)r[4] == 7L && (bool)r[7]);
            }
        }

        [Fact]
        public void BoundEditorSetsAThresholdDraggedOnTheScaleWithItsMessage()
        {
            BoundEditor be = new BoundEditor();
            using (Form f = Host(be, 600, 200))
            {
                be.Minimum = 0;
                be.Maximum = 100;
                be.AddTemp(new TempEvent(5, "Перегрев", Color.Red));
                be.AddTemp(new TempScript(9, "Включить вентиляцию"));
                be.AddBound(new Bound { Value = 50 });
                be.EditMode = true;
                be.Refresh();

                // шкала от 26 до Width-26: порог 50 тянем на 70
                float pixl = (be.Width - 52) / 100f;
                int y = be.Controls["SendUp"].Height + 10;
                Mouse(be, "OnMouseDown", 26 + (int)(50 * pixl), y);
                // Ceiling keeps the pointer at or just above 70: 70 × 5.48 = 383.6 becomes 384,
                // about 70.07 units, whereas truncating to 383 would give about 69.89.
                Mouse(be, "OnMouseMove", 26 + (int)Math.Ceiling(70 * pixl), y);
                Mouse(be, "OnMouseUp", 26 + (int)Math.Ceiling(70 * pixl), y);
                be.Refresh();
                Assert.Equal(70m, be.ListBounds[0].Value);

                // выбранному порогу - сообщение при переходе вверх и действие при переходе вниз
                ComboBox up = (ComboBox)be.Controls["SendUp"], actDown = (ComboBox)be.Controls["ActDown"];
                Assert.True(up.Visible);
                // Items are found by their text and chosen by setting SelectedIndex in code; the
                // asserts expect that alone to copy the ids 5 and 9 given to TempEvent and
                // TempScript into the bound.
                up.SelectedIndex = up.Items.IndexOf(up.Items.Cast<object>().First(o => o.ToString() == "Перегрев"));
                actDown.SelectedIndex = actDown.Items.IndexOf(actDown.Items.Cast<object>().First(o => o.ToString() == "Включить вентиляцию"));
                Assert.Equal(5, be.ListBounds[0].SendMessageUp);
                Assert.Equal(9, be.ListBounds[0].ActionDown);
                // Only the up message and the down action were chosen, so SendMessageDown stays 0.
                Assert.Equal(0, be.ListBounds[0].SendMessageDown);
            }
        }

        [Fact]
        public void BoundEditorArrowKeepsTheThresholdOnTheScale()
        {
            BoundEditor be = new BoundEditor();
            using (Form f = Host(be, 600, 200))
            {
                be.Minimum = 0;
                be.Maximum = 100;
                // The bound starts at Maximum, so a step up would leave the 0..100 range.
                be.AddBound(new Bound { Value = 100 });
                be.EditMode = true;
                int h = be.Controls["SendUp"].Height;
                Mouse(be, "OnMouseClick", 5, h + 75 + h / 2);      // строка порога под шкалой - выбрать его
                be.Refresh();

                // стрелка «вверх» не поднимает порог выше Maximum
                Point[] up = Field<Point[]>(be, "ppu");
                Mouse(be, "OnMouseClick", up[0].X + 3, up[2].Y);
                Assert.Equal(100m, be.ListBounds[0].Value);

                // выбранный порог удалён: щелчок по месту стрелки ничего не трогает
                be.DelBound();
                Mouse(be, "OnMouseClick", up[0].X + 3, up[2].Y);
                Assert.Empty(be.ListBounds);
            }
        }

        [Fact]
        public void PanelPictShowsTheStatusOfAGuardUnit()
        {
            PanelPict pp = new PanelPict();
            using (Form f = Host(pp, 200, 160))
            {
                bool inProcessing = false;
                // ChangedProsessing hands its bool argument to inProcessing, so the later asserts
                // read the last value the panel reported.
                pp.MaxCountGU = 10;
                pp.ChangedProsessing += (s, p) => inProcessing = p;
                // объект под охраной (164 - Object.Condition_Enum.On), устройство и связь в норме
                GuardUnit gu = new GuardUnit(new GuardedObject(12, 3, "Склад", 0, 2, 164, 0, 1, 1, 0, false, "Склад №3", 0));
                pp.ListGU.Add(gu);
                // ListGU[12] finds the only unit, so the indexer is expected to go by the unit's
                // id, the first argument 12 of GuardedObject, not by position.
                Assert.Same(gu, pp.ListGU[12]);

                // One pixel at the top centre is checked for the unit's status colour: pale yellow
                // (255, 255, 160) while guarded and quiet, Tomato after an alarm.
                int x = pp.Width / 2, y = pp.Height / 10;
                using (Bitmap b = Picture(pp))
                    Assert.Equal(Color.FromArgb(255, 255, 255, 160).ToArgb(), b.GetPixel(x, y).ToArgb());

                // A new Picture is taken after the change, so the assert sees the colour drawn for
                // the alarm state.
                gu.StExpression = enumStatusExpression.Alarm;
                using (Bitmap b = Picture(pp))
                    Assert.Equal(Color.Tomato.ToArgb(), b.GetPixel(x, y).ToArgb());

                // Аварийное is expected to raise ChangedProsessing with true and Неопределено with
                // false.
                gu.StProcessing = enumStatusProcessing.Аварийное;
                Assert.True(inProcessing);
                gu.StProcessing = enumStatusProcessing.Неопределено;
                Assert.False(inProcessing);

                // Remove takes the unit object itself, and the count drops to 0.
                pp.ListGU.Remove(gu);
                Assert.Equal(0, pp.ListGU.Count);
            }
        }

        [Fact]
        public void RTFEditorAddsRtfTextOnANewLine()
        {
            RTFEditor r = new RTFEditor { EditMode = true };
            using (Form f = Host(r, 300, 200))
            {
                r.Text = "Журнал";
                r.AddTextRTF(@"{\rtf1 \b \u1058?\u1088?\u1077?\u1074?\u1086?\u1075?\u1072?\b0  3}");   // «Тревога 3» (Mono читает строку RTF как ASCII: буквы — \uN), первое слово жирное
                // Text is compared with \r removed, so the check holds whether the control ends
                // lines with \r\n or \n; the added RTF is expected to begin on its own line after
                // the existing text.
                Assert.Equal("Журнал\nТревога 3", r.Text.Replace("\r", ""));
                // The control's RTF still holds the \b control word, so the bold first word kept
                // its formatting.
                Assert.Contains(@"\b ", r.Rtf);
            }
        }

        [Fact]
        public void FrmFECutsTheFramedPartOfAPictureForFotoEditor()
        {
            // The left half (x 0-199) is red and the right half blue, so one sample from the cut
            // picture tells which half the frame covers.
            Bitmap picture = new Bitmap(400, 400);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 200, 400);
                g.FillRectangle(Brushes.Blue, 200, 0, 200, 400);
            }
            // FrmFE writes the framed part into fe.Foto at the editor's own size, 100 by 120,
            // which the first asserts check.
            FotoEditor fe = new FotoEditor { Width = 100, Height = 120 };
            using (FrmFE f = new FrmFE(fe, picture))
            {
                f.Show();
                Application.DoEvents();
                f.Refresh();                                           // рамка - посередине картинки
                // FrameRect is the frame's rectangle in the form's coordinates, read by reflection
                // after Refresh.
                Rectangle frame = Field<Rectangle>(f, "FrameRect");
                Assert.Equal(100, fe.Foto.Width);
                Assert.Equal(120, fe.Foto.Height);

                // Pressing at the frame's centre and moving one frame width left puts the frame
                // over the red half; (50, 60) is the middle of the 100 by 120 Foto.
                Point c = Centre(frame);                               // рамка перетаскивается на левую половину
                Mouse(f, "OnMouseDown", c.X, c.Y);
                Mouse(f, "OnMouseMove", c.X - frame.Width, c.Y);
                Mouse(f, "OnMouseUp", c.X - frame.Width, c.Y);
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)fe.Foto).GetPixel(50, 60).ToArgb());

                // The second drag starts where the first one left the centre and moves two frame
                // widths right, which puts the frame over the blue half.
                Mouse(f, "OnMouseDown", c.X - frame.Width, c.Y);       // и на правую
                Mouse(f, "OnMouseMove", c.X + frame.Width, c.Y);
                Mouse(f, "OnMouseUp", c.X + frame.Width, c.Y);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)fe.Foto).GetPixel(50, 60).ToArgb());
            }
        }

        // карта в папке кэша под временной папкой; тайлы - от заглушки на 127.0.0.1, названной в http_proxy
        static void WithTiles(Action<string> test, string addresses = "")
        {
            // A folder name from a new Guid keeps repeated or parallel runs apart; the map
            // subfolder is what the test receives as its cache path, and adresa.txt beside it
            // holds the addresses text.
            string root = Path.Combine(Path.GetTempPath(), "maps" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "map"));
            File.WriteAllText(Path.Combine(root, "adresa.txt"), addresses);       // адреса геокодера заглушки
            using (Stubs.TileServer tiles = new Stubs.TileServer(0, Path.Combine(root, "adresa.txt")))
            {
                Environment.SetEnvironmentVariable("http_proxy", tiles.Url);
                IWebProxy proxy = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();   // http_proxy read anew, if a test has already used the web
                try
                {
                    test(Path.Combine(root, "map"));
                }
                finally
                {
                    // The finally block clears http_proxy, puts back the saved DefaultWebProxy and
                    // deletes the whole folder even when the test throws; the server itself is
                    // disposed after that, when the using ends.
                    Environment.SetEnvironmentVariable("http_proxy", null);
                    WebRequest.DefaultWebProxy = proxy;
                    Directory.Delete(root, true);
                }
            }
        }

        /// <summary>
        /// X is longitude and Y latitude, the order GeographCoordinat and LatLong.Pf use here, as
        /// the Tver check of X against Longitude shows.
        /// </summary>
        static readonly PointF kremlin = new PointF(37.6173f, 55.7520f);

        static GuardUnit Unit(int id, PointF at)
        {
            // The id is passed as the first two arguments; 164 and the other values repeat the
            // guarded, normal-state object of the PanelPict test.
            GuardUnit gu = new GuardUnit(new GuardedObject(id, id, "Объект", 0, 2, 164, 0, 1, 1, 0, false, "", 0));
            gu.GeographCoordinat = at;
            return gu;
        }

        [Fact]
        public void MapsUCCentresTheMapAndPlacesAUnit()
        {
            WithTiles(dir =>
            {
                MapsUC mu = new MapsUC();
                using (Form f = Host(mu, 512, 400))
                {
                    mu.PathCache = dir;
                    mu.SetCentr(kremlin, 15);
                    // Polls at most 400 times with 25 ms sleeps, about 10 s plus paint time, and
                    // stops as soon as Tiled sees the server's background in both corners;
                    // DoEvents lets the downloaded tiles be drawn.
                    for (int i = 0; i < 400 && !Tiled(mu); i++)     // тайлы пришли через http_proxy и легли в кэш
                    {
                        Application.DoEvents();
                        Thread.Sleep(25);
                    }

                    GuardUnit gu = Unit(4, kremlin);
                    mu.ListGU.Add(gu);
                    using (Bitmap b = Picture(mu))
                    {
                        // (40, 40) showing the background confirms tiles are drawn; a unit at the
                        // map's centre point is expected within one pixel of (256, 200), the
                        // middle of the 512 by 400 client area.
                        Assert.Equal(Stubs.TileServer.Background.ToArgb(), b.GetPixel(40, 40).ToArgb());
                        Point c = Centre(gu.OutRectangle);
                        Assert.InRange(c.X, 255, 257);
                        Assert.InRange(c.Y, 199, 201);
                    }

                    // в режиме правки объект перетаскивается мышью на новое место
                    mu.EditMode = true;
                    // Pressing at the unit's centre and releasing 50 pixels right and 30 down
                    // should move it there, which is east in longitude and south in latitude
                    // because screen y grows downward.
                    Mouse(mu, "OnMouseDown", 256, 200);
                    Mouse(mu, "OnMouseMove", 306, 230);
                    Mouse(mu, "OnMouseUp", 306, 230);
                    Assert.True(gu.GeographCoordinat.X > kremlin.X && gu.GeographCoordinat.Y < kremlin.Y);
                    using (Bitmap b = Picture(mu))
                    {
                        Point c = Centre(gu.OutRectangle);
                        Assert.InRange(c.X, 305, 307);
                        Assert.InRange(c.Y, 229, 231);
                    }
                }
            });
        }

        [Fact]
        public void MapsUCMovesToAUnitOnlyOnTheAlarmsItIsToldTo()
        {
            WithTiles(dir =>
            {
                MapsUC mu = new MapsUC();
                using (Form f = Host(mu, 512, 400))
                {
                    mu.PathCache = dir;
                    mu.SetCentr(kremlin, 15);
                    // With InAlarm, only an expression alarm is expected to move the map; the two
                    // units lie east and west of the centre, so a move would show in X.
                    mu.MoveOnAlarm = enumMoveOnAlarm.InAlarm;
                    GuardUnit away = Unit(5, new PointF(kremlin.X + 0.01f, kremlin.Y - 0.005f)), off = Unit(6, new PointF(kremlin.X - 0.01f, kremlin.Y));
                    mu.ListGU.Add(away);
                    mu.ListGU.Add(off);

                    away.StDevice = enumStatusDevice.Alarm;             // неисправность: не ведено
                    // The screen centre (256, 200) maps to the map's centre, so comparing its
                    // longitude to 3 decimals shows whether the map moved; no pixels are read, so
                    // there is no wait for tiles.
                    Assert.Equal(kremlin.X, mu.GetGeographicCoordinats(new Point(256, 200), 15).Pf.X, 3);

                    off.StExist = enumStatusExist.NoExisted;            // снят с охраны: тревога не принимается
                    off.StExpression = enumStatusExpression.Alarm;
                    // A unit marked NoExisted keeps StExpression at None even when Alarm is
                    // assigned.
                    Assert.Equal(enumStatusExpression.None, off.StExpression);
                    Assert.Equal(kremlin.X, mu.GetGeographicCoordinats(new Point(256, 200), 15).Pf.X, 3);

                    away.StExpression = enumStatusExpression.Alarm;    // тревога: карта переходит к объекту
                    // After the real alarm the centre matches away's coordinates in both axes to 3
                    // decimals.
                    LatLong c = mu.GetGeographicCoordinats(new Point(256, 200), 15);
                    Assert.Equal(away.GeographCoordinat.X, c.Pf.X, 3);
                    Assert.Equal(away.GeographCoordinat.Y, c.Pf.Y, 3);
                }
            });
        }

        [Fact]
        public void MapsKeepsItsPlaceZoomAndMapTypeInGlgMapIni()
        {
            WithTiles(dir =>
            {
                PointF tver = new PointF(35.9006f, 56.8587f);
                Maps first = new Maps();
                using (Form f = Host(first, 400, 300))
                {
                    first.PathCache = dir;
                    first.MapType = TypeMap.OpenStreetMapnik;
                    first.SetCentr(tver, 12);
                }                                                   // окно закрыто: место записано в GlgMap.ini

                // The second Maps is built fresh, so zoom 12, the Mapnik type and a centre within
                // about 0.01 degree of Tver, read right after PathCache is set, can only come from
                // what the first one saved on closing.
                Maps second = new Maps();
                using (Form f = Host(second, 400, 300))
                {
                    second.PathCache = dir;
                    Assert.Equal(12, second.Zoom);
                    Assert.Equal(TypeMap.OpenStreetMapnik, second.MapType);
                    LatLong centre = second.GetGeographicCoordinats(new Point(200, 150), 12);
                    Assert.InRange(centre.Longitude, 35.89, 35.91);
                    Assert.InRange(centre.Latitude, 56.85, 56.87);
                }
            });
        }

        // кнопка панели инструментов мышью, пункт меню - как выбран (Mono: ItemClicked панели приходит только от мыши)
        static void Click(ToolStrip bar, string name)
        {
            // A name is looked up on the bar first and then among the drop-down items of the Lists
            // button; a name found in neither leaves item null and the next line throws
            // NullReferenceException.
            ToolStripItem item = bar.Items[name] ?? ((ToolStripDropDownItem)bar.Items["Lists"]).DropDownItems[name];
            if (item.IsOnDropDown)
            {
                item.PerformClick();
                return;
            }
            Point c = Centre(item.Bounds);
            // A hover move with clicks 0 and no button precedes press and release at the item's
            // centre, Bounds being in the tool strip's coordinates.
            Mouse(bar, "OnMouseMove", c.X, c.Y, 0, MouseButtons.None);
            Mouse(bar, "OnMouseDown", c.X, c.Y);
            Mouse(bar, "OnMouseUp", c.X, c.Y);
        }

        [Fact]
        public void PanelMapToolbarButtonsChangeTheMap()
        {
            WithTiles(dir =>
            {
                PanelMap pm = new PanelMap();
                using (Form f = Host(pm, 800, 450))
                {
                    pm.SetMapsUC(dir);
                    GuardUnit calm = Unit(7, kremlin), alarm = Unit(8, new PointF(kremlin.X + 0.01f, kremlin.Y));
                    pm.AddGU(calm);
                    pm.AddGU(alarm);
                    alarm.StExpression = enumStatusExpression.Alarm;
                    MapsUC mu = (MapsUC)pm.Controls["mapsUC1"];
                    // mapsUC1, toolStrip1 and listView1 are the names of the panel's children,
                    // looked up through Controls by name.
                    Action<string> click = name => Click((ToolStrip)pm.Controls["toolStrip1"], name);
                    mu.SetCentr(kremlin, 15);

                    click("ZMinus");
                    // Each zoom button steps by one from the 15 set above: 14, then 16 after two
                    // presses; z10 jumps straight to 10 and keeps the centre's longitude to one
                    // decimal.
                    Assert.Equal(14, mu.Zoom);
                    click("ZPlus");
                    click("ZPlus");
                    Assert.Equal(16, mu.Zoom);
                    click("z10");
                    Assert.Equal(10, mu.Zoom);
                    Assert.Equal(kremlin.X, mu.GetGeographicCoordinats(new Point(mu.Width / 2, mu.Height / 2), 10).Pf.X, 1);
                    foreach (string b in new[] { "Gibrid", "Traffic", "MeasureDistance", "AllLabel" })
                        click(b);
                    // The four buttons are toggles; one click each is expected to turn the
                    // matching MapsUC flag on.
                    Assert.True(mu.Gibrid && mu.Traffic && mu.MeasureDistance && mu.AllLabel);

                    ListView list = (ListView)pm.Controls["listView1"];
                    click("ListAlarm");                                 // "Списки → Тревоги": в списке только объект в тревоге
                    Assert.True(list.Visible);
                    // Each row's Tag is the GuardUnit it lists and only the unit in alarm is
                    // there; Assert.Equal compares the two sequences item by item.
                    Assert.Equal(new object[] { alarm }, list.Items.Cast<ListViewItem>().Select(i => i.Tag));
                    click("HideList");
                    Assert.False(list.Visible);
                }
            });
        }

        [Fact]
        public void PanelMapSearchMovesTheMapToAnAddressTheGeocoderFinds()
        {
            PointF tver = new PointF(35.9006f, 56.8587f);
            // The last argument of WithTiles is the geocoder file: each line holds latitude,
            // longitude and the address text, so the second line gives tver with its numbers in
            // the other order from PointF.
            WithTiles(dir =>
            {
                PanelMap pm = new PanelMap();
                using (Form f = Host(pm, 800, 450))
                {
                    pm.SetMapsUC(dir);
                    MapsUC mu = (MapsUC)pm.Controls["mapsUC1"];
                    mu.SetCentr(kremlin, 12);
                    Click((ToolStrip)pm.Controls["toolStrip1"], "searchButton");
                    // The search window is expected among the forms owned by the host form; Single
                    // fails if none or more than one was opened, and the using closes it at the
                    // end.
                    using (Form search = f.OwnedForms.OfType<WebRequestAdress>().Single())   // окно поиска, открытое кнопкой
                    {
                        ListBox places = search.Controls.OfType<ListBox>().Single();
                        Action<string> find = adress =>
                        {
                            search.Controls.OfType<TextBox>().Single().Text = adress;
                            search.Controls.OfType<Button>().Single(b => b.Text == "Найти").PerformClick();
                            // Picking the first entry of the result list is what moves the map, so
                            // a query that finds nothing still selects the single not-found line.
                            places.SelectedIndex = 0;
                        };
                        Func<PointF> centre = () => mu.GetGeographicCoordinats(new Point(mu.Width / 2, mu.Height / 2), mu.Zoom).Pf;

                        find("Тверь, Советская");                          // нет в файле: карта на месте, окно говорит, что не найдено
                        Assert.Equal("Адрес не найден", places.Items.Cast<object>().Single().ToString());
                        // The map is expected not to move for a failed search, checked to 2
                        // decimals.
                        Assert.Equal(kremlin.X, centre().X, 2);
                        Assert.Equal(kremlin.Y, centre().Y, 2);

                        // A lower-case query with only two of the address words is still expected
                        // to find the Tver line, and the centre then matches tver to 3 decimals.
                        find("тверь трёхсвятская");
                        Assert.Equal("Тверь, улица Трёхсвятская, 1", places.Items.Cast<object>().Single().ToString());
                        Assert.Equal(tver.X, centre().X, 3);
                        Assert.Equal(tver.Y, centre().Y, 3);
                    }
                }
            }, "55.7520 37.6173 Москва, Красная площадь\n56.8587 35.9006 Тверь, улица Трёхсвятская, 1\n");
        }

        static bool Tiled(Control map)
        {
            // True only when the pixels 40 in from the top-left and bottom-right corners both have
            // the server's background colour, that is when tiles cover both ends of the control.
            using (Bitmap b = Picture(map))
                return b.GetPixel(40, 40).ToArgb() == Stubs.TileServer.Background.ToArgb()
                    && b.GetPixel(map.Width - 40, map.Height - 40).ToArgb() == Stubs.TileServer.Background.ToArgb();
        }

        static Point Centre(Rectangle r)
        {
            // Integer halves round down: a 5 by 7 rectangle at (10, 20) gives (12, 23).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        // Test double: the rows live in SQL Server, which can't be had here: an SQLite file (through AccessDatabase and the
        // OleDb stand-in) holds them, and the server's table function [GetClassChildren&](id) is read from a table.
        class SqlServerOverSqlite : SqlServerDatabase
        {
            public readonly AccessDatabase Db;
            /// <summary>
            /// The base constructor gets a connection string of its own; the two reads overridden
            /// below go to the SQLite file in Db instead.
            /// </summary>
            public SqlServerOverSqlite(string file) : base("Data Source=127.0.0.1,1;Connect Timeout=1")
            {
                Db = new AccessDatabase("Data Source=" + file);
            }
            public override DataTable SelectTableQuery(string sql)
            {
                // The server's table function call becomes a filter on ClassChildren, so
                // [GetClassChildren&](802) turns into ClassChildren where Root=802; only a digit
                // argument matches, and other SQL passes unchanged.
                return Db.SelectTableQuery(Regex.Replace(sql, @"\[GetClassChildren&\]\((\d+)\)", "ClassChildren where Root=$1"));
            }
            public override string SelectStringValue(string sql) { return Db.SelectStringValue(sql); }
        }

        static void Run(AccessDatabase db, string batch)
        {
            // Statements are split at each semicolon, and blank pieces, such as the text after the
            // last one, are skipped.
            foreach (string sql in batch.Split(';'))
                if (sql.Trim().Length > 0) db.ExecuteUpdateCommand(sql);
        }

        [Fact]
        public void DBExplorerBuildsItsTreesFromTheMetadata()
        {
            string file = OleDbDatabaseTests.MakeDatabase("Metadata");
            AccessDatabase ldb = new AccessDatabase("Data Source=" + file);
            // Class 801 (Объекты) is the root with children 802 and 803; 803's member 814 points
            // to class 802 through IDObject, and member 815, Arm, has no field and gives the
            // caption the context menu later shows.
            Run(ldb, @"
insert into mTable values (831, 'Object', ''); insert into mTable values (832, 'Line', '');
insert into mField values (821, 831, 0, 0, 0, 'ID', ''); insert into mField values (822, 831, 0, 0, 1, 'IDClass', '');
insert into mField values (823, 831, 0, 0, 1, 'Caption', ''); insert into mField values (824, 832, 0, 0, 0, 'ID', '');
insert into mField values (825, 832, 0, 0, 1, 'IDObject', '');
insert into mClass values (801, 0, 801, 831, 0, 'Entity', 'Объекты', '', 0, '802,803', '0', '', 1);
insert into mClass values (802, 801, 802, 831, 2, 'Object', 'Охраняемый объект', '', 1, '0', '801', '', 0);
insert into mClass values (803, 801, 803, 832, 2, 'Line', 'Шлейф', '', 1, '0', '801', '', 0);
insert into mMember values (811, 801, 0, 821, 0, 'ID', 'Код', '', 1, 1, 0, 0, 0, 0, 0, 0, '', '');
insert into mMember values (812, 801, 0, 822, 0, 'IDClass', 'Класс', '', 1, 2, 0, 1, 0, 0, 0, 0, '', '');
insert into mMember values (813, 801, 0, 823, 0, 'Caption', 'Наименование', '', 1, 3, 0, 2, 0, 0, 0, 0, '', '');
insert into mMember values (814, 803, 0, 825, 0, 'IDObject', 'Объект', '', 2, 0, 1, 3, 0, 0, 802, 1, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition, ReferClass) values (814, 803, 0, 2, 0, '', '', 802);
insert into mMember values (815, 801, 0, 0, 0, 'Arm', 'Взять под охрану', '', 5, 0, 1, 4, 0, 0, 0, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition, ReferClass) values (815, 801, 0, 2, 0, '', '', 0)");
            // Metadata.mdb is static, so the metadata file set here is what every later reader of
            // Metadata sees.
            Metadata.mdb = ldb;

            string server = Path.Combine(Path.GetDirectoryName(file), "Lavina.sar");
            // An empty file is a valid empty SQLite database, so the tables created below become
            // its whole content.
            File.WriteAllBytes(server, new byte[0]);
            SqlServerOverSqlite sdb = new SqlServerOverSqlite(server);
            // Rows 12 and 13 are objects of class 802, and ClassChildren lists 802 as the only
            // child of itself for the rewritten query.
            Run(sdb.Db, @"
create table [Object] (ID integer, IDClass integer, Caption text); create table mClass (IDClass integer, ParentList text);
create table ClassChildren (Root integer, IDClass integer);
insert into [Object] values (12, 802, 'Склад №3'); insert into [Object] values (13, 802, 'Офис');
insert into mClass values (802, '801'); insert into ClassChildren values (802, 802)");

            var ex = new Ixtario.Controls.DBExplorer.DBExplorer();
            using (Form f = Host(ex, 300, 300))
            {
                Context selected = null;
                ex.InstanceSelectedEvent += c => selected = c;
                // SetControl takes the server-side database first and the metadata database
                // second, and the class tree is expected to be built at once, as the asserts right
                // after show.
                ex.SetControl(sdb, ldb);

                TreeView classes = Field<TreeView>(ex, "\u0421TV"), instances = Field<TreeView>(ex, "ITV");
                Assert.Single(classes.Nodes);
                Assert.Equal("Объекты", classes.Nodes[0].Text);
                Assert.Equal(new[] { "Охраняемый объект", "Шлейф" }, classes.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(Color.Blue, classes.Nodes[0].Nodes[0].ForeColor);

                // выбор класса строит дерево его экземпляров с их связями и сообщает о выбранном классе
                Mouse(Field<Control>(ex, "TreeBox"), "OnMouseDown", 5, 5);    // дерево классов - в выпадающем списке
                Application.DoEvents();
                // Selecting the node in code is expected to raise InstanceSelectedEvent with class
                // 802 and fill ITV with the two objects, each with its linked Шлейф child; each
                // node's Tag holds the Context of its instance.
                classes.SelectedNode = classes.Nodes[0].Nodes[0];
                Assert.Equal(802, selected.AbsClsID);
                Assert.Equal(new[] { "Склад №3", "Офис" }, instances.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Шлейф", instances.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal(12, ((Context)instances.Nodes[0].Tag).InsID);

                // правый щелчок по экземпляру: меню методов его класса, выбор пункта передаётся программе
                Context menu = null;
                ex.ContextMenuClickEvent += c => menu = c;
                // OnNodeMouseClick is called with the right button on the second node, Офис, which
                // is expected to select instance 13 and fill ConMenu with the methods of its
                // class, here only Arm.
                typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(instances,
                    new object[] { new TreeNodeMouseClickEventArgs(instances.Nodes[1], MouseButtons.Right, 1, 10, 10) });
                Assert.Equal(13, selected.InsID);
                ContextMenuStrip cm = Field<ContextMenuStrip>(ex, "ConMenu");
                Assert.Equal("Взять под охрану", cm.Items.Cast<ToolStripItem>().Single().Text);
                // OnItemClicked is looked up on ToolStrip, where it is declared, and invoked as if
                // the single item were clicked; the menu is closed afterwards.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cm,
                    new object[] { new ToolStripItemClickedEventArgs(cm.Items[0]) });   // щелчок по пункту
                cm.Close();
                Assert.Equal(13, menu.InsID);
            }
        }

        // Метаданные класса «Охраняемый объект» (702; шлейф — целое от 1 до 16) и его запись 12 в представлении qObject
        static SqlServerOverSqlite ObjectBases(out AccessDatabase ldb)
        {
            string file = OleDbDatabaseTests.MakeDatabase("Metadata");
            ldb = new AccessDatabase("Data Source=" + file);
            // Class 702 gets Address and Zone on top of the inherited ID, IDClass and Caption;
            // Zone uses domain 1 of int type, and mBound limits its content row to 1..16 in steps
            // of 1. ID and IDClass get Interface 1, the rest 2.
            Run(ldb, @"
insert into mTable values (701, 'Object', 'Объекты');
insert into mField values (711, 701, 0, 0, 0, 'ID', ''); insert into mField values (712, 701, 0, 0, 1, 'IDClass', '');
insert into mField values (713, 701, 0, 0, 1, 'Caption', ''); insert into mField values (714, 701, 0, 0, 1, 'Address', '');
insert into mClass values (701, 0, 701, 701, 0, 'Entity', 'Объекты', '', 0, '702', '0', '', 1);
insert into mClass values (702, 701, 702, 701, 2, 'Object', 'Охраняемый объект', '', 1, '0', '701', '', 0);
insert into mMember values (721, 701, 0, 711, 0, 'ID', 'Код', 'Код', 1, 1, 0, 0, 0, 0, 0, 0, '', '');
insert into mMember values (722, 701, 0, 712, 0, 'IDClass', 'Класс', 'Класс', 1, 2, 0, 1, 0, 0, 0, 0, '', '');
insert into mMember values (723, 701, 0, 713, 0, 'Caption', 'Наименование', 'Наименование', 1, 3, 0, 2, 0, 0, 0, 0, '', '');
insert into mMember values (724, 702, 0, 714, 0, 'Address', 'Адрес', 'Адрес объекта', 1, 0, 1, 3, 0, 0, 0, 0, '', '');
insert into mMember values (725, 702, 0, 0, 0, 'Arm', 'Взять под охрану', 'Взять под охрану', 5, 0, 1, 4, 0, 0, 0, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (721, 701, 0, 1, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (722, 701, 0, 1, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (723, 701, 0, 2, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (724, 702, 0, 2, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (725, 702, 0, 2, 0, '', '');
insert into mDomaintype values (1, 0, 1, 0); insert into mDatatype values (1, 1, 4, 'int', '', '', '');
insert into mDomain values (1, 1, 1, 0, 0, 'Number', '', ''); insert into mField values (715, 701, 1, 0, 1, 'Zone', '');
insert into mMember values (726, 702, 1, 715, 0, 'Zone', 'Шлейф', 'Номер шлейфа', 1, 0, 1, 5, 0, 0, 0, 0, '', '');
insert into mContent (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) values (726, 702, 0, 2, 0, '', '');
insert into mBound (IDContent, Minimum, Maximum, Increment) select IDContent, 1, 16, 1 from mContent where IDMember = 726");
            // Each call overwrites the static Metadata.mdb with the new file.
            Metadata.mdb = ldb;

            string server = Path.Combine(Path.GetDirectoryName(file), "Lavina.sar");
            File.WriteAllBytes(server, new byte[0]);
            SqlServerOverSqlite sdb = new SqlServerOverSqlite(server);
            // представление q<Класс>: значения реквизитов, затем их текст
            Run(sdb.Db, @"
create table qObject (ID integer, IDClass integer, Caption text, Address text, Zone integer, ID_ text, IDClass_ text, Caption_ text, Address_ text, Zone_ text);
insert into qObject values (12, 702, 'Склад №3', 'ул. Заводская, 5', 3, '12', 'Охраняемый объект', 'Склад №3', 'ул. Заводская, 5', '3')");
            return sdb;
        }

        [Fact]
        public void DBEditorBuildsTheFieldsOfARecordFromTheMetadata()
        {
            SqlServerOverSqlite sdb = ObjectBases(out AccessDatabase ldb);
            DBEditor ed = new DBEditor();
            using (Form f = Host(ed, 500, 400))
            {
                // The Context names the class (702) and the record (12) to open.
                ed.SetControl(sdb, ldb, new Context { AbsClsID = 702, InsID = 12 });

                ListView fields = Field<ListView>(ed, "LVP");
                // Items are named by field in the metadata's order; their Text is the member's
                // descriptive name from mMember, not the field name, and the value sits in the
                // first subitem.
                Assert.Equal(new[] { "ID", "IDClass", "Caption", "Address", "Zone" }, fields.Items.Cast<ListViewItem>().Select(i => i.Name));
                Assert.Equal("Адрес объекта", fields.Items["Address"].Text);
                Assert.Equal("ул. Заводская, 5", fields.Items["Address"].SubItems[1].Text);
                Assert.Equal(Color.Gray, fields.Items["IDClass"].ForeColor);
                // The caption label joins the class name and the record's Caption with a colon and
                // two spaces.
                Assert.Equal("Охраняемый объект:  Склад №3", Field<Label>(ed, "Caption").Text);
                Assert.Equal(702, ed.InstanceContext[0].InsClsID);
                Assert.Contains(Field<ToolStrip>(ed, "ts").Items.Cast<ToolStripItem>(), i => i.Text == "Взять под охрану");   // метод класса
            }
        }

        [Fact]
        public void DBEditorRefusesAValueOutsideTheBoundsOfAField()
        {
            SqlServerOverSqlite sdb = ObjectBases(out AccessDatabase ldb);
            DBEditor ed = new DBEditor();
            using (Form f = Host(ed, 500, 400))
            {
                ed.SetControl(sdb, ldb, new Context { AbsClsID = 702, InsID = 12 });
                ListView fields = Field<ListView>(ed, "LVP");
                TextBox tb = Field<TextBox>(ed, "tb");
                // Selecting the Zone item opens tb for input.
                fields.Items["Zone"].Selected = true;   // поле открывается для ввода
                tb.Text = "403";
                // 403 lies outside 1..16, so tb turns pink and the stored value stays 3; 12 lies
                // inside and is taken at once, without leaving the box.
                Assert.Equal(Color.Pink, tb.BackColor);
                Assert.Equal("3", fields.Items["Zone"].SubItems[1].Text);
                tb.Text = "12";
                Assert.Equal("12", fields.Items["Zone"].SubItems[1].Text);
            }
        }

        [Fact]
        public void DBEditorOpensACounterWhoseStoredValueIsAboveItsMaximum()
        {
            SqlServerOverSqlite sdb = ObjectBases(out AccessDatabase ldb);
            Run(sdb.Db, "update qObject set Zone = 20");            // шлейф от 1 до 16, в базе 20
            DBEditor ed = new DBEditor();
            using (Form f = Host(ed, 500, 400))
            {
                ed.SetControl(sdb, ldb, new Context { AbsClsID = 702, InsID = 12 });
                // метаданные общие для тестов: шлейф - двойной счётчик только здесь
                Metadata.ContentData zone = Field<Metadata.ClassData>(ed, "CurrentClass").MemContents.Single(c => c.MyMember.MemberName == "Zone");
                // Interface 4 is set on the shared ClassData object read from CurrentClass, so the
                // finally block puts 2 back for the other tests.
                zone.Interface = 4;
                try
                {
                    Field<ListView>(ed, "LVP").Items["Zone"].Selected = true;   // поле открывается в счётчике
                    // NumericUpDown throws when Value is set above Maximum, so the counter is
                    // expected to open at 1, the field's minimum, instead of the stored 20.
                    Assert.Equal(1m, Field<NumericUpDown>(ed, "ud").Value);
                }
                finally { zone.Interface = 2; }
            }
        }

        static T Field<T>(object o, string name)
        {
            // Reads a field by exact name on the object's runtime type; a field declared private
            // in a base class is not found this way, and a wrong name makes GetField return null,
            // so GetValue throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static IntEditor FindEditor(Control c)
        {
            // Depth first over child controls in Controls order: the first IntEditor met is
            // returned, null when there is none.
            foreach (Control x in c.Controls)
            {
                if (x is IntEditor) return (IntEditor)x;
                IntEditor ie = FindEditor(x);
                if (ie != null) return ie;
            }
            return null;
        }
    }
}
