/*
 * Reads a taskforce control event from the qEvTaskforceControl view and persists it through a
 * stored procedure. Besides the base event fields it holds concentrator, communicator, channel,
 * device and object keys. The id constructor fills these from the matching row's columns that are
 * not null and stores the row. WriteToDatabase formats the fields as named arguments, calls
 * InsertEvTaskforceControl when ID is 0 or UpdateEvTaskforceControl otherwise, and returns the
 * integer the batch selects.
 */
using System;
using System.Data;
using System.Globalization;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class EvTaskforceControl : Ixtario.Classes.EvDev
    {
        public EvTaskforceControl()
        {

        }
        /// <summary>
        /// Конструктор объекта EvTaskforceControl
        /// </summary>
        /// <param name="id">ID объекта в БД</param>
        /// <param name="connectdb">Подключение к БД</param>
        public EvTaskforceControl(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // The id goes into the query as text; no match yields an empty table and an object
            // with ID still 0.
            DataTable tab = db.SelectTableQuery("Select * from [qEvTaskforceControl] where ID =" + id);
            // With several matches each pass overwrites the fields, so the last row's values and
            // row remain.
            foreach (DataRow dr in tab.Rows)
            {
                this.row = dr;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                // IDConComm is read into IDConCom, and that field is written as @IDConCom.
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
            }
        }

        #region Public Methods

        public override int WriteToDatabase()
        {
            int result = 0;
            string procName = "EvTaskforceControl";
            // The format string supplies the surrounding quotes for EventTime, with invariant
            // culture fixing the separators; caption apostrophes are doubled inside N'...' and a
            // null caption is sent empty.
            string usedParameters = "@ID = " + this.ID + ", @IDClass = " + this.IDClass + ", @Caption = N'" + (this.Caption ?? "").Replace("'", "''") + "', @State = " + this.State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", this.EventTime) + ", @IDConcentrator = " + this.IDConcentrator + ", @IDConCom = " + this.IDConCom + ", @IDConChannel = " + this.IDConChannel + ", @IDDevice = " + this.IDDevice + ", @IDCommunicator = " + this.IDCommunicator + ", @IDChannel = " + this.IDChannel + ", @IDObject = " + this.IDObject + "";
            // Zero selects InsertEvTaskforceControl; a stored ID such as 8 selects
            // UpdateEvTaskforceControl.
            if (this.ID == 0)
            {
                procName = "Insert" + procName;
            }
            else
            {
                procName = "Update" + procName;
            }
            // The return value of the procedure is selected through @id and returned to the
            // caller.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procName + "] " + usedParameters + "; Select @id");
            return result;
        }
        #endregion
    }
}
