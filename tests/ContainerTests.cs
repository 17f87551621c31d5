/*
 * Checks that a Container keeps its configuration through each of its two serialisations: Sample
 * builds one with a device record and an input-line record, XmlSerialize or BinSerialize writes
 * it, and the data is read back into a new Container whose fields are then compared.
 */
using System.Collections.Generic;
using Xunit;

namespace SettingPribors.Tests
{
    public class ContainerTests
    {
        static Container Sample()
        {
            Container c = new Container();
            c.idPribor = 7;
            c.countZone = 8;
            c.definition = "Гранит-8";
            c.arrRR = new List<Container.sRR> { new Container.sRR(1, 23, 4, 2, "ИШ-702", 0) };
            c.arrLineIn = new List<Container.sLinesIN> { new Container.sLinesIN(null, 1, 2, 0, 0, 0, 1, 0, 0, 0, 3, "Склад", "cb") };
            return c;
        }

        [Fact]
        public void XmlRoundTripKeepsTheConfiguration()
        {
            Container back = new Container();
            // Reading into a fresh instance means every compared value came from the serialised
            // data.
            back.XmlDeserialize(Sample().XmlSerialize());

            Assert.Equal(7, back.idPribor);
            Assert.Equal("Гранит-8", back.definition);
            Assert.Equal("ИШ-702", back.arrRR[0].nameDevice);
            Assert.Equal(3, back.arrLineIn[0].partition);
        }

        [Fact]
        public void BinaryRoundTripKeepsTheConfiguration()
        {
            Container back = new Container();
            back.BinDeserialize(Sample().BinSerialize());

            Assert.Equal(8, back.countZone);
            Assert.Equal(23, back.arrRR[0].typeDevice);
            Assert.Equal("Склад", back.arrLineIn[0].nameZone);
        }
    }
}
