/*
 * Encrypts and decrypts strings and files with AES in CBC mode, using RijndaelManaged and
 * CryptoStream. The password methods derive a 16-byte key and a 16-byte IV with
 * Rfc2898DeriveBytes, turn both into strings, and pass them to the string methods. The string
 * methods encode the key and IV back to UTF-8 bytes. String ciphertext is carried as Base64, and
 * the file methods stream bytes one at a time between two paths.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

namespace JaldeMex.Omega.Modules.AESEncrypteDecrypte
{
    public class AESEncrypteDecrypte
    {
        public static string EncrypteStringWithPassword(string str,string password)
        {
            var values = AESEncrypteDecrypte.GenerateAlgotihmInputs(password);
            var enc = new ASCIIEncoding();
            var key = enc.GetString(values[0]);
            var iv = enc.GetString(values[1]);
            return EncryptString(str, key, iv);
        }


        public static string DecrypteStringWithPassword(string str, string password)
        {
            var values = AESEncrypteDecrypte.GenerateAlgotihmInputs(password);
            var enc = new ASCIIEncoding();
            var key = enc.GetString(values[0]);
            var iv = enc.GetString(values[1]);
            return DecrypteString(str, key, iv);
        }

        /// <summary>
        /// Key and IV strings become UTF-8 bytes, so the key must come to 16, 24 or 32 bytes and
        /// the IV to 16; for example, 16 ASCII characters give a 128-bit key. Other lengths make
        /// CreateEncryptor throw.
        /// </summary>
        public static string EncryptString(string clearText, string strKey, string strIv)
        {
            byte[] clearTextInBytes = UTF8Encoding.UTF8.GetBytes(clearText);
            byte[] key = UTF8Encoding.UTF8.GetBytes(strKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(strIv);
            using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC })
            using (var encryptor = rijndaelManaged.CreateEncryptor(key, iv))
            using (MemoryStream memoryStream = new MemoryStream())
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(clearTextInBytes, 0, clearTextInBytes.Length);
                // Pads and writes the last block, so ToArray sees the whole ciphertext. For
                // example, "hello" is 5 bytes, pads to one 16-byte block and returns 24 Base64
                // characters.
                cryptoStream.FlushFinalBlock();
                byte[] cipheredTextInBytes = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
                return Convert.ToBase64String(cipheredTextInBytes);
            }
        }
        public static string DecrypteString(String cipherText, string strKey, string strIv)
        {
            byte[] cipheredTextBytes = Convert.FromBase64String(cipherText);
            byte[] key = UTF8Encoding.UTF8.GetBytes(strKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(strIv);

            using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC })
            using (var decryptor = rijndaelManaged.CreateDecryptor(key, iv))
            using (MemoryStream memoryStreamChiphered = new MemoryStream(cipheredTextBytes))
            using (CryptoStream cryptoStream = new CryptoStream(memoryStreamChiphered, decryptor, CryptoStreamMode.Read))
            {
                // Padded ciphertext is always longer than its plaintext, so this buffer is large
                // enough: a 32-byte ciphertext yields at most 31 plaintext bytes.
                byte[] plainTextBytes = new byte[cipheredTextBytes.Length];
                // Reads to the end of the stream without throwing there. The count excludes the
                // padding and limits the UTF-8 decode.
                int decryptedByteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
                memoryStreamChiphered.Close();
                cryptoStream.Close();
                return UTF8Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
            }
        }

        /// <summary>
        /// The ciphered file is recreated on each call, which truncates any earlier content.
        /// </summary>
        public static void EncryptFile(string strKey, string strIv, string pathPlainTextFile, string pathCypheredTextFile)
        {
            byte[] key = UTF8Encoding.UTF8.GetBytes(strKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(strIv);
            using (FileStream fileStreamChipered = new FileStream(pathCypheredTextFile, FileMode.Create))
            using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC, Key = key, IV = iv })
            using (var encryptor = rijndaelManaged.CreateEncryptor())
            using (var cryptoStream = new CryptoStream(fileStreamChipered, encryptor, CryptoStreamMode.Write))
            using (FileStream fileStreamPlain = new FileStream(pathPlainTextFile, FileMode.OpenOrCreate))
            {
                int data;
                while ((data = fileStreamPlain.ReadByte()) != -1)
                {
                    cryptoStream.WriteByte((byte)data);
                }
                fileStreamPlain.Close();
                // Closing writes the padded final block into the ciphered file, so it must come
                // before that file closes.
                cryptoStream.Close();
                fileStreamChipered.Close();
            }
        }

        public static void DecryptFile(string strKey, string strIv, string pathCypheredTextFile, string pathPlainTextFile)
        {
            byte[] key = UTF8Encoding.UTF8.GetBytes(strKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(strIv);
            using (FileStream fileStreamPlainText = new FileStream(pathPlainTextFile, FileMode.Create))
            using (var rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC, Key = key, IV = iv })
            using (var decryptor = rijndaelManaged.CreateDecryptor())
            using (var cryptoStream = new CryptoStream(fileStreamPlainText , decryptor, CryptoStreamMode.Write))
            using (FileStream fileStreamParse = new FileStream(pathCypheredTextFile, FileMode.OpenOrCreate))
            {
                int data;
                while ((data = fileStreamParse.ReadByte()) != -1)
                {
                   cryptoStream.WriteByte((byte)data);
                }
                // Closing decrypts the last block and strips its padding before the plaintext file
                // closes.
                cryptoStream.Close();
                fileStreamParse.Close();
                fileStreamPlainText.Close();
            }
        }


        public static List<byte[]> GenerateAlgotihmInputs(string password)
        {
            List<byte[]> inputs = new List<byte[]>() ;
            // The salt is the password's own UTF-8 bytes, so the same password always yields the
            // same key and IV.
            Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(password));
            var key =keyDerivation.GetBytes(16) ;
            // Each GetBytes call continues the same derived stream, so the IV is the 16 bytes
            // after the key. Index 0 holds the key and index 1 the IV, as the password methods
            // read them.
            var iv = keyDerivation.GetBytes(16);
            inputs.Add(key);
            inputs.Add(iv);

            return inputs;

        }
    }
}
