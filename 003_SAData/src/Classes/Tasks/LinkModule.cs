/*
 * Base for modem link tasks. Incoming chunks collect in lstBuf; a derived GetPocket sizes the
 * packet, and FillPocket copies chunks into it until length bytes are gathered. Parts of a packet
 * are XORed with a key page from qCryptokey. The sender is resolved against the module table
 * loaded by LoadModuleList, and EventProcessing writes the event and picks the receipt type that
 * SendReceipt passes to the derived SendReceiptData. LoadModuleList must run before GetModemByID,
 * which otherwise searches an empty table. Outgoing commands are only queued in commandBuffer by
 * SendPacket.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Аргументы события о поступившей посылке
    /// </summary>
    public class PocketReceivedArgs : EventArgs
    {
        /// <summary>
        /// Holds the task that received the packet and the packet's size in bytes.
        /// </summary>
        public int IDTask { get; private set; }
        public int ByteCount { get; private set; }

        public PocketReceivedArgs(int idTask, int byteCount)
        {
            IDTask = idTask;
            ByteCount = byteCount;
        }
    }

    /// <summary>
    /// Адрес отправителя или получателя посылки: устройство, его зона, модуль связи и канал
    /// </summary>
    public struct SenderRecepient
    {
        /// <summary>
        /// Channel of a communication module. IDChannel 0 means no channel was resolved, and
        /// UpdateChannelStatus then writes nothing.
        /// </summary>
        public struct ChannelInfo
        {
            public int IDChannel;
            public EntityEnum IDClass;
            public string Address;
            public int Port;
            public Channel.Condition_Enum State;
            public DateTime StateTime;
        }
        /// <summary>
        /// Communication module with its channel. Identificator is the modem ID that GetModemByID
        /// matches against the module table.
        /// </summary>
        public struct ModuleInfo
        {
            public int IDModule;
            public EntityEnum IDClass;
            public uint Identificator;
            public ushort IDK;
            public byte PageCryption;
            public DateTime StateTime;
            public ChannelInfo UChannel;
        }
        /// <summary>
        /// Zone of a device. Number is the zone number, and IDLine is its database ID found by
        /// GetZoneByNumber, or 0 when none was found.
        /// </summary>
        public struct BlockInfo
        {
            public int IDLine;
            public int Number;
        }
        /// <summary>
        /// Device that owns the module. IDDevice 0 marks an unknown sender, which EventProcessing
        /// answers with a negative receipt.
        /// </summary>
        public struct DeviceInfo
        {
            public int IDDevice;
            public EntityEnum IDClass;
            public Device.Condition_Enum GuardState;
            public DateTime StateTime;
            public BlockInfo UBlock;
            public ModuleInfo UModule;
        }
        /// <summary>
        /// Root of the address chain: device, then its zone and module, then the module's channel.
        /// All fields start at their defaults until GetModemByID and GetZoneByNumber fill them.
        /// </summary>
        public DeviceInfo UDevice;
    }

    /// <summary>
    /// Запись о посылке: отправитель, получатель и событие
    /// </summary>
    public struct LogRecord
    {
        /// <summary>
        /// An EventTime left at DateTime.MinValue tells EventWrite to use the sender's StateTime
        /// instead.
        /// </summary>
        public struct LogInfo
        {
            public EventEnum IDEvent;
            public DateTime EventTime;
        }
        /// <summary>
        /// LogRecord is a struct, so passing it by value copies it. The methods that fill it take
        /// it by ref, while UpdateChannelStatus only reads a copy.
        /// </summary>
        public SenderRecepient Sender;
        public SenderRecepient Recepient;
        public LogInfo Log;
    }

    /// <summary>
    /// Команда в очереди на отправку модему
    /// </summary>
    public class LinkCommand
    {
        /// <summary>
        /// One end of a command, filled from the database by FillCommandPoint. The fields stay at
        /// their defaults when the channel is not found.
        /// </summary>
        public class Point
        {
            public byte IDS;
            public int IDModule;
            public EntityEnum ModuleClass, IDClass, ChannelClass;
            public uint ModuleIdentificator;
            public byte EncryptionPage;
            public string Address;
            public int Port;
        }
        /// <summary>
        /// ID is the running number assigned by SendPacket; IDCommand is the caller's command code.
        /// </summary>
        public int ID;
        public int IDCommand;
        public byte[] Data;
        public Point Source = new Point();
        public Point Destination = new Point();
    }

    /// <summary>
    /// Базовый класс задач связи с модемами: сборка посылок, шифрование, поиск модема, запись событий и квитанции
    /// </summary>
    public abstract class LinkModule : Task
    {
        /// <summary>
        /// Запись посылок в лог
        /// </summary>
        public bool IsLog;
        /// <summary>
        /// Файл лога
        /// </summary>
        public string LogFile;
        /// <summary>
        /// Всего принято байт и посылок
        /// </summary>
        public long BytesCount;
        public int PocketsCount;
        /// <summary>
        /// Принято посылок и байт по каналам (ID канала)
        /// </summary>
        public Dictionary<int, int> ChannelPockets = new Dictionary<int, int>();
        public Dictionary<int, long> ChannelBytes = new Dictionary<int, long>();

        protected bool isNeedShutdown;
        // Сборка посылки из принятых кусков: длина посылки, сколько уже собрано, куски и сама посылка
        protected int length;
        /// <summary>
        /// seek counts the bytes already copied into pocket; the packet is complete when seek
        /// equals length.
        /// </summary>
        protected int seek;
        protected List<byte[]> lstBuf = new List<byte[]>();
        protected byte[] pocket;
        // Команды на отправку
        protected List<LinkCommand> commandBuffer = new List<LinkCommand>();
        /// <summary>
        /// Last ID given to a queued command. It is pre-incremented, so the first command gets 1.
        /// </summary>
        private int commandID;
        // Модули связи с их устройствами и каналами
        private DataTable moduleList = new DataTable();

        protected LinkModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
            // One log file per task, resolved against the current directory. For example, idTask 7
            // gives LinkModule7.log.
            LogFile = "LinkModule" + idTask + ".log";
        }

        /// <summary>
        /// Начало посылки из буфера: определяет length и создает массив посылки
        /// </summary>
        protected abstract byte[] GetPocket();

        /// <summary>
        /// Переносит принятые куски в посылку, пока она не собрана
        /// </summary>
        protected void FillPocket()
        {
            // The loop ends when the packet is full or no chunks remain; a partly filled packet
            // waits for more chunks on a later call. Example: with length 10 and chunks of 6 and 7
            // bytes, the first chunk is copied whole (seek 6). Only 4 bytes of the second fit
            // (seek 10), and its last 3 bytes stay in place as the new first chunk.
            while (seek < length && lstBuf.Count > 0)
            {
                byte[] buf = lstBuf[0];
                // Never copies past length, so pocket must hold at least length bytes, which
                // GetPocket is expected to allocate.
                int count = Math.Min(buf.Length, length - seek);
                Array.Copy(buf, 0, pocket, seek, count);
                seek += count;
                if (count == buf.Length)
                {
                    lstBuf.RemoveAt(0);
                }
                else
                {
                    // The leftover bytes replace the head chunk, so they keep their order for the
                    // next packet.
                    byte[] rest = new byte[buf.Length - count];
                    Array.Copy(buf, count, rest, 0, rest.Length);
                    lstBuf[0] = rest;
                }
            }
        }

        /// <summary>
        /// Запись посылки в лог (принятая и расшифрованная)
        /// </summary>
        protected void WriteToLog(DateTime time, byte[] data, byte[] decrypted = null)
        {
            try
            {
                // The line is a millisecond timestamp followed by the bytes as hyphen-separated
                // hex pairs such as 0A-FF. The decrypted copy, if given, follows after a bar.
                string line = time.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + BitConverter.ToString(data);
                if (decrypted != null)
                    line += " | " + BitConverter.ToString(decrypted);
                // Errors are only printed to the console, so logging never interrupts packet
                // handling.
                File.AppendAllText(LogFile, line + Environment.NewLine);
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в WriteToLog:" + e.Message);
            }
        }

        /// <summary>
        /// Загружает список модулей связи, их устройств и каналов
        /// </summary>
        protected void LoadModuleList()
        {
            try
            {
                // The LEFT JOINs give one row per module and channel, with nulls where a module
                // has no device or no channel. Ordering by channel number makes the second
                // matching row in GetModemByID the next channel. On failure the previous table
                // stays in place.
                moduleList = Connection.SelectTableQuery(
                    "SELECT qCommunicator.ID, qCommunicator.IDClass, qCommunicator.Identificator, qCommunicator.IDDevice, " +
                    "qDevice.IDClass AS DeviceClass, qDevice.Condition AS DeviceCondition, " +
                    "qChannel.ID AS IDChannel, qChannel.IDClass AS ChannelClass, qChannel.Address " +
                    "FROM (qCommunicator LEFT JOIN qDevice ON qCommunicator.IDDevice = qDevice.ID) " +
                    "LEFT JOIN qChannel ON qChannel.IDModule = qCommunicator.ID ORDER BY qChannel.Number;");
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в LoadModuleList:" + e.Message);
            }
        }

        /// <summary>
        /// Находит модем по его идентификатору и классу канала
        /// </summary>
        /// <param name="rec">Адрес, который заполняется</param>
        /// <param name="id">Идентификатор модема</param>
        /// <param name="channelClass">Класс канала</param>
        /// <param name="secondChannel">Второй канал этого класса</param>
        protected void GetModemByID(ref SenderRecepient rec, uint id, EntityEnum channelClass, bool secondChannel)
        {
            // skip is 1 when the second channel is wanted, so the first matching row is passed
            // over. For example, a modem with two channels of that class numbered 1 and 2 yields
            // channel 2.
            int skip = secondChannel ? 1 : 0;
            foreach (DataRow row in moduleList.Rows)
            {
                // Ignores rows without a modem ID or channel, and rows of another modem or another
                // channel class.
                if (row["Identificator"] == DBNull.Value || Convert.ToUInt32(row["Identificator"]) != id ||
                    row["ChannelClass"] == DBNull.Value || (EntityEnum)Convert.ToInt32(row["ChannelClass"]) != channelClass)
                    continue;
                if (skip-- > 0)
                    continue;
                // Only the first accepted row fills rec. If no row matches, rec is left unchanged,
                // and a fresh record keeps IDDevice 0.
                rec.UDevice.UModule.IDModule = Convert.ToInt32(row["ID"]);
                rec.UDevice.UModule.IDClass = (EntityEnum)Convert.ToInt32(row["IDClass"]);
                rec.UDevice.UModule.Identificator = id;
                rec.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(row["IDChannel"]);
                rec.UDevice.UModule.UChannel.IDClass = channelClass;
                rec.UDevice.UModule.UChannel.Address = Convert.ToString(row["Address"]).Trim();
                // The device columns are null for a module without a device; the device fields
                // then keep their previous values.
                if (row["IDDevice"] != DBNull.Value)
                    rec.UDevice.IDDevice = Convert.ToInt32(row["IDDevice"]);
                if (row["DeviceClass"] != DBNull.Value)
                    rec.UDevice.IDClass = (EntityEnum)Convert.ToInt32(row["DeviceClass"]);
                if (row["DeviceCondition"] != DBNull.Value)
                    rec.UDevice.GuardState = (Device.Condition_Enum)Convert.ToInt32(row["DeviceCondition"]);
                return;
            }
        }

        /// <summary>
        /// Записывает состояние канала отправителя или получателя
        /// </summary>
        protected void UpdateChannelStatus(LogRecord rec, bool isSender)
        {
            // Copies the channel struct of the chosen side; only its ID, state and time are used.
            SenderRecepient.ChannelInfo channel = isSender ? rec.Sender.UDevice.UModule.UChannel : rec.Recepient.UDevice.UModule.UChannel;
            // ID 0 means the channel was never resolved, so nothing is written.
            if (channel.IDChannel == 0)
                return;
            try
            {
                // The state is stored as its integer value and the time in the sortable ISO 8601
                // pattern.
                Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)channel.State + ", ConditionTime='" + channel.StateTime.ToString("s") +
                                                "' WHERE ID=" + channel.IDChannel + ";");
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в UpdateChannelStatus:" + e.Message);
            }
        }

        protected void UpdatePocketsCount(int idModule, int idChannel)
        {
            int count;
            // TryGetValue leaves count at 0 for a new channel, so the first packet stores 1 and
            // each later packet adds one.
            ChannelPockets.TryGetValue(idChannel, out count);
            ChannelPockets[idChannel] = count + 1;
        }

        protected void UpdateBytesCount(int idModule, int idChannel, int bytes)
        {
            long count;
            // Same pattern for bytes: for example, 120 and then 80 bytes on one channel give 200.
            ChannelBytes.TryGetValue(idChannel, out count);
            ChannelBytes[idChannel] = count + bytes;
        }

        /// <summary>
        /// Ключ страницы шифрования (Cryptokey.Number). Алгоритма шифрования модемов в исходниках нет:
        /// посылка шифруется наложением (XOR) ключа страницы со смещения, передаваемого в посылке
        /// </summary>
        private byte[] GetCryptoKey(byte page)
        {
            using (DataTable table = Connection.SelectTableQuery("SELECT Data FROM qCryptokey WHERE Number=" + page + ";"))
            {
                if (table.Rows.Count > 0 && table.Rows[0]["Data"] is byte[] key && key.Length > 0)
                    return key;
            }
            // Without a stored non-empty key, the single byte of the page number serves as the
            // key, so every byte is XORed with that number. This also keeps key.Length above zero
            // for the modulo in the callers.
            return new byte[] { page };
        }

        /// <summary>
        /// Расшифровывает часть посылки ключом страницы; в двух байтах с индекса idx - начальное смещение в ключе
        /// </summary>
        protected void PocketDecryption(byte[] data, int start, int len, int idx, byte page)
        {
            // The key is read from the database on every call.
            byte[] key = GetCryptoKey(page);
            // The offset is read by BitConverter in host byte order from the two bytes at idx. It
            // is read before the loop, so those bytes must lie outside the XOR range.
            int offset = BitConverter.ToUInt16(data, idx);
            // The key is used cyclically from the offset. With a 4-byte key and offset 6, byte 0
            // uses key[2], byte 1 uses key[3] and byte 2 uses key[0]. Applying the same key and
            // offset again restores the bytes, so this reverses PocketEncryption.
            for (int i = 0; i < len; i++)
                data[start + i] ^= key[(offset + i) % key.Length];
        }

        /// <summary>
        /// Шифрует часть посылки ключом страницы, начальное смещение в ключе пишется в два байта с индекса idx
        /// </summary>
        protected void PocketEncryption(byte[] data, int start, int len, int idx, byte page, EntityEnum moduleClass)
        {
            // Next excludes its upper bound, so the offset runs from 0 to 65534.
            ushort offset = (ushort)new Random().Next(0, ushort.MaxValue);
            byte[] key = GetCryptoKey(page);
            for (int i = 0; i < len; i++)
                data[start + i] ^= key[(offset + i) % key.Length];
            // The offset bytes are written after the XOR, so they travel unencrypted and
            // PocketDecryption can read them first. data must have room for two bytes at idx.
            BitConverter.GetBytes(offset).CopyTo(data, idx);
        }

        /// <summary>
        /// Находит зону (шлейф) устройства по номеру
        /// </summary>
        protected void GetZoneByNumber(ref SenderRecepient.BlockInfo block, int number, int idDevice)
        {
            // Number is set even when no line is found; IDLine then keeps its previous value.
            block.Number = number;
            // The zone is matched by its number among the lines of the modules that belong to the
            // device.
            using (DataTable table = Connection.SelectTableQuery("SELECT Line.IDLine FROM Line INNER JOIN Module ON Line.IDModule = Module.IDModule " +
                                                                  "WHERE Line.Number=" + number + " AND Module.IDDevice=" + idDevice + ";"))
            {
                if (table.Rows.Count > 0)
                    block.IDLine = Convert.ToInt32(table.Rows[0]["IDLine"]);
            }
        }

        /// <summary>
        /// Обработка данных посылки: событие от известного устройства записывается, посылка от неизвестного отвергается
        /// </summary>
        /// <returns>Тип квитанции</returns>
        protected TypeOfReceipt EventProcessing(ref LogRecord rec, byte[] data)
        {
            // Order matters: an unknown sender is rejected first, and an empty data part is
            // acknowledged without writing an event.
            if (rec.Sender.UDevice.IDDevice == 0)
                return TypeOfReceipt.Negative;
            if (data.Length == 0)
                return TypeOfReceipt.Positive;
            // Each event from a known device is recorded as EvDev. A failing database write
            // becomes a negative receipt instead of an exception.
            rec.Log.IDEvent = EventEnum.EvDev;
            try
            {
                EventWrite(ref rec);
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в EventProcessing:" + e.Message);
                return TypeOfReceipt.Negative;
            }
            return TypeOfReceipt.Positive;
        }

        /// <summary>
        /// Записывает событие процедурой [dbo].[Insert<Класс события>] и состояние зоны
        /// </summary>
        protected void EventWrite(ref LogRecord rec)
        {
            if (rec.Log.EventTime == DateTime.MinValue)
                rec.Log.EventTime = rec.Sender.UDevice.StateTime;
            string time = "'" + rec.Log.EventTime.ToString("s") + "'";
            StringBuilder param = new StringBuilder();
            // New events are inserted with ID 0 and state New. The Recepient fields describe the
            // concentrator side, and the Sender fields the device side.
            param.Append("@ID = 0, @IDClass = " + (int)rec.Log.IDEvent + ", @State = " + (int)Event.State_Enum.New + ", @EventTime = " + time);
            param.Append(", @IDConcentrator = " + rec.Recepient.UDevice.IDDevice + ", @IDConComm = " + rec.Recepient.UDevice.UModule.IDModule);
            param.Append(", @IDConChannel = " + rec.Recepient.UDevice.UModule.UChannel.IDChannel + ", @IDDevice = " + rec.Sender.UDevice.IDDevice);
            param.Append(", @IDCommunicator = " + rec.Sender.UDevice.UModule.IDModule + ", @IDChannel = " + rec.Sender.UDevice.UModule.UChannel.IDChannel);
            // IDLine is passed only when a zone was resolved; otherwise the parameter is left out.
            if (rec.Sender.UDevice.UBlock.IDLine != 0)
                param.Append(", @IDLine = " + rec.Sender.UDevice.UBlock.IDLine);
            // The procedure name comes from the enum member name, so EvDev gives
            // [dbo].[InsertEvDev]. The batch then selects the procedure's return value.
            Connection.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[Insert" + rec.Log.IDEvent + "] " + param + "; Select @id");
            // The zone's entity also takes the event class as its state and the same event time.
            if (rec.Sender.UDevice.UBlock.IDLine != 0)
                Connection.ExecuteUpdateCommand("UPDATE Entity SET State=" + (int)rec.Log.IDEvent + ", StateTime=" + time +
                                                " WHERE IDE=" + rec.Sender.UDevice.UBlock.IDLine + ";");
        }

        /// <summary>
        /// Отправляет квитанцию отправителю
        /// </summary>
        protected void SendReceipt(ref LogRecord rec, TypeOfReceipt type, int socketIndex, IPEndPoint point)
        {
            try
            {
                // The receipt body is the single byte of the receipt type, sent with channel level
                // 1 and abonent type ReceiptData. The socket index is passed on so the derived
                // class can answer on the socket the packet came from. Errors are only printed.
                SendReceiptData(rec, new byte[] { (byte)type }, 1, (byte)PacketType.ReceiptData, socketIndex);
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в SendReceipt:" + e.Message);
            }
        }

        /// <summary>
        /// Отправка квитанции в канал модуля
        /// </summary>
        /// <param name="rec">Отправитель и получатель</param>
        /// <param name="RecData">Данные квитанции</param>
        /// <param name="ChanLevel">Уровень каналов</param>
        /// <param name="AbonentType">Тип абонента</param>
        /// <param name="socketIndex">Сокет, на который пришла посылка</param>
        protected abstract void SendReceiptData(LogRecord rec, byte[] RecData, byte ChanLevel, byte AbonentType, int socketIndex);

        /// <summary>
        /// Ставит команду в очередь: адреса канала-источника и канала-получателя берутся из базы
        /// </summary>
        protected virtual void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            LinkCommand command = new LinkCommand();
            command.ID = ++commandID;
            command.IDCommand = IDCommand;
            command.Data = RecData;
            // Source and destination are each resolved by channel ID; a channel that is not found
            // leaves its point at the defaults.
            FillCommandPoint(command.Source, sourceChannel);
            FillCommandPoint(command.Destination, destChannel);
            // This method only queues the command; it does not send it.
            commandBuffer.Add(command);
        }

        private void FillCommandPoint(LinkCommand.Point point, int idChannel)
        {
            // One row per channel ID, joined with its module, the module's device and the page
            // number of the module's crypto key.
            using (DataTable table = Connection.SelectTableQuery(
                "SELECT qChannel.IDClass AS ChannelClass, qChannel.Address, qChannel.Number, qCommunicator.ID AS IDModule, qCommunicator.IDClass AS ModuleClass, " +
                "qCommunicator.Identificator, qDevice.IDClass AS DeviceClass, Cryptokey.Number AS Page " +
                "FROM ((qChannel LEFT JOIN qCommunicator ON qChannel.IDModule = qCommunicator.ID) LEFT JOIN qDevice ON qCommunicator.IDDevice = qDevice.ID) " +
                "LEFT JOIN (Communicator LEFT JOIN Cryptokey ON Communicator.IDCryptokey = Cryptokey.ID) ON Communicator.ID = qCommunicator.ID " +
                "WHERE qChannel.ID=" + idChannel + ";"))
            {
                // For an unknown channel, the point keeps its default values.
                if (table.Rows.Count == 0)
                    return;
                DataRow row = table.Rows[0];
                point.ChannelClass = (EntityEnum)Convert.ToInt32(row["ChannelClass"]);
                point.Address = Convert.ToString(row["Address"]).Trim();
                // IDS is the channel's Number and must fit in a byte.
                point.IDS = Convert.ToByte(row["Number"]);
                point.IDModule = Convert.ToInt32(row["IDModule"]);
                point.ModuleClass = (EntityEnum)Convert.ToInt32(row["ModuleClass"]);
                // The module columns are read without null checks, so they must be present for the
                // channel.
                point.ModuleIdentificator = Convert.ToUInt32(row["Identificator"]);
                // The device class and the key page are optional and stay at their defaults when
                // null.
                if (row["DeviceClass"] != DBNull.Value)
                    point.IDClass = (EntityEnum)Convert.ToInt32(row["DeviceClass"]);
                if (row["Page"] != DBNull.Value)
                    point.EncryptionPage = Convert.ToByte(row["Page"]);
            }
            // For Ethernet channels, the LAN address and port from qChannelEthernet replace the
            // channel address, but only when a port is stored.
            if (point.ChannelClass == EntityEnum.ChannelEthernet)
                using (DataTable table = Connection.SelectTableQuery("SELECT LAN, Port FROM qChannelEthernet WHERE ID=" + idChannel + ";"))
                {
                    if (table.Rows.Count > 0 && table.Rows[0]["Port"] != DBNull.Value)
                    {
                        point.Address = Convert.ToString(table.Rows[0]["LAN"]).Trim();
                        point.Port = Convert.ToInt32(table.Rows[0]["Port"]);
                    }
                }
        }

        /// <summary>
        /// Обработка показаний датчика (температура датчиков Курс)
        /// </summary>
        protected virtual void CheckSensorStatus(ref LogRecord rec, UInt16 temp, bool TestEvent, byte trend)
        {
        }
    }
}
