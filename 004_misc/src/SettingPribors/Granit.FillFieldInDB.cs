/*
 * Loads one stored device's configuration from the integrity database into this Granit instance's
 * fields and arrays. fillFieldInDB reads the ПРИБОР row and unpacks its ДАННЫЕ blob at fixed
 * offsets. It then fills outputs from ВЫХОД, zones and their sensors from ЗОНА and ДАТЧИК, keys
 * from КЛЮЧИ, and partition membership from РАЗДЕЛ. It calls kommInField for communicators 0 and
 * 1, and finally rebuilds the map list from КАРТЫ_ОБЪЕКТОВ, reading pictures through the second
 * connection. arrLineIn, arrKey, arrPartition and arrModem must already be sized, and the map pass
 * must come after sensor loading because it overwrites sensor fields set earlier.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Ixtario.Controls;

namespace SettingPribors
{
    /// <summary>
    /// Объект прибора
    /// </summary>
    public partial class Granit : Pribor
    {        
        /// <param name="connIntegr">Соединение для подключения к проекту с сервером</param>
        /// <param name="idPribor">ID прибора в базе</param>
        public void fillFieldInDB(OleDbConnection connIntegr, OleDbConnection connGraph, int idPribor)
        {
            // Every later read indexes row 0 of this view directly, so a ПРИБОР row must exist for
            // idPribor; otherwise the indexer throws and nothing after this point is loaded.
            DataView dv = Func.getSelectDb(connIntegr, "select КОД_ТП, ДАННЫЕ, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, PermanentTest from ПРИБОР where КОД_ПРИБОРА = " + idPribor);

            int idTP = Convert.ToInt32(dv[0]["КОД_ТП"]);

            // Only КОД_ТП codes 24 to 27 change countZone; any other code leaves the previous
            // value in place. For example, a device stored with КОД_ТП 26 gets countZone = 8.
            switch (idTP)
            {
                case 24:
                    countZone = 3;
                    break;
                case 25:
                    countZone = 5;
                    break;
                case 26:
                    countZone = 8;
                    break;
                case 27:
                    countZone = 12;
                    break;
            }

            // The general-settings blob is read at fixed offsets up to 1199, so it must be at
            // least 1200 bytes long; a shorter or null value throws and ends the load here.
            byte[] arrByte = (byte[])dv[0]["ДАННЫЕ"];

            #region 

            // This flag is inverted: a zero byte at offset 8 gives fireZv = 1, and any nonzero
            // byte gives 0.
            fireZv = arrByte[8] == 0 ? 1 : 0;

            // autoSet, numFaultPcn, zv, fault220 and MainNumKomm take their byte unchanged, so
            // each stays in the range 0 to 255.
            autoSet = arrByte[10];

            numFaultPcn = arrByte[1195];

            zv = arrByte[13];

            // fireNoGet is also inverted: a nonzero byte at offset 11 gives 0, and zero gives 1.
            fireNoGet = arrByte[11] != 0 ? 0 : 1;

            fault220 = arrByte[1196];
            
            // Integer division by 6 truncates the stored interval: 120 becomes 20, and 125 also
            // becomes 20.
            IWork = Convert.ToInt32(dv[0]["ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ"])/6;
            
            MainNumKomm = arrByte[1197];

            // IWorkDisarmed comes straight from the PermanentTest column rather than from the
            // blob.
            IWorkDisarmed = Convert.ToInt32(dv[0]["PermanentTest"]);

            Random r = new Random();

            bool fl = true;
            while (fl)
            {
                int rand = r.Next(0, 2000000000);
                DataView dvc = Func.getSelectDb(connIntegr, "select Count(*) from ПРИБОР where ID = " + rand);
                if (Convert.ToInt32(dvc[0][0]) == 0)
                {
                    fl = false;
                }
            }
            // The stored byte is scaled by 30, so byte 4 gives 120 and the largest byte, 255,
            // gives 7650; TimeToMain below uses the same rule.
            TimeToReserve = arrByte[1198] * 30;

            TimeToMain = arrByte[1199] * 30;
            #endregion

            #region
            // Each output query must return at least one row, or the indexer throws and the rest
            // of the load is skipped. Type 1 rows are told apart by НОМЕР_ВЫХОДА 1 and 2. The type
            // 8 query has no number filter, so pcn3 takes the first matching row.
            DataView dvOut = Func.getSelectDb(connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 1 and НОМЕР_ВЫХОДА = 1 and КОД_ПРИБОРА = " + idPribor);
            pcn1mode = Convert.ToInt32(dvOut[0][0]);

            dvOut = Func.getSelectDb(connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 1 and НОМЕР_ВЫХОДА = 2 and КОД_ПРИБОРА = " + idPribor);
            pcn2mode = Convert.ToInt32(dvOut[0][0]);

            dvOut = Func.getSelectDb(connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 8 and КОД_ПРИБОРА = " + idPribor);
            pcn3 = Convert.ToInt32(dvOut[0][0]);
            #endregion

            // i is a position, not a zone number. Zones are fetched ordered by НОМЕР_ЗОНЫ and
            // packed into arrLineIn from slot 0, so a gap in the numbering shifts every later zone
            // down one slot.
            int i = 0;

            DataView dvZone = Func.getSelectDb(connIntegr, "select КОД_ЗОНЫ, КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ТЗ, НОМЕР_ЗОНЫ, ХАРАКТЕРИСТИКА, ДАННЫЕ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " order by НОМЕР_ЗОНЫ");
            #region
            foreach (DataRowView drv in dvZone)
            {
                // The per-zone blob is cast outside the try, so a non-binary ДАННЫЕ value ends the
                // whole method.
                byte[] arrByteZone = (byte[])drv["ДАННЫЕ"];
                // An index failure partway through stops the assignments at that point. With a
                // 5-byte blob, for example, offsets 4, 0, 1 and 2 are copied, offset 8 throws, and
                // _delSirZv and _delSir keep their previous values.
                try
                {
                    arrLineIn[i]._numPcnFault = arrByteZone[4];
                    arrLineIn[i]._mode = arrByteZone[0];
                    arrLineIn[i]._delSet = arrByteZone[1];
                    arrLineIn[i]._silent = arrByteZone[2];
                    arrLineIn[i]._delSirZv = arrByteZone[8];
                    arrLineIn[i]._delSir = arrByteZone[3];
                }
                catch { }

                // КОД_ТЗ 2 maps to _typeLine 0; every other value maps to 1.
                arrLineIn[i]._typeLine = Convert.ToInt32(drv["КОД_ТЗ"]) == 2 ? 0 : 1;

                // The partition number is looked up through the zone's КОД_РАЗДЕЛА. With no match,
                // _partition keeps whatever it held before.
                DataView dvPart = Func.getSelectDb(connIntegr, "select НОМЕР_РАЗДЕЛА from РАЗДЕЛ where КОД_РАЗДЕЛА = " + drv["КОД_РАЗДЕЛА"].ToString());
                if ((dvPart != null) && (dvPart.Count != 0))
                {
                    arrLineIn[i]._partition = Convert.ToInt32(dvPart[0]["НОМЕР_РАЗДЕЛА"]);
                }

                arrLineIn[i]._nameZone = drv["ХАРАКТЕРИСТИКА"].ToString();

                // The sensor list is rebuilt through createArrRR whenever it does not hold exactly
                // 32 entries. This check runs before any arrRR index below.
                if (arrRR.Count != 32)
                    createArrRR(connIntegr);

                DataView dvRR = Func.getSelectDb(connIntegr, "select КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА from ДАТЧИК where КОД_ЗОНЫ = " + drv["КОД_ЗОНЫ"].ToString());
                foreach (DataRowView drvRR in dvRR)
                {
                    // НОМЕР_ДАТЧИКА is 1-based, so sensor 2 goes to arrRR[1]. A number of 0 or one
                    // beyond the list's length throws and ends the load.
                    int nummDev = Convert.ToInt32(drvRR["НОМЕР_ДАТЧИКА"]) - 1;

                    arrRR[nummDev]._typeDevice = Convert.ToInt32(drvRR["КОД_ТИПА_ДАТЧИКА"]);

                    // Find returns the first type entry whose code matches. When none matches,
                    // _nameDevice is left as it was.
                    TypeDevice td1 = arrTypeDevice.Find(typeR => { return arrRR[nummDev]._typeDevice == typeR._typeDevice; });
                    if (td1 != null)
                    {
                        arrRR[nummDev]._nameDevice = td1._nameDevice;
                    }

                    arrRR[nummDev]._idZone = Convert.ToInt32(drvRR["КОД_ЗОНЫ"]);

                    // This re-reads the zone number of the zone being processed, because dvRR was
                    // filtered by that zone's КОД_ЗОНЫ. The zone row is expected to exist.
                    DataView dvNl = Func.getSelectDb(connIntegr, "select НОМЕР_ЗОНЫ from ЗОНА where КОД_ЗОНЫ = " + drvRR["КОД_ЗОНЫ"].ToString());
                    arrRR[nummDev]._nummLine = Convert.ToInt32(dvNl[0]["НОМЕР_ЗОНЫ"]);

                    // The sensor number serves both as _nummDevice and as _addressDevice.
                    arrRR[nummDev]._nummDevice = Convert.ToInt32(drvRR["НОМЕР_ДАТЧИКА"]);

                    arrRR[nummDev]._addressDevice = Convert.ToInt32(drvRR["НОМЕР_ДАТЧИКА"]);
                }

                i++;
            }
            #endregion //зоны

            // Key numbers start at 1, so the Key at position k in arrKey is matched to НОМЕР_КЛЮЧА
            // k + 1.
            i = 1;
            foreach (Key key in arrKey)
            {
                // Deleted keys are excluded by УДАЛЕН = false. When no row matches, the Key object
                // is left untouched rather than cleared.
                DataView dvKeys = Func.getSelectDb(connIntegr, "select КОД_КЛЮЧА, ИДЕНТИФИКАТОР, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА from КЛЮЧИ inner join ИДЕНТИФИКАТОР on КЛЮЧИ.КОД_ИДЕНТИФИКАТОРА = ИДЕНТИФИКАТОР.КОД_ИДЕНТИФИКАТОРА where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_КЛЮЧА = " + i + " and КЛЮЧИ.УДАЛЕН = false");
                #region
                if ((dvKeys != null) && (dvKeys.Count != 0))
                {
                    // Every "X" is removed and then only the last 14 characters are kept.
                    // "XXF6E5D4C3B2A101" becomes "F6E5D4C3B2A101", which is already 14 characters;
                    // a 16-character remainder would lose its first two.
                    key._tmk = dvKeys[0]["ИДЕНТИФИКАТОР"].ToString().Replace("X", "");
                    if (key._tmk.Length > 14)
                        key._tmk = key._tmk.Substring(key._tmk.Length - 14, 14);

                    // Only key types 2, 4, 1 and 5 set _tma, to 1, 2, 126 and 5 respectively. Any
                    // other type leaves _tma unchanged.
                    switch (Convert.ToInt32(dvKeys[0]["КОД_ТИПА_КЛЮЧА"]))
                    {
                        case 2:
                            key._tma = 1;
                            break;
                        case 4:
                            key._tma = 2;
                            break;
                        case 1:
                            key._tma = 126;
                            break;
                        case 5:
                            key._tma = 5;
                            break;
                    }

                    key._nummKey = i;
                    key._idPerson = Convert.ToInt32(dvKeys[0]["КОД_ПЕРСОНАЛА"]);

                    // [Р-К] links a key to partitions. The first linked partition number is used,
                    // or 0 when the key has no link.
                    DataView dvPartKey = Func.getSelectDb(connIntegr, "select НОМЕР_РАЗДЕЛА from [Р-К] inner join РАЗДЕЛ on [Р-К].КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА where [Р-К].КОД_КЛЮЧА = " + dvKeys[0]["КОД_КЛЮЧА"].ToString());
                    key._partition = dvPartKey.Count != 0 ? Convert.ToInt32(dvPartKey[0]["НОМЕР_РАЗДЕЛА"]) : 0;

                    key._typeKey = Convert.ToInt32(dvKeys[0]["КОД_ТИПА_ИДЕНТИФИКАТОРА"]);
                }
                i++;
                #endregion
            }

            DataView dvPartition = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА, НОМЕР_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor);
            #region
            // Partition number n is stored at arrPartition[n - 1], and numbers of 0 or below are
            // skipped. For example, partition 2 holding zones 6 and 7 sets _arrZone[5] and
            // _arrZone[6] to 1. Flags are only ever set here, never cleared.
            foreach (DataRowView drv in dvPartition)
            {
                if (Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]) > 0)
                {
                    arrPartition[Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]) - 1]._index = Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]);

                    DataView dvLs = Func.getSelectDb(connIntegr, "select НОМЕР_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " and КОД_РАЗДЕЛА = " + drv["КОД_РАЗДЕЛА"].ToString());
                    foreach (DataRowView drvLs in dvLs)
                    {
                        arrPartition[Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]) - 1]._arrZone[Convert.ToInt32(drvLs["НОМЕР_ЗОНЫ"]) - 1] = 1;
                    }
                }
            }
            #endregion //разделы

            #region
            // Communicator slots 0 and 1 are read from МОДЕМ rows with НОМЕР_МОДЕМА 1 and 2.
            kommInField(connIntegr, 0, idPribor);
            kommInField(connIntegr, 1, idPribor);

            // i is reused from here on as the index of the map within arrGraphShema.
            i = 0;

#region

            // The map list is rebuilt from empty. An entry is appended only when the list length
            // equals i, so each distinct map adds exactly one GShema and its _idShema equals its
            // position.
            arrGraphShema.Clear();
            // Collects the distinct maps that hold an element tied to this device. Elements of
            // type 34 are matched through ПРИБОР, type 29 through ЗОНА, type 33 through РАЗДЕЛ,
            // and types 1 to 5 and 36 through the sensor's zone in ЗОНА_1.
            DataView dvGraphSh = Func.getSelectDb(connIntegr, "SELECT DISTINCT ЭЛЕМЕНТЫ_КАРТЫ.КОД_КАРТЫ FROM ((((ЭЛЕМЕНТЫ_КАРТЫ LEFT JOIN РАЗДЕЛ ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = РАЗДЕЛ.КОД_РАЗДЕЛА) LEFT JOIN ЗОНА ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ЗОНА.КОД_ЗОНЫ) LEFT JOIN ДАТЧИК ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ДАТЧИК.КОД_ДАТЧИКА) LEFT JOIN ПРИБОР ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ПРИБОР.КОД_ПРИБОРА) LEFT JOIN ЗОНА AS ЗОНА_1 ON ДАТЧИК.КОД_ЗОНЫ = ЗОНА_1.КОД_ЗОНЫ WHERE IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=34,[ПРИБОР].[КОД_ПРИБОРА]=" + idPribor + ",[ПРИБОР].[КОД_ПРИБОРА]>0) OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=29,[ЗОНА].[КОД_ПРИБОРА]=" + idPribor + ",[ЗОНА].[КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=33,[РАЗДЕЛ]![КОД_ПРИБОРА]=" + idPribor + ",[РАЗДЕЛ]![КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА] IN (1,2,3,4,5,36),[ЗОНА_1]![КОД_ПРИБОРА]=" + idPribor + ",[ЗОНА_1]![КОД_ПРИБОРА]>0)");

            foreach (DataRowView drv in dvGraphSh)
            {
                // Map name and picture id come from the integrity database, while the picture
                // itself comes from connGraph. A map without a КАРТЫ_ОБЪЕКТОВ row throws here,
                // outside the try.
                DataView dvMap = Func.getSelectDb(connIntegr, "SELECT НАИМЕНОВАНИЕ, ХАРАКТЕРИСТИКА, IdPicture from КАРТЫ_ОБЪЕКТОВ where КОД_КАРТЫ = " + drv[0].ToString());
                DataView dvImage = Func.getSelectDb(connGraph, "select [Schema], Data, Pressed  from Picture where IdPicture = " + dvMap[0]["IdPicture"].ToString());
                if (arrGraphShema.Count == i)
                {
                    arrGraphShema.Add(new GShema());
                }
                arrGraphShema[i]._idShema = i;

                // If the picture row is missing or a blob fails to cast or deserialize, the
                // remaining fields are skipped. _idDbShema is assigned last, so it stays unset
                // whenever any earlier step fails.
                try
                {
                    arrGraphShema[i]._nameShema = dvMap[0]["НАИМЕНОВАНИЕ"].ToString();
                    arrGraphShema[i]._byteGraph = (byte[])dvImage[0]["Data"];
                    arrGraphShema[i]._shema = Func.DeSerializ((byte[])dvImage[0]["Schema"]);
                    arrGraphShema[i]._idDbShema = Convert.ToInt32(drv["КОД_КАРТЫ"]);
                }
                catch { }

                //датчики прибора на карте: ССЫЛКА - код датчика, НОМЕР - номер элемента карты
                DataView dvShem = Func.getSelectDb(connIntegr, "select ДАТЧИК.КОД_ЗОНЫ, ДАТЧИК.НОМЕР_ДАТЧИКА, ЭЛЕМЕНТЫ_КАРТЫ.НОМЕР from ЭЛЕМЕНТЫ_КАРТЫ inner join ДАТЧИК on ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ДАТЧИК.КОД_ДАТЧИКА " +
                    "where КОД_КАРТЫ = " + drv["КОД_КАРТЫ"] + " and КОД_ТИПА_ЭЛЕМЕНТА in (1,2,3,4,5,36) and ДАТЧИК.КОД_ПРИБОРА = " + idPribor);
                // For each sensor of this device placed on the map, this records its zone and the
                // element's НОМЕР as _indexGraph. A sensor placed on several maps keeps the values
                // from the last map processed.
                foreach (DataRowView drvShem in dvShem)
                {
                    arrRR[Convert.ToInt32(drvShem["НОМЕР_ДАТЧИКА"]) - 1]._idZone = Convert.ToInt32(drvShem["КОД_ЗОНЫ"]);
                    arrRR[Convert.ToInt32(drvShem["НОМЕР_ДАТЧИКА"]) - 1]._indexGraph = Convert.ToInt32(drvShem["НОМЕР"]);
                }

                i++;
            }

#endregion
            #endregion                       
        }

        /// <summary>
        /// Builds the communicator for slot nummKomm from its МОДЕМ row. Only modem type 4 produces
        /// a ModemGSM and type 3 a ModemIP; any other type leaves arrModem[nummKomm] as it was.
        /// Because the whole body is inside the catch, a missing row, missing channel or short blob
        /// ends the method quietly, possibly leaving a newly created modem only partly filled.
        /// </summary>
        private void kommInField(OleDbConnection connIntegr, int nummKomm, int idP)
        {
            try
            {
                DataView dvModemU = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + idP + " and НОМЕР_МОДЕМА = " + (nummKomm + 1));
                // The modem blob is read at fixed offsets that differ between the GSM and IP
                // layouts.
                byte[] copyByte = (byte[])dvModemU[0]["ДАННЫЕ"];

                // ASCIIEncoding decodes each byte above 127 as "?". The strings below strip "?"
                // for that reason, while zero bytes stay in the result unless removed separately.
                ASCIIEncoding encoder1 = new ASCIIEncoding();

                int idModem = Convert.ToInt32(dvModemU[0]["КОД_ТИПА_МОДЕМА"]);
                #region
                switch (idModem)
                {
                    case 4://GSM
                        {
                            arrModem[nummKomm] = new ModemGSM(1);


                            ((ModemGSM)arrModem[nummKomm])._identifKomm = Convert.ToInt32(dvModemU[0]["ИДЕНТИФИКАТОР"]);

                            ((ModemGSM)arrModem[nummKomm])._identParol = Convert.ToInt32(dvModemU[0]["ПАРОЛЬ"]);

                            ((ModemGSM)arrModem[nummKomm])._isGTS = copyByte[1];

                            ((ModemGSM)(arrModem[nummKomm]))._dialNumm = copyByte[98];

                            ((ModemGSM)(arrModem[nummKomm]))._waitAnswer = copyByte[96];

                            ((ModemGSM)(arrModem[nummKomm]))._countSIM = copyByte[2];

                            // Byte 175 value 0 clears _isGPRS, and values 1 to 3 set it. Any other
                            // value leaves the constructor's value in place.
                            switch (copyByte[175])
                            {
                                case 0:
                                    ((ModemGSM)(arrModem[nummKomm]))._isGPRS = 0;
                                    break;
                                case 1:
                                case 2:
                                case 3:
                                    ((ModemGSM)(arrModem[nummKomm]))._isGPRS = 1;
                                    break;
                            }

                            ((ModemGSM)(arrModem[nummKomm]))._timeSwitchSIM = copyByte[174];

                            ((ModemGSM)(arrModem[nummKomm]))._intervalTestMessage = copyByte[176];

                            ((ModemGSM)(arrModem[nummKomm]))._periodRepeatMessage = copyByte[177];

                            ((ModemGSM)(arrModem[nummKomm]))._nummKeyCrypt = copyByte[147];

                            // idState is a class field rather than a local, so it is set before
                            // the channel loop copies it into every destination channel and it
                            // keeps this value after the method returns.
                            idState = copyByte[146];


                            // The 15 bytes at offset 99 hold a number that ends at the first zero
                            // byte. Bytes after that zero are dropped even when they are nonzero,
                            // and the unused tail of arrByte2 stays zero.
                            byte[] arrByte = new byte[15];
                            byte[] arrByte2 = new byte[15];

                            System.Array.Copy(copyByte, 99, arrByte, 0, 15);
                            for (int i = 0; i < arrByte.Length; i++)
                            {
                                if (arrByte[i] == 0)
                                    break;
                                arrByte2[i] = arrByte[i];
                            }

                            ((ModemGSM)(arrModem[nummKomm]))._numm7 = Func.getArrByteFromString(Func.AsciiArrayToString(arrByte2).Replace("\0", ""));


                            // The same zero-terminated copy is applied to the 15 bytes at offset
                            // 114 for _numm8. The later ports and SIM strings are read at offsets
                            // 178 and 180, and as 30- or 20-byte fields from 182 to 321.
                            arrByte = new byte[15];
                            arrByte2 = new byte[15];
                            System.Array.Copy(copyByte, 114, arrByte, 0, 15);
                            for (int i = 0; i < arrByte.Length; i++)
                            {
                                if (arrByte[i] == 0)
                                    break;
                                arrByte2[i] = arrByte[i];
                            }

                            ((ModemGSM)(arrModem[nummKomm]))._numm8 = Func.getArrByteFromString(Func.AsciiArrayToString(arrByte2).Replace("\0", ""));

                            ((ModemGSM)(arrModem[nummKomm]))._UDPPortLocal = BitConverter.ToUInt16(copyByte, 178);

                            ((ModemGSM)(arrModem[nummKomm]))._UDPPortRemout = BitConverter.ToUInt16(copyByte, 180);

                            ((ModemGSM)(arrModem[nummKomm]))._accessPointName1 = encoder1.GetString(copyByte, 182, 30).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._accessPointName2 = encoder1.GetString(copyByte, 252, 30).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._userNameSIM1 = encoder1.GetString(copyByte, 212, 20).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._userNameSIM2 = encoder1.GetString(copyByte, 282, 20).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._passwordSIM1 = encoder1.GetString(copyByte, 232, 20).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._passwordSIM2 = encoder1.GetString(copyByte, 302, 20).Replace("?", "");

                            ((ModemGSM)(arrModem[nummKomm]))._nummATS = encoder1.GetString(copyByte, 165, 5).Replace("\0", "");

                

                            switch (copyByte[175])
                            {
                                case 0:
                                    ((ModemGSM)(arrModem[nummKomm]))._isGPRS = 0;
                                    break;
                                case 1:
                                case 2:
                                case 3:
                                    ((ModemGSM)(arrModem[nummKomm]))._isGPRS = 1;
                                    break;
                            }

                            // The type 1 channel of this modem supplies the _nummOwnGTS number.
                            // With no such channel the field keeps its previous value.
                            DataView dvNummGSM = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_МОДЕМА = " + dvModemU[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 1");
                            if ((dvNummGSM != null) && (dvNummGSM.Count != 0))
                            {
                                ((ModemGSM)(arrModem[nummKomm]))._nummOwnGTS = dvNummGSM[0]["ТЕЛЕФОН"].ToString();
                            }

                            // When the SIM 1 channel exists, its connection, login and password
                            // replace the values just decoded from the blob. Without it, the blob
                            // values remain.
                            DataView dvNummSIM1 = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_МОДЕМА = " + dvModemU[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 1");
                            if ((dvNummSIM1 != null) && (dvNummSIM1.Count != 0))
                            {
                                ((ModemGSM)(arrModem[nummKomm]))._nummOwnSim1 = dvNummSIM1[0]["ТЕЛЕФОН"].ToString();
                                ((ModemGSM)(arrModem[nummKomm]))._accessPointName1 = dvNummSIM1[0]["СОЕДИНЕНИЕ"].ToString().Replace("?", "");
                                ((ModemGSM)(arrModem[nummKomm]))._userNameSIM1 = dvNummSIM1[0]["ЛОГИН"].ToString().Replace("?", "");
                                ((ModemGSM)(arrModem[nummKomm]))._passwordSIM1 = dvNummSIM1[0]["ПАРОЛЬ"].ToString().Replace("?", "");
                            }

                            // The same override applies to SIM 2, using the channel with НОМЕР 2.
                            DataView dvNummSIM2 = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_МОДЕМА = " + dvModemU[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 2");
                            if ((dvNummSIM2 != null) && (dvNummSIM2.Count != 0))
                            {
                                ((ModemGSM)(arrModem[nummKomm]))._nummOwnSim2 = dvNummSIM2[0]["ТЕЛЕФОН"].ToString();
                                ((ModemGSM)(arrModem[nummKomm]))._accessPointName2 = dvNummSIM2[0]["СОЕДИНЕНИЕ"].ToString().Replace("?", "");
                                ((ModemGSM)(arrModem[nummKomm]))._userNameSIM2 = dvNummSIM2[0]["ЛОГИН"].ToString().Replace("?", "");
                                ((ModemGSM)(arrModem[nummKomm]))._passwordSIM2 = dvNummSIM2[0]["ПАРОЛЬ"].ToString().Replace("?", "");
                            }

                            // Each КАНАЛЫ_МОДЕМА link whose source channel belongs to this modem
                            // names one destination channel. The query has no ORDER BY, so the
                            // slots follow the order in which rows are returned.
                            DataView dvChannelDest = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН from КАНАЛЫ_МОДЕМА inner join КАНАЛ on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ.КОД_КАНАЛА where КАНАЛ.КОД_МОДЕМА = " + dvModemU[0]["КОД_МОДЕМА"].ToString());

                            // Each destination channel is expected to exist, because
                            // dvCannalTemp[0] is read without a count check.
                            for (int ccc = 0; ccc < dvChannelDest.Count; ccc++)
                            {
                                DataView dvCannalTemp = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_КАНАЛА = " + dvChannelDest[ccc]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"].ToString());
                                modemNumm _chanal = new modemNumm();

                                // The stored channel type code is passed through
                                // Func.convertIdCanalRaldadorToConf before it is kept.
                                _chanal._idCanal = Func.convertIdCanalRaldadorToConf(Convert.ToInt32(dvCannalTemp[0]["КОД_ТИПА_КАНАЛА"]));

                                _chanal._idKodCanal = Convert.ToInt32(dvChannelDest[ccc]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"]);

                                _chanal._idKodState = idState;

                                _chanal._numm = dvCannalTemp[0]["ТЕЛЕФОН"].ToString();

                                // Only the first six destinations are kept, in _numm1 to _numm6; a
                                // seventh or later link is read but not stored.
                                switch (ccc)
                                {
                                    case 0:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm1 = _chanal;
                                        break;
                                    case 1:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm2 = _chanal;
                                        break;
                                    case 2:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm3 = _chanal;
                                        break;
                                    case 3:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm4 = _chanal;
                                        break;
                                    case 4:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm5 = _chanal;
                                        break;
                                    case 5:
                                        ((ModemGSM)(arrModem[nummKomm]))._numm6 = _chanal;
                                        break;
                                }
                            }

                            break; 
                        }
                    case 3://IP
                        {
                            arrModem[nummKomm] = new ModemIP(2);


                            ((ModemIP)arrModem[nummKomm])._identifKomm = Convert.ToInt32(dvModemU[0]["ИДЕНТИФИКАТОР"]);

                            ((ModemIP)arrModem[nummKomm])._identParol = Convert.ToInt32(dvModemU[0]["ПАРОЛЬ"]);

                            // The four addresses are 15-byte ASCII fields at offsets 49, 64, 79
                            // and 131. Each copy fully overwrites the reused buffer, so no bytes
                            // carry over from the previous field.
                            byte[] arrByte = new byte[15];
                            string result = "";
                            Array.Copy(copyByte, 49, arrByte, 0, arrByte.Length);

                            result = encoder1.GetString(arrByte);

                            ((ModemIP)arrModem[nummKomm])._IPAddressLAN = Func.convertIPStrintToArrByte(result);

                            Array.Copy(copyByte, 64, arrByte, 0, arrByte.Length);

                            result = encoder1.GetString(arrByte);

                            ((ModemIP)arrModem[nummKomm])._maskNet = Func.convertIPStrintToArrByte(result);

                            Array.Copy(copyByte, 79, arrByte, 0, arrByte.Length);

                            result = encoder1.GetString(arrByte);

                            ((ModemIP)arrModem[nummKomm])._gateway = Func.convertIPStrintToArrByte(result);

                            Array.Copy(copyByte, 131, arrByte, 0, arrByte.Length);

                            result = encoder1.GetString(arrByte);

                            ((ModemIP)arrModem[nummKomm])._IPAddressWAN = Func.convertIPStrintToArrByte(result);

                            // Only the first destination link is used. With no link, the indexer
                            // throws and the outer catch ends the method, leaving the port and the
                            // later fields unset.
                            DataView dvChannelDest = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН from КАНАЛЫ_МОДЕМА inner join КАНАЛ on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ.КОД_КАНАЛА where КАНАЛ.КОД_МОДЕМА = " + dvModemU[0]["КОД_МОДЕМА"].ToString());
                            DataView dvIPDest = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ where КОД_КАНАЛА = " + dvChannelDest[0]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"].ToString());

                            ((ModemIP)arrModem[nummKomm])._idDestination = Convert.ToInt32(dvIPDest[0]["КОД_КАНАЛА"]);
                            ((ModemIP)arrModem[nummKomm])._IPDestination = Func.convertIPStrintToArrByte(dvIPDest[0]["ТЕЛЕФОН"].ToString());

                            // Two bytes at offset 94 are placed in a zero-filled 4-byte buffer, so
                            // ToInt32 yields 0 to 65535 in machine byte order. On a little-endian
                            // machine, bytes 0x10 0x27 give 10000.
                            arrByte = new byte[4];
                            Array.Copy(copyByte, 94, arrByte, 0, 2);
                            ((ModemIP)arrModem[nummKomm])._UDPPort = BitConverter.ToInt32(arrByte, 0);

                            ((ModemIP)arrModem[nummKomm])._modePribor = copyByte[97];

                            ((ModemIP)arrModem[nummKomm])._intervalTestMessage = copyByte[129];

                            ((ModemIP)arrModem[nummKomm])._countRepeatMessage = copyByte[130];

                            ((ModemIP)arrModem[nummKomm])._nummKeyCrypt = copyByte[147];

                            break; 
                        }
                }
                #endregion
            }
            catch
            {

            }
        }       
    }
}
