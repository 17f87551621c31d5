/*
 * Represents a monitored object record loaded from the qObject view, holding a number, a location
 * link, a parent id and several text fields. Loading follows the same pattern as the device
 * classes: non-null columns fill fields and the row is kept. Number and IDLocation changes are
 * accepted only when a dbo check function returns a positive number, and WriteToDatabase calls
 * InsertObject or UpdateObject depending on whether ID is 0. The linked Location is fetched on
 * first use and then cached.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Inside Ixtario.Classes the name Object refers to this class rather than System.Object; the
    /// object keyword still means System.Object.
    /// </summary>
    public class Object : MonitoredEntity
    {
        /// <summary>
        /// Four codes for Condition; the shown code never converts Condition to or from this enum,
        /// and _Condition accepts any int.
        /// </summary>
        public enum Condition_Enum : int
        {
            Off = 162,
            Partially = 163,
            On = 164,
            Alarm = 165
        }
        /// <summary>
        /// Loaded through an Int16 cast, so the column must hold a smallint-sized value of exactly
        /// that type.
        /// </summary>
        public short Number;
        public int IDLocation;
        public int IDParent;
        public string Address;
        public string Acronym;
        public string ObjectName;
        public string Place;

        /// <summary>
        /// Cache behind _Parent_Location; null until that getter first runs.
        /// </summary>
        Location Parent_Location;

        public Object() : base() { }
        /// <summary>
        /// If no row matches, fields keep their defaults and row is not assigned here; with several
        /// matching rows the last one's values remain.
        /// </summary>
        public Object(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qObject] where ID =" + id);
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

                if (this.row["IDLocation"] != DBNull.Value) { this.IDLocation = (int)this.row["IDLocation"]; }
                
                if (this.row["IDParent"] != DBNull.Value) { this.IDParent = (int)this.row["IDParent"]; }
                
                if (this.row[""] != DBNull.Value) { this.Address = (string)this.row[""]; }
                
                if (this.row["Acronym"] != DBNull.Value) { this.Acronym = (string)this.row["Acronym"]; }
                
                if (this.row["ObjectName"] != DBNull.Value) { this.ObjectName = (string)this.row["ObjectName"]; }
                
                if (this.row["Place"] != DBNull.Value) { this.Place = (string)this.row["Place"]; }
                
            }
        }
        public override int _Condition 
	    {
            get { return Condition; }
            // Unlike Number and IDLocation, Condition is stored without asking the database.
            set { Condition = value; } 
        }
            public short _Number 
	    {
            get { return Number; }
            // With ID 4 and value 10 this runs "Select [dbo].[CheckObjectNumber](4, 10)"; a
            // negative short is written out with its sign, so value -3 gives (4, -3).
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckObjectNumber](" + checkparams + ")"); if (result > 0) { Number = value; } } 
        }
            public int _IDLocation 
	    {
            get { return IDLocation; }
            // A newly accepted IDLocation does not clear Parent_Location, so a Location already
            // fetched stays cached.
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckObjectIDLocation](" + checkparams + ")"); if (result > 0) { IDLocation = value; } } 
        }
            public Location _Parent_Location 
	    {
            get
            {
                if (Parent_Location == null) 
                { 
                    // Built once from the current IDLocation; later reads return this same
                    // instance.
                    Parent_Location = new Location(IDLocation, db); 
                } 
                return Parent_Location; 
            }
            set { }
        }
            public int _IDParent 
	    { 
            get { return IDParent; }
            // Assignments through this property are dropped; IDParent changes only through the
            // public field or the loading constructor.
            set { } 
        }
            public string _Address 
	    {
            get { return (string)row[""]; }
        }
            public string _Acronym 
	    {
            get { return Acronym; }
            set { Acronym = value; } 
        }
            public string _ObjectName 
	    {
            get { return ObjectName; }
            set { ObjectName = value; } 
        }
            public string _Place 
	    {
            get { return Place; }
            set { Place = value; } 
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string procedure = "Object";
            // Text fields pass through SqlText.Quote, dates through SqlDate, and numbers are
            // written as plain text.
            string Parameters = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDLocation = " + IDLocation + ", @IDParent = " + IDParent + ", @Address = " + SqlText.Quote(Address) + ", @Acronym = " + SqlText.Quote(Acronym) + ", @ObjectName = " + SqlText.Quote(ObjectName) + ", @Place = " + SqlText.Quote(Place) + "";

            // ID 0 calls InsertObject; any other ID calls UpdateObject, and the method returns
            // that procedure's return value.
            if (ID == 0) { procedure = "Insert" + procedure; } else { procedure = "Update" + procedure; }
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + Parameters + "; Select @id");

            return result;  
        }
    }
}
