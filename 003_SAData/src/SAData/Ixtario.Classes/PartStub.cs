/*
 * Loads one part-stub record from the qPartStub view into fields, checks changes to its number,
 * device and owning object against database functions, and saves the record through an insert or
 * update stored procedure. Whether it inserts or updates depends on whether ID is still zero. Only
 * the constructor that takes a connection stores db, and every guarded setter, the parent lookup
 * and the save go through that db.
 */
using System;
using System.Data;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class PartStub : Part
    {
        /// <summary>
        /// Key of the owning object. _Parent_Object reads it only on its first access.
        /// </summary>
        public int IDObject;

        /// <summary>
        /// Cache for _Parent_Object. It stays null until that getter first runs.
        /// </summary>
        private Object Parent_Object = null;

        public PartStub()
            : base() { }

        public PartStub(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // Each returned row is copied in turn, so the last one wins. With no rows the fields
            // keep their defaults and ID stays 0, so a later save inserts. A DBNull column also
            // leaves its field unchanged. The casts unbox, so a column that does not hold exactly
            // an int, Byte, Int16, String or DateTime throws InvalidCastException.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qPartStub] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value) this.Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) this.ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value) this.Number = (Int16)row["Number"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
            }
        }

        public override Int16 _Number
        {
            get { return Number; }
            set
            {
                string strName = ID + ", " + value;
                // The check function gets the current ID and the proposed value, so ID 7 and value
                // 3 give "Select [dbo].[CheckPartStubNumber](7, 3)". Only a positive result stores
                // the value; otherwise the assignment is dropped without an error.
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPartStubNumber](" + strName + ")");
                if (intCount > 0) Number = value;
            }
        }

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string strName = ID + ", " + value;
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPartStubIDDevice](" + strName + ")");
                if (intCount > 0) IDDevice = value;
            }
        }

        public int _IDObject
        {
            get { return IDObject; }
            set
            {
                string strName = ID + ", " + value;
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPartStubIDObject](" + strName + ")");
                if (intCount > 0) IDObject = value;
            }
        }

        public Object _Parent_Object
        {
            get
            {
                // The Object is built once from IDObject and then cached, so changing IDObject
                // afterwards does not reload it. The empty setter discards assignments.
                if (Parent_Object == null)
                    Parent_Object = new Object(IDObject, db);

                return Parent_Object;
            }
            set { }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "PartStub";
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number
                        + ", @IDDevice = " + IDDevice + ", @IDObject = " + IDObject
                            ;
            // ID 0 marks a record not yet stored, so InsertPartStub is called; any other ID calls
            // UpdatePartStub. Caption is not among the parameters sent.
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            // The batch captures the procedure's return value in @id and selects it, and the
            // caller gets back whatever ExecuteProcedure returns for that result.
            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
    }
}
