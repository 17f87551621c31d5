/*
 * Key operation read from the qKeySwitch view. It replaces the device and part checks with
 * CheckKeySwitchIDDevice and CheckKeySwitchIDPart. It persists itself through InsertKeySwitch or
 * UpdateKeySwitch.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class KeySwitch : KeyOperation
    {
        public KeySwitch()
        { }

        public KeySwitch(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // An absent row leaves every field at its default, and several rows leave the last
            // one's values; DBNull columns are skipped.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qKeySwitch] where ID =" + id);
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
                if (row["IDPart"] != DBNull.Value) { IDPart = (int)row["IDPart"]; };
            }
        }

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                // Sends only ID and the new device, for example Select
                // [dbo].[CheckKeySwitchIDDevice](5, 3); a result of zero or less keeps the old
                // IDDevice without error.
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeySwitchIDDevice](" + Variables + ")");
                if (outid > 0)
                    IDDevice = value;
            }
        }
        public override int _IDPart
        {
            get { return IDPart; }
            set
            {
                // Passes IDDevice as the third argument, so a device change must be applied first
                // for the part to be checked against it.
                string Variables = ID + ", " + value + ", " + IDDevice;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeySwitchIDPart](" + Variables + ")");
                if (outid > 0)
                    IDPart = value;
            }
        }
        public override int WriteToDatabase()
        {
            int outid = 0;

            string query = "KeySwitch";
            // Dates go through SqlDate, the integer fields are written as plain numbers, and
            // Caption is left out.
            string variables = "@ID = " + ID +
                                ", @IDClass = " + IDClass +
                                ", @State = " + State +
                                ", @ChangeDate = " + SqlDate(ChangeDate) +
                                ", @CreateDate = " + SqlDate(CreateDate) +
                                ", @Number = " + Number +
                                ", @IDIdentificator = " + IDIdentificator +
                                ", @IDDevice = " + IDDevice +
                                ", @IDPart = " + IDPart;
            // ID 0 marks a record that has not been saved and picks InsertKeySwitch; any other ID
            // picks UpdateKeySwitch.
            if (ID == 0)
                query = "Insert" + query;
            else
                query = "Update" + query;

            // The procedure's return value is captured in @id and selected back as the result; the
            // object's ID is not updated from it.
            outid = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + query + "] " + variables + "; Select @id");

            return outid;
        }
    }
}
