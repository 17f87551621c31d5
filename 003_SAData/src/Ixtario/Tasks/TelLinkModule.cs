/*
 * Opens a serial port chosen from a database row, rebuilds length-prefixed frames from the chunks
 * it receives, and decrypts and decodes each frame. It then records channel and module conditions
 * in the database and answers with receipts. Data flows from DataReceived to PocketProcessing,
 * which uses GetPocket and FillPocket to fill a frame buffer, then to DataProcessing, which
 * updates channel and module status, may call EventProcessing and finally calls SendReceipt. The
 * inherited fields lstBuf, length, seek and pocket carry a partial frame between serial events,
 * and ReceivedBytesThreshold is set to the bytes still missing. The port is created by the
 * constructor, opened by Start, and Shutdown sets a flag that stops automatic reopening after read
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Text;
using Ixtario.DataBase;
using Ixtario.Classes;

#region Type of Code
/*
  4         3         2         1         0
--------------------------------------------

10000000 (128) Зашифровано
-------------------------------
01       00      Предупрежд.КЗ   Исправность
   
10000001 (129) 
-------------------------------

10000010 (130)
-------------------------------

10000011 (131)

---------------
XXXXX XXX            (0-31)     Адрес Объекта (приема)
             X       (0-1)      Адрес Канала  (приема)

XXXX XXXX
---------------
10000001  (129) Исправность АЛС
10000000  (128) Обрыв АЛС
01000001  (65)  Предупр. АЛС

10000000  (128) Обрыв ДПЛС
01000000  (64)  Предупр. ДПЛС

10000000(128) Обрыв ЛСТ
01000000 (64) Предупр. ЛСТ
00000000 (00) Исправность ЛСТ

*/
#endregion
namespace Ixtario.Tasks
{
    /// <summary>
    /// Класс-задача работы с модемами ПИ-16TEL
    /// </summary>
    public class TelLinkModule : LinkModule, IDisposable
    {
        /// <summary>
        /// Событие извещает о новой поступившей посылке
        /// </summary>
        public event EventHandler<PocketReceivedArgs> OnPocketReceived;
        /// <summary>
        /// COM порт для работы с модемом
        /// </summary>
        SerialPort port;
        /// <summary>
        /// Выполняется освобождении управляемых и неуправляемых ресурсов
        /// </summary>
        private bool disposed;
        /// <summary>
        /// SQL запрос для получения id модема по телефонному номеру
        /// </summary>
        public string SqlQueryGetModemByTelephone { get; set; }
        /// <summary>
        /// SQL запрос для обновления состояния модулей
        /// </summary>
        public string SqlQueryUpdateModulesCondition { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connection">Экземпляр класса соединения</param>
        /// <param name="idTask">Id задачи</param>
        public TelLinkModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
            // Default lookup from a channel address (@Address) to its device, module, line,
            // channel and entity class; callers may replace it through the property.
            SqlQueryGetModemByTelephone = "SELECT " +
                                          "Module.IDDevice, " +
                                          "Module.IDModule, " +
                                          "Line.IDLine, " +
                                          "Channel.IDChannel, " +
                                          "Entity.IDClass " +
                                          "FROM Channel " +
                                          "INNER JOIN Line ON Channel.IDLine = Line.IDLine " +
                                          "INNER JOIN Module ON Line.IDModule = Module.IDModule " +
                                          "INNER JOIN Entity ON Module.IDModule = Entity.IDE " +
                                          "WHERE Channel.Address = @Address;";
            // GeneratePort only creates and configures the port; it stays closed until Start opens
            // it.
            GeneratePort();
            LoadModuleList();
        }
        /// <summary>
        /// Обновление состояния модуля
        /// </summary>
        /// <param name="rec">Источник и получатель запроса</param>
        /// <param name="status">Состояние модуля</param>
        protected void UpdateModuleStatus(SenderRecepient rec, byte status)
        {
            // "0" is the fallback class list: in case 1 it stays "0" unless the module is GT1 or
            // GT2, so the first update there then matches only channels whose class id is 0.
            string strClasses = "0";
            // status is byte 7 of a receipt packet from DataProcessing; values 0 to 3 choose which
            // of the module's ALS and DPLS channels get Break or BreakDPLS, and any other value
            // changes nothing. Each update targets Entity rows whose ID is listed in qChannel for
            // this module and class, stamped with the channel StateTime.
            switch (status)
            {
                case 0: // Обрыв АЛС. Неисправность Объекта
                    strClasses = (int)EntityEnum.ChannelALS + "," + (int)EntityEnum.ChannelDPLS;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.Break + ", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime +
                                                    "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    break;
                case 1: // Объект: DPLS  Пульт: ALS
                    if (rec.UDevice.UModule.IDClass == EntityEnum.CommGT1 || rec.UDevice.UModule.IDClass == EntityEnum.CommGT2)
                    {
                        strClasses = ((int)EntityEnum.ChannelALS).ToString();
                    }
                    
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.Break + ", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    // For example, status 1 on a GT1 module first marks ALS channels Break and
                    // then marks DPLS channels BreakDPLS.
                    strClasses = ((int)EntityEnum.ChannelDPLS).ToString();
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.BreakDPLS + ", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    break;
                // Mirror of case 1 for every module class: DPLS channels become Break and ALS
                // channels become BreakDPLS.
                case 2: // Объект: ALS  Пульт: DPLS 
                    strClasses = ((int)EntityEnum.ChannelDPLS).ToString();
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.Break + ", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    strClasses = ((int)EntityEnum.ChannelALS).ToString();
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.BreakDPLS + ", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    break;
                // Both channel classes are updated in one statement, and both get BreakDPLS,
                // whereas case 0 sets both to Break.
                case 3: // КЗ. Неисправность Пульта 
                    strClasses = (int)EntityEnum.ChannelALS + "," + (int)EntityEnum.ChannelDPLS;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)Channel.Condition_Enum.BreakDPLS+", ConditionTime='" + rec.UDevice.UModule.UChannel.StateTime +
                                                    "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClasses + "));");
                    break;
            }
        }
        private void GeneratePort()
        {      
            // The configuration row is selected by IDTask, so the task id also serves as the
            // device id.
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qConGranitL1 WHERE IDDevice=" +IDTask + ";"))
            {
                // A row with a non-null first column supplies the port number; for example,
                // ComPort 3 gives "COM3" at 9600 baud.
                if (table.Rows.Count > 0 && table.Rows[0][0] != DBNull.Value)
                {
                    try
                    {
                        port = new SerialPort("COM" + Convert.ToInt32(table.Rows[0]["ComPort"]), 9600);
                        port.DtrEnable = true;
                        port.ReadBufferSize = 500;
                        port.DataReceived += DataReceived;
                    }
                    catch (Exception e)
                    {
                        // On failure the error is only printed and port stays null, so Start then
                        // returns false.
                        Console.WriteLine("Ошибка в GeneratePort:" + e.Message);
                    }
                }
                else
                {
                    // With no usable configuration row the task falls back to COM1 with the same
                    // settings.
                    port = new SerialPort("COM1", 9600);
                    port.DtrEnable = true;
                    port.ReadBufferSize = 500;
                    port.DataReceived += DataReceived;
                }
            }
        }

        /// <summary>
        /// Запустить выполнение задачи
        /// </summary>
        /// <returns>Признак успешного запуска выполнения задачи</returns>
        public override bool Start()
        {
            // Clearing the flag re-enables the automatic restart in DataReceived, and length and
            // lstBuf are reset so that a partial frame from an earlier session is not joined to
            // new data.
            isNeedShutdown = false;
            length = 0;
            lstBuf.Clear();
            if (port != null)
            {
                try
                {
                    // Closing first lets Start also act as a restart, which is how DataReceived
                    // uses it after a read error.
                    if (port.IsOpen)
                    {
                        port.Close();
                    }
                    // Two bytes is the size of the frame length header, so the first event fires
                    // once GetPocket can read it.
                    port.ReceivedBytesThreshold = 2;
                    port.Open();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Ошибка в Start:" + e.Message);
                }

                // Returns the real open state even when Open threw, so a busy or missing port
                // reports false.
                return port.IsOpen;
            }
            return false;
        }

        /// <summary>
        /// Остановка выполнения задачи
        /// </summary>
        /// <returns>Признак успешного останова задачи</returns>
        public override bool Shutdown()
        {
            // The flag is set before closing so that a read error caused by the close does not
            // make DataReceived reopen the port.
            isNeedShutdown = true;
            try
            {
                port.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Shutdown:" + e.Message);
            }
            return !port.IsOpen;
        }

        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The event can fire when nothing is left to read, for example after an earlier
            // handler call already drained the buffer.
            if (port.BytesToRead == 0)
            {
                return;
            }
            // The buffer is sized to BytesToRead at this moment, but Read may return fewer bytes,
            // so later code uses readbytes rather than rbuf.Length.
            byte[] rbuf = new byte[port.BytesToRead];
            
            int readbytes = 0; // чистое колво пришедших байт
            try
            {
                readbytes = port.Read(rbuf, 0, rbuf.Length);
                BytesCount += readbytes;
                // Copying the delegate to a local keeps the null check and the call on the same
                // handler list. Subscribers get the task id and the raw byte count, before any
                // framing.
                var handler = OnPocketReceived;
                // Событие сообщает о приеме посылки с сырыми байтами
                if (handler != null)
                {
                    handler(this, new PocketReceivedArgs(IDTask, readbytes));
                }
                if (IsLog)
                {
                    WriteToLog(DateTime.Now, rbuf);
                }

            }
            catch
            {
                // Any failure in the read, a handler or logging reopens the port unless Shutdown
                // asked to stop, and the chunk just read is not processed.
                if (!isNeedShutdown)
                {
                    Start();
                }
                    return;
            }
            if (readbytes > 0)
            {
                PocketProcessing(rbuf, readbytes);
            }
        }

        private void PocketProcessing(byte[] rbuf, int readbytes)
        {
            // Chunks are queued in arrival order, trimmed to the bytes actually read, because
            // GetPocket and FillPocket walk lstBuf chunk by chunk.
            if (readbytes != 0)
            {
                byte[] buf = new byte[readbytes];
                Array.Copy(rbuf, 0, buf, 0, readbytes);
                lstBuf.Add(buf);
            }
            // One call can finish several frames when a chunk holds more than one, and length and
            // seek persist between events so a frame can span many chunks.
            while (lstBuf.Count != 0)
            {
                // A length of 0 means no frame is in progress, so the next queued bytes are read
                // as a new header.
                if (length == 0)
                {
                    pocket = GetPocket();
                }
                // An empty buffer means fewer than two header bytes are queued yet, so processing
                // waits for the next event.
                if (pocket.Length <= 0)
                {
                    break;
                }
                FillPocket();

                // The frame is complete: it is processed, and the state is reset so the next pass
                // starts with a new header.
                if (length == seek && length != 0 && seek != 0)
                {
                    DataProcessing(pocket);
                    seek = 0;
                    length = 0;
                    pocket = null;
                    port.ReceivedBytesThreshold = 2;
                }
                else
                {
                    // The port is asked to raise the next event only when the missing bytes have
                    // arrived; for example, length 40 and seek 25 set the threshold to 15.
                    if (length > seek)
                    {
                        port.ReceivedBytesThreshold = length - seek;
                        break;
                    }
                }
            }
            return;
        }

        private void DataProcessing(byte[] pocket)
        {
            PocketsCount++;
            LogRecord rec = new LogRecord();
            // A single UtcNow value is shared by every recipient and sender level, so all database
            // updates for this packet carry the same time.
            rec.Recepient.UDevice.UModule.UChannel.StateTime = rec.Recepient.UDevice.UModule.StateTime = rec.Recepient.UDevice.StateTime = DateTime.UtcNow;
            rec.Sender.UDevice.UModule.UChannel.StateTime = rec.Sender.UDevice.UModule.StateTime = rec.Sender.UDevice.StateTime = rec.Recepient.UDevice.UModule.UChannel.StateTime;
            // Byte 3 describes the receiving channel: bit 0 selects the class and bits 1 to 7 the
            // address. For example, 0x0B gives ALS at address 5.
            rec.Recepient.UDevice.UModule.UChannel.IDClass = (pocket[3] & 0x01) == 0 ? EntityEnum.ChannelDPLS : EntityEnum.ChannelALS;	//1 бит указывает бит либо ДПЛС(0), либо АЛС(1)
            rec.Sender.UDevice.UModule.UChannel.IDClass = pocket[7] >> 7 == 0 ? EntityEnum.ChannelDPLS : EntityEnum.ChannelALS;

            GetModemByID(ref rec.Recepient, Convert.ToUInt16(pocket[3] >> 1), rec.Recepient.UDevice.UModule.UChannel.IDClass, false);
            // The raw bytes are copied before the in-place decryption so that the log can hold
            // both forms.
            byte[] cryptodata = new byte[pocket.Length];
            pocket.CopyTo(cryptodata, 0);
            // A non-zero byte 2 marks an encrypted packet and is passed to PocketDecryption; for a
            // 40-byte packet the numeric arguments are 5, 18 and 38.
            if (pocket[2] != 0)
            {
                PocketDecryption(pocket, 5, pocket.GetUpperBound(0) - 16 - 5, pocket.GetUpperBound(0) - 1, pocket[2]);
            }

            if (IsLog)
            {
                WriteToLog(DateTime.Now, cryptodata, pocket);
            }
            UpdatePocketsCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel);
            UpdateBytesCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel, pocket.Length);

            // Receipts do not refresh channel states, but every other packet type marks both the
            // receiving and the sending channel Norm.
            if (pocket[4] != ((Byte)PacketType.ReceiptData))
            {
                //обновление информации о канале ПИ-16 и состоянии массива
                rec.Recepient.UDevice.UModule.UChannel.State = Channel.Condition_Enum.Norm;
                UpdateChannelStatus(rec, false);

                // The sender address is the low 15 bits of byte 5 (high) and byte 6 (low); for
                // example, 0x81 and 0x02 give 258. Bit 6 of byte 7 becomes the last argument.
                GetModemByID(ref rec.Sender, Convert.ToUInt16((pocket[6] + pocket[5] * 256) & 0x7FFF), rec.Sender.UDevice.UModule.UChannel.IDClass, (pocket[7] & 0x40) == 0 ? false : true);

                // When bit 7 of byte 5 is clear, the receiving channel is GSM and the address
                // lookup found no module, the sender is resolved by the ASCII phone number that
                // starts 16 bytes before the last index.
                if (pocket[5] >> 7 == 0 && rec.Recepient.UDevice.UModule.UChannel.IDClass == EntityEnum.ChannelGSM && rec.Sender.UDevice.UModule.IDModule == 0)
                {
                    rec.Sender.UDevice.UModule.UChannel.IDClass = EntityEnum.ChannelGSM;
                    GetModemInfoByTelephone(rec.Sender, ExtractTelNum(pocket, pocket.GetUpperBound(0) - 16));
                }

                rec.Sender.UDevice.UModule.UChannel.State = Channel.Condition_Enum.Norm;
                UpdateChannelStatus(rec, true);
            }

            TypeOfReceipt typeReceipt = TypeOfReceipt.Positive;
            byte[] dataBytes = new byte[0];

            // Byte 4 is the packet type and decides the receipt: none, positive or negative.
            switch (pocket[4])
            {
                case ((byte)PacketType.NoInformation):
                    typeReceipt = TypeOfReceipt.None;
                    break;
                case ((byte)PacketType.ReceiptData):
                    // Byte 7 of a receipt carries the module status code that UpdateModuleStatus
                    // interprets.
                    UpdateModuleStatus(rec.Recepient, pocket[7]);
                    break;
                case ((byte)PacketType.PacketAcceptedTels):
                // Acknowledgements need no processing and keep the positive receipt.
                case ((byte)PacketType.PacketAcceptedComp):
                    break;
                default:
                    // Only a sender with a non-zero GuardState has its payload processed; any
                    // other sender gets a negative receipt.
                    if (rec.Sender.UDevice.GuardState != 0)
                    {
                        // The payload skips the 8 leading bytes and the last 17; for example, a
                        // 40-byte packet yields 15 bytes starting at index 8.
                        dataBytes = new byte[pocket.Length - 25];
                        Array.Copy(pocket, 8, dataBytes, 0, dataBytes.Length);
                    }
                    else
                    {
                        typeReceipt = TypeOfReceipt.Negative;
                    }
                    break;
            }
            // A negative receipt is sent without calling EventProcessing, while a positive one
            // lets EventProcessing decide; if it returns None, no reply is sent.
            if (typeReceipt != TypeOfReceipt.None)
            {
                if (typeReceipt != TypeOfReceipt.Negative)
                {
                    typeReceipt = EventProcessing(ref rec, dataBytes);
                }
                if (typeReceipt != TypeOfReceipt.None)
                {
                    SendReceipt(ref rec, typeReceipt, -1, null);
                }
            }
        }
        protected override void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            base.SendPacket(RecData, IDCommand, sourceChannel, destChannel);
            if (commandBuffer.Count != 0)
            {
                // The frame is 33 bytes longer than RecData; for 10 data bytes it is 43 bytes
                // long, and the encryption arguments are 25, 18 and 41.
                byte[] pocket = new byte[RecData.Length + 33];
                if (commandBuffer[0].Destination.EncryptionPage > 0)
                {
                    PocketEncryption(pocket, 25, pocket.GetUpperBound(0) - 24, pocket.GetUpperBound(0) - 1, commandBuffer[0].Destination.EncryptionPage, EntityEnum.CommTel);
                }
                // The checksum is computed while its own slot is still zero, so it effectively
                // covers every byte before it.
                pocket[pocket.GetUpperBound(0)] = CalculateCRC(pocket);
                port.Write(pocket, 0, pocket.Length);
            }
        }
        protected override void SendReceiptData(LogRecord rec, byte[] RecData, byte ChanLevel, byte AbonentType, int socketIndex)
        {

            // The reply is an 11-byte frame: bytes 0 and 1 hold the big-endian length 11 that
            // GetPocket expects, byte 2 stays zero (which DataProcessing reads as unencrypted),
            // byte 3 holds the address and bytes 4 to 9 the local time.
            byte[] data = new byte[0];
            data = new byte[11];
            data[1] = 11;
            // This uses the same layout DataProcessing decodes from byte 3, with the address in
            // bits 1 to 7 and bit 0 clear; for example, identifier 5 gives 0x0A, and an identifier
            // above 127 makes Convert.ToByte throw.
            data[3] = Convert.ToByte(rec.Recepient.UDevice.UModule.Identificator << 1);
            DateTime dt = DateTime.Now;
            data[4] = Convert.ToByte(dt.Second);
            data[5] = Convert.ToByte(dt.Minute);
            data[6] = Convert.ToByte(dt.Hour);
            data[7] = Convert.ToByte(dt.Day);
            data[8] = Convert.ToByte(dt.Month);
            data[9] = Convert.ToByte(dt.Year % 1000);
            data[data.GetUpperBound(0)] = CalculateCRC(data);
            port.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Sums every byte modulo 256 and then inverts the sum, so bytes summing to 0x13A give 0x3A
        /// and a result of 0xC5. The BitArray round trip amounts to a bitwise NOT.
        /// </summary>
        private Byte CalculateCRC(Byte[] RData)
        {
            Int32 Summ = 0;
            for (int count = RData.GetLowerBound(0); count < RData.Length; count++)
            {
                Summ = (Summ + RData[count]) & 0xFF;
            }
            System.Collections.BitArray bit = new System.Collections.BitArray(new Byte[] { Convert.ToByte(Summ) });
            return Convert.ToByte(ToByteArray(bit.Not())[0] & 0xFF);
        }

        /// <summary>
        /// Packs the bits least significant first, eight per byte, rounding the byte count up; for
        /// example, 9 bits need 2 bytes. The single caller passes 8 bits, so the result is one
        /// byte.
        /// </summary>
        private static Byte[] ToByteArray(System.Collections.BitArray bits)
        {
            int numBytes = bits.Count / 8;
            if (bits.Count % 8 != 0)
            {
                numBytes += 1;
            }

            byte[] bytes = new byte[numBytes];
            int byteIndex = 0, bitIndex = 0;

            for (int i = 0; i < bits.Count; i++)
            {
                if (bits[i])
                {
                    bytes[byteIndex] |= (byte)(1 << bitIndex);//BitArray хранит младший бит первым
                }
                bitIndex++;
                if (bitIndex == 8)
                {
                    bitIndex = 0;
                    byteIndex++;
                }
            }
            return bytes;
        }

        /// <summary>
        /// Fills rec from two lookups: the channel by its phone address, then the module by
        /// IDModule. If the first lookup finds nothing, IDModule keeps its previous value and the
        /// second query uses that value.
        /// </summary>
        private void GetModemInfoByTelephone(SenderRecepient rec, string strTel)
        {
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qChannel WHERE Address='" + strTel.Replace("'", "''") + "'"))
            {
                if (table.Rows.Count > 0)
                {
                    rec.UDevice.UModule.IDModule = Convert.ToInt32(table.Rows[0]["IDModule"]);
                    rec.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(table.Rows[0]["ID"]);
                    rec.UDevice.UModule.UChannel.IDClass = (EntityEnum)table.Rows[0]["IDClass"];
                }
            }

            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qCommObj WHERE ID='" + rec.UDevice.UModule.IDModule + "'"))
            {
                if (table.Rows.Count > 0)
                {
                    rec.UDevice.UModule.IDClass = (EntityEnum)table.Rows[0]["IDClass"];
                    rec.UDevice.IDDevice = Convert.ToInt32(table.Rows[0]["IDDevice"]);
                }
            }
        }

        /// <summary>
        /// Reads ASCII text from startIndex up to the first 0xFF byte and trims it; without an 0xFF
        /// after startIndex the count is negative and GetString throws.
        /// </summary>
        private static string ExtractTelNum(byte[] pocket, int startIndex)
        {
            ASCIIEncoding encName = new ASCIIEncoding();
            return encName.GetString(pocket, startIndex, Array.IndexOf(pocket, (Byte)0xFF, startIndex) - startIndex).Trim();
        }

        #region IDisposable Members

        /// <summary>
        /// On the finalizer path disposing is false, so only the flag is set and the port is not
        /// touched.
        /// </summary>
        ~TelLinkModule()
        {
            Dispose(false);
        }

        /// <summary>
        /// disposing is true only when called from Dispose(), and the flag turns repeated calls
        /// into no-ops.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (port.IsOpen)
                    {
                        port.Close();
                    }
                    port.Dispose();
                }

                // сообщаем, что вызвали Dispose()
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // гарантируем, что Finalize не будет запущен
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Reads the frame length from the first two queued bytes as a big-endian value with bit 7
        /// of the first byte masked off; for example, 0x80 and 0x28 give 40. The length covers the
        /// whole frame including its header, since DataProcessing indexes the buffer from 0.
        /// Returns an empty array while the header is incomplete.
        /// </summary>
        protected override byte[] GetPocket()
        {
            byte[] buf = new byte[0];
            if (length == 0 && lstBuf.Count != 0)
            {   // первоначальная расшифровка пакета, 
                if (lstBuf[0].Length >= 2)
                {
                    byte[] len = new byte[] { (byte)(lstBuf[0][0] & 0x7F), lstBuf[0][1] };
                    // BitConverter reads bytes in host order, so the header is reversed to turn
                    // its big-endian value into the little-endian form BitConverter expects on a
                    // little-endian host.
                    Array.Reverse(len);
                    length = BitConverter.ToInt16(len, 0);
                }
                else
                {
                    // The first chunk holds only one byte, so the header must be assembled across
                    // chunks; with a single chunk queued, nothing is read yet.
                    if (lstBuf.Count > 1)
                    {
                        //Proceed till total buffer length < 2 bytes
                        int total = 0;
                        // The loop stops at the first chunk where the running total exceeds one
                        // byte; for example, chunks [0x80] and [0x28, ...] give data_size 0x80,
                        // 0x28.
                        for (int i = 0; i < lstBuf.Count; i++)
                        {
                            total += lstBuf[i].Length;
                            if (total > 1)
                            {
                                byte[] data_size = new byte[2];
                                int k = 0;
                                for (int ii = 0; ii <= i; ii++)
                                {
                                    // The earlier chunks hold at most one byte in total here, so
                                    // copying them whole cannot overrun the 2-byte array.
                                    if (ii != i)
                                    {
                                        lstBuf[ii].CopyTo(data_size, k);
                                    }
                                    else
                                    {
                                        Array.Copy(lstBuf[ii], 0, data_size, k, 2 - k);
                                    }
                                    k += lstBuf[ii].Length;
                                }
                                data_size[0] &= 0x7F;
                                Array.Reverse(data_size);
                                length = BitConverter.ToInt16(data_size, 0);
                                break;
                            }
                        }
                    }
                }

                // Only a positive length allocates the frame buffer and resets the fill position
                // seek.
                if (length > 0)
                {
                    buf = new byte[length];
                    seek = 0;
                }
            }
            return buf;
        }
   }
}
