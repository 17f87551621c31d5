/*
 * Moves one access point record between the database and memory. The loading constructor copies a
 * row of qAccessPoint into inherited fields and sets the SqlServerDatabase in db, which the other
 * two members use. The _Number setter stores a new number only after a database check function
 * approves it. WriteToDatabase sends the fields back through an insert or update procedure, chosen
 * by whether ID is 0. The empty constructor does not set db here.
 */
using System;
using System.Data;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class AccessPoint : Part
    {
        public AccessPoint()
            : base ()
        {}

        public AccessPoint(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // Each cast below unboxes, so each column's SQL type must map exactly (int, tinyint to
            // Byte, smallint to Int16, datetime to DateTime) or the cast throws. NULL columns are
            // skipped and keep their defaults. If no row matches, nothing is assigned; if several
            // match, the last one wins.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qAccessPoint] where ID =" + id);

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
             }
        }

        public override Int16 _Number
        {
            get { return Number; }
            set
            {
                string strName = ID + ", " + value;
                // For ID 7 and value 3 this runs Select [dbo].[CheckAccessPointNumber](7, 3). A
                // result of zero or less leaves Number unchanged and raises no error.
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckAccessPointNumber](" + strName + ")");
                if (intCount > 0) Number = value;
            }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "AccessPoint";
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number
                        + ", @IDDevice = " + IDDevice
                            ;
            // ID 0 marks an object not yet stored, so it goes to InsertAccessPoint; any other ID
            // goes to UpdateAccessPoint with the same parameters.
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            // The batch captures the procedure's return value in @id and selects it, and that
            // value is what this method returns.
            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
	}
}
