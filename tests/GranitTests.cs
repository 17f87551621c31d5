using System;
using Xunit;
using Func = Ixtario.SupportClass.Func;

namespace SettingPribors.Tests
{
    public class GranitTests
    {
        // Гранит-8 с двумя GSM-коммуникаторами, как его готовит Form1 перед чтением (fillObjects, ChangeConfig)
        static Granit NewPribor()
        {
            Granit pribor = new Granit(123456, 8, -1, "Гранит-8", 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
            pribor.createArrLine(null);
            pribor.createArrPartition(null);
            pribor.createArrModem(null, "GT", "GT");
            pribor.createArrKey(null);
            pribor.EmptyPartition();
            return pribor;
        }

        // Память прибора (dataSettings): общие настройки, зоны 1-4 в разделе 1 и 5-8 в разделе 2, один ключ
        static byte[] PanelMemory()
        {
            byte[] data = new byte[3632];
            for (int i = 0; i < 864; i++)
                data[i] = 255; // коммуникаторы: номера и строки пусты
            byte[] general = { 0x0E, 0x2D, 0x01, 0x00, 20, 1, 198, 128, 0, 0, 60, 120, 0x34, 0x12, 4, 1 };
            Array.Copy(general, 0, data, 3200, general.Length);
            for (int zone = 0; zone < 8; zone++)
            {
                data[3072 + zone * 4] = (byte)(zone < 4 ? 0x25 : 0x08); // delSet 1, delSir 1, mode 2 | silent 1
                data[3072 + zone * 4 + 1] = (byte)(zone == 0 ? 0x80 : 0);  // круглосуточная
                data[3072 + zone * 4 + 3] = (byte)(zone < 4 ? 1 : 2);
            }
            byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 1, 0x0F, 0, 0, 0, 0, 0, 0, 1 };
            Array.Copy(key, 0, data, 1024, key.Length);
            data[data.Length - 1] = (byte)Func.calcCheckSumm(data);
            return data;
        }

        [Fact]
        public void ConfigurationReadFromPanelIsWrittenBackWithTheEditsAtTheirOffsets()
        {
            byte[] memory = PanelMemory();
            Granit pribor = NewPribor();
            pribor.convertArrInField((byte[])memory.Clone(), null);

            Assert.Equal(2, pribor._pcn1mode);
            Assert.Equal(3, pribor._pcn2mode);
            Assert.Equal(2, pribor._arrLineIN[0]._mode);
            Assert.Equal(2, pribor._arrLineIN[7]._partition);
            Assert.Equal("CDAB8967452301", pribor._arrKey[0]._tmk);

            pribor._pcn2mode = 1;                 // ПЦН2: "Разомкнут если тревога"
            pribor._arrLineIN[5]._mode = 3;       // зона 6: тактика 3
            byte[] written = pribor.convertFieldInByte((byte[])memory.Clone(), null, -1);

            byte[] expected = (byte[])memory.Clone();
            expected[3200] = 0x06;
            expected[3072 + 5 * 4] = 0x38;
            expected[expected.Length - 1] = (byte)Func.calcCheckSumm(expected);
            Assert.Equal(expected, written);
        }

        // соединение того OleDbConnection, с которым собран Granit (вне Windows - замена над SQLite)
        static dynamic Open(string name)
        {
            Type type = typeof(Granit).GetMethod("fillFieldInDB").GetParameters()[0].ParameterType;
            dynamic conn = Activator.CreateInstance(type, Func.GetConnectionString(OleDbDatabaseTests.MakeDatabase(name)));
            conn.Open();
            return conn;
        }

        [Fact]
        public void ConfigurationSavedToTheDatabaseLoadsBack()
        {
            dynamic connIntegr = Open("Integrity"), connGraph = Open("Graphical"), connArchiv = Open("Archive");
            {
                // в базе Лавины уже есть идентификаторы (createPriborDB нумерует новые от Max)
                Func.getInsertDb(connIntegr, "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, НОМЕР_ИДЕНТИФИКАТОРА) values ('XX00000000000001', 1)");
                byte[] memory = PanelMemory();
                Granit saved = NewPribor();
                saved.convertArrInField(memory, connIntegr);
                // карта объекта 640x480 со значком зоны 2 (Form1.btCreateMap_Click, graphEditor2_AddingActIcon)
                System.Data.DataTable relay = Func.fillTableRelay();
                relay.Rows.Add(0, 29, 1, Func.getTypeTableOfEll(29), 0, "Зона 2", "Зона 2", 0);
                saved._arrGraphShema.Add(new GShema("План этажа", new Ixtario.Controls.GraphSchema("План этажа", new byte[] { 128, 2, 224, 1 }, relay), new byte[300]));
                int idPribor = saved.createPriborDB("Прибор №1", connIntegr, connGraph, connArchiv, memory);
                Assert.True(idPribor > 0);

                // загрузка из архива (Form1.toolStripButton2_Click)
                Granit loaded = NewPribor();
                loaded._idPribor = idPribor;
                loaded.createArrTypeDevice(connIntegr);
                loaded.EmptyPartition();
                loaded.createArrRR(null);
                loaded.fillFieldInDB(connIntegr, connGraph, idPribor);

                Assert.Equal(8, loaded._countZone);
                Assert.Equal(new[] { 2, 3, 1, 20 }, new[] { loaded._pcn1mode, loaded._pcn2mode, loaded._pcn3, loaded._IWork });
                Assert.Equal(2, loaded._arrLineIN[3]._mode);
                Assert.Equal(1, loaded._arrLineIN[4]._silent);
                Assert.Equal(2, loaded._arrLineIN[7]._partition);
                Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 0, 0, 0, 0 }, loaded._arrPartition[1]._arrZone);
                Assert.Equal("CDAB8967452301", loaded._arrKey[0]._tmk);
                Assert.Equal(1, loaded._arrKey[0]._tma);
                Assert.Equal(1, loaded._arrKey[0]._partition);
                Assert.Equal("План этажа", loaded._arrGraphShema[0]._nameShema);
                Assert.Equal(1, loaded._arrGraphShema[0]._shema.TableRelayElements.Rows.Count);
            }
        }

        [Fact]
        public void SavingAgainUpdatesTheDeviceAndItsCommunicator()
        {
            dynamic connIntegr = Open("Integrity"), connGraph = Open("Graphical"), connArchiv = Open("Archive");
            Func.getInsertDb(connIntegr, "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, НОМЕР_ИДЕНТИФИКАТОРА) values ('XX00000000000001', 1)");
            byte[] memory = PanelMemory();
            Granit pribor = NewPribor();
            pribor.convertArrInField(memory, connIntegr);
            pribor._komm1 = "GT";                 // основной коммуникатор GSM (Form1.DrawMetaData)
            ModemGSM gsm = (ModemGSM)pribor._arrModem[0];
            gsm._countSIM = 1;
            gsm._nummOwnSim1 = "9161234567";
            gsm._numm7 = new byte[] { 1, 1, 2, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };
            gsm._UDPPortLocal = 49301;
            gsm._UDPPortRemout = 49302;
            int idPribor = pribor.createPriborDB("Прибор №1", connIntegr, connGraph, connArchiv, memory);

            gsm._nummOwnSim1 = "9167654321";
            Assert.Equal(idPribor, pribor.createPriborDB("Прибор №1", connIntegr, connGraph, connArchiv, memory));

            Assert.Equal(1, Convert.ToInt32(Func.getSelectDb(connIntegr, "select Count(*) from ПРИБОР")[0][0]));
            Assert.Equal(1, Convert.ToInt32(Func.getSelectDb(connIntegr, "select Count(*) from МОДЕМ")[0][0]));
            Granit loaded = NewPribor();
            loaded.createArrRR(null);
            loaded.fillFieldInDB(connIntegr, connGraph, idPribor);
            ModemGSM back = (ModemGSM)loaded._arrModem[0];
            Assert.Equal("9167654321", back._nummOwnSim1);
            Assert.Equal(new byte[] { 1, 1, 2, 255 }, new[] { back._numm7[0], back._numm7[1], back._numm7[2], back._numm7[3] });
            Assert.Equal(49301, back._UDPPortLocal);
        }
    }
}
