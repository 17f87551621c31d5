/*
 * Tests the metadata and monitoring layers against fresh Jet databases built by
 * OleDbDatabaseTests.MakeDatabase. The three metadata tests point the static Metadata.mdb at a new
 * file. They seed a root class row 7000 or a member row 720, so saved records get the next
 * identifiers. They then read the records back through ClassHyerarchy, MemberData, IsChild and
 * GetChildrenDiapason. The monitoring test writes two categories, a relation between them, two
 * objects, a link and an event, then checks the stored rows. It also checks that writing an object
 * a second time updates its existing row.
 */
using System;
using System.Data;
using Ixtario.DataBase;
using Ixtario.Monitoring;
using Ixtario.MetaData;
using Xunit;

namespace SettingPribors.Tests
{
    public class SADataAccessTests
    {
        [Fact]
        public void MetadataSavesClassesAndReadsBackTheirHierarchy()
        {
            // Metadata.mdb is static and used by every Metadata call below, so each test assigns
            // its own new database before doing anything else.
            Metadata.mdb = new AccessDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + OleDbDatabaseTests.MakeDatabase("Metadata"));
            // Seeds the root class 7000 at level 0. The asserted identifiers 7001 and 7002 for the
            // classes saved next depend on this row being the highest in mClass.
            Metadata.mdb.ExecuteUpdateCommand("Insert into [mClass] (IDClass, IDParent, IDEntity, IDTable, ClassType, ClassName, ClassCaption, ClassDescription, ClassLevel) " +
                                              "values (7000, 0, 7000, 0, 0, 'Entity', 'Сущность', '', 0)");
            // Identifier 0 marks a class not yet stored; SaveClass returns the identifier the new
            // row received.
            Metadata.ClassData device = new Metadata.ClassData(0) { IDParent = 7000, ClassType = 1, ClassName = "Device", ClassCaption = "Прибор", ClassDescription = "" };
            int idDevice = device.SaveClass();
            Metadata.ClassData granit = new Metadata.ClassData(0) { IDParent = idDevice, ClassType = 1, ClassName = "Granit", ClassCaption = "Гранит 'Л'", ClassDescription = "" };
            int idGranit = granit.SaveClass();
            // The test calls SetClassAttributes after each batch of saves and before it reads
            // levels, parent lists, paths or children lists.
            Metadata.SetClassAttributes();

            Assert.Equal(7001, idDevice);
            Assert.Equal(7002, idGranit);
            // The hierarchy is read from the device class, and its Classes are expected in the
            // order device, then Granit, without the root 7000.
            ClassHyerarchy h = new ClassHyerarchy(idDevice, 0, Metadata.mdb);
            Assert.Equal(new[] { idDevice, idGranit }, h.Classes.ConvertAll(c => c.IDClass).ToArray());
            Metadata.ClassData read = h.FindClass(idGranit);
            Assert.Equal("Granit", read.ClassName);
            // Levels trace as Entity 0, Device 1, Granit 2. ParentList holds the ancestors from
            // the root, separated by commas with no spaces. ClassPath joins the captions with
            // "->".
            Assert.Equal(2, read.ClassLevel);
            Assert.Equal("7000,7001", read.ParentList);
            Assert.Equal("Сущность->Прибор->Гранит 'Л'", read.ClassPath);
            Assert.Equal("7002", h.FindClass(idDevice).ChildrenList);
            // IsChild(db, parent, child) depends on argument order: device over Granit is true,
            // and the reverse is false.
            Assert.True(Metadata.IsChild(Metadata.mdb, idDevice, idGranit));
            Assert.False(Metadata.IsChild(Metadata.mdb, idGranit, idDevice));

            // потомки прибора идут не подряд: класс между ними (шлейф) в их выборку не входит
            int idZone = new Metadata.ClassData(0) { IDParent = 7000, ClassType = 1, ClassName = "Zone", ClassCaption = "Шлейф", ClassDescription = "" }.SaveClass();
            // Zone took 7003, so Kurs gets 7004. The device's descendants 7001, 7002 and 7004
            // therefore skip 7003, and a from-to range would wrongly include Zone.
            int idKurs = new Metadata.ClassData(0) { IDParent = idDevice, ClassType = 1, ClassName = "Kurs", ClassCaption = "Курс", ClassDescription = "" }.SaveClass();
            Metadata.SetClassAttributes();
            // Several classes give a leading-space " in (...)" list holding the class itself and
            // its descendants. A class with no descendants gives " = id", which also fits directly
            // after a column name.
            Assert.Equal(" in (" + idDevice + "," + idGranit + "," + idKurs + ")", Metadata.GetChildrenDiapason(idDevice));
            Assert.Equal(" = " + idZone, Metadata.GetChildrenDiapason(idZone));
        }

        [Fact]
        public void MetadataSavesAMemberAndReadsItBack()
        {
            Metadata.mdb = new AccessDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + OleDbDatabaseTests.MakeDatabase("Metadata"));
            // Seeds member 720, so the member saved next is expected to get 721.
            Metadata.mdb.ExecuteUpdateCommand("Insert into [mMember] (IDMember, IDClass, MemberName) values (720, 0, 'ID')");
            Metadata.MemberData zone = new Metadata.MemberData(0) { MemberName = "Zone", MemberCaption = "Шлейф", MemberDescription = "Номер шлейфа", IsHidden = 1 };
            int id = zone.SaveMember();

            // уровень и порядок не пишутся: их значение по умолчанию в Access — 0; ссылка не задана — 0
            Metadata.MemberData read = new Metadata.MemberData(id);
            // Building MemberData from an existing identifier reads that row back from
            // Metadata.mdb.
            Assert.Equal(721, id);
            Assert.Equal("Шлейф", read.MemberCaption);
            Assert.Equal(1, read.IsHidden);
            Assert.Equal(0, read.MemberLevel);
            Assert.Equal(0, read.Reference);
        }

        [Fact]
        public void MetadataKeepsTheReferenceOfAMemberAndReplacesTheExpressionOfAClass()
        {
            Metadata.mdb = new AccessDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + OleDbDatabaseTests.MakeDatabase("Metadata"));
            Metadata.mdb.ExecuteUpdateCommand("Insert into [mClass] (IDClass, IDParent, IDEntity, IDTable, ClassType, ClassName, ClassCaption, ClassDescription, ClassLevel) " +
                                              "values (7000, 0, 7000, 0, 0, 'Entity', 'Сущность', '', 0)");
            Metadata.mdb.ExecuteUpdateCommand("Insert into [mMember] (IDMember, IDClass, MemberName) values (720, 0, 'ID')");
            // The new member refers to class 7000 with relation 1; both values are checked after a
            // reload.
            Metadata.MemberData obj = new Metadata.MemberData(0) { MemberName = "IDObject", MemberCaption = "Объект", MemberDescription = "", Reference = 7000, Relation = 1 };
            int id = obj.SaveMember();
            Metadata.MemberData read = new Metadata.MemberData(id);
            Assert.Equal(7000, read.Reference);
            Assert.Equal(1, read.Relation);
            read.Relation = 2;
            // Saving the reloaded object must update the same row, since reading by the same id
            // afterwards returns relation 2.
            read.SaveMember();
            Assert.Equal(2, new Metadata.MemberData(id).Relation);

            // новое выражение того же типа заменяет прежнее
            Metadata.ClassData entity = new Metadata.ClassData(7000);
            // Each assignment to _SqlNew stores an mExpression row of type 4 for class 7000. The
            // count at the end shows the second assignment left one row, not two.
            entity._SqlNew = "Insert into Entity (ID) values (1)";
            entity._SqlNew = "Insert into Entity (ID, Caption) values (1, 'Гранит')";
            Assert.Equal("Insert into Entity (ID, Caption) values (1, 'Гранит')", entity._SqlNew);
            Assert.Equal(1, Metadata.mdb.SelectScalarValue("Select Count(*) from [mExpression] where IDClass=7000 and ExpressionType=4"));
        }
    
        [Fact]
        public void MonitoringLinksAChildObjectToItsParentByTheCategoryRelationAndWritesItsEvent()
        {
            AccessDatabase ldb = new AccessDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + OleDbDatabaseTests.MakeDatabase("Monitoring"));
            // The objects category holds server class 2400. The devices category holds 2401 and a
            // relation that names the objects category. Every write here passes 3 as its last
            // argument.
            Category objects = new Category(1, "Объекты", 1);
            objects.Classes.Add(new Category.ServerClass(2400, "Объект"));
            objects.WriteCategory(ldb, 3);
            Category devices = new Category(1, "Приборы", 1);
            devices.Classes.Add(new Category.ServerClass(2401, "Гранит"));
            devices.Relations.Add(new Category.Relation("Объекты", 1));
            devices.WriteCategory(ldb, 3);
            // Relations are written after both categories exist; the assertions below expect the
            // relation to have received a positive IDRelation.
            devices.WriteRelations(ldb, 3);

            DateTime t = new DateTime(2026, 12, 10, 19, 0, 0);
            // The longer constructor used for Granit also carries a status, HTML and data bytes,
            // which the event row is checked against.
            Ixtario.Monitoring.Object shop = new Ixtario.Monitoring.Object(5, 2400, "Магазин", t);
            shop.WriteObject(ldb, 3);
            Ixtario.Monitoring.Object granit = new Ixtario.Monitoring.Object(17, 2401, "Гранит-8", t, 1, "<b>Тревога</b>", new byte[] { 4 });
            granit.WriteObject(ldb, 3);
            // Keeps the identifier from the first write so it can be compared after the object is
            // written again.
            int id = granit.IDObject;
            // WriteLink stores one Link row from the child to the given parent, tagged with the
            // identifier of the devices category's relation.
            Assert.True(granit.WriteLink(ldb, shop));

            DataRow link = ldb.SelectTableQuery("Select * from [Link]").Rows[0];
            Assert.Equal(granit.IDObject, (int)link["IDChild"]);
            Assert.Equal(shop.IDObject, (int)link["IDParent"]);
            Assert.Equal(devices.Relations[0].IDRelation, (int)link["IDRelation"]);
            Assert.True(devices.Relations[0].IDRelation > 0);
            // WriteEvent returns the new event identifier. The row takes its category from the
            // object's class 2401 and copies the caption, HTML and data.
            int idEvent = granit.WriteEvent(ldb, 3);
            DataRow ev = ldb.SelectTableQuery("Select * from [Event] where IDEvent=" + idEvent).Rows[0];
            Assert.Equal(devices.IDCategory, (int)ev["IDCategory"]);
            Assert.Equal("Гранит-8", ev["Caption"]);
            Assert.Equal("<b>Тревога</b>", ev["Html"]);
            Assert.Equal(new byte[] { 4 }, (byte[])ev["Data"]);

            // повторная запись объекта обновляет его строку в категории
            granit.Caption = "Гранит-8 'склад'";
            granit.Status = 2;
            granit.StatusTime = t.AddHours(1);
            granit.Data = new byte[] { 9, 8 };
            granit.WriteObject(ldb, 3);
            // The rewrite keeps IDObject, and the table still holds two rows, so the existing row
            // was updated rather than a new one inserted.
            Assert.Equal(id, granit.IDObject);
            DataRow r = ldb.SelectTableQuery("Select * from [Object] where IDObject=" + id).Rows[0];
            Assert.Equal(2, ldb.SelectTableQuery("Select * from [Object]").Rows.Count);
            Assert.Equal(devices.IDCategory, (int)r["IDCategory"]);
            Assert.Equal("Гранит-8 'склад'", r["Caption"]);
            Assert.Equal(2, (int)r["Status"]);
            Assert.Equal(t.AddHours(1), (DateTime)r["StatusTime"]);
            Assert.Equal(new byte[] { 9, 8 }, (byte[])r["Data"]);
            // HTML was not changed before the rewrite and stays as first written.
            Assert.Equal("<b>Тревога</b>", r["Html"]);
            Assert.Equal("Приборы", granit.GetCategoryName(ldb, 3));
        }
    }
}
