-- Stand-in for 003_SAData's metadata database (Access, AccessDatabase Metadata.mdb): the m* tables and
-- columns that MetaData.cs, Hyerarchy*.cs and 002's DBEditor/DBExplorer read and write. Types as in
-- Integrity.sql: Long = INTEGER, Text/Memo = TEXT, autonumber = INTEGER PRIMARY KEY AUTOINCREMENT.
CREATE TABLE mClass (IDClass INTEGER PRIMARY KEY, IDParent INTEGER, IDEntity INTEGER, IDTable INTEGER,
  ClassType INTEGER, ClassName TEXT, ClassCaption TEXT, ClassDescription TEXT, ClassLevel INTEGER,
  ChildrenList TEXT, ParentList TEXT, ClassPath TEXT, IsRoot INTEGER);
CREATE TABLE mMember (IDMember INTEGER PRIMARY KEY, IDClass INTEGER, IDDomain INTEGER, IDField INTEGER,
  IsVirtual INTEGER, MemberName TEXT, MemberCaption TEXT, MemberDescription TEXT, MemberType INTEGER,
  MemberRole INTEGER, MemberLevel INTEGER, MemberIndex INTEGER, IsHidden INTEGER, UpdateTime INTEGER,
  Reference INTEGER, Relation INTEGER, ServerFormat TEXT, AccessFormat TEXT);
CREATE TABLE mContent (IDContent INTEGER PRIMARY KEY AUTOINCREMENT, IDMember INTEGER, IDClass INTEGER,
  Initialization INTEGER, Interface INTEGER, Notation INTEGER, [Default] TEXT, Definition TEXT, ReferClass INTEGER);
CREATE TABLE mExpression (ID INTEGER PRIMARY KEY AUTOINCREMENT, IDClass INTEGER, IDMember INTEGER,
  ExpressionType INTEGER, ExpressionNumber INTEGER, Expression TEXT);
CREATE TABLE mBound (IDBound INTEGER PRIMARY KEY AUTOINCREMENT, IDContent INTEGER, Minimum INTEGER, Maximum INTEGER,
  Increment INTEGER, Restriction INTEGER, [Default] TEXT);
CREATE TABLE mEnum (IDEnum INTEGER PRIMARY KEY AUTOINCREMENT, IDContent INTEGER, IDBound INTEGER, Status INTEGER,
  EnumName TEXT, EnumCaption TEXT, EnumDescription TEXT);
CREATE TABLE mDomain (IDDomain INTEGER PRIMARY KEY, IDDomainType INTEGER, IDDatatype INTEGER, Quantity INTEGER,
  ValueSize INTEGER, DomainName TEXT, DomainDescription TEXT, Definition TEXT);
CREATE TABLE mDomaintype (IDDomaintype INTEGER PRIMARY KEY, Function INTEGER, DataFormat INTEGER, Uniqueness INTEGER);
CREATE TABLE mDatatype (IDDatatype INTEGER PRIMARY KEY, DataFormat INTEGER, DatatypeSize INTEGER, DatatypeName TEXT,
  Description TEXT, Sinonym TEXT, SinonymAccess TEXT);
CREATE TABLE mField (IDField INTEGER PRIMARY KEY, IDTable INTEGER, IDDomain INTEGER, IDParent INTEGER,
  FieldType INTEGER, FieldName TEXT, FieldDescription TEXT);
CREATE TABLE mTable (IDTable INTEGER PRIMARY KEY, TableName TEXT, TableDescription TEXT);
CREATE TABLE mIndex (IDIndex INTEGER PRIMARY KEY AUTOINCREMENT, IDClass INTEGER, IDMember INTEGER, [Unique] INTEGER,
  IndexName TEXT);
CREATE TABLE mIndexItem (IDIndex INTEGER, IDMember INTEGER, ItemNumber INTEGER, Sorting INTEGER);
CREATE TABLE mDependence (IDMember INTEGER, IDKey INTEGER, IDClass INTEGER, [Index] INTEGER);
