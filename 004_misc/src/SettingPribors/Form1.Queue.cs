/*
 * Builds the byte packets sent to the instrument and puts them on the shared queue, and copies
 * fields of the flat settings image dataSettings into database tables and controls. fillQueue
 * chooses the section sequence for a full write or read. fillQueueWriteEntity and
 * fillQueueReadEntity turn each named section into packets whose byte 5 is a block number; write
 * packets also carry 16 bytes of dataSettings taken from offset (block-1)*16. Each packet built
 * from the createArrByteForPockets templates gets its checksum set as the last step before it is
 * enqueued. The remaining methods react to device, key and timer events by clearing or refilling
 * the queue and refreshing grids, labels and dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using VIBlend.WinForms.DataGridView;
using System.Drawing;

namespace SettingPribors
{
    public partial class Form1 : Form
    {
        // запись или чтение пакеты в зависимости action
        private void fillQueue(string action)
        {
            // A write saves the image to disk, then queues every section between the Begin and End
            // packets. A communication module is included only when its type string is non-empty.
            if (action == "write")
            {
                // Writes dataSettings to arrProg.bin before any packet is built, so the file holds
                // the image that is about to be sent.
                arrByteGlobalToStringToFile(dataSettings); // получение байтового массива структуры прибора

                // пакеты записи прибора
                fillQueueWriteEntity("Begin");             // начало записи

                // Sections are queued as general parameters (block 201), line structure (blocks
                // 193–200), then keys (blocks 65–192), and they sit in the queue in this order.
                fillQueueWriteEntity("genParamm");         // основные параметры
                fillQueueWriteEntity("LineParamm");        // структура шлейфов
                fillQueueWriteEntity("KeyParamm");         // ключи

                // комуникационный 1 в РРС_BL нет комуникационного модуля ищется пустой
                if (isGSMKomm1 != "")
                    fillQueueWriteEntity("KommGSMParamm1");        // комуникационный 1

                // комуникационный 2
                if (isGSMKomm2 != "")
                    fillQueueWriteEntity("KommGSMParamm2");        // комуникационный 2

                // End is queued last. It also posts EndWrite to the UI thread.
                fillQueueWriteEntity("End");          // конец записи
                return;
            }

            if (action == "read")
            {
                // actionRead is the shared mode flag that ChangeStateLineRR switches on. With the
                // value AllParamm, that method's configParamm case does not fire.
                actionRead = "AllParamm";
                // пакеты чтения настроек
                fillQueueReadEntity("genParamm");        // основные параметры
                fillQueueReadEntity("LineParamm");      // щлейфы
                fillQueueReadEntity("KeyParamm");       // ключи 
                // Block 201 is requested a second time after the line and key blocks, as the
                // existing note says, so that the general parameters are compared again after the
                // write.
                fillQueueReadEntity("genParamm");          // проверка изменения основных параметров после записи 
                // State blocks are requested after the settings blocks: 209 for general state,
                // then 210–213 for the lines.
                fillQueueReadEntity("stateGenParamm");    // состояние основных параметров
                fillQueueReadEntity("stateLineParamm");   // состояние шлейфов

                // isLoadKomm1 becomes true as soon as the module 1 read is queued, not when its
                // reply arrives.
                if (isGSMKomm1 != "")
                {
                    fillQueueReadEntity("KommGSMParamm1");    // комуникационный 1
                    isLoadKomm1 = true;
                    
                }

                if (isGSMKomm2 != "")
                {
                    fillQueueReadEntity("KommGSMParamm2");    // комуникационный 2
                    isLoadKomm2 = true;
                }

                // For the radio expander, the line-state blocks 216–227 are queued first.
                // trainingDevice then adds a resetDevice write packet in front of its own block-55
                // read.
                if (isRRKomm) // если есть прибор РРС в Лавине - считать состояние шлейфов RR и устройства
                {
                    fillQueueReadEntity("stateLineRR");
                    fillQueueReadEntity("trainingDevice");
                        
                }



            }
        }

        // создание части пакетов для чтения или записи прибора
        private void fillQueueWriteEntity(string viewAction)
        {
            // Appends the packets for one named section to the queue and logs each one as a hex
            // string. A viewAction that matches no case queues nothing. start is reassigned before
            // each copy, so its initial value only matters in cases that never copy.
            int start = 0;
            byte[] buff;

            switch (viewAction)
            {
                case "Begin":     // начало записи в прибор
                    buff = createArrByteForPocketsWrite();
                    // Begin keeps the template block byte and only takes bytes 7 and 8 from
                    // pocketNull.
                    buff[7] = pocketNull[0];
                    buff[8] = pocketNull[1];
                    // The checksum has to be computed after every other byte is set; changing the
                    // packet afterwards would make it wrong.
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "genParamm":    // основных параметров
                    buff = createArrByteForPocketsWrite();
                    // Block 201 maps to offset 3200 = (201-1)*16, which is the same rule the
                    // looped sections use.
                    buff[5] = 201;
                    start = 3200;
                    Array.Copy(dataSettings, start, buff, 6, 16);
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "LineParamm":  // структура щлейфов
                    // There are eight line blocks. Block 193 copies dataSettings[3072..3087] and
                    // block 200 copies [3184..3199], which ends right where the general block at
                    // 3200 begins.
                    for (int i = 193; i <= 200; i++)
                    {
                        buff = createArrByteForPocketsWrite();
                        buff[5] = (byte)i;
                        start = (i - 1) * 16;
                        Array.Copy(dataSettings, start, buff, 6, 16);
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                        arrByteToStringToFile(buff, true);
                    }
                    break;

                case "KeyParamm":  // ключи
                    // There are 128 key blocks. They cover offsets 1024 (block 65) to 3071 (block
                    // 192), directly below the line blocks.
                    for (int i = 65; i <= 192; i++)
                    {
                        buff = createArrByteForPocketsWrite();
                        buff[5] = (byte)i;
                        start = (i - 1) * 16;
                        Array.Copy(dataSettings, start, buff, 6, 16);
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                        arrByteToStringToFile(buff, true);
                    }
                    break;

                case "KommGSMParamm1": // комуникационный 1
                    // начало записи
                    buff = createArrByteForPocketsWrite();
                    // Block 27 also serves as the control address for module 1. Its second-to-last
                    // byte carries the opcode in place of data: 85 opens, 51 closes and 68 checks.
                    buff[5] = 27;
                    buff[buff.Length - 2] = 85;  // 85 код операции начала записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    // запись параметров коммуникационного модуля в зависимости от TypeModem
                    if (isGSMKomm1 == "GT") // если GSM
                    {
                        // A GSM module writes all 27 blocks, offsets 0–431. An IP module writes
                        // only blocks 1–13, offsets 0–207. Any other type string queues just the
                        // open, close and check packets.
                        for (int i = 1; i <= 27; i++)
                        {
                            buff = createArrByteForPocketsWrite();
                            buff[5] = (byte)i;
                            start = (i - 1) * 16;
                            Array.Copy(dataSettings, start, buff, 6, 16);
                            buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                            queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                            arrByteToStringToFile(buff, true);
                        }
                    }
                    else
                    {
                        if (isGSMKomm1 == "IP") // если IP
                        {
                            for (int i = 1; i <= 13; i++)
                            {
                                buff = createArrByteForPocketsWrite();
                                buff[5] = (byte)i;
                                start = (i - 1) * 16;
                                Array.Copy(dataSettings, start, buff, 6, 16);
                                buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                                queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                                arrByteToStringToFile(buff, true);
                            }
                        }
                    }


                    // конец записи
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 27;
                    buff[buff.Length - 2] = 51;  // 51 код операции конца записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    // проверка записи
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 27;
                    buff[buff.Length - 2] = 68; // 68 код операции проверки
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    break;


                case "KommGSMParamm2": // комуникационный 2
                    // начало записи
                    buff = createArrByteForPocketsWrite();
                    // Module 2 mirrors module 1 with control block 54. GSM writes blocks 28–54
                    // (offsets 432–863) and IP writes blocks 28–40 (offsets 432–639).
                    buff[5] = 54;
                    buff[buff.Length - 2] = 85;  // 85 код операции начала записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    // запись параметров коммуникационного модуля в зависимости от TypeModem
                    if (isGSMKomm2 == "GT") // если GSM
                    {
                        // Example: block 28 starts at (28-1)*16 = 432, the first byte after module
                        // 1's 432-byte area.
                        for (int i = 28; i <= 54; i++)
                        {
                            buff = createArrByteForPocketsWrite();
                            buff[5] = (byte)i;
                            start = (i - 1) * 16;
                            Array.Copy(dataSettings, start, buff, 6, 16);
                            buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                            queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                            arrByteToStringToFile(buff, true);
                        }
                    }
                    else
                    {
                        if (isGSMKomm2 == "IP") // если IP
                        {
                            for (int i = 28; i <= 40; i++)
                            {
                                buff = createArrByteForPocketsWrite();
                                buff[5] = (byte)i;
                                start = (i - 1) * 16;
                                Array.Copy(dataSettings, start, buff, 6, 16);
                                buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                                queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                                arrByteToStringToFile(buff, true);
                            }
                        }
                    }


                    // конец записи
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 54;
                    buff[buff.Length - 2] = 51;  // 51 код операции конца записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    // проверка записи
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 54;
                    buff[buff.Length - 2] = 68; // 68 код операции проверки
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "End":     // конец записи в прибор
                    buff = createArrByteForPocketsWrite();
                    // Two block-0 packets close the session: the first has 1 in byte 6 and the
                    // second has 3.
                    buff[5] = 0;
                    buff[6] = 1; // 1 признак начала записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);


                    buff = createArrByteForPocketsWrite();
                    buff[5] = 0;
                    buff[6] = 3; // 3 признак конца записи
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    // The sleep holds the calling thread for 500 ms after the packets are only
                    // queued. EndWrite is then marshalled to the UI thread through the status
                    // strip.
                    Thread.Sleep(500);
                    statusStrip1.BeginInvoke(new EndWriteD(EndWrite));
                    break;

                
                // Every device command addresses block 55 with byte 6 = 0 and picks the operation
                // by byte 8: 1 status, 2 end, 3 delete, 4 reset, 5 settings, 6 enter learning
                // mode, 7 leave it. AddDevice leaves byte 8 as the template has it.
                case "DelDevice":     // удаление устройства из РРС_BL
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 3;
                    // Copies record number indexPocketDelDevice (13 bytes each) from arrDelDevice
                    // into bytes 9–21. For example, index 2 reads arrDelDevice[26..38]. An index
                    // past the end of the array makes Array.Copy throw.
                    Array.Copy(arrDelDevice, (indexPocketDelDevice * 13), buff, 9, 13);
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);

                    break;

                case "AddDevice":     // запись в устройство датчика
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    // Reads the fields deviceIndex and nummZone, which
                    // fillQueueWriteEntityDeviceStart sets before queuing this packet. Byte 14 is
                    // set to 6 only for index 2.
                    buff[13] = (byte)deviceIndex;
                    if (deviceIndex == 2)
                        buff[14] = 6;
                    // The zone is sent one-based, so nummZone 0 goes out as 1.
                    buff[15] = (byte)(nummZone + 1);
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "SettingDevice":   // запись параметров датчика
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 5;
                    // The selected values of cbZ and cbP go into bytes 20 and 21. Convert.ToByte
                    // throws if a value does not fit in 0–255, and a missing selection causes a
                    // null dereference.
                    buff[20] = Convert.ToByte(cbZ.SelectedItem.Value);
                    buff[21] = Convert.ToByte(cbP.SelectedItem.Value);
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "stateAddDevice":   // статус запись нового датчика
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 1;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "EndDevice":      // окончание записи датчика
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 2;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "resetDevice":      // сброс устройства
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 4;
                    // The device to reset is taken from waitNumberDevice, and the byte cast keeps
                    // only its low 8 bits.
                    buff[21] = (byte)waitNumberDevice;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "modeWriteRR":      // включение РРС_BL в режим записи новых датчиков
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 6;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

                case "modeNoWriteRR":      // выключение РРС_BL из режима записи новых датчиков
                    buff = createArrByteForPocketsWrite();
                    buff[5] = 55;
                    buff[6] = 0;
                    buff[8] = 7;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    arrByteToStringToFile(buff, true);
                    break;

            }
        }

        // создание части пакетов для чтения или записи прибора
        private void fillQueueReadEntity(string viewAction)
        {
            // A read request carries only a block number in byte 5 plus the checksum. The block
            // ranges mirror the write ranges and add the state blocks 209–228, which this code
            // never writes.
            byte[] buff;
            switch (viewAction)
            {
                case "genParamm":    // основных параметров               
                    buff = createArrByteForPocketsRead();
                    buff[5] = 201;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    break;

                case "LineParamm":  // структура щлейфов
                    for (int cnt = 193; cnt <= 200; cnt++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)cnt;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;

                case "KeyParamm":  // ключи
                    for (int cnt = 65; cnt <= 192; cnt++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)cnt;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;


                case "KommGSMParamm1": // комуникационный 1
                    // Requests all 27 module 1 blocks whatever the modem type, whereas the write
                    // path sends only 13 blocks for IP.
                    for (int cnt = 1; cnt <= 27; cnt++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)cnt;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;
                case "KommGSMParamm2": // комуникационный 2
                    for (int cnt = 28; cnt <= 54; cnt++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)cnt;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;


                case "stateGenParamm":    // состояние основных параметров
                    buff = createArrByteForPocketsRead();
                    buff[5] = 209;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    break;

                case "stateLineParamm":   // состояние шлейфов
                    for (int i = 210; i <= 213; i++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)i;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;

                case "stateKommGSMParamm":   // состояние комуникационного модуля GSM
                    for (int i = 214; i <= 215; i++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)i;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;

                case "stateLineRR":    // состояние шлейфов расширителя
                    // Requests twelve expander line-state blocks, 216 through 227.
                    // ChangeStateLineRR treats block 227 as the end of a configuration read.
                    for (int i = 216; i <= 227; i++)
                    {
                        buff = createArrByteForPocketsRead();
                        buff[5] = (byte)i;
                        buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                        queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    }
                    break;

                case "trainingDevice":    // постановка в радиорасширитель в режим обучения новых устройств
                    // The resetDevice write packet is queued ahead of the read, so
                    // waitNumberDevice must already hold the target device when this runs.
                    fillQueueWriteEntity("resetDevice");
                    buff = createArrByteForPocketsRead();
                    buff[5] = 55;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    break;

                case "addKey":    // добавление нового ключа
                    buff = createArrByteForPocketsRead();
                    // Block 228 requests a newly presented key.
                    buff[5] = 228;
                    buff[buff.Length - 1] = (byte)Func.calcCheckSumm(buff);
                    queue.Enqueue(new SettingPribors.Objects.sendDataPocket(buff));
                    break;

            }
        }

        private void fillArrayFromDB()
        {
        }

        // перевод массива структуры настроек в string
        private string arrByteToStringToFile(byte[] b, bool writeFile)
        {
            // Appends two uppercase hex digits per byte. For example, {0x0A, 0xFF} gives "0AFF",
            // and an empty array gives "".
            string strBuff = "";
            foreach (byte bt in b)
            {
                strBuff = strBuff + bt.ToString("X2");
            }


            return strBuff;
        }

        // запись массива структуры глобальных настроек в файл и string
        private string arrByteGlobalToStringToFile(byte[] b)
        {
            // Overwrites arrProg.bin in the startup folder with the raw image each time. An IO
            // exception here propagates up through fillQueue.
            File.WriteAllBytes(Application.StartupPath + "/arrProg.bin", b);

            string strBuff = "";

            return strBuff;
        }


        // запись информации в файл и в БД в таблицу таблицы параметров по положению массива параметров
        private void fillDBFromArrayIndex(string viewAction)
        {
            // Each layout row describes one field of the table: Position, PositionInByte, Length,
            // TypeData, FieldName and Step.
            string sqlText = "select * from StructurePockets where TableName='" + viewAction + "'";
            DataView dv = Func.getSelectDb(conn, sqlText);
         
            // кол-во записей в массиве
            int cnt = Convert.ToInt32(Func.getSelectDb(conn, "select Count(*) from " + viewAction + " where IdPribor=" + idPriborDB)[0][0]);
            // dopStep carries the sum of Step over all fields already processed, across records.
            // Example with fields A (Position 3072, Step 0) and B (Position 3073, Step 16): record
            // 0 reads 3072 and 3073, record 1 reads 3088 and 3089.
            int dopStep = 0;
            for (int i = 0; i < cnt; i++)
            {
                foreach (DataRowView drv in dv)
                {
                    int posSrtrM = Convert.ToInt32(drv["Position"]); // позиция по стр
                    // posSrtrM is the raw layout position and only the Telephon case uses it.
                    // posArrM is shifted by dopStep.
                    int posArrM = Convert.ToInt32(drv["Position"]) + dopStep; // позиция в массиве
                    string sql = "";
                    switch (drv["TypeData"].ToString())
                    {
                        case "Int": // число или в олдном байте или в нескольких
                            int iData = 0;
                            // When PositionInByte is -1, iData stays 0. Otherwise
                            // Func.getIntFromByte extracts Length bits starting at PositionInByte
                            // from the single byte at posArrM.
                            if (Convert.ToInt32(drv["PositionInByte"]) != -1)
                            {
                                iData = Func.getIntFromByte(dataSettings[posArrM], Convert.ToInt32(drv["PositionInByte"]), Convert.ToInt32(drv["Length"]));
                            }

                            sql = "Update " + drv["TableName"] + " set [" + drv["FieldName"] + "] = " + iData + " where IdPribor = " + idPriborDB + " and [Position] = " + i; // for LineParamm !!!
                            break;

                        case "String": // строка

                            string strData = "";
                            ASCIIEncoding b = new ASCIIEncoding();
                            // When PositionInByte is -1, NUL padding is turned into spaces and
                            // trimmed away. The other branch keeps the text exactly as converted.
                            if (Convert.ToInt32(drv["PositionInByte"]) == -1)
                            {
                                byte[] arr = new byte[Convert.ToInt32(drv["Length"])];
                                Array.Copy(dataSettings, posArrM, arr, 0, arr.Length);
                                strData = Func.AsciiArrayToString(arr);
                                strData = strData.Replace('\0', ' ').Trim();
                            }
                            else
                            {
                                byte[] arr = new byte[Convert.ToInt32(drv["Length"])];
                                Array.Copy(dataSettings, posArrM, arr, 0, arr.Length);
                                strData = Func.AsciiArrayToString(arr);
                            }
                            
                            // Doubling single quotes keeps a name containing an apostrophe inside
                            // the SQL string literal.
                            sql = "Update " + drv["TableName"] + " set [" + drv["FieldName"] + "] = '" + strData.Replace("'", "''") + "' where IdPribor = " + idPriborDB + " and [Position] = " + i;
                            break;


                        case "Telephon":
                                #region читать телефон юзера

                            // Looks up the user number for record i. Each user's phone starts at
                            // posSrtrM + NumberUser*32, so user 3 starts 96 bytes past the layout
                            // position.
                            DataView dv2 = Func.getSelectDb(conn, "select NumberUser from UsersParamm where IdPribor = " + idPriborDB + " and [Position]=" + i);
                            int userNum = Convert.ToInt32(dv2[0][0]);
                            strData = "";

                            for (int cnt1 = 0; cnt1 < Convert.ToInt32(drv["Length"]); cnt1++)
                            {
                                // Bytes equal to 255 are skipped, which is the value
                                // EmptyAllTelephone writes to blank a number.
                                if (dataSettings[posSrtrM + userNum * 32 + cnt1] != 255)
                                {
                                    if (dataSettings[posSrtrM + userNum * 32 + cnt1] == 251)
                                    {
                                        // Byte 251 is written as "+" when byte 15 of the same
                                        // 32-byte record is 255, as "w" when that byte is 0, and
                                        // as nothing otherwise.
                                        if (dataSettings[posSrtrM + userNum * 32 + 15] == 255)
                                        {
                                            strData = strData + "+";
                                        }
                                        else if (dataSettings[posSrtrM + userNum * 32 + 15] == 0)
                                        {
                                            strData = strData + "w";
                                        }

                                    }
                                    else
                                    {
                                        // Any other byte is appended in decimal. For example,
                                        // bytes 8, 9, 255 become "89", and a byte 12 adds two
                                        // characters, "12".
                                        strData = strData + dataSettings[posSrtrM + userNum * 32 + cnt1].ToString();
                                    }
                                }
                                
                            }
                            // Phone rows are matched by NumberUser rather than by Position.
                            sql = "Update " + drv["TableName"] + " set [" + drv["FieldName"] + "] = '" + strData + "' where IdPribor = " + idPriborDB + " and NumberUser = " + userNum;
                               
                        #endregion
                            break;

                        case "ArrByte": // массив байт
                            byte[] arrbyte = new byte[Convert.ToInt32(drv["Length"])];
                            Array.Copy(dataSettings, posArrM, arrbyte, 0, arrbyte.Length);

                            int intData = 0;
                            // BitConverter reads in the machine's byte order. Any length other
                            // than 2 or 4 stores 0.
                            if (arrbyte.Length == 4)
                            {
                                intData = BitConverter.ToInt32(arrbyte, 0);
                            }
                            else if (arrbyte.Length == 2)
                            {
                                intData = BitConverter.ToInt16(arrbyte, 0);
                            }

                            sql = "Update " + drv["TableName"] + " set [" + drv["FieldName"] + "] = " + intData + " where IdPribor = " + idPriborDB + " and [Position] = " + i;
                            break;

                    }

                    // Each field runs its own UPDATE, so a table with five layout rows and eight
                    // records issues forty statements.
                    Func.getUpdatеDb(conn, sql); // сохранение в БД параметров
                    // Step is added after the field has been read, so it shifts only the fields
                    // that follow.
                    dopStep = dopStep + Convert.ToInt32(drv["Step"]);
                }
            }
        }

        // создание очереди пакетов при добавление нового девайса
        public void fillQueueWriteEntityDeviceStart(int deviceIndex, int nummZone)
        {
            try
            {
                // An index of -1 leaves the queue and fields untouched. Any exception in the block
                // is swallowed.
                if (deviceIndex != -1)
                {
                    // These fields must be set before AddDevice is queued, because that case reads
                    // them and not the parameters.
                    this.deviceIndex = deviceIndex;
                    this.nummZone = nummZone;
                    // Pending packets are discarded, so the learning-mode sequence starts
                    // immediately.
                    queue.Clear();
                    fillQueueWriteEntity("modeWriteRR");
                    fillQueueWriteEntity("AddDevice");
                    fillQueueWriteEntity("stateAddDevice");

                    // The wait dialog now prompts the user to switch the device on.
                    wd._text = "Включите устройство.";
                }
                
            }
            catch
            {
            }
        }

        // заканчивание очереди пакетов при добавление нового девайса
        public void fillQueueWriteEntityDeviceFinish()
        {
            // Drops anything still pending before queuing the command to leave learning mode.
            // After that it refreshes the device grid and the cbP state.
            queue.Clear();
            fillQueueWriteEntity("modeNoWriteRR");
            fillGridDeviceZone();
            EnabledP();
        }

        // очистка всех телефонов - 255
        private void EmptyAllTelephone()
        {            
            // Takes the first StructurePockets row for UsersParamm as the start of the phone area.
            DataView dv = Func.getSelectDb(conn, "select [Position] from StructurePockets where TableName='UsersParamm'");
            int position = Convert.ToInt32(dv[0][0]);
            // Runs sixteen times (i = 0, 32, …, 480) and sets only the first byte of each 32-byte
            // user record to 255.
            for (int i = 0; i < 32 * 16; i = i + 32)
            {
                dataSettings[position + i] = 255;
            }
        }

        // проверка шлейфа на тип апс и замена его на хс при необходимости
        private void ValidAndChangeLineHS()
        {
            // The checks below use the Mode value of each row as read by this query.
            DataView dv = Func.getSelectDb(conn, "select * from LineParamm where IdPribor = " + idPriborDB);
            foreach (DataRowView drv in dv)
            {
                // если шлейф типа АПС и состояние "снят"
                if (Convert.ToInt32(drv["Mode"]) == 1)
                {
                    // Mode 1 rows become Mode 2 with DelSet = -1.
                    Func.getUpdatеDb(conn, "update LineParamm set Mode = 2, DelSet = -1 where IdPribor = " + idPriborDB + " and [Position] = " + drv["Position"]);  // меняем на тип ХС и устанавливаем состояние "поставлен"
                }

                // если шлейф типа ХС и состояние "поставлен" - ставим его в "снят"
                if (Convert.ToInt32(drv["Mode"]) == 0)
                {
                    // Mode 0 rows get Silent = -1 and DelSir = -1.
                    Func.getUpdatеDb(conn, "update LineParamm set Silent = -1, DelSir = -1 where IdPribor = " + idPriborDB + " and [Position] = " + drv["Position"]);
                }

                if (Convert.ToInt32(drv["Mode"]) == 2)
                {
                    // Mode 2 rows get DelSet = -1.
                    Func.getUpdatеDb(conn, "update LineParamm set DelSet = -1 where IdPribor = " + idPriborDB + " and [Position] = " + drv["Position"]);
                }
            }
            
        }

        // нажатие выхода из программы
        private bool exitForm()
        {
                // On OK, the three database connections and the port are closed and the worker
                // thread is stopped. It returns false when the program should close and true when
                // the user cancels.
                if (MessageBox.Show("Вы действительно хотите закрыть программу?", nameProgramms, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                connIntegr.Close();
                connGraph.Close();
                connArchiv.Close();
                if (sPort != null)
                { 
                    closePort();
                }

                // Abort is repeated until IsAlive reports false, and only then is tr cleared.
                while (tr.IsAlive)
                    tr.Abort(); 

                // закрытия потока
                    tr = null;
                return false;
            }
            else
            {
                return true;
            }

        }


        // загрузка прибора(2 acrhive)
        public void LoadArchiv()
        {
            // Grids are created first so that viewSettings and fillGridDeviceZone have controls to
            // fill. Lines are adjusted in the database before they are displayed.
            createGridHS(); 
            createGridPartition();
            ValidAndChangeLineHS();  // проверка шлейфов ХС на наличие АПС и замена на ХС
            viewSettings();
            // Device rows of this instrument are deleted before the device grid is refilled.
            Func.getUpdatеDb(conn, "delete from DevParamm where IdPribor = " + idPriborDB);
            fillGridDeviceZone();
        }


        // запрет редактирования во время писать читать
        private void blockButtom()
        {
            // Each control is disabled only if it is currently enabled.
            if (vTabControl2.Enabled)
                vTabControl2.Enabled = false;
            if (toolStrip2.Enabled)
            {
                toolStrip2.Enabled = false;
                // These menu items are switched off only when toolStrip2 was still enabled.
                записатьВПриборToolStripMenuItem.Enabled = false;
                записатьВПриборToolStripMenuItem1.Enabled = false;
                загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
                сохранитьВАрхивToolStripMenuItem.Enabled = false;
                печатьКарточкиToolStripMenuItem.Enabled = false;
            }

            if(tsmSelectDB.Enabled)
            tsmSelectDB.Enabled = false;
        }

        // проверка на существовании радиопотребителей с положением - 1
        private void EnabledP()
        {
            // Selects expander devices whose _subType is 1. cbP stays editable only when there are
            // none.
            List<RR> arr = pribor._arrRR.FindAll(delegate(RR rr)
            {
                if (rr._subType == 1)
                    return true;
                return false;
            });
            if (arr.Count == 0)
            {
                cbP.Enabled = true;
            }
            else
            {
                cbP.Enabled = false;
            }

        }

        // заполнение контролов из запросом чтения метаданных
        private void getMetadataPribor()
        {
            // Queues query packets 0 and 209, then sets action to read.
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(0));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(209));  // чтение основных параметров

            action = "read";
        }

        // чтение состояние шлейфов и прибора
        private void getStateZone()
        {
            // Queues general state 209 and line states 210–213, then only the first expander block
            // 216 and the first module state block 214.
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(209));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(210));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(211));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(212));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(213));

            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(216));
            queue.Enqueue(new SettingPribors.Objects.sendQueryPocket(214));
        }

        // закрытие порта
        private void closePort()
        {
            // Any exception from closing the port is swallowed.
            try
            {
                sPort.Close();
            }
            catch
            { }
        }

        // таймер жизни объектов по прогрессу
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls flags set elsewhere. Each flag is cleared before its modal box is shown,
            // because ticks keep firing while the box is open and would otherwise show it again.
            if (message == "fack")
            {
                message = "";
                MessageBox.Show("При обмене данными с прибором произошел сбой. Повторите процедуру.", nameProgramms);
                // A failed exchange toggles isConnectOld.
                isConnectOld = !isConnectOld;
            }

            if (message == "del")
            {
                message = "";
                MessageBox.Show("Устройство успешно удалено!!!", nameProgramms);
            }

            if (message == "succesSettRR")
            {
                message = "";
                MessageBox.Show("Настройки радиорасширителя успешно записаны!!!", nameProgramms);
            }

            if (isErrorSettingsRR == true)
            {
                isErrorSettingsRR = false;
                MessageBox.Show("Ошибка при записи параметров радиорасширителя.", nameProgramms);
                // Posts isConnE(true) to the UI thread after the error box is closed.
                statusStrip1.BeginInvoke(new isConnectD(isConnE), new object[]{true});

            }

        }

        // Событие отладки при добавлении устройства
        private void AddDeviceRREvent(int nummZone, int type, int address)
        {
            // AddDeviceRR runs outside the try, so its exceptions propagate. Errors from storing
            // the address or from fillCBPZ are swallowed.
            AddDeviceRR(nummZone, type, address);
            try
            {
                addressDev = address;

                fillCBPZ();

            }
            catch
            { }

        }

        // Функция между потоком устройства и основной считывает что записалось в функции AddDeviceRR и меняет состояние лейблов 
        private void ChangeStateLineRR(int bt)
        {
            // Acts only while actionRead is configParamm. Blocks 213 and 227 are the last blocks
            // of the line-state and expander-state ranges.
            switch(actionRead)
            { 
                case "configParamm":
                    if (bt == 213)
                    {
                        fillStateGenParamm();
                        fillStateLine();
                    }

                    if (bt == 227)
                    {
                        fillStateDeviceRR();
                        fillGridDeviceZone();
                        fillLVMaps();
                        // Clearing actionRead stops later 213 or 227 replies from refreshing the
                        // controls again.
                        actionRead = "";
                    }
                    break;
            }
                
        }

        // Применение новой конфигурации
        private void ChangeConfig()
        {
            // The map view is rebuilt first. The instrument is then given its key and types before
            // dataSettings is converted and the grids are refilled. Any exception is swallowed,
            // which leaves isReadConfig unchanged.
            try
            {
                LVListMaps.Items.Clear();
                graphEditor2.ClearMap();
                graphEditor2.Schema = new Ixtario.Controls.GraphSchema(gs._nameShema, gs._shema.ArrMap);
                graphEditor2.Refresh();
                fillObjects();

                pribor._keyCrypt = keyCrypt1;
                pribor.createArrTypeDevice(connIntegr);
                pribor.EmptyPartition();
                // dataSettings is replaced by the array that convertArrInField returns.
                dataSettings = pribor.convertArrInField(dataSettings, connIntegr);
                createGrids();
                fillGrids(true);
                fillStateGenParamm();
                fillStateLine();
                fillStateDeviceRR();
                fillGridDeviceZone();
                actionRead = "";
                // isReadConfig is set only after every refresh step has succeeded.
                isReadConfig = true;

                statusStrip1.BeginInvoke(new isConnectD(isConnE), new object[]{true});
            }
            catch
            { }
        }

        // Изменение статуса нашей формы
        private void ChangeState(ToolStripStatusLabel ctrl, string text, Color color)
        {
            // Sets the status label. When disconnected, it also clears the loaded schemas and
            // resets the editor to gs's schema.
            ctrl.Text = text;
            ctrl.BackColor = color;

            if (!isConnect && pribor._arrGraphShema != null)
                {
                    pribor._arrGraphShema.Clear();
                    LVListMaps.Items.Clear();
                    graphEditor2.Schema = new Ixtario.Controls.GraphSchema(gs._shema.Name, gs._shema.ArrMap);
                    graphEditor2.Refresh();
                }

                // An _idPribor of -1 means the instrument is not in the system, and the label
                // turns red.
                if (pribor._idPribor != -1)
                {
                    labNummPribor.Text = "Прибор присутствует в системе Лавина!";
                    labNummPribor.ForeColor = Color.Green;
                }
                else
                {
                    labNummPribor.Text = "Прибор отсутствует в системе Лавина!";
                    labNummPribor.ForeColor = Color.Red;
                }
        }

        // Изменение статуса формы ожидания
        private void ChangeStateD(string text, string type, int address, Color color)
        {
            // The timestamp carries two trailing spaces that separate it from the text. All four
            // values go to the wait dialog wd.
            string date = DateTime.Now.ToString() + "  ";
            wd._address = address;
            wd._colortext = color;
            wd._dateTime = date;
            wd._text = text;
        }

        // Событие обработки отлова ключа
        private void AddIdentifKey(string action, byte[] keyData, int type)
        {
            // Switches on the field actionKey, not on the action parameter.
            switch (actionKey)
            {
                case "closeForm":
                    if (msBoxAddKey != null)
                    {
                        msBoxAddKey.Close();
                        action = "";
                        actionKey = "";
                    }
                    break;
                case "addKey":
                    AddKeyinDB(keyData, type);

                    if (msBoxAddKey != null)
                        if (msBoxAddKey._isHide == true)
                        {
                            msBoxAddKey.Close();
                            action = "";
                            actionKey = "";
                            // When the key dialog is hidden, pending packets are dropped along
                            // with closing it.
                            queue.Clear();
                        }
                    break;
                case "findKey":
                    FindKeyinDB(keyData, type);

                    if (msBoxAddKey != null)
                        if (msBoxAddKey._isHide == true)
                        {
                            msBoxAddKey.Close();
                            action = "";
                            actionKey = "";
                            queue.Clear();
                        }
                    break;
            }
        }

        // анализ устройства типа РРС_BL
        private void ChangeAnalisType(string act)
        {
            // delDev removes the device and then refreshes both the device-zone grid and the HS
            // device list.
            switch (act)
            {
                case "anal":
                    analizTypePribor();
                    break;
                case "delDev":
                    DelDeviceRR();
                    fillGridDeviceZone();
                    fillGridHSListDevice();
                    break;

            }
        }

        // Закрытие формы
        private void CloseFoormDeviceWrite()
        {
            // Closes the wait dialog wd.
            wd.CloseForm();
        }

        // завершение формы после записи (проверка)
        private void EndWrite()
        {
        }

        // обновление гридов коммуникационного модуля
        private void UpdateGridKomm(int numm)
        {
            // Module 1 is parsed from dataSettings[0..431] and module 2 from [432..863]. Each area
            // is 432 bytes, which is 27 blocks of 16, matching the GSM block ranges.
            switch (numm)
            { 
                case 1:
                    byte[] buff1 = new byte[432];
                    Array.Copy(dataSettings, 0, buff1, 0, buff1.Length);
                    // Type 1 is parsed as GSM and type 2 as IP. With any other type, only the grid
                    // is rebuilt.
                    if (pribor._arrModem[0]._typeModem == 1)
                        pribor.arrPriborInByteKommGSM(buff1, 0, connIntegr);
                    else if (pribor._arrModem[0]._typeModem == 2)
                        pribor.arrPriborInByteKommIP(buff1, 0, connIntegr);
                    createGridKomm1();
                    break;
                case 2:
                    byte[] buff2 = new byte[432];
                    Array.Copy(dataSettings, 432, buff2, 0, buff2.Length);
                    if (pribor._arrModem[1]._typeModem == 1)
                        pribor.arrPriborInByteKommGSM(buff2, 1, connIntegr);
                    else if (pribor._arrModem[1]._typeModem == 2)
                        pribor.arrPriborInByteKommIP(buff2, 1, connIntegr);
                    createGridKomm2();
                    break;
            }
        }

    }
}
