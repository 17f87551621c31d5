/*
 * Receives and sends UDP datagrams for the IP communicator modules tied to one task. Sockets are
 * bound to Ethernet channels read from the database, and each received datagram is appended to a
 * shared chunk list. The chunks are reassembled into length-prefixed packets, checked with a table
 * CRC and decrypted when their first byte is nonzero. Each packet is then matched to a modem,
 * which leads to channel updates, events and a receipt sent back to the sender. Per-modem state
 * (expected IDK, last seen IP and port, encryption page, traffic) is kept in an array indexed by
 * modem ID and shared by the receive and send paths. The constructor fills that state before
 * binding sockets, Start arms one asynchronous receive per socket, and Shutdown closes them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Net;
using System.Net.Sockets;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Link module for IP communicators; it owns the UDP sockets and modem table, and relies on the
    /// base class for the reassembly state (lstBuf, length, seek, pocket) and for event and channel
    /// bookkeeping.
    /// </summary>
    public class IPLinkModule : LinkModule, IDisposable
    {
        /// <summary>
        /// Set after the first Dispose call, so that later calls and the finalizer do not close the
        /// sockets again.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Raised once for every received datagram, before reassembly, with the task ID and the
        /// datagram size; a handler is called even for datagrams that never complete a valid
        /// packet.
        /// </summary>
        public event EventHandler<PocketReceivedArgs> OnPocketReceived;

        // Применяется для генерирования сокетов
        Collection<UdpClient> socket = new Collection<UdpClient>();
        /// <summary>
        /// Indexed directly by modem ID, so its length is the highest loaded ID plus one; a slot
        /// whose ID is 0 has not been loaded from the database.
        /// </summary>
        Modem[] modems = new Modem[0];
        /// <summary>
        /// Lookup table for CRC, indexed by the running CRC XOR the next byte; it must be filled by
        /// LoadCRCArray before any packet is checked or built.
        /// </summary>
        byte[] MyCRC = new byte[256];
        /// <summary>
        /// Serialises PocketProcessing across all socket callbacks, because every socket appends to
        /// the same reassembly buffers and counters.
        /// </summary>
        private readonly object pocketLock = new object();



        /// <summary>
        ///Инициализирует новый экземпляр класса IPLinkModule, с указанними параметрами
        /// </summary>
        /// <param name="connection">Подключение к базе данных</param>
        /// <param name="idTask">Идентификатор задачи</param>
        public IPLinkModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
            // The CRC table and modem array are filled before GenerateSocket binds any socket, so
            // that the first callbacks already have the data they read.
            LoadCRCArray();
            LoadModemArray();
            LoadModuleList();
            GenerateSocket();
        }

        /// <summary>
        /// Загружает список IP модулей и их настройки
        /// </summary>
        private void LoadModemArray()
        {
            // Копируем (подгруженных)
            Modem[] tempModem = new Modem[modems.Length];
            // Keeps the modems loaded so far, so that a reload does not lose their running IDK,
            // last IP and port, or traffic.
            modems.CopyTo(tempModem, 0);

            // Only communicators of the two IP33 classes are loaded; rows come back sorted by ID,
            // and the array sizing below relies on that order.
            DataTable result = Connection.SelectTableQuery(
                "SELECT ID FROM qCommObj WHERE IDClass IN (" +
                (int)Classes.EntityEnum.CommIP33_Full + "," +
                (int)Classes.EntityEnum.CommIP33_Mini +
                ") ORDER BY ID;");
            // The finally block below disposes the result table even when a row conversion or a
            // nested query throws.
            try
            {
               
                // With no rows the existing array is left as it was. With rows, the array is sized
                // from the last (largest) ID, so IDs 3, 7 and 12 give 13 slots, and the earlier
                // entries are copied back into the same indexes.
                if (result.Rows.Count > 0)
                {
                    // Создаем список устройств
                    modems = new Modem[Convert.ToInt32(result.Rows[result.Rows.Count - 1]["ID"]) + 1];

                    // Перебираем (подгруженные)
                    foreach (Modem tm in tempModem)
                        if (tm.ID <= modems.Length)
                            modems[tm.ID] = tm;

                    // Перебираем все в результирующей таблице
                    foreach (DataRow row in result.Rows)
                    {
                        // Rows with a null ID are skipped, because the ID is needed as the array
                        // index.
                        if (row[0] == DBNull.Value)
                            continue;

                        // Если его еще не загружали
                        Modem tmpModem = modems[Convert.ToInt32(row["ID"])];
                        // Modem is a struct, so tmpModem is a copy. A zero ID marks a slot that
                        // has not been filled yet, and it is filled from the row here.
                        if (tmpModem.ID == 0)
                            tmpModem.ID = Convert.ToInt32(row["ID"]);

                        // Получить ключ шифрования
                        DataTable encrTable = Connection.SelectTableQuery(
                            "SELECT [Cryptokey].[Number] FROM Communicator LEFT JOIN Cryptokey ON Communicator.IDCryptokey=Cryptokey.ID WHERE Communicator.ID=" + tmpModem.ID + ";");
                        // Reads the key number through a left join. A null number leaves the
                        // modem's previous EncryptionPage unchanged, and incoming packets are
                        // later compared against this page.
                        try
                        {
                            if (encrTable.Rows[0]["Number"] != DBNull.Value)
                                tmpModem.EncryptionPage = Convert.ToByte(encrTable.Rows[0]["Number"]);
                        }
                        finally
                        {
                            // Each per-modem key table is disposed right away, because one query
                            // runs for every communicator row.
                            if (encrTable != null) encrTable.Dispose();
                        }

                        // Возвращаем модуль в список
                        modems[tmpModem.ID] = tmpModem;
                    }
                }
            }
            finally
            {
                // Disposes the ID list whether or not the rows could be processed.
                if (result != null) result.Dispose();
            }
        }


        /// <summary>
        /// Finalizer path: it passes false, so the managed UdpClient objects are left alone and
        /// only the disposed flag changes.
        /// </summary>
        ~IPLinkModule()
        {
            Dispose(false);
        }

        /// <summary>
        /// Standard dispose pattern. The sockets are closed only when called from Dispose, and the
        /// flag is set in both paths, so a second call does nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    foreach (UdpClient us in socket)
                        us.Close();
                    socket.Clear();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Closes the sockets and tells the garbage collector to skip the finalizer, since there is
        /// nothing left for it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cоздает сокеты на основе данных из базы, старые сокеты закрываются
        /// </summary>
        private void GenerateSocket()
        {
            // Закрываем все сокеты если они есть
            foreach (UdpClient us in socket)
                us.Close();
            // Clearing the collection changes every socket index. A callback still pending on an
            // old socket then finds index -1 and does not re-arm.
            socket.Clear();

            // Создаем сокеты
            DataTable result = Connection.SelectTableQuery(
                "SELECT qChannelEthernet.LAN, qChannelEthernet.ID, qChannelEthernet.Port FROM qChannelEthernet LEFT JOIN qCommunicator ON qChannelEthernet.IDModule = qCommunicator.ID WHERE qCommunicator.IDDevice = " + IDTask + ";");
            
            // Selects the Ethernet channels of every communicator attached to this task's device.
            // Each channel becomes one UdpClient bound to its LAN address and port, and its
            // position in the collection is the socketIndex used by receive and reply.
            try
            {
               
                // Each row is handled in its own try, so a bad address, a busy port or a bind
                // failure is written to the console and the remaining channels are still bound.
                foreach (DataRow row in result.Rows)
                    try
                    {
                        // Rows without a port are skipped, so the number of sockets can be smaller
                        // than the number of rows.
                        if (row["Port"] != DBNull.Value)
                            socket.Add(new UdpClient(
                                new IPEndPoint(
                                    IPAddress.Parse(Convert.ToString(row["LAN"]).Trim()),
                                    Convert.ToInt32(row["Port"]))));
                        // На всякий случай отключаем фрагментацию
                        socket[socket.Count - 1].DontFragment = true;
                    }
                    catch (Exception e)
                    {
                        // A failed channel is only logged. Nothing retries it until the next
                        // GenerateSocket call from Start.
                        Console.WriteLine("Ошибка в GenerateSocket:" + e.Message);
                    }
            }
            finally
            {
                // Disposes the channel table after all rows have been tried.
                if (result != null) result.Dispose();
            }
        }

        /// <summary>
        /// Callback поступления пакетов данных
        /// </summary>
        /// <param name="ar">объект</param>
        public void ReceiveCallback(IAsyncResult ar)
        {
            // The async state carries the UdpClient that was armed in Start or by this callback,
            // which is how the datagram is tied back to its socket.
            long TicksTime = DateTime.Now.Ticks;
            UdpClient u = (UdpClient)ar.AsyncState;
            // Placeholder endpoint; EndReceive overwrites it with the sender's address and port,
            // which are later used for the reply and for the modem's last-seen address.
            IPEndPoint point = new IPEndPoint(new IPAddress(0), 0);

            // Any failure after the receive completes is handled by the catch blocks below, so a
            // bad packet cannot leave this socket unarmed without a restart.
            try
            {
                byte[] rbuf = u.EndReceive(ar, ref point);

                // При включении записи в лог
                if (IsLog)
                    WriteToLog(DateTime.Now, rbuf);

                // Every datagram adds its length plus a fixed 42 to the counter; DataProcessing
                // uses the same 42 when it counts per-modem traffic.
                BytesCount += 42 + rbuf.Length;

                // The delegate is copied to a local first, so an unsubscribe on another thread
                // cannot null it between the check and the call.
                EventHandler<PocketReceivedArgs> handler = OnPocketReceived;
                if (handler != null)
                    handler(this, new PocketReceivedArgs(IDTask, rbuf.Length));

                // Finding the socket's position gives both the reply socket and a check that it
                // still belongs to the current set; a socket removed by Shutdown or GenerateSocket
                // is not processed or re-armed.
                int socketIndex = socket.IndexOf(u);
                if (socketIndex != -1)
                {
                    // Processing finishes before the socket is re-armed, so datagrams from the
                    // same socket are handled one at a time and in order.
                    lock (pocketLock)
                        PocketProcessing(rbuf, rbuf.Length, socketIndex, point);
                    socket[socketIndex].BeginReceive(new AsyncCallback(ReceiveCallback), socket[socketIndex]);

                    TicksTime = TicksTime - DateTime.Now.Ticks;
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch
            {
                // Closing a socket in Shutdown ends up in the ObjectDisposedException branch and
                // is ignored. Any other error rebuilds and re-arms all sockets through Start,
                // unless a shutdown has been asked for.
                if (!isNeedShutdown)
                    Start();
            }
        }



        /// <summary>
        /// Чтение данных и передача на обработку
        /// </summary>
        public override bool Start()
        {
            // Any exception is only logged, and true is returned in every case, so callers cannot
            // tell a failed start from a successful one.
            try
            {
                // The flag is cleared first, so that callback errors during the restart trigger
                // another Start.
                isNeedShutdown = false;

                // Resetting length and the chunk list drops any half-assembled packet, so the next
                // datagram starts a new packet.
                length = 0;
                lstBuf.Clear();

                // Rebuilds the sockets from the database on every start, which also picks up
                // changed addresses or ports.
                GenerateSocket();
                foreach (UdpClient us in socket)
                    us.BeginReceive(new AsyncCallback(ReceiveCallback), us);
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Start:" + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Останавливает выполнение задачи
        /// </summary>
        public override bool Shutdown()
        {
            // The shutdown flag is set before closing. Callbacks that fail on the closed sockets
            // then see it and do not call Start again.
            try
            {
                isNeedShutdown = true;

                for (int i = 0; i < socket.Count; i++)
                {
                    socket[i].Close();
                    // The slot is set to null before Clear. A callback that looks up its socket
                    // afterwards gets -1 and stops.
                    socket[i] = null;
                }

                socket.Clear();
                // Returns false only if closing a socket throws; the error is logged.
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Shutdown:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Обработка пакетов
        /// </summary>
        /// <param name="rbuf">Буфер</param>
        /// <param name="readbytes">Количество байт</param>
        /// <param name="point">IP адрес</param>
        private void PocketProcessing(byte[] rbuf, int readbytes, int socketIndex, IPEndPoint point)
        {
            // Буфер
            if (readbytes != 0)
            {
                // The datagram is copied into its own array, because the receive buffer is tied to
                // one callback while lstBuf keeps chunks until a full packet has arrived.
                byte[] lstBufArray = new byte[readbytes];
                Array.Copy(rbuf, 0, lstBufArray, 0, readbytes);
                lstBuf.Add(lstBufArray);
            }

            // Keeps taking packets from the stored chunks until no chunk is left, no packet length
            // could be read, or the current packet still needs more bytes than have arrived.
            while (true)
            {
                // An empty chunk list means every received byte has been used.
                if (lstBuf.Count == 0)
                    break;

                // Получение посылки
                if (length == 0)
                    pocket = GetPocket();

                // GetPocket returns an empty array when it cannot read a length yet, for example
                // from a 2-byte first chunk with no other chunks, so the loop stops and waits for
                // the next datagram.
                if (pocket.Length <= 0)
                    break;
                    // Заполнение посылки
                else
                    FillPocket();

                // The packet is complete when the bytes filled (seek) equal the declared length.
                // Its last byte must equal the CRC of all the bytes before it, and only a packet
                // that passes goes on to DataProcessing. The state is then reset either way, so a
                // corrupt packet is dropped without stalling the stream.
                if (length == seek && length != 0 && seek != 0)
                {
                    // Контрольная сумма
                    if (CRC(pocket, 0, pocket.Length - 1) == pocket[pocket.Length - 1])
                    {
                        DataProcessing(pocket, socketIndex, point);
                    }

                    seek = 0;
                    length = 0;
                    pocket = null;
                }
                else if (length > seek)
                    break;
            }
        }

        /// <summary>
        /// Рассчитывает CRC
        /// </summary>
        /// <param name="pocket">Массив посылки</param>
        /// <returns>CRC</returns>
        private byte CRC(byte[] pocket, int startIndex, int length)
        {
            // The CRC starts at 0, and each byte replaces it with MyCRC[crc XOR byte]. For a
            // single byte b the result is just MyCRC[b]. The same routine checks incoming packets
            // and signs outgoing ones, so both sides rely on the same table.
            byte crc = 0;

            for (int j = startIndex; j < startIndex + length; j++)
                crc = (byte)MyCRC[crc ^ pocket[j]];
            return crc;
        }

        /// <summary>
        /// Обработка данных
        /// </summary>
        /// <param name="pocket">Массив посылки</param>
        private void DataProcessing(byte[] pocket, int socketIndex, IPEndPoint point)
        {
            // увеличение кол-ва полученных пакетов
            PocketsCount++;

            // None means no receipt and silently advances the IDK. Positive means data was
            // accepted and goes to event processing. Negative and ChangeIDK are sent back to the
            // sender as receipts.
            TypeOfReceipt veryfyCode = TypeOfReceipt.None;
            byte[] receiveRecData = new byte[0];

            // The recipient is this task's own device, and the sender and recipient timestamps are
            // all set to the same UTC moment.
            LogRecord rec = new LogRecord();


            rec.Recepient.UDevice.IDDevice = IDTask;
            rec.Recepient.UDevice.UModule.UChannel.StateTime = rec.Recepient.UDevice.UModule.StateTime = rec.Recepient.UDevice.StateTime = DateTime.UtcNow;
            rec.Sender.UDevice.UModule.UChannel.StateTime = rec.Sender.UDevice.UModule.StateTime = rec.Sender.UDevice.StateTime = rec.Recepient.UDevice.UModule.UChannel.StateTime;

            // The raw bytes are copied before decryption, so the log can hold both the encrypted
            // and the decrypted form.
            byte[] pocketCopy = new byte[pocket.Length];

            pocket.CopyTo(pocketCopy, 0);

            // Декодирование посылки
            if (pocket[0] != 0)
            {
                // A nonzero first byte is the encryption page. Decryption starts at index 3, so
                // the page byte and the 2-byte length stay in clear, and the page is recorded so
                // it can be compared with the modem's key and reused for the reply.
                PocketDecryption(pocket, 3, pocket.GetUpperBound(0) - 3, pocket.GetUpperBound(0) - 2, pocket[0]);
                rec.Recepient.UDevice.UModule.PageCryption = pocket[0];
            }

            // Запись посылки в лог
            if (IsLog)
                WriteToLog(DateTime.Now, pocketCopy, pocket);

            // Получение посылки и обновление каналов и модулей
            GetModemByID(ref rec.Sender, BitConverter.ToUInt32(pocket, 6), Classes.EntityEnum.ChannelEthernet, false);

            // The sender was looked up on the line above from the 4-byte identifier at bytes 6 to
            // 9. An IDModule of 0 means no modem matched, and then the verify code stays None and
            // no receipt is sent.
            if (rec.Sender.UDevice.UModule.IDModule != 0)
            {
                // Если модем найден
                modems[rec.Sender.UDevice.UModule.IDModule].Traffic += 42 + pocket.Length;
                // The address and port the datagram came from are stored on the modem. SendPacket
                // uses them for GPRS destinations, so replies go to whatever address the modem
                // last used.
                modems[rec.Sender.UDevice.UModule.IDModule].IP = rec.Sender.UDevice.UModule.UChannel.Address = point.Address.ToString();
                modems[rec.Sender.UDevice.UModule.IDModule].Port = rec.Sender.UDevice.UModule.UChannel.Port = point.Port;

                rec.Recepient.UDevice.UModule.IDClass = Classes.EntityEnum.CommConIP;
                rec.Recepient.UDevice.UModule.UChannel.IDClass = Classes.EntityEnum.ChannelEthernet;

                // Fills the recipient's channel, address, module and device from the link tables
                // for this sender, before the channel state and counters are updated.
                GetModemInfoByLink(ref rec.Recepient, rec.Sender.UDevice.UModule.IDModule);

                rec.Recepient.UDevice.UModule.UChannel.State = Classes.Channel.Condition_Enum.Norm;
                UpdateChannelStatus(rec, false);

                UpdatePocketsCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel);
                UpdateBytesCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel, 42 + pocket.Length);

                // Выполняем только если устройство не Offline
                if (rec.Sender.UDevice.GuardState != Classes.Device.Condition_Enum.Offline)
                {
                    // Выполняем только если ключи совпали
                    if (rec.Recepient.UDevice.UModule.PageCryption == modems[rec.Sender.UDevice.UModule.IDModule].EncryptionPage)
                    {
                        // The sender's channel is marked normal only after the packet's page
                        // matches the modem's key. A wrong key gets no receipt and leaves the code
                        // at None.
                        rec.Sender.UDevice.UModule.UChannel.State = Classes.Channel.Condition_Enum.Norm;
                        UpdateChannelStatus(rec, true);

                        // Bytes 4 and 5 carry the packet's IDK. It must equal the value the server
                        // expects for this modem; otherwise the reply is ChangeIDK, which tells
                        // the modem which IDK to use.
                        rec.Sender.UDevice.UModule.IDK = BitConverter.ToUInt16(pocket, 4);

                        if (rec.Sender.UDevice.UModule.IDK == modems[rec.Sender.UDevice.UModule.IDModule].IDK)
                        {
                            // Byte 3 is the packet type. Only type 0 carries user data, type 3 can
                            // carry a sensor reading, and every other type is acknowledged by the
                            // IDK advance alone.
                            switch (pocket[3])
                            {
                                case 0:		// Received data
                                    // Data starts at byte 18. A plain packet has 18 header bytes
                                    // and 1 CRC byte; an encrypted one has 2 more trailing bytes.
                                    // A plain 30-byte packet therefore gives 11 data bytes, at
                                    // indexes 18 to 28.
                                    int Ln = (pocket[0] == 0) ? pocket.Length - 19 : pocket.Length - 21;
                                    if (Ln > 0)
                                    {
                                        receiveRecData = new byte[Ln];
                                        Array.Copy(pocket, 18, receiveRecData, 0, Ln);
                                        veryfyCode = TypeOfReceipt.Positive;
                                    }
                                    break;
                                case 3:
                                    // For the two Kurs device classes, a packet long enough to
                                    // hold bytes 21 and 22 (upper bound above 22) has a 16-bit
                                    // temperature read from there. It is checked as a test event,
                                    // so readings within the thresholds raise nothing.
                                    if (rec.Sender.UDevice.IDClass == Classes.EntityEnum.DeviceKurs1 ||
                                        rec.Sender.UDevice.IDClass == Classes.EntityEnum.DeviceKurs2)
                                        if (pocket.GetUpperBound(0) > 22)
                                                CheckSensorStatus(ref rec,
                                                    BitConverter.ToUInt16(pocket, 21),
                                                    true, 0);
                                    veryfyCode = TypeOfReceipt.None;
                                    break;
                                case 4:
                                    veryfyCode = TypeOfReceipt.None;
                                    break;
                                case 8:
                                    veryfyCode = TypeOfReceipt.None;
                                    break;
                                default:
                                    veryfyCode = TypeOfReceipt.None;
                                    break;
                            }
                        }
                        else
                            veryfyCode = TypeOfReceipt.ChangeIDK;
                    }
                }
                else
                {
                    veryfyCode = TypeOfReceipt.Negative;
                }
            }

            // None advances the IDK and ends with no reply. ChangeIDK replies without advancing.
            // Negative replies without event processing. Positive goes through EventProcessing,
            // which may return None and so suppress the reply.
            switch (veryfyCode)
            {
                case TypeOfReceipt.None:
                    IncreasingIDK(rec.Sender.UDevice.UModule.IDModule);
                    return;
                case TypeOfReceipt.ChangeIDK:
                    break;
                default:
                    if (veryfyCode != TypeOfReceipt.Negative)
                        veryfyCode = EventProcessing(ref rec, receiveRecData);
                    break;
            }

            if (veryfyCode != TypeOfReceipt.None)
            {
                SendReceipt(ref rec, veryfyCode, socketIndex, point);
            }

            // The IDK is held back after ChangeIDK, because that receipt has just set the modem's
            // expected IDK to the value the device sent.
            if (veryfyCode != TypeOfReceipt.ChangeIDK)
                IncreasingIDK(rec.Sender.UDevice.UModule.IDModule);
        }

        /// <summary>
        /// Увеличивает IDK
        /// </summary>
        /// <param name="IDModule">Идентификатор модуля</param>
        /// <returns>Идентификатор на котором сработало увелечение</returns>
        private ushort IncreasingIDK(int IDModule)
        {
            // The counter is kept in the range 1 to 32560. For example, 32559 becomes 32560, and
            // the next call draws a new random value from 1 to 32559 instead of going higher.
            if (modems[IDModule].IDK < 32560)
                modems[IDModule].IDK += 1;
            else
                modems[IDModule].IDK = Convert.ToUInt16(new Random().Next(1, 32560));
            // A new Random is created on every wrap. Two wraps within the same clock tick can
            // therefore produce the same value.
            return modems[IDModule].IDK;
        }

        /// <summary>
        /// Отправка данных
        /// </summary>
        /// <param name="rec">Инфа о отправителе и получателе</param>
        /// <param name="RecData">Данные для квитанции</param>
        /// <param name="ChanLevel">Уровень каналов</param>
        /// <param name="AbonentType">Тип абонента</param>
        protected override void SendReceiptData(LogRecord rec, byte[] RecData, byte ChanLevel, byte AbonentType, int socketIndex)
        {
            // Receipt layout: 18 header bytes, then the data, then 1 CRC byte. A 5-byte RecData
            // gives a 24-byte packet whose length field is 24 and whose CRC is at index 23. Byte 0
            // stays 0 here and is not set to the page.
            byte[] SendRecData = new byte[RecData.Length + 19];
            SendRecData[3] = ChanLevel;								// Уровени каналов получателя и отправителя
            SendRecData[17] = AbonentType;							// Тип абонента
            RecData.CopyTo(SendRecData, 18);						// Данные квитанции
            // Only the two low bytes of the Int32 length are copied to bytes 1 and 2. That matches
            // the 16-bit length read by GetPocket on a little-endian host.
            Array.Copy(BitConverter.GetBytes(SendRecData.Length), 0, SendRecData, 1, 2);

            // IP адрес получателя
            IPAddress.Parse(rec.Recepient.UDevice.UModule.UChannel.Address).GetAddressBytes().CopyTo(SendRecData, 12);
            // The recipient's IPv4 bytes go to 12 to 15 and its 32-bit identificator to 6 to 9,
            // the same offset that incoming packets use for the sender identifier.
            Array.Copy(BitConverter.GetBytes(rec.Recepient.UDevice.UModule.Identificator), 0, SendRecData, 6, 4);

            // Увеличение IDK
            modems[rec.Sender.UDevice.UModule.IDModule].IDK = rec.Sender.UDevice.UModule.IDK;
            // The modem's expected IDK is set to the value received in the packet and written to
            // bytes 4 and 5. This is how a ChangeIDK receipt hands the sender the server's current
            // counter.
            Array.Copy(BitConverter.GetBytes(modems[rec.Sender.UDevice.UModule.IDModule].IDK), 0, SendRecData, 4, 2);

            // Шифрование
            if (rec.Recepient.UDevice.UModule.PageCryption > 0)
                PocketEncryption(SendRecData, 3, SendRecData.Length - 4, SendRecData.GetUpperBound(0) - 2, rec.Recepient.UDevice.UModule.PageCryption, Classes.EntityEnum.CommIP);

            // CRC
            SendRecData[SendRecData.GetUpperBound(0)] = CRC(SendRecData, 0, SendRecData.Length - 1);

            // The reply goes out on the socket that received the packet, to the sender's address
            // and port stored from the incoming endpoint. Encryption is applied before the CRC, so
            // the CRC covers the bytes that are actually sent.
            socket[socketIndex].Send(SendRecData, SendRecData.Length, new IPEndPoint(IPAddress.Parse(rec.Sender.UDevice.UModule.UChannel.Address), rec.Sender.UDevice.UModule.UChannel.Port));
        }

        /// <summary>
        /// Отправка пакетов
        /// </summary>
        /// <param name="RecData">Данные команды</param>
        /// <param name="IDCommand">Идентификатор команды</param>
        /// <param name="sourceChannel">Канал отправителя</param>
        /// <param name="destChannel">Канал получателя</param>
        protected override void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            // The base call is made first, and only the command at the head of commandBuffer is
            // built and sent here.
            base.SendPacket(RecData, IDCommand, sourceChannel, destChannel);

            // Когда комманд в списке нет
            if (commandBuffer.Count == 0)
                return;

            // Длина посылки
            byte[] SendRecData = new byte[24 + commandBuffer[0].Data.Length];
            // All four bytes of the length are written at 1 to 4. The writes to byte 3 (type) and
            // byte 4 (IDK) then overwrite the upper two, so this order must be kept.
            BitConverter.GetBytes(SendRecData.Length).CopyTo(SendRecData, 1);

            // Тип команды
            SendRecData[3] = (byte)((commandBuffer[0].IDCommand == 1000) ? 8 : 2);
            // Тип получателя
            SendRecData[17] = 4;

            // ID комманды
            BitConverter.GetBytes(commandBuffer[0].ID).CopyTo(SendRecData, 18);

            // Command layout: the 4-byte command ID at 18 to 21, the data from 22, the destination
            // IDS byte after the data, and the CRC last. With 3 data bytes the packet is 27 bytes
            // long, IDS is at 25 and the CRC at 26.
            if (commandBuffer[0].Data.Length != 0)
                commandBuffer[0].Data.CopyTo(SendRecData, 22);

            // Writing here is in range even with no data, because the buffer has 24 bytes plus the
            // data length.
            SendRecData[22 + commandBuffer[0].Data.Length] = commandBuffer[0].Destination.IDS;

            // IP адрес получателя
            IPAddress.Parse(commandBuffer[0].Source.Address).GetAddressBytes().CopyTo(SendRecData, 12);
            // The source module's identifier is placed at 6 to 9 and the source IP at 12 to 15,
            // the opposite of a receipt, which carries the recipient's values there.
            BitConverter.GetBytes(commandBuffer[0].Source.ModuleIdentificator).CopyTo(SendRecData, 6);

            // Увеличение IDK
            BitConverter.GetBytes(modems[commandBuffer[0].Destination.IDModule].IDK).CopyTo(SendRecData, 4);

            // Шифрование
            if (commandBuffer[0].Destination.EncryptionPage > 0)
                PocketEncryption(SendRecData, 3, SendRecData.GetUpperBound(0) - 2,
                    SendRecData.GetUpperBound(0) - 2,
                    commandBuffer[0].Destination.EncryptionPage,
                    commandBuffer[0].Destination.ModuleClass);

            // CRC
            SendRecData[SendRecData.GetUpperBound(0)] = CRC(SendRecData, 0, SendRecData.Length - 1);

            // Отправка посылки с нужного сокета и на нужный адрес и порт
            foreach (UdpClient us in socket)
            {
                // The sending socket is the one bound to the command's source address. Its port
                // must equal the source channel's port, or the fixed 1235 when the destination is
                // a DeviceKurs1. If no socket matches, nothing is sent and nothing is logged.
                if (((IPEndPoint)us.Client.LocalEndPoint).Address.ToString() == commandBuffer[0].Source.Address)
                    if (((IPEndPoint)us.Client.LocalEndPoint).Port == ((commandBuffer[0].Destination.IDClass == Classes.EntityEnum.DeviceKurs1) ? 1235 : commandBuffer[0].Source.Port))
                    {
                        try
                        {
                            // GPRS destinations go to the IP and port the modem was last heard
                            // from in DataProcessing; other channel classes use the address and
                            // port configured on the destination.
                            if (commandBuffer[0].Destination.ChannelClass == Classes.EntityEnum.ChannelGSM_GPRS)
                                us.Send(SendRecData, SendRecData.Length, modems[commandBuffer[0].Destination.IDModule].IP, modems[commandBuffer[0].Destination.IDModule].Port);
                            else
                                us.Send(SendRecData, SendRecData.Length, commandBuffer[0].Destination.Address, commandBuffer[0].Destination.Port);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Ошибка в SendPacket:" + e.Message);
                        }
                    }
            }
        }

        /// <summary>
        /// Обработка событий по шлейфам
        /// </summary>
        /// <param name="rec">Данные по событию</param>
        /// <param name="temp">Значени температуры (для датчиков Курс)</param>
        /// <param name="TestEvent">Событие тестирования</param>
        /// <param name="trend">Тренд датчика (пороги растут и падают или только падают?)</param>
        protected override void CheckSensorStatus(ref LogRecord rec, UInt16 temp, bool TestEvent, byte trend)
        {
            // Чтобы не заморачиваться написал в одном методе
            Classes.EventEnum Event = Classes.EventEnum.None;
            // A trend of 0 is treated as 1, so the fallback event below comes from threshold 2's
            // EventDown unless trend 2 is given.
            if (trend == 0) trend = 1;
            //Searching sense line
            using (DataTable SelectResult = Connection.SelectTableQuery("SELECT * " +
                   "FROM Line " +
                   "INNER JOIN Module ON Line.IDModule = Module.IDModule " +
                   "INNER JOIN Entity ON Line.IDLine = Entity.IDE " +
                   "WHERE Line.Number=5 " +
                   "AND IDDevice=" + rec.Sender.UDevice.IDDevice + ";"))
            {
                // Looks up the device's line number 5. With no such line, Event stays None and
                // nothing is written, which also keeps the Rows[0] accesses below from running.
                if (SelectResult.Rows.Count > 0)
                {
                    // temp is unsigned, so this branch is taken only for 0, which is reported as a
                    // stub fault without storing the reading.
                    if (temp <= 0)
                    {
                        Event = Classes.EventEnum.EvStubFault;
                    }
                    else //temperature line breaking    
                    {
                        // The reading is stored on the line before it is compared with the
                        // thresholds, so the value is recorded even when no event results.
                        Connection.ExecuteUpdateCommand("UPDATE LineExt " +
                            "SET Sense=" + temp + " WHERE IDLine=" + SelectResult.Rows[0]["IDLine"] + ";");
                        //now compare               
                        using (DataTable Threshold1Result = Connection.SelectTableQuery("SELECT * " +
                            "FROM Thresholds " +
                            "WHERE Number=1 " +
                            "AND " +
                            "IDLine=" + SelectResult.Rows[0]["IDLine"] + ";"))
                        {
                            if (Threshold1Result.Rows.Count > 0)  //  If(DownThreshold > temp)
                            {
                                // Threshold number 1 is the lower bound. With bounds 10 and 40, a
                                // temp of 5 takes threshold 1's EventDown, a temp of 50 takes
                                // threshold 2's EventUp, and 25 reaches the trend branch.
                                if (Convert.ToUInt16(Threshold1Result.Rows[0]["Value"]) > temp)
                                {
                                    //Creating DownEvent
                                    Event = (Classes.EventEnum)Threshold1Result.Rows[0]["EventDown"];
                                }
                                else      //if down threshold is OK
                                {
                                    using (DataTable Threshold2Result = Connection.SelectTableQuery("SELECT * " +
                                        "FROM Thresholds " +
                                        "WHERE Number=2 " +
                                        "AND " +
                                        "IDLine=" + SelectResult.Rows[0]["IDLine"] + ";"))
                                    {
                                        // Threshold 2 is read only when the lower bound is not
                                        // crossed. A missing threshold row on either level leaves
                                        // Event at None.
                                        if (Threshold2Result.Rows.Count > 0)    // IF  (UpThreshold < temp)
                                        {
                                            if (Convert.ToUInt16(Threshold2Result.Rows[0]["Value"]) < temp)
                                            {
                                                //Creating UpEvent
                                                Event = (Classes.EventEnum)Threshold2Result.Rows[0]["EventUp"];
                                            }
                                            else if (!TestEvent)
                                                if (trend == 2)
                                                {
                                                    // An in-range reading gives an event only for
                                                    // non-test calls. Trend 2 uses threshold 1's EventUp
                                                    // and trend 1 uses threshold 2's EventDown;
                                                    // DataProcessing always passes true, so it never
                                                    // gets here.
                                                    Event = (Classes.EventEnum)Threshold1Result.Rows[0]["EventUp"];
                                                }
                                                else if (trend == 1)
                                                {
                                                    Event = (Classes.EventEnum)Threshold2Result.Rows[0]["EventDown"];
                                                }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (Event != Classes.EventEnum.None)   //По идее тут можно не заморачиватся
                {
                    // A changed state is written as a new event for zone 5 of the device; an
                    // unchanged state only refreshes the line entity's state time.
                    if ((Classes.EventEnum)SelectResult.Rows[0]["State"] != Event)
                    {
                        GetZoneByNumber(ref rec.Sender.UDevice.UBlock, 5, rec.Sender.UDevice.IDDevice);
                        rec.Log.IDEvent = Event;
                        EventWrite(ref rec);
                    }
                    else
                    {
                        Connection.ExecuteUpdateCommand("UPDATE Entity "
                            + "SET State=" + (int)Event + ", StateTime=GETDATE() "
                            + "WHERE IDE=" + SelectResult.Rows[0]["IDLine"] + ";");

                    }
                }
            }
        }

        /// <summary>
        /// Информация о модуле отправителя
        /// </summary>
        /// <param name="recepient">Адрес получателя</param>
        /// <param name="IDSourceModem">ID отправителя</param>
        private void GetModemInfoByLink(ref SenderRecepient recepient, int IDSourceModem)
        {
            // Three lookups run in a chain: the link gives the receiver channel, the channel gives
            // its class, address and module, and the module gives its class, identificator and
            // device. A lookup that finds nothing leaves its fields as they were, and the next
            // query uses those values.
            using (DataTable result = Connection.SelectTableQuery("SELECT * " +
                "FROM qLink " +
                "WHERE IDCommunicator=" + IDSourceModem + ";"))
            {
                if (result.Rows.Count > 0)
                    recepient.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(result.Rows[0]["IDReceiver"]);
            }

            using (DataTable resultEth = Connection.SelectTableQuery("SELECT * " +
                 "FROM qChannel " +
                 "WHERE ID=" + recepient.UDevice.UModule.UChannel.IDChannel + ";"))
            {
                if (resultEth.Rows.Count > 0)
                {
                    recepient.UDevice.UModule.UChannel.IDClass = (Classes.EntityEnum)resultEth.Rows[0]["IDClass"];
                    recepient.UDevice.UModule.UChannel.Address = resultEth.Rows[0]["Address"].ToString().Trim();
                    recepient.UDevice.UModule.IDModule = Convert.ToInt32(resultEth.Rows[0]["IDModule"]);
                }
            }

            using (DataTable resultCommObj = Connection.SelectTableQuery("SELECT * " +
                "FROM qCommConIP " +
                "WHERE ID=" + recepient.UDevice.UModule.IDModule + ";"))
            {
                if (resultCommObj.Rows.Count > 0)
                {
                    recepient.UDevice.UModule.IDClass = (Classes.EntityEnum)resultCommObj.Rows[0]["IDClass"];
                    recepient.UDevice.UModule.Identificator = Convert.ToUInt32(resultCommObj.Rows[0]["Identificator"]);
                    recepient.UDevice.IDDevice = Convert.ToInt32(resultCommObj.Rows[0]["IDDevice"]);
                }
            }
        }

        #region CRC
        /// <summary>
        /// Per-modem state kept between packets: ID (0 means an empty slot), the next IDK expected,
        /// the last seen IP and port, the key page incoming packets must match, and a running
        /// traffic total.
        /// </summary>
        private struct Modem
        {
            public int ID;
            public UInt16 IDK;
            public string IP;
            public int Port;
            public byte EncryptionPage;
            public long Traffic;
        }

        //Fast CRC for IP Modems
        private void LoadCRCArray()
        {
            // Entries are fixed at 256 values, so every index from crc ^ byte (0 to 255) is
            // defined.
            MyCRC[0] = 0x00; MyCRC[1] = 0x5e; MyCRC[2] = 0xbc; MyCRC[3] = 0xe2; MyCRC[4] = 0x61; MyCRC[5] = 0x3f; MyCRC[6] = 0xdd; MyCRC[7] = 0x83;
            MyCRC[8] = 0xc2; MyCRC[9] = 0x9c; MyCRC[10] = 0x7e; MyCRC[11] = 0x20; MyCRC[12] = 0xa3; MyCRC[13] = 0xfd; MyCRC[14] = 0x1f; MyCRC[15] = 0x41;
            MyCRC[16] = 0x9d; MyCRC[17] = 0xc3; MyCRC[18] = 0x21; MyCRC[19] = 0x7f; MyCRC[20] = 0xfc; MyCRC[21] = 0xa2; MyCRC[22] = 0x40; MyCRC[23] = 0x1e;
            MyCRC[24] = 0x5f; MyCRC[25] = 0x01; MyCRC[26] = 0xe3; MyCRC[27] = 0xbd; MyCRC[28] = 0x3e; MyCRC[29] = 0x60; MyCRC[30] = 0x82; MyCRC[31] = 0xdc;
            MyCRC[32] = 0x23; MyCRC[33] = 0x7d; MyCRC[34] = 0x9f; MyCRC[35] = 0xc1; MyCRC[36] = 0x42; MyCRC[37] = 0x1c; MyCRC[38] = 0xfe; MyCRC[39] = 0xa0;
            MyCRC[40] = 0xe1; MyCRC[41] = 0xbf; MyCRC[42] = 0x5d; MyCRC[43] = 0x03; MyCRC[44] = 0x80; MyCRC[45] = 0xde; MyCRC[46] = 0x3c; MyCRC[47] = 0x62;
            MyCRC[48] = 0xbe; MyCRC[49] = 0xe0; MyCRC[50] = 0x02; MyCRC[51] = 0x5c; MyCRC[52] = 0xdf; MyCRC[53] = 0x81; MyCRC[54] = 0x63; MyCRC[55] = 0x3d;
            MyCRC[56] = 0x7c; MyCRC[57] = 0x22; MyCRC[58] = 0xc0; MyCRC[59] = 0x9e; MyCRC[60] = 0x1d; MyCRC[61] = 0x43; MyCRC[62] = 0xa1; MyCRC[63] = 0xff;
            MyCRC[64] = 0x46; MyCRC[65] = 0x18; MyCRC[66] = 0xfa; MyCRC[67] = 0xa4; MyCRC[68] = 0x27; MyCRC[69] = 0x79; MyCRC[70] = 0x9b; MyCRC[71] = 0xc5;
            MyCRC[72] = 0x84; MyCRC[73] = 0xda; MyCRC[74] = 0x38; MyCRC[75] = 0x66; MyCRC[76] = 0xe5; MyCRC[77] = 0xbb; MyCRC[78] = 0x59; MyCRC[79] = 0x07;
            MyCRC[80] = 0xdb; MyCRC[81] = 0x85; MyCRC[82] = 0x67; MyCRC[83] = 0x39; MyCRC[84] = 0xba; MyCRC[85] = 0xe4; MyCRC[86] = 0x06; MyCRC[87] = 0x58;
            MyCRC[88] = 0x19; MyCRC[89] = 0x47; MyCRC[90] = 0xa5; MyCRC[91] = 0xfb; MyCRC[92] = 0x78; MyCRC[93] = 0x26; MyCRC[94] = 0xc4; MyCRC[95] = 0x9a;
            MyCRC[96] = 0x65; MyCRC[97] = 0x3b; MyCRC[98] = 0xd9; MyCRC[99] = 0x87; MyCRC[100] = 0x04; MyCRC[101] = 0x5a; MyCRC[102] = 0xb8; MyCRC[103] = 0xe6;
            MyCRC[104] = 0xa7; MyCRC[105] = 0xf9; MyCRC[106] = 0x1b; MyCRC[107] = 0x45; MyCRC[108] = 0xc6; MyCRC[109] = 0x98; MyCRC[110] = 0x7a; MyCRC[111] = 0x24;
            MyCRC[112] = 0xf8; MyCRC[113] = 0xa6; MyCRC[114] = 0x44; MyCRC[115] = 0x1a; MyCRC[116] = 0x99; MyCRC[117] = 0xc7; MyCRC[118] = 0x25; MyCRC[119] = 0x7b;
            MyCRC[120] = 0x3a; MyCRC[121] = 0x64; MyCRC[122] = 0x86; MyCRC[123] = 0xd8; MyCRC[124] = 0x5b; MyCRC[125] = 0x05; MyCRC[126] = 0xe7; MyCRC[127] = 0xb9;
            MyCRC[128] = 0x8c; MyCRC[129] = 0xd2; MyCRC[130] = 0x30; MyCRC[131] = 0x6e; MyCRC[132] = 0xed; MyCRC[133] = 0xb3; MyCRC[134] = 0x51; MyCRC[135] = 0x0f;
            MyCRC[136] = 0x4e; MyCRC[137] = 0x10; MyCRC[138] = 0xf2; MyCRC[139] = 0xac; MyCRC[140] = 0x2f; MyCRC[141] = 0x71; MyCRC[142] = 0x93; MyCRC[143] = 0xcd;
            MyCRC[144] = 0x11; MyCRC[145] = 0x4f; MyCRC[146] = 0xad; MyCRC[147] = 0xf3; MyCRC[148] = 0x70; MyCRC[149] = 0x2e; MyCRC[150] = 0xcc; MyCRC[151] = 0x92;
            MyCRC[152] = 0xd3; MyCRC[153] = 0x8d; MyCRC[154] = 0x6f; MyCRC[155] = 0x31; MyCRC[156] = 0xb2; MyCRC[157] = 0xec; MyCRC[158] = 0x0e; MyCRC[159] = 0x50;
            MyCRC[160] = 0xaf; MyCRC[161] = 0xf1; MyCRC[162] = 0x13; MyCRC[163] = 0x4d; MyCRC[164] = 0xce; MyCRC[165] = 0x90; MyCRC[166] = 0x72; MyCRC[167] = 0x2c;
            MyCRC[168] = 0x6d; MyCRC[169] = 0x33; MyCRC[170] = 0xd1; MyCRC[171] = 0x8f; MyCRC[172] = 0x0c; MyCRC[173] = 0x52; MyCRC[174] = 0xb0; MyCRC[175] = 0xee;
            MyCRC[176] = 0x32; MyCRC[177] = 0x6c; MyCRC[178] = 0x8e; MyCRC[179] = 0xd0; MyCRC[180] = 0x53; MyCRC[181] = 0x0d; MyCRC[182] = 0xef; MyCRC[183] = 0xb1;
            MyCRC[184] = 0xf0; MyCRC[185] = 0xae; MyCRC[186] = 0x4c; MyCRC[187] = 0x12; MyCRC[188] = 0x91; MyCRC[189] = 0xcf; MyCRC[190] = 0x2d; MyCRC[191] = 0x73;
            MyCRC[192] = 0xca; MyCRC[193] = 0x94; MyCRC[194] = 0x76; MyCRC[195] = 0x28; MyCRC[196] = 0xab; MyCRC[197] = 0xf5; MyCRC[198] = 0x17; MyCRC[199] = 0x49;
            MyCRC[200] = 0x08; MyCRC[201] = 0x56; MyCRC[202] = 0xb4; MyCRC[203] = 0xea; MyCRC[204] = 0x69; MyCRC[205] = 0x37; MyCRC[206] = 0xd5; MyCRC[207] = 0x8b;
            MyCRC[208] = 0x57; MyCRC[209] = 0x09; MyCRC[210] = 0xeb; MyCRC[211] = 0xb5; MyCRC[212] = 0x36; MyCRC[213] = 0x68; MyCRC[214] = 0x8a; MyCRC[215] = 0xd4;
            MyCRC[216] = 0x95; MyCRC[217] = 0xcb; MyCRC[218] = 0x29; MyCRC[219] = 0x77; MyCRC[220] = 0xf4; MyCRC[221] = 0xaa; MyCRC[222] = 0x48; MyCRC[223] = 0x16;
            MyCRC[224] = 0xe9; MyCRC[225] = 0xb7; MyCRC[226] = 0x55; MyCRC[227] = 0x0b; MyCRC[228] = 0x88; MyCRC[229] = 0xd6; MyCRC[230] = 0x34; MyCRC[231] = 0x6a;
            MyCRC[232] = 0x2b; MyCRC[233] = 0x75; MyCRC[234] = 0x97; MyCRC[235] = 0xc9; MyCRC[236] = 0x4a; MyCRC[237] = 0x14; MyCRC[238] = 0xf6; MyCRC[239] = 0xa8;
            MyCRC[240] = 0x74; MyCRC[241] = 0x2a; MyCRC[242] = 0xc8; MyCRC[243] = 0x96; MyCRC[244] = 0x15; MyCRC[245] = 0x4b; MyCRC[246] = 0xa9; MyCRC[247] = 0xf7;
            MyCRC[248] = 0xb6; MyCRC[249] = 0xe8; MyCRC[250] = 0x0a; MyCRC[251] = 0x54; MyCRC[252] = 0xd7; MyCRC[253] = 0x89; MyCRC[254] = 0x6b; MyCRC[255] = 0x35;
        }

        /// <summary>
        /// Генерирует CRC 
        /// </summary>
        /// <param name="pocket">Массив посылки</param>
        /// <returns>CRC</returns>
        private static byte CRC8(byte[] pocket, int startIndex, int length)
        {
            // Bitwise CRC: each byte is run through AddCRC8 in order, starting from 0.
            byte crc = 0;
            for (int i = startIndex; i < (startIndex + length); i++)
            {
                AddCRC8(pocket[i], ref crc);
            }
            return crc;
        }
        /// <summary>
        /// Генерирует CRC
        /// </summary>
        /// <param name="b">Значение CRC</param>
        /// <param name="crc">Полином</param>
        private static void AddCRC8(byte b, ref byte crc)
        {
            // Processes the byte's bits from least to most significant. When the low bit of crc
            // XOR b is 1, crc is shifted right and XORed with 24; otherwise it is only shifted. b
            // is shifted each round so that its next bit comes into place.
            for (byte j = 8; j > 0; j--)
            {
                if (((crc ^ b) & 1) != 0)
                    crc = (Convert.ToByte((crc >> 1) ^ 24));
                else
                {
                    crc >>= 1;
                }
                b >>= 1;
            }


        }

        #endregion





        /// <summary>
        /// Reads the declared packet length only at the start of a packet (length 0) when chunks
        /// are waiting. If the first chunk has at least 3 bytes, the 16-bit value at bytes 1 and 2
        /// is used; for a first chunk of 0x00 0x1E 0x00 on a little-endian host that is 30.
        /// Otherwise the first four bytes are gathered from several chunks and read as an Int32. A
        /// positive length allocates the packet and resets seek to 0. Any other case returns an
        /// empty array, which PocketProcessing treats as a signal to wait.
        /// </summary>
        protected override byte[] GetPocket()
        {
            byte[] localPocket = new byte[0];
            // Получение посылки
            if (length == 0 && lstBuf.Count != 0)
            {
                // Если в первом элементе буфера есть 3 байта
                if (lstBuf[0].Length >= 3)
                    length = BitConverter.ToInt16(lstBuf[0], 1);
                else if (lstBuf.Count > 1)
                {
                    int total = 0;

                    for (int j = 0; j < lstBuf.Count; j++)
                    {
                        total += lstBuf[j].Length;
                        if (total > 3)
                        {
                            byte[] dt = new byte[4];
                            int ind = 0;
                            for (int k = 0; k <= j; k++)
                            {
                                if (k != j)
                                    lstBuf[k].CopyTo(dt, ind);
                                else
                                    Array.Copy(lstBuf[k], 0, dt, ind, 4 - ind);
                                ind += lstBuf[k].Length;
                            }

                            length = BitConverter.ToInt32(dt, 0);
                            break;
                        }
                    }
                }

                if (length > 0)
                {
                    localPocket = new byte[length];
                    seek = 0;
                }
            }
            return localPocket;
        }

    }
}
