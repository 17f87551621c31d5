-- Stand-in for the monitoring software's (АРМ «Лавина») database Integrity.sar: the tables and columns
-- that SettingPribors' queries read and write (Form1, Granit, FormArchiv through connIntegr and conn).
-- Access types: autonumber = INTEGER PRIMARY KEY AUTOINCREMENT, Long = INTEGER, Byte = TINYINT,
-- Yes/No = BIT, Date/Time = DATETIME, Text/Memo = TEXT, OLE object = LONGBINARY, Single = REAL.

CREATE TABLE PCNdb (dbVer INTEGER, Main INTEGER, UsePermit INTEGER, AutoSyn TINYINT);
-- "Выбрать базу" wants dbVer >= 630 and Main = 0
INSERT INTO PCNdb (dbVer, Main, UsePermit, AutoSyn) VALUES (630, 0, 0, 0);

-- key pages of the communicators (Granit: "select Val from Page where Num = " + _nummKeyCrypt, 1 by default)
CREATE TABLE Page (Num INTEGER PRIMARY KEY, Val LONGBINARY);
INSERT INTO Page (Num, Val) VALUES (1, zeroblob(16));

CREATE TABLE ПРИБОР (
  КОД_ПРИБОРА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ТП INTEGER, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ LONGBINARY,
  ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ INTEGER, ID INTEGER, ЗАВОДСКОЙ_НОМЕР TEXT, ВРЕМЯ_ИЗМЕНЕНИЯ DATETIME,
  ВРЕМЯ_ВЫГРУЗКИ DATETIME, ВРЕМЯ_ПРОГРАММИРОВАНИЯ DATETIME, РЕЖИМ INTEGER, НОМЕР_ПРИБОРА INTEGER, КОД_РМ INTEGER,
  PermanentTest INTEGER, ЗАПИСЬ INTEGER, ConfigCode INTEGER, PermitCode INTEGER, IDExternal TEXT,
  УДАЛЕН BIT NOT NULL DEFAULT 0);
CREATE TABLE БЛОК (КОД_БЛОКА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_ТБ INTEGER,
  КОД_ОБЪЕКТА INTEGER, НОМЕР_БЛОКА INTEGER);
CREATE TABLE ВЫХОД (КОД_ВЫХОДА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_БЛОКА INTEGER,
  КОД_ТИПА_ВЫХОДА INTEGER, НОМЕР_ВЫХОДА INTEGER, КОД_РЕЖИМА INTEGER);
CREATE TABLE РАЗДЕЛ (КОД_РАЗДЕЛА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_БЛОКА INTEGER,
  НОМЕР_РАЗДЕЛА INTEGER, НАИМЕНОВАНИЕ TEXT, КОД_ОБЪЕКТА INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER,
  УДАЛЕН BIT NOT NULL DEFAULT 0);
CREATE TABLE ЗОНА (КОД_ЗОНЫ INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_БЛОКА INTEGER,
  КОД_РАЗДЕЛА INTEGER, КОД_ТЗ INTEGER, НОМЕР_ЗОНЫ INTEGER, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ LONGBINARY,
  КРУГЛОСУТОЧНАЯ INTEGER, КОД_ОБЪЕКТА INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER);
CREATE TABLE ДАТЧИК (КОД_ДАТЧИКА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ТИПА_ДАТЧИКА INTEGER, КОД_ЗОНЫ INTEGER,
  НОМЕР_ДАТЧИКА INTEGER, КОД_ПРИБОРА INTEGER);
CREATE TABLE ИДЕНТИФИКАТОР (КОД_ИДЕНТИФИКАТОРА INTEGER PRIMARY KEY AUTOINCREMENT, ИДЕНТИФИКАТОР TEXT,
  КОД_ПОДРАЗДЕЛЕНИЯ INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER, КОД_ПЕРСОНАЛА INTEGER, КОД_ТИПА_ИДЕНТИФИКАТОРА INTEGER,
  СТАТУС INTEGER, НОМЕР_ИДЕНТИФИКАТОРА INTEGER, УДАЛЕН BIT NOT NULL DEFAULT 0);
CREATE TABLE КЛЮЧИ (КОД_КЛЮЧА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_ИДЕНТИФИКАТОРА INTEGER,
  КОД_ТИПА_КЛЮЧА INTEGER, НОМЕР_КЛЮЧА INTEGER, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ LONGBINARY,
  УДАЛЕН BIT NOT NULL DEFAULT 0);
CREATE TABLE [Р-К] (КОД_ЗАПИСИ INTEGER PRIMARY KEY AUTOINCREMENT, КОД_РАЗДЕЛА INTEGER, КОД_КЛЮЧА INTEGER);
CREATE TABLE МОДЕМ (КОД_МОДЕМА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INTEGER, КОД_ТИПА_МОДЕМА INTEGER,
  ДАННЫЕ LONGBINARY, ПРИОРИТЕТ INTEGER, ТЕСТ INTEGER, ТЕСТ_ПОВТОР INTEGER, Page INTEGER, НОМЕР_МОДЕМА INTEGER,
  ВЕРСИЯ INTEGER, WanAddress TEXT, КОД_ГОРОДА INTEGER, ИДЕНТИФИКАТОР INTEGER, ПАРОЛЬ INTEGER,
  LocalPort INTEGER, RemotePort INTEGER);
CREATE TABLE КАНАЛ (КОД_КАНАЛА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_МОДЕМА INTEGER, КОД_ТИПА_КАНАЛА INTEGER,
  ТЕЛЕФОН TEXT, НОМЕР INTEGER, СОЕДИНЕНИЕ TEXT, ЛОГИН TEXT, ПАРОЛЬ TEXT);
CREATE TABLE КАНАЛЫ_МОДЕМА (КОД_КАНАЛА_ИСТОЧНИКА INTEGER, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ INTEGER, ПРИОРИТЕТ INTEGER,
  ПОРТ INTEGER);

-- radio sensor types (the names and codes that Form1.AddTemplateIcon gives them; ПОДТИП_ДАТЧИКА 1 security, 2 fire)
CREATE TABLE ТИП_ДАТЧИКА (КОД_ТИПА_ДАТЧИКА INTEGER PRIMARY KEY, НАИМЕНОВАНИЕ TEXT, ПОДТИП_ДАТЧИКА INTEGER);
INSERT INTO ТИП_ДАТЧИКА VALUES (1, 'Полюс-Р2', 1), (2, 'Призма -Р2', 1), (3, 'Рапид-Р2', 1), (4, 'ДИП-Р2', 2),
  (36, 'ИПР-Р2', 2);
CREATE TABLE ТИП_ЭЛЕМЕНТА (КОД_ТИПА_ЭЛЕМЕНТА INTEGER PRIMARY KEY, КАРТИНКА LONGBINARY, IDClass INTEGER);
-- map element types whose icons Form1.AddTemplateIcon offers (IDClass 2 device, 3 partition, 4 zone, 28 sensor);
-- a blank 16x16 picture stands for each icon
INSERT INTO ТИП_ЭЛЕМЕНТА VALUES (1, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 28), (2, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 28), (3, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 28), (4, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 28),
  (29, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 4), (33, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 3), (34, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 2), (36, X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000144944415478DA63682011308C6A18D5307C35000025848010BC6FF1CF0000000049454E44AE426082', 28);

CREATE TABLE ГОРОД (КОД_ГОРОДА INTEGER PRIMARY KEY AUTOINCREMENT, НАИМЕНОВАНИЕ TEXT, КОД TEXT, ДЛИНА_ГТС INTEGER,
  ДЛИНА_GSM INTEGER, ПРЕФИКС_МЕЖГОРОДА TEXT, ПРЕФИКС_СТРАНЫ TEXT, ПАУЗА INTEGER, [Default] BIT NOT NULL DEFAULT 0);
-- city 1, whose prefixes Granit.convertStructToArrNumm writes before a console number (_idKodState 1)
INSERT INTO ГОРОД (КОД_ГОРОДА, НАИМЕНОВАНИЕ, КОД, ДЛИНА_ГТС, ДЛИНА_GSM, ПРЕФИКС_МЕЖГОРОДА, ПРЕФИКС_СТРАНЫ, ПАУЗА)
  VALUES (1, 'Москва', '495', 7, 10, '8', '7', 1);
CREATE TABLE ОБЪЕКТ (КОД_ОБЪЕКТА INTEGER PRIMARY KEY AUTOINCREMENT, НОМЕР_ОБЪЕКТА INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER,
  КОД_РМ INTEGER, УДАЛЕН BIT NOT NULL DEFAULT 0);
CREATE TABLE ПРЕДПРИЯТИЕ (КОД_ПРЕДПРИЯТИЯ INTEGER PRIMARY KEY AUTOINCREMENT, ОХРАННОЕ BIT NOT NULL DEFAULT 0);
CREATE TABLE ПОДРАЗДЕЛЕНИЕ (КОД_ПОДРАЗДЕЛЕНИЯ INTEGER PRIMARY KEY AUTOINCREMENT, НАИМЕНОВАНИЕ TEXT,
  КОД_РОДИТЕЛЯ INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER);
CREATE TABLE ПЕРСОНАЛ (КОД_ПЕРСОНАЛА INTEGER PRIMARY KEY AUTOINCREMENT, ФАМИЛИЯ TEXT, ИМЯ TEXT, ОТЧЕСТВО TEXT,
  КОД_ПОДРАЗДЕЛЕНИЯ INTEGER, КОД_ПРЕДПРИЯТИЯ INTEGER);

CREATE TABLE КАРТЫ_ОБЪЕКТОВ (КОД_КАРТЫ INTEGER PRIMARY KEY AUTOINCREMENT, НАИМЕНОВАНИЕ TEXT, ХАРАКТЕРИСТИКА TEXT,
  IdPicture INTEGER, ВРЕМЯ_ИЗМЕНЕНИЯ DATETIME);
CREATE TABLE [К-О] (КОД_КАРТЫ INTEGER, КОД_ОБЪЕКТА INTEGER);
CREATE TABLE ЭЛЕМЕНТЫ_КАРТЫ (КОД_ЭЛЕМЕНТА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_КАРТЫ INTEGER,
  КОД_ТИПА_ЭЛЕМЕНТА INTEGER, ССЫЛКА INTEGER, НОМЕР INTEGER);
CREATE TABLE ТОЧКА (КОД_ЭЛЕМЕНТА INTEGER, НОМЕР INTEGER, X REAL, Y REAL);

-- SettingPribors' own tables of saved configurations (Form1's conn; FormArchiv reads them through connIntegr)
CREATE TABLE Pribors (Id INTEGER PRIMARY KEY, Definition TEXT, Data DATETIME, IsDelete INTEGER, Identif INTEGER,
  CountZone INTEGER);
CREATE TABLE genParamm (IdPribor INTEGER, [Position] INTEGER, CountZone INTEGER, Pcn1mode INTEGER, Pcn2mode INTEGER,
  Pcn3mode INTEGER, NumFaultPcn INTEGER, Fault220 INTEGER, ZV INTEGER, FireZv INTEGER, AutoSet INTEGER,
  FireNoGet INTEGER);
CREATE TABLE LineParamm (IdPribor INTEGER, [Position] INTEGER, TypeLine INTEGER, Notm INTEGER, NumPcn INTEGER,
  Mode INTEGER, DelSet INTEGER, Silent INTEGER, DelSir INTEGER, NumPcnFault INTEGER, DelSiriZv INTEGER);
CREATE TABLE NameZone (IdPribor INTEGER, [Position] INTEGER, NameZone TEXT);
CREATE TABLE KeyParamm (IdPribor INTEGER, IdKey INTEGER, [Position] INTEGER, Line0 INTEGER, Line1 INTEGER,
  Line2 INTEGER, Line3 INTEGER, Line4 INTEGER, Line5 INTEGER, Line6 INTEGER, Line7 INTEGER, Line8 INTEGER,
  Line9 INTEGER, Line10 INTEGER, Line11 INTEGER);
CREATE TABLE KeyAttribute (IdPribor INTEGER, IdKey INTEGER, IdPartition INTEGER, SortKey INTEGER, Identif TEXT,
  Attribute INTEGER, Def TEXT);
CREATE TABLE UsersParamm (IdPribor INTEGER, [Position] INTEGER, NumberUser INTEGER, NumberPhone TEXT, [Canal] INTEGER,
  TimeDialing INTEGER, [Event] INTEGER, IdLine INTEGER, SettingSMS INTEGER, IdKey INTEGER, NotSendTM INTEGER,
  [Password] TEXT, FailtGSM INTEGER);
CREATE TABLE KommGSMParamm (IdPribor INTEGER, [Position] INTEGER, DialNummGTS INTEGER, WaitAnswer INTEGER,
  CountSIM INTEGER, TimeSwitchSIM INTEGER, NummObject INTEGER, QueryPass INTEGER, RemoutControl INTEGER, Mikr INTEGER,
  ZaprosGTS INTEGER, ZoneDisableGTS INTEGER, ZoneRemoutControl INTEGER, NummBalans1 TEXT, NummBalans2 TEXT,
  MarkBalans1 TEXT, MarkBalans2 TEXT, LastLimitBalans1 INTEGER, LastLimitBalans2 INTEGER, TopTemperature1 INTEGER,
  TopTemperature2 INTEGER, BottomTemperature1 INTEGER, BottomTemperature2 INTEGER, KontrAfterFailure INTEGER);
CREATE TABLE DevParamm (IdPribor INTEGER, idLine INTEGER);
CREATE TABLE StructurePockets (TableName TEXT, FieldName TEXT, [Position] INTEGER, PositionInByte INTEGER,
  Length INTEGER, Step INTEGER, TypeData TEXT);
