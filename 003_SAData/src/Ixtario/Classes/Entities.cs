/*
 * Maps database rows onto a hierarchy of entity objects and writes them back through stored
 * procedures. Each loading constructor selects from the source named after its class with a q
 * prefix, filtered by the given ID, copies every non-null column into public fields and keeps the
 * row in the inherited row field. Several property setters for Number, IDModule and IDClass first
 * ask a database function whether the new value is allowed, and keep it only when the answer is
 * positive. WriteToDatabase builds a T-SQL batch of literal parameters, calls an Insert or Update
 * procedure chosen by whether ID is zero, and returns ExecuteProcedure's result. SqlText supplies
 * the string quoting that every one of these batches uses.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Builds T-SQL literals for text values spliced into the procedure batches below; the callers
    /// concatenate numbers directly, without quoting.
    /// </summary>
    internal static class SqlText
    {
        /// <summary>
        /// Returns an N-prefixed Unicode literal with each single quote doubled, so the value ends
        /// inside its own quotes; for example it's becomes N'it''s'. A null string becomes the bare
        /// keyword NULL, so the parameter arrives as SQL NULL rather than as text. An empty string
        /// yields N'', which is an empty string, not NULL.
        /// </summary>
        public static string Quote(string value)
        {
            if (value == null)
                return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }
    }
    /// <summary>
    /// Entity that carries a binary payload and a name besides the inherited columns; unlike the
    /// other types here it derives directly from Entity and has no Condition.
    /// </summary>
    public class Map : Entity
    {
        /// <summary>
        /// Raw bytes from the Data column; null when the column was NULL or nothing was loaded, and
        /// then sent as SQL NULL.
        /// </summary>
        public byte[] Data;
        public string Name;

        public Map() { }
        /// <summary>
        /// Loads the qMap row whose ID equals id. If no row matches, every field keeps its default
        /// and row is not assigned; if several match, the last one wins because each pass
        /// overwrites the fields. Each cast is an unboxing cast, so column types must match
        /// exactly, for example State must arrive as byte (SQL tinyint); another type throws
        /// InvalidCastException, and a missing column throws from the DataRow indexer.
        /// </summary>
        public Map(int id, SqlServerDatabase connectdb)
        {
            // db must be assigned before the query, since SelectTableQuery and every later write
            // and check go through it.
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qMap] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                // Keeps the loaded row in the inherited field; the _Data getter reads from it
                // rather than from the Data field.
                this.row = row;
                // Each column is copied only when it is not DBNull, so a NULL column leaves its
                // field at the default: 0, null or DateTime.MinValue.
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Data"] != DBNull.Value)
                    Data = (byte[])row["Data"];
                if (row["Name"] != DBNull.Value)
                    Name = (string)row["Name"];
            }
        }
        /// <summary>
        /// The getter reads the Data column of the row kept by the constructor, while the setter
        /// writes the Data field that WriteToDatabase sends; after a set, the getter still returns
        /// the loaded bytes. A DBNull column makes the getter's cast throw InvalidCastException.
        /// </summary>
        public byte[] _Data
        {
            get { return (byte[])row["Data"]; }
            set { Data = value; }
        }
        public string _Name
        {
            get { return Name; }
            set { Name = value; }
        }
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "Map";
            // Data is written as a hexadecimal binary literal: BitConverter gives 0A-FF for bytes
            // {0x0A, 0xFF}, removing the dashes gives 0AFF, and the prefix makes 0x0AFF. Dates go
            // through the inherited SqlDate, text through SqlText.Quote, and integer fields are
            // concatenated as plain numbers.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + SqlText.Quote(Caption) + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Data = " + (Data == null ? "NULL" : "0x" + BitConverter.ToString(Data).Replace("-", "")) + ", @Name = " + SqlText.Quote(Name);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            // The procedure name comes only from fixed strings, so the bracketed name is always
            // InsertMap or UpdateMap.
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Adds a monitored condition code and the time it was recorded; Line and Desc build on it. It
    /// does not override WriteToDatabase; the subclasses that save Condition do so in their own
    /// overrides.
    /// </summary>
    public class MonitoredEntity : Entity
    {
        public int Condition;
        public DateTime ConditionTime;

        public MonitoredEntity() { }
        /// <summary>
        /// Same loading pattern as Map, from qMonitoredEntity, with Condition and ConditionTime
        /// added; Condition must be an int column and ConditionTime a datetime.
        /// </summary>
        public MonitoredEntity(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qMonitoredEntity] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
            }
        }
        /// <summary>
        /// Virtual so that Channel can override it; here it assigns without any database check.
        /// </summary>
        public virtual int _Condition
        {
            get { return Condition; }
            set { Condition = value; }
        }
        public DateTime _ConditionTime
        {
            get { return ConditionTime; }
            set { ConditionTime = value; }
        }
        /// <summary>
        /// Known codes for Condition; the Condition field is a plain int, so values outside this
        /// enum are stored as they are.
        /// </summary>
        public enum Condition_Enum
        {
            Norm = 161,
        };
    
    }
    /// <summary>
    /// Monitored entity with a DescName; it does not override WriteToDatabase, while its DescAdmin
    /// and DescOperator subclasses each save through their own procedures.
    /// </summary>
    public class Desc : MonitoredEntity
    {
        public string DescName;

        public Desc() { }
        /// <summary>
        /// Reads qDesc with the MonitoredEntity columns plus DescName, which must be a string
        /// column.
        /// </summary>
        public Desc(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qDesc] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["DescName"] != DBNull.Value)
                    DescName = (string)row["DescName"];
            }
        }
        public string _DescName
        {
            get { return DescName; }
            set { DescName = value; }
        }
    }
    /// <summary>
    /// Same fields as Desc, loaded from qDescAdmin and saved through the InsertDescAdmin or
    /// UpdateDescAdmin procedure.
    /// </summary>
    public class DescAdmin : Desc
    {

        public DescAdmin() { }
        /// <summary>
        /// Reads the same columns as the Desc constructor, only from qDescAdmin.
        /// </summary>
        public DescAdmin(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qDescAdmin] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["DescName"] != DBNull.Value)
                    DescName = (string)row["DescName"];
            }
        }
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "DescAdmin";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @DescName = " + SqlText.Quote(DescName);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Mirror of DescAdmin for qDescOperator and the DescOperator procedures; the two differ only
    /// in source and procedure names.
    /// </summary>
    public class DescOperator:Desc
    {

        public DescOperator() { }
        public DescOperator(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qDescOperator] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["DescName"] != DBNull.Value)
                    DescName = (string)row["DescName"];
            }
        }
        /// <summary>
        /// Same parameter list as DescAdmin.WriteToDatabase, routed to InsertDescOperator when ID
        /// is 0 and to UpdateDescOperator otherwise.
        /// </summary>
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "DescOperator";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @DescName = " + SqlText.Quote(DescName);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Monitored entity with a short Number and the ID of the Module it belongs to; changes to
    /// Number and IDModule made through the properties are checked by database functions.
    /// </summary>
    public class Line: MonitoredEntity
    {
        /// <summary>
        /// Loaded from a smallint column, so the unboxing cast in the constructors needs a boxed
        /// short.
        /// </summary>
        public short Number;
        public int IDModule;
        /// <summary>
        /// Cache behind _Parent_Module, filled on its first read.
        /// </summary>
        private Module Parent_Module;

        public Line() { }
        /// <summary>
        /// Reads qLine with the MonitoredEntity columns plus Number and IDModule.
        /// </summary>
        public Line(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qLine] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
            }
        }
        /// <summary>
        /// Calls the scalar function CheckLineNumber with this object's ID and the proposed number;
        /// ID 12 and value 3 give Select [dbo].[CheckLineNumber](12, 3). The value is stored only
        /// when the returned number is greater than zero; otherwise the old Number stays and
        /// nothing signals the rejection. A new object still has ID 0 and is checked with 0. Needs
        /// db assigned first, which the loading constructors do.
        /// </summary>
        public virtual short _Number
        {
            get { return Number; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckLineNumber](" + param + ")");
                if (DB_Error > 0)
                    Number = value;
            }
        }
        /// <summary>
        /// Same check-then-assign pattern through CheckLineIDModule; channel subclasses replace the
        /// function name with one per channel type.
        /// </summary>
        public virtual int _IDModule
        {
            get { return IDModule; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckLineIDModule](" + param + ")");
                if (DB_Error > 0)
                    IDModule = value;
            }
        }
        /// <summary>
        /// Builds the Module for IDModule on the first read and returns that same instance
        /// afterwards, so a later change of IDModule does not rebuild it. With IDModule 0 the
        /// Module is built with ID 0. Assignments through the setter have no effect.
        /// </summary>
        public Module _Parent_Module
        {
            get
            {
                if (Parent_Module == null)
                    Parent_Module = new Module(IDModule, db);
                return Parent_Module;
            }
            set { }
        }
    }
    /// <summary>
    /// Line with an Address; its Condition_Enum and its Channel-specific check functions for
    /// IDClass and Number apply to every channel type below, since none of them override those two
    /// properties.
    /// </summary>
    public class Channel:Line
    {
        public string Address;
        public Channel() { }
        /// <summary>
        /// Reads qChannel with the Line columns plus Address.
        /// </summary>
        public Channel(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qChannel] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value)
                    Address = (string)row["Address"];
            }
        }
        /// <summary>
        /// Overrides the inherited class setter: the new class ID is kept only if
        /// CheckChannelIDClass(ID, value) returns a number above zero; otherwise IDClass is left as
        /// it was.
        /// </summary>
        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelIDClass](" + param + ")");
                if (DB_Error > 0)
                    IDClass =  value;
            }
        }
        /// <summary>
        /// Plain override with the same behavior as the MonitoredEntity property; no database
        /// check.
        /// </summary>
        public override int _Condition
        {
            get { return Condition; }
            set { Condition = value; }
        }
        /// <summary>
        /// Channel numbers are checked by CheckChannelNumber instead of CheckLineNumber, under the
        /// same rule that only a positive result stores the value.
        /// </summary>
        public override short _Number
        {
            get { return Number; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelNumber](" + param + ")");
                if (DB_Error > 0)
                    Number = value;
            }
        }
        /// <summary>
        /// Virtual and unchecked; the subclasses that override it also assign directly.
        /// </summary>
        public virtual string _Address
        {
            get { return Address; }
            set { Address = value; }
        }

        /// <summary>
        /// Nested type that hides MonitoredEntity.Condition_Enum inside Channel and its subclasses,
        /// so an unqualified Condition_Enum there refers to these codes.
        /// </summary>
        public enum Condition_Enum
        {
            NoData = 180,
            Norm = 181,
            Fail = 182,
            Break = 183,
            BreakDPLS = 187,
        };
    }
    /// <summary>
    /// Sealed network channel adding LAN, Port, Gateway and Mask, all kept in plain fields and sent
    /// by WriteToDatabase.
    /// </summary>
    public sealed class ChannelEthernet: Channel
    {
        public string LAN;
        public int Port;
        public string Gateway;
        public string Mask;

        public ChannelEthernet() { }
        /// <summary>
        /// Reads qChannelEthernet; Port must arrive as int and the other added columns as strings.
        /// </summary>
        public ChannelEthernet(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qChannelEthernet] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value)
                    Address = (string)row["Address"];
                if (row["LAN"] != DBNull.Value)
                    LAN = (string)row["LAN"];
                if (row["Port"] != DBNull.Value)
                    Port = (int)row["Port"];
                if (row["Gateway"] != DBNull.Value)
                    Gateway = (string)row["Gateway"];
                if (row["Mask"] != DBNull.Value)
                    Mask = (string)row["Mask"];
            }
        }
        /// <summary>
        /// Checked through CheckChannelEthernetIDModule, so each channel type applies its own
        /// function to a change of owning module.
        /// </summary>
        public override int _IDModule
        {
            get { return IDModule; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelEthernetIDModule](" + param + ")");
                if (DB_Error > 0)
                    IDModule = value;
            }
        }
        public override string _Address
        {
            get { return Address; }
            set { Address = value; }
        }
        /// <summary>
        /// This and the network properties below assign directly, with no database check, unlike
        /// IDModule.
        /// </summary>
        public string _LAN
        {
            get { return LAN; }
            set { LAN = value; }
        }
        public int _Port
        {
            get { return Port; }
            set { Port = value; }
        }
        public string _Gateway
        {
            get { return Gateway; }
            set { Gateway = value; }
        }
        public string _Mask
        {
            get { return Mask; }
            set { Mask = value; }
        }
        /// <summary>
        /// Sends the Channel column set plus LAN, Port, Gateway and Mask; Address, LAN, Gateway and
        /// Mask go through SqlText.Quote, so a null one arrives as NULL. Caption is not included.
        /// Runs InsertChannelEthernet for ID 0 and UpdateChannelEthernet otherwise.
        /// </summary>
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "ChannelEthernet";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @Address = " + SqlText.Quote(Address)
                + ", @LAN = " + SqlText.Quote(LAN) + ", @Port = " + Port + ", @Gateway = " + SqlText.Quote(Gateway) + ", @Mask = " + SqlText.Quote(Mask);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Channel with no extra fields, loaded from qChannelGSM; it is not sealed, and ChannelGSM_GPRS
    /// extends it.
    /// </summary>
    public class ChannelGSM : Channel
    {
        public ChannelGSM() { }
        /// <summary>
        /// Reads the same columns as the Channel constructor, only from qChannelGSM.
        /// </summary>
        public ChannelGSM(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qChannelGSM] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value)
                    Address = (string)row["Address"];
            }
        }
        /// <summary>
        /// Module check through CheckChannelGSMIDModule.
        /// </summary>
        public override int _IDModule
        {
            get { return IDModule; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelGSMIDModule](" + param + ")");
                if (DB_Error > 0)
                    IDModule = value;
            }
        }
        public override string _Address
        {
            get { return Address; }
            set { Address = value; }
        }
        /// <summary>
        /// Sends the Channel columns to InsertChannelGSM or UpdateChannelGSM. ChannelGSM_GPRS
        /// overrides this without calling it, so a GPRS channel never goes through these
        /// procedures.
        /// </summary>
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "ChannelGSM";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @Address = " + SqlText.Quote(Address);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Sealed GSM channel with GPRS connection settings; its Port field is its own, separate from
    /// ChannelEthernet.Port, since the two types sit in different branches.
    /// </summary>
    public sealed class ChannelGSM_GPRS : ChannelGSM
    {
        public string Login;
        public string Password;
        public string Connection;
        public int Port;

        public ChannelGSM_GPRS() { }
        /// <summary>
        /// Reads qChannelGSM_GPRS with the ChannelGSM columns plus Login, Password, Connection and
        /// Port.
        /// </summary>
        public ChannelGSM_GPRS(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qChannelGSM_GPRS] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value)
                    Address = (string)row["Address"];
                if (row["Login"] != DBNull.Value)
                    Login = (string)row["Login"];
                if (row["Password"] != DBNull.Value)
                    Password = (string)row["Password"];
                if (row["Connection"] != DBNull.Value)
                    Connection = (string)row["Connection"];
                if (row["Port"] != DBNull.Value)
                    Port = (int)row["Port"];
            }
        }
        /// <summary>
        /// Overrides the ChannelGSM check with CheckChannelGSM_GPRSIDModule, so a GPRS channel is
        /// checked by its own function rather than the GSM one.
        /// </summary>
        public override int _IDModule
        {
            get { return IDModule; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelGSM_GPRSIDModule](" + param + ")");
                if (DB_Error > 0)
                    IDModule = value;
            }
        }
        public string _Login
        {
            get { return Login; }
            set { Login = value; }
        }
        public string _Password
        {
            get { return Password; }
            set { Password = value; }
        }
        public string _Connection
        {
            get { return Connection; }
            set { Connection = value; }
        }
        public int _Port
        {
            get { return Port; }
            set { Port = value; }
        }
        /// <summary>
        /// Builds the GSM parameter list and appends Login, Password, Connection and Port, the
        /// strings quoted by SqlText.Quote; ID 0 runs InsertChannelGSM_GPRS, any other ID
        /// UpdateChannelGSM_GPRS.
        /// </summary>
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "ChannelGSM_GPRS";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @Address = " + SqlText.Quote(Address)
                + ", @Login = " + SqlText.Quote(Login) + ", @Password = " + SqlText.Quote(Password) + ", @Connection = " + SqlText.Quote(Connection) + ", @Port = " + Port;
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Sealed channel with no fields beyond Channel's, loaded from qChannelGTS and saved through
    /// the ChannelGTS procedures.
    /// </summary>
    public sealed class ChannelGTS : Channel
    {
        public ChannelGTS() { }
        public ChannelGTS(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qChannelGTS] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value)
                    Address = (string)row["Address"];
            }
        }
        /// <summary>
        /// Module check through CheckChannelGTSIDModule.
        /// </summary>
        public override int _IDModule
        {
            get { return IDModule; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckChannelGTSIDModule](" + param + ")");
                if (DB_Error > 0)
                    IDModule = value;
            }
        }
        public override string _Address
        {
            get { return Address; }
            set { Address = value; }
        }
        /// <summary>
        /// Same parameter list as ChannelGSM.WriteToDatabase; only the procedure names differ.
        /// </summary>
        public override int WriteToDatabase()
        {
            int DB_Error = 0;
            string name_proc = "ChannelGTS";
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State
                + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition
                + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @Address = " + SqlText.Quote(Address);
            if (ID == 0)
                name_proc = "Insert" + name_proc;
            else
                name_proc = "Update" + name_proc;
            DB_Error = db.ExecuteProcedure("Declare @id int; " + "Execute @id = [dbo].[" + name_proc + "] " + param + "; Select @id");
            return DB_Error;
        }
    }
    /// <summary>
    /// Line with no extra fields, loaded from qLineInput; it overrides only the IDClass and Number
    /// checks and keeps Line's IDModule check and Line's lazy parent module.
    /// </summary>
    public class LineInput : Line
    {
        public LineInput() { }
        public LineInput(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qLineInput] where ID =" + id);
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
            }
        }
        /// <summary>
        /// Keeps a new class ID only if CheckLineInputIDClass(ID, value) returns a positive number;
        /// otherwise IDClass keeps its value.
        /// </summary>
        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckLineInputIDClass](" + param + ")");
                if (DB_Error > 0)
                    IDClass = value;
            }
        }
        /// <summary>
        /// Number check through CheckLineInputNumber instead of CheckLineNumber, under the same
        /// positive-result rule.
        /// </summary>
        public override short _Number
        {
            get { return Number; }
            set
            {
                string param = ID + ", " + value;
                int DB_Error = db.ExecuteProcedure("Select [dbo].[CheckLineInputNumber](" + param + ")");
                if (DB_Error > 0)
                    Number = value;
            }
        }
    }
}
