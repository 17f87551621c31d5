/*
 * Drives a GraphEditor on a shown Form through its private menu items, its delete button and the
 * canvas mouse handlers, all reached by reflection, and checks what ends up in the GraphSchema.
 * Editor registers one template icon and an empty schema. AddingActIcon and Deleting handlers
 * answer the editor's questions about each icon. The first test draws four shapes and an icon,
 * checks the bytes and the picture, then loads them into a second editor. The last test
 * round-trips a group element through GEToArray and GEFromArray with no editor at all.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixtario;
using Ixtario.Controls;
using Xunit;

namespace SettingPribors.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// Non-public instance members: the editor's private fields and Control's protected mouse
        /// handlers.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Id of the one template icon; Editor registers it, and the AddingActIcon handlers receive
        /// it as idIcon.
        /// </summary>
        const int Zone = 29;

        static T Field<T>(object o, string name)
        {
            // GetField returns null for a wrong name, so a renamed field shows up here as a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, NP).GetValue(o);
        }

        // щелчок левой кнопкой мыши по холсту редактора: нажать в (x1, y1), протянуть и отпустить в (x2, y2)
        static void Drag(GraphEditor ge, int x1, int y1, int x2, int y2)
        {
            Control gp = Field<Control>(ge, "graphPanel1");
            // Each protected handler is looked up on Control and invoked on the panel, so the
            // panel's override runs. Down, move and up arrive in that order, with move and up at
            // the end point, so equal points give a plain click.
            foreach (var m in new[] { Tuple.Create("OnMouseDown", x1, y1), Tuple.Create("OnMouseMove", x2, y2), Tuple.Create("OnMouseUp", x2, y2) })
                typeof(Control).GetMethod(m.Item1, NP).Invoke(gp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, m.Item2, m.Item3, 0) });
        }

        static void Draw(GraphEditor ge, string menuItem, int x1, int y1, int x2, int y2)
        {
            // The menu item selects the drawing tool, and the drag then supplies the shape's two
            // corner points.
            Field<ToolStripMenuItem>(ge, menuItem).PerformClick();
            Drag(ge, x1, y1, x2, y2);
        }

        // значок зоны из меню "Интерактивный значок", поставленный щелчком в (x, y)
        static void PutZoneIcon(GraphEditor ge, int x, int y)
        {
            // Item 0 is the template added in Editor, the only one registered.
            Field<ToolStripMenuItem>(ge, "IconActMenuItem").DropDownItems[0].PerformClick();
            Drag(ge, x, y, x, y);
        }

        // таблица связей интерактивных элементов: код, класс, экземпляр, класс экземпляра, статус, подсказка, описание, признак правки
        static DataTable RelayTable()
        {
            DataTable t = new DataTable("TableRelay");
            foreach (string c in new[] { "IdElement", "IdClassOfElement", "IdExamle", "IdClassOfExamle", "Status" })
                t.Columns.Add(c, typeof(int));
            t.Columns.Add("ToolTip", typeof(string));
            t.Columns.Add("DescrTextRTF", typeof(string));
            // Edit is read back in the deletion test.
            t.Columns.Add("Edit", typeof(int));
            return t;
        }

        static GraphEditor Editor(Form f, DataTable relay)
        {
            GraphEditor ge = new GraphEditor();
            f.Controls.Add(ge);
            // The template is registered before the schema is set, with a blank 20×20 picture.
            ge.AddTemplateIcon(Zone, true, new Bitmap(20, 20), "Зона", "Зона");
            // With no map bytes the plan starts empty; the relay table may be null.
            ge.Schema = new GraphSchema("Карта №1", null, relay);
            ge.EditMode = true;
            return ge;
        }

        static void ZoneDialog(GraphEditor ge)
        {
            ge.AddingActIcon += delegate(object s, int idIcon, ref int idEl, ref int idVdev, ref int idExmpl, ref string name, ref string num, ref enumStatusOfElement st, ref bool cancel)
            {
                // The element id is one more than the relay row count, so the first icon on an
                // empty table gets 1. cancel is left as passed in, so the icon is placed.
                idEl = ge.Schema.TableRelayElements.Rows.Count + 1;
                idVdev = 3;
                name = "Зона 4";
            };
        }

        [Fact]
        public void PlanDrawnWithElementsIsSavedToBytesAndLoadedBack()
        {
            using (Form f = new Form())
            {
                GraphEditor ge = Editor(f, RelayTable());
                ZoneDialog(ge);
                f.Show();
                Draw(ge, "LineMenuItem", 20, 20, 200, 120);
                Draw(ge, "RectangleMenuItem", 250, 40, 400, 150);
                Draw(ge, "EllipceMenuItem", 60, 200, 220, 330);
                Draw(ge, "PieMenuItem", 300, 200, 450, 350);
                PutZoneIcon(ge, 500, 300);
                // Four shapes plus the icon.
                Assert.Equal(5, ge.countGraphEl);

                GraphSchema saved = ge.Schema;
                // The first two 16-bit values of ArrMap match the 600×450 picture checked below.
                Assert.Equal(600, BitConverter.ToInt16(saved.ArrMap, 0));
                Assert.Equal(450, BitConverter.ToInt16(saved.ArrMap, 2));
                // Only the interactive icon has a position entry: id 1 from ZoneDialog, at its
                // click point.
                listIdEllXY xy = Assert.Single(saved._listEll);
                Assert.Equal(1, xy._idEll);
                Assert.Equal(new Point(500, 300), new Point(xy._x, xy._y));

                using (Bitmap picture = new Bitmap(new MemoryStream(ge.getArrGraph())))
                {
                    Assert.Equal(new Size(600, 450), picture.Size);
                    // Column 300 crosses the rectangle's top edge at y = 40; rows 38 to 42 allow
                    // two pixels either way for pen width or offset.
                    Assert.Contains(Enumerable.Range(38, 5), y => picture.GetPixel(300, y).ToArgb() != Color.White.ToArgb());
                    // The point (300, 100) lies inside that rectangle and clear of the line, which
                    // ends at x = 200, so it must stay white.
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel(300, 100).ToArgb());
                }

                // A second editor with no relay table, then given a new schema built from the
                // saved name, the saved bytes and a copy of the table.
                GraphEditor back = Editor(f, null);
                back.Schema = new GraphSchema(saved.Name, saved.ArrMap, saved.TableRelayElements.Copy());
                Assert.Equal(5, back.countGraphEl);
                Assert.Equal(saved.ArrMap, back.Schema.ArrMap);
                // Elements come back in drawing order, with the icon last.
                Assert.Equal(new[] { enumTypeGrahpElement.Line, enumTypeGrahpElement.Rectangle, enumTypeGrahpElement.Ellipse, enumTypeGrahpElement.Pie, enumTypeGrahpElement.IconAct },
                    Field<GraphPanel>(back, "graphPanel1")._GraphObjects.Select(el => el.TypeEl).ToArray());
            }
        }

        [Fact]
        public void TemplateIconPutOnThePlanAsksTheProgramThroughAddingActIcon()
        {
            using (Form f = new Form())
            {
                GraphEditor ge = Editor(f, RelayTable());
                int asked = 0;
                bool refuse = true;
                ge.AddingActIcon += delegate(object s, int idIcon, ref int idEl, ref int idVdev, ref int idExmpl, ref string name, ref string num, ref enumStatusOfElement st, ref bool cancel)
                {
                    // Counts the calls, to show that the handler runs on each placement, whether
                    // refused or not.
                    asked++;
                    Assert.Equal(Zone, idIcon);
                    idEl = 7;
                    idVdev = 3;
                    name = "Зона 4";
                    st = enumStatusOfElement.statusNewElement;
                    cancel = refuse;
                };
                f.Show();

                PutZoneIcon(ge, 100, 100);
                Assert.Equal(1, asked);
                // cancel = true leaves the plan empty.
                Assert.Equal(0, ge.countGraphEl);

                refuse = false;
                PutZoneIcon(ge, 100, 100);
                Assert.Equal(2, asked);
                Assert.Equal(1, ge.countGraphEl);
                DataRow row = Assert.Single(ge.Schema.TableRelayElements.Rows.Cast<DataRow>());
                // Column order from RelayTable: IdElement 7, IdClassOfElement Zone, IdExamle 3
                // from idVdev, IdClassOfExamle 0 since it is not set, Status, then ToolTip from
                // name.
                Assert.Equal(new object[] { 7, Zone, 3, 0, (int)enumStatusOfElement.statusNewElement, "Зона 4" }, row.ItemArray.Take(6));
            }
        }

        [Fact]
        public void DeletingAnInteractiveIconAsksTheProgramThroughDeleting()
        {
            using (Form f = new Form())
            {
                GraphEditor ge = Editor(f, RelayTable());
                ZoneDialog(ge);
                bool allow = false;
                object asked = null;
                ge.Deleting += delegate(object s, object objDel, ref bool flDelete, ref bool flDeleteGrObject)
                {
                    // Keeps the object offered, so the test can check that the icon itself, an
                    // IconEl, is passed.
                    asked = objDel;
                    flDelete = allow;
                };
                f.Show();
                PutZoneIcon(ge, 100, 100);
                ToolStripButton del = Field<ToolStripButton>(ge, "DelButton");

                // A click 5 pixels right of and below the placement point selects the icon before
                // DelButton is pressed.
                Drag(ge, 105, 105, 105, 105);
                del.PerformClick();
                Assert.IsType<IconEl>(asked);
                // flDelete = false keeps the element.
                Assert.Equal(1, ge.countGraphEl);

                allow = true;
                Drag(ge, 105, 105, 105, 105);
                del.PerformClick();
                Assert.Equal(0, ge.countGraphEl);
                // The relay row stays after the icon is gone, and its Edit value is expected to be
                // 3.
                Assert.Equal(3, ge.Schema.TableRelayElements.Rows[0]["Edit"]);
            }
        }

        // группа с ломаной внутри читается из байтов целиком: размер ломаной считается по числу её точек
        [Fact]
        public void GroupWithAPolylineIsReadBackWhole()
        {
            UnionEl group = new UnionEl(0);
            group.AddGraphElement(new RectangleEl(0, new[] { new Point(10, 10), new Point(60, 40) }, 1, Color.Black, Color.White));
            MultyLineEl polyline = new MultyLineEl(0, 1, Color.Black);
            polyline.AddPoint(new Point(10, 80)); polyline.AddPoint(new Point(50, 120)); polyline.AddPoint(new Point(90, 80));
            group.AddGraphElement(polyline);
            group.AddGraphElement(new RectangleEl(0, new[] { new Point(100, 10), new Point(150, 40) }, 1, Color.Black, Color.White));

            // The group is written to bytes and read back through the static reader, with null as
            // the second argument.
            UnionEl back = Assert.IsType<UnionEl>(GraphEllement.GEFromArray(group.GEToArray(), null));
            Assert.Equal(new[] { enumTypeGrahpElement.Rectangle, enumTypeGrahpElement.MultyLine, enumTypeGrahpElement.Rectangle },
                back.GraphObjects.Select(el => el.TypeEl).ToArray());
            // The middle element must keep all three points. The third element reading back as a
            // rectangle shows that the read moved past all of the polyline's bytes.
            Assert.Equal(3, back.GraphObjects[1].koordEl.Count);
        }
    }
}
