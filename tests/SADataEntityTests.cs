/*
 * Checks the entity and event classes against SQL Server database subclasses that record batches
 * instead of running them. The batch tests find classes by reflection and fill public fields with
 * values that stress formatting. They call WriteToDatabase, then parse the single recorded batch
 * with the ScriptDom T-SQL parser, collecting every failure into one report. Culture is a
 * per-thread setting, so both batch tests restore it in finally. The property test feeds a one-row
 * load and checks that a property returns the loaded value until something is assigned to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixtario.Classes;
using Ixtario.DataBase;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace SettingPribors.Tests
{
    public class SADataEntityTests
    {
        // Test double: SQL Server can't be had here; the batches sent are recorded, the loads find no row.
        class RecordingDatabase : SqlServerDatabase
        {
            /// <summary>
            /// Batches in the order ExecuteProcedure received them; each write in these tests is
            /// expected to add exactly one.
            /// </summary>
            public readonly List<string> Procedures = new List<string>();

            /// <summary>
            /// The connection string only reaches the base constructor; the overrides below replace
            /// the reads and procedure calls these tests make.
            /// </summary>
            public RecordingDatabase() : base("Data Source=127.0.0.1,1;Connect Timeout=1") { }
            /// <summary>
            /// An empty table means every load finds no row, so an entity built from an id keeps
            /// its constructed values.
            /// </summary>
            public override DataTable SelectTableQuery(string sql) { return new DataTable(); }
            public override int ExecuteProcedure(string sql) { Procedures.Add(sql); return 1; }
        }

        [Fact]
        public void EntityClassesWriteBatchesThatSqlServerParsesUnderAnyCulture()
        {
            // Selects concrete Entity subclasses in Ixtario.Classes that declare their own
            // WriteToDatabase. The Location check makes the test fail if the filter finds nothing.
            Type[] types = typeof(Entity).Assembly.GetTypes().Where(t => typeof(Entity).IsAssignableFrom(t) && !t.IsAbstract
                && t.Namespace == "Ixtario.Classes" && t.GetMethod("WriteToDatabase").DeclaringType != typeof(Entity)).ToArray();
            Assert.Contains(typeof(Location), types);
            List<string> errors = new List<string>();
            CultureInfo was = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Runs two cultures times each type times two ids. Russian culture writes decimals
                // with a comma and also changes date formats.
                foreach (CultureInfo culture in new[] { new CultureInfo("ru-RU"), CultureInfo.InvariantCulture })
                    foreach (Type t in types)
                        foreach (int id in new[] { 0, 17 })
                        {
                            Thread.CurrentThread.CurrentCulture = culture;
                            RecordingDatabase db = new RecordingDatabase();
                            // Each selected type must have a constructor taking an id and a
                            // database; otherwise Activator throws and the test fails.
                            Entity e = (Entity)Activator.CreateInstance(t, id, db);
                            // Only public fields of these four types are filled. The float has a
                            // fractional part, and the string contains an apostrophe, which must
                            // be doubled inside a T-SQL literal. Fields of other types keep their
                            // constructed values.
                            foreach (FieldInfo f in t.GetFields())
                                if (f.FieldType == typeof(DateTime)) f.SetValue(e, new DateTime(2024, 3, 25, 14, 7, 9));
                                else if (f.FieldType == typeof(float)) f.SetValue(e, 56.8587f);
                                else if (f.FieldType == typeof(byte[])) f.SetValue(e, new byte[] { 0x0A, 0xF1 });
                                else if (f.FieldType == typeof(string)) f.SetValue(e, "Д'Артаньян");
                            e.ID = id;
                            e.WriteToDatabase();
                            // Assert.Single fails at once when a write sends no batch or several
                            // batches, instead of adding to the collected errors.
                            string sql = Assert.Single(db.Procedures);
                            IList<ParseError> parseErrors;
                            // The argument true turns quoted identifiers on. Parse errors are
                            // collected along with culture, type name and batch, so one run
                            // reports every bad class.
                            new TSql100Parser(true).Parse(new StringReader(sql), out parseErrors);
                            if (parseErrors.Count > 0)
                                errors.Add(culture.Name + " " + t.Name + ": " + parseErrors[0].Message + "\n" + sql);
                        }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = was;
            }
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }

        // загрузка находит одну строку: заданные столбцы, прочие пусты (NULL)
        class OneRowDatabase : RecordingDatabase
        {
            readonly DataTable table = new DataTable();

            /// <summary>
            /// Column names come comma-separated as text columns. Values fill the first columns in
            /// order, and the remaining ones stay DBNull.
            /// </summary>
            public OneRowDatabase(string columns, params object[] values)
            {
                foreach (string c in columns.Split(','))
                    table.Columns.Add(c);
                DataRow row = table.Rows.Add();
                for (int i = 0; i < values.Length; i++)
                    row[i] = values[i];
            }
            /// <summary>
            /// Every query gets this same table, whatever its SQL.
            /// </summary>
            public override DataTable SelectTableQuery(string sql) { return table; }
        }

        [Fact]
        public void EntityPropertiesGiveBackWhatWasAssignedNotTheLoadedRow()
        {
            // Street is listed first so that "Ленина" lands in it; the other listed columns exist
            // but are null.
            Location location = new Location(5, new OneRowDatabase("Street,ID,IDClass,Caption,State,ChangeDate,CreateDate,IDCity,House,Latitude,Longitude", "Ленина"));
            Assert.Equal("Ленина", location._Street);
            // After the assignment, the getter must return the new value rather than the loaded
            // row.
            location._Street = "Мира";
            Assert.Equal("Мира", location._Street);

            Persona persona = new Persona(9, new OneRowDatabase("Lastname,ID,IDClass,Caption,State,ChangeDate,CreateDate,Login,IDDepartment,IDPost,Name,Patronymic,Password", "Иванов"));
            Assert.Equal("Иванов", persona._Lastname);
            persona._Lastname = "Петров";
            Assert.Equal("Петров", persona._Lastname);
        }

        [Fact]
        public void EventClassesWriteBatchesThatSqlServerParsesUnderRussianCulture()
        {
            // Event subclasses that declare WriteToDatabase themselves and have a constructor
            // taking an int and a SqlServerDatabase; EvLocation and EvAccessFree must be among
            // them.
            Type[] types = typeof(Event).Assembly.GetTypes().Where(t => typeof(Event).IsAssignableFrom(t) && t != typeof(Event)
                && t.GetMethod("WriteToDatabase").DeclaringType == t && t.GetConstructor(new[] { typeof(int), typeof(SqlServerDatabase) }) != null).ToArray();
            Assert.Contains(typeof(EvLocation), types);
            Assert.Contains(typeof(EvAccessFree), types);
            List<string> errors = new List<string>();
            CultureInfo was = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Only Russian culture is tried here, because the comma decimal separator is the
                // case being checked.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                foreach (Type t in types)
                {
                    RecordingDatabase db = new RecordingDatabase();
                    Event e = (Event)Activator.CreateInstance(t, 0, db);
                    e.Caption = "Д'Артаньян";
                    e.EventTime = new DateTime(2024, 3, 25, 14, 7, 9);
                    // Float fields get 37.6173. Formatted with a comma, that value contains
                    // "37,6", which is searched for below even when the parser accepts the batch.
                    foreach (FieldInfo f in t.GetFields())
                        if (f.FieldType == typeof(float)) f.SetValue(e, 37.6173f);
                    e.WriteToDatabase();
                    string sql = Assert.Single(db.Procedures);
                    IList<ParseError> parseErrors;
                    new TSql100Parser(true).Parse(new StringReader(sql), out parseErrors);
                    // долгота и широта с запятой разбираются как лишние позиционные параметры
                    if (parseErrors.Count > 0 || sql.Contains("37,6"))
                        errors.Add(t.Name + ": " + (parseErrors.Count > 0 ? parseErrors[0].Message : "comma decimal") + "\n" + sql);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = was;
            }
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }
    }
}
