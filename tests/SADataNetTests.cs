/*
 * Tests the ATCP network layer over loopback TCP. The helpers pick a free port and start a
 * listener that turns each connection request into an ATCPServer with SHA-256 hashing. They also
 * create clients, preload RSA key containers, read exact byte counts and build bare data packets.
 * A relay helper forwards packets between two streams, records them, and can damage one. The tests
 * cover hashed delivery, key exchange followed by encrypted traffic both ways with a damaged
 * packet resent, a packet split across reads, a negative length, refusal of a host not on the
 * allow list, and many greetings at once. Every test finishes its endpoints in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ixtario.ANet;
using Xunit;

namespace SettingPribors.Tests
{
    public class SADataNetTests
    {
        static int FreeTcpPort()
        {
            // Port 0 lets the system choose a port. The listener is stopped at once, so the port
            // is only likely, not certain, to be free when used.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Слушающий сервер на 127.0.0.1:port; сервер подключения (хэш SHA-256) отдаётся made
        static ATCPListenServer Listen(int port, bool crypto, Action<ATCPServer> made)
        {
            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost("127.0.0.1", port);
            // Each connection request becomes an ATCPServer on the accepted socket and stream,
            // using the suid and cuid from the greeting; crypto chooses encryption.
            listen.OnConnectionRequest += (s, e) =>
                made(new ATCPServer(e.Socket, e.NStream, e.Suid, e.Cuid, false, crypto, AlgoritmHash.Asha256Managed, 1));
            return listen;
        }

        static ATCPClient Client(int port, bool crypto, int suid, int cuid)
        {
            return new ATCPClient { RemoteHost = "127.0.0.1", RemotePort = port, SUID = suid, CUID = cuid, IsCrypto = crypto, Hash = AlgoritmHash.Asha256Managed };
        }

        // Ключ RSA в 1024 бита в контейнере, который открывает ExportRSAKey (тип + suid + " " + cuid): код загружает его
        // и не делает свой в 16384 бита (под Mono минуты)
        static void PutRsaKey(string container)
        {
            // ProviderType 1 is the full RSA provider and KeyNumber 1 the key-exchange key. The
            // first attempt only opens an existing key and throws CryptographicException if there
            // is none.
            CspParameters cspp = new CspParameters { KeyContainerName = container, ProviderType = 1, KeyNumber = 1 };
            try
            {
                cspp.Flags = CspProviderFlags.UseExistingKey;
                new RSACryptoServiceProvider(cspp).Dispose();
            }
            catch (CryptographicException)
            {
                cspp.Flags = CspProviderFlags.NoFlags;
                // Reading the public parameters makes the provider create the 1024-bit key, which
                // stays in the named container after dispose.
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024, cspp))
                    rsa.ExportParameters(false);
            }
        }

        static bool ReadAll(Stream from, byte[] buf, int offset)
        {
            // Reads until buf is full from offset onward, adding up partial reads. For example, a
            // 4-byte length that arrives as 1 and then 3 bytes takes two reads. It returns false
            // if the stream ends first.
            for (int n; offset < buf.Length; offset += n)
                if ((n = from.Read(buf, offset, buf.Length - offset)) == 0)
                    return false;
            return true;
        }

        // Посылка данных ATCP без хэша, шифра и сжатия: длина, версия 7, тип, идентификатор, suid, cuid, текст
        static byte[] Applied(int suid, int cuid, string text)
        {
            // Layout: length at 0, version at 4, type at 8, a 16-byte GUID at 9 through 24, suid
            // at 25, cuid at 29, and text from 33. A 16-byte text gives 49 bytes, and 49 is
            // written into the first four. Byte 6 stays 0, unlike the encrypted packets checked
            // below.
            byte[] data = Encoding.UTF8.GetBytes(text), p = new byte[25 + 8 + data.Length];
            BitConverter.GetBytes(p.Length).CopyTo(p, 0);
            p[4] = 7;
            p[8] = (byte)TypeOfPocket.Applied;
            Guid.NewGuid().ToByteArray().CopyTo(p, 9);
            BitConverter.GetBytes(suid).CopyTo(p, 25);
            BitConverter.GetBytes(cuid).CopyTo(p, 29);
            data.CopyTo(p, 33);
            return p;
        }

        // Посредник на линии: пересылает посылки ATCP целиком (длина в первых 4 байтах), запоминая их, и портит тело
        // первой посылки данных, если damage; keysDone — первое зашифрованное подтверждение (конец обмена ключами)
        static void Pipe(Stream from, Stream to, List<byte[]> wire, bool damage, ManualResetEvent keysDone)
        {
            try
            {
                byte[] length = new byte[4];
                // Each pass reads a 4-byte length, allocates the whole packet, copies the length
                // in and reads the rest from offset 4. A stream that ends partway stops the relay.
                while (ReadAll(from, length, 0))
                {
                    byte[] p = new byte[BitConverter.ToInt32(length, 0)];
                    length.CopyTo(p, 0);
                    if (!ReadAll(from, p, 4))
                        return;
                    // Stored as a copy before any damage, so the record shows the packet exactly
                    // as its sender wrote it. The lock matches the test's own reads of the list.
                    lock (wire) wire.Add((byte[])p.Clone());
                    // Byte 30 lies past the 25-byte header. Only the first data packet is flipped,
                    // so the resent copy passes through intact.
                    if (damage && p[8] == (byte)TypeOfPocket.Applied)
                    {
                        p[30] ^= 0x5A;
                        damage = false;
                    }
                    to.Write(p, 0, p.Length);
                    // An acknowledgement with byte 6 set is the first encrypted one; only the
                    // client-to-server relay is given the event.
                    if (p[8] == (byte)TypeOfPocket.Acknowledge && p[6] == 1)
                        keysDone?.Set();
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        [Fact]
        public void AtcpClientDeliversDataToTheServerWithAHashOn()
        {
            // после GreetingYes клиент и сервер обмениваются ключами RSA: готовые ключи, чтобы Finish не освободил
            // ключ в 16384 бита под потоком, который его делает (ObjectDisposedException в потоке завершает процесс)
            PutRsaKey("ATCPClient7 11");
            PutRsaKey("ATCPServer7 11");
            int port = FreeTcpPort();
            byte[] data = Encoding.UTF8.GetBytes("Гранит-8Л: тревога шлейфа 3");
            byte[] received = null;
            ManualResetEvent connected = new ManualResetEvent(false);
            ManualResetEvent arrived = new ManualResetEvent(false);
            ATCPServer server = null;
            // The handler is attached when the listener hands over the server, and connected marks
            // that handover.
            ATCPListenServer listen = Listen(port, false, made =>
            {
                server = made;
                server.OnDataReceived += (s2, d) => { received = d.Data; arrived.Set(); };
                connected.Set();
            });
            ATCPClient client = Client(port, false, 7, 11);
            try
            {
                Assert.True(listen.Start());
                Assert.True(client.Start());
                // приветствие прошло проверку хэша, сервер создан и ответил GreetingYes
                Assert.True(connected.WaitOne(20000), "сервер не принял приветствие");
                // передача, пока клиент не разобрал GreetingYes (он очищает очередь), повторяется
                for (int i = 0; i < 10 && !arrived.WaitOne(i == 0 ? 0 : 2000); i++)
                    client.TransferData(data);
                // The loop's first check waits 0 ms, so the first send happens at once; later
                // sends follow 2 s waits, up to 10 in all. If several copies arrive, received
                // holds the last.
                Assert.True(arrived.WaitOne(2000), "данные не дошли до сервера");
                Assert.Equal(data, received);
                Assert.True(listen.IsListen);
            }
            finally
            {
                // Finishes the client first, then the server if one was made, then the listener.
                client.Finish();
                if (server != null) server.Finish();
                listen.Finish();
            }
        }

        [Fact]
        public void AtcpClientAndServerExchangeKeysThenSendEncryptedDataAndResendADamagedPacket()
        {
            PutRsaKey("ATCPClient8 12");
            PutRsaKey("ATCPServer8 12");
            int port = FreeTcpPort();
            List<byte[]> toServer = new List<byte[]>(), toClient = new List<byte[]>();
            List<string> atServer = new List<string>(), atClient = new List<string>();
            ManualResetEvent keysDone = new ManualResetEvent(false);
            // AutoResetEvent lets each WaitOne consume exactly one arrival, which keeps the rounds
            // below strictly alternating: one up, then one down.
            AutoResetEvent arrived = new AutoResetEvent(false);
            // Relay listener: the client connects here instead of to the server. The relay thread
            // then dials the real port and runs one Pipe in each direction. Only the
            // client-to-server Pipe damages a packet and reports the end of key exchange.
            TcpListener line = new TcpListener(IPAddress.Loopback, 0);
            line.Start();
            new Thread(() =>
            {
                TcpClient c = line.AcceptTcpClient(), s = new TcpClient("127.0.0.1", port);
                new Thread(() => Pipe(s.GetStream(), c.GetStream(), toClient, false, null)) { IsBackground = true }.Start();
                Pipe(c.GetStream(), s.GetStream(), toServer, true, keysDone);
            }) { IsBackground = true }.Start();
            ATCPServer server = null;
            ATCPListenServer listen = Listen(port, true, made =>
            {
                server = made;
                server.OnDataReceived += (o, d) => { lock (atServer) atServer.Add(Encoding.UTF8.GetString(d.Data)); arrived.Set(); };
            });
            // The client is given the relay's port, so every packet passes through Pipe and is
            // recorded.
            ATCPClient client = Client(((IPEndPoint)line.LocalEndpoint).Port, true, 8, 12);
            client.OnDataReceived += (o, d) => { lock (atClient) atClient.Add(Encoding.UTF8.GetString(d.Data)); arrived.Set(); };
            string[] up = { "Тревога шлейфа 3", "Взятие раздела 2", "Снятие раздела 2" };
            string[] down = { "Квитировано 3", "Раздел 2 взят", "Раздел 2 снят" };
            try
            {
                Assert.True(listen.Start());
                Assert.True(client.Start());
                Assert.True(keysDone.WaitOne(30000), "ключи не обменялись");
                // клиент убирает своё подтверждение из очереди уже после записи в поток; посланное раньше ушло бы
                // только с его тестовой посылкой (через 15 с)
                Thread.Sleep(200);
                for (int i = 0; i < up.Length; i++)
                {
                    client.TransferData(Encoding.UTF8.GetBytes(up[i]));
                    Assert.True(arrived.WaitOne(20000), "не дошло до сервера: " + up[i]);
                    server.TransferData(Encoding.UTF8.GetBytes(down[i]));
                    Assert.True(arrived.WaitOne(20000), "не дошло до клиента: " + down[i]);
                }
                Assert.Equal(up, atServer);
                Assert.Equal(down, atClient);
                List<byte[]> applied;
                // Data packets sent from client to server, in wire order.
                lock (toServer) applied = toServer.FindAll(p => p[8] == (byte)TypeOfPocket.Applied);
                // испорченная посылка отвергнута (до сервера дошли ровно три) и послана снова с тем же идентификатором
                Assert.Equal(up.Length + 1, applied.Count);
                // Bytes 9 through 24 hold the identifier: the damaged first packet and its resend
                // carry the same one.
                Assert.Equal(applied[0].Skip(9).Take(16), applied[1].Skip(9).Take(16));
                lock (toClient) applied.AddRange(toClient.FindAll(p => p[8] == (byte)TypeOfPocket.Applied));
                foreach (byte[] p in applied)
                {
                    // Every data packet in both directions has byte 6 set. BitConverter.ToString
                    // writes hex with dashes, so a text's bytes can only match at byte boundaries,
                    // and none may appear in the clear.
                    Assert.Equal(1, p[6]);
                    foreach (string text in up.Concat(down))
                        Assert.DoesNotContain(BitConverter.ToString(Encoding.UTF8.GetBytes(text)), BitConverter.ToString(p));
                }
            }
            finally
            {
                client.Finish();
                if (server != null) server.Finish();
                listen.Finish();
                // Stopping the relay listener last; the Pipe threads are background threads and
                // end with their sockets.
                line.Stop();
            }
        }

        [Fact]
        public void AtcpServerTakesAPacketWhoseTailArrivesInOneReadWithTheNextPacket()
        {
            // The server is built directly on an accepted socket, with no listener or greeting;
            // suid 7 and cuid 11 match the packets built below.
            TcpListener line = new TcpListener(IPAddress.Loopback, 0);
            line.Start();
            List<string> atServer = new List<string>();
            CountdownEvent arrived = new CountdownEvent(2);
            using (TcpClient c = new TcpClient("127.0.0.1", ((IPEndPoint)line.LocalEndpoint).Port))
            using (TcpClient s = line.AcceptTcpClient())
            {
                // Only one connection is needed, so the listener stops right after accepting it.
                line.Stop();
                ATCPServer server = new ATCPServer(s, s.GetStream(), 7, 11, false, false, AlgoritmHash.Asha256Managed, 1);
                server.OnDataReceived += (o, d) => { lock (atServer) atServer.Add(Encoding.UTF8.GetString(d.Data)); arrived.Signal(); };
                try
                {
                    byte[] first = Applied(7, 11, "Тревога шлейфа 3"), second = Applied(7, 11, "Взятие раздела 2");
                    // начало первой посылки сервер читает отдельно (его сокет пуст)...
                    c.GetStream().Write(first, 0, 30);
                    // Waits up to 20 s (2000 waits of 10 ms) for the server to drain the first 30
                    // bytes. The assertion then confirms they were taken by a read of their own.
                    for (int i = 0; i < 2000 && s.Available > 0; i++)
                        Thread.Sleep(10);
                    Assert.Equal(0, s.Available);
                    // ...а её хвост — одним чтением со второй: буфер чтения под остаток, и Linux отдаёт вдвое больший
                    byte[] rest = first.Skip(30).Concat(second).ToArray();
                    // The rest of the first packet and the whole second packet go out in one
                    // write.
                    c.GetStream().Write(rest, 0, rest.Length);
                    Assert.True(arrived.Wait(20000), "посылки не дошли до сервера");
                    // Both packets must arrive whole and in sending order.
                    Assert.Equal(new[] { "Тревога шлейфа 3", "Взятие раздела 2" }, atServer);
                }
                finally
                {
                    server.Finish();
                }
            }
        }

        [Fact]
        public void AtcpServerDropsALengthThatNoPacketHasAndTakesTheNextPacket()
        {
            TcpListener line = new TcpListener(IPAddress.Loopback, 0);
            line.Start();
            ManualResetEvent arrived = new ManualResetEvent(false);
            string text = null;
            using (TcpClient c = new TcpClient("127.0.0.1", ((IPEndPoint)line.LocalEndpoint).Port))
            using (TcpClient s = line.AcceptTcpClient())
            {
                line.Stop();
                ATCPServer server = new ATCPServer(s, s.GetStream(), 7, 11, false, false, AlgoritmHash.Asha256Managed, 1);
                server.OnDataReceived += (o, d) => { text = Encoding.UTF8.GetString(d.Data); arrived.Set(); };
                try
                {
                    // отрицательная длина читается отдельно, посылка после неё - следующим чтением
                    c.GetStream().Write(BitConverter.GetBytes(-1), 0, 4);
                    // Waits for the server to take the 4 bytes of length −1 by themselves.
                    for (int i = 0; i < 2000 && s.Available > 0; i++)
                        Thread.Sleep(10);
                    Assert.Equal(0, s.Available);
                    // A valid packet sent next must still reach the handler.
                    byte[] next = Applied(7, 11, "Тревога шлейфа 3");
                    c.GetStream().Write(next, 0, next.Length);
                    Assert.True(arrived.WaitOne(10000), "посылка после неверной длины не дошла");
                    Assert.Equal("Тревога шлейфа 3", text);
                }
                finally
                {
                    server.Finish();
                }
            }
        }

        [Fact]
        public void AtcpListenServerRefusesAHostNotAllowedAndKeepsListening()
        {
            int port = FreeTcpPort();
            // The callback does nothing. The allow list holds only a foreign address, so every
            // loopback connection is refused.
            ATCPListenServer listen = Listen(port, false, made => { });
            listen.AddAllowRemoteHost("10.11.12.13");
            try
            {
                Assert.True(listen.Start());
                // отказ приходит именно отказанному подключению, и слушатель принимает следующее
                for (int n = 0; n < 2; n++)
                    using (TcpClient c = new TcpClient("127.0.0.1", port))
                    {
                        // The timeout makes a missing refusal fail the test instead of blocking
                        // it.
                        c.ReceiveTimeout = 20000;
                        byte[] length = new byte[4];
                        Assert.True(ReadAll(c.GetStream(), length, 0), "отказ не пришёл");
                        byte[] p = new byte[BitConverter.ToInt32(length, 0)];
                        length.CopyTo(p, 0);
                        Assert.True(ReadAll(c.GetStream(), p, 4), "отказ не пришёл целиком");
                        // Byte 8 holds the type. The acknowledgement code sits at 33, after the
                        // 25-byte header and the 8 bytes of suid and cuid.
                        Assert.Equal((byte)TypeOfPocket.Acknowledge, p[8]);
                        // тело без сжатия и шифра: suid, cuid, код подтверждения
                        Assert.Equal((byte)TypeOfAcknowledge.NotValidIP, p[25 + 8]);
                    }
                // Still listening after both refusals.
                Assert.True(listen.IsListen);
            }
            finally
            {
                listen.Finish();
            }
        }

        [Fact]
        public void AtcpListenServerHandsEachOfManyGreetingsSentAtOnceOnWithItsOwnConnection()
        {
            int port = FreeTcpPort();
            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost("127.0.0.1", port);
            List<string> wrong = new List<string>();
            // 40 connections; each greeting signals once, whether its cuid matches or not.
            CountdownEvent greeted = new CountdownEvent(40);
            // cuid приветствия - порт клиента: запрос подключения должен нести сокет того же клиента
            listen.OnConnectionRequest += (s, e) =>
            {
                // The remote port seen by the server is the client's local port, which the
                // greeting carries as its cuid.
                int from = ((IPEndPoint)e.Socket.Client.RemoteEndPoint).Port;
                if (e.Cuid != from) lock (wrong) wrong.Add(e.Cuid + " <- " + from);
                greeted.Signal();
            };
            List<TcpClient> clients = new List<TcpClient>();
            try
            {
                Assert.True(listen.Start());
                // All clients connect first, and the 500 ms pause gives the listener time to
                // accept them. The greetings are then written back to back.
                for (int i = 0; i < greeted.InitialCount; i++)
                    clients.Add(new TcpClient("127.0.0.1", port));
                Thread.Sleep(500);
                List<byte[]> greetings = clients.ConvertAll(c =>
                {
                    // A greeting is the data layout with an empty text, type byte 8 changed, and
                    // the client's local port as cuid.
                    byte[] g = Applied(1, ((IPEndPoint)c.Client.LocalEndPoint).Port, "");
                    g[8] = (byte)TypeOfPocket.Greeting;
                    return g;
                });
                for (int i = 0; i < clients.Count; i++)
                    clients[i].GetStream().Write(greetings[i], 0, greetings[i].Length);
                Assert.True(greeted.Wait(20000), "приветствий дошло " + (greeted.InitialCount - greeted.CurrentCount));
                Assert.True(wrong.Count == 0, string.Join(", ", wrong));
            }
            finally
            {
                listen.Finish();
                // Clients are closed after the listener finishes.
                clients.ForEach(c => c.Close());
            }
        }
    }
}
