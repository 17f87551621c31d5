/*
 * MandatDesc that also points to an Object record. The constructor reads the qMandatDescObject
 * view, and _IDObject is stored only after CheckMandatDescObjectIDObject returns a positive value.
 * _Parent_Object loads and caches the referenced Object. WriteToDatabase saves IDDesc and IDObject
 * together with the shared fields through the insert or update procedure.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;


namespace Ixtario.Classes
{
    public class MandatDescObject : MandatDesc
    {
        public int IDObject;

        Object Parent_Object;

        public MandatDescObject()
        { }

        public MandatDescObject(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // Several matching rows leave the last one's values; no row leaves the defaults.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qMandatDescObject] where ID =" + id);
            foreach (DataRow dr in sqlquery.Rows)
            {
                row = dr;
                if (row["ID"] != DBNull.Value) { ID = (int)row["ID"]; };
                if (row["IDClass"] != DBNull.Value) { IDClass = (int)row["IDClass"]; };
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; };
                if (row["State"] != DBNull.Value) { State = (byte)row["State"]; };
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; };
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; };
                if (row["IDDesc"] != DBNull.Value) { IDDesc = (int)row["IDDesc"]; };
                if (row["IDObject"] != DBNull.Value) { IDObject = (int)row["IDObject"]; };
            }
        }

        public int _IDObject
        {
            get { return IDObject; }
            set
            {
                // For ID 8 and object 21 the check runs Select
                // [dbo].[CheckMandatDescObjectIDObject](8, 21); the field changes only when it
                // returns more than zero.
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckMandatDescObjectIDObject](" + Variables + ")");
                if (outid > 0)
                    IDObject = value;
            }
        }
        public Object _Parent_Object
        {

            get
            {
                // The setter below discards its value, so the cache is filled only here, from
                // IDObject at first access.
                if (Parent_Object == null)
                    Parent_Object = new Object(IDObject, db);
                return Parent_Object;
            }
            set
            {; }
        }
        public override int WriteToDatabase()
        {
            int outid = 0;

            string query = "MandatDescObject";
            string variables = "@ID = " + ID +
                                ", @IDClass = " + IDClass +
                                ", @State = " + State +
                                ", @ChangeDate = " + SqlDate(ChangeDate) +
                                ", @CreateDate = " + SqlDate(CreateDate) +
                                ", @IDDesc = " + IDDesc +
                                ", @IDObject = " + IDObject;
            // ID 0 selects InsertMandatDescObject and any other ID selects UpdateMandatDescObject.
            // Caption is not sent.
            if (ID == 0)
                query = "Insert" + query;
            else
                query = "Update" + query;

            // The id the procedure returns goes back to the caller, while this object's ID stays
            // unchanged.
            outid = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + query + "] " + variables + "; Select @id");

            return outid;
        }
    }
}
