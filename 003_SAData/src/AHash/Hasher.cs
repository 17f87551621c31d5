/*
 * Computes a hash over part of a byte array, using the algorithm and provider that a HashAlgoritm
 * value selects, and reports the digest size in bytes for the same value. On success GetHash
 * returns exactly HashLength bytes for the chosen value. ANone gives an empty array and 0. The
 * class is static and keeps no state, so calls can run in any order.
 */
using System;
using System.Security.Cryptography;

namespace AHash
{
    /// <summary>
    /// Each value picks both a hash function and its provider class (Cng, CryptoServiceProvider or
    /// Managed). Not is an alias with the same value, 0, as ANone.
    /// </summary>
    public enum HashAlgoritm
    {
        ANone,
        AMD5Cng,
        AMD5Crypto,
        ARIPE160Managed,
        ASHA1Cng,
        ASHA1Crypto,
        ASHA1Managed,
        ASHA256Cng,
        ASHA256Crypto,
        ASHA256Managed,
        ASHA384Cng,
        ASHA384Crypto,
        ASHA384Managed,
        ASHA512Cng,
        ASHA512Crypto,
        ASHA512Managed,
        Not = ANone
    }
    public static class AHasher
    {
        /// <summary>
        /// Hashes length bytes of source starting at sourceIndex. A new hasher is created and
        /// disposed on every call, so nothing is shared between calls. ANone, or any value without
        /// a case, falls through the switch and returns the initial empty array.
        /// </summary>
        public static byte[] GetHash(byte[] source, int sourceIndex, int length, HashAlgoritm algo)
        {
            // Starting with a zero-length array rather than null means callers always get an array
            // back. A length of 0 is the only sign of ANone or of a failure.
            byte[] ret = new byte[0];
            try
            {
                switch (algo)
                {
                    case HashAlgoritm.AMD5Cng: 
                        // The using block disposes the provider even when ComputeHash throws,
                        // before control reaches the catch below.
                        using(MD5Cng hash = new MD5Cng())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.AMD5Crypto: 
                        using(MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ARIPE160Managed:
                        using(RIPEMD160Managed hash = new RIPEMD160Managed())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA1Cng:
                        using(SHA1Cng hash = new SHA1Cng())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA1Crypto:
                        using(SHA1CryptoServiceProvider hash = new SHA1CryptoServiceProvider())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA1Managed:
                        using(SHA1Managed hash = new SHA1Managed())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA256Cng:
                        using(SHA256Cng hash = new SHA256Cng())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA256Crypto:
                        using(SHA256CryptoServiceProvider hash = new SHA256CryptoServiceProvider())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA256Managed:
                        using(SHA256Managed hash = new SHA256Managed())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA384Cng:
                        using(SHA384Cng hash = new SHA384Cng())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA384Crypto:
                        using(SHA384CryptoServiceProvider hash = new SHA384CryptoServiceProvider())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA384Managed:
                        using(SHA384Managed hash = new SHA384Managed())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA512Cng:
                        using(SHA512Cng hash = new SHA512Cng())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA512Crypto:
                        using(SHA512CryptoServiceProvider hash = new SHA512CryptoServiceProvider())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                    case HashAlgoritm.ASHA512Managed:
                        using(SHA512Managed hash = new SHA512Managed())
                        {
                            ret = hash.ComputeHash(source, sourceIndex, length);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null source or an index and length outside the array,
                // is written to the console and not rethrown, so GetHash returns the empty array.
                Console.WriteLine("Ошибка в GetHash:" + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Returns the digest size in bytes, computed as bits divided by 8. ANone and any unlisted
        /// value return 0, which matches the empty array that GetHash returns for them.
        /// </summary>
        public static short HashLength(HashAlgoritm algo)
        {
            switch (algo)
            {
                case HashAlgoritm.AMD5Cng:
                case HashAlgoritm.AMD5Crypto:
                    // 128 / 8 = 16 bytes. Cng and CryptoServiceProvider give the same size because
                    // they differ only in provider.
                    return 128 / 8;
                case HashAlgoritm.ARIPE160Managed:
                    return 160 / 8;
                case HashAlgoritm.ASHA1Cng:
                case HashAlgoritm.ASHA1Crypto:
                case HashAlgoritm.ASHA1Managed:
                    return 160 / 8;
                case HashAlgoritm.ASHA256Cng:
                case HashAlgoritm.ASHA256Crypto:
                case HashAlgoritm.ASHA256Managed:
                    return 256 / 8;
                case HashAlgoritm.ASHA384Cng:
                case HashAlgoritm.ASHA384Crypto:
                case HashAlgoritm.ASHA384Managed:
                    return 384 / 8;
                case HashAlgoritm.ASHA512Cng:
                case HashAlgoritm.ASHA512Crypto:
                case HashAlgoritm.ASHA512Managed:
                    return 512 / 8;
                default:
                    return 0;
            }
        }
    }
}
