/*
 * Loads a Mandat record from the qMandat view and fills only the common fields inherited from
 * Entity. It defines no setters, parents or WriteToDatabase override; MandatDesc and its
 * subclasses build on it.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;


namespace Ixtario.Classes
{
    public class Mandat : Entity
    {
        public Mandat()
        { }

        public Mandat(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // If no row matches, the object keeps default field values.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qMandat] where ID =" + id);
            foreach (DataRow dr in sqlquery.Rows)
            {
                row = dr;
                if (row["ID"] != DBNull.Value) { ID = (int)row["ID"]; };
                if (row["IDClass"] != DBNull.Value) { IDClass = (int)row["IDClass"]; };
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; };
                if (row["State"] != DBNull.Value) { State = (byte)row["State"]; };
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; };
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; };
            }
        }
    }
}
