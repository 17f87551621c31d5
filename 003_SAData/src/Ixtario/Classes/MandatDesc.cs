/*
 * Mandat that points to a Desc record. The constructor reads the qMandatDesc view, and _IDDesc
 * stores a new value only after CheckMandatDescIDDesc approves it. _Parent_Desc builds the Desc
 * from IDDesc on first use and keeps it.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class MandatDesc : Mandat
    {
        public int IDDesc;

        Desc Parent_Desc;

        public MandatDesc()
        { }

        public MandatDesc(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // Only the shared columns and IDDesc are read; a missing row leaves the defaults, and
            // a DBNull column leaves its field unchanged.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qMandatDesc] where ID =" + id);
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
            }
        }

        public int _IDDesc
        {
            get { return IDDesc; }
            set
            {
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckMandatDescIDDesc](" + Variables + ")");
                // A result of zero or less rejects the value silently and leaves the previous
                // IDDesc.
                if (outid > 0)
                    IDDesc = value;
            }
        }
        public Desc _Parent_Desc
        {

            get
            {
                // Later changes to IDDesc do not replace a Desc that is already cached.
                if (Parent_Desc == null)
                    Parent_Desc = new Desc(IDDesc, db);
                return Parent_Desc;
            }
            set
            {; }
        }
    }
}
