/*
 * Saves the settings of one communication module of a Granit device to the database. kommInDB
 * packs the module's settings into a fixed-size byte block and inserts it as a МОДЕМ row for
 * idPribor. It then recreates the module's КАНАЛ rows and КАНАЛЫ_МОДЕМА routing links, and writes
 * a Journal row through the archive connection. typeKomm selects one of two layouts: "GT" reads a
 * ModemGSM from arrModem and "IP" reads a ModemIP. Each new row's id is read back with a Max query
 * right after its insert, so every insert must run before the query that fetches its id. escapeSql
 * doubles quotes in text values placed inside SQL literals.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace SettingPribors
{
    public partial class Granit : Pribor
    {
        /// <summary>
        /// Writes module nummKomm (a zero-based index into arrModem) and returns the new
        /// КОД_МОДЕМА. It returns -1 when typeKomm is neither "GT" nor "IP" or when that arrModem
        /// slot is null. connIntegr receives the МОДЕМ, КАНАЛ and КАНАЛЫ_МОДЕМА writes; connArchiv
        /// receives only the Journal row. Exceptions from command.ExecuteNonQuery are not caught in
        /// this method and reach the caller.
        /// </summary>
        private int kommInDB(OleDbConnection connIntegr, OleDbConnection connArchiv, int nummKomm, string typeKomm, Byte[] b)
        {
            // -1 is the result for both early returns and for any typeKomm other than the two
            // handled values.
            int idModem = -1;
            // The comparison is exact and case-sensitive, so "gt" or " GT" falls through to the IP
            // test and then to the -1 result.
            if (typeKomm == "GT")
            {
                // An empty slot means there is no module at this position; nothing is written and
                // -1 is returned.
                if (arrModem[nummKomm] == null)
                    return idModem;
                // GSM block: 323 bytes, zero-initialised, so any offset not set below is stored as
                // 0. Offsets used: 1 GTS flag, 2 SIM count, 96 wait answer, 98 dial number, 99 and
                // 114 two 15-byte phone numbers, 146 idState, 147 key number, 165 ATS number,
                // 174-177 single-byte settings, 178 and 180 two ports, 182-321 six 0xFF-padded
                // text slots.
                Byte[] data = new Byte[323];
                ASCIIEncoding ascEncod = new ASCIIEncoding();
                Byte[] mass = new Byte[15];

                // A GTS flag without an own GTS number is cleared on the modem object itself. As a
                // result, data[1], the GTS channel created further down and the regime choice all
                // see 0.
                if (((ModemGSM)arrModem[nummKomm])._nummOwnGTS == "")
                    ((ModemGSM)arrModem[nummKomm])._isGTS = 0;
                // Byte 175 records which APNs are present: 0 without GPRS, 3 for both, 1 for only
                // the first, 2 for only the second. If GPRS is on but both names are empty, no
                // branch matches and the byte keeps its default 0.
                if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
                    data[175] = (byte)0;
                else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
                    data[175] = (byte)3;
                else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 == "")
                    data[175] = (byte)1;
                else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 == "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
                    data[175] = (byte)2;
                // The (byte) casts keep only the low 8 bits in the default unchecked context. For
                // example, a value of 300 is stored as 44.
                data[174] = (byte)((ModemGSM)arrModem[nummKomm])._timeSwitchSIM;
                data[176] = (byte)((ModemGSM)arrModem[nummKomm])._intervalTestMessage;
                data[177] = (byte)((ModemGSM)arrModem[nummKomm])._periodRepeatMessage;
                // The key number also goes into the Page column of the МОДЕМ row.
                data[147] = (byte)((ModemGSM)arrModem[nummKomm])._nummKeyCrypt;

                // idState is written here and again as КОД_ГОРОДА in the МОДЕМ insert.
                data[146] = (byte)idState;

                mass = new Byte[15];
                // The phone number held in _numm7 is converted to ASCII text for the 15-byte slot
                // starting at 99.
                mass = ascEncod.GetBytes(Func.getStringFromArrBytesPhone(((ModemGSM)arrModem[nummKomm])._numm7));
                if (mass.Length != 0)
                {
                    // _numm7 is scanned for its first 0xFF byte. From that index up to index 14,
                    // the ASCII copy is overwritten with zeros. Example: 0xFF at index 11 zeroes
                    // mass[11] through mass[14], so only the first 11 characters keep their
                    // values. With no 0xFF in the first 15 bytes, the text is left as converted.
                    for (int i = 0; i < 15; i++)
                    {
                        if (((ModemGSM)arrModem[nummKomm])._numm7[i] == 255)
                        {
                            Array.Copy(new byte[15 - i], 0, mass, i, 15 - i);
                            break;
                        }
                    }
                }
                // The copy length is mass.Length, not a fixed 15. The slot at 99 ends at 113,
                // where the next number begins.
                Array.Copy(mass, 0, data, 99, mass.Length);

                // The second number gets the same zero-fill treatment and goes into the slot from
                // 114 to 128.
                mass = ascEncod.GetBytes(Func.getStringFromArrBytesPhone(((ModemGSM)arrModem[nummKomm])._numm8));
                if (mass.Length != 0)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        if (((ModemGSM)arrModem[nummKomm])._numm8[i] == 255)
                        {
                            Array.Copy(new byte[15 - i], 0, mass, i, 15 - i);
                            break;
                        }
                    }
                }
                Array.Copy(mass, 0, data, 114, mass.Length);

                mass = new Byte[2];
                // Only the first two bytes of BitConverter's output are kept. On a little-endian
                // machine these are the low-order bytes, so the local port is stored low byte
                // first at 178 and 179.
                mass = BitConverter.GetBytes(((ModemGSM)arrModem[nummKomm])._UDPPortLocal);
                Array.Copy(mass, 0, data, 178, 2);

                mass = new Byte[2];
                // The remote port goes to 180 and 181 the same way. It is also reused as ПОРТ in
                // every GSM routing link.
                mass = BitConverter.GetBytes(((ModemGSM)arrModem[nummKomm])._UDPPortRemout);
                Array.Copy(mass, 0, data, 180, 2);

                // Each text slot is first filled with 0xFF. The ASCII text is then copied over the
                // start of the slot and one 0xFF is written right after it. Example: APN "abc"
                // gives 61 62 63 FF, followed by FF padding up to byte 211. Every 'я' is removed
                // from the text before it is encoded.
                mass = new Byte[30]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 182, 30);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._accessPointName1.Replace("я", ""));
                // A name that fills all 30 bytes puts its terminator on byte 212, the first byte
                // of the SIM 1 user-name slot. That slot's prefill runs later and overwrites the
                // terminator. The slots are written in the order 182, 252, 212, 282, 232, 302, so
                // each later prefill wins over an earlier terminator.
                Array.Copy(mass, 0, data, 182, mass.Length); data[182 + mass.Length] = (byte)255;

                mass = new Byte[30]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 252, 30);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._accessPointName2.Replace("я", ""));
                Array.Copy(mass, 0, data, 252, mass.Length); data[252 + mass.Length] = (byte)255;

                // User-name slots are 20 bytes each: 212 to 231 for SIM 1 and 282 to 301 for SIM
                // 2.
                mass = new Byte[20]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 212, 20);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._userNameSIM1.Replace("я", ""));
                Array.Copy(mass, 0, data, 212, mass.Length); data[212 + mass.Length] = (byte)255;

                mass = new Byte[20]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 282, 20);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._userNameSIM2.Replace("я", ""));
                Array.Copy(mass, 0, data, 282, mass.Length); data[282 + mass.Length] = (byte)255;

                // Password slots are 20 bytes each: 232 to 251 for SIM 1 and 302 to 321 for SIM 2.
                // With a 20-byte password for SIM 2, the terminator lands on 322, the last byte of
                // the block.
                mass = new Byte[20]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 232, 20);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._passwordSIM1.Replace("я", ""));
                Array.Copy(mass, 0, data, 232, mass.Length); data[232 + mass.Length] = (byte)255;

                mass = new Byte[20]; Func.fillArrayByte(mass, 255);
                Array.Copy(mass, 0, data, 302, 20);
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._passwordSIM2.Replace("я", ""));
                Array.Copy(mass, 0, data, 302, mass.Length); data[302 + mass.Length] = (byte)255;


                // The ATS number text starts at 165 and is followed by one 0xFF. It is copied
                // without 'я' removal, unlike the text slots above.
                mass = new Byte[5];
                mass = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._nummATS);
                Array.Copy(mass, 0, data, 165, mass.Length); data[165 + mass.Length] = (byte)255;

                // These header bytes read the modem object after _isGTS may have been cleared
                // above.
                data[1] = (byte)((ModemGSM)arrModem[nummKomm])._isGTS;
                data[98] = (byte)((ModemGSM)arrModem[nummKomm])._dialNumm;
                data[96] = (byte)((ModemGSM)arrModem[nummKomm])._waitAnswer;
                data[2] = (byte)((ModemGSM)arrModem[nummKomm])._countSIM;

                // neut is true only when bit 0 of AutoSyn in the first returned row is set. For
                // example, 3 gives true and 2 gives false. A null or empty result leaves it false.
                bool neut = false;
                DataView tabl = Func.getSelectDb(connIntegr, "select AutoSyn from PCNDB");
                if (tabl != null && tabl.Count != 0)
                {
                    // Unboxing with (Byte) requires the column value to be boxed as a byte; any
                    // other boxed type throws InvalidCastException.
                    Byte prInt = (Byte)tabl[0][0];
                    if ((prInt & 1) > 0)
                    {
                        neut = true;
                    }
                }
                else
                {
                    neut = false;
                }

                // Runs before the МОДЕМ insert. That insert reads _identifKomm and _identParol
                // from the same modem object passed here.
                generateIdentifGSM(arrModem[nummKomm], connIntegr, neut, nummKomm);

                // The МОДЕМ row takes its values from the module: ПРИОРИТЕТ and НОМЕР_МОДЕМА are
                // both nummKomm + 1, and Page holds the key number. ВЕРСИЯ and КОД_ТИПА_МОДЕМА are
                // both 4, КОД_ГОРОДА is idState, and LocalPort and RemotePort are the two UDP
                // ports. Only numeric values are concatenated into this statement.
                OleDbCommand command = connIntegr.CreateCommand();
                command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, " +
                    "ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ВЕРСИЯ, КОД_ГОРОДА, ИДЕНТИФИКАТОР, " +
                    "ПАРОЛЬ, LocalPort, RemotePort) values (" + idPribor + ", 4, @Data, " +
                    (nummKomm + 1) + ", " + ((ModemGSM)arrModem[nummKomm])._intervalTestMessage + ", " + ((ModemGSM)arrModem[nummKomm])._periodRepeatMessage
                    + ", " + ((ModemGSM)arrModem[nummKomm])._nummKeyCrypt + ", " + (nummKomm + 1) + ", 4, " +
                    idState + ", " + ((ModemGSM)arrModem[nummKomm])._identifKomm + ", " + ((ModemGSM)arrModem[nummKomm])._identParol +
                    ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortLocal + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")";

                // OleDb binds parameters by position, not by name. The single @Data placeholder
                // therefore takes the single parameter added here, which carries the 323-byte
                // block into ДАННЫЕ.
                OleDbParameter param = new OleDbParameter("@Data", data);

                command.Parameters.Add(param);
                command.ExecuteNonQuery();

                // The highest КОД_МОДЕМА for idPribor is read back as the id of the row just
                // inserted.
                DataView tabl1 = Func.getSelectDb(connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + idPribor);
                // That id becomes the КОД_МОДЕМА of every channel created below and C in the
                // Journal row.
                idModem = Convert.ToInt32(tabl1[0][0]);

                //добавление в базу данных каналов модема
                Func.getInsertDb(connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                               " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (" +
                                "select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
                                 "inner join МОДЕМ " +
                                 "on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА " +
                                 "where  КОД_ПРИБОРА = " + idPribor + " and КОД_ТИПА_МОДЕМА = 4)");

                // The delete just above removes every КАНАЛЫ_МОДЕМА link whose source channel
                // belongs to any type-4 modem of this device, including rows saved earlier. The
                // new modem has no channels yet. The three ids stay -1 when their channel is not
                // created; for example, idKanal2 stays -1 when _countSIM is 1.
                int idKanal1 = -1; int idKanal2 = -1; int idKanalGTS = -1;
                // Only iterations 0 and 1 create channels, so a _countSIM above 2 adds nothing
                // more and 0 creates none. Each SIM channel has type code 2, the SIM's own number
                // in ТЕЛЕФОН, and НОМЕР 1 or 2.
                for (int i = 0; i < ((ModemGSM)arrModem[nummKomm])._countSIM; i++)
                {
                    if (i == 0)
                    {
                        // If GPRS is off, or GPRS is on but this SIM has no APN, only the phone
                        // number is stored. Otherwise the APN, login and password go into
                        // СОЕДИНЕНИЕ, ЛОГИН and ПАРОЛЬ with 'я' removed and quotes doubled.
                        if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
                        {
                            Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                                idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + "', 1)");
                        }
                        else
                        {
                            if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "")
                                Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" +
                                    idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) +
                                    "', 1, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._accessPointName1.Replace("я", "")) +
                                    "', '" + escapeSql(((ModemGSM)arrModem[nummKomm])._userNameSIM1.Replace("я", "")) +
                                    "', '" + escapeSql(((ModemGSM)arrModem[nummKomm])._passwordSIM1.Replace("я", "")) + "')");
                            else
                                Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                                    idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + "', 1)");
                        }
                        // The id is taken as the highest КОД_КАНАЛА in the whole table, without a
                        // filter on the modem.
                        DataView tablCanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                        idKanal1 = Convert.ToInt32(tablCanal[0][0]);
                    }
                    if (i == 1)
                    {
                        // The second SIM follows the same rules using its _2 fields and НОМЕР 2.
                        if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
                        {
                            Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                                idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + "', 2)");
                        }
                        else
                        {
                            if (((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
                                Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" +
                                    idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) +
                                    "', 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._accessPointName2.Replace("я", "")) +
                                    "', '" + escapeSql(((ModemGSM)arrModem[nummKomm])._userNameSIM2.Replace("я", "")) +
                                    "', '" + escapeSql(((ModemGSM)arrModem[nummKomm])._passwordSIM2.Replace("я", "")) + "')");
                            else
                                Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                                    idModem + ", 2, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + "', 2)");
                        }
                        // idKanal2 feeds only regime 2; the other regimes never read it.
                        DataView tablCanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                        idKanal2 = Convert.ToInt32(tablCanal[0][0]);
                    }

                }

                // The GTS channel has type code 1 and НОМЕР 1 and stores _nummOwnGTS. It exists
                // only when _isGTS is exactly 1.
                if (((ModemGSM)arrModem[nummKomm])._isGTS == 1)
                {
                    Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                        idModem + ", 1, '" + escapeSql(((ModemGSM)arrModem[nummKomm])._nummOwnGTS) + "', 1)");

                    DataView tablCanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                    idKanalGTS = Convert.ToInt32(tablCanal[0][0]);
                }

                // typeRegime decides which channel the routing links start from and which _numm
                // entries become links. 1 starts from SIM 1, 2 from SIM 2, 3 from SIM 1 with only
                // _idCanal 255 entries, and 4 from the GTS channel. 0 writes no links.
                int prior = 1;
                int typeRegime = 0;

                // The checks run in sequence and a later match overrides an earlier one, so GTS
                // mode 4 survives only when no SIM rule applies. Example: GTS on, GPRS off and one
                // SIM first gives 4, then 3.
                if (((ModemGSM)arrModem[nummKomm])._isGTS != 0)
                {
                    typeRegime = 4;
                }
                if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0 && ((ModemGSM)arrModem[nummKomm])._countSIM != 0)
                {
                    typeRegime = 3;
                }
                // With GPRS on and at least one SIM: both APNs empty gives 3; a second APN with
                // two SIMs gives 2; a first APN with one or two SIMs gives 1 and overrides 2.
                // Example: one SIM, APN1 empty and APN2 set matches none of these, so the regime
                // stays 0, or 4 if GTS is on.
                if (((ModemGSM)arrModem[nummKomm])._isGPRS != 0 && ((ModemGSM)arrModem[nummKomm])._countSIM != 0)
                {
                    if (((ModemGSM)arrModem[nummKomm])._accessPointName2 == "" &&
                       ((ModemGSM)arrModem[nummKomm])._accessPointName1 == "")
                    {
                        typeRegime = 3;
                    }
                    if (((ModemGSM)arrModem[nummKomm])._accessPointName2 != "" && ((ModemGSM)arrModem[nummKomm])._countSIM == 2)
                        typeRegime = 2;
                    if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "")
                    {
                        if (((ModemGSM)arrModem[nummKomm])._countSIM == 2 || ((ModemGSM)arrModem[nummKomm])._countSIM == 1)
                            typeRegime = 1;
                    }
                }


                // Two passes run over the six destination entries _numm1 to _numm6. The first pass
                // links entries with _idCanal 2, the second those with 255, all from idKanal1.
                // ПРИОРИТЕТ counts up from 1 across both passes, and ПОРТ is the remote UDP port.
                // Example: _numm1 = 255, _numm2 = 2 and _numm3 = 2 give _numm2 priority 1, _numm3
                // priority 2 and _numm1 priority 3. Entries with any other _idCanal are skipped.
                if (typeRegime == 1)
                {
                    prior = 1;

                    // The switch on i visits _numm1 to _numm6 in order, so entries of equal kind
                    // are ranked by their position.
                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 2)
                                {

                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 2)
                                {

                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }
                    // The second pass continues the same prior counter, so every 255 entry ranks
                    // after every 2 entry.
                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                   idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                  idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }

                }

                // The same two passes as regime 1, but the links start from the second SIM channel
                // idKanal2.
                if (typeRegime == 2)
                {
                    prior = 1;

                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 2)
                                {

                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 2)
                                {

                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 2)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }
                    // As in regime 1, the 255 entries follow the 2 entries in priority.
                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                   idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                   idKanal2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }
                }
                // Only entries with _idCanal 255 are linked from idKanal1. prior is not reset here
                // but still holds its initial 1, because only one regime block runs.
                if (typeRegime == 3)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                   idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 255)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                    idKanal1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }
                }
                // Entries with _idCanal 1 are linked from the GTS channel, in _numm1 to _numm6
                // order, with priorities starting at 1.
                if (typeRegime == 4)
                {
                    prior = 1;

                    for (int i = 0; i < 6; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (((ModemGSM)arrModem[nummKomm])._numm1._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 1:
                                if (((ModemGSM)arrModem[nummKomm])._numm2._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 2:
                                if (((ModemGSM)arrModem[nummKomm])._numm3._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 3:
                                if (((ModemGSM)arrModem[nummKomm])._numm4._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 4:
                                if (((ModemGSM)arrModem[nummKomm])._numm5._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                            case 5:
                                if (((ModemGSM)arrModem[nummKomm])._numm6._idCanal == 1)
                                {
                                    Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" +
                                        idKanalGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + prior + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
                                    prior++;
                                }
                                break;
                        }
                    }
                }
                // One Journal row per saved module goes to the archive connection. C holds the new
                // modem id and E the database's Now.
                Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + idModem +
                        ", Now, 'Модем')");
            }
            else if (typeKomm == "IP")
            {
                // The IP branch follows the same flow as the GSM branch, with a 322-byte block,
                // one channel and one routing link. Neut plays the role of neut.
                bool Neut = false;
                if (arrModem[nummKomm] == null)
                    return idModem;
                // IP block: byte 48 is set to 1. Dotted address texts go in 15-byte spans at 49
                // (LAN), 64 (mask), 79 (gateway) and 131 (WAN). The port goes at 94 and 95, single
                // bytes at 97, 129, 130 and 147, and everything else stays 0.
                Byte[] data = new Byte[322];

                data[48] = 0x01;
                ASCIIEncoding ascEncod = new ASCIIEncoding();
                Byte[] mass = new Byte[15];

                mass = ascEncod.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressLAN));
                Array.Copy(mass, 0, data, 49, mass.Length);

                mass = ascEncod.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._maskNet));
                Array.Copy(mass, 0, data, 64, mass.Length);

                mass = new Byte[15];
                mass = ascEncod.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._gateway));
                Array.Copy(mass, 0, data, 79, mass.Length);

                mass = new Byte[15];
                mass = ascEncod.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressWAN));
                Array.Copy(mass, 0, data, 131, mass.Length);

                mass = new Byte[2];
                // As in the GSM branch, only the first two bytes of BitConverter's output are
                // kept.
                mass = BitConverter.GetBytes(((ModemIP)arrModem[nummKomm])._UDPPort);
                Array.Copy(mass, 0, data, 94, 2);

                // _modePribor is stored in the block at 97 and also used as ПРИОРИТЕТ in the МОДЕМ
                // row.
                data[97] = (byte)((ModemIP)arrModem[nummKomm])._modePribor;
                data[129] = (byte)((ModemIP)arrModem[nummKomm])._intervalTestMessage;
                data[130] = (byte)((ModemIP)arrModem[nummKomm])._countRepeatMessage;
                data[147] = (byte)((ModemIP)arrModem[nummKomm])._nummKeyCrypt;

                // Here old links of type-3 modems for this device are removed before the new МОДЕМ
                // row is inserted. In the GSM branch this happens after the insert.
                Func.getInsertDb(connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                                   " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (" +
                                    "select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
                                     "inner join МОДЕМ " +
                                     "on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА " +
                                     "where  КОД_ПРИБОРА = " + idPribor + " and КОД_ТИПА_МОДЕМА = 3)");
                // Applies the same AutoSyn bit-0 test as the GSM branch; the result goes to the IP
                // identifier generator.
                DataView tabl = Func.getSelectDb(connIntegr, "select AutoSyn from PCNDB");
                if (tabl != null && tabl.Count != 0)
                {
                    Byte prInt = (Byte)tabl[0][0];
                    if ((prInt & 1) > 0)
                    {
                        Neut = true;
                    }
                }
                else
                {
                    Neut = false;
                }

                generateIdentifIP(arrModem[nummKomm], connIntegr, Neut, nummKomm);

                OleDbCommand command = connIntegr.CreateCommand();
                command = connIntegr.CreateCommand();
                // ПРИОРИТЕТ comes from _modePribor rather than the module index, and WanAddress
                // holds the WAN address text in quotes. LocalPort and RemotePort both get
                // _UDPPort, ВЕРСИЯ and КОД_ТИПА_МОДЕМА are 3, and no ПАРОЛЬ column is written.
                command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, " +
                        "ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ВЕРСИЯ, WanAddress, КОД_ГОРОДА, ИДЕНТИФИКАТОР, " +
                        "LocalPort, RemotePort) values (" + idPribor + ", 3, @Data, " +
                        ((ModemIP)arrModem[nummKomm])._modePribor + ", " + ((ModemIP)arrModem[nummKomm])._intervalTestMessage + ", " + ((ModemIP)arrModem[nummKomm])._countRepeatMessage
                        + ", " + ((ModemIP)arrModem[nummKomm])._nummKeyCrypt + ", " + (nummKomm + 1) + ", 3, '" +
                        Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressWAN) + "', " +
                        idState + ", " + ((ModemIP)arrModem[nummKomm])._identifKomm +
                        ", " + ((ModemIP)arrModem[nummKomm])._UDPPort + ", " + ((ModemIP)arrModem[nummKomm])._UDPPort + ")";

                // As above, the one positional OleDb parameter carries the 322-byte block into
                // ДАННЫЕ.
                OleDbParameter param = new OleDbParameter("@Data", data);
                command.Parameters.Add(param);
                command.ExecuteNonQuery();

                // The new ids are read back with the same Max queries as in the GSM branch.
                DataView tabl1 = Func.getSelectDb(connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + idPribor);
                idModem = Convert.ToInt32(tabl1[0][0]);
                // The single channel has type code 3 and stores the LAN address text in ТЕЛЕФОН
                // with НОМЕР 1.
                Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" +
                  idModem + ", 3, '" + Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressLAN) + "', 1)");

                DataView tablCanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                int idKanal = Convert.ToInt32(tablCanal[0][0]);

                // One routing link goes to _idDestination with priority 1. Unlike the GSM links,
                // no ПОРТ value is written.
                Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ) values (" +
                   idKanal + ", " + ((ModemIP)arrModem[nummKomm])._idDestination + ", 1)");
                Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + idModem +
                        ", Now, 'Модем')");
            }
            // Returns the id read back after the МОДЕМ insert, or -1 when typeKomm matched neither
            // branch.
            return idModem;
        }

        /// <summary>
        /// Turns any value into text and doubles each single quote, so the value can sit inside a
        /// '...' SQL literal; for example, it's becomes it''s. Convert.ToString returns an empty
        /// string for null, so a null value gives ''.
        /// </summary>
        private static string escapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
