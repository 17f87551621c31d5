/*
 * Models access events. EventAccess adds a part identifier, IDPart, to the device event fields,
 * and seven subclasses each map one access event kind to its own view and procedures. EventAccess
 * loads from qEventAccess, guards IDPart changes through a database check in _IDPart, and lazily
 * builds the AccessPoint for the part, passing it the same db. Each subclass repeats the load for
 * its own view and overrides WriteToDatabase, passing IDPart as the final parameter and picking
 * the Insert or Update procedure by whether ID is 0. EventAccess itself has no WriteToDatabase
 * override here.
 */
using Ixtario.DataBase;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Ixtario.Classes
{
   /// <summary>
   /// Subclass constructors run this class's empty parameterless constructor first. They therefore
   /// set db and copy the columns themselves rather than reusing the id constructor below.
   /// </summary>
   public class EventAccess : EvDev
   {
        /// <summary>
        /// Public, so assigning it directly bypasses the database check that the _IDPart setter
        /// performs.
        /// </summary>
        public int IDPart;
        /// <summary>
        /// Holds the AccessPoint built on the first read of _Parent_AccessPoint; it is null until
        /// then.
        /// </summary>
        private AccessPoint Parent_AccessPoint;

        public EventAccess()
        {
        }

        public EventAccess(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Uses the same column copying as the device events, plus IDPart. A NULL IDPart, or no
            // row at all, leaves IDPart at 0.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEventAccess] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        /// <summary>
        /// Reads and writes the same IDPart field; only the setter goes to the database.
        /// </summary>
        public int _IDPart
        {
            get { return IDPart; }
            set
            {
                // With ID 5 and value 12 the query is Select [dbo].[CheckEventAccessIDPart](5,
                // 12).
                string param = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckEventAccessIDPart](" + param + ")");
                // Only a result above 0 accepts the new part. A result of 0 or below leaves IDPart
                // unchanged without any error, and nothing is written to the database here.
                if (res > 0) IDPart = value;
            }
        }

        /// <summary>
        /// Needs db, so an object built with the parameterless constructor must have db assigned
        /// before the first read.
        /// </summary>
        public AccessPoint _Parent_AccessPoint 
        {
            get
            {
                // Built once from the current IDPart and db, then reused, so changing IDPart later
                // does not replace the cached AccessPoint.
                if (Parent_AccessPoint == null)
                    Parent_AccessPoint = new AccessPoint(IDPart, db);

                return Parent_AccessPoint;
            }
            // Assignments are discarded; the value only ever comes from the getter.
            set { }
        }
    }

    /// <summary>
    /// Pass event stored through the qEvPass view and the InsertEvPass and UpdateEvPass procedures.
    /// </summary>
    public class EvPass : EventAccess
    {
        public EvPass()
        {
            // Конструктор по умолчанию
        }

        public EvPass(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // No row leaves every field at its default, ID included; with several rows the last
            // one's values remain.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvPass] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                // IDPart is set straight on the field here, without the CheckEventAccessIDPart
                // test that _IDPart applies.
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvPass";
            // The parameter list is the device event list with @IDPart appended. Every field is
            // always sent, including a zero ID or IDPart.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // The selected @id is returned as ExecuteProcedure reports it; ID on the object is not
            // updated from it.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Access-control event bound to the qEvAccessControl view and the InsertEvAccessControl and
    /// UpdateEvAccessControl procedures.
    /// </summary>
    public class EvAccessControl : EventAccess
    {
        public EvAccessControl()
        {
            // Конструктор по умолчанию
        }

        public EvAccessControl(int id, SqlServerDatabase connectdb)
        {
            // db is set before the query because SelectTableQuery is called through it.
            db = connectdb;
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessControl] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                // State is unboxed as a byte, so the view must return it as a one-byte integer
                // type or the cast throws.
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessControl";
            // An apostrophe in Caption is doubled before the text is wrapped in N'...', so the
            // text stays inside one literal. The N prefix keeps it as Unicode text.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            // ID 0 selects [dbo].[InsertEvAccessControl]; ID 42 selects
            // [dbo].[UpdateEvAccessControl] with @ID = 42.
            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Access alarm event read from qEvAccessAlarm and written through InsertEvAccessAlarm or
    /// UpdateEvAccessAlarm.
    /// </summary>
    public class EvAccessAlarm : EventAccess
    {
        public EvAccessAlarm()
        {
            // Конструктор по умолчанию
        }

        public EvAccessAlarm(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Each column is checked against DBNull before its cast, so a NULL only skips that
            // assignment instead of throwing.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessAlarm] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                // An IDPart read here also decides which AccessPoint _Parent_AccessPoint will
                // build, provided it has not been read yet.
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessAlarm";
            // EventTime is written with the invariant culture so its separators and digits do not
            // follow the machine's regional settings.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // The batch declares @id, stores the procedure's return value in it and selects it, so
            // that return value is what the final Select yields.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Access fault event mapped to qEvAccessFault and the InsertEvAccessFault and
    /// UpdateEvAccessFault procedures.
    /// </summary>
    public class EvAccessFault : EventAccess
    {
        public EvAccessFault()
        {
            // Конструктор по умолчанию
        }

        public EvAccessFault(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is placed in the query text as an integer literal; for id 7 the query ends
            // with where ID =7.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessFault] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                // The row is kept in row alongside the copied fields.
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessFault";
            // @EventTime gets its quotes from the format string itself, so the value reaches the
            // procedure as a quoted string literal.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            // Insert versus update depends only on ID. The procedure names differ only in that
            // prefix: InsertEvAccessFault or UpdateEvAccessFault.
            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Access block event, loaded from qEvAccessBlock and saved through InsertEvAccessBlock or
    /// UpdateEvAccessBlock.
    /// </summary>
    public class EvAccessBlock : EventAccess
    {
        public EvAccessBlock()
        {
            // Конструктор по умолчанию
        }

        public EvAccessBlock(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // No row means ID stays 0, so saving that object afterwards takes the insert path.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessBlock] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                // IDCommunicator and IDChannel come from columns separate from IDConComm and
                // IDConChannel; each is copied only when not NULL.
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessBlock";
            // The integer IDs and State are concatenated unquoted, each as a plain number such as
            // @IDPart = 3.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // The procedure is named in brackets under the dbo schema, InsertEvAccessBlock or
            // UpdateEvAccessBlock according to the branch above.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Event kind bound to the qEvAccessNorm view and the InsertEvAccessNorm and UpdateEvAccessNorm
    /// procedures.
    /// </summary>
    public class EvAccessNorm : EventAccess
    {
        public EvAccessNorm()
        {
            // Конструктор по умолчанию
        }

        public EvAccessNorm(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The database object passed in is stored in db and reused by WriteToDatabase and by
            // _Parent_AccessPoint.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessNorm] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                // Copied last, after the fields shared with device events; a NULL keeps IDPart at
                // 0 for a new object.
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessNorm";
            // The .fff specifier keeps millisecond precision; anything finer in EventTime is
            // dropped.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // ExecuteProcedure's return value is passed through unchanged as this method's result.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

    /// <summary>
    /// Event kind bound to the qEvAccessFree view and the InsertEvAccessFree and UpdateEvAccessFree
    /// procedures.
    /// </summary>
    public class EvAccessFree : EventAccess
    {
        public EvAccessFree()
        {
            // Конструктор по умолчанию
        }

        public EvAccessFree(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads by ID from qEvAccessFree. Zero rows leave the defaults and several rows leave
            // the last row's values, as in the other access classes.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvAccessFree] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                // Setting IDPart here does not reset a cached Parent_AccessPoint, though a freshly
                // constructed object has none yet.
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvAccessFree";
            // The string names every parameter, so their order need not follow the procedure's
            // declaration; @IDPart closes the list.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject + ", @IDPart = " + IDPart;

            // ID 0 sends the event to InsertEvAccessFree; any other ID updates it through
            // UpdateEvAccessFree.
            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // Runs the batch Declare @id int; Execute @id = [dbo].[...] ...; Select @id and
            // returns its result.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }
}
