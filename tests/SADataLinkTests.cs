/*
 * Checks the two link modules against a SQLite file that answers a SqlServerDatabase's queries.
 * The IP test sends a checksummed modem packet over loopback UDP to an IPLinkModule. It then
 * checks the receipt, the single recorded procedure batch with identifiers resolved from the
 * seeded tables, and the changed entity conditions. The Tel test calls the module-status update
 * through a subclass and reads back the conditions of a module's channels. Each test builds its
 * own database file with Database and, in finally, closes the connection before deleting the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ixtario.Classes;
using Ixtario.DataBase;
using Ixtario.Tasks;
using Xunit;

namespace SettingPribors.Tests
{
    public class SADataLinkTests
    {
        // Test double: SQL Server can't be had here, so the link module's queries are answered by an SQLite file
        // (through AccessDatabase and the OleDb stand-in) holding the views and tables it reads; the T-SQL procedure
        // batches (Execute [dbo].[Insert...]) are recorded.
        class SqlServerOverSqlite : SqlServerDatabase
        {
            /// <summary>
            /// SQLite connection that every overridden query and update goes to; the tests also
            /// read it directly to check conditions.
            /// </summary>
            public readonly AccessDatabase Db;
            public readonly List<string> Procedures = new List<string>();

            /// <summary>
            /// The base gets a connection string aimed at port 1 with a one-second timeout; the
            /// three overrides below send the calls to Db or to Procedures instead.
            /// </summary>
            public SqlServerOverSqlite(string file) : base("Data Source=127.0.0.1,1;Connect Timeout=1")
            {
                Db = new AccessDatabase("Data Source=" + file);
            }
            /// <summary>
            /// Locks on Db so calls from the module's threads and from the test reach the one
            /// SQLite connection one at a time.
            /// </summary>
            public override DataTable SelectTableQuery(string sql) { lock (Db) return Db.SelectTableQuery(sql); }
            public override int ExecuteUpdateCommand(string sql) { lock (Db) return Db.ExecuteUpdateCommand(sql); }
            /// <summary>
            /// Records the batch text without running it and reports one affected row; the IP test
            /// expects exactly one entry here.
            /// </summary>
            public override int ExecuteProcedure(string sql) { lock (Procedures) Procedures.Add(sql); return 1; }
        }

        /// <summary>
        /// The single {0} is filled by string.Format with the UDP port of channel 21. Device 10
        /// owns communicator 20, whose channel 21 is on the concentrator side. Device 30 owns
        /// communicator 40 (identificator 123456), whose channel 41 is linked to 21 in qLink. Both
        /// channels start at condition 180.
        /// </summary>
        const string Schema = @"
create table qCommObj (ID integer, IDClass integer, IDDevice integer);
create table Communicator (ID integer, IDCryptokey integer);
create table Cryptokey (ID integer, Number integer);
create table qCommunicator (ID integer, IDClass integer, Identificator integer, IDDevice integer);
create table qCommConIP (ID integer, IDClass integer, Identificator integer, IDDevice integer);
create table qDevice (ID integer, IDClass integer, Condition integer);
create table qChannel (ID integer, IDClass integer, IDModule integer, Address text, Number integer);
create table qChannelEthernet (ID integer, LAN text, Port integer, IDModule integer);
create table qLink (IDCommunicator integer, IDReceiver integer);
create table Entity (ID integer, Condition integer, ConditionTime text);
insert into qDevice values (10, 1670, 166);
insert into qCommunicator values (20, 1600, 5, 10);
insert into qCommConIP values (20, 1600, 5, 10);
insert into qChannel values (21, 1340, 20, '127.0.0.1', 1);
insert into qChannelEthernet values (21, '127.0.0.1', {0}, 20);
insert into qDevice values (30, 1840, 166);
insert into qCommObj values (40, 1521, 30);
insert into Communicator values (40, null);
insert into qCommunicator values (40, 1521, 123456, 30);
insert into qChannel values (41, 1340, 40, '', 1);
insert into qLink values (40, 21);
insert into Entity values (21, 180, null);
insert into Entity values (41, 180, null);";

        // база монитора над SQLite во временном файле: схема и данные теста
        static SqlServerOverSqlite Database(string sql, out string file)
        {
            // A fresh name per call, so tests never share a file.
            file = Path.Combine(Path.GetTempPath(), "SADataLink." + Guid.NewGuid().ToString("N") + ".sar");
            File.WriteAllBytes(file, new byte[0]);
            SqlServerOverSqlite db = new SqlServerOverSqlite(file);
            // Splits on ';', so no statement may hold a semicolon inside a literal. Empty pieces
            // are dropped, and whitespace-only pieces are skipped by the check below.
            foreach (string statement in sql.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (statement.Trim().Length > 0)
                    db.Db.ExecuteUpdateCommand(statement);
            return db;
        }

        /// <summary>
        /// Checksum of the first len bytes: each byte is XORed in, then shifted right bit by bit,
        /// folding in 0x8C whenever the dropped bit is 1. The tests put it in a packet's last byte
        /// and check receipts the same way.
        /// </summary>
        static byte Crc(byte[] p, int len)
        {
            byte crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc ^= p[i];
                for (int b = 0; b < 8; b++)
                    crc = (byte)((crc & 1) != 0 ? (crc >> 1) ^ 0x8C : crc >> 1);
            }
            return crc;
        }

        [Fact]
        public void IpLinkModuleTakesAModemPacketWritesTheEventAndAnswersWithAReceipt()
        {
            int port;
            // Binds an ephemeral loopback port only to learn a free number, then releases it so
            // the link module can bind it from the channel settings.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            string file;
            SqlServerOverSqlite db = Database(string.Format(Schema, port), out file);

            // пакет модема 123456: без шифрования, тип 0 (данные), IDK 0, данные события, CRC
            byte[] data = { 0x21, 0x03, 0x01 };
            // 22 bytes: 19 bytes of frame around the 3 data bytes; byte 0, bytes 3-5 and bytes
            // 10-17 stay zero.
            byte[] packet = new byte[19 + data.Length];
            // Total length, 22, as a 16-bit value at offsets 1-2.
            BitConverter.GetBytes((short)packet.Length).CopyTo(packet, 1);
            // 123456 is communicator 40's identificator in the schema, which ties the packet to
            // device 30 and channel 41.
            BitConverter.GetBytes(123456u).CopyTo(packet, 6);
            data.CopyTo(packet, 18);
            // Checksum over bytes 0-20 goes into byte 21.
            packet[packet.Length - 1] = Crc(packet, packet.Length - 1);

            // 10 is the concentrator device; the recorded batch must carry it as @IDConcentrator.
            IPLinkModule link = new IPLinkModule(db, 10);
            int received = 0;
            link.OnPocketReceived += (s, e) => received = e.ByteCount;
            using (UdpClient modem = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                try
                {
                    Assert.True(link.Start());
                    // A missing receipt ends the test with a socket timeout after 10 s instead of
                    // blocking forever.
                    modem.Client.ReceiveTimeout = 10000;
                    modem.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, port));
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] receipt = modem.Receive(ref from);

                    // The receipt must come from the configured port, the one the module bound.
                    Assert.Equal(port, from.Port);
                    // The receipt uses the same frame: length at 1, identificator 5 of
                    // communicator 20 at 6, receipt type at 18, checksum last.
                    Assert.Equal(20, receipt.Length);
                    Assert.Equal(receipt.Length, BitConverter.ToInt16(receipt, 1));
                    Assert.Equal(Crc(receipt, receipt.Length - 1), receipt[receipt.Length - 1]);
                    Assert.Equal(5u, BitConverter.ToUInt32(receipt, 6));
                    Assert.Equal((byte)TypeOfReceipt.Positive, receipt[18]);
                    Assert.Equal(packet.Length, received);
                    string proc = Assert.Single(db.Procedures);
                    Assert.Contains("[dbo].[InsertEvDev]", proc);
                    Assert.Contains("@IDConcentrator = 10, @IDConComm = 20, @IDConChannel = 21, @IDDevice = 30, @IDCommunicator = 40, @IDChannel = 41", proc);
                    // Both ends of the link, channels 41 and 21, must move from 180 to 181.
                    Assert.Equal(181, db.Db.SelectScalarValue("select Condition from Entity where ID=41"));
                    Assert.Equal(181, db.Db.SelectScalarValue("select Condition from Entity where ID=21"));
                    Assert.Equal(1, link.PocketsCount);
                }
                finally
                {
                    // Shut down and disposed before the connection is closed, then the file is
                    // deleted.
                    link.Shutdown();
                    link.Dispose();
                    db.Db.DBConnection.Close();
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Exposes the protected UpdateModuleStatus so the test can call it directly; 10 is passed
        /// as in the IP test.
        /// </summary>
        class TelLinkProbe : TelLinkModule
        {
            public TelLinkProbe(SqlServerDatabase db) : base(db, 10) { }
            public void Status(SenderRecepient rec, byte status) { UpdateModuleStatus(rec, status); }
        }

        [Fact]
        public void TelLinkModuleMarksTheChannelsOfAModuleByTheStatusOfItsReceipt()
        {
            string file;
            // Adds an empty qConGranitL1 table, channels 51 and 52 of module 50, and channel 62 of
            // module 60, all at condition 180.
            SqlServerOverSqlite db = Database(string.Format(Schema, 0) + @"
create table qConGranitL1 (IDDevice integer, ComPort integer);
insert into qChannel values (51, 1350, 50, '', 1);
insert into qChannel values (52, 1360, 50, '', 2);
insert into qChannel values (62, 1360, 60, '', 1);
insert into Entity values (51, 180, null);
insert into Entity values (52, 180, null);
insert into Entity values (62, 180, null);", out file);

            TelLinkProbe tel = new TelLinkProbe(db);
            SenderRecepient rec = new SenderRecepient();
            // Only module 50's channels should change; 62 shares class 1360 with 52 but not the
            // module.
            rec.UDevice.UModule.IDModule = 50;
            rec.UDevice.UModule.IDClass = EntityEnum.CommTel;
            rec.UDevice.UModule.UChannel.StateTime = new DateTime(2024, 3, 25, 14, 7, 9);
            try
            {
                tel.Status(rec, 2); // объект на АЛС, пульт на ДПЛС
                // With status 2, channel 52 (number 2) must read Break, channel 51 (number 1)
                // BreakDPLS, and 62 NoData.
                Assert.Equal((int)Channel.Condition_Enum.Break, db.Db.SelectScalarValue("select Condition from Entity where ID=52"));
                Assert.Equal((int)Channel.Condition_Enum.BreakDPLS, db.Db.SelectScalarValue("select Condition from Entity where ID=51"));
                Assert.Equal((int)Channel.Condition_Enum.NoData, db.Db.SelectScalarValue("select Condition from Entity where ID=62"));
            }
            finally
            {
                tel.Dispose();
                db.Db.DBConnection.Close();
                File.Delete(file);
            }
        }
    }
}
