/*
 * Maps one qPart row onto a Part with a number and a device id, checks changes to both against SQL
 * functions, and loads the owning DeviceObject on demand.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class Part : MonitoredEntity
    {
        public short Number;
        public int IDDevice;

        DeviceObject Parent_DeviceObject;

        public Part() : base() { }
        /// <summary>
        /// Loads the record by id. No rows leaves the fields at their defaults, and Number must
        /// arrive as smallint for the Int16 cast to succeed.
        /// </summary>
        public Part(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qPart] where ID =" + id);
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
                
            }
        }
        /// <summary>
        /// Unlike the row-reading getters in the other classes, these getters return the fields, so
        /// a value accepted by CheckPartNumber or CheckPartIDDevice shows at once. A result of 0 or
        /// less keeps the old value. Both properties are virtual and can be overridden.
        /// </summary>
        public virtual short _Number 
	    {
            get { return Number; }
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckPartNumber](" + checkparams + ")"); if (result > 0) { Number = value; } } 
        }
            public virtual int _IDDevice 
	    {
            get { return IDDevice; }
            set { string checkparams = ID + ", " + value; int result = db.ExecuteProcedure("Select [dbo].[CheckPartIDDevice](" + checkparams + ")"); if (result > 0) { IDDevice = value; } } 
        }
            /// <summary>
            /// Built from IDDevice on first read and cached; it is not rebuilt when IDDevice later
            /// changes, and the setter ignores assignments.
            /// </summary>
            public DeviceObject _Parent_DeviceObject 
	    {
            get
            {
                if (Parent_DeviceObject == null) 
                { 
                    Parent_DeviceObject = new DeviceObject(IDDevice, db); 
                } 
                return Parent_DeviceObject; 
            }
            set { }
        }
    }
}
