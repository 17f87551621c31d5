/*
 * Links a MandatDesc to a User. It reads IDDesc and IDUser from qMandatDescUser, lets IDUser
 * change only after CheckMandatDescUserIDUser returns a positive value, builds the User parent
 * lazily, and saves through InsertMandatDescUser or UpdateMandatDescUser.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class MandatDescUser : MandatDesc
    {
        public int IDUser;

        /// <summary>
        /// Filled on the first read of _Parent_User and kept afterwards, even if IDUser is changed.
        /// </summary>
        User Parent_User;

        public MandatDescUser()
        { }

        public MandatDescUser(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            DataTable sqlquery = db.SelectTableQuery("Select * from [qMandatDescUser] where ID =" + id);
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
                if (row["IDUser"] != DBNull.Value) { IDUser = (int)row["IDUser"]; };
            }
        }

        public int _IDUser
        {
            // Unlike _IDDesc, this getter returns the field, so a change the check approved is
            // visible here at once.
            get { return IDUser; }
            set
            {
                string Variables = ID + ", " + value;
                // A value for which the function returns zero or less is dropped silently, and
                // IDUser keeps its previous value.
                int outid = db.ExecuteProcedure("Select [dbo].[CheckMandatDescUserIDUser](" + Variables + ")");
                if (outid > 0)
                    IDUser = value;
            }
        }
        public User _Parent_User
        {

            get
            {
                if (Parent_User == null)
                    Parent_User = new User(IDUser, db);
                return Parent_User;
            }
            set
            {; }
        }
        public override int WriteToDatabase()
        {
            int outid = 0;

            string query = "MandatDescUser";
            string variables = "@ID = " + ID +
                                ", @IDClass = " + IDClass +
                                ", @State = " + State +
                                ", @ChangeDate = " + SqlDate(ChangeDate) +
                                ", @CreateDate = " + SqlDate(CreateDate) +
                                ", @IDDesc = " + IDDesc +
                                ", @IDUser = " + IDUser;
            // The choice of procedure rests only on ID: ID 0 runs InsertMandatDescUser with
            // @IDUser last, and ID 21 runs UpdateMandatDescUser.
            if (ID == 0)
                query = "Insert" + query;
            else
                query = "Update" + query;

            // The batch result is returned without being stored in ID, so the object keeps ID 0
            // until the caller assigns the returned value.
            outid = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + query + "] " + variables + "; Select @id");

            return outid;
        }
    }
}
