/*
 * Loads, edits and saves database records for a set of communication-port classes in one
 * inheritance tree: CommConGranit, CommConIP, CommObj and their subclasses. Each constructor that
 * takes an id reads one row from a per-class query source named "q" plus the class name, and
 * copies its non-null columns into the inherited fields. Several property setters ask a scalar SQL
 * function named "Check" plus class and field name before they accept a new value. WriteToDatabase
 * builds a call to an "Insert…" or "Update…" stored procedure from the current fields, choosing by
 * whether ID is 0. All of this runs through the shared db connection, which every id-taking
 * constructor sets first.
 */
using System;
using System.Data;
using System.ComponentModel;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommConGranit : CommCon
    {
        // Таймаут после которого срабатывает событие "Проверка" (круглые сутки), сек.
        public Byte TestInterval;
        /// <summary>
        /// A default-constructed object keeps every field at its default, so ID stays 0 and the
        /// WriteToDatabase overrides below route such an object to the Insert procedure.
        /// </summary>
        public CommConGranit() : base() { }
        /// <summary>
        /// The parameterless base() runs first, so no base-class query happens here; only the
        /// qCommConGranit row for id feeds the fields.
        /// </summary>
        public CommConGranit(int id, SqlServerDatabase connectdb)
            : base()
        {
            // db is assigned before anything else because the query below, the checking setters
            // and WriteToDatabase all call it.
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommConGranit] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                // The loop keeps the last row it visits, so if the query returned several rows the
                // last one wins; if it returned none, row and all fields keep their defaults and
                // ID stays 0.
                this.row = row;
                // A column holding DBNull leaves the field at its current value instead of
                // throwing; a non-null value is unboxed, and an unboxing cast only succeeds when
                // the stored type matches exactly, e.g. an int column for Int32.
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                // Number is unboxed as Int16, so the Number column must come back as a 16-bit
                // integer; a 32-bit value here would throw InvalidCastException.
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                // TestInterval is a Byte, so the stored value must be an 8-bit unsigned integer,
                // which limits it to 0–255 seconds.
                if (row["TestInterval"] != DBNull.Value) { TestInterval = (Byte)row["TestInterval"]; }
            }
        }

        //_TestInterval - Таймаут после которого срабатывает событие "Проверка" (круглые сутки), сек.
        [DisplayName("Таймаут после которого срабатывает событие "+"\""+"Проверка"+"\""+" (круглые сутки), сек."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public Byte _TestInterval { get { return TestInterval; } set { TestInterval = value; } }
    }
    /// <summary>
    /// A sealed Granit variant whose record comes from qCommConGSM and is saved through
    /// InsertCommConGSM or UpdateCommConGSM.
    /// </summary>
    public sealed class CommConGSM : CommConGranit
    {
        public CommConGSM() : base() { }
        /// <summary>
        /// base() is CommConGranit's parameterless constructor, so only the qCommConGSM query below
        /// runs, not the qCommConGranit one.
        /// </summary>
        public CommConGSM(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommConGSM] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                // As in the other constructors, only the last row returned stays in row and in the
                // fields.
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["TestInterval"] != DBNull.Value) { TestInterval = (Byte)row["TestInterval"]; }
            }
        }
        /// <summary>
        /// Returns whatever ExecuteProcedure yields for the batch; the fields, including ID, are
        /// not changed by this call.
        /// </summary>
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommConGSM";
            // The parameter list is built by string concatenation, e.g. ID 7, IDClass 3 gives "@ID
            // = 7, @IDClass = 3, …"; the three dates pass through SqlDate, and every other value
            // uses its default ToString form.
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@Identificator = " + Identificator + ", " + "@TestInterval = " + TestInterval;
            // Example: ID 0 gives "InsertCommConGSM"; ID 7 gives "UpdateCommConGSM".
            if (ID == 0) {  pname = "Insert" + pname; } else { pname = "Update" + pname; }
            // The batch declares @id, stores the procedure's return value in it, then selects it,
            // so the single scalar that ExecuteProcedure reads is that return value.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+pname+"] " + param + "; Select @id");
            // ID is not updated from res, so calling this again on an object whose ID is still 0
            // picks the Insert procedure again.
            return res;
        }
    }
    /// <summary>
    /// A Granit variant read from qCommConGT1; its _IDClass setter asks the database before
    /// changing IDClass, and CommConGT2 inherits that setter.
    /// </summary>
    public class CommConGT1 : CommConGranit
    {
        public CommConGT1() : base() { }
        /// <summary>
        /// Only the qCommConGT1 row is read; base() here is CommConGranit's empty constructor.
        /// </summary>
        public CommConGT1(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommConGT1] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["TestInterval"] != DBNull.Value) { TestInterval = (Byte)row["TestInterval"]; }
            }
        }
        //_IDClass - ID класса устройства.
        public override Int32 _IDClass { get { return IDClass; } set { 
                // The two arguments are joined as plain text, e.g. ID 5 and value 12 give "5, 12".
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // With the example above this runs "Select [dbo].[CheckCommConGT1IDClass](5, 12)",
                // and the scalar it returns decides acceptance.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommConGT1IDClass](" + pparam + ")");
                // Only a positive result stores the value; zero or a negative result leaves
                // IDClass unchanged, and the setter gives the caller no sign of the refusal.
                if (res > 0) { IDClass = value; }
                return;
            } }
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommConGT1";
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@Identificator = " + Identificator + ", " + "@TestInterval = " + TestInterval;
            // ID 0 selects InsertCommConGT1; any other ID, including a negative one, selects
            // UpdateCommConGT1.
            if (ID == 0) {  pname = "Insert" + pname; } else { pname = "Update" + pname; }
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+pname+"] " + param + "; Select @id");
            return res;
        }
    }
    /// <summary>
    /// Inherits the _IDClass override from CommConGT1, so changing IDClass on a GT2 object is still
    /// checked by CheckCommConGT1IDClass.
    /// </summary>
    public sealed class CommConGT2 : CommConGT1
    {
        public CommConGT2() : base() { }
        /// <summary>
        /// base() resolves to CommConGT1's parameterless constructor, which does nothing, so only
        /// qCommConGT2 is read.
        /// </summary>
        public CommConGT2(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommConGT2] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["TestInterval"] != DBNull.Value) { TestInterval = (Byte)row["TestInterval"]; }
            }
        }
        /// <summary>
        /// Saves through InsertCommConGT2 or UpdateCommConGT2, with the same parameter set as GT1.
        /// </summary>
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommConGT2";
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@Identificator = " + Identificator + ", " + "@TestInterval = " + TestInterval;
            // ID 0 means a new record, so the Insert procedure is chosen.
            if (ID == 0) {  pname = "Insert" + pname; } else { pname = "Update" + pname; }
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+pname+"] " + param + "; Select @id");
            return res;
        }
    }
    /// <summary>
    /// A direct CommCon subclass read from qCommConIP, with no TestInterval field; both its device
    /// and identifier setters are gated by database check functions.
    /// </summary>
    public sealed class CommConIP : CommCon
    {
        public CommConIP() : base() { }
        /// <summary>
        /// The field set matches the Granit classes minus TestInterval; the last returned row wins
        /// and null columns are skipped.
        /// </summary>
        public CommConIP(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommConIP] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
            }
        }

        //_IDDevice - ID устройства.
        [DisplayName("ID устройства"), Description("ID устройства."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        TypeConverter(typeof(ObjectConverter))]
        public override Int32 _IDDevice { get { return IDDevice; } set { 
                // The check gets the current record ID plus the proposed device ID, e.g. "3, 40"
                // for ID 3 and device 40.
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // CheckCommConIPIDDevice decides whether this port may be bound to that device;
                // its scalar result is read as an int.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommConIPIDDevice](" + pparam + ")");
                // IDDevice keeps its old value unless the check returns more than zero.
                if (res > 0) { IDDevice = value; }
                return;
            } }
        //_Identificator - ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу.
        [DisplayName("ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу"),
        Description("ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public override Int32 _Identificator { get { return Identificator; } set { 
                // Same argument shape as the device check: current ID, then the proposed
                // identifier.
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommConIPIdentificator](" + pparam + ")");
                // A rejected identifier is dropped silently, so a property editor shows the old
                // value again after the repaint.
                if (res > 0) { Identificator = value; }
                return;
            } }
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommConIP";
            // Example: ID 0, Address 2 and Identificator 9 yield "@ID = 0, … @Address = 2,
            // @Identificator = 9", and the method then calls InsertCommConIP.
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@Identificator = " + Identificator;
            if (ID == 0) {  pname = "Insert" + pname; } else { pname = "Update" + pname; }
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+pname+"] " + param + "; Select @id");
            return res;
        }
    }
    /// <summary>
    /// A Communicator subclass that adds a Priority byte read from qCommObj and a device setter
    /// checked by CheckCommObjIDDevice; CommTel, CommGSM and CommIP build on it.
    /// </summary>
    public class CommObj : Communicator
    {
        //Priority_Enum - Порядок вызова (для циклических коммуникаций).
        public enum Priority_Enum : int
        {
            /// <summary>
            /// Each member carries a Description attribute with its display text; the underlying
            /// numbers are what the enum stores as int.
            /// </summary>
            [Description("Вторичный")]
            Secondary = 141,
            [Description("Основной")]
            Master = 142
        }
        
        // Приоритет вызова (для циклических коммуникационных портов).
        public Byte Priority;
        /// <summary>
        /// Leaves Priority at 0 along with the other fields.
        /// </summary>
        public CommObj() : base() { }
        /// <summary>
        /// Reads qCommObj by id; because the base call is parameterless, the Communicator fields
        /// are filled only by this loop.
        /// </summary>
        public CommObj(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommObj] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                // Priority is unboxed as Byte, so the column must hold an 8-bit unsigned value.
                if (row["Priority"] != DBNull.Value) { Priority = (Byte)row["Priority"]; }
            }
        }

        //_IDDevice - ID устройства.
        [DisplayName("ID устройства"), Description("ID устройства."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        TypeConverter(typeof(ObjectConverter))]
        public override Int32 _IDDevice { get { return IDDevice; } set { 
                // Passes the current ID and the candidate device ID to CheckCommObjIDDevice, e.g.
                // "8, 15".
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommObjIDDevice](" + pparam + ")");
                // The device binding changes only on a positive check result.
                if (res > 0) { IDDevice = value; }
                return;
            } }
        //_Priority - Приоритет вызова (для циклических коммуникационных портов).
        [DisplayName("Порядок вызова (для циклических коммуникаций)"),
        Description("Порядок вызова (для циклических коммуникаций)."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        TypeConverter(typeof(ObjectConverter))]
        public Byte _Priority { get { return Priority; } set { Priority = value; } }
    }
    /// <summary>
    /// A CommTel subclass read from qCommGSM; it replaces CommTel's identifier check with
    /// CheckCommGSMIdentificator and saves through InsertCommGSM or UpdateCommGSM.
    /// </summary>
    public sealed class CommGSM : CommTel
    {
        public CommGSM() : base() { }
        /// <summary>
        /// base() is CommTel's parameterless constructor, so only the qCommGSM row is loaded,
        /// including Address and Priority.
        /// </summary>
        public CommGSM(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommGSM] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["Priority"] != DBNull.Value) { Priority = (Byte)row["Priority"]; }
            }
        }

        //_Identificator - ID для подключения устройства к ЛАВИНА-КАСКОМ по GSM каналу.
        [DisplayName("ID для подключения устройства к ЛАВИНА-КАСКОМ по GSM каналу"),
        Description("ID для подключения устройства к ЛАВИНА-КАСКОМ по GSM каналу."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public override Int32 _Identificator { get { return Identificator; } set { 
                // Arguments are the record ID and the proposed identifier, joined as "ID, value".
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // Overrides CommTel's setter, so for a CommGSM object the GSM-specific check
                // function runs instead of CheckCommTelIdentificator.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommGSMIdentificator](" + pparam + ")");
                // A result of zero or less keeps the previous Identificator.
                if (res > 0) { Identificator = value; }
                return;
            } }
        /// <summary>
        /// Returns the value of the Insert or Update procedure call; the object's fields stay as
        /// they were.
        /// </summary>
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommGSM";
            // The list runs from @ID to @Identificator and then @Priority, so the Priority byte
            // loaded from qCommGSM is written back.
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Identificator = " + Identificator + ", " + "@Priority = " + Priority;
            if (ID == 0) {  pname = "Insert" + pname; } else { pname = "Update" + pname; }
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+pname+"] " + param + "; Select @id");
            return res;
        }
    }
    /// <summary>
    /// A CommObj subclass read from qCommIP that adds encryption-key, test-interval, repeat and
    /// sensitivity fields; the device, identifier and key setters are each checked by a
    /// CheckCommIP… function.
    /// </summary>
    public sealed class CommIP : CommObj
    {
        // ID ключа для шифровании данных в канале IP.
        public Int32 IDCryptokey;
        // Таймаут после которого срабатывает событие "Проверка" (круглые сутки), сек.
        public Byte TestInterval;
        // Колчество попыток обращения к устройству.
        public Byte TestRepeat;
        //Светочувствительность устройства.
        public Byte Sensitivity;
        /// <summary>
        /// Leaves IDCryptokey at 0 and the cached Cryptokey unset until _Parent_Cryptokey is first
        /// read.
        /// </summary>
        public CommIP() : base() { }
        // базовый объект для шифрования
        private Cryptokey Parent_Cryptokey;
        /// <summary>
        /// Loads the CommObj fields and the four fields added here from one qCommIP row; base() is
        /// CommObj's empty constructor, so qCommObj is not queried.
        /// </summary>
        public CommIP(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommIP] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["Priority"] != DBNull.Value) { Priority = (Byte)row["Priority"]; }
                // The last four columns are specific to this class and follow the same DBNull-skip
                // and exact-type unboxing as the inherited ones.
                if (row["IDCryptokey"] != DBNull.Value) { IDCryptokey = (Int32)row["IDCryptokey"]; }
                if (row["TestInterval"] != DBNull.Value) { TestInterval = (Byte)row["TestInterval"]; }
                if (row["TestRepeat"] != DBNull.Value) { TestRepeat = (Byte)row["TestRepeat"]; }
                if (row["Sensitivity"] != DBNull.Value) { Sensitivity = (Byte)row["Sensitivity"]; }
            }
        }

        //_IDDevice - ID устройства.
        [DisplayName("ID устройства"), Description("ID устройства."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        TypeConverter(typeof(ObjectConverter))]
        public override Int32 _IDDevice { get { return IDDevice; } set { 
                // The arguments are the current ID and the proposed device ID.
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // Uses the IP-specific CheckCommIPIDDevice, which overrides CommObj's
                // CheckCommObjIDDevice for this class.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommIPIDDevice](" + pparam + ")");
                // IDDevice is assigned only when the function returns a positive number.
                if (res > 0) { IDDevice = value; }
                return;
            } }
        //_Identificator - ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу.
        [DisplayName("ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу"),
        Description("ID для подключения устройства к ЛАВИНА-КАСКОМ по IP каналу."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public override Int32 _Identificator { get { return Identificator; } set { 
                // The arguments are the record ID and the candidate identifier, in that order.
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommIPIdentificator](" + pparam + ")");
                // A rejected identifier leaves the field unchanged, with no exception.
                if (res > 0) { Identificator = value; }
                return;
            } }
        //_IDCryptokey - ID ключа для шифровании данных в канале IP.
        [DisplayName("ID ключа для шифровании данных в канале IP"),
        Description("ID ключа для шифровании данных в канале IP."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        TypeConverter(typeof(ObjectConverter))]
        public Int32 _IDCryptokey { get { return IDCryptokey; } set { 
                // The arguments are the current ID and the proposed key ID, e.g. "4, 2".
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // CheckCommIPIDCryptokey must return a positive value before the key reference
                // changes.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommIPIDCryptokey](" + pparam + ")");
                // Setting a new key ID does not clear the cached Parent_Cryptokey, so an object
                // already built for the old key ID keeps being returned by _Parent_Cryptokey.
                if (res > 0) { IDCryptokey = value; }
                return;
            } }
        /// <summary>
        /// Hidden from property editors by Browsable(false); gives lazy access to the Cryptokey
        /// record that IDCryptokey refers to.
        /// </summary>
        [DisplayName("Базовый объект Cryptokey"),
        Description("Базовый объект Cryptokey."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint),
        Browsable(false)]
        public Cryptokey _Parent_Cryptokey
        {
            get {
                // On first read a Cryptokey is built from the current IDCryptokey and the shared
                // db and kept in Parent_Cryptokey; later reads return that same instance.
                if (Parent_Cryptokey == null){ Parent_Cryptokey = new Cryptokey(IDCryptokey, db); }
                return Parent_Cryptokey;
            }
            // The setter ignores the assigned value, so the cached key can only come from the
            // getter.
            set { return; }
        }
        //_TestInterval - Таймаут после которого срабатывает событие "Проверка" (круглые сутки), сек.
        [DisplayName("Таймаут после которого срабатывает событие "+"\""+"Проверка"+"\""+" (круглые сутки), сек."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public Byte _TestInterval { get { return TestInterval; } set { TestInterval = value; } }
        //_TestRepeat - Колчество попыток обращения к устройству.
        [DisplayName("Колчество попыток обращения к устройству"),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public Byte _TestRepeat { get { return TestRepeat; } set { TestRepeat = value; } }
        //_Sensitivity - Светочувствительность устройства.
        [DisplayName("Светочувствительность устройства"), Description("Светочувствительность устройства."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public Byte _Sensitivity { get { return Sensitivity; } set { Sensitivity = value; } }
        /// <summary>
        /// Saves every CommObj field except Address, plus the four IP-specific fields, through
        /// InsertCommIP or UpdateCommIP.
        /// </summary>
        public override Int32 WriteToDatabase()
        {
            int res = 0;
            string pname = "CommIP";
            // Example tail: IDCryptokey 2, TestInterval 30, TestRepeat 3, Sensitivity 5 give "…
            // @IDCryptokey = 2, @TestInterval = 30, @TestRepeat = 3, @Sensitivity = 5".
            string param = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = " + SqlDate(ChangeDate) + ", " + "@CreateDate = " + SqlDate(CreateDate) + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = " + SqlDate(ConditionTime) + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Identificator = " + Identificator + ", " + "@Priority = " + Priority + ", " + "@IDCryptokey = " + IDCryptokey + ", " + "@TestInterval = " + TestInterval + ", " + "@TestRepeat = " + TestRepeat + ", " + "@Sensitivity = " + Sensitivity;
            // ID 0 routes to InsertCommIP, any other ID to UpdateCommIP.
            if (ID == 0) { pname = "Insert" + pname; } else { pname = "Update" + pname; }
            // The procedure's return value is captured in @id and selected, so ExecuteProcedure
            // reads it as the single scalar result.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + pname + "] " + param + "; Select @id");
            return res;
        }
    }
    /// <summary>
    /// A CommObj subclass read from qCommTel that checks identifier changes with
    /// CheckCommTelIdentificator; CommGSM derives from it and overrides that check.
    /// </summary>
    public class CommTel : CommObj
    {
        public CommTel() : base() { }
        /// <summary>
        /// Reads only qCommTel; base() is CommObj's parameterless constructor, so no qCommObj query
        /// runs.
        /// </summary>
        public CommTel(int id, SqlServerDatabase connectdb)
            : base()
        {
            db = connectdb;
            // выборка коммуникационного порта из базы данных
            DataTable tq = db.SelectTableQuery("Select * from [qCommTel] where ID =" + id);
            // заполнение локальных переменных
            foreach (DataRow row in tq.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) { ID = (Int32)row["ID"]; }
                if (row["IDClass"] != DBNull.Value) { IDClass = (Int32)row["IDClass"]; }
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; }
                if (row["State"] != DBNull.Value) { State = (Byte)row["State"]; }
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; }
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; }
                if (row["Condition"] != DBNull.Value) { Condition = (Int32)row["Condition"]; }
                if (row["ConditionTime"] != DBNull.Value) { ConditionTime = (DateTime)row["ConditionTime"]; }
                if (row["Number"] != DBNull.Value) { Number = (Int16)row["Number"]; }
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (Int32)row["IDDevice"]; }
                if (row["Address"] != DBNull.Value) { Address = (Int32)row["Address"]; }
                if (row["Identificator"] != DBNull.Value) { Identificator = (Int32)row["Identificator"]; }
                if (row["Priority"] != DBNull.Value) { Priority = (Byte)row["Priority"]; }
            }
        }

        //_Identificator - ID для подключения устройства к ЛАВИНА-КАСКОМ по телефонному каналу.
        [DisplayName("ID для подключения устройства к ЛАВИНА-КАСКОМ по телефонному каналу"),
        Description("ID для подключения устройства к ЛАВИНА-КАСКОМ по телефонному каналу."),
        ReadOnly(false), RefreshProperties(RefreshProperties.Repaint)]
        public override Int32 _Identificator { get { return Identificator; } set { 
                // The arguments are the record ID and the proposed identifier, e.g. "6, 101".
                string pparam = (string)(ID.ToString() + ", " + value.ToString());
                // The scalar from CheckCommTelIdentificator is read as an int; subclasses that
                // override this setter call their own function instead.
                int res = db.ExecuteProcedure("Select [dbo].[CheckCommTelIdentificator](" + pparam + ")");
                // Identificator changes only when the check returns a value above zero; otherwise
                // the old value stays and nothing is reported.
                if (res > 0) { Identificator = value; }
                return;
            } }
    }
}
