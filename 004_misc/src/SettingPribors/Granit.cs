/*
 * Builds byte arrays for writing settings of this device: key records, per-input and general
 * settings blocks, and the communication blocks for IP and GSM modems. Each builder fills fixed
 * offsets of an array the caller passes in and returns that same array, so the caller decides its
 * size and what is done with it afterwards. The modem builders read channel, modem, city and crypt
 * page rows through the OleDb connection. When syn is false they first draw a fresh modem
 * identifier and password with a cryptographic generator, retrying until the value is absent from
 * the МОДЕМ table. Partition lookups go through the class-wide arrPartition list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data;
using System.Text;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace SettingPribors
{
    public partial class Granit : Pribor
    {
        /// <summary>
        /// создаёт массив байт ключа
        /// </summary>
        private byte[] getArrByteinPriborKey(Key key, byte[] keyDataPribor)
        {
            // Write position into keyDataPribor: it is 7 when _tma is stored and 8 where the
            // partition mask starts. When _tma is -1 nothing is written and the array comes back
            // unchanged.
            int i = 0;
            if (key._tma != -1)
            {
                if (key._typeKey == 3)//для ключа тип key.Value = 03
                {
                    // The 14-character hex template keeps its leading characters, and its tail is
                    // replaced by _tmk written backwards character by character. The string stays
                    // 14 characters long as long as _tmk has at most 14. Example: _tmk "12AB"
                    // gives "0201FFFFFF" + "BA21"; the reversal is per character, not per byte
                    // pair.
                    string str = "0201FFFFFFFFFF";
                    str = str.Remove(str.Length - key._tmk.Length);
                    for (int j = key._tmk.Length - 1; j >= 0; j--)
                        str = str + key._tmk[j];
                    // Parses seven two-character hex pairs in order into bytes 0 to 6; with the
                    // example above these are 02 01 FF FF FF BA 21.
                    for (int ii = 0; ii < 7; ii++)
                    {
                        byte tmk = Byte.Parse(str.Substring(ii * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        keyDataPribor[i] = tmk;
                        i++;
                    }
                }
                else
                {
                    // Other key types expect _tmk to hold at least 14 hex characters and store its
                    // pairs last first: pair 6 goes to byte 0 and pair 0 to byte 6. A shorter or
                    // non-hex _tmk throws.
                    for (int ii = 6; ii >= 0; ii--)
                    {
                        byte tmk = Byte.Parse(key._tmk.Substring(ii * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        keyDataPribor[i] = tmk;
                        i++;
                    }
                }
                // Byte 7 holds _tma cast to a byte, after which i is 8.
                keyDataPribor[i] = (byte)key._tma;
                i++;
                // The partition is matched by _index. When found, the first two bytes of its
                // maskPart() go to bytes 8 and 9 and its index to byte 15. Otherwise only byte 15
                // is set to 0, and bytes 8 to 14 keep whatever the array already held. The array
                // needs at least 16 bytes.
                Partition part = arrPartition.Find(delegate(Partition p) { return p._index == key._partition; });
                if (part != null)
                {
                    Array.Copy(part.maskPart(), 0, keyDataPribor, i, 2);
                    keyDataPribor[15] = (byte)part._index;
                }
                else
                {
                    keyDataPribor[15] = 0;
                }
            }
            return keyDataPribor;
        }
        /// <summary>
        /// создаёт массив байт входа
        /// </summary>
        private byte[] arrByteInPriborLine(LinesIN line, int indexLine, byte[] bb)
        {
            // Settings are assembled in a 4-byte scratch array and then copied over the first four
            // bytes of bb; bytes past 3 in bb are left alone.
            byte[] b = new byte[4];
            // Each Func.getByteFromInt call takes the byte built so far, one setting and a
            // position, and its result replaces the byte. In this way b[0] accumulates _delSet,
            // _delSir, _silent, _mode and _numPcnFault at positions 0, 2, 3, 4 and 7.
            b[0] = Func.getByteFromInt(b[0], line._delSet, 0);
            b[0] = Func.getByteFromInt(b[0], line._delSir, 2);

            b[0] = Func.getByteFromInt(b[0], line._silent, 3);
            b[0] = Func.getByteFromInt(b[0], line._mode, 4);
            b[0] = Func.getByteFromInt(b[0], line._numPcnFault, 7);

            // b[1] carries only _notm, at position 7.
            b[1] = Func.getByteFromInt(b[1], line._notm, 7);

            //только внутри Гранит 4 и 8 сирена и Гранит 1 повторный доклад
            b[2] = Func.getByteFromInt(b[2], line._delSirZv, 0);
            // Byte 3 is the _index of the first partition whose _arrZone marks this input with 1;
            // if no partition claims the input, it stays 0. indexLine must be a valid index into
            // each partition's _arrZone.
            Partition part = arrPartition.Find(delegate(Partition p) { return p._arrZone[indexLine] == 1; });
            if (part != null)
            {
                b[3] = (byte)part._index;
            }
            Array.Copy(b, 0, bb, 0, 4);
            return bb;
        }
        /// <summary>
        /// создаёт массив байт прибора
        /// </summary>
        private byte[] arrByteInPriborGen(byte[] bb)
        {
            // Same scratch-and-copy scheme as the input block: the general flags are gathered into
            // four bytes and copied to the start of bb.
            byte[] b = new byte[4];
            b[0] = Func.getByteFromInt(b[0], pcn1mode, 0);
            b[0] = Func.getByteFromInt(b[0], pcn2mode, 2);

            b[1] = Func.getByteFromInt(b[1], numFaultPcn, 0);
            b[1] = Func.getByteFromInt(b[1], fault220, 1);
            b[1] = Func.getByteFromInt(b[1], faultSir, 2);
            b[1] = Func.getByteFromInt(b[1], zv, 3);
            b[1] = Func.getByteFromInt(b[1], fireZv, 4);
            b[1] = Func.getByteFromInt(b[1], autoSet, 5);
            b[1] = Func.getByteFromInt(b[1], fireNoGet, 6);
            // Position 7 of b[1] is passed 0 explicitly, and b[3] is also fixed at 0.
            b[1] = Func.getByteFromInt(b[1], 0, 7);

            b[2] = Func.getByteFromInt(b[2], pcn3, 0);
            b[3] = 0;
            Array.Copy(b, 0, bb, 0, 4);
            return bb;
        }
        /// <summary>
        /// Fills the IP modem block at fixed offsets: mode 23, LAN address 30, destination IP 34,
        /// gateway 38, mask 42, UDP port 46, test interval 48, repeat count 50, key number 53,
        /// priority 55, the constant 100 at 56, identifiers at 58 and 64, WAN address 70, and the
        /// crypt page from 80. modem must be a ModemIP, otherwise the casts throw.
        /// </summary>
        private byte[] arrByteInPriborKommIP(Modem modem, byte[] b, OleDbConnection connIntegr, int prioritet, int nummModem, int idPribor, bool syn)
        {
            // With no saved device (idPribor -1) and syn set, the identifier area 58 to 69 is
            // zeroed instead of being reloaded or drawn. Otherwise generateIdentifIP sets
            // _identifKomm and _identParol on the modem.
            if (idPribor == -1 && syn != false)
            {
                Array.Copy(new byte[12], 0, b, 58, 12);
            }
            else
            {
                generateIdentifIP(modem, connIntegr, syn, nummModem);
            }
            // Идентификатор и пароль получателя
            DataView destination = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from КАНАЛ where КОД_КАНАЛА = " + ((ModemIP)modem)._idDestination);
            if (destination != null && destination.Count != 0)
            {
                DataView modemOBJ = Func.getSelectDb(connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_МОДЕМА = " +
                Convert.ToInt32(destination[0][0]));
                Array.Copy(BitConverter.GetBytes(((ModemIP)modem)._identifKomm), 0, b, 64, 4);
                Array.Copy(BitConverter.GetBytes(Convert.ToInt32(modemOBJ[0][0])), 0, b, 58, 4);
            }
            Array.Copy(((ModemIP)modem)._IPAddressLAN, 0, b, 30, 4);
            Array.Copy(((ModemIP)modem)._IPAddressWAN, 0, b, 70, 4);
            Array.Copy(((ModemIP)modem)._maskNet, 0, b, 42, 4);
            Array.Copy(((ModemIP)modem)._gateway, 0, b, 38, 4);
            Array.Copy(((ModemIP)modem)._IPDestination, 0, b, 34, 4);
            // Only the first two of the four BitConverter bytes are kept. On a little-endian
            // machine these are the low-order bytes, so a port up to 65535 survives intact.
            byte[] UDPPort = new byte[4];
            UDPPort = BitConverter.GetBytes(((ModemIP)modem)._UDPPort);
            Array.Copy(UDPPort, 0, b, 46, 2);
            
            b[55] = (byte)prioritet;
            b[23] = (byte)((ModemIP)modem)._modePribor;
            b[48] = (byte)((ModemIP)modem)._intervalTestMessage;
            b[50] = (byte)((ModemIP)modem)._countRepeatMessage;
            b[53] = (byte)((ModemIP)modem)._nummKeyCrypt;
            b[56] = 100;
            // The crypt page is the Val blob of the Page row numbered _nummKeyCrypt. That row must
            // exist, and b needs room for 80 bytes plus the blob length.
            DataView page = Func.getSelectDb(connIntegr, "select Val from Page where Num = " + ((ModemIP)modem)._nummKeyCrypt);
            byte[] pg = (byte[])page[0]["Val"];
            Array.Copy(pg, 0, b, 80, pg.Length);
            return b;
        }       
        /// <summary>
        /// формирует массив для записи
        /// </summary>
        private byte[] arrByteInPriborKommGSM(Modem modem, byte[] b, OleDbConnection connIntegr, int prioritet, int nummModem, int idPribor, bool syn)
        {
            // For an unsaved device under syn, identifier and password are zeroed on the modem
            // itself rather than generated.
            if (idPribor == -1 && syn != false)
            {
                ((ModemGSM)modem)._identifKomm = 0;
                ((ModemGSM)modem)._identParol = 0;
            }
            else
            {
                generateIdentifGSM(modem, connIntegr, syn, nummModem);
            }
            // Each identifier takes two bytes; a generated value is at most 32766, which fits.
            Array.Copy(BitConverter.GetBytes(((ModemGSM)modem)._identifKomm), 0, b, 2, 2);
            Array.Copy(BitConverter.GetBytes(((ModemGSM)modem)._identifPCN), 0, b, 4, 2);

            b[1] = (byte)prioritet;
            b[6] = 200;
            b[11] = 200;
            b[7] = 255;
            b[8] = (byte)((ModemGSM)modem)._dialNumm;
            b[9] = (byte)((ModemGSM)modem)._waitAnswer;

            b[278] = (byte)((ModemGSM)modem)._countSIM;
            b[279] = (byte)((ModemGSM)modem)._timeSwitchSIM;
            // Numbers 1 to 6 are modemNumm records converted from database rows. Numbers 7 and 8
            // are copied as ready arrays, so those arrays must hold at least 17 bytes.
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm1, connIntegr), 0, b, 13, 17);
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm2, connIntegr), 0, b, 30, 17);
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm3, connIntegr), 0, b, 47, 17);
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm4, connIntegr), 0, b, 64, 17);
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm5, connIntegr), 0, b, 81, 17);
            Array.Copy(convertStructToArrNumm(((ModemGSM)modem)._numm6, connIntegr), 0, b, 98, 17);
            Array.Copy(((ModemGSM)modem)._numm7, 0, b, 115, 17);
            Array.Copy(((ModemGSM)modem)._numm8, 0, b, 132, 17);

            byte[] own = new byte[10];
            // Each own-SIM number comes from convertStringPhoneToArr, whose result must have at
            // least 10 bytes; the new byte[10] allocations are replaced by that result.
            own = convertStringPhoneToArr(((ModemGSM)modem)._nummOwnSim1);
            Array.Copy(own, 0, b, 128, 10);
            own = new byte[10];
            own = convertStringPhoneToArr(((ModemGSM)modem)._nummOwnSim2);
            Array.Copy(own, 0, b, 138, 10);

            b[149] = (byte)((ModemGSM)modem)._nummKeyCrypt;
            
            //переношу ввод строковых данных в массив в конце
            //концом считается 255
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bb = new byte[140];
            // With GPRS off, all six APN, user and password strings are cleared on the modem, so
            // each text slot below receives only the 255 terminator.
            if (((ModemGSM)modem)._isGPRS == 0)
            {
                ((ModemGSM)modem)._accessPointName1 = "";
                ((ModemGSM)modem)._userNameSIM1 = "";
                ((ModemGSM)modem)._passwordSIM1 = "";
                ((ModemGSM)modem)._accessPointName2 = "";
                ((ModemGSM)modem)._userNameSIM2 = "";
                ((ModemGSM)modem)._passwordSIM2 = "";
            }
            // A text is skipped when it is empty or when its first character has code 1103.
            // Otherwise question marks and spaces are removed, the rest is ASCII-encoded and
            // written with a 255 terminator after it. The slot from 280 to 309 is 30 bytes wide,
            // so text of up to 29 bytes keeps its terminator inside; longer text runs into the
            // next slot.
            if (((ModemGSM)modem)._accessPointName1.Length != 0 && ((ModemGSM)modem)._accessPointName1[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._accessPointName1.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 280, bb.Length);
                b[bb.Length + 280] = 255;
            }
            else
            {
                b[280] = 255;
            }
            // User name 1 goes to 310, a 20-byte slot ending before 330, so 19 bytes of text plus
            // the terminator fit.
            if (((ModemGSM)modem)._userNameSIM1.Length != 0 && ((ModemGSM)modem)._userNameSIM1[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._userNameSIM1.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 300 + 10, bb.Length);
                b[bb.Length + 300 + 10] = 255;
            }
            else
            {
                b[310] = 255;
            }
            // Password 1 occupies the slot from 330 to 349.
            if (((ModemGSM)modem)._passwordSIM1.Length != 0 && ((ModemGSM)modem)._passwordSIM1[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._passwordSIM1.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 300 + 30, bb.Length);
                b[bb.Length + 300 + 30] = 255;
            }
            else
            {
                b[330] = 255;
            }
            // APN 2 occupies the slot from 350 to 379, 30 bytes like APN 1.
            if (((ModemGSM)modem)._accessPointName2.Length != 0 && ((ModemGSM)modem)._accessPointName2[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._accessPointName2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 300 + 50, bb.Length);
                b[bb.Length + 300 + 50] = 255;
            }
            else
            {
                b[350] = 255;
            }
            // User name 2 occupies the slot from 380 to 399.
            if (((ModemGSM)modem)._userNameSIM2.Length != 0 && ((ModemGSM)modem)._userNameSIM2[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._userNameSIM2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 300 + 80, bb.Length);
                b[bb.Length + 300 + 80] = 255;
            }
            else
            {
                b[380] = 255;
            }
            // Password 2 occupies the slot from 400 to 419. A 20-byte password would put its
            // terminator at 420, which the test interval then overwrites.
            if (((ModemGSM)modem)._passwordSIM2.Length != 0 && ((ModemGSM)modem)._passwordSIM2[0] != 1103)
            {
                bb = encoding.GetBytes(((ModemGSM)modem)._passwordSIM2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bb, 0, b, 300 + 100, bb.Length);
                b[bb.Length + 300 + 100] = 255;
            }
            else
            {
                b[400] = 255;
            }
            b[420] = (byte)((ModemGSM)modem)._intervalTestMessage;
            b[421] = (byte)((ModemGSM)modem)._periodRepeatMessage;

            // Both UDP ports keep the first two BitConverter bytes, as in the IP block.
            Array.Copy(BitConverter.GetBytes(((ModemGSM)modem)._UDPPortLocal), 0, b, 422, 2);
            Array.Copy(BitConverter.GetBytes(((ModemGSM)modem)._UDPPortRemout), 0, b, 424, 2);
            // The crypt page is copied last, so within its length it overwrites anything already
            // placed from 150 onward.
            DataView page = Func.getSelectDb(connIntegr, "select Val from Page where Num = " + ((ModemGSM)modem)._nummKeyCrypt);
            byte[] pg = (byte[])page[0]["Val"];
            Array.Copy(pg, 0, b, 150, pg.Length);
            return b;
        }
        /// <summary>
        ///  конвертирует modemNumm в массив байтов для записи
        /// </summary>
        private byte[] convertStructToArrNumm(modemNumm mn, OleDbConnection connIntegr)
        {
            // Produces a 17-byte number record: dial bytes from index 0 ending in 255, the channel
            // kind at 15, and 1 at 16 when a number was built. Kind 1 and unhandled kinds return
            // only b[0] = 0xFF, with zeros elsewhere.
            byte[] b = new byte[17];
            b[0] = 0xFF;
            DataView dv;
            DataView dv1;
            int i = 0;
            switch (mn._idCanal)            
            {
                // Landline: a long-distance prefix byte, ПАУЗА filler bytes of 0xEE, then the
                // character codes of the phone text. Example: prefix 8, pause 2 and phone "123"
                // give 8, EE, EE, 49, 50, 51, 255. With an empty phone, b[0] returns to 0xFF, but
                // the pause bytes stay and the terminator follows them.
                case 0://ТФОП
                    dv = Func.getSelectDb(connIntegr, "select КОД, ПРЕФИКС_МЕЖГОРОДА, ПАУЗА from ГОРОД where КОД_ГОРОДА = " + mn._idKodState);
                    dv1 = Func.getSelectDb(connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                    i = 0;
                    if (dv != null && dv.Count != 0)
                    {
                        b[i] = (byte)Convert.ToInt32(dv[0]["ПРЕФИКС_МЕЖГОРОДА"]);
                        i++;
                        for (int p = 0; p < Convert.ToInt32(dv[0]["ПАУЗА"]); p++, i++)
                            b[i] = 0xEE;
                        if (dv1 != null && dv1.Count != 0)
                        {
                            string st = dv1[0]["ТЕЛЕФОН"].ToString();
                            if (st != "")
                            {
                                for (int j = 0; j < st.Length; j++)
                                {
                                    b[i] = (byte)Convert.ToInt32(st[j]);
                                    i++;
                                }
                            }
                            else
                            { 
                                b[0] = 0xFF;//если канал не надо передавать то и страну
                                //и зоновый код тоже выбнуляем  так как бессмысленно их указывать
                            } 
                        }
                    }                
                    // The terminator and bytes 15 and 16 are written even when no city row was
                    // found; in that case b[0] itself becomes 255. Content longer than 14 bytes is
                    // overwritten at 15 and 16 or overruns the array.
                    b[i] = 255;
                    b[15] = (byte)mn._idCanal;
                    b[16] = 1;
                    break;
                // Mobile: marker 251, the country prefix, then each phone digit as its numeric
                // value, unlike the landline branch, which stores character codes. Example: prefix
                // 7 and phone "912" give 251, 7, 9, 1, 2, 255. A non-digit character makes
                // Convert.ToByte throw.
                case 255://моб. тел.
                    dv = Func.getSelectDb(connIntegr, "select КОД, ПРЕФИКС_СТРАНЫ from ГОРОД where КОД_ГОРОДА = " + mn._idKodState);
                    dv1 = Func.getSelectDb(connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                    i = 0;
                    if (dv != null && dv.Count != 0)
                    {
                        b[i] = 251;
                        i++;
                        b[i] = (byte)Convert.ToInt32(dv[0]["ПРЕФИКС_СТРАНЫ"]);
                        i++;
                        if (dv1 != null && dv1.Count != 0)
                        {
                            string st = dv1[0]["ТЕЛЕФОН"].ToString();
                            if (st != "")
                            {
                                for (int j = 0; j < st.Length; j++)
                                {
                                    b[i] = Convert.ToByte(st[j].ToString());
                                    i++;
                                }
                            }
                            else
                            {
                                b[0] = 0xFF;//если канал не надо передавать то и страну
                                //и зоновый код тоже выбнуляем  так как бессмысленно их указывать
                            }
                        }
                    }                    
                    b[i] = 255;
                    b[15] = (byte)mn._idCanal;
                    b[16] = 1;                    
                    break;
                // Digital channel: " из " in the query text is replaced by " from " before the
                // query runs. When the phone text is non-empty it goes through Func.ToAsciiArray,
                // gets a 255 terminator and is marked at 15 and 16. Otherwise the record keeps
                // only b[0] = 0xFF.
                case 2://цифровой ИП
                    dv1 = Func.getSelectDb(connIntegr, "select ТЕЛЕФОН из КАНАЛ where КОД_КАНАЛА = ".Replace(" из ", " from ") + mn._idKodCanal);                    
                    if (dv1 != null && dv1.Count != 0)
                    {
                        string st = dv1[0]["ТЕЛЕФОН"].ToString();
                        byte[] bb;
                        if (st != "")
                        {
                            bb = Func.ToAsciiArray(st);
                            Array.Copy(bb, 0, b, 0, bb.Length);
                            b[bb.Length] = 255;
                            b[15] = (byte)mn._idCanal;
                            b[16] = 1;
                        }                        
                    }
                    break;
                case 1://напрямую
                    break;
                default:
                    break;
            }
            return b;
        }
        /// <summary>
        /// возвращает криптостойкое случайное число в диапазоне [minValue, maxValue)
        /// </summary>
        private static int nextSecureInt(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            // Rejection sampling: limit is the largest multiple of range not above uint.MaxValue,
            // and draws at or above it are retried, so every result in [minValue, maxValue) is
            // equally likely. For the IP range of 1000000000, 4294967295 % 1000000000 = 294967295,
            // so limit is 4000000000 and about 7% of draws are retried. maxValue must exceed
            // minValue.
            uint range = (uint)(maxValue - minValue);
            uint limit = uint.MaxValue - uint.MaxValue % range;
            byte[] buf = new byte[4];
            uint v;
            do
            {
                rng.GetBytes(buf);
                v = BitConverter.ToUInt32(buf, 0);
            } while (v >= limit);
            return (int)(minValue + v % range);
        }
        /// <summary>
        /// генерирует идентификатор и пароль модема GSM
        /// </summary>
        private void generateIdentifGSM(Modem modem, OleDbConnection connIntegr, bool syn, int nummModem)
        {
            // With syn false, values are drawn from [20128, 32767), so each lies between 20128 and
            // 32766. A draw is repeated while any МОДЕМ row already has it as ИДЕНТИФИКАТОР, and
            // the password is then drawn the same way against ПАРОЛЬ. The two values are checked
            // only against stored rows, not against each other.
            if (!syn)
            {
                Boolean t = true;
                RandomNumberGenerator rnd = RandomNumberGenerator.Create();
                int r = 128;
                while (t)
                {
                    r = nextSecureInt(rnd, 20128, 32767);
                    DataView dv = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " +r);
                    if (dv != null && dv.Count != 0)
                        t = true;
                    else
                        t = false;
                }
                ((ModemGSM)modem)._identifKomm = r;
                t = true;
                int r1 = 128;
                while (t)
                {
                    r1 = nextSecureInt(rnd, 20128, 32767);
                    DataView dv = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " +r1);
                    if (dv != null && dv.Count != 0)
                        t = true;
                    else
                        t = false;
                }
                ((ModemGSM)modem)._identParol = r1;
            }
            else
            {
                // With syn true, the saved pair for this device and modem number is reloaded; when
                // no row matches, both are set to 0.
                DataView dv = Func.getSelectDb(connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                    idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dv != null && dv.Count != 0)
                {
                    ((ModemGSM)modem)._identifKomm = Convert.ToInt32(dv[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemGSM)modem)._identParol = Convert.ToInt32(dv[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemGSM)modem)._identifKomm = 0;
                    ((ModemGSM)modem)._identParol = 0;
                }
            }
        }
        /// <summary>
        /// генерирует идентификатор и пароль модема IP
        /// </summary>
        private void generateIdentifIP(Modem modem, OleDbConnection connIntegr, bool syn, int nummModem)
        {
            // Same scheme as the GSM version, with the range [1000032677, 2000032677). Values go
            // up to 2000032676, which still fits in a positive int and is written as four bytes.
            if (!syn)
            {
                Boolean t = true;
                RandomNumberGenerator rnd = RandomNumberGenerator.Create();
                int r2 = 1000032677;
                while (t)
                {
                    r2 = nextSecureInt(rnd, 1000032677, 2000032677);
                    DataView dv = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + r2);
                    if (dv != null && dv.Count != 0)
                        t = true;
                    else
                        t = false;
                }
                ((ModemIP)modem)._identifKomm = r2;
                t = true;
                int r = 1000032677;
                while (t)
                {
                    r = nextSecureInt(rnd, 1000032677, 2000032677);
                    DataView dv = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + r);
                    if (dv != null && dv.Count != 0)
                        t = true;
                    else
                        t = false;
                }
                ((ModemIP)modem)._identParol = r;
            }
            else
            {
                DataView dv = Func.getSelectDb(connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                    idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dv != null && dv.Count != 0)
                {
                    ((ModemIP)modem)._identifKomm = Convert.ToInt32(dv[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemIP)modem)._identParol = Convert.ToInt32(dv[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemIP)modem)._identifKomm = 0;
                    ((ModemIP)modem)._identParol = 0;
                }
            }
        }
        /// <summary>
        /// получает Id нового прибора
        /// </summary>
        public int getNewIdPribor(OleDbConnection connIntegr)
        {
            // Max over an empty ПРИБОР table yields DBNull, so the first number is 1. Otherwise
            // the result is the largest НОМЕР_ПРИБОРА plus 1, for example 41 after 40.
            int newIdPribor = 1;
            DataView dv = Func.getSelectDb(connIntegr, "Select Max(НОМЕР_ПРИБОРА) from ПРИБОР");
            if (dv[0][0] != System.DBNull.Value)
            {
                newIdPribor = Convert.ToInt32(dv[0][0]) + 1;
            }
            return newIdPribor;
        }        
    }
}
