/*
 * Loads a TouchMemory record from qTouchMemory and saves it through InsertTouchMemory or
 * UpdateTouchMemory. It fills the inherited Descriptor, IDPersona and IDPost fields along with the
 * common entity fields, and adds no properties of its own.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class TouchMemory : Identificator
    {
        public TouchMemory()
        { }

        /// <summary>
        /// The parameterless Identificator constructor runs first, so only this constructor loads
        /// data, and a missing row leaves every field at its default.
        /// </summary>
        public TouchMemory(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            DataTable sqlquery = db.SelectTableQuery("Select * from [qTouchMemory] where ID =" + id);
            foreach (DataRow dr in sqlquery.Rows)
            {
                row = dr;
                if (row["ID"] != DBNull.Value) { ID = (int)row["ID"]; };
                if (row["IDClass"] != DBNull.Value) { IDClass = (int)row["IDClass"]; };
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; };
                if (row["State"] != DBNull.Value) { State = (byte)row["State"]; };
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; };
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; };
                if (row["Descriptor"] != DBNull.Value) { Descriptor = (string)row["Descriptor"]; };
                if (row["IDPersona"] != DBNull.Value) { IDPersona = (int)row["IDPersona"]; };
                if (row["IDPost"] != DBNull.Value) { IDPost = (int)row["IDPost"]; };
            }
        }

        public override int WriteToDatabase()
        {
            int outid = 0;

            string query = "TouchMemory";
            string variables = "@ID = " + ID +
                                ", @IDClass = " + IDClass +
                                ", @State = " + State +
                                ", @ChangeDate = " + SqlDate(ChangeDate) +
                                ", @CreateDate = " + SqlDate(CreateDate) +
                                ", @Descriptor = " + (Descriptor == null ? "NULL" : "N'" + Descriptor.Replace("'", "''") + "'") +
                                ", @IDPersona = " + IDPersona +
                                ", @IDPost = " + IDPost;
            // A zero ID means the record has not been stored yet, so InsertTouchMemory is called;
            // otherwise UpdateTouchMemory receives the same arguments.
            if (ID == 0)
                query = "Insert" + query;
            else
                query = "Update" + query;

            outid = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + query + "] " + variables + "; Select @id");

            return outid;
        }
    }
}
