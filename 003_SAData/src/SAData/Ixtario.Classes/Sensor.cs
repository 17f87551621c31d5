/*
 * Loads a sensor record from the qSensor view into fields and links it to the Stub keyed by its
 * IDLine. Changes to the line pass through a database check function first.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Sensor : MonitoredEntity
    {
        /// <summary>
        /// Key passed to the Stub constructor by _Parent_Stub. It is changed through _IDLine.
        /// </summary>
        public int IDLine;

        private Stub Parent_Stub = null;

        public Sensor()
            : base() { }

        public Sensor(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // The last returned row wins, no row leaves ID at 0, and a DBNull column keeps its
            // default.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qSensor] where ID =" + id);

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
                if (row["IDLine"] != DBNull.Value) this.IDLine = (int)row["IDLine"];
            }
        }

        public int _IDLine
        {
            get { return IDLine; }
            set
            {
                string strName = ID + ", " + value;
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckSensorIDLine](" + strName + ")");
                if (intCount > 0) IDLine = value;
            }
        }

        public Stub _Parent_Stub
        {
            get
            {
                // The Stub is looked up by IDLine and cached after first access, so a later IDLine
                // change does not reload it. The empty setter ignores assignments.
                if (Parent_Stub == null)
                    Parent_Stub = new Stub(IDLine, db);

                return Parent_Stub;
            }
            set { }
        }
    }
}
