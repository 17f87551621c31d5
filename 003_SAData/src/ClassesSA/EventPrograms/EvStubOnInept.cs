/*
 * Maps an event from the qEvStubOnInept view into an object and saves it with a stored procedure.
 * Construction by id copies the listed columns that are not null into inherited fields and keeps
 * the row. WriteToDatabase builds a T-SQL batch of named arguments from the fields, calls
 * InsertEvStubOnInept when ID is 0 or UpdateEvStubOnInept otherwise, and returns the integer the
 * batch selects.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class EvStubOnInept : Ixtario.Classes.EvStub
    {
        public EvStubOnInept()
        {

        }
        /// <summary>
        /// Конструктор объекта Stub
        /// </summary>
        /// <param name="id">ID объекта в БД</param>
        /// <param name="connectdb">Подключение к БД</param>
        public EvStubOnInept(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // When no row has this id the loop body never runs and the object keeps default
            // values, including ID 0.
            DataTable tab = db.SelectTableQuery("Select * from [qEvStubOnInept] where ID =" + id);
            foreach (DataRow dr in tab.Rows)
            {
                this.row = dr;
                // A DBNull column is skipped, so its field keeps its default; a value of the wrong
                // CLR type would make the unboxing cast throw.
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                // The column IDConComm feeds the field IDConCom; the write uses the field's
                // spelling.
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) this.IDPart = (int)row["IDPart"];
                if (row["IDLine"] != DBNull.Value) this.IDLine = (int)row["IDLine"];
            }
        }

        #region Public Methods

        public override int WriteToDatabase()
        {
            int result = 0;
            string procName = "EvStubOnInept";
            // Each apostrophe in the caption is doubled, so it's becomes it''s inside N'...', and
            // a null caption becomes empty. EventTime is formatted with invariant culture so the
            // text does not depend on the current locale.
            string usedParameters = "@ID = " + this.ID + ", @IDClass = " + this.IDClass + ", @Caption = N'" + (this.Caption ?? "").Replace("'", "''") + "', @State = " + this.State + ", @EventTime = '" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss.fff}", this.EventTime) + "', @IDConcentrator = " + this.IDConcentrator + ", @IDConCom = " + this.IDConCom + ", @IDConChannel = " + this.IDConChannel + ", @IDDevice = " + this.IDDevice + ", @IDCommunicator = " + this.IDCommunicator + ", @IDChannel = " + this.IDChannel + ", @IDObject = " + this.IDObject + ", @IDPart = " + this.IDPart + ", @IDLine = " + this.IDLine + "";
            // Zero marks an unsaved event and selects InsertEvStubOnInept; a nonzero ID selects
            // UpdateEvStubOnInept.
            if (this.ID == 0)
            {
                procName = "Insert" + procName;
            }
            else
            {
                procName = "Update" + procName;
            }
            // The batch returns the procedure's return code through Select @id, and that integer
            // is the result.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procName + "] " + usedParameters + "; Select @id");
            return result;
        }
        #endregion
    }
}
