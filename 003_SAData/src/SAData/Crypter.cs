/*
 * Thin helpers for RSA and Rijndael byte-array encryption. The RSA pair wrap
 * RSACryptoServiceProvider and return null after logging any exception. The Rijndael pair pass
 * data through a CryptoStream with the key and IV of the given RijndaelManaged, so both sides must
 * share key, IV, mode and padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;

namespace ACrypto
{
  static public class Crypter
  {
    static public byte[] RSAEncrypt(byte[] DataToEncrypt, RSACryptoServiceProvider RSA, bool DoOAEPPadding)
    {
      try
      {
        byte[] encryptedData = RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
        return encryptedData;
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в RSAEncrypt:" + m.Message);
        return null;
      }
    }

    static public byte[] RSADecrypt(byte[] DataToDecrypt, RSACryptoServiceProvider RSA, bool DoOAEPPadding)
    {
      try
      {
        byte[] encryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
        return encryptedData;
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в RSADecrypt:" + m.Message);
        return null;
      }
    }

    static public byte[] RijndaelEncrypt(byte[] DataToEncrypt, RijndaelManaged myRijndael)
    {
      byte[] encryptedData;

      MemoryStream msEncrypt = new MemoryStream(DataToEncrypt);
      
      MemoryStream msDecrypt = new MemoryStream();
      CryptoStream encStream = new CryptoStream(msDecrypt, myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV), CryptoStreamMode.Write);

      long length = DataToEncrypt.Length;
      // Input is copied in 4096-byte chunks, so 10000 bytes are read as 4096, 4096 and 1808; empty
      // input skips the loop.
      int buflen = 4096;
      byte[] buf = new byte[buflen];
      int count = 0;           
      long sum = 0;
      while (sum < length)
      {
        count = msEncrypt.Read(buf, 0, buflen);
        encStream.Write(buf, 0, count);
        sum += count;
      }
      // Writes the final padded block, without which ToArray below would miss the last block. Even
      // empty input then yields one block when padding is used.
      encStream.FlushFinalBlock();
      encryptedData = msDecrypt.ToArray();
      encStream.Close();
      encStream.Dispose();
      msEncrypt.Close();
      msEncrypt.Dispose();
      msDecrypt.Close();
      msDecrypt.Dispose();
      return encryptedData;
    }

    static public byte[] RijndaelDecrypt(byte[] DataToDecrypt, RijndaelManaged myRijndael)
    {

      byte[] decryptedData;

      MemoryStream msDecrypt = new MemoryStream(DataToDecrypt);
      MemoryStream outputMemryStr = new MemoryStream();
      // Unlike the RSA helpers, errors here, such as a wrong key or bad padding, are not caught
      // and reach the caller.
      CryptoStream encStream = new CryptoStream(msDecrypt, myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV), CryptoStreamMode.Read);

      // CopyTo pulls every decrypted byte, with padding removed, into the second stream, which is
      // then copied into an array of its exact length.
      encStream.CopyTo(outputMemryStr);
      encStream.Close();
      decryptedData = new byte[outputMemryStr.Length];
      outputMemryStr.Seek(0, SeekOrigin.Begin);
      outputMemryStr.Read(decryptedData, 0, decryptedData.Length);

      msDecrypt.Close();
      msDecrypt.Dispose();
      outputMemryStr.Close();
      outputMemryStr.Dispose();
      return decryptedData;
    }



  }
}
