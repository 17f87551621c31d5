/*
 * Loads one device record by ID from SQL Server into DeviceKurs or one of five numbered variants,
 * and writes the variants back through stored procedures. Each loading constructor sets db,
 * selects from a source named after its class, copies every non-NULL column into inherited fields
 * and keeps the DataRow in row. WriteToDatabase, defined in the numbered variants only, turns the
 * current field values into a literal T-SQL parameter list. It runs an Insert or Update procedure
 * chosen by whether ID is zero and returns that procedure's return value. Writing needs db, which
 * only the loading constructors assign here, so an object made with a parameterless constructor
 * must get db elsewhere before a write.
 */
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Base of the numbered variants; it adds only a loading constructor over [qDeviceKurs] and
    /// does not override WriteToDatabase, so it keeps whatever version an ancestor declares.
    /// </summary>
    public class DeviceKurs : DeviceObject
    {
        #region Конструкторы и создание объекта

        /// <summary>
        /// Runs no query and assigns neither db nor row here, so every field keeps its initial
        /// value.
        /// </summary>
        public DeviceKurs() { } //конструктор

        /// <summary>
        /// The id is appended to the query text as a decimal number, e.g. id 42 gives Select * from
        /// [qDeviceKurs] where ID =42.
        /// </summary>
        public DeviceKurs(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // If no row matches, the loop body never runs: the fields keep their initial values
            // and row is not assigned by this constructor.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs] where ID =" + id);
            // With several matching rows, each one overwrites the fields in turn, so the last row
            // returned wins.
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                // The kept row is what the underscore property getters in Periphery.cs read
                // directly, rather than the fields.
                row = dataRow;
                // Each cast unboxes, so the column type must match exactly: int needs an int
                // column, short a smallint and byte a tinyint. Any other type throws
                // InvalidCastException, and a NULL column leaves the field as it was.
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                // Number and DeviceNumber are cast to short, so a column stored as int here would
                // throw rather than narrow.
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                // A NULL description leaves DeviceDescription null, which WriteToDatabase later
                // sends as NULL rather than as an empty string.
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

    }

    public sealed class DeviceKurs0 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs0() { } //конструктор

        /// <summary>
        /// The implicit call to the parameterless DeviceKurs constructor runs no query, so only
        /// [qDeviceKurs0] is read; column names and casts match the base constructor exactly.
        /// </summary>
        public DeviceKurs0(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // e.g. id 5 yields Select * from [qDeviceKurs0] where ID =5; the same DBNull and
            // exact-type rules apply to every column below.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs0] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            // The result comes only from ExecuteProcedure; ID on this object is not updated, so
            // after an insert the caller must store the returned value itself.
            int id = 0;

            // The base name is prefixed below with Insert or Update to pick the procedure, giving
            // InsertDeviceKurs0 or UpdateDeviceKurs0.
            string add_proc_name = "DeviceKurs0";
            // Values are written as literal text: numbers in their default string form, dates
            // through SqlDate, and DeviceDescription as NULL or as an N'...' Unicode literal with
            // each apostrophe doubled, so it's becomes N'it''s'. Parameters are passed by name, so
            // their order does not matter but each name must exist on the procedure.
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // ID 0 marks an object never saved: ID 0 runs InsertDeviceKurs0, while ID 15 runs
            // UpdateDeviceKurs0; @ID is passed to both.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            // The batch stores the procedure's RETURN value in @id and selects it, so the caller
            // sees it as a single value; a procedure that never executes RETURN with a value
            // yields 0.
            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            // Uses the db assigned by the loading constructor; an object built with DeviceKurs0()
            // has no db assigned in this class.
            id = db.ExecuteProcedure(s);
            return id;
        }
    }

    /// <summary>
    /// Not sealed, unlike DeviceKurs0; it loads from [qDeviceKurs1] and saves through
    /// InsertDeviceKurs1 or UpdateDeviceKurs1, matching DeviceKurs0 field for field.
    /// </summary>
    public class DeviceKurs1 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs1() { } //конструктор

        /// <summary>
        /// Only this class's source is queried, because the implicit base call is to the empty
        /// DeviceKurs().
        /// </summary>
        public DeviceKurs1(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // e.g. id 7 gives Select * from [qDeviceKurs1] where ID =7; an empty result leaves the
            // fields as construction left them.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs1] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            int id = 0;

            // Apart from this name, the parameter list and batch are the same as in DeviceKurs0,
            // so a change to the columns has to be repeated in every variant.
            string add_proc_name = "DeviceKurs1";
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // A nonzero ID, e.g. 30, selects UpdateDeviceKurs1, and 0 selects InsertDeviceKurs1.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            // The value returned here is the procedure's own RETURN value, captured through @id,
            // not a row count.
            id = db.ExecuteProcedure(s);
            return id;
        }
    }

    /// <summary>
    /// Loads from [qDeviceKurs2] and saves through InsertDeviceKurs2 or UpdateDeviceKurs2,
    /// otherwise the same as the other numbered variants.
    /// </summary>
    public class DeviceKurs2 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs2() { } //конструктор

        public DeviceKurs2(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // A matching row must give every non-NULL column the exact .NET type its cast expects,
            // or construction stops with InvalidCastException.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs2] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            int id = 0;

            string add_proc_name = "DeviceKurs2";
            // Dates go through SqlDate and the description is quoted with apostrophes doubled;
            // every other value is appended as a bare number.
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // The procedure name depends only on ID: zero gives InsertDeviceKurs2, anything else,
            // including negative IDs, gives UpdateDeviceKurs2.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            id = db.ExecuteProcedure(s);
            return id;
        }
    }

    /// <summary>
    /// Loads from [qDeviceKurs3] and saves through InsertDeviceKurs3 or UpdateDeviceKurs3; it has
    /// no members beyond its two constructors and WriteToDatabase.
    /// </summary>
    public class DeviceKurs3 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs3() { } //конструктор

        public DeviceKurs3(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // Reads a single source by ID; with several matches the last row's values and DataRow
            // are kept.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs3] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            int id = 0;

            string add_proc_name = "DeviceKurs3";
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // ID 0 runs InsertDeviceKurs3, and any other ID runs UpdateDeviceKurs3.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            // ExecuteProcedure runs the whole batch text, so db must be connected to the database
            // holding the dbo procedures for this variant.
            id = db.ExecuteProcedure(s);
            return id;
        }
    }

    /// <summary>
    /// Loads from [qDeviceKurs4] and saves through InsertDeviceKurs4 or UpdateDeviceKurs4, with the
    /// same columns as the other variants.
    /// </summary>
    public class DeviceKurs4 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs4() { } //конструктор

        public DeviceKurs4(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // The base and intermediate constructors run no query, so only [qDeviceKurs4] is read.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs4] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            int id = 0;

            string add_proc_name = "DeviceKurs4";
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // ID 0 means insert through InsertDeviceKurs4; any other value means update through
            // UpdateDeviceKurs4.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            id = db.ExecuteProcedure(s);
            return id;
        }
    }

    /// <summary>
    /// Loads from [qDeviceKurs5] and saves through InsertDeviceKurs5 or UpdateDeviceKurs5, the last
    /// of the numbered variants here.
    /// </summary>
    public class DeviceKurs5 : DeviceKurs
    {
        #region Конструкторы и создание объекта

        public DeviceKurs5() { } //конструктор

        public DeviceKurs5(int id, SqlServerDatabase connectdb)
        {
            //создание объекта по ID
            db = connectdb;
            // As in the other variants, a NULL column leaves its field untouched, so values set
            // before loading survive.
            var table = db.SelectTableQuery("Select * from [qDeviceKurs5] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row[""] != System.DBNull.Value) CommCount = (int)row[""];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
            }
        }
        #endregion

        /// <summary>
        /// Записываем данные в таблицу
        /// </summary>
        /// <returns>Возвращает итоговый ID объекта</returns>
        public override int WriteToDatabase()
        {
            int id = 0;

            string add_proc_name = "DeviceKurs5";
            string paramlist = "@ID = " + ID + ", "
                    + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", "
                    + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", "
                    + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", "
                    + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", "
                    + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", "
                    + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", "
                    + "@ProductionDate = " + SqlDate(ProductionDate) + ", " + "@EventAuding = " + EventAuding;

            // Zero selects InsertDeviceKurs5 and any other ID selects UpdateDeviceKurs5.
            if (ID == 0)
                add_proc_name = "Insert" + add_proc_name;
            else
                add_proc_name = "Update" + add_proc_name;

            string s = "Declare @id int; " +
                "Execute @id = [dbo].[" + add_proc_name + "] " + paramlist + "; Select @id";

            // The value returned is what the procedure's RETURN produced; this object's ID keeps
            // its earlier value.
            id = db.ExecuteProcedure(s);
            return id;
        }
    }

}
