/*
 * Event classes that each match one row of a per-event database view and save themselves through a
 * pair of stored procedures. Each class has a parameterless constructor for a new event and a
 * loading constructor that takes an id and a database. The loading constructor selects the
 * matching row from a view named after the class with a "q" prefix and copies each non-null column
 * into inherited fields. WriteToDatabase builds a T-SQL batch that calls Insert<Name> when ID is
 * zero or Update<Name> otherwise, and returns the integer it gets back. Within these classes only
 * the loading constructors assign db, which WriteToDatabase and the EvStub properties read later.
 * EvStub adds part and line links that its three subclasses load and save.
 */
using System;
using System.Linq;
using System.Data;
using Ixtario.DataBase;
using System.Windows.Forms;

namespace Ixtario.Classes
{
    /// <summary>
    /// Derives from EventAccess and works with the qEvPassEntry view and the
    /// InsertEvPassEntry/UpdateEvPassEntry procedures. Beyond the fields the EvDev classes use, it
    /// loads and saves IDPart.
    /// </summary>
    public class EvPassEntry : EventAccess
    {
        /// <summary>
        /// Builds an unsaved event. No row is read and db is not assigned in this class, so
        /// WriteToDatabase depends on whatever the base constructor or the caller puts into db.
        /// </summary>
        public EvPassEntry()
            : base()
        {

        }

        /// <summary>
        /// Loads one event by key. With no matching row the loop never runs, no error is raised and
        /// every field keeps its prior value. If ID was 0, a later WriteToDatabase therefore takes
        /// the insert path. With several rows, the last one wins.
        /// </summary>
        public EvPassEntry(Int32 id, SqlServerDatabase connectdb)
        {
            // Kept in the inherited db field because WriteToDatabase reuses it long after
            // construction.
            db = connectdb;
            // The id is appended as digits, so id 42 gives "Select * from [qEvPassEntry] where ID
            // =42".
            DataTable table = db.SelectTableQuery("Select * from [qEvPassEntry] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                // Keeps the source DataRow in the inherited row field, so the raw column values
                // stay reachable after loading.
                this.row = row;
                // A column is copied only when it is not DBNull, so a NULL column leaves its field
                // untouched. The casts unbox, so each column's SQL type must map exactly to the
                // target: int for the ID columns, a character type for Caption, tinyint for State
                // and a date/time type for EventTime. Any other type throws InvalidCastException.
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                // The view column is named IDConComm, while the field and the procedure parameter
                // are named IDConCom. Both spellings have to stay as they are.
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);

            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            // Base name only. The Insert or Update prefix is added below, so the database has to
            // provide both InsertEvPassEntry and UpdateEvPassEntry.
            string func = "EvPassEntry";
            
            // Parameters are passed by name, so their order does not matter, but every name must
            // exist on both procedures. Caption goes into an N'...' Unicode literal with each
            // single quote doubled, so a quote stays part of the text. A null Caption is sent as
            // an empty string, not NULL. EventTime uses the "s" pattern (yyyy-MM-ddTHH:mm:ss),
            // which does not depend on culture and drops fractions of a second.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart;
                
            
            // Zero marks a record that is not yet stored. Any other value, negative ones included,
            // goes to the update procedure.
            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            // @id captures the procedure's RETURN value, and the trailing Select makes it the
            // batch result. The int that ExecuteProcedure gives back is returned unchanged and is
            // not checked.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }

    public class EvPassIn : EventAccess
    {
        public EvPassIn()
            : base()
        {

        }

        /// <summary>
        /// An unknown id raises nothing. Only the unchanged ID shows that no row was found.
        /// </summary>
        public EvPassIn(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvPassIn] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                // If the view returned several rows, row would end up holding the last one,
                // matching the field values.
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                // Reads the IDConComm column into IDConCom, as in EvPassEntry.
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
            }
        }

        /// <summary>
        /// Like the other overrides, it neither checks the returned value nor throws on it.
        /// </summary>
        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvPassIn";

            // The same argument list as EvPassEntry. A column added to the procedures has to be
            // added here and in the loading constructor separately.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart;


            // The insert/update choice rests only on ID, so a loaded event whose ID column was
            // NULL is inserted again.
            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }

    /// <summary>
    /// Reads qEvPassOut and writes through InsertEvPassOut/UpdateEvPassOut. Otherwise it behaves
    /// exactly like EvPassIn, IDPart included.
    /// </summary>
    public class EvPassOut : EventAccess
    {
        public EvPassOut()
            : base()
        {

        }

        public EvPassOut(Int32 id, SqlServerDatabase connectdb)
        {
            // Stored so that WriteToDatabase can run without a connection being passed again.
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvPassOut] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                // IDPart is the last column read. Columns the view returns beyond these are
                // ignored.
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvPassOut";

            // Thirteen parameters ending with @IDPart, the same set the loading constructor fills.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            // The procedure name is spliced into brackets, so it must match a procedure in the dbo
            // schema.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }

    /// <summary>
    /// Derives from EvDev instead of EventAccess and carries no IDPart. Neither the loader nor the
    /// save string touches it, so twelve named parameters go to
    /// InsertEvFunctionState/UpdateEvFunctionState.
    /// </summary>
    public class EvFunctionState : EvDev
    {
        public EvFunctionState()
            : base()
        {

        }

        /// <summary>
        /// Same row-walk as the pass events, against qEvFunctionState, stopping at IDObject.
        /// </summary>
        public EvFunctionState(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvFunctionState] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvFunctionState";

            // Twelve parameters ending with @IDObject. Adding @IDPart here would also require both
            // procedures to accept it.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;


            // A new object still holding ID 0 after a save is inserted again by the next call.
            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }

    }

    /// <summary>
    /// EvDev event read from qEvLineState and saved through InsertEvLineState/UpdateEvLineState
    /// with the same twelve parameters as EvFunctionState.
    /// </summary>
    public class EvLineState : EvDev
    {
        public EvLineState()
            : base()
        {

        }

        public EvLineState(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // A NULL in any column leaves the matching field at its previous value, not zero.
            DataTable table = db.SelectTableQuery("Select * from [qEvLineState] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvLineState";

            // EventTime is always sent as text. A DateTime that was never loaded is sent as its
            // default value in "s" format.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }

    }

    /// <summary>
    /// EvDev event tied to qEvPowerOff and InsertEvPowerOff/UpdateEvPowerOff. Load and save match
    /// EvFunctionState column for column.
    /// </summary>
    public class EvPowerOff : EvDev
    {
        public EvPowerOff()
            : base()
        {

        }

        public EvPowerOff(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // With no matching row nothing is assigned, including row.
            DataTable table = db.SelectTableQuery("Select * from [qEvPowerOff] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvPowerOff";

            // Caption quotes are doubled as in the other overrides, so Caption text never ends the
            // N'...' literal early.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }

    }

    /// <summary>
    /// EvDev event tied to qEvPowerOn and InsertEvPowerOn/UpdateEvPowerOn, with the same twelve
    /// fields as EvPowerOff.
    /// </summary>
    public class EvPowerOn : EvDev
    {
        public EvPowerOn()
            : base()
        {

        }

        public EvPowerOn(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvPowerOn] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                // State must come from a tinyint column, because unboxing to byte fails for int or
                // smallint values.
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvPowerOn";

            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            // The returned int is whatever the chosen procedure returns. This class gives it no
            // further meaning.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }

    }

    /// <summary>
    /// Adds a part link and a line link to the EvDev fields, with database-checked setters and
    /// lazily built parent objects. It has no WriteToDatabase of its own. EvAttention, EvFire and
    /// EvParametrCritical inherit the links and save them.
    /// </summary>
    public class EvStub : EvDev
    {
        /// <summary>
        /// Public fields, so code that assigns IDPart or IDLine directly skips the checks that
        /// _IDPart and _IDLine perform. The loading constructors write them directly.
        /// </summary>
        public Int32 IDPart;
        public Int32 IDLine;

        /// <summary>
        /// Caches filled on the first read of _Parent_Part and _Parent_Line. Null means not built
        /// yet.
        /// </summary>
        private Part Parent_Part = null;
        private Line Parent_Line = null;

        public EvStub() : base ()
        {

        }

        /// <summary>
        /// Reads qEvStub and fills the same fields as the EvDev classes plus IDPart and IDLine.
        /// </summary>
        public EvStub(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvStub] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }

        /// <summary>
        /// The setter asks the scalar function CheckEvStubIDPart about this event's ID and the
        /// proposed part, and assigns only when the answer is above zero. For ID 15 and value 7 it
        /// runs "Select [dbo].[CheckEvStubIDPart](15, 7)". A result of 0 or below leaves IDPart
        /// unchanged with no error. The Parent_Part cache is never reset here, so _Parent_Part
        /// keeps returning the Part built for the earlier IDPart.
        /// </summary>
        public int _IDPart
        {
            get
            {
                return IDPart;
            }
            set
            {
                string items = ID + ", " + value;
                int check = db.ExecuteProcedure("Select [dbo].[CheckEvStubIDPart](" + items + ")");
                if (check > 0) IDPart = value;
            }
        }

        /// <summary>
        /// Builds a Part from the current IDPart and db on first access, then returns that same
        /// instance. If IDPart is still 0 at that moment, the cached Part is built for id 0. The
        /// empty setter makes assignments to this property have no effect.
        /// </summary>
        public Part _Parent_Part
        {
            get
            {
                if (Parent_Part == null)
                    Parent_Part = new Part(IDPart, db);
                return Parent_Part;

            }
            set
            {

            }
        }

        /// <summary>
        /// Same check as _IDPart, through CheckEvStubIDLine. A rejected value is dropped silently,
        /// and an unsaved event sends ID 0 to the function.
        /// </summary>
        public int _IDLine
        {
            get
            {
                return IDLine;
            }
            set
            {
                string items = ID + ", " + value;
                int check = db.ExecuteProcedure("Select [dbo].[CheckEvStubIDLine](" + items + ")");
                if (check > 0) IDLine = value;
            }
        }

        /// <summary>
        /// Lazily built and cached like _Parent_Part. Changing IDLine afterwards does not rebuild
        /// the Line, and assignments are ignored.
        /// </summary>
        public Line _Parent_Line
        {
            get
            {
                if (Parent_Line == null)
                    Parent_Line = new Line(IDLine, db);
                return Parent_Line;

            }
            set
            {

            }
        }
    }

    public class EvAttention : EvStub
    {
        public EvAttention()
            : base()
        {

        }

        /// <summary>
        /// The implicit parameterless EvStub constructor runs first. This constructor then repeats
        /// the column copy itself instead of reusing the qEvStub loader.
        /// </summary>
        public EvAttention(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable table = db.SelectTableQuery("Select * from [qEvAttention] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                // The links are written straight into EvStub's public fields, so the Check
                // functions are not consulted while loading.
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvAttention";

            // Fourteen parameters. @IDPart and @IDLine come from the fields as they stand, whether
            // or not they passed the checks.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart + 
                ", @IDLine = " + IDLine;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            // As in every override, ID stays unchanged after an insert.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }

    /// <summary>
    /// EvStub event backed by qEvFire and InsertEvFire/UpdateEvFire, with the same fourteen fields
    /// as EvAttention.
    /// </summary>
    public class EvFire : EvStub
    {
        public EvFire()
            : base()
        {

        }

        public EvFire(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is appended as digits, as in the other loaders.
            DataTable table = db.SelectTableQuery("Select * from [qEvFire] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
                // IDLine is the last column read. A NULL there leaves any IDLine set earlier, for
                // example through _IDLine, in place.
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvFire";

            // Identical to the EvAttention list except for the procedure the batch calls.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart +
                ", @IDLine = " + IDLine;


            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }

    /// <summary>
    /// EvStub event backed by qEvParametrCritical and
    /// InsertEvParametrCritical/UpdateEvParametrCritical, loading and saving the same fourteen
    /// fields as EvFire.
    /// </summary>
    public class EvParametrCritical : EvStub
    {
        public EvParametrCritical()
            : base()
        {

        }

        public EvParametrCritical(Int32 id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The view name is spelled exactly as the class name with a "q" prefix, and so are the
            // procedure names below.
            DataTable table = db.SelectTableQuery("Select * from [qEvParametrCritical] where ID =" + id);
            foreach (DataRow row in table.Rows)
            {
                this.row = row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]);
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)(row["EventTime"]);
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)(row["IDConcentrator"]);
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)(row["IDConComm"]);
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)(row["IDConChannel"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)(row["IDCommunicator"]);
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)(row["IDChannel"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
                if (row["IDPart"] != DBNull.Value) IDPart = (int)(row["IDPart"]);
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string func = "EvParametrCritical";

            // Caption null becomes an empty N'' literal, and the links go out as stored in the
            // fields.
            string arg = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "'" +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("s") + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart +
                ", @IDLine = " + IDLine;


            // A nonzero ID selects UpdateEvParametrCritical even if no row with that ID exists.
            // What happens then is up to the procedure.
            if (ID == 0)
                func = "Insert" + func;
            else
                func = "Update" + func;
            // The batch runs as a single statement string, and the int it produces is returned to
            // the caller.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + arg + "; Select @id");

            return result;
        }
    }
}
