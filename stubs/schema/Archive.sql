-- Stand-in for the monitoring software's database Archive.sar: the journal that SettingPribors
-- (Granit.createPriborDB, kommInDB) writes through connArchiv.
CREATE TABLE PCNdb (dbVer INTEGER, Main INTEGER);
INSERT INTO PCNdb (dbVer, Main) VALUES (630, 0);
CREATE TABLE Journal (B INTEGER, D INTEGER, C INTEGER, E DATETIME, G TEXT);
