-- Stand-in for the monitoring software's database Graphical.sar: the map pictures that SettingPribors
-- (Granit.createPriborDB, fillFieldInDB) writes and reads through connGraph.
CREATE TABLE PCNdb (dbVer INTEGER, Main INTEGER);
INSERT INTO PCNdb (dbVer, Main) VALUES (630, 0);
CREATE TABLE Picture (IdPicture INTEGER PRIMARY KEY AUTOINCREMENT, Data LONGBINARY, Pressed LONGBINARY,
  [Schema] LONGBINARY);
