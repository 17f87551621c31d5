/*
 * Loads and saves device records of four classes derived from CommTel, each tied to its own
 * database view and its own pair of insert and update procedures. Each loading constructor runs
 * one SELECT by id on a view named after the class, copies every non-null column into the
 * inherited and local fields, and keeps the row in row. The underscore properties either assign
 * directly or first pass the object's ID and the new value to a scalar dbo check function, keeping
 * the old value unless that function returns a number above zero. WriteToDatabase builds a literal
 * parameter list from the fields and runs the Insert procedure while ID is still 0, otherwise the
 * Update procedure.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Adds a cryptokey link, two timing bytes, a dialing setting and a prefix to the CommTel
    /// fields; CommGT2 and CommGT3 inherit all of these together with the checked properties
    /// declared here.
    /// </summary>
    public class CommGT1 : CommTel
    {
        /// <summary>
        /// Key of the linked Cryptokey row; _Parent_Cryptokey reads it only on its first access, so
        /// later changes are not reflected in the cached object.
        /// </summary>
        public int IDCryptokey;
        /// <summary>
        /// Two dialing codes; the DialingRegime field below is a byte and the shown code never
        /// converts it to or from this enum, though both values fit in a byte.
        /// </summary>
        public enum DialingRegime_Enum : int
        {
            Impulse = 139,
            Tonal = 140
        }
        public byte DialingRegime;
        /// <summary>
        /// WaitTime and SwitchTime are bytes, so each holds 0 to 255, and their setters accept any
        /// such value without a database check.
        /// </summary>
        public byte WaitTime;
        public byte SwitchTime;
        public string Prefix;

        /// <summary>
        /// Cache behind _Parent_Cryptokey; it stays null until that getter first runs.
        /// </summary>
        Cryptokey Parent_Cryptokey;

        /// <summary>
        /// Sets no fields of its own; an object built this way whose ID is still 0 is inserted, not
        /// updated, by WriteToDatabase.
        /// </summary>
        public CommGT1() : base() { }
        /// <summary>
        /// Has no constructor initializer, so only the parameterless base constructor runs before
        /// this body. If no row matches the id, every field keeps its default and row is not
        /// assigned here; if several rows match, the last row's values remain. A NULL column leaves
        /// its field at whatever value it already had.
        /// </summary>
        public CommGT1(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qCommGT1] where ID =" + id);
            foreach (DataRow dr in dt.Rows)
            {
                this.row = dr;

                // Each cast unboxes the column value, so the stored type must already be exactly
                // the cast type (int, byte, Int16, DateTime, string) or an InvalidCastException is
                // thrown and loading stops part way.
                if (this.row["ID"] != DBNull.Value) { this.ID = (int)this.row["ID"]; }
                
                if (this.row["IDClass"] != DBNull.Value) { this.IDClass = (int)this.row["IDClass"]; }
                
                if (this.row["Caption"] != DBNull.Value) { this.Caption = (string)this.row["Caption"]; }
                
                if (this.row["State"] != DBNull.Value) { this.State = (byte)this.row["State"]; }
                
                if (this.row["ChangeDate"] != DBNull.Value) { this.ChangeDate = (DateTime)this.row["ChangeDate"]; }
                
                if (this.row["CreateDate"] != DBNull.Value) { this.CreateDate = (DateTime)this.row["CreateDate"]; }

                if (this.row["Condition"] != DBNull.Value) { this.Condition = (int)this.row["Condition"]; }

                if (this.row["ConditionTime"] != DBNull.Value) { this.ConditionTime = (DateTime)this.row["ConditionTime"]; }
                
                if (this.row["Number"] != DBNull.Value) { this.Number = (Int16)this.row["Number"]; }

                if (this.row["IDDevice"] != DBNull.Value) { this.IDDevice = (int)this.row["IDDevice"]; }
                
                if (this.row["Address"] != DBNull.Value) { this.Address = (int)this.row["Address"]; }
                
                if (this.row["Identificator"] != DBNull.Value) { this.Identificator = (int)this.row["Identificator"]; }
                
                if (this.row["Priority"] != DBNull.Value) { this.Priority = (byte)this.row["Priority"]; }
                                
                if (this.row["IDCryptokey"] != DBNull.Value) { this.IDCryptokey = (int)this.row["IDCryptokey"]; }
                
                if (this.row["DialingRegime"] != DBNull.Value) { this.DialingRegime = (byte)this.row["DialingRegime"]; }
                
                if (this.row["WaitTime"] != DBNull.Value) { this.WaitTime = (byte)this.row["WaitTime"]; }
                
                if (this.row["SwitchTime"] != DBNull.Value) { this.SwitchTime = (byte)this.row["SwitchTime"]; }
                
                if (this.row["Prefix"] != DBNull.Value) { this.Prefix = (string)this.row["Prefix"]; }
            }
        }
        public override int _IDClass 
	    {
            get { return IDClass; }
            // Asks the database before accepting the value: with ID 5 and value 12 it runs "Select
            // [dbo].[CheckCommGT1IDClass](5, 12)". IDClass changes only when the returned number
            // is above zero; otherwise the assignment is silently ignored. Every set makes a round
            // trip, so db must be non-null.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDClass](" + checkparams + ")"); if (result > 0) { IDClass = value; } } 
        }
        public override int _IDDevice 
	    {
            get { return IDDevice; }
            // Same check pattern through CheckCommGT1IDDevice; CommGT2 inherits this version
            // unchanged, while CommGT3 overrides it with its own function.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
        public int _IDCryptokey 
	    {
            get { return IDCryptokey; }
            // Accepting a new IDCryptokey does not reset Parent_Cryptokey, so a Cryptokey already
            // fetched through _Parent_Cryptokey keeps pointing at the previous key.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDCryptokey](" + checkparams + ")"); if (result > 0) { IDCryptokey = value; } } 
        }
            public Cryptokey _Parent_Cryptokey
            {
                get
                {
                    // Built from the current IDCryptokey on first read and reused on every later
                    // read; if IDCryptokey is still 0 at that moment, 0 is the id passed to the
                    // Cryptokey constructor.
                    if (Parent_Cryptokey == null) { Parent_Cryptokey = new Cryptokey(IDCryptokey, db); };
                    return Parent_Cryptokey;
                }
                // Assigned values are discarded; the cache can only be filled by the getter.
                set { }
            }
            public byte _DialingRegime 
	    {
            get { return DialingRegime; }
            // The dialing, timing and prefix setters have no check function; new values stay in
            // memory and reach the database only when WriteToDatabase runs.
            set { DialingRegime = value; } 
        }
            public byte _WaitTime 
	    {
            get { return WaitTime; }
            set { WaitTime = value; } 
        }
            public byte _SwitchTime 
	    {
            get { return SwitchTime; }
            set { SwitchTime = value; } 
        }
            public string _Prefix 
	    {
            get { return Prefix; }
            set { Prefix = value; } 
        }

        /// <summary>
        /// Returns the integer the stored procedure hands back through its return value; the ID
        /// field itself is not changed by this method.
        /// </summary>
        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "CommGT1";
            // Numbers are turned into text directly, dates pass through SqlDate and the Prefix
            // string through SqlText.Quote, and each value is bound by name, so the order of the
            // @name pairs does not matter to the procedure.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + ", @Identificator = " + Identificator + ", @Priority = " + Priority + ", @IDCryptokey = " + IDCryptokey + ", @DialingRegime = " + DialingRegime + ", @WaitTime = " + WaitTime + ", @SwitchTime = " + SwitchTime + ", @Prefix = " + SqlText.Quote(Prefix) + "";

            // ID 0 marks an object that was never saved: ID 0 calls InsertCommGT1, while ID 17 (or
            // any other non-zero value, negative included) calls UpdateCommGT1.
            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            // The batch stores the procedure's RETURN value in @id and selects it, so the scalar
            // that ExecuteProcedure yields is that return value.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;
        }
    }
    /// <summary>
    /// Same fields as CommGT1, loaded from qCommGT2 and saved through InsertCommGT2 or
    /// UpdateCommGT2; it keeps CommGT1's check functions for IDClass, IDDevice and IDCryptokey.
    /// </summary>
    public class CommGT2 : CommGT1
    {
        public CommGT2() : base() { }
        /// <summary>
        /// The implicit base call runs CommGT1's parameterless constructor, not its loading one, so
        /// qCommGT1 is never queried when this object is built.
        /// </summary>
        public CommGT2(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qCommGT2] where ID =" + id);
            foreach (DataRow dr in dt.Rows)
            {
                this.row = dr;

                if (this.row["ID"] != DBNull.Value) { this.ID = (int)this.row["ID"]; }
                
                if (this.row["IDClass"] != DBNull.Value) { this.IDClass = (int)this.row["IDClass"]; }
                
                if (this.row["Caption"] != DBNull.Value) { this.Caption = (string)this.row["Caption"]; }
                
                if (this.row["State"] != DBNull.Value) { this.State = (byte)this.row["State"]; }
                
                if (this.row["ChangeDate"] != DBNull.Value) { this.ChangeDate = (DateTime)this.row["ChangeDate"]; }
                
                if (this.row["CreateDate"] != DBNull.Value) { this.CreateDate = (DateTime)this.row["CreateDate"]; }

                if (this.row["Condition"] != DBNull.Value) { this.Condition = (int)this.row["Condition"]; }

                if (this.row["ConditionTime"] != DBNull.Value) { this.ConditionTime = (DateTime)this.row["ConditionTime"]; }
                
                if (this.row["Number"] != DBNull.Value) { this.Number = (Int16)this.row["Number"]; }

                if (this.row["IDDevice"] != DBNull.Value) { this.IDDevice = (int)this.row["IDDevice"]; }
                
                if (this.row["Address"] != DBNull.Value) { this.Address = (int)this.row["Address"]; }
                
                if (this.row["Identificator"] != DBNull.Value) { this.Identificator = (int)this.row["Identificator"]; }
                
                if (this.row["Priority"] != DBNull.Value) { this.Priority = (byte)this.row["Priority"]; }
                                
                if (this.row["IDCryptokey"] != DBNull.Value) { this.IDCryptokey = (int)this.row["IDCryptokey"]; }
                
                if (this.row["DialingRegime"] != DBNull.Value) { this.DialingRegime = (byte)this.row["DialingRegime"]; }
                
                if (this.row["WaitTime"] != DBNull.Value) { this.WaitTime = (byte)this.row["WaitTime"]; }
                
                if (this.row["SwitchTime"] != DBNull.Value) { this.SwitchTime = (byte)this.row["SwitchTime"]; }
                
                if (this.row["Prefix"] != DBNull.Value) { this.Prefix = (string)this.row["Prefix"]; }
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "CommGT2";
            // Identical parameter list to CommGT1; only the procedure name differs.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + ", @Identificator = " + Identificator + ", @Priority = " + Priority + ", @IDCryptokey = " + IDCryptokey + ", @DialingRegime = " + DialingRegime + ", @WaitTime = " + WaitTime + ", @SwitchTime = " + SwitchTime + ", @Prefix = " + SqlText.Quote(Prefix) + "";

            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
    /// <summary>
    /// Adds TestGPRS and RepeatInterval and a CommGT3-specific IDDevice check; IDClass and
    /// IDCryptokey changes are still checked by the CommGT1 functions.
    /// </summary>
    public sealed class CommGT3 : CommGT2
    {
        /// <summary>
        /// Both are bytes in the range 0 to 255, and their setters store any value without a
        /// database check.
        /// </summary>
        public byte TestGPRS;
        public byte RepeatInterval;

        public CommGT3() : base() { }
        public CommGT3(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qCommGT3] where ID =" + id);
            foreach (DataRow dr in dt.Rows)
            {
                this.row = dr;

                if (this.row["ID"] != DBNull.Value) { this.ID = (int)this.row["ID"]; }
                
                if (this.row["IDClass"] != DBNull.Value) { this.IDClass = (int)this.row["IDClass"]; }
                
                if (this.row["Caption"] != DBNull.Value) { this.Caption = (string)this.row["Caption"]; }
                
                if (this.row["State"] != DBNull.Value) { this.State = (byte)this.row["State"]; }
                
                if (this.row["ChangeDate"] != DBNull.Value) { this.ChangeDate = (DateTime)this.row["ChangeDate"]; }
                
                if (this.row["CreateDate"] != DBNull.Value) { this.CreateDate = (DateTime)this.row["CreateDate"]; }

                if (this.row["Condition"] != DBNull.Value) { this.Condition = (int)this.row["Condition"]; }

                if (this.row["ConditionTime"] != DBNull.Value) { this.ConditionTime = (DateTime)this.row["ConditionTime"]; }
                
                if (this.row["Number"] != DBNull.Value) { this.Number = (Int16)this.row["Number"]; }

                if (this.row["IDDevice"] != DBNull.Value) { this.IDDevice = (int)this.row["IDDevice"]; }
                
                if (this.row["Address"] != DBNull.Value) { this.Address = (int)this.row["Address"]; }
                
                if (this.row["Identificator"] != DBNull.Value) { this.Identificator = (int)this.row["Identificator"]; }
                
                if (this.row["Priority"] != DBNull.Value) { this.Priority = (byte)this.row["Priority"]; }
                                
                if (this.row["IDCryptokey"] != DBNull.Value) { this.IDCryptokey = (int)this.row["IDCryptokey"]; }
                
                if (this.row["DialingRegime"] != DBNull.Value) { this.DialingRegime = (byte)this.row["DialingRegime"]; }
                
                if (this.row["WaitTime"] != DBNull.Value) { this.WaitTime = (byte)this.row["WaitTime"]; }
                
                if (this.row["SwitchTime"] != DBNull.Value) { this.SwitchTime = (byte)this.row["SwitchTime"]; }
                
                if (this.row["Prefix"] != DBNull.Value) { this.Prefix = (string)this.row["Prefix"]; }
                
                // The TestInterval column fills TestGPRS, and WriteToDatabase sends the same field
                // back as @TestGPRS.
                if (this.row["TestInterval"] != DBNull.Value) { this.TestGPRS = (byte)this.row["TestInterval"]; }
                
                if (this.row["RepeatInterval"] != DBNull.Value) { this.RepeatInterval = (byte)this.row["RepeatInterval"]; }
            }
        }

        public override int _IDDevice 
	    {
            get { return IDDevice; }
            // Because _IDDevice is an override, CommGT3 objects use CheckCommGT3IDDevice even when
            // assigned through a CommGT1 or CommTel reference.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckCommGT3IDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
            public byte _TestGPRS 
	    {
            get { return TestGPRS; }
            set { TestGPRS = value; } 
        }
            public byte _RepeatInterval 
	    {
            get { return RepeatInterval; }
            set { RepeatInterval = value; } 
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "CommGT3";
            // Same list as CommGT2 with the two CommGT3 fields appended at the end.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + ", @Identificator = " + Identificator + ", @Priority = " + Priority + ", @IDCryptokey = " + IDCryptokey + ", @DialingRegime = " + DialingRegime + ", @WaitTime = " + WaitTime + ", @SwitchTime = " + SwitchTime + ", @Prefix = " + SqlText.Quote(Prefix) + ", @TestGPRS = " + TestGPRS + ", @RepeatInterval = " + RepeatInterval + "";

            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
    /// <summary>
    /// Derives directly from CommTel, so it has none of the cryptokey, dialing or prefix fields; it
    /// loads only the shared columns and defines no _IDClass or _IDDevice override of its own.
    /// </summary>
    public sealed class CommMAD : CommTel
    {
        public CommMAD() : base() { }
        public CommMAD(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qCommMAD] where ID =" + id);
            foreach (DataRow dr in dt.Rows)
            {
                this.row = dr;

                if (this.row["ID"] != DBNull.Value) { this.ID = (int)this.row["ID"]; }
                
                if (this.row["IDClass"] != DBNull.Value) { this.IDClass = (int)this.row["IDClass"]; }
                
                if (this.row["Caption"] != DBNull.Value) { this.Caption = (string)this.row["Caption"]; }
                
                if (this.row["State"] != DBNull.Value) { this.State = (byte)this.row["State"]; }
                
                if (this.row["ChangeDate"] != DBNull.Value) { this.ChangeDate = (DateTime)this.row["ChangeDate"]; }
                
                if (this.row["CreateDate"] != DBNull.Value) { this.CreateDate = (DateTime)this.row["CreateDate"]; }

                if (this.row["Condition"] != DBNull.Value) { this.Condition = (int)this.row["Condition"]; }

                if (this.row["ConditionTime"] != DBNull.Value) { this.ConditionTime = (DateTime)this.row["ConditionTime"]; }
                
                if (this.row["Number"] != DBNull.Value) { this.Number = (Int16)this.row["Number"]; }

                if (this.row["IDDevice"] != DBNull.Value) { this.IDDevice = (int)this.row["IDDevice"]; }
                
                if (this.row["Address"] != DBNull.Value) { this.Address = (int)this.row["Address"]; }
                
                if (this.row["Identificator"] != DBNull.Value) { this.Identificator = (int)this.row["Identificator"]; }
                
                if (this.row["Priority"] != DBNull.Value) { this.Priority = (byte)this.row["Priority"]; }
                
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "CommMAD";
            // Only the fields common to CommTel are sent; ID 0 selects InsertCommMAD, any other ID
            // UpdateCommMAD.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + ", @Identificator = " + Identificator + ", @Priority = " + Priority + "";

            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
}
