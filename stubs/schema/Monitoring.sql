-- Stand-in for 003_SAData's local monitoring database (Access, AccessDatabase of Ixtario.Monitoring):
-- the tables that CategoryList and Monitoring.Object read and write.
CREATE TABLE Category (IDCategory INTEGER PRIMARY KEY AUTOINCREMENT, IDFormat INTEGER, IDServer INTEGER,
  CategoryName TEXT, Persistent INTEGER);
CREATE TABLE Class (IDClass INTEGER, IDCategory INTEGER, ClassName TEXT);
CREATE TABLE Relation (IDRelation INTEGER PRIMARY KEY AUTOINCREMENT, IDChild INTEGER, IDParent INTEGER,
  Identifying INTEGER);
CREATE TABLE [Object] (IDObject INTEGER PRIMARY KEY AUTOINCREMENT, IDServer INTEGER, IDInstance INTEGER,
  IDClass INTEGER, IDCategory INTEGER, Status INTEGER, StatusTime DATETIME, Caption TEXT, Data LONGBINARY, Html TEXT);
CREATE TABLE [Event] (IDEvent INTEGER PRIMARY KEY AUTOINCREMENT, IDServer INTEGER, IDInstance INTEGER,
  IDClass INTEGER, IDCategory INTEGER, Status INTEGER, StatusTime DATETIME, Caption TEXT, EventTime DATETIME,
  Data LONGBINARY, Html TEXT);
CREATE TABLE Command (IDCommand INTEGER, IDObject INTEGER, CommandName TEXT);
CREATE TABLE Link (IDChild INTEGER, IDParent INTEGER, IDRelation INTEGER);
