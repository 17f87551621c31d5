/*
 * Extends a key with a part reference. The constructor reads the qKeyOperation view, which carries
 * the Key columns plus IDPart. _IDPart and _Parent_PartStub follow the same check-then-assign and
 * lazy-cache pattern as the Key properties.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
    public class KeyOperation : Key
    {
        public int IDPart;

        PartStub Parent_PartStub;

        public KeyOperation()
        { }

        public KeyOperation(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            DataTable sqlquery = db.SelectTableQuery("Select * from [qKeyOperation] where ID =" + id);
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

        public virtual int _IDPart
        {
            get { return IDPart; }
            // The check also receives the current IDDevice as a third argument. For ID 5, part 7
            // and device 3 it runs Select [dbo].[CheckKeyOperationIDPart](5, 7, 3), so set the
            // device before the part when changing both. The property is virtual so subclasses can
            // use their own check.
            set
            {
                string Variables = ID + ", " + value + ", " + IDDevice;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckKeyOperationIDPart](" + Variables + ")");
                if (outid > 0)
                    IDPart = value;
            }
        }
        public PartStub _Parent_PartStub
        {

            // Created on first read from IDPart and then kept, so a later IDPart change leaves the
            // cached PartStub as it was.
            get
            {
                if (Parent_PartStub == null)
                    Parent_PartStub = new PartStub(IDPart, db);
                return Parent_PartStub;
            }
            set
            {; }
        }
    }
}
