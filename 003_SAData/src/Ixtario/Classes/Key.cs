/*
 * Represents one key record. The constructor fills the public fields from the qKey view row with
 * the given ID. The underscore properties read those fields, and for the number, identificator and
 * device they store a new value only after a database check function returns a positive result.
 * The _Parent_ properties build the referenced Identificator or DeviceObject from the current
 * foreign-key value on first use and keep it. Setter changes stay in memory, because nothing in
 * this class writes back to the table.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class Key : Entity
    {
        public int Number;
        public int IDIdentificator;
        public int IDDevice;

        Identificator Parent_Identificator;
        DeviceObject Parent_DeviceObject;

        public Key()
        { }

        /// <summary>
        /// Loads by ID through the qKey view. If no row comes back, the fields keep their defaults
        /// (0 or null); if several come back, the last row wins. A DBNull column leaves its field
        /// untouched, and each cast unboxes, so the column type must match the field exactly, for
        /// example State must come back as a byte.
        /// </summary>
        public Key(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            DataTable sqlquery = db.SelectTableQuery("Select * from [qKey] where ID =" + id);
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

        public int _Number
        {
            get { return Number; }
            // For ID 5 and value 12 the query is Select [dbo].[CheckKeyNumber](5, 12). Only a
            // result above zero stores the value; zero or a negative result drops it without any
            // error.
            set
            {
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeyNumber](" + Variables + ")");
                if (outid > 0)
                    Number = value;
            }
        }
        public int _IDIdentificator
        {
            get { return IDIdentificator; }
            set
            {
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeyIDIdentificator](" + Variables + ")");
                if (outid > 0)
                    IDIdentificator = value;
            }
        }
        public Identificator _Parent_Identificator
        {

            // Built once from IDIdentificator and cached, so setting _IDIdentificator afterwards
            // does not refresh it; the setter below ignores its value.
            get
            {
                if (Parent_Identificator == null)
                    Parent_Identificator = new Identificator(IDIdentificator, db);
                return Parent_Identificator;
            }
            set
            {; }
        }
        /// <summary>
        /// Virtual so that KeyPass and KeySwitch can send the check to their own functions.
        /// </summary>
        public virtual int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeyIDDevice](" + Variables + ")");
                if (outid > 0)
                    IDDevice = value;
            }
        }
        public DeviceObject _Parent_DeviceObject
        {

            get
            {
                if (Parent_DeviceObject == null)
                    Parent_DeviceObject = new DeviceObject(IDDevice, db);
                return Parent_DeviceObject;
            }
            set
            {; }
        }
    }
}
