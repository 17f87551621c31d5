/*
 * Loads and saves module records: ModuleSecond reads qModuleSecond and adds database-checked
 * setters for IDClass and IDDevice, and the sealed ModuleBR4 and ModuleBS4 repeat the loading
 * pattern with their own views, IDDevice checks and procedures. Each loading constructor selects
 * one id, copies non-null columns into inherited fields and keeps the row. A checked setter
 * assigns only when its dbo function returns a number above zero. Only the two subclasses define
 * WriteToDatabase here; ModuleSecond uses whatever Periphery provides.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Declares no fields of its own; it loads the inherited columns up to Address and supplies the
    /// two checked properties.
    /// </summary>
    public class ModuleSecond : Periphery
    {
        public ModuleSecond() : base() { }
        /// <summary>
        /// A missing row leaves every field at its default, several matching rows leave the last
        /// one's values, and a NULL column leaves its field untouched.
        /// </summary>
        public ModuleSecond(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qModuleSecond] where ID =" + id);
            foreach (DataRow dr in dt.Rows)
            {
                this.row = dr;

                // Each cast unboxes, so a column stored with another numeric type (for example int
                // where byte is expected) throws InvalidCastException.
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
                
            }
        }
        public override int _IDClass 
	    {
            get { return IDClass; }
            // With ID 3 and value 8 it runs "Select [dbo].[CheckModuleSecondIDClass](3, 8)"; a
            // result of 0 or below keeps the old IDClass and raises no error, so callers should
            // read the property back to see whether it changed.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckModuleSecondIDClass](" + checkparams + ")"); if (result > 0) { IDClass = value; } } 
        }
        public override int _IDDevice 
	    {
            get { return IDDevice; }
            // ModuleBR4 and ModuleBS4 replace this with their own check function, while both keep
            // the IDClass check above.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckModuleSecondIDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
    }
    /// <summary>
    /// Inherits the ModuleSecond IDClass check but validates IDDevice through
    /// CheckModuleBR4IDDevice.
    /// </summary>
    public sealed class ModuleBR4 : ModuleSecond
    {
        public ModuleBR4() : base() { }
        /// <summary>
        /// The implicit base call runs ModuleSecond's parameterless constructor, so qModuleSecond
        /// is not read before qModuleBR4.
        /// </summary>
        public ModuleBR4(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qModuleBR4] where ID =" + id);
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
                
            }
        }

        public override int _IDDevice 
	    {
            get { return IDDevice; }
            // Being an override, this check also applies when the object is handled as a
            // ModuleSecond or Periphery.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckModuleBR4IDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "ModuleBR4";
            // Each value is passed as @name = value, so the procedure binds them by name and the
            // order here does not matter; the list stops at IDDevice.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + "";

            // ID 0 calls InsertModuleBR4; any other ID, negative included, calls UpdateModuleBR4.
            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            // The result is the procedure's RETURN value, captured in @id and selected back as the
            // batch's scalar.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
    /// <summary>
    /// Same as ModuleBR4 except for the view, the IDDevice check function and the procedure names.
    /// </summary>
    public sealed class ModuleBS4 : ModuleSecond
    {
        public ModuleBS4() : base() { }
        public ModuleBS4(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qModuleBS4] where ID =" + id);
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
                
            }
        }

        public override int _IDDevice 
	    {
            get { return IDDevice; }
            // With ID 2 and value 9 this runs "Select [dbo].[CheckModuleBS4IDDevice](2, 9)" and
            // keeps 9 only on a positive result.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckModuleBS4IDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "ModuleBS4";
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDDevice = " + IDDevice + "";

            // ID 0 selects InsertModuleBS4, otherwise UpdateModuleBS4, and the batch returns that
            // procedure's return value.
            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
}
