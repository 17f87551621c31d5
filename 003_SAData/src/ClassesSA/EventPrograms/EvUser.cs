/*
 * Loads a user event from the qEvUser view by key, filling only the base event fields and keeping
 * the row; it adds no write logic of its own.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class EvUser : Ixtario.Classes.Event
    {
        public EvUser()
        {

        }
        /// <summary>
        /// Конструктор объекта Event
        /// </summary>
        /// <param name="id">ID объекта в БД</param>
        /// <param name="connectdb">Подключение к БД</param>
        public EvUser(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // When no row matches nothing is assigned and ID stays 0; null columns likewise leave
            // their fields at defaults.
            DataTable tab = db.SelectTableQuery("Select * from [qEvUser] where ID =" + id);
            foreach (DataRow dr in tab.Rows)
            {
                this.row = dr;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                // State is unboxed as byte, so the column must arrive as a byte value, as a
                // tinyint does.
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];
            }
        }
    }
}
