// Stand-in for System.Security.Cryptography.ProtectedMemory (DPAPI's RtlEncryptMemory, Windows-only; Mono
// throws PlatformNotSupportedException): encrypts the array in place with AES under a key made once per
// process and decrypts it back; as on Windows the length must be a non-zero multiple of 16 bytes.
namespace System.Security.Cryptography
{
    public static class ProtectedMemory
    {
        private static readonly Aes aes = Create();

        private static Aes Create()
        {
            Aes a = Aes.Create();
            a.Mode = CipherMode.CBC;
            a.Padding = PaddingMode.None;
            a.GenerateKey();
            a.GenerateIV();
            return a;
        }

        public static void Protect(byte[] userData, MemoryProtectionScope scope)
        {
            Transform(userData, scope, true);
        }

        public static void Unprotect(byte[] encryptedData, MemoryProtectionScope scope)
        {
            Transform(encryptedData, scope, false);
        }

        private static void Transform(byte[] data, MemoryProtectionScope scope, bool encrypt)
        {
            if (data == null)
                throw new ArgumentNullException(encrypt ? "userData" : "encryptedData");
            if (scope < MemoryProtectionScope.SameProcess || scope > MemoryProtectionScope.SameLogon)
                throw new ArgumentException("Illegal enum value: " + scope + ".", "scope");
            if (data.Length == 0 || data.Length % 16 != 0)
                throw new CryptographicException("The length of the data should be a multiple of 16 bytes.");
            lock (aes)
            {
                using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    Buffer.BlockCopy(t.TransformFinalBlock(data, 0, data.Length), 0, data, 0, data.Length);
            }
        }
    }
}
