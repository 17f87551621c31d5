/*
 * Reads one device-start event from the qEvDevStart view into the fields inherited from EvDev and
 * saves it through a stored procedure. The id constructor fills those fields and db.
 * WriteToDatabase then renders the fields as T-SQL literals and runs InsertEvDevStart when ID is
 * 0, otherwise UpdateEvDevStart.
 */
using Ixtario.DataBase;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Ixtario.Classes
{
    public class EvDevStart : EvDev //Инициализация состояния устройства
    {
        public EvDevStart()
        {
            // Конструктор по умолчанию
        }

        public EvDevStart(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // With no matching row every field keeps its default; with several rows the last one
            // wins. Each cast unboxes, so a column of another SQL type throws
            // InvalidCastException; for example, State must arrive as a byte.
            DataTable dtEvent = db.SelectTableQuery("Select * from [qEvDevStart] where ID =" + id);
            foreach (DataRow row in dtEvent.Rows)
            {
                this.row = row;

                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];

                if (row["IDConcentrator"] != DBNull.Value) this.IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) this.IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) this.IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) this.IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) this.IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) this.IDObject = (int)row["IDObject"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            string callproc = "EvDevStart";
            // Caption becomes N'...' with each apostrophe doubled, so Door's is sent as
            // N'Door''s'; a null Caption is sent as the keyword NULL.
            string prm = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") + ", @State = " + State + ", @EventTime = " + string.Format(CultureInfo.InvariantCulture, "'{0:yyyy-MM-ddTHH:mm:ss.fff}'", EventTime) +
                ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel + ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;

            if (ID == 0) callproc = "Insert" + callproc;
            else
                callproc = "Update" + callproc;

            // The procedure's return value lands in @id and is selected back. ID on this object is
            // left as it was, so a second call with ID 0 inserts again.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + callproc + "] " + prm + "; Select @id");

            return res;
        }
    }

}
