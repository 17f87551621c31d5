using System;
using System.Net;
using System.Net.Sockets;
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
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void AtcpClientDeliversDataToTheServerWithAHashOn()
        {
            int port = FreeTcpPort();
            byte[] data = Encoding.UTF8.GetBytes("Гранит-8Л: тревога шлейфа 3");
            byte[] received = null;
            ManualResetEvent connected = new ManualResetEvent(false);
            ManualResetEvent arrived = new ManualResetEvent(false);
            ATCPServer server = null;
            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost("127.0.0.1", port);
            listen.OnConnectionRequest += (s, e) =>
            {
                server = new ATCPServer(e.Socket, e.NStream, e.Suid, e.Cuid, false, false, AlgoritmHash.Asha256Managed, 1);
                server.OnDataReceived += (s2, d) => { received = d.Data; arrived.Set(); };
                connected.Set();
            };
            ATCPClient client = new ATCPClient();
            try
            {
                Assert.True(listen.Start());
                client.RemoteHost = "127.0.0.1";
                client.RemotePort = port;
                client.SUID = 7;
                client.CUID = 11;
                client.IsCrypto = false;
                client.Hash = AlgoritmHash.Asha256Managed;
                Assert.True(client.Start());
                // приветствие прошло проверку хэша, сервер создан и ответил GreetingYes
                Assert.True(connected.WaitOne(20000), "сервер не принял приветствие");
                // передача, пока клиент не разобрал GreetingYes (он очищает очередь), повторяется
                for (int i = 0; i < 10 && !arrived.WaitOne(i == 0 ? 0 : 2000); i++)
                    client.TransferData(data);
                Assert.True(arrived.WaitOne(2000), "данные не дошли до сервера");
                Assert.Equal(data, received);
                Assert.True(listen.IsListen);
            }
            finally
            {
                // клиент не завершается: после GreetingYes его поток делает RSA-ключ в 16384 бита (под Mono минуты),
                // и Finish освободил бы этот ключ под ним (ObjectDisposedException в потоке завершает процесс)
                if (server != null) server.Finish();
                listen.Finish();
            }
        }
    }
}
