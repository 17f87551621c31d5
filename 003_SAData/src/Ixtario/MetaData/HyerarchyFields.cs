/*
 * Finds, across a class and its ancestors, the table and field names of the members with roles 1
 * to 4 (key, type, caption, status), together with their member ids. The four properties render
 * these as [Table].[Field] SQL expressions.
 */
using System;
using System.Linq;

using Ixtario.DataBase;
using System.Data;

namespace Ixtario.MetaData
{
    public class RequiredClassFields
    {
        public int ClassType = 0;
        public string Table;
        public string PkeyField;
        public string TypeField;
        public string CaptField;
        public string StatField;
        public int IDPPKey = 0;
        public int IDPType = 0;
        public int IDPCapt = 0;
        public int IDPStat = 0;
        public RequiredClassFields(AccessDatabase LDB, int idclass, string parents="")
        {
            // An empty parents string is replaced by the stored ParentList. If that is also null
            // or empty, "0" keeps the in(...) list well formed. Example: idclass 12 with parents
            // "3, 1" gives "in(12, 3, 1)".
            if (parents.Length == 0)
                parents = LDB.SelectStringValue("Select ParentList from [mClass] where IDClass=" + idclass.ToString());
            if (string.IsNullOrEmpty(parents))
                parents = "0";
            DataTable tbl = LDB.SelectTableQuery(
@" Select [mTable].TableName, [mField].FieldName, [mClass].ClassType, [mClass].ClassName, [mClass].ClassCaption, [mMember].MemberType, [mMember].MemberRole, [mMember].IDMember  from (([mMember]  left join [mClass] on [mMember].IDClass=[mClass].IDClass)  left join [mField] on [mField].IDField=[mMember].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable  where [mMember].MemberRole in(1,2,3,4) and [mMember].IDClass in(" + idclass + ", " + parents + ")"
                );
            //считали все поля класса с предками, необходимых для быстрой загрузки
            //и определения класса

            foreach (DataRow rw in tbl.Rows)
            {
                // Every row overwrites ClassType and Table, so the last row read decides both. If
                // several classes supply the same role, the last row for that role wins.
                ClassType = (int)rw["ClassType"];
                Table = rw["TableName"].ToString().Trim();
                switch ((int)rw["MemberRole"])
                {
                    case 1: PkeyField = rw["FieldName"].ToString().Trim(); IDPPKey = (int)rw["IDMember"]; break;
                    case 2: TypeField = rw["FieldName"].ToString().Trim(); IDPType = (int)rw["IDMember"]; break;
                    case 3: CaptField = rw["FieldName"].ToString().Trim(); IDPCapt = (int)rw["IDMember"]; break;
                    case 4: StatField = rw["FieldName"].ToString().Trim(); IDPStat = (int)rw["IDMember"]; break;
                }
            }


        }
        /// <summary>
        /// The setter discards assignments. A role with no row leaves its field null, giving
        /// "[Table].[]".
        /// </summary>
        public string Key
        {
            get { return "[" + Table + "].[" + this.PkeyField + "]"; }
            set { }
        }
        public string Type
        {
            get { return "[" + Table + "].[" + this.TypeField + "]"; }
            set { }
        }
        public string Caption
        {
            get { return "[" + Table + "].[" + this.CaptField + "]"; }
            set { }
        }
        public string Status
        {
            get { return "[" + Table + "].[" + this.StatField + "]"; }
            set { }
        }
    }
}
