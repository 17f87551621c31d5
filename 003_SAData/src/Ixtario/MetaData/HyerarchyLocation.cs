/*
 * Finds where a member's value is stored: table, field, the table's key field (the field with
 * FieldType 0), and the field, parent and class ids. The lookup goes either by member id, or by
 * parent field id across a class and its descendants. KeyExpr and FieldExpr render the result as
 * bracketed SQL names.
 */
using System.Linq;

using Ixtario.DataBase;
using System.Data;

namespace Ixtario.MetaData
{
    public class PropertyLocation
    {
        public string Table;
        public string Field;
        public string PKeyField;
        public string MemberName;
        public int IDField = 0;
        public int IDParent = 0;
        public int IDClass = 0;

        /// <summary>
        /// Expects exactly one row. If there are several, for example a table with more than one
        /// FieldType 0 field, the last row wins. If there are none, the strings stay null and the
        /// ids stay 0. A NULL column from the left joins makes its cast throw.
        /// </summary>
        public PropertyLocation(AccessDatabase LDB, int IDMember)
        {
            DataTable tblp = LDB.SelectTableQuery(
" Select [mTable].TableName, [mField].FieldName, [mField].IDField, [mField].IDParent, [TKeyField].FieldName as PKeyField, [mMember].MemberName, [mMember].IDClass  from (([mMember]  left join [mField] on [mMember].IDField=[mField].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable)  left join [mField] as TKeyField on ([mTable].IDTable=[TKeyField].IDTable and [TKeyField].FieldType=0)  where [mMember].IDMember=" + IDMember
                );

            //table.Field (pkeyfield), идентификатор поля
            foreach (DataRow rw in tblp.Rows)
            {
                Table = (string)rw["TableName"];
                Field = (string)rw["FieldName"];
                PKeyField = (string)rw["PKeyField"];
                MemberName = (string)rw["MemberName"];
                IDField = (int)rw["IDField"];
                IDParent = (int)rw["IDParent"];
                IDClass = (int)rw["IDClass"];
            }
        }
        /// <summary>
        /// Ищет расположение по IDParent поля от конкретного класса  вниз по иерархии
        /// </summary>
        /// <param name="idclass">класс</param>
        /// <param name="idparentfield">Parent IDField</param>
        public PropertyLocation(AccessDatabase LDB, int idclass, int idparentfield)
        {
            // Example: idclass 4 with ChildrenList "7, 9" gives "4, 7, 9". This overload does not
            // select IDClass, so that field stays 0.
            string classlist = idclass.ToString() + ", " +
                LDB.SelectStringValue("Select ChildrenList from mClass where IDClass = " + idclass);
            DataTable tblp = LDB.SelectTableQuery(
" Select [mTable].TableName, [mField].FieldName, [mField].IDField, [mField].IDParent, [TKeyField].FieldName as PKeyField, [mMember].MemberName  from (([mMember]  left join [mField] on [mMember].IDField=[mField].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable)  left join [mField] as TKeyField on ([mTable].IDTable=[TKeyField].IDTable and [TKeyField].FieldType=0)  where [mMember].IDClass in (" + classlist + ") and [mField].IDParent=" + idparentfield
                );

            //table.Field (pkeyfield), идентификатор поля
            foreach (DataRow rw in tblp.Rows)
            {
                Table = (string)rw["TableName"];
                Field = (string)rw["FieldName"];
                PKeyField = (string)rw["PKeyField"];
                MemberName = (string)rw["MemberName"];
                IDField = (int)rw["IDField"];
                IDParent = (int)rw["IDParent"];
            }
        }
        /*************************** SQLExpression ********************************/
        public string KeyExpr
        {
            // The setter discards assignments. The expression is built fresh from Table and
            // PKeyField on every read.
            get { return "[" + this.Table + "].[" + this.PKeyField + "]"; }
            set {  }
        }
        public string FieldExpr
        {
            get { return "[" + this.Table + "].[" + this.Field + "]"; }
            set { }
        }

    }
}
