/*
 * Round-trip and known-answer checks for the encryption, hashing and compression helpers, all over
 * one 850-byte text (17 UTF-8 bytes repeated 50 times).
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ACrypto;
using AHash;
using AZip;
using Xunit;

namespace SettingPribors.Tests
{
    public class SADataTests
    {
        static readonly byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Гранит-8Л ", 50)));

        [Fact]
        public void CrypterRoundTripsRsaAndRijndael()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                // 40 bytes, well under the 128-byte modulus of the 1024-bit key.
                byte[] secret = data.Take(40).ToArray();
                byte[] enc = Crypter.RSAEncrypt(secret, rsa, false);
                Assert.NotEqual(secret, enc);
                Assert.Equal(secret, Crypter.RSADecrypt(enc, rsa, false));
            }
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                // Same provider instance for both directions, so key and IV match.
                byte[] enc = Crypter.RijndaelEncrypt(data, rm);
                Assert.Equal(data, Crypter.RijndaelDecrypt(enc, rm));
            }
        }

        [Fact]
        public void HasherGivesTheStandardDigestsOfAPart()
        {
            // Bytes 3-102, the range GetHash is given by offset 3 and count 100.
            byte[] part = data.Skip(3).Take(100).ToArray();
            using (SHA256Managed sha = new SHA256Managed())
                Assert.Equal(sha.ComputeHash(part), AHasher.GetHash(data, 3, 100, HashAlgoritm.ASHA256Crypto));
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                Assert.Equal(md5.ComputeHash(part), AHasher.GetHash(data, 3, 100, HashAlgoritm.AMD5Crypto));
            // RIPEMD-160 digests are 20 bytes; the reported length and a real digest must agree.
            Assert.Equal(20, AHasher.HashLength(HashAlgoritm.ARIPE160Managed));
            Assert.Equal(20, AHasher.GetHash(data, 0, data.Length, HashAlgoritm.ARIPE160Managed).Length);
        }

        [Fact]
        public void ZiperPacksAndUnpacks()
        {
            byte[] packed = Ziper.Zip(data);
            // The repeated text must shrink.
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, Ziper.UnZip(packed));
            // The offset form must pack exactly bytes 10-209.
            Assert.Equal(data.Skip(10).Take(200).ToArray(), Ziper.UnZip(Ziper.Zip(data, 10, 200)));
        }
    }
}
