/*
 * Loads metadata entities (classes, members, member contents, bounds, enum items, domains, fields,
 * tables, data types and indexes) from the local database held in mdb, and keeps each one in a
 * static Instances cache for its type. Each FindInstance scans its cache and, on a miss, runs the
 * constructor, which reads the row by id and often loads related objects through their own
 * FindInstance, so one lookup can pull in a chain of objects. Most types can update or insert into
 * the local metabase and insert a copy into a remote SqlServerDatabase. The static helpers walk
 * the IDParent hierarchy in mClass to build comma-separated class id lists, levels and caption
 * paths, and store them back in mClass. Other helpers turn values and defaults into SQL text, and
 * Reference assembles lookup queries for reference and enumeration members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixtario.DataBase;
using System.Data;
using System.Windows.Forms;

namespace Ixtario.MetaData
{
    /// <summary>
    /// Класс, описывающий сущность метаданных
    /// </summary>
    public static class Metadata
    {
        /// <summary>
        ///  Ключ для сжатия и декомпрессии строк в приложении
        /// </summary>
        public static byte[] DefEncrKey = new byte[128];
        /// <summary>
        /// Shared by the constructors, the Save methods without a database argument, the expression
        /// properties and most static helpers, all of which dereference it directly, so it must be
        /// assigned before any of them runs.
        /// </summary>
        public static AccessDatabase mdb;//локальная БД, в которой храняться метаданные
        /// <summary>
        /// Описание класса
        /// </summary>
        public class ClassData
        {
            /// <summary>
            /// ClassType is compared with MCLASSTYPES.ECTAbstract in NormalizeClassIdString and
            /// GetChildrenDiapason: only values greater than it count as non-abstract classes
            /// there, and SetClassAttributes refreshes only rows with ClassType above 0 when it
            /// walks all classes.
            /// </summary>
            public int IDClass, IDParent, IDTable, ClassType;//Тип сущности
            public string ClassName, ClassCaption, ClassDescription;
            public int ClassLevel;
            /// <summary>
            /// Copied from mClass when the object is built and never changed afterwards;
            /// SetClassAttributes keeps the stored columns up to date. They are spliced straight
            /// into SQL IN lists, so callers substitute "0" when a list is empty to keep the list
            /// from ending in a bare comma.
            /// </summary>
            public readonly string ParentList, ChildrenList;//Список родителей и детей. Разделитель - запятая. Без пробелов
            public static String ClassQuery;//Запрос к таблицам метаданных для извлечения точной информации о сущностях
            public string ClassPath;//строка описания данных типа "ТипДокумента->Документ->Входящий документ"
            /// <summary>
            /// Becomes true only when the row's IDEntity equals its own IDClass; GetEntityID then
            /// returns this class's own id without querying ancestors.
            /// </summary>
            public bool IsSuperclass = false;
            /// <summary>
            /// Not filled by the constructor; the _ParentClass property looks the parent up through
            /// the cache instead.
            /// </summary>
            public ClassData ParentClass; //Ссылка на родительский класс 
            public TableData MyTable;
            public RequiredClassFields ReqFields;
            /// <summary>
            /// Stays null until CreateMemContentsList runs, so callers must build it before reading
            /// it.
            /// </summary>
            public List<ContentData> MemContents;
            /// <summary>
            /// Конструктор класса
            /// </summary>
            /// <param name="ID">Передаваемый ID сущности</param>
            public ClassData(int ID, bool compilationregime = false)
            {
                // These defaults remain when no mClass row matches the id, so the object then has
                // IDClass 0 and empty texts. FindInstance still caches it under that 0.
                IDClass = 0;
                IDParent = 0;
                IDTable = 0;
                ClassType = 0;
                ClassName = "";
                ClassCaption = "";
                ClassDescription = "";
                 ClassLevel = 0;
                ParentList = "";
                ChildrenList = "";
                ClassPath = "";
                // The id comes from an int, so only one row can match the key; the loop simply
                // copies whatever row came back.
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mClass] where IDClass=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDClass = (int)dr["IDClass"];
                    IDParent = (int)dr["IDParent"];
                    IDTable = (int)dr["IDTable"];
                    ClassType = (int)dr["ClassType"];
                    // The text columns read with a plain cast must not be DBNull, because casting
                    // DBNull.Value to String throws InvalidCastException; only ChildrenList,
                    // ParentList and ClassPath are checked for null below.
                    ClassName = (String)dr["ClassName"];
                    ClassCaption = (String)dr["ClassCaption"];
                    ClassDescription = (String)dr["ClassDescription"];
                    ClassLevel = (int)dr["ClassLevel"];
                    if (dr["ChildrenList"] != DBNull.Value)
                    {
                        ChildrenList = (String)dr["ChildrenList"];
                    }
                    if (dr["ParentList"] != DBNull.Value)
                    {
                        ParentList = (String)dr["ParentList"];
                    }
                    if (dr["ClassPath"] != DBNull.Value)
                    {
                        ClassPath = (String)dr["ClassPath"];
                    }
                    // Marks a class whose IDEntity points at itself. SaveClass writes IDEntity
                    // from GetEntityID, which returns the class's own id for such classes.
                    if ((int)dr["IDEntity"] == (int)dr["IDClass"])
                    {
                        IsSuperclass = true;
                    }
                }
                // MyTable is loaded only for a positive IDTable and stays null otherwise, so code
                // reading MyTable must allow for that.
                if (IDTable > 0)
                {
                    MyTable = TableData.FindInstance(IDTable);
                }
                // ReqFields is created for every constructed class, even when the row was missing,
                // and uses the cached ParentList, which can be stale until SetClassAttributes
                // refreshes mClass.
                ReqFields = new RequiredClassFields(mdb, IDClass, ParentList);
            }
            /// <summary>
            /// Fills MemContents with one ContentData per member declared on this class or any
            /// ancestor in ParentList, skipping members of MemberType 5. Members are ordered
            /// ancestor-first by the owner's ClassLevel, then by role, type, index, id and
            /// reference. For each member the content row comes from the deepest class that has
            /// one, so a subclass's content overrides an inherited one.
            /// </summary>
            public void CreateMemContentsList()
            {
                MemContents = new List<ContentData>();
                // An empty ParentList would leave "in(7,)" in the query. With "0" a root class 7
                // gives "in(7,0)", and class 7 with ParentList "3,1" gives "in(7,3,1)".
                string parents = (ParentList.Length > 0) ? ParentList : "0";
                DataTable dt = mdb.SelectTableQuery(
                            " Select [mMember].* from [mMember] left join [mClass] as PrClass " +
                                    " on [mMember].IDClass=PrClass.IDClass " +
                                    " where [mMember].MemberType<>5 and [mMember].IDClass in(" +IDClass+
                                    "," + parents+ ") order by PrClass.ClassLevel, [mMember].MemberRole, [mMember].MemberType, [mMember].MemberIndex, [mMember].IDMember, " +
                                    " [mMember].Reference asc");
                
                // tc is reused for each member to hold the chosen IDContent.
                int tc;
                foreach (DataRow dr in dt.Rows)
                {
                    // Top 1 with ClassLevel descending picks the content of the most derived
                    // class. For example, if member 40 has content rows for class 3 (level 1) and
                    // class 7 (level 2), the row for class 7 is chosen.
                    tc = mdb.SelectScalarValue(
                       " Select Top 1 [mContent].IDContent  from [mContent] left join [mClass] as OvClass " +
                       " on [mContent].IDClass=OvClass.IDClass " +
                       " where [mContent].IDClass in(" + IDClass+ 
                               "," + parents+ ") and [mContent].IDMember = " +(int)dr["IDMember"] +
                               " order by OvClass.ClassLevel desc");
                    // Each content comes through the shared cache, so two classes whose members
                    // resolve to the same IDContent share one ContentData object.
                    MemContents.Add(ContentData.FindInstance(tc));
                    // When the lookup yields -1, the ContentData built for it has no matching row,
                    // default values and a null MyMember. The member is attached here so the
                    // _Member... properties still work for that entry.
                    if (tc == -1) MemContents[MemContents.Count - 1].MyMember = MemberData.FindInstance((int)dr["IDMember"]);
                }
            }

            /// <summary>
            /// Saves to the local metabase. IDClass 0 means a new class: it is inserted, otherwise
            /// the row with this IDClass is updated. Either way ClassLevel and member indexes of
            /// the whole tree are recomputed through SetClassesLevel(0, 0). The cached
            /// ChildrenList, ParentList and ClassPath columns are not written here;
            /// SetClassAttributes maintains them. Returns the id, or 0 when the update matched no
            /// row.
            /// </summary>
            public int SaveClass()
            {
                String SqlStr;
                if (IDClass == 0)
                {
                    // The next id is taken as one above the current maximum. It is used in the
                    // Insert text, and the value returned by ExecuteInsertCommand then replaces
                    // it.
                    IDClass = mdb.SelectScalarValue("Select Max(IDClass)+1 from [mClass]");
                    // GetEntityID runs while the new row is not yet in mClass, so for a class that
                    // is not a superclass it finds no parents and returns 0.
                    SqlStr = "Insert into [mClass] (IDClass, IDParent, [IDEntity], IDTable, ClassType, ClassName, ClassCaption, ClassDescription)  values (" +
                        IDClass + "," + IDParent + "," + GetEntityID() + "," + IDTable + ", " + ClassType +
                        ",'" + EscapeSql(ClassName) + "','" + EscapeSql(ClassCaption) + "','" + EscapeSql(ClassDescription) + "')";
                    IDClass = mdb.ExecuteInsertCommand(SqlStr, "[mClass]", "IDClass");
                    // Starting from classes with IDParent 0 at level 0, so a new class gets its
                    // level only through this full walk.
                    Metadata.SetClassesLevel(0, 0);
                    return IDClass;
                }
                SqlStr = "Update [mClass] set IDParent=" + IDParent + ", " +
                         "[IDEntity]=" + GetEntityID() + ", IDTable=" + IDTable + ", ClassType=" + ClassType +
                         ", ClassName='" + EscapeSql(ClassName) + "', ClassCaption='" + EscapeSql(ClassCaption) + 
                         "', ClassDescription='" + EscapeSql(ClassDescription) + 
                         "'  where IDClass=" + IDClass;
                // ExecuteUpdateCommand's result is compared with 0 as an affected-row count; 0
                // rows means no class with this IDClass, and the caller then gets 0.
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    Metadata.SetClassesLevel(0, 0);
                    return IDClass;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные класса в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDClass элемента</returns>
            public int SaveClass(SqlServerDatabase db)
            {
                // Copies the class to the remote metabase as a plain insert that keeps the local
                // IDClass and also carries ClassLevel, ChildrenList, ParentList and ClassPath,
                // which the local insert leaves to the maintenance helpers. IDEntity is recomputed
                // from the local database through GetEntityID.
                String SqlStr = "Insert into [mClass] (IDClass, IDParent, " +
            "[IDEntity], IDTable, ClassType, ClassName, ClassCaption, ClassDescription, ClassLevel, ChildrenList, ParentList, ClassPath) " +
                    "  values (" + IDClass + "," + IDParent + "," + GetEntityID() + "," + IDTable + ", " + ClassType +
                    ",'" + EscapeSql(ClassName) + "','" + EscapeSql(ClassCaption) + "','" + EscapeSql(ClassDescription) + "'," + ClassLevel + ",'" + ChildrenList + "','" + ParentList + "','" + EscapeSql(ClassPath) + "')";
                // IDClass is replaced by whatever the remote insert returns, so the local object
                // takes on the remote id.
                IDClass = db.ExecuteInsertCommand(SqlStr, "[mClass]", "IDClass");
                return IDClass;
            }
            /// <summary>
            /// Returns the entity id written into mClass.IDEntity: the own id for a superclass;
            /// otherwise the value read from the query over this class's ancestors ordered by
            /// ClassLevel descending, or 0 when that value is not positive. The ancestor list comes
            /// from GetParentList, walking IDParent live rather than using the cached ParentList.
            /// For 9 → 7 → 3 it is "7,3"; for a root class it is "0".
            /// </summary>
            public int GetEntityID()
            {
                if (this.IsSuperclass)
                {
                    return this.IDClass;
                }
                int classid = mdb.SelectScalarValue("Select IDClass from [mClass] where IDClass in (" + GetParentList(IDClass, "") + ") order by ClassLevel desc");
                if (classid > 0)
                {
                    return classid;
                }
                return 0;
            }
            /// <summary>
            /// Linear search of the cache by IDClass. On a miss a new ClassData is built from the
            /// database and appended, so repeated lookups of the same id return the same object.
            /// Only id is used for the lookup, and fulldata is handed to the constructor.
            /// </summary>
            public static ClassData FindInstance(int id, ClassData parent = null, bool fulldata = false)
            {
                foreach (ClassData cd in ClassData.Instances)
                {
                    if (cd.IDClass == id)
                        return cd;
                }
                // если такого класса нет, то добавим новый
                ClassData.Instances.Add(new ClassData(id, fulldata));
                return ClassData.Instances[ClassData.Instances.Count - 1];
            }
            /// <summary>
            /// Class-level query text: stored in mExpression with ExpressionType 0 and IDMember 0.
            /// Reading goes through GetSqlQuery without trimming; writing ignores blank input and
            /// upserts with ExpressionNumber 0 through WriteSqlString.
            /// </summary>
            public string _SqlQuery
            {
                get
                {
                    return GetSqlQuery();
                }
                set
                {
                    // A blank or whitespace-only value leaves the stored expression unchanged, so
                    // this setter cannot clear an expression.
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, 0, 0, 0, value.ToString().Trim());
                }
            }
            /// <summary>
            /// Every read queries mdb; nothing is cached on the object.
            /// </summary>
            public string GetSqlQuery()
            {
                return mdb.SelectStringValue("Select Expression from [mExpression] where ExpressionType="
                    + 0 + " and IDClass=" + IDClass + " and IDMember=0");
            }
            /// <summary>
            /// Same storage scheme as _SqlQuery but with ExpressionType 4, and the stored text is
            /// trimmed by the SQL Trim function when read.
            /// </summary>
            public string _SqlNew
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 4 + " and IDClass=" + IDClass + " and IDMember=0");
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, 0, 4, 0, value.ToString().Trim());
                }
            }
            /// <summary>
            /// Same storage scheme with ExpressionType 7.
            /// </summary>
            public string _SqlIndexedView
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 7 + " and IDClass=" + IDClass + " and IDMember=0");
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, 0, 7, 0, value.ToString().Trim());
                }
            }
            /// <summary>
            /// Resolves IDParent through the cache on every read. For a root class IDParent is 0,
            /// so this returns a ClassData built for id 0, which has default fields unless mClass
            /// really has a row with id 0. The setter does nothing.
            /// </summary>
            public ClassData _ParentClass
            {
                get
                {
                    return ClassData.FindInstance(IDParent);
                }
                set { }
            }
            /// <summary>
            /// Shared cache for all ClassData lookups. Nothing in this class removes entries, so an
            /// object keeps the values read when it was first loaded until its fields are changed
            /// in code.
            /// </summary>
            public static List<ClassData> Instances = new List<ClassData>();
        }
        /// <summary>
        /// One member row of mMember. The constructor loads the row and, through the caches, the
        /// owning class, domain, field and referenced class. SaveMember writes to the local
        /// metabase, and the overload copies it to a remote one.
        /// </summary>
        public class MemberData
        {
            /// <summary>
            /// IsVirtual is an int flag stored as read and written back as a number.
            /// </summary>
            public int IDMember, IDClass, IDDomain, 
                IDField, MemberType, MemberRole, MemberLevel, IsVirtual;
            public int MemberIndex;
            /// <summary>
            /// Reference holds the id of the class the member points to; when positive, the
            /// constructor loads that class into ReferenceClass.
            /// </summary>
            public int IsHidden, UpdateTime, Reference, Relation;
            public string MemberName, MemberCaption, MemberDescription, ServerFormat, AccessFormat;
            public ClassData MyClass = null;
            public DomainData MyDomain = null;
            public FieldData MyField = null;
            public ClassData ReferenceClass = null;
            public MemberData(int ID)
            {
                IDMember = 0;
                IDClass = 0;
                IDDomain = 0;
                IDField = 0;
                IsVirtual = 0;
                MemberName = "";
                MemberCaption = "";
                MemberDescription = "";
                ServerFormat = "";
                AccessFormat = "";
                // When no row matches, the member keeps these defaults: a public column member
                // with id 0.
                MemberType = (int)MEMTYPES.ETColumn;
                MemberRole = (int)MEMROLES.ERPublic;
                MemberLevel = 0;
                MemberIndex = 0;
                IsHidden = 0;
                UpdateTime = 0;
                Reference = 0;
                Relation = 0;
                // The row values replace the defaults field by field; ServerFormat and
                // AccessFormat are the only columns checked for DBNull.
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mMember] where IDMember=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDMember = (int)dr["IDMember"];
                    IDClass = (int)dr["IDClass"];
                    IDDomain = (int)dr["IDDomain"];
                    IDField = (int)dr["IDField"];
                    IsVirtual = (int)dr["IsVirtual"];
                    MemberName = (String)dr["MemberName"];
                    MemberCaption = (String)dr["MemberCaption"];
                    MemberDescription = (String)dr["MemberDescription"];
                    MemberType = (int)dr["MemberType"];
                    MemberRole = (int)dr["MemberRole"];
                    MemberLevel = (int)dr["MemberLevel"];
                    MemberIndex = (int)dr["MemberIndex"];
                    IsHidden = (int)dr["IsHidden"];
                    UpdateTime = (int)dr["UpdateTime"];
                    Reference = (int)dr["Reference"];
                    Relation = (int)dr["Relation"];
                    if (dr["ServerFormat"] != DBNull.Value) ServerFormat = (String)dr["ServerFormat"];
                    if (dr["AccessFormat"] != DBNull.Value) AccessFormat = (String)dr["AccessFormat"];
                }
                // Each linked object is loaded only for a positive id. A member can therefore
                // cause loads of its class (with its table and ReqFields), domain (with its data
                // type), field (with its table, domain and parent field) and referenced class.
                if (IDClass > 0)
                {
                    MyClass = ClassData.FindInstance(IDClass);
                }
                if (IDDomain > 0)
                {
                    MyDomain = DomainData.FindInstance(IDDomain);
                }
                if (IDField > 0)
                {
                    MyField = FieldData.FindInstance(IDField);
                }
                if (Reference > 0)
                {
                    ReferenceClass = ClassData.FindInstance(Reference);
                }
            }
            /// <summary>
            /// Сохраняет данные свойства в локальной метабазе
            /// </summary>
            /// <returns>IDMember элемента или 0, если нет</returns>
            public int SaveMember()
            {
                // IDMember 0 inserts a new row with id Max(IDMember)+1, replaced by the value
                // ExecuteInsertCommand returns; otherwise the row is updated. Neither branch
                // writes MemberLevel or MemberIndex; SetPropertiesIndex renumbers MemberIndex.
                // Returns the id, or 0 when the update matched no row.
                String SqlStr;
                if (IDMember == 0)
                {
                    IDMember = mdb.SelectScalarValue("Select Max(IDMember)+1 from [mMember]");
                    SqlStr = "Insert into [mMember] (IDMember, IDClass, IDDomain, IDField, "
                    + " IsVirtual, MemberName, MemberCaption, MemberDescription, MemberType, "
                    + " MemberRole,  IsHidden, UpdateTime, Reference, Relation,ServerFormat, AccessFormat) "
                    + "  values (" + IDMember + "," + IDClass + "," + IDDomain + "," + IDField + ", " + IsVirtual
                    + ",'" + EscapeSql(MemberName) + "','" + EscapeSql(MemberCaption) + "','" + EscapeSql(MemberDescription) + "'," + MemberType
                    + "," + MemberRole + "," + IsHidden + "," + UpdateTime + "," + Reference + "," + Relation + ",'" + ServerFormat.Replace("'", "''") + "','" + AccessFormat.Replace("'", "''") + "')";
                    IDMember = mdb.ExecuteInsertCommand(SqlStr, "[mMember]", "IDMember");
                    return IDMember;
                }
                SqlStr = "Update [mMember] set IDClass=" + IDClass + ", "
                + "IDDomain=" + IDDomain + ", IDField=" + IDField + ", IsVirtual=" + IsVirtual + ", "
                + "MemberName='" + EscapeSql(MemberName) + "', MemberCaption='" + EscapeSql(MemberCaption) + "', MemberDescription='"
                + EscapeSql(MemberDescription) + "', MemberType=" + MemberType + ", MemberRole=" + MemberRole
                + ", IsHidden=" + IsHidden + ", UpdateTime=" + UpdateTime + ", Reference=" + Reference + ", Relation=" + Relation + ", ServerFormat='" + ServerFormat.Replace("'", "''") + "', AccessFormat='" + AccessFormat.Replace("'", "''") + "'";
                SqlStr += " where IDMember=" + IDMember;

                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDMember;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные свойства в удалённой метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDMember элемента или 0, если нет</returns>
            public int SaveMember(SqlServerDatabase db)
            {
                // Remote copy: a plain insert that keeps the local IDMember and, unlike the local
                // save, also writes MemberLevel and MemberIndex. The returned value replaces
                // IDMember.
                String SqlStr;
                SqlStr = "Insert into [mMember] (IDMember, IDClass, IDDomain, IDField, "
                + " IsVirtual, MemberName, MemberCaption, MemberDescription, MemberType, "
                + " MemberRole, MemberLevel, MemberIndex, IsHidden, UpdateTime, Reference, Relation,ServerFormat, AccessFormat) "
                + "  values (" + IDMember + "," + IDClass + "," + IDDomain + "," + IDField + ", " + IsVirtual
                + ",'" + EscapeSql(MemberName) + "','" + EscapeSql(MemberCaption) + "','" + EscapeSql(MemberDescription) + "'," + MemberType
                + "," + MemberRole + "," + MemberLevel + "," + MemberIndex + "," + IsHidden + "," + UpdateTime + "," + Reference + "," + Relation + ",'" + ServerFormat.Replace("'", "''") + "','" + AccessFormat.Replace("'", "''") + "')";
                IDMember = db.ExecuteInsertCommand(SqlStr, "[mMember]", "IDMember");
                return IDMember;
           }
            /// <summary>
            /// Linear search of the member cache. On a miss it builds the member, which can load
            /// its class, domain, field and referenced class, and appends it.
            /// </summary>
            public static MemberData FindInstance(int id)
            {
                foreach (MemberData md in MemberData.Instances)
                {
                    if (md.IDMember == id)
                        return md;
                }
                // если такого класса нет, то добавим новый
                MemberData.Instances.Add(new MemberData(id));
                return MemberData.Instances[MemberData.Instances.Count - 1];
            }
            //Хранит имя владельца данного элемента
            //Используется при создании команд для таблиц на сервере!!!
            public string _OwnerName
            {
                // Name of the key member from this member's mDependence row with the highest
                // Index. The right join keeps dependence rows without a matching member, and a
                // null result is turned into "" so callers can test Length. The setter does
                // nothing.
                get
                {
                    string name = mdb.SelectStringValue("SELECT TOP 1 mMember.MemberName FROM mMember " +
                                           "RIGHT JOIN mDependence ON mMember.IDMember = mDependence.IDKey " +
                                           "WHERE mDependence.IDMember=" + IDMember + " ORDER BY mDependence.Index desc;");
                    if (name == null) return "";
                    return name;
                }
                set
                {
                    // ничего не делаем
                }
            }

            //Хранит имя зависимости данного элемента
            //Используется при создании команд для таблиц на сервере!!!
            public string _DependenceName
            {
                get
                {
                    // Same lookup as _OwnerName but only for rows with a negative Index, taking
                    // the lowest one. Reference tests this for a non-empty value before it builds
                    // a dependence restriction.
                    string name = mdb.SelectStringValue("SELECT TOP 1 mMember.MemberName FROM mMember " +
                                            "RIGHT JOIN mDependence ON mMember.IDMember = mDependence.IDKey " +
                                            "WHERE Index<0 and mDependence.IDMember=" + IDMember + " ORDER BY mDependence.Index asc;");
                    if (name == null) return "";
                    return name;
                }
                set
                {
                    // ничего не делаем
                }
            }

            //Хранит валидное имя свойства
            public string _ValidMemberCaption
            {
                // Replaces space, slash, backslash, pipe, minus, plus, star, comma and semicolon
                // with underscores and appends one more underscore; other characters are kept.
                // Example: "Net+Tax, %" becomes "Net_Tax__%_". The setter does nothing.
                get
                {
                    return MemberCaption.Replace(" ", "_").Replace("/", "_").Replace("\\", "_")
                        .Replace("|", "_").Replace("-", "_").Replace("+", "_").Replace("*", "_")
                        .Replace(",", "_").Replace(";", "_")+"_";
                }
                set
                {
                    // ничего не делаем
                }
            }

            /// <summary>
            /// Shared member cache; entries are never removed here.
            /// </summary>
            public static List<MemberData> Instances = new List<MemberData>();
        }
        /// <summary>
        /// Binds a member to a class in mContent, with its initialization, interface and notation
        /// codes, default text and definition. The _Member... and _Field... properties read through
        /// MyMember, and the expression properties use the (IDClass, IDMember) pair as their key in
        /// mExpression.
        /// </summary>
        public class ContentData
        {
            public int IDContent, IDMember, IDClass, Initialization, Interface, Notation;
            public string Default, Definition;
            public MemberData MyMember = null;
            public ClassData MyClass = null;
            /// <summary>
            /// MyReference is not assigned by the constructor.
            /// </summary>
            public Reference MyReference = null;
            /// <summary>
            /// Конструктор для ContentData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый на основе заданного id, добавляет в Instances и возвращает 
            /// созданный экземпляр.
            /// </summary>
            public ContentData(int ID)
            {
                // With no matching row these defaults remain: Interface 1, and Default is the
                // literal text "Null" rather than an empty string.
                IDContent = 0;
                IDMember = 0;
                IDClass = 0;
                Initialization = 0;
                Interface = 1;
                Notation = 0;
                Default = "Null";
                Definition = "";

                DataTable dt = mdb.SelectTableQuery("Select * from [mContent] where IDContent=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDContent = (int)dr["IDContent"];
                    IDMember = (int)dr["IDMember"];
                    IDClass = (int)dr["IDClass"];
                    Initialization = (int)dr["Initialization"];
                    Interface = (int)dr["Interface"];
                    Notation = (int)dr["Notation"];
                    // Default is cast without a DBNull check, so the column must hold text;
                    // Definition is the only column checked.
                    Default = (String)dr["Default"];
                    if (dr["Definition"] != DBNull.Value) Definition = (String)dr["Definition"];
                }
                // Each link is loaded only for a positive id. A content without a member keeps
                // MyMember null, and the _Member... and _Field... properties below dereference it,
                // so such an object needs MyMember attached first, as CreateMemContentsList does.
                if (IDClass > 0)
                {
                    MyClass = ClassData.FindInstance(IDClass);
                }
                if (IDMember > 0)
                {
                    MyMember = MemberData.FindInstance(IDMember);
                }
            }
            /// <summary>
            /// Сохраняет данные свойства класса в локальной метабазе
            /// </summary>
            /// <returns>IDContent элемента или 0, если нет</returns>
            public int SaveContent()
            {
                // Unlike class and member saves, no id is computed for a new content; the value
                // ExecuteInsertCommand returns becomes IDContent. Apostrophes in Default and
                // Definition are doubled so the literals stay closed. Returns the id, or 0 when
                // the update matched no row.
                String SqlStr;
                if (IDContent == 0)
                {
                    SqlStr = "Insert into [mContent] (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) "
                    + "  values (" + IDMember + "," + IDClass + "," + Initialization + "," + Interface + "," + Notation + ",'" + Default.Replace("'", "''") + "','" + Definition.Replace("'", "''") + "')";
                    IDContent = mdb.ExecuteInsertCommand(SqlStr, "[mContent]", "IDContent");
                    return IDContent;
                }
                SqlStr = "Update [mContent] set IDMember=" + IDMember + ",  IDClass=" + IDClass + ", "
                + "Initialization=" + Initialization + ",  Interface=" + Interface + ", Notation=" + Notation
                + ", [Default]='" + Default.Replace("'", "''") + "', [Definition]='" + Definition.Replace("'", "''") + "' where IDContent=" + IDContent;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDContent;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные свойства класса в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDContent элемента</returns>
            public int SaveContent(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDContent in the insert; the returned value then
                // replaces it.
                String SqlStr = "Insert into [mContent] (IDContent, IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) "
                + "  values (" + IDContent + "," + IDMember + "," + IDClass + "," + Initialization + "," + Interface + "," + Notation + ",'" + Default.Replace("'", "''") + "','" + Definition.Replace("'", "''") + "')";
                IDContent = db.ExecuteInsertCommand(SqlStr, "[mContent]", "IDContent");
                return IDContent;
            }
            /// <summary>
            /// Метод поиска экземпляра класса ContentData
            /// </summary>
            /// <param name="id">Передаваемый ID свойства класса- IDContent</param>
            /// <returns>Ссылку на объект свойства класса</returns>
 
            public static ContentData FindInstance(int id)
            {
                // Linear cache search by IDContent. On a miss the new object is built and
                // appended, which also loads its class and member through their caches.
                foreach (ContentData ed in ContentData.Instances)
                {
                    if (ed.IDContent == id)
                        return ed;
                }
                // если такого класса нет, то добавим новый
                ContentData.Instances.Add(new ContentData(id));
                return ContentData.Instances[ContentData.Instances.Count - 1];
            }
            /// <summary>
            /// Initialization expression for this member in this class: mExpression rows with
            /// ExpressionType 31, read trimmed, written through WriteSqlString with
            /// ExpressionNumber 0, blank input ignored.
            /// </summary>
            public string _InitFunction
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 31 + " and IDClass=" + IDClass + " and IDMember=" + IDMember);
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, IDMember, 31, 0, value.ToString().Trim());
                }
            }

            /// <summary>
            /// Same scheme with ExpressionType 30.
            /// </summary>
            public string _CheckFunction
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 30 + " and IDClass=" + IDClass + " and IDMember=" + IDMember);
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, IDMember, 30, 0, value.ToString().Trim());
                }
            }

            /// <summary>
            /// Member-level query text, ExpressionType 0 keyed by both IDClass and IDMember;
            /// ClassData._SqlQuery uses the same type with IDMember 0.
            /// </summary>
            public string _SqlQuery
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 0 + " and IDClass=" + IDClass + " and IDMember=" + IDMember);
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, IDMember, 0, 0, value.ToString().Trim());
                }
            }

            /// <summary>
            /// Same scheme with ExpressionType 5.
            /// </summary>
            public string _SqlRestriction
            {
                get
                {
                    return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="
                        + 5 + " and IDClass=" + IDClass + " and IDMember=" + IDMember);
                }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    WriteSqlString(IDClass, IDMember, 5, 0, value.ToString().Trim());
                }
            }

            /// <summary>
            /// Null when the member has no field. A null MyMember throws before the check, so this
            /// needs MyMember set.
            /// </summary>
            public string _FieldName
            {
                get
                {
                    if (MyMember.MyField != null)
                        return MyMember.MyField.FieldName;
                    else
                        return null;
                }
                set { }
            }

            /// <summary>
            /// Builds a bracketed column reference such as "[tDoc].[DocDate]". Reference uses it as
            /// the right side of its join conditions. It needs the field's MyTable to be loaded.
            /// </summary>
            public string _FieldExpression
            {
                get
                {
                    if (MyMember.MyField != null)
                        return "["+MyMember.MyField.MyTable.TableName+"].["+MyMember.MyField.FieldName+"]";
                    else
                        return null;
                }
                set { }
            }

            /// <summary>
            /// Field's table name, or null when the member has no field.
            /// </summary>
            public string _TableName
            {
                get
                {
                    if (MyMember.MyField != null)
                        return MyMember.MyField.MyTable.TableName;
                    else
                        return null;
                }
                set { }
            }

            /// <summary>
            /// The _Member... properties pass through to MyMember and ignore writes, so edits must
            /// go to the MemberData object.
            /// </summary>
            public string _MemberName
            {
                get
                {
                    return MyMember.MemberName;
                }
                set { }
            }

            public string _MemberCaption
            {
                get
                {
                    return MyMember.MemberCaption;
                }
                set { }
            }

            public string _MemberDescription
            {
                get
                {
                    return MyMember.MemberDescription;
                }
                set { }
            }

            public int _MemberType
            {
                get
                {
                    return MyMember.MemberType;
                }
                set { }
            }

            public int _MemberRole
            {
                get
                {
                    return MyMember.MemberRole;
                }
                set { }
            }

            /// <summary>
            /// Needs MyMember.MyDomain, which is null for a member with IDDomain 0.
            /// </summary>
            public int _DataFormat
            {
                get
                {
                    return MyMember.MyDomain.DataFormat;
                }
                set { }
            }

            /// <summary>
            /// Runs a new query on every read, so it reflects mBound as it is now rather than the
            /// BoundData cache.
            /// </summary>
            public DataTable _Bounds
            {
                get
                {
                    return mdb.SelectTableQuery("Select Minimum, Maximum, Increment from mBound where IDContent = " + IDContent);
                }
                set { }
            }

            /// <summary>
            /// True when any index of this content's own IDClass lists the member among its items;
            /// ancestor classes are not checked. The where clause on mIndex drops unmatched rows of
            /// the left join.
            /// </summary>
            public bool IsIndexItem()
            {
                if (mdb.SelectScalarValue(" Select Count(*) from [mIndexItem] left join [mIndex] " +
                                           " on [mIndex].IDIndex=[mIndexItem].IDIndex " +
                                            " where [mIndex].IDClass =" + IDClass + " and [mIndexItem].IDMember=" + IDMember) > 0
                )
                    return true;
                else
                    return false;
            }
            /// <summary>
            /// True when any index with Unique above 0, owned by this member and declared on this
            /// class or one of its ancestors, exists. An empty ParentList is replaced by "0" to
            /// keep the IN list valid, and MyClass must be loaded.
            /// </summary>
            public bool IsUniqueIndex()
            {
                if (mdb.SelectScalarValue(" Select Count(*) from [mIndex] where [mIndex].Unique>0 and [mIndex].IDClass in (" + IDClass.ToString() + ", " +
                      (MyClass.ParentList.Length > 0 ? MyClass.ParentList : "0") + ") and [mIndex].IDMember=" + IDMember) > 0
                )
                    return true;
                else
                    return false;
            }
            /// <summary>
            /// Takes the indexes whose owning IDMember is this member, and from the items of those
            /// that are unique picks a member whose MemberType is 2. Returns it through the member
            /// cache, or null when the query gives no positive id.
            /// </summary>
            public MemberData GetUniqueIndexOwner()
            {
                int tc = mdb.SelectScalarValue(" Select mMember.IDMember from ([mIndexItem] inner join [mIndex] " +
                                           " on [mIndex].IDIndex=[mIndexItem].IDIndex) left join mMember " +
                                           " on [mMember].IDMember=[mIndexItem].IDMember" +
                                            " where [mMember].MemberType=2 and [mIndex].Unique>0 and [mIndexItem].IDIndex in" +
                                            "(Select IDIndex from [mIndex] where IDMember="+IDMember+")");
                if (tc > 0)
                    return MemberData.FindInstance(tc);
                return null;

            }
            /// <summary>
            /// Shared content cache; entries are never removed here.
            /// </summary>
            public static List<ContentData> Instances = new List<ContentData>();
        }
        /// <summary>
        /// Класс, определяющий условия выбора дочерних сущностей при ограничении свойства типом
        /// </summary>
        public class Reference
        {
            public string SqlQuery = "", SqlJoin = "", SqlShort = "", SqlCheck = "", SqlInit = "";
            /// <summary>
            /// One subquery per bound whose Maximum exceeds its Minimum; each is also appended to
            /// SqlQuery as a "not in" condition.
            /// </summary>
            public List<string> InQuery = new List<string>();
            /// <summary>
            /// Starts at "0" so the "not in(...)" list built by the enumeration constructor always
            /// has a first element.
            /// </summary>
            string boundlist = "0";
            string restriction="";
            public Reference(ClassData RefClass, ContentData Content)
            {
                // Collects the content rows of this member in its class and ancestors, ordered by
                // the level of the referenced class. Their bounds decide which classes of RefClass
                // may be referenced and which targets are already used up. classstr accumulates
                // the allowed class ids.
                string classstr = "";
                DataTable dt = mdb.SelectTableQuery(
                    " Select [mContent].IDContent, [mMember].Reference, [mMember].Relation, [mContent].IDClass, MemberName " +
                        " from ([mContent] left join [mMember] on [mMember].IDMember=[mContent].IDMember) " +
                        " left join [mClass] on [mMember].Reference=[mClass].IDClass " +
                        " where [mContent].IDMember=" + Content.IDMember + " and [mContent].IDClass in(" +
                        Content.MyClass.IDClass + ", " + (Content.MyClass.ParentList.Length > 0 ? Content.MyClass.ParentList : "0") +") " +
                        " order by mClass.ClassLevel ");
                // For each content, its bounds are read together with cl, the bound's Restriction
                // class id joined by the & operator to that class's ChildrenList. For example,
                // Restriction 12 with children "14,15" gives "12, 14,15".
                foreach (DataRow dr in dt.Rows)
                {
                    DataTable odt = mdb.SelectTableQuery(
                        " Select [mBound].Maximum, [mBound].Minimum, [mBound].Restriction, [mClass].IDClass & ', ' & [mClass].ChildrenList as cl " +
                            " from [mBound] left join [mClass] on [mBound].Restriction=[mClass].IDClass " +
                            " where [mBound].IDContent=" + dr["IDContent"] +
                            " order by mClass.ClassLevel ");
                    foreach (DataRow odr in odt.Rows)
                    {
                        // A Restriction of 0 or less adds no classes, so with no restricting bound
                        // at all the allowed classes fall back to the referenced class's own tree
                        // below.
                        if ((int)odr["Restriction"] > 0)
                        {
                            if (classstr.Length > 0) classstr += ", ";
                            classstr += odr["cl"].ToString();
                            // Only when Maximum exceeds Minimum: the subquery groups the member's
                            // values over child entities of the content's class tree whose target
                            // lies in the restricted classes, and keeps values used exactly
                            // Maximum times. With Maximum 3, a target already referenced three
                            // times is excluded from the list.
                            if ((int)odr["Maximum"] > (int)odr["Minimum"])
                            {
                                InQuery.Add(" \r\n\t\t Select [" + Content.MyMember.MyField.MyTable.TableName +
                                    "].[" + Content.MyMember.MyField.FieldName +
                                    "] from ([" + Content.MyMember.MyField.MyTable.TableName + "] " +
                                    " \r\n\t\t left join [" + Content.MyClass.ReqFields.Table + "] as ChildEntity " +
                                    "on " + Content.MyMember.MyField.MyTable.PKExpression+
                                    "=ChildEntity.[" + Content.MyClass.ReqFields.PkeyField + "]) " +
                                    " \r\n\t\t left join [" + RefClass.ReqFields.Table + "] as ParentEntity "+
                                    " on [" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName + 
                                    "]=ParentEntity.[" + RefClass.ReqFields.PkeyField + "] "+
                                    "  " +
                                    " \r\n\t\t where ChildEntity.[" + Content.MyClass.ReqFields.TypeField + "] in (" +
                                    NormalizeClassIdString(dr["IDClass"].ToString() + ", " + mdb.SelectStringValue("Select ChildrenList from mClass where IDClass=" + (int)dr["IDClass"])) +
                                    ") " +
                                    " \r\n\t\t and ParentEntity.[" + RefClass.ReqFields.TypeField + "] in(" + odr["cl"].ToString() + ") " +
                                    " \r\n\t\t group by [" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName +
                                    "] having count([" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName + "])=" + (int)odr["Maximum"]);
                                // At this point SqlQuery holds only these "and ... not in"
                                // fragments; SqlShort is put in front of them at the end.
                                SqlQuery += " \r\n\t and " + RefClass.ReqFields.Key + " not in(" + InQuery[InQuery.Count - 1] + ")";
                            }
                        }
                    }
                }
                // Restricted classes are narrowed to existing non-abstract ids, for example "in
                // (12,15)". Without restrictions GetChildrenDiapason gives either " = id" for a
                // single class or an IN list for the referenced class and its descendants.
                if (classstr.Length > 0)
                {
                    classstr = "in (" + NormalizeClassIdString(classstr) + ")";
                }
                else
                {
                    classstr = GetChildrenDiapason(Content.MyMember.Reference);
                }
                
                // Builds a nested IN chain from the mDependence rows in ascending Index order.
                // Each step replaces the "??" marker with the next level: a negative Index selects
                // the condition class's key from its [q...] view, filtered by the member name when
                // IDKey is set; a positive Index selects the member by key; the last row ends the
                // chain with " = @MemberName".
                if (Content.MyMember._DependenceName.Length > 0)
                {
                    restriction += " and " + RefClass.ReqFields.Key + " ??";
                    int i = 0;
                    DataTable dependences = mdb.SelectTableQuery("Select [mDependence].*, [mMember].MemberName from [mDependence] left join [mMember] on [mDependence].IDKey=[mMember].IDMember where [mDependence].IDMember=" + Content.IDMember+ " order by Index asc");
                    foreach (DataRow dr in dependences.Rows)
                    {
                        i++;
                        ClassData conditionclass = ClassData.FindInstance((int)dr["IDClass"]);
                        if ((int)dr["Index"] < 0)
                        {
                            if ((int)dr["IDKey"] > 0)
                            {
                                // Example: a first row with Index -1, IDKey set, member A on class
                                // C1, then a last row with member B gives " and Key in (Select
                                // C1Key from [qC1] where A  = @B)".
                                restriction = restriction.Replace("??", "in (Select " + conditionclass.ReqFields.PkeyField + " from [q" + conditionclass.ClassName + "] where " + dr["MemberName"].ToString() + " ??)");
                            }
                            else
                            {
                                // This replacement leaves no "??" marker, so later dependence rows
                                // find nothing to replace.
                                restriction = restriction.Replace("??", "in (Select " + conditionclass.ReqFields.PkeyField + " from [q" + conditionclass.ClassName + "])");
                            }
                        }
                        else
                        {
                            if (i < dependences.Rows.Count)
                            {
                                restriction = restriction.Replace("??", "in (Select " + dr["MemberName"].ToString() + " from [q" + conditionclass.ClassName + "] where " + conditionclass.ReqFields.PkeyField + " ??)");
                            }
                            else
                            {
                                restriction = restriction.Replace("??", " = @" + dr["MemberName"].ToString());
                            }
                        }
                    }
                }
                // SqlShort restricts the target table to the allowed class types.
                SqlShort = "Select " + RefClass.ReqFields.Key + ", " + RefClass.ReqFields.Caption + " from [" + RefClass.ReqFields.Table + "] where (" + RefClass.ReqFields.Type + " " + classstr + ")";
                // The alias is the member name followed by the table name, for example "Owner" and
                // "tPerson" give "OwnertPerson", so two references to the same table in one query
                // get different aliases.
                SqlJoin = "left join [" + RefClass.ReqFields.Table + "] as " + Content.MyMember.MemberName + RefClass.ReqFields.Table + " on " + Content.MyMember.MemberName + RefClass.ReqFields.Table + ".[" + RefClass.ReqFields.PkeyField + "]=" + Content._FieldExpression;
                SqlCheck = "Select Count(*) from [" + RefClass.ReqFields.Table + "] where " + RefClass.ReqFields.Key + " = @" + Content.MyMember.MemberName + " and (" + RefClass.ReqFields.Type + " " + classstr + ")";
                // SqlInit applies the dependence restriction but not the "used up" exclusions
                // gathered in SqlQuery.
                SqlInit = "Select Min(" + RefClass.ReqFields.Key + ") from [" + RefClass.ReqFields.Table + "] where (" + RefClass.ReqFields.Type + " " + classstr + ")"+restriction;
                // SqlCheck and SqlQuery both receive the exclusions and the restriction; this must
                // run before SqlQuery is overwritten on the next line.
                SqlCheck += SqlQuery+restriction;
                SqlQuery = SqlShort + SqlQuery+restriction;
            }
            public Reference(ContentData Content)
            {
                restriction = "";
                DataTable dt = mdb.SelectTableQuery(
                    " Select [mContent].IDContent, [mBound].IDBound , [mBound].Restriction " +
                    " from [mContent] left join [mBound] " +
                    " on [mBound].IDContent=[mContent].IDContent " +
                    " where [mContent].IDMember=" + Content.MyMember.IDMember + " and [mContent].IDClass=" + Content.IDClass);
                foreach (DataRow dr in dt.Rows)
                {
                    if ((dr["Restriction"] != DBNull.Value) && (((int)dr["Restriction"] != 0)))
                    {
                        if (restriction.Length > 0)
                            restriction += " or ";
                        restriction += "([mEnum].[IDBound]=" + dr["IDBound"] + " and [mBound].Restriction in (@RestrictionList))";
                        boundlist += "," + dr["IDBound"];
                    }
                }
                // Without restricted bounds every enum item of the content is listed.
                if (restriction.Length == 0)
                {
                    SqlQuery = "Select [IDEnum], [EnumCaption] from [mEnum] where [IDContent] in(" + Content.IDContent + ")";
                }
                else
                {
                    SqlQuery = "Select [IDEnum], [EnumCaption] from [mEnum] left join [mBound] " +
                    "on [mEnum].IDBound=[mBound].IDBound " +
                    " where ([mEnum].IDContent in(" + Content.IDContent + ") and [mEnum].IDBound not in(" + boundlist + ") and [mBound].Restriction not in (@RestrictionList)) or " + restriction;
                }
                // The alias is the member name followed by "mEnum", keyed on the member's field
                // expression.
                SqlJoin = "left join [mEnum] as " + Content.MyMember.MemberName + "mEnum " +
                    "on " + Content.MyMember.MemberName + "mEnum.[IDEnum]=" + Content._FieldExpression;
                // SqlCheck and SqlInit stay empty for enumeration members.
                SqlShort = SqlQuery;
            }
        }
        /// <summary>
        /// Класс, описывающий диапазоны допустимых значений свойств в составе метаданных
        /// </summary>
        public class BoundData
        {
            /// <summary>
            /// Bound of a content: Minimum and Maximum are compared in Reference, where Maximum
            /// above Minimum limits how often a target may be used, and Restriction holds a class
            /// id joined to mClass.
            /// </summary>
            public int IDBound;
            public int IDContent;
            public int Minimum;
            /// <summary>
            /// With no matching row Maximum and Increment stay 1 and the other numbers 0.
            /// </summary>
            public int Maximum = 1;
            public int Increment = 1;
            public int Restriction;
            public string Default = "";
            public ContentData MyContent = null;
            /// <summary>
            /// Конструктор для BoundData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый.
            /// </summary>
            public BoundData(int ID)
            {
                // A Default of DBNull keeps the empty string; the other columns are cast directly.
                DataTable dt = mdb.SelectTableQuery("Select * from [mBound] where IDBound=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDBound = (int)dr["IDBound"];
                    IDContent = (int)dr["IDContent"];
                    Minimum = (int)dr["Minimum"];
                    Maximum = (int)dr["Maximum"];
                    Increment = (int)dr["Increment"];
                    Restriction = (int)dr["Restriction"];
                    if (dr["Default"] != DBNull.Value)
                    {
                        Default = (String)dr["Default"];
                    }
                }
                // The owning content is loaded through its cache, which also loads its class and
                // member.
                if (IDContent > 0)
                {
                    MyContent = ContentData.FindInstance(IDContent);
                }
            }
            /// <summary>
            /// Сохраняет данные диапазона свойства класса в локальной метабазе
            /// </summary>
            /// <returns>IDBound элемента или 0, если нет</returns>
            public int SaveBound()
            {
                // A new bound gets the id returned by ExecuteInsertCommand rather than a computed
                // one. Returns the id, or 0 when the update matched no row.
                String SqlStr;
                if (IDBound == 0)
                {
                    SqlStr = "Insert into [mBound] (IDContent, Minimum, Maximum, Increment,"
                    + " Restriction,[Default]) "
                    + "values (" + IDContent + "," + Minimum + "," + Maximum + "," + Increment + "," + Restriction + ",'" + EscapeSql(Default) + "')";
                    IDBound = mdb.ExecuteInsertCommand(SqlStr, "[mBound]", "IDBound");
                    return IDBound;
                }
                SqlStr = "Update [mBound] set IDContent=" + IDContent + ", Minimum=" + Minimum + ", "
                + "Maximum=" + Maximum + ", Increment=" + Increment + ", "
                + "Restriction=" + Restriction + ", [Default]='" + EscapeSql(Default) + "' where IDBound=" + IDBound;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDBound;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные диапазона свойства класса в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDBound элемента или 0, если нет</returns>
            public int SaveBound(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDBound; the returned value replaces it.
                String SqlStr = "Insert into [mBound] (IDBound, IDContent, Minimum, Maximum, Increment,"
               + " Restriction,[Default]) "
               + "values (" + IDBound + "," + IDContent + "," + Minimum + "," + Maximum + "," + Increment + "," + Restriction + ",'" + EscapeSql(Default) + "')";
                IDBound = db.ExecuteInsertCommand(SqlStr, "[mBound]", "IDBound");
                return IDBound;
            }
            /// <summary>
            /// Linear search of the bound cache by IDBound; a miss builds and appends a new object.
            /// </summary>
            public static BoundData FindInstance(int id)
            {
                foreach (BoundData bd in BoundData.Instances)
                {
                    if (bd.IDBound == id)
                        return bd;
                }
                // если такого диапазона нет, то добавим новый
                BoundData.Instances.Add(new BoundData(id));
                return BoundData.Instances[BoundData.Instances.Count - 1];
            }
            public static List<BoundData> Instances = new List<BoundData>();
        }
        /// <summary>
        /// Класс, описывающий перечень значений свойства класса в составе метаданных
        /// </summary>
        public class EnumData
        {
            /// <summary>
            /// One enumeration item; IDBound ties it to a bound, which the enumeration form of
            /// Reference uses to filter items.
            /// </summary>
            public int IDEnum, IDContent, IDBound, Status;
            public string EnumName="", EnumCaption="", EnumDescription="";
            /// <summary>
            /// Конструктор для EnumData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый.
            /// </summary>
            public EnumData(int ID)
            {
                // With no matching row all numbers stay 0 and texts stay empty; the text columns
                // are cast without DBNull checks.
                DataTable dt = mdb.SelectTableQuery("Select * from [mEnum] where IDEnum=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDEnum = (int)dr["IDEnum"];
                    IDContent = (int)dr["IDContent"];
                    IDBound = (int)dr["IDBound"];
                    Status = (int)dr["Status"];
                    EnumName = (string)dr["EnumName"];
                    EnumCaption = (string)dr["EnumCaption"];
                    EnumDescription = (string)dr["EnumDescription"];
                }
            }
            /// <summary>
            /// Сохраняет данные  элемента перечня в локальной метабазе
            /// </summary>
            /// <returns>IDEnum элемента или 0, если нет</returns>
            public int SaveEnum()
            {
                // A new item gets the id returned by ExecuteInsertCommand; an existing one is
                // updated. Returns the id, or 0 when the update matched no row.
                String SqlStr;
                if (IDEnum == 0)
                {
                    SqlStr = "Insert into [mEnum] (IDContent, IDBound, Status, EnumName, EnumCaption,"
                    + " EnumDescription) "
                    + "values (" + IDContent + "," + IDBound + "," + Status + ",'" + EscapeSql(EnumName) + "','" + EscapeSql(EnumCaption) + "','"
                    + EscapeSql(EnumDescription) + "')";
                    IDEnum = mdb.ExecuteInsertCommand(SqlStr, "[mEnum]", "IDEnum");
                    return IDEnum;
                }
                SqlStr = "Update [mEnum] set IDContent=" + IDContent + ", IDBound=" + IDBound + ", Status=" + Status + ", "
                + "EnumName='" + EscapeSql(EnumName) + "', EnumCaption='" + EscapeSql(EnumCaption) + "', EnumDescription='" + EscapeSql(EnumDescription)
                + "' where IDEnum=" + IDEnum;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDEnum;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные  элемента перечня в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDEnum элемента или 0, если нет</returns>
            public int SaveEnum(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDEnum; the returned value replaces it.
                String SqlStr = "Insert into [mEnum] (IDEnum, IDContent, IDBound, Status, EnumName, EnumCaption,"
              + " EnumDescription) "
              + "values (" + IDEnum + "," + IDContent + "," + IDBound + "," + Status + ",'" + EscapeSql(EnumName) + "','" + EscapeSql(EnumCaption) + "','"
              + EscapeSql(EnumDescription) + "')";
                IDEnum = db.ExecuteInsertCommand(SqlStr, "[mEnum]", "IDEnum");
                return IDEnum;
            }
            /// <summary>
            /// Linear search of the enum item cache; a miss builds and appends a new object.
            /// </summary>
            public static EnumData FindInstance(int id)
            {
                foreach (EnumData bd in EnumData.Instances)
                {
                    if (bd.IDEnum == id)
                        return bd;
                }
                // если такого диапазона нет, то добавим новый
                EnumData.Instances.Add(new EnumData(id));
                return EnumData.Instances[EnumData.Instances.Count - 1];
            }
            public static List<EnumData> Instances = new List<EnumData>();
        }
        //Класс, отвечающий за таблицу Domain в метаданных
        public class DomainData
        {
            public int IDDomain;
            /// <summary>
            /// Backing fields for IDDomaintype and IDDatatype; the constructor writes them directly
            /// so loading does not run the property setters.
            /// </summary>
            private int pIDDomaintype, pIDDatatype;
            /// <summary>
            /// Function, DataFormat and Uniqueness come from mDomaintype and DatatypeSize from
            /// mDatatype, not from mDomain, and are refreshed whenever either type id is assigned.
            /// </summary>
            public int Quantity, ValueSize, Function, DataFormat, Uniqueness, DatatypeSize;
            public string DomainName, DomainDescription, Definition;
            public DatatypeData MyDatatype = null;
            //Свойства
            //Идентификатор типа домена
            public int IDDomaintype
            {
                get { return pIDDomaintype; }
                // Assigning either type id re-reads the derived fields at once, so there is no
                // need to call GetParentProperties afterwards.
                set { pIDDomaintype = value; GetParentProperties(); }
            }
            //Идентификатор типа данных
            public int IDDatatype
            {
                get { return pIDDatatype; }
                set { pIDDatatype = value; GetParentProperties(); }
            }
            //Метод,возвращающий свойства доменов реквизитов
            public void GetParentProperties()
            {
                // Re-reads the derived fields for the current type ids. When a type id has no
                // matching row, the loop does not run and the previous values stay in place.
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mDomaintype] where IDDomaintype=" + pIDDomaintype);
                foreach (DataRow dr in dt.Rows)
                {
                    Function = (int)dr["Function"];
                    DataFormat = (int)dr["DataFormat"];
                    Uniqueness = (int)dr["Uniqueness"];
                }
                dt = mdb.SelectTableQuery(
                    "Select * from [mDatatype] where IDDatatype=" + pIDDatatype);
                foreach (DataRow dr in dt.Rows)
                {
                    DatatypeSize = (int)dr["DatatypeSize"];
                }
            }
            //Конструктор
            public DomainData(int ID)
            {
                // IDDomain is set to the requested id before the query, so unlike most other types
                // a missing row leaves IDDomain equal to the id asked for.
                IDDomain = ID;
                pIDDomaintype = 0;
                pIDDatatype = 0;
                Quantity = (int)MQUANTITIES.EQSingle;
                ValueSize = 0;
                Function = (int)MFUNCTIONS.EFNoFunction;
                DataFormat = (int)MDATAFORMATS.EDFInterval;
                Uniqueness = (int)MDUNIQUS.EDUNoConstraint;
                DatatypeSize = 0;
                DomainName = "";
                DomainDescription = "";
                Definition = "";
                // Id 0 returns with defaults and MyDatatype null, giving an empty domain ready to
                // be saved as new.
                if (ID == 0)
                    return;
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mDomain] where IDDomain=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDDomain = (int)dr["IDDomain"];
                    pIDDatatype = (int)dr["IDDatatype"];
                    pIDDomaintype = (int)dr["IDDomaintype"];
                    Quantity = (int)dr["Quantity"];
                    ValueSize = (int)dr["ValueSize"];
                    DomainName = (String)dr["DomainName"];
                    DomainDescription = (String)dr["DomainDescription"];
                    Definition = (String)dr["Definition"];
                    // The derived fields are read once the row's type ids are in the backing
                    // fields.
                    GetParentProperties();
                }
                // Runs even when no row was found, so MyDatatype is then a DatatypeData for the
                // type id 0.
                MyDatatype = DatatypeData.FindInstance(pIDDatatype);
            }
            /// <summary>
            /// Сохраняет данные домена в локальной метабазе
            /// </summary>
            /// <returns>IDDomain элемента или 0, если нет</returns>
            public int SaveDomain()
            {
                // A new domain gets the lowest free id counting from 1: with ids 1, 2 and 4 in use
                // the loop stops at 3. The value ExecuteInsertCommand returns then replaces it.
                // Only mDomain columns are written; the derived fields belong to the type tables.
                // Returns the id, or 0 when the update matched no row.
                String SqlStr;
                if (IDDomain == 0)
                {
                    IDDomain = 1;

                    while (mdb.SelectScalarValue(
                        "Select Count(IDDomain) from [mDomain] where IDDomain=" + IDDomain) != 0)
                    {
                        IDDomain++;
                    }
                    SqlStr = "Insert into [mDomain] (IDDomain, IDDomainType, IDDatatype, Quantity, ValueSize,  DomainName,"
                    + " DomainDescription, Definition) "
                    + "values (" + IDDomain + "," + pIDDomaintype + "," + pIDDatatype + "," + Quantity + "," +
                    ValueSize + ",'"
                    + EscapeSql(DomainName) + "','" + EscapeSql(DomainDescription) + "','" + EscapeSql(Definition) + "')";
                    IDDomain = mdb.ExecuteInsertCommand(SqlStr, "[mDomain]", "IDDomain");
                    return IDDomain;
                }
                SqlStr = "Update [mDomain] set IDDomainType=" + pIDDomaintype + ", IDDatatype=" + pIDDatatype + ", Quantity=" + Quantity + ", "
                + "ValueSize=" + ValueSize + ", DomainName='" + EscapeSql(DomainName) + "', DomainDescription='" + EscapeSql(DomainDescription)
                + "', Definition='" + EscapeSql(Definition) + "' where IDDomain=" + IDDomain;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDDomain;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные домена в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDDomain элемента или 0, если нет</returns>
            public int SaveDomain(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDDomain; the returned value replaces it.
                String SqlStr = "Insert into [mDomain] (IDDomain, IDDomainType, IDDatatype, Quantity, ValueSize,  DomainName,"
                + " DomainDescription, Definition) "
                + "values (" + IDDomain + "," + pIDDomaintype + "," + pIDDatatype + "," + Quantity + "," +
                ValueSize + ",'"
                + EscapeSql(DomainName) + "','" + EscapeSql(DomainDescription) + "','" + EscapeSql(Definition) + "')";
                IDDomain = db.ExecuteInsertCommand(SqlStr, "[mDomain]", "IDDomain");
                return IDDomain;
            }
            /// <summary>
            /// Linear search of the domain cache; a miss builds and appends a new object, which
            /// loads its data type.
            /// </summary>
            public static DomainData FindInstance(int id)
            {
                foreach (DomainData dd in DomainData.Instances)
                {
                    if (dd.IDDomain == id)
                        return dd;
                }
                // если такого класса нет, то добавим новый
                DomainData.Instances.Add(new DomainData(id));
                return DomainData.Instances[DomainData.Instances.Count - 1];
            }
            public static List<DomainData> Instances = new List<DomainData>();
        }
        /// <summary>
        /// Класс, описывающий поля бизнес-классов в составе целевой информационной системы
        /// </summary>
        public class FieldData
        {
            /// <summary>
            /// One field of mField; FieldType equal to MTRECYPES.ETKeyField marks the table's key
            /// field, which TableData's PK properties look up.
            /// </summary>
            public int IDField;
            public int IDTable;
            public int IDDomain;
            public int IDParent;
            public int FieldType;
            public string FieldName;
            public string FieldDescription;
            public TableData MyTable = null;
            public DomainData MyDomain = null;
            public FieldData ParentField = null;
            /// <summary>
            /// Конструктор для FieldData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый.
            /// </summary>
            public FieldData(int ID)
            {
                // With no matching row all ids stay 0 and texts empty; only FieldDescription is
                // checked for DBNull.
                IDField = 0;
                IDTable = 0;
                IDDomain = 0;
                IDParent = 0;
                FieldType = 0;
                FieldName = "";
                FieldDescription = "";
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mField] where IDField=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDField = (int)dr["IDField"];
                    IDTable = (int)dr["IDTable"];
                    IDDomain = (int)dr["IDDomain"];
                    IDParent = (int)dr["IDParent"];
                    FieldType = (int)dr["FieldType"];
                    FieldName = (String)dr["FieldName"];
                    if (dr["FieldDescription"] != DBNull.Value) FieldDescription = (String)dr["FieldDescription"];
                }
                if (IDTable > 0)
                {
                    MyTable = TableData.FindInstance(IDTable);
                }
                if (IDDomain > 0)
                {
                    MyDomain = DomainData.FindInstance(IDDomain);
                }
                // Unlike the other links, any non-zero IDParent, negative ones included, loads a
                // parent field through the cache.
                if (IDParent != 0)
                {
                    ParentField = FieldData.FindInstance(IDParent);
                }
            }
            /// <summary>
            /// Сохраняет данные реквизита класса в локальной метабазе
            /// </summary>
            /// <returns>IDField элемента или 0, если нет</returns>
            public int SaveField()
            {
                // A new field gets Max(IDField)+1, then the value returned by
                // ExecuteInsertCommand. Returns the id, or 0 when the update matched no row.
                String SqlStr;
                if (IDField == 0)
                {
                    IDField = mdb.SelectScalarValue("Select Max(IDField)+1 from [mField]");
                    SqlStr = "Insert into [mField] (IDField, IDTable, IDDomain, IDParent, FieldType, FieldName,"
                    + " FieldDescription) "
                    + "values (" + IDField + "," + IDTable + "," + IDDomain + "," + IDParent + "," + FieldType
                    + ",'" + EscapeSql(FieldName) + "','" + EscapeSql(FieldDescription) + "')";
                    IDField = mdb.ExecuteInsertCommand(SqlStr, "[mField]", "IDField");
                    return IDField;
                }
                SqlStr = "Update [mField] set IDTable=" + IDTable + ", IDDomain=" + IDDomain + ", IDParent=" + IDParent + ", "
                + "FieldType=" + FieldType + ", FieldName='" + EscapeSql(FieldName) + "', FieldDescription='" + EscapeSql(FieldDescription)
                + "' where IDField=" + IDField;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDField;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные реквизита класса в удаленной метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDField элемента или 0, если нет</returns>
            public int SaveField(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDField; the returned value replaces it.
                String SqlStr = "Insert into [mField] (IDField, IDTable, IDDomain, IDParent, FieldType, FieldName,"
                + " FieldDescription) "
                + "values (" + IDField + "," + IDTable + "," + IDDomain + "," + IDParent + "," + FieldType
                + ",'" + EscapeSql(FieldName) + "','" + EscapeSql(FieldDescription) + "')";
                IDField = db.ExecuteInsertCommand(SqlStr, "[mField]", "IDField");
                return IDField;
            }
            /// <summary>
            /// Linear search of the field cache; a miss builds and appends a new object, which also
            /// loads its table, domain and parent field.
            /// </summary>
            public static FieldData FindInstance(int id)
            {
                foreach (FieldData fd in FieldData.Instances)
                {
                    if (fd.IDField == id)
                        return fd;
                }
                // если такого класса нет, то добавим новый
                FieldData.Instances.Add(new FieldData(id));
                return FieldData.Instances[FieldData.Instances.Count - 1];
            }
            public static List<FieldData> Instances = new List<FieldData>();
        }
        /// <summary>
        /// Класс, описывающий данные, хранящиеся в таблицах СУБД
        /// </summary>
        public class TableData
        {
            /// <summary>
            /// IDParent is not read from mTable by the constructor and stays 0.
            /// </summary>
            public int IDTable, IDParent;//Свойства метаданных
            public string TableName, TableDescription;//То же

            /// <summary>
            /// Конструктор для TableData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый на основе заданного id, добавляет в Instances и возвращает 
            /// созданный экземпляр.
            /// </summary>
            public TableData(int ID)
            {
                // Id 0 returns with empty values so a new table can be filled in and saved; a
                // missing row also leaves IDTable 0.
                IDTable = 0;
                IDParent = 0;
                TableName = "";
                TableDescription = "";
                if (ID == 0)
                    return;
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mTable] where IDTable=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDTable = (int)dr["IDTable"];
                    TableName = (String)dr["TableName"];
                    TableDescription = (String)dr["TableDescription"];
                }
            }
            /// <summary>
            /// PKID, PKField and PKExpression each query mField on every read for the field of this
            /// table whose FieldType is ETKeyField; their setters do nothing.
            /// </summary>
            public int PKID
            {
                get
                {
                    return mdb.SelectScalarValue("Select IDField from [mField] where FieldType=" +
                                         (int)MTRECYPES.ETKeyField + " and IDTable=" + IDTable);
                }
                set
                { }
            }
            public string PKField
            {
                get
                {
                    return mdb.SelectStringValue("Select FieldName from [mField] where FieldType=" +
                                         (int)MTRECYPES.ETKeyField + " and IDTable=" + IDTable);
                }
                set { }
            }
            public string PKExpression
            {
                get
                {
                    // Gives a bracketed reference such as "[tDoc].[IDDoc]", used by Reference as
                    // the join column of a member's own table.
                    return "[" + TableName + "].[" + mdb.SelectStringValue("Select FieldName from [mField] where FieldType=" +
                                         (int)MTRECYPES.ETKeyField + " and IDTable=" + IDTable) + "]";
                }
                set { }
            }
            /// <summary>
            /// Сохраняет данные таблицы класса в локальной метабазе
            /// </summary>
            /// <returns>IDTable элемента или 0, если нет</returns>
            public int SaveTable()
            {
                // A new table gets Max(IDTable)+1, then the value returned by
                // ExecuteInsertCommand; an update writes only name and description. Returns the
                // id, or 0 when the update matched no row.
                String SqlStr;
                if (IDTable == 0)
                {
                    IDTable = mdb.SelectScalarValue("Select Max(IDTable)+1 from [mTable]");
                    SqlStr = "Insert into [mTable] (IDTable, TableName, TableDescription) "
                    + "values (" + IDTable + ",'" + EscapeSql(TableName) + "','" + EscapeSql(TableDescription) + "')";
                    IDTable = mdb.ExecuteInsertCommand(SqlStr, "[mTable]", "IDTable");
                    return IDTable;
                }
                SqlStr = "Update [mTable] set TableName='" + EscapeSql(TableName) + "', TableDescription='" + EscapeSql(TableDescription) + "' where IDTable=" + IDTable;
                if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                {
                    return IDTable;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Сохраняет данные таблицы класса в удалённой метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDTable элемента или 0, если нет</returns>
            public int SaveTable(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDTable; the returned value replaces it.
                String SqlStr = "Insert into [mTable] (IDTable, TableName, TableDescription) "
                + "values (" + IDTable + ",'" + EscapeSql(TableName) + "','" + EscapeSql(TableDescription) + "')";
                IDTable = db.ExecuteInsertCommand(SqlStr, "[mTable]", "IDTable");
                return IDTable;
            }
            /// <summary>
            /// Linear search of the table cache; a miss builds and appends a new object.
            /// </summary>
            public static TableData FindInstance(int id)
            {
                foreach (TableData td in TableData.Instances)
                {
                    if (td.IDTable == id)
                        return td;
                }
                // если такого класса нет, то добавим новый
                TableData.Instances.Add(new TableData(id));
                return TableData.Instances[TableData.Instances.Count - 1];
            }
            public static List<TableData> Instances = new List<TableData>();
        }
        /// <summary>
        /// Data type row from mDatatype. It is loaded through the cache by DomainData and copied to
        /// a remote metabase by SaveDatatype; there is no local save.
        /// </summary>
        public class DatatypeData
        {
            public int IDDatatype;
            public int DataFormat;
            public int DatatypeSize;
            public string DatatypeName;
            public string Description;
            public string Sinonym;
            public string SinonymAccess;
            /// <summary>
            /// Конструктор для DatatypeData. Метод FindInstance ищет существующие экземпляры в Instances, не 
            /// найдя таковых, создает новый.
            /// </summary>
            public DatatypeData(int ID)
            {
                // With no matching row the numbers stay 0 and the strings null; the text columns
                // are cast without DBNull checks.
                DataTable dt = mdb.SelectTableQuery("Select * from [mDatatype] where IDDatatype=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDDatatype = (int)dr["IDDatatype"];
                    DataFormat = (int)dr["DataFormat"];
                    DatatypeSize = (int)dr["DatatypeSize"];
                    DatatypeName = (string)dr["DatatypeName"];
                    Description = (string)dr["Description"];
                    Sinonym = (string)dr["Sinonym"];
                    SinonymAccess = (string)dr["SinonymAccess"];
                }
            }
            /// <summary>
            /// Сохраняет данные типа данных в удалённой метабазе
            /// </summary>
            /// <param name="db">Связь с удаленной метабазой</param>
            /// <returns>IDDatatype элемента</returns>
            public int SaveDatatype(SqlServerDatabase db)
            {
                // Remote copy keeps the local IDDatatype; the returned value replaces it.
                String SqlStr = "Insert into [mDatatype] (IDDatatype, DataFormat, DatatypeSize, DatatypeName, Description, Sinonym, SinonymAccess) "
                    + "values (" + IDDatatype + "," + DataFormat + "," + DatatypeSize + ",'" + EscapeSql(DatatypeName) + "','" + EscapeSql(Description) + "','"
                    + EscapeSql(Sinonym) + "','" + EscapeSql(SinonymAccess) + "')";
                IDDatatype = db.ExecuteInsertCommand(SqlStr, "[mDatatype]", "IDDatatype");
                return IDDatatype;
            }
            /// <summary>
            /// Linear search of the data type cache; a miss builds and appends a new object.
            /// </summary>
            public static DatatypeData FindInstance(int id)
            {
                foreach (DatatypeData dd in DatatypeData.Instances)
                {
                    if (dd.IDDatatype == id)
                        return dd;
                }
                // если такого класса нет, то добавим новый
                DatatypeData.Instances.Add(new DatatypeData(id));
                return DatatypeData.Instances[DatatypeData.Instances.Count - 1];
            }
            public static List<DatatypeData> Instances = new List<DatatypeData>();
        }
        /// <summary>
        /// Класс, описывающий индексы по свойствам классов, реализованный средствами локальной или удаленной СУБД
        /// </summary>
        public class IndexData
        {
            /// <summary>
            /// Класс, описывающий элементы индекса
            /// </summary>
            public class Indexitem
            {
                /// <summary>
                /// ItemNumber gives the position in the index; the items are loaded sorted by it.
                /// </summary>
                public int IDMember, ItemNumber, Sorting;
                /// <summary>
                /// Конструктор класса.
                /// </summary>
                /// <param name="idm">ID свойства</param>
                /// <param name="num">Индекс элемента в индексе</param>
                /// <param name="sort">0 - сортировать по возрастанию, 1 - по убыванию</param>
                public Indexitem(int idm, int num, int sort)
                {
                    IDMember = idm;
                    ItemNumber = num;
                    Sorting = sort;
                }
            }
            /// <summary>
            /// IDMember is the member that owns the index; ContentData.IsUniqueIndex and
            /// GetUniqueIndexOwner search on it, while the indexed members are in Items.
            /// </summary>
            public int IDIndex, IDClass, IDMember, Unique;
            public string IndexName;
            public List<Indexitem> Items;
            /// <summary>
            /// Items is created before the query, so it is an empty list rather than null when no
            /// row matches.
            /// </summary>
            public IndexData(int ID)
            {
                Items = new List<Indexitem>();
                DataTable dt = mdb.SelectTableQuery(
                    "Select * from [mIndex] where IDIndex=" + ID);
                foreach (DataRow dr in dt.Rows)
                {
                    IDIndex = (int)dr["IDIndex"];
                    IDClass = (int)dr["IDClass"];
                    IDMember = (int)dr["IDMember"];
                    Unique = (int)dr["Unique"];
                    IndexName = (string)dr["IndexName"];
                    // The item query runs inside the row loop, so items are loaded only when the
                    // index row exists.
                    DataTable ddt = mdb.SelectTableQuery(
                    "Select * from [mIndexitem] where IDIndex=" + ID+" order by ItemNumber");
                    foreach (DataRow ddr in ddt.Rows)
                    {
                        Items.Add(new Indexitem((int)ddr["IDMember"], (int)ddr["ItemNumber"], (int)ddr["Sorting"]));
                    }
                }
            }
            /// <summary>
            /// Writes only the mIndex header; Items are not saved here. A new index gets the id
            /// returned by ExecuteInsertCommand; an update returns the id, or 0 when no row
            /// matched.
            /// </summary>
            public int SaveIndex()
            {
                String SqlStr;
                if (IDIndex == 0)
                {
                    SqlStr = "Insert into [mIndex] (IDClass, IDMember, Unique, IndexName) " +
                        "values (" + IDClass + "," + IDMember + "," + Unique + ",'"+EscapeSql(IndexName)+"')";
                    IDIndex = mdb.ExecuteInsertCommand(SqlStr, "[mIndex]", "IDIndex");
                }
                else
                {
                    SqlStr = "Update [mIndex] set IDClass="+IDClass+", IDMember="+IDMember+", Unique="+Unique+", IndexName='" + EscapeSql(IndexName) 
                        + "' where IDIndex=" + IDIndex;
                    if (mdb.ExecuteUpdateCommand(SqlStr) > 0)
                    {
                        return IDIndex;
                    }
                    else
                    {
                        return 0;
                    }
                }
                return IDIndex;
            }
            /// <summary>
            /// Works like the local save but on the given database. The insert does not pass
            /// IDIndex, and when IDIndex is already set only an Update is tried, which returns 0 if
            /// the remote table has no row with that id.
            /// </summary>
            public int SaveIndex(SqlServerDatabase db)
            {
                String SqlStr;
                if (IDIndex == 0)
                {
                    SqlStr = "Insert into [mIndex] (IDClass, IDMember, Unique, IndexName) " +
                        "values (" + IDClass + "," + IDMember + "," + Unique + ",'" + EscapeSql(IndexName) + "')";
                    IDIndex = db.ExecuteInsertCommand(SqlStr, "[mIndex]", "IDIndex");
                }
                else
                {
                    SqlStr = "Update [mIndex] set IDClass=" + IDClass + ", IDMember=" + IDMember + ", Unique=" + Unique + ", IndexName='" + EscapeSql(IndexName)
                        + "' where IDIndex=" + IDIndex;
                    if (db.ExecuteUpdateCommand(SqlStr) > 0)
                    {
                        return IDIndex;
                    }
                    else
                    {
                        return 0;
                    }
                }
                return IDIndex;
            }
            /// <summary>
            /// Linear search of the index cache; a miss builds and appends a new object with its
            /// items.
            /// </summary>
            public static IndexData FindInstance(int id)
            {
                foreach (IndexData bd in IndexData.Instances)
                {
                    if (bd.IDIndex == id)
                        return bd;
                }
                // если такого диапазона нет, то добавим новый
                IndexData.Instances.Add(new IndexData(id));
                return IndexData.Instances[IndexData.Instances.Count - 1];
            }
            public static List<IndexData> Instances = new List<IndexData>();
        }
        #region Методы. Открытые
        //Метод,возвращающий сведения о свойстве связи
        public static PropertyLocation FindReferenceLocation(int idmember, int idclass)
        {
            //Находим класс, которому принадлежит ссылка.
            //Найдем попытку ее записи в обьектном идентификаторе
            int workclassid = mdb.SelectScalarValue(
                "Select IDClass from [mMember] where IDMember=" + idmember);
            //Находим родственную связь, если она есть, на реквизит idmember класса idclass и его родителей
            int memberid = mdb.SelectScalarValue(" Select Distinct [mMember].IDMember from [mMember] left join [mContent] on " +
                                                              "[mMember].IDMember=[mContent].IDMember " +
                                                                " where [mMember].MemberType=" + (int)MEMTYPES.ETRelationship +
                                                                " and [mMember].IDClass in(" + idclass + ", " + mdb.SelectStringValue("Select ParentList from mClass where IDClass=" + idclass) + ") " +
                                                                " and [mContent].ReferClass in (" + workclassid + ", " + mdb.SelectStringValue("Select ChildrenList from mClass where IDClass=" + workclassid) + ")");
            // The relationship member is sought among members of MemberType ETRelationship on
            // idclass or its ancestors whose content refers to the class owning idmember or one of
            // its descendants. Both lists come from the cached mClass columns, and the id found is
            // passed to PropertyLocation.
            return new PropertyLocation(mdb, memberid);
        }
        /// <summary>
        /// Метод записи  SQL-выражения в базу метаданных
        /// </summary>
        /// <param name="idc">ID класса, которому принадлежит выражения</param>
        /// <param name="idm">ID свойства класса, к которому привязано выражение или 0, если условие непривязанное к свойству</param>
        /// <param name="qt">Код типа выражения</param>
        /// <param name="ql">Код уровня выражения</param>
        /// <param name="sql">Выражение</param>
        public static void WriteSqlString(int idc, int idm, int qt, int ql, String sql)
        {
            // Запишем выражение в базу
            if (mdb.ExecuteUpdateCommand("Update [mExpression] set Expression='" + sql.Replace("'", "''") + "' where IDClass=" + idc +
                                        " and IDMember=" + idm + " and ExpressionType=" + qt + " and ExpressionNumber=" + ql) > 0)
                return;
            // Reached only when the Update above changed no row, so (IDClass, IDMember,
            // ExpressionType, ExpressionNumber) acts as the key of an upsert. Apostrophes are
            // doubled in both statements: "Name='x'" is stored from "Name=''x''".
            mdb.ExecuteInsertCommand("Insert into [mExpression] (IDClass, IDMember, ExpressionType, ExpressionNumber, Expression) values (" +
                                        idc + ", " +
                                        idm + ", " +
                                        qt + ", " +
                                        ql + ",'" +
                //Здесь, происходит преобразование строки
                                        sql.Replace("'", "''") + "')", "mExpression", "ID");

        }
        #endregion
        #region Методы. Закрытые
        /// <summary>
        /// Метод замены маркеров свойств на их значения
        /// </summary>
        /// <param name="idm">ID свойства,используемого в выражении</param>
        /// <param name="val">Значение, на которое заменяется маркер</param>
        /// <param name="sql">Выражение, содержащее маркер</param>
        /// <returns>Выражение с замененым маркером</returns>
        static String ReplacePropertyMark(int IDMember, String val, String sql)
        {
            // Метод, создающий в маркере нужное количество нулей, так как в маркере значение IDMemeber
            // должно быть минимум 2-х разрядным 
            String propertymark = "?0" + String.Format("{0:D7}", IDMember);
            // The mark is "?0" followed by the id padded to seven digits: IDMember 42 gives
            // "?00000042", which is then replaced by val wherever it occurs.
            if (sql.IndexOf(propertymark) > 0)
            {
                sql = sql.Replace(propertymark, val);
            }
            return sql;
        }
        /// <summary>
        /// Экранирует апострофы в строковом значении для подстановки в SQL-выражение
        /// </summary>
        static String EscapeSql(String value)
        {
            // A null value becomes an empty string, so the surrounding quotes always produce a
            // valid empty literal.
            if (value == null) return "";
            return value.Replace("'", "''");
        }
        #endregion

        #region Методы. Открытые. Копии
        /// <summary>
        /// Метод возвращения строки представления переменных в запросе (-- value --)
        /// </summary>
        /// <param name="DataType"></param>
        /// <param name="DataFormat"></param>
        /// <param name="DataTable"></param>
        /// <param name="value"></param>
        /// <param name="DefaultValue"></param>
        /// <returns></returns>
        public static String ValueExpression(int DataFormat, String value = "", String DefaultValue = "")
        {
            // Turns a value into SQL literal text according to the data format. Any casing of
            // "null" passes through unchanged. Intervals always become "Null"; integers fall back
            // to DefaultValue when empty. Formats not listed return the value as given.
            if (value.ToLower() == "null")
                return value;
            switch (DataFormat)
            {
                case (int)MDATAFORMATS.EDFInterval:
                {
                    value = "Null";
                        break;
                }
                // Integers are not quoted; an empty value with no default stays empty.
                case (int)MDATAFORMATS.EDFIntNumber:
                {
                    if (value.Length == 0)
                        {
                            if (DefaultValue.Length>0)
                            {
                                value = DefaultValue;
                            }
                        }
                    break;
                }
                // Text quotes and escapes a given value, but an empty value takes DefaultValue
                // unquoted, so such a default must already be valid SQL.
                case (int)MDATAFORMATS.EDFText:
                {
                    if (value.Length == 0)
                    {
                            if (DefaultValue.Length > 0)
                            {
                                value = DefaultValue;
                            }
                    }
                    else
                    {
                        value = "'" + EscapeSql(value) + "'";
                    }
                    break;
                }
                // Strings quote both the value and the default: "O'Neil" becomes "'O''Neil'".
                case (int)MDATAFORMATS.EDFString:
                {
                    if (value.Length == 0)
                    {
                        if (DefaultValue.Length > 0)
                        {
                            value = "'" + EscapeSql(DefaultValue) + "'";
                        }
                    }
                    else
                    {
                        value = "'" + EscapeSql(value) + "'";
                    }
                    break;
                }
                // Dates keep "now" unquoted; other dates are quoted without escaping, for example
                // "2020-01-31" becomes "'2020-01-31'".
                case (int)MDATAFORMATS.EDFDateTime:
                {
                    if (value.Length == 0)
                    {
                        if (DefaultValue.Length > 0)
                        {
                            if (DefaultValue.ToLower() =="now")
                                value = "now";
                            else
                                value = "'" + DefaultValue + "'";
                        }
                    }
                    else if (value.ToLower() == "now")
                    {
                        value = "now";
                    }
                    else value = "'" + value + "'";
                    break;
                }
            }
            return value;
        }
        /// <summary>
        /// Проверяет, является ли данный класс дочерним по отношению к заданному
        /// </summary>
        /// <param name="ParentClass"></param>
        /// <param name="ChildClass"></param>
        /// <returns></returns>
        public static bool IsChild(AccessDatabase metadb, int ParentClass, int ChildClass)
        {
            // The candidate list is the parent's id followed by its cached ChildrenList, so a
            // class counts as its own child. Example: parent 3 with ChildrenList "7,8" gives true
            // for 3, 7 and 8. The database is passed in rather than taken from mdb.
            String ClassList = ParentClass.ToString()+", "+metadb.SelectStringValue("Select ChildrenList from [mClass] where IDClass="+ParentClass);
            if (metadb.SelectScalarValue("Select count(*) from [mClass] where IDClass = "+ChildClass+" and IDClass in ("+ClassList+")")>0)
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Создает последовательность идентификаторов сущностей, разделенных запятыми. При заданном списке
        /// идентификаторов, выбирает только те, которые соответствуют сущностям-классам, т.е. isabstract=false
        /// могут быть и без заданного списка - в этом случае выбираются вообще все сущности-классы
        /// </summary>
        /// <param name="classid"></param>
        /// <param name="withoutabstract"></param>
        /// <returns></returns>
        public static String NormalizeClassIdString(String classidlist, bool withoutabstract = true)
        {
            // Filters a comma-separated list down to ids that exist in mClass, by default only
            // those with ClassType above ECTAbstract, and returns them sorted ascending, joined by
            // commas without spaces, once each. Example: "12, 14,15,12" with 14 abstract gives
            // "12,15". When nothing remains it returns "0" so the result can still go into an IN
            // list.
            String sqlstr = "";
            if (withoutabstract)
                sqlstr = "Select * from mClass where ClassType>" + (int)MCLASSTYPES.ECTAbstract + " and IDClass in(" + classidlist + ") order by IDClass";
            else
                sqlstr = "Select * from mClass where IDClass in(" + classidlist + ") order by IDClass";
            classidlist = "";
            DataTable dt = mdb.SelectTableQuery(sqlstr);
            foreach (DataRow dr in dt.Rows)
            {
                if (classidlist.Length > 0)
                    classidlist += ",";
                classidlist += dr["IDClass"];
            }
            if (classidlist.Length == 0)
                classidlist += "0";
            return classidlist;
        }
        /// <summary>
        /// Builds the type condition for a class and its descendants. When the lowest and highest
        /// qualifying ids are equal, one class qualifies and " = id" is returned; otherwise an IN
        /// list from NormalizeClassIdString. Example: class 3 with children "7,8" where only 3 and
        /// 8 are concrete gives " in (3,8)". withoutparent leaves the class itself out.
        /// </summary>
        public static String GetChildrenDiapason(int idclass, bool withoutabstract = true, bool withoutparent = false)
        {
            String diapason = mdb.SelectStringValue("Select ChildrenList from mClass where IDClass=" + idclass);
            if (!withoutparent)
                diapason = idclass.ToString() + ", "+diapason;
            String abstractfilter = (withoutabstract) ? " ClassType>" + (int)MCLASSTYPES.ECTAbstract + " and ":"" ;
            int firstid = mdb.SelectScalarValue("Select Min(IDClass) from mClass where "+abstractfilter +" IDClass in("+diapason+")");
            int lastid = mdb.SelectScalarValue("Select Max(IDClass) from mClass where " + abstractfilter + " IDClass in(" + diapason + ")");
            if (firstid == lastid)
                return " = " + firstid.ToString();
            else
                return " in (" + NormalizeClassIdString(diapason, withoutabstract) + ")";//идентификаторы потомков идут не подряд
        }
        /// <summary>
        /// Метод рекурсивного определения уровня классов, начиная с идентификатора класса = idclass и последующими
        /// детьми или со всех классов, если idclass=0
        /// </summary>
        /// <param name="idclass">Идентификатор класса, начиная с которого необходимо определить уровень или 0, если нужно обойти все дерево.</param>
        /// <param name="ClassLevel">Значение уровня текущего класса</param>
        /// <returns></returns>
        public static void SetClassesLevel(int idclass = 0, int ClassLevel = 0)
        {
            // Depth-first walk over the children of idclass: each child gets ClassLevel, its
            // members are renumbered, then its own children get level + 1. The class idclass
            // itself is not updated, so the call (0, 0) sets every class under IDParent 0 to level
            // 0, their children to 1, and so on.
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                mdb.ExecuteUpdateCommand("Update [mClass] set ClassLevel=" + ClassLevel+" where IDClass="+(int)dr["IDClass"]);
                SetPropertiesIndex((int)dr["IDClass"]);
                SetClassesLevel((int)dr["IDClass"], ClassLevel+1);//Рекурсивный вызов
            }
        }
        /// <summary>
        /// Renumbers the class's members 1, 2, 3... in their current MemberIndex order, closing
        /// gaps: indexes 2, 5, 9 become 1, 2, 3.
        /// </summary>
        public static void SetPropertiesIndex(int idclass)
        {
            int mi = 0;
            DataTable dt = mdb.SelectTableQuery("Select * from [mMember] where IDClass="+idclass+" order by MemberIndex");
            foreach(DataRow dr in dt.Rows)
            {
                mi++;
                mdb.ExecuteUpdateCommand("Update [mMember] set MemberIndex=" + mi + " where IDMember=" + (int)dr["IDMember"]);
            }
        }
        /// <summary>
        /// Recomputes the cached ChildrenList, ParentList and ClassPath columns, either for one
        /// class or for every class with ClassType above 0 in level order. Both lists are seeded
        /// with "0" and then normalized with abstract classes kept, so they are stored sorted by id
        /// rather than in tree order. Example: class 7 under 3 under 1 gets ParentList "0,3,1"
        /// normalized to "1,3", and a childless class gets "0".
        /// </summary>
        public static void SetClassAttributes(int idc = 0)
        {
            String selstr = "";
            if (idc==0)
            {
                selstr = "Select * from [mClass] where ClassType>0 order by ClassLevel";
            }
            else
            {
                selstr = "Select * from [mClass] where IDClass=" + idc;
            }
            DataTable classes = mdb.SelectTableQuery(selstr);
            foreach (DataRow dr in classes.Rows)
            {
                String childrenlist = NormalizeClassIdString(GetChildrenList((int)dr["IDClass"], "0"),false);
                String parentlist = NormalizeClassIdString(GetParentList((int)dr["IDClass"], "0"), false);
                String кlasspath = GetСlassPath((int)dr["IDClass"], "");
                mdb.ExecuteUpdateCommand("Update [mClass] set ChildrenList='" + childrenlist+ "', ParentList='" + parentlist+ "',ClassPath='" + EscapeSql(кlasspath) +
                    "' where IDClass=" + (int)dr["IDClass"]);
            }
        }
        /// <summary>
        /// Appends all descendants in depth-first order. Example: 3 has children 7 and 8, and 7 has
        /// child 9; GetChildrenList(3, "") gives "7,9,8". A class without descendants gives "0"
        /// when started with an empty list. The recursion stops only at classes without children.
        /// </summary>
        public static String GetChildrenList(int idclass, String ChildrenList)
        {
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                if (ChildrenList.Length>0) ChildrenList+=",";
                ChildrenList+=dr["IDClass"];
                ChildrenList = GetChildrenList((int)dr["IDClass"], ChildrenList);//Рекурсивный вызов
            }
            if (ChildrenList.Length == 0) ChildrenList = "0";
            return ChildrenList;
        }
        /// <summary>
        /// Walks up the IDParent chain, appending each parent until the root or until idparent has
        /// been appended. Example: 9 under 7 under 3 gives "7,3"; with idparent 7 it gives "7"; a
        /// root class gives "0" when started empty.
        /// </summary>
        public static String GetParentList(int idclass, String ParentList, int idparent = 0)
        {
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                if ((int)dr["IDParent"] == 0)
                {
                    break;
                }
                if (ParentList.Length > 0) ParentList += ",";
                ParentList += dr["IDParent"];
                if ((int)dr["IDParent"] == idparent)
                {
                    break;
                }
                ParentList = GetParentList((int)dr["IDParent"], ParentList, idparent);//Рекурсивный вызов
            }
            if (ParentList.Length == 0) ParentList = "0";
            return ParentList;
        }
        /// <summary>
        /// Climbs from idclass towards the root and returns the first class whose descendants
        /// include idclass2, or 0. Example with 9 under 7 under 3 and 8 under 3: from 9 and 8,
        /// class 9 has no children, 7 has only 9, and 3 has "7,9,8", so 3 is returned. idclass2
        /// equal to the start class is not matched at that level.
        /// </summary>
        public static int GetCommonParent(int idclass, int idclass2)
        {
            int commonparent=0;
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                String ChildrenList = "";
                ChildrenList = GetChildrenList((int)dr["IDClass"], ChildrenList);
                if (mdb.SelectScalarValue("Select count(*) from [mClass] where IDClass=" + idclass2 + " and IDClass in(" + ChildrenList + ")") > 0)
                {
                    commonparent = (int)dr["IDClass"];
                    break;
                }
                else
                {
                    commonparent = GetCommonParent((int)dr["IDParent"], idclass2);//Рекурсивный вызов
                }
            }
            return commonparent;
        }
        /// <summary>
        /// Prepends captions from the class up to the root, joined by "-&gt;". With captions 9
        /// "Incoming", 7 "Document" and 3 "DocType", the result is
        /// "DocType-&gt;Document-&gt;Incoming". It stops at a class with IDParent 0, or at once if
        /// the starting class is idclass2, because recursive calls do not pass idclass2 on.
        /// </summary>
        public static String GetСlassPath(int idclass, String СlassPath, int idclass2 = 0)
        {
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                if (СlassPath.Length > 0) СlassPath = "->" + СlassPath;
                СlassPath = dr["ClassCaption"] + СlassPath;
                if (((int)dr["IDParent"] == 0) || ((int)dr["IDClass"] == idclass2))
                    break;
                СlassPath = GetСlassPath((int)dr["IDParent"], СlassPath);//Рекурсивный вызов
            }           
            return СlassPath;
        }

        /// <summary>
        /// Метод, возвращающий список классов, подходящих под фильтр пересечения
        /// </summary>
        /// <param name="objsql"></param>
        /// <param name="idclass"></param>
        /// <returns></returns>
        static String ReplaceOuterProperty(String objsql, int idclass = 0)
        {
            String SQL = "";
            return SQL;
        }
        /// <summary>
        /// Метод, возвращающий наиболее подходящий под запрос класс
        /// </summary>
        /// <param name="idclass"></param>
        /// <param name="objsql"></param>
        /// <returns></returns>
        public static int GetAppropriateClass(int idclass, String SqlQuery)
        {
            // Climbs from idclass towards the root, substituting each class id for the text
            // "ReplacedClassID" in SqlQuery and running it as a scalar query. The first class for
            // which the result is positive is returned; when none qualifies the climb ends at a
            // missing row and 0 is returned.
            int appropriateclass = 0;
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            foreach (DataRow dr in dt.Rows)
            {
                string sq = SqlQuery.Replace("ReplacedClassID", dr["IDClass"].ToString());
                if (mdb.SelectScalarValue(sq) > 0)
                {
                    appropriateclass = (int)dr["IDClass"];
                    break;
                }
                else
                {
                    appropriateclass = GetAppropriateClass((int)dr["IDParent"], SqlQuery);//Рекурсивный вызов
                }
            }
            return appropriateclass;
        }
        /// <summary>
        /// Метод возвращения строки представления переменных в запросе (-- value --)
        /// </summary>
        /// <param name="ContentType"></param>
        /// <param name="DataFormat"></param>
        /// <param name="DataTable"></param>
        /// <param name="value"></param>
        /// <param name="DefaultValue"></param>
        /// <returns></returns>
        public static String GetDefaultValue(int DataFormat, String DefaultValue = "", bool AsSql = false)
        {
            // Gives a default value for a data format, either as SQL text or as plain text. Any
            // casing of "null" passes through unchanged. Empty defaults become "0" for integers,
            // "Null" for text and dates, and "''" for strings; "now" becomes GetDate(). Unlike
            // ValueExpression, nothing is escaped here.
            if (DefaultValue.ToLower() == "null") return DefaultValue;
            switch (DataFormat)
            {
                case (int)MDATAFORMATS.EDFInterval:
                    {
                        DefaultValue = "Null";
                        break;
                    }
                case (int)MDATAFORMATS.EDFIntNumber:
                    {
                        if (DefaultValue.Length == 0)
                        {
                            DefaultValue = "0";
                        }
                        break;
                    }
                case (int)MDATAFORMATS.EDFText:
                    {
                        if (DefaultValue.Length == 0)
                        {
                            DefaultValue = "Null";
                        }
                        else
                        {
                            DefaultValue = "'" + DefaultValue + "'";
                        }
                        break;
                    }
                case (int)MDATAFORMATS.EDFString:
                    {
                        if (DefaultValue.Length == 0)
                        {
                            DefaultValue = "''";
                        }
                        else
                        {
                            DefaultValue = "'" + DefaultValue + "'";
                        }
                        break;
                    }
                case (int)MDATAFORMATS.EDFDateTime:
                    {
                        if (DefaultValue.Length == 0)
                        {
                            DefaultValue = "Null";
                        }
                        else if (DefaultValue.ToLower() == "now")
                        {
                            DefaultValue = "GetDate()";
                        }
                        else DefaultValue = "'" + DefaultValue + "'";
                        break;
                    }
            }
            // Without AsSql all apostrophes are removed and the result trimmed: a string default
            // "abc" becomes "abc" instead of "'abc'", and an empty string default becomes "".
            if (!AsSql)
                return DefaultValue.Replace("'", "").Trim();
            else
                return DefaultValue;
        }
        /// <summary>
        /// Метод возвращения строки представления реквизита в запросе
        /// </summary>
        /// <param name="ContentType"></param>
        /// <param name="DataFormat"></param>
        /// <param name="field"></param>
        /// <param name="DefStr"></param>
        /// <returns></returns>
        public static String FieldExpression(string field, string DefStr)
        {
            // Wraps the field in IsNull with the default: "[t].[Qty]" with "0" gives
            // "IsNull([t].[Qty],0)". A null default or any casing of "null" leaves the bare field,
            // so GetDefaultValue with AsSql fits as DefStr.
            String fieldstring = field;
            if (DefStr == null) return fieldstring;
            if (DefStr.ToLower() == "null") return fieldstring;
            fieldstring = "IsNull(" + field + "," + DefStr + ")";
            return fieldstring;
        }
        #endregion
    }
}
