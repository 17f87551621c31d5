/*
 * Loads a KeyEvent record from the qKeyEvent view and replaces Key's device check with its own,
 * which KeyAlarm and KeyControl inherit. It has no WriteToDatabase override.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class KeyEvent : Key
    {
        public KeyEvent()
        { }

        public KeyEvent(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // Each subclass repeats this loading against its own view instead of calling this
            // constructor.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qKeyEvent] where ID =" + id);
            foreach (DataRow dr in sqlquery.Rows)
            {
                row = dr;
                if (row["ID"] != DBNull.Value) { ID = (int)row["ID"]; };
                if (row["IDClass"] != DBNull.Value) { IDClass = (int)row["IDClass"]; };
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; };
                if (row["State"] != DBNull.Value) { State = (byte)row["State"]; };
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; };
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; };
                if (row["Number"] != DBNull.Value) { Number = (int)row["Number"]; };
                if (row["IDIdentificator"] != DBNull.Value) { IDIdentificator = (int)row["IDIdentificator"]; };
                if (row["IDDevice"] != DBNull.Value) { IDDevice = (int)row["IDDevice"]; };
            }
        }

        /// <summary>
        /// Because the property is virtual, code that holds this object as a Key still validates
        /// through CheckKeyEventIDDevice rather than CheckKeyIDDevice, and only a positive result
        /// updates IDDevice.
        /// </summary>
        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeyEventIDDevice](" + Variables + ")");
                if (outid > 0)
                    IDDevice = value;
            }
        }
    }
}
