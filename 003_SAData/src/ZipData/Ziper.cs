/*
 * Compresses and decompresses byte arrays with gzip entirely in memory. The one-argument overloads
 * pass the whole array to the ranged overloads, which do the work through a MemoryStream wrapped
 * by a GZipStream and then copy the stream's contents into a new array of exact size.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace AZip
{
    public static class Ziper
    {
        public static byte[] Zip(byte[] input)
        {
            return Zip(input, 0, input.Length);
        }
        /// <summary>
        /// Метод для упаковки массива байт.
        /// </summary>
        /// <param name="input">массив байтов</param>
        /// <param name="inputStartIndex">начиная с элемента inputStartIndex</param>
        /// <param name="length">в количестве length элементов</param>
        /// <returns>упакованный массив байт</returns>
        public static byte[] Zip(byte[] input, int inputStartIndex, int length)
        {
            byte[] byteResult;
            using (MemoryStream inputStream = new MemoryStream())
            {
                // Passing true for leaveOpen keeps the memory stream usable after the gzip stream
                // closes; closing it is what flushes the last compressed block and footer, so
                // Length is read only afterwards.
                using (GZipStream GZStream = new GZipStream(inputStream, CompressionMode.Compress, true))
                {
                    GZStream.Write(input, inputStartIndex, length);
                    GZStream.Close();
                }
                byteResult = new byte[inputStream.Length];
                // Writing left the position at the end; rewinding lets Read copy from the first
                // byte.
                inputStream.Seek(0, SeekOrigin.Begin);
                inputStream.Read(byteResult, 0, byteResult.Length);
            }
            return byteResult;
        }

        public static byte[] UnZip(byte[] input)
        {
            return UnZip(input, 0, input.Length);
        }

        /// <summary>
        /// Распаковка массива байт
        /// </summary>
        public static byte[] UnZip(byte[] input, int inputStartIndex, int length)
        {
            byte[] byteResult;
            // Only the given slice is read, so the input may hold other data around the gzip
            // bytes.
            using (MemoryStream inputStream = new MemoryStream(input, inputStartIndex, length))
            {
                using (GZipStream GZStream = new GZipStream(inputStream, CompressionMode.Decompress, true))
                {
                    using (MemoryStream resultStream = new MemoryStream())
                    {
                        // CopyTo reads until the gzip data ends, so the result length is the
                        // decompressed size rather than length.
                        GZStream.CopyTo(resultStream);
                        GZStream.Close();
                        byteResult = new byte[resultStream.Length];
                        resultStream.Seek(0, SeekOrigin.Begin);
                        resultStream.Read(byteResult, 0, byteResult.Length);
                    };
                }
            }
            return byteResult;
        }
    }
}
