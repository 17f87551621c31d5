/*
 * Translates a device settings image (a byte array) to and from the fields of this Granit object
 * and its arrModem, arrKey, arrLineIn and arrPartition collections, and builds the option lists
 * that editor controls show for communicator settings. convertArrInField reads scalar settings
 * from fixed offsets near 3200. It then passes fixed-size slices to helper parsers: 16-byte key
 * records from 1024, 4-byte line records from 3072, and two 432-byte communicator blocks at 0 and
 * 432. Some parsers resolve phone numbers and addresses to channel records through OleDb queries.
 * convertFieldInByte writes the same layout back and finishes with a checksum byte. parammKomm
 * appends choices to nv and sets typeControl for one setting of one communicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SettingPribors.Properties;
using System.Data;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Net;

namespace SettingPribors
{
    public partial class Granit : Pribor
    {
        /// <summary>
        /// Modem type 1 is treated as ModemGSM and type 2 as ModemIP, with indexSwitch selecting
        /// the setting. Each NV gets a caption, its value and the modem's current value for that
        /// setting. Entries are appended to nv without clearing it. An indexSwitch with no matching
        /// case leaves both nv and typeControl as they were.
        /// </summary>
        private void parammKomm(int indexSwitch, int indexArr, int indexKomm, OleDbConnection connIntegr)
        {
            switch (arrModem[indexKomm]._typeModem)
            {
                case 1:
                    switch (indexSwitch)
                    {
                        case 0:
                            // When idPribor is -1, no database lookup is done and the full choice
                            // list is offered.
                            if (idPribor != -1)
                            {
                                // The modem row is found by device id and the 1-based communicator
                                // number, so indexKomm 0 queries НОМЕР_МОДЕМА 1.
                                DataView dv = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_МОДЕМА = " + (indexKomm + 1));
                                if (dv != null && dv.Count != 0)
                                {
                                    // The number of КАНАЛ rows tied to this modem narrows the SIM
                                    // count choices. With 0 rows the choices are "Не
                                    // использовать", 1 and 2. With 1 row they are 1 and 2. With 2
                                    // rows only 2 is offered. With 3 or more rows nothing is
                                    // added, although typeControl still becomes ComboBox.
                                    DataView dv2 = Func.getSelectDb(connIntegr, "select НОМЕР from КАНАЛ where КОД_МОДЕМА = " + Convert.ToInt32(dv[0][0]));
                                    if (dv2 != null)
                                    {
                                        if (dv2.Count == 0)
                                        {
                                            for (int i = 0; i <= 2; i++)
                                            {
                                                if (i == 0)
                                                {
                                                    nv.Add(new NV("Не использовать", i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                                }
                                                else
                                                {
                                                    nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                                }
                                            }
                                        }
                                        else if (dv2.Count == 1)
                                        {
                                            for (int i = 1; i <= 2; i++)
                                            {
                                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                            }
                                        }
                                        else if (dv2.Count == 2)
                                        {
                                            nv.Add(new NV(2.ToString(), 2, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                        }
                                    }
                                    else
                                    {
                                        // A null result from the channel query falls back to the
                                        // full three-entry list, just as a missing modem row or an
                                        // idPribor of -1 does.
                                        for (int i = 0; i <= 2; i++)
                                        {
                                            if (i == 0)
                                            {
                                                nv.Add(new NV("Не использовать", i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                            }
                                            else
                                            {
                                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i <= 2; i++)
                                    {
                                        if (i == 0)
                                        {
                                            nv.Add(new NV("Не использовать", i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                        }
                                        else
                                        {
                                            nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i <= 2; i++)
                                {
                                    if (i == 0)
                                    {
                                        nv.Add(new NV("Не использовать", i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                    }
                                    else
                                    {
                                        nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._countSIM));
                                    }
                                }
                            }
                            typeControl = "ComboBox";
                            break;

                        case 1:
                        case 2:
                            // Settings 1 and 2 are edited as free text, so no list is built.
                            typeControl = "TextBox";
                            break;
                        case 3:
                            // Yes maps to 1 and No maps to 0, matching how arrPriborInByteKommGSM
                            // derives _isGPRS from the access point names.
                            nv.Add(new NV("Да", 1, (arrModem[indexKomm] as ModemGSM)._isGPRS));
                            nv.Add(new NV("Нет", 0, (arrModem[indexKomm] as ModemGSM)._isGPRS));
                            typeControl = "ComboBox";
                            break;
                        case 4:
                            // The loop is inclusive, so it produces 211 entries, from 40 to 250.
                            for (int i = 40; i <= 250; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._timeSwitchSIM));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 5:
                        case 6:
                        case 7:
                            // These settings add nothing and leave typeControl at whatever value
                            // it already held.
                            break;
                        case 8:
                            // The step of 5 gives ten entries: 15, 20, …, 60.
                            for (int i = 15; i <= 60; i += 5)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._intervalTestMessage));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 9:
                            for (int i = 5; i <= 255; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._periodRepeatMessage));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 10:
                            // Ten consecutive ports are offered, 49301 through 49310. Case 11
                            // offers the same range for the remote port.
                            for (int i = 49301; i <= 49310; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._UDPPortLocal));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 11:
                            for (int i = 49301; i <= 49310; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemGSM)._UDPPortRemout));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 12:
                            // Each row of Page contributes one entry, whose caption and value both
                            // come from Num.
                            DataView dvPage = Func.getSelectDb(connIntegr, "select Num, Val from Page");
                            foreach (DataRowView drv in dvPage)
                            {

                                nv.Add(new NV(drv["Num"].ToString(), Convert.ToInt32(drv["Num"]), (arrModem[indexKomm] as ModemGSM)._nummKeyCrypt));
                            }
                            typeControl = "ComboBox";
                            break;
                    }
                    break;

                case 2:
                    switch (indexSwitch)
                    {
                        case 0:
                        case 1:
                        case 2:
                            typeControl = "TextBox";
                            break;
                        case 3:
                            // The default port 1235 is always the first entry, whichever branch
                            // follows.
                            nv.Add(new NV("1235", 1235, (arrModem[indexKomm] as ModemIP)._UDPPort));
                            if (!isDBRaldador) // Если не база Лавины
                            {
                                // A non-default port read from the device is added as an extra
                                // entry so that it stays selectable. If the port equals 1235, the
                                // list holds only that single entry.
                                if ((arrModem[indexKomm] as ModemIP)._UDPPort != 1235) // Если считанный порт не порт по умолчанию
                                    nv.Add(new NV((arrModem[indexKomm] as ModemIP)._UDPPort.ToString(), (arrModem[indexKomm] as ModemIP)._UDPPort, (arrModem[indexKomm] as ModemIP)._UDPPort));
                            }
                            else
                            { // Сделать изменяемым для базы Лавины
                                // In this branch the list is 1235 followed by the ten ports
                                // 49301–49310.
                                for (int i = 49301; i <= 49310; i++)
                                {
                                    nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemIP)._UDPPort));
                                }
                            }
                            typeControl = "ComboBox";
                            break;
                        case 4:
                            for (int i = 5; i <= 60; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemIP)._intervalTestMessage));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 5:
                            for (int i = 2; i <= 10; i++)
                            {
                                nv.Add(new NV(i.ToString(), i, (arrModem[indexKomm] as ModemIP)._countRepeatMessage));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 6:
                            typeControl = "TextBox";
                            break;
                        case 7:
                            DataView dv = Func.getSelectDb(connIntegr, "select Num, Val from Page");
                            foreach (DataRowView drv in dv)
                            {
                                nv.Add(new NV(drv["Num"].ToString(), Convert.ToInt32(drv["Num"]), (arrModem[indexKomm] as ModemIP)._nummKeyCrypt));
                            }
                            typeControl = "ComboBox";
                            break;
                        case 8:
                            // The captions are ТЕЛЕФОН values and the values are КОД_КАНАЛА codes.
                            // The current value is _idDestination, which arrPriborInByteKommIP
                            // fills by looking up the destination address text in ТЕЛЕФОН.
                            DataView dv1 = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН " +
                                                                        "from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА " +
                                                                        "where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА = 3");
                            foreach (DataRowView drv in dv1)
                            {
                                nv.Add(new NV(drv["ТЕЛЕФОН"].ToString(), Convert.ToInt32(drv["КОД_КАНАЛА"]), (arrModem[indexKomm] as ModemIP)._idDestination));
                            }
                            typeControl = "ComboBox";
                            break;
                    }
                    break;
            }
        }

        #region Функции преобразований
        /// <summary>
        /// count bytes starting at position are copied into a zeroed 4-byte buffer and read with
        /// BitConverter, so byte order follows the machine (low byte first on common hardware). For
        /// example, {0x34, 0x12} with count 2 yields 4660. A count above 4 throws.
        /// </summary>
        public int convertByteToInt(byte[] b, int position, int count)
        {
            byte[] bNew = new byte[4];
            Array.Copy(b, position, bNew, 0, count);
            return BitConverter.ToInt32(bNew, 0);
        }

        /// <summary>
        /// The low count bytes of value are written into b at position, and b itself is returned.
        /// For example, 4660 with count 2 writes 0x34, 0x12. When count exceeds 4, the bytes beyond
        /// the fourth are written as zeros.
        /// </summary>
        public byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            byte[] bNew = new byte[count];
            Array.Copy(BitConverter.GetBytes(value), bNew, Math.Min(count, 4));
            Array.Copy(bNew, 0, b, position, count);
            return b;
        }

        #region arrInField
        /// <summary>
        /// The image is only read and is returned as it came in. Parsing order matters: keys go
        /// before lines because AddPartition can replace a partition's _arrZone array, and
        /// arrPriborInByteLine then marks zones in those arrays.
        /// </summary>
        public byte[] convertArrInField(byte[] dataPriborSett, OleDbConnection connIntegr) // С прибора в поля
        {           
            int i = 0;

            IWork = dataPriborSett[3204];

            IWorkDisarmed = dataPriborSett[3215];

            MainNumKomm = dataPriborSett[3205];

            idProg = dataPriborSett[3206];

            TimeToReserve = dataPriborSett[3210];

            TimeToMain = dataPriborSett[3211];

            byte[] b = new byte[4];


            // Bytes 3212–3213 form the object number, low byte first, with the upper two bytes
            // left zero.
            Array.Copy(dataPriborSett, 3212, b, 0, 2);
            nummObj = BitConverter.ToInt32(b, 0);
            try
            {
                // The number is kept only when a non-deleted ОБЪЕКТ row with a nonzero
                // КОД_ПРЕДПРИЯТИЯ has it; otherwise it becomes 0. Any exception, such as a failed
                // query, leaves the raw number in place.
                DataView dataRowView = Func.getSelectDb(connIntegr,"select Count(*) from ОБЪЕКТ where КОД_ПРЕДПРИЯТИЯ <> 0 and УДАЛЕН = false and НОМЕР_ОБЪЕКТА =" +nummObj);
                nummObj = Convert.ToInt32(dataRowView[0][0]) == 0 ? 0 : nummObj;
            }
            catch { }
            // Every byte value other than 4 is stored as state 1.
            statePribor = (dataPriborSett[3214] != 4) ? 1 : 4;

            #region Общая группа
            byte[] arrGeneral = new byte[4];
            // The general group occupies bytes 3200–3203. It is read before the keys, and
            // convertFieldInByte writes it back at the same place.
            Array.Copy(dataPriborSett, 3200, arrGeneral, 0, 4);
            arrPriborInByteGen(arrGeneral);
            #endregion

            #region память ключей

            // Each element of arrKey consumes the next 16 bytes from 1024, in collection order, so
            // the collection's size sets how much of the image is read.
            i = 1024;
            foreach (Key key in arrKey)
            {

                byte[] arrKeyByte = new byte[16];
                Array.Copy(dataPriborSett, i, arrKeyByte, 0, 16);
                arrPriborInByteKey(arrKeyByte, key);
                i += 16;
            }

            #endregion

            #region Входные линии

            // Each element of arrLineIn consumes 4 bytes from 3072, and its ordinal n becomes the
            // zone index marked in its partition.
            i = 3072;
            int n = 0;
            foreach (LinesIN line in arrLineIn)
            {
                byte[] arrLineInt = new byte[4];
                Array.Copy(dataPriborSett, i, arrLineInt, 0, 4);
                arrPriborInByteLine(arrLineInt, line, n);
                i += 4;
                n++;
            }

            #endregion

            #region Коммуникаторы

            #region 1-й коммуникатор
            // The first communicator spans bytes 0–431 and the second spans 432–863. A modem type
            // other than 1 or 2 leaves that modem untouched.
            byte[] arrKom1 = new byte[432];
        
            Array.Copy(dataPriborSett, 0, arrKom1, 0, arrKom1.Length);
            if (arrModem[0]._typeModem == 1)
                arrPriborInByteKommGSM(arrKom1, 0, connIntegr);
            else if (arrModem[0]._typeModem == 2)
                arrPriborInByteKommIP(arrKom1, 0, connIntegr);
            #endregion
            
            #region 2-й коммуникатор

            byte[] arrKom2 = new byte[432];
            Array.Copy(dataPriborSett, 432, arrKom2, 0, arrKom2.Length);
            if (arrModem[1]._typeModem == 1)
                arrPriborInByteKommGSM(arrKom2, 1, connIntegr);
            else if (arrModem[1]._typeModem == 2)
                arrPriborInByteKommIP(arrKom2, 1, connIntegr);

            #endregion

            #endregion

            return dataPriborSett;
        }


        /// <summary>
        /// Fields come from single bytes through Func.getIntFromByte, called with a byte, a
        /// position and a width. b[0] feeds both pcn modes, b[1] feeds seven one-wide flags at
        /// positions 0–6, and b[2] feeds pcn3. b[3] is not read here.
        /// </summary>
        void arrPriborInByteGen(byte[] b)
        {
            pcn1mode = Func.getIntFromByte(b[0], 0, 3);
            pcn2mode = Func.getIntFromByte(b[0], 2, 3);
            pcn3 = Func.getIntFromByte(b[2], 0, 3);
            numFaultPcn = Func.getIntFromByte(b[1], 0, 1);
            fault220 = Func.getIntFromByte(b[1], 1, 1);
            faultSir = Func.getIntFromByte(b[1], 2, 1);
            zv = Func.getIntFromByte(b[1], 3, 1);
            fireZv = Func.getIntFromByte(b[1], 4, 1);
            autoSet = Func.getIntFromByte(b[1], 5, 1);
            fireNoGet = Func.getIntFromByte(b[1], 6, 1);
        }

        /// <summary>
        /// b[0] packs delays, the silent flag, the mode and the fault pcn number. b[1] and b[2]
        /// each supply one flag, and b[3] holds the partition number. Any exception ends filling
        /// for this line without a message, so fields not yet assigned keep their earlier values.
        /// </summary>
        void arrPriborInByteLine(byte[] b, LinesIN line, int counterLine)
        {
            try
            {
                line._delSet = Func.getIntFromByte(b[0], 0, 3);
                line._delSir = Func.getIntFromByte(b[0], 2, 1);
                line._silent = Func.getIntFromByte(b[0], 3, 1);
                int tmpTypeLine = Func.getIntFromByte(b[0], 4, 3);
                line._mode = tmpTypeLine;
                // The full mode value is kept in _mode, while _typeLine only records whether the
                // mode is zero (0) or not (1).
                line._typeLine = tmpTypeLine == 0 ? 0 : 1;
                line._numPcnFault = Func.getIntFromByte(b[0], 6, 1);
                line._notm = Func.getIntFromByte(b[1], 7, 1);
                line._delSirZv = Func.getIntFromByte(b[2], 0, 1);
                // A partition number of 0 or above _countZone falls back to partition 1. For
                // example, a byte of 0 makes the line belong to partition 1.
                line._partition = (b[3] <= _countZone && b[3] != 0) ? b[3] : 1;
                // The line's position in arrLineIn is used as the index into its partition's zone
                // array.
                arrPartition[line._partition - 1]._arrZone[counterLine] = 1;
            }
            catch
            {

            }
        }

        /// <summary>
        /// The type byte sits at b[7]. Only types 1, 2, 5 and 126 are decoded, and any other value
        /// sets _tma to -1, leaving the key's other fields as they were.
        /// </summary>
        void arrPriborInByteKey(byte[] b, Key key)
        {
            int typeKey = b[7];
            if (typeKey == 1 || typeKey == 2 || typeKey == 126 || typeKey == 5)
            {
                byte[] arrPart = new byte[4];
                // Bytes 8–11 hold the zone bitmap handed to AddPartition, and b[15] holds the
                // key's partition number.
                Array.Copy(b, 8, arrPart, 0, 4);

                string strNumm = "";
                // With b[0]=2 and b[1]=1, bytes 2–6 are turned into hex text, read back to front
                // with every F dropped. For example, 12 34 5F FF FF gives "12345FFFFF", which
                // becomes "54321".
                if (b[1] == 1 && b[0] == 2)
                {
                    string srt = BitConverter.ToString(b, 2, 5).Replace("-", "");
                    for (int i = srt.Length - 1; i >= 0; i--)
                    {
                        if (srt[i].ToString() != "F")
                            strNumm += srt[i];
                    }
                    key._typeKey = 3;
                }
                else
                {
                    // Otherwise bytes 0–6 are reversed and rendered as 14 hex digits. _typeKey
                    // becomes 5 for type 5 and 2 for the other accepted types.
                    byte[] tmpPin = new byte[7];
                    Array.Copy(b, 0, tmpPin, 0, 7);
                    Array.Reverse(tmpPin);
                    strNumm = BitConverter.ToString(tmpPin, 0, 7).Replace("-", "");
                    key._typeKey = typeKey == 5 ? 5 : 2;
                }
                key._tmk = strNumm;
                key._tma = typeKey;
                key._partition = AddPartition(arrPart, b[15]);
            }
            else key._tma = -1;
        }

        /// <summary>
        /// Reads one 432-byte GSM communicator block into the ModemGSM at arrModem[nummKomm].
        /// Scalars come from fixed offsets: dialling at 8–9, SIM count and switch time at 278–279,
        /// and test and repeat timing at 420–421.
        /// </summary>
        public void arrPriborInByteKommGSM(byte[] b, int nummKomm, OleDbConnection connIntegr) // заполнение GSM-ом
        {
            ASCIIEncoding ae = new ASCIIEncoding();
            byte[] byteBuffer;

            (arrModem[nummKomm] as ModemGSM)._dialNumm = b[8];

            (arrModem[nummKomm] as ModemGSM)._waitAnswer = b[9];

            (arrModem[nummKomm] as ModemGSM)._countSIM = b[278];

            (arrModem[nummKomm] as ModemGSM)._timeSwitchSIM = b[279];

            // Six 17-byte number records start at 13, 30, 47, 64, 81 and 98, and each is resolved
            // against the database by convertArrToStructNumm. The records at 115 and 132 are
            // copied raw into the modem's existing arrays instead.
            byte[] bNumm = new byte[17];

            Array.Copy(b, 13, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm1 = convertArrToStructNumm(bNumm, connIntegr);

            bNumm = new byte[17];
            Array.Copy(b, 30, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm2 = convertArrToStructNumm(bNumm, connIntegr);

            bNumm = new byte[17];
            Array.Copy(b, 47, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm3 = convertArrToStructNumm(bNumm, connIntegr);

            bNumm = new byte[17];
            Array.Copy(b, 64, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm4 = convertArrToStructNumm(bNumm, connIntegr);

            bNumm = new byte[17];
            Array.Copy(b, 81, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm5 = convertArrToStructNumm(bNumm, connIntegr);

            bNumm = new byte[17];
            Array.Copy(b, 98, bNumm, 0, 17);
            (arrModem[nummKomm] as ModemGSM)._numm6 = convertArrToStructNumm(bNumm, connIntegr);

            Array.Copy(b, 115, (arrModem[nummKomm] as ModemGSM)._numm7, 0, 17);
            Array.Copy(b, 132, (arrModem[nummKomm] as ModemGSM)._numm8, 0, 17);

            // Each own SIM number is 10 bytes, converted digit by digit by
            // convertArrPhoneToString.
            byte[] arrPh = new byte[10];
            Array.Copy(b, 128, arrPh, 0, 10);
            (arrModem[nummKomm] as ModemGSM)._nummOwnSim1 = convertArrPhoneToString(arrPh);

            arrPh = new byte[10];
            Array.Copy(b, 138, arrPh, 0, 10);
            (arrModem[nummKomm] as ModemGSM)._nummOwnSim2 = convertArrPhoneToString(arrPh);

            byteBuffer = new byte[30];
            Array.Copy(b, 280, byteBuffer, 0, byteBuffer.Length);
            // Text fields are set only when their first byte is neither 0 nor 255. Otherwise the
            // modem keeps its previous value for that field.
            if (byteBuffer[0] != 0 && byteBuffer[0] != 255)
            {
                (arrModem[nummKomm] as ModemGSM)._accessPointName1 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            byteBuffer = new byte[20];
            Array.Copy(b, 310, byteBuffer, 0, byteBuffer.Length);
            if (byteBuffer[0] != 255 && byteBuffer[0] != 0)
            {
                (arrModem[nummKomm] as ModemGSM)._userNameSIM1 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            byteBuffer = new byte[20];
            Array.Copy(b, 330, byteBuffer, 0, byteBuffer.Length);
            if (byteBuffer[0] != 255 && byteBuffer[0] != 0)
            {
                (arrModem[nummKomm] as ModemGSM)._passwordSIM1 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            byteBuffer = new byte[30];
            Array.Copy(b, 350, byteBuffer, 0, byteBuffer.Length);
            if (byteBuffer[0] != 255 && byteBuffer[0] != 0)
            {
                (arrModem[nummKomm] as ModemGSM)._accessPointName2 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            byteBuffer = new byte[20];
            Array.Copy(b, 380, byteBuffer, 0, byteBuffer.Length);
            if (byteBuffer[0] != 255 && byteBuffer[0] != 0)
            {
                (arrModem[nummKomm] as ModemGSM)._userNameSIM2 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            byteBuffer = new byte[20];
            Array.Copy(b, 400, byteBuffer, 0, byteBuffer.Length);
            if (byteBuffer[0] != 255 && byteBuffer[0] != 0)
            {
                (arrModem[nummKomm] as ModemGSM)._passwordSIM2 = Func.AsciiArrayToStringNo255And0(byteBuffer).Trim();
            }

            // GPRS counts as enabled when either access point name is non-empty after NULs are
            // removed.
            if ((arrModem[nummKomm] as ModemGSM)._accessPointName1.Replace("\0", "") == "" && (arrModem[nummKomm] as ModemGSM)._accessPointName2.Replace("\0", "") == "")
                (arrModem[nummKomm] as ModemGSM)._isGPRS = 0;
            else
                (arrModem[nummKomm] as ModemGSM)._isGPRS = 1;

            (arrModem[nummKomm] as ModemGSM)._intervalTestMessage = b[420];
            (arrModem[nummKomm] as ModemGSM)._periodRepeatMessage = b[421];

            // Local and remote UDP ports are two bytes each at 422 and 424, low byte first.
            byte[] num = new byte[4];
            Array.Copy(b, 422, num, 0, 2);
            (arrModem[nummKomm] as ModemGSM)._UDPPortLocal = BitConverter.ToInt32(num, 0);
            num = new byte[4];
            Array.Copy(b, 424, num, 0, 2);
            (arrModem[nummKomm] as ModemGSM)._UDPPortRemout = BitConverter.ToInt32(num, 0);
        }

        /// <summary>
        /// Reads one 432-byte IP communicator block into the ModemIP at arrModem[nummKomm].
        /// Addresses are copied as 4 raw bytes into the modem's existing arrays, and the scalar
        /// settings come from single bytes at 23, 48, 50 and 53.
        /// </summary>
        public void arrPriborInByteKommIP(byte[] b, int nummKomm, OleDbConnection connIntegr) // заполнение IP-ом
        {
            Array.Copy(b, 30, (arrModem[nummKomm] as ModemIP)._IPAddressLAN, 0, 4);

            byte[] withWAN = new byte[4];
            Array.Copy(b, 70, withWAN, 0, withWAN.Length);
            // The WAN address at 70 is used unless all four of its bytes are zero, in which case
            // the LAN address at 30 is copied into the WAN field as well.
            if (Func.comparArr(new byte[4], withWAN))
                Array.Copy(b, 30, (arrModem[nummKomm] as ModemIP)._IPAddressWAN, 0, 4);
            else
                Array.Copy(b, 70, (arrModem[nummKomm] as ModemIP)._IPAddressWAN, 0, 4);

            Array.Copy(b, 42, (arrModem[nummKomm] as ModemIP)._maskNet, 0, 4);
            Array.Copy(b, 38, (arrModem[nummKomm] as ModemIP)._gateway, 0, 4);

            Array.Copy(b, 34, (arrModem[nummKomm] as ModemIP)._IPDestination, 0, 4);
            // The four destination bytes become dotted address text, which is then matched exactly
            // against ТЕЛЕФОН.
            IPAddress ip = new IPAddress((arrModem[nummKomm] as ModemIP)._IPDestination);
            string testStr = ip.ToString();
            DataView dv = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where ТЕЛЕФОН = '" + testStr.Replace("'", "''") + "'");
            // When no channel matches, _idDestination keeps its previous value.
            if (dv != null && dv.Count != 0)
            {
                (arrModem[nummKomm] as ModemIP)._idDestination = Convert.ToInt32(dv[0]["КОД_КАНАЛА"]);
            }

            // The UDP port is two bytes at 46, low byte first, and parammKomm compares it against
            // the default 1235.
            byte[] num = new byte[4];
            Array.Copy(b, 46, num, 0, 2);
            (arrModem[nummKomm] as ModemIP)._UDPPort = BitConverter.ToInt32(num, 0);

            (arrModem[nummKomm] as ModemIP)._modePribor = b[23];

            (arrModem[nummKomm] as ModemIP)._intervalTestMessage = b[48];
            (arrModem[nummKomm] as ModemIP)._countRepeatMessage = b[50];

            (arrModem[nummKomm] as ModemIP)._nummKeyCrypt = b[53];

        }
        #endregion

        /// <summary>
        /// Twelve one-wide fields are unpacked, one per zone. Indices 0–7 come from b[0] positions
        /// 0–7, and indices 8–11 come from b[1] positions 0–3, because j becomes 1 at i=8, making
        /// i-j*8 run from 0 to 3. Bytes 2 and 3 are not read.
        /// </summary>
        private int AddPartition(byte[] b, int nummPart)
        {
            int[] bInt = new int[12];

            int j = 0;
            for (int i = 0; i < 12; i++)
            {
                if (i % 8 == 0 && i != 0) { j++; }
                bInt[i] = Func.getIntFromByte(b[j], i - j * 8, 1);
            }
            // For a partition number other than 0 or -1, the partition's zone array is replaced by
            // the new 12-element array and its _index is set. The number is returned unchanged in
            // every case.
            if (nummPart != 0 && nummPart != -1)
            {
                arrPartition[nummPart - 1]._arrZone = bInt;
                arrPartition[nummPart - 1]._index = nummPart;
            }
            return nummPart;
        }


        /// <summary>
        /// Decodes a 17-byte number record, where b[15] is the channel kind and bytes 0–14 hold the
        /// number. Defaults are _idKodCanal -1 (no channel found) and _idKodState 1.
        /// </summary>
        internal static modemNumm convertArrToStructNumm(byte[] b, OleDbConnection connIntegr)
        {
            string numm = "";

            modemNumm structNumm = new modemNumm();

            int tmpIdCanal = b[15];
            structNumm._idCanal = tmpIdCanal;
            structNumm._idKodCanal = -1;
            structNumm._idKodState = 1;
            // For kind 2, the bytes before the first 255 are treated as ASCII text. A first byte
            // of 0 or 255 leaves the number empty.
            if (tmpIdCanal == 2)
            {
                byte[] b1 = new byte[15];

                Array.Copy(b, 0, b1, 0, 15);

                if (b1[0] != 255 && b1[0] != 0)
                {
                    byte[] b2 = new byte[15];
                    int n = 0;
                    for (int i = 0; i < b1.Length; i++)
                    {
                        if (b1[i] == 255)
                        {
                            break;
                        }
                        else
                        {
                            b2[i] = b1[i];
                            n++;
                        }
                    }
                    // The buffer is trimmed to the n bytes copied before the first 255, so the
                    // padding is not part of the text.
                    Array.Resize<byte>(ref b2, n);
                    numm = Func.AsciiArrayToString(b2);
                }
            }
            else if (b[0] != 255 && b[0] != 0)
            {
                // For other kinds, each byte is appended as a decimal number, except that 251 and
                // 238 map to the characters given in the comments below. The loop stops at 255.
                // For example, bytes 8, 9, 1, 255 give "891".
                for (int i = 0; i < 15; i++)
                {
                    if (b[i] == 255 || b[0] == 0)
                    {
                        break;
                    }
                    if (b[i] == 251)//251 = "+"
                    {
                        numm += ("+");
                    }
                    else if (b[i] == 238)//238 = "W"
                    {
                        numm += ("W");
                    }
                    else
                        numm += (b[i]);
                }
            }

            // W characters are removed before both the emptiness test and the lookups. A number
            // that ends up empty marks the record unused, with _idCanal set to -1.
            string newNumm = numm.Replace("w", "").Replace("W", "");
            if (newNumm != "")
            {
                switch (tmpIdCanal) 
                {
                    // Each ГОРОД row whose КОД occurs in the number sets _idKodState. If the
                    // digits after the code equal ДЛИНА_ГТС, the number from the code onward is
                    // looked up in КАНАЛ, and the first match ends the loop. For example,
                    // "81234567" with КОД "12" and ДЛИНА_ГТС 5 gives "1234567".
                    case 0:
                        DataView dv1 = Func.getSelectDb(connIntegr, "select КОД_ГОРОДА, КОД, ДЛИНА_ГТС from ГОРОД");
                        foreach (DataRowView drv in dv1)
                        {
                            int indexKod = newNumm.IndexOf(drv["КОД"].ToString());
                            if (indexKod != -1)
                            {
                                structNumm._idKodState = Convert.ToInt32(drv["КОД_ГОРОДА"]);

                                int index_end = drv["КОД"].ToString().Length + indexKod;
                                int ost_length = newNumm.Length - index_end;

                                if (Convert.ToInt32(drv["ДЛИНА_ГТС"]) == ost_length)
                                {
                                    structNumm._numm = newNumm.Remove(0, indexKod);
                                    DataView dv = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where ТЕЛЕФОН = '" + structNumm._numm.Replace("'", "''") + "'");
                                    if (dv != null && dv.Count != 0)
                                    {
                                        structNumm._idKodCanal = Convert.ToInt32(dv[0]["КОД_КАНАЛА"]);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    // For kind 255, the first two characters are dropped when the number is longer
                    // than 2. The first type-2 channel whose ТЕЛЕФОН contains the rest is taken,
                    // and its full ТЕЛЕФОН becomes _numm.
                    case 255:
                        if (newNumm.Length > 2)
                        {
                            newNumm = newNumm.Remove(0, 2);
                        }
                        DataView dv2 = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 2");
                        foreach (DataRowView drv in dv2)
                        {
                            int indexKod = drv["ТЕЛЕФОН"].ToString().IndexOf(newNumm);
                            if (indexKod != -1)
                            {
                                structNumm._idKodCanal = Convert.ToInt32(drv["КОД_КАНАЛА"]);
                                structNumm._numm = drv["ТЕЛЕФОН"].ToString();
                                break;
                            }
                        }
                        break;

                   // For kind 2, the first type-3 channel whose ТЕЛЕФОН contains the decoded text
                   // is chosen, with no trimming.
                   case 2:
                        DataView dv3 = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 3");
                        foreach (DataRowView drv in dv3)
                        {
                            int indexKod = drv["ТЕЛЕФОН"].ToString().IndexOf(newNumm);
                            if (indexKod != -1)
                            {
                                structNumm._idKodCanal = Convert.ToInt32(drv["КОД_КАНАЛА"]);
                                structNumm._numm = drv["ТЕЛЕФОН"].ToString();
                                break;
                            }
                        }
                        break;
                }
            }
            else
            {
                structNumm._idCanal = -1;
                structNumm._numm = "";
            }

            return structNumm;
        }

        /// <summary>
        /// All bytes are appended as decimal numbers, so padding zeros remain in the result. For
        /// example, {7, 9, 0, …} of length 10 gives "7900000000". A first byte of 0 or 255 gives
        /// "".
        /// </summary>
        string convertArrPhoneToString(byte[] b)
        {
            string tmpStr = "";
            if (b.Length != 0 && b[0]!=0 && b[0] != 255)
                for (int i = 0; i < b.Length; i++)
                {
                    tmpStr += b[i];
                }
            return tmpStr;
        }

        /// <summary>
        /// Each character is parsed as one digit into a zeroed 10-byte array. A non-digit
        /// character, or a string longer than 10, throws.
        /// </summary>
        byte[] convertStringPhoneToArr(string str)
        {
            byte[] tmpByte = new byte[10];
            if (str != "")
                for (int i = 0; i < str.Length; i++)
                {
                    tmpByte[i] = byte.Parse(str[i].ToString());
                }
            return tmpByte;
        }
        #endregion

        #region fieldInArr
        /// <summary>
        /// Writes the object's fields into dataPriborSett in place, using the same offsets that
        /// convertArrInField reads, and returns the same array.
        /// </summary>
        public byte[] convertFieldInByte(byte[] dataPriborSett, OleDbConnection connIntegr, int idPribor) // С полей в прибор
        {
            int i = 0;

            dataPriborSett[3204] = (byte)IWork;

            dataPriborSett[3205] = (byte)MainNumKomm;
            bool isSynh = false;
            // Bit 0 of AutoSyn in the first PCNDB row sets isSynh. No rows means no
            // synchronisation.
            DataView dvSynh =  Func.getSelectDb(connIntegr, "select AutoSyn from PCNDB");
            if (dvSynh != null && dvSynh.Count != 0)
            {
                byte synh = (byte)dvSynh[0][0];
            if ((synh & 1) > 0)
                isSynh = true;
            }
            else
            {
                isSynh = false;
            }
            // For an unsaved device (idPribor -1) with synchronisation on, bytes 3206–3209 are
            // zeroed. Otherwise they receive configState, configCode and the low two bytes of
            // permitCode.
            if (idPribor == -1 && isSynh != false)
            {                
                dataPriborSett[3206] = (byte)0;

                dataPriborSett[3207] = (byte)0;

                dataPriborSett[3208] = (byte)0;
                dataPriborSett[3209] = (byte)0;
            }
            else
            {
                dataPriborSett[3206] = (byte)configState;
                dataPriborSett[3207] = (byte)configCode;
                byte[] currentTime = new byte[4];
                byte[] timeByte = new byte[2];
               
                // The low two bytes come first on a little-endian machine. For example, permitCode
                // 0x1234 stores 0x34 at 3208 and 0x12 at 3209.
                currentTime = BitConverter.GetBytes(permitCode);
                Array.Copy(currentTime, 0, timeByte, 0, 2);
                dataPriborSett[3208] = timeByte[0];
                dataPriborSett[3209] = timeByte[1];
            }

            dataPriborSett[3210] = (byte)TimeToReserve;

            dataPriborSett[3211] = (byte)TimeToMain;

            //ИРМ в режиме снят с охраны
            dataPriborSett[3215] = (byte)IWorkDisarmed;

            byte[] word = new byte[4];
            // Only the low two bytes of nummObj are stored, mirroring the two-byte read in
            // convertArrInField.
            word = BitConverter.GetBytes(nummObj);
            dataPriborSett[3212] = word[0];
            dataPriborSett[3213] = word[1];

            dataPriborSett[3214] = (byte)statePribor;

            #region Общая группа
            byte[] arrGeneral = new byte[4];
            // The existing four bytes are passed in and copied back, so the encoder starts from
            // the device's current contents.
            Array.Copy(dataPriborSett, 3200, arrGeneral, 0, 4);
            arrGeneral = arrByteInPriborGen(arrGeneral);
            Array.Copy(arrGeneral, 0, dataPriborSett, 3200, 4);
            #endregion

            #region память ключей
            // Keys are written at the same 16-byte stride from 1024, in arrKey order.
            i = 1024;
            byte[] arrKeyByte;
            foreach (Key key in arrKey)
            {
                arrKeyByte = new byte[16];
                arrKeyByte = getArrByteinPriborKey(key, arrKeyByte);
                Array.Copy(arrKeyByte, 0, dataPriborSett, i, 16);
                i += 16;
            }
            #endregion

            #region Входные линии

            i = 3072;
            int n = 0;
            byte[] arrLineInt;
            byte[] arrLineInGenSave;
            foreach (LinesIN line in arrLineIn)
            {
                arrLineInt = new byte[4];
                // Each line encoder receives the current 4 bytes and returns the block that
                // replaces them.
                Array.Copy(dataPriborSett, i, arrLineInt, 0, 4);
                arrLineInGenSave = arrByteInPriborLine(line, n, arrLineInt);
                Array.Copy(arrLineInGenSave, 0, dataPriborSett, i, 4);

                i += 4;
                n++;
            }

            #endregion

            #region Коммуникаторы

            #region 1-й коммуникатор
            // Each communicator block is copied out, encoded with its own pair of numbers (250 and
            // 1, then 251 and 2), and copied back. An exception leaves that block as it was.
            byte[] arrKom1 = new byte[432];
            Array.Copy(dataPriborSett, 0, arrKom1, 0, arrKom1.Length);
            try
            {
                if (arrModem[0]._typeModem == 1)
                    Array.Copy(arrByteInPriborKommGSM(arrModem[0], arrKom1, connIntegr, 250, 1, idPribor, isSynh), 0, dataPriborSett, 0, 432);
                else if (arrModem[0]._typeModem == 2)
                    Array.Copy(arrByteInPriborKommIP(arrModem[0], arrKom1, connIntegr, 250, 1, idPribor, isSynh), 0, dataPriborSett, 0, 432);
            }
            catch { }
            #endregion

            #region 2-й коммуникатор

            byte[] arrKom2 = new byte[432];
            Array.Copy(dataPriborSett, 432, arrKom2, 0, arrKom2.Length);

            try
            {
                if (arrModem[1]._typeModem == 1)
                    Array.Copy(arrByteInPriborKommGSM(arrModem[1], arrKom2, connIntegr, 251, 2, idPribor, isSynh), 0, dataPriborSett, 432, 432);
                else if (arrModem[1]._typeModem == 2)
                    Array.Copy(arrByteInPriborKommIP(arrModem[1], arrKom2, connIntegr, 251, 2, idPribor, isSynh), 0, dataPriborSett, 432, 432);
            }
            catch { }
            #endregion

            #endregion

            // The checksum is written after every other field, so it must remain the final step,
            // and it goes into the array's last byte.
            dataPriborSett[dataPriborSett.Length - 1] = (byte)Func.calcCheckSumm(dataPriborSett);

            return dataPriborSett;
        }
        #endregion
    }
}
