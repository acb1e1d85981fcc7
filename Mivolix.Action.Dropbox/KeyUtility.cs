/*
 * Encrypts strings with DES to Base64 and decrypts them back, and writes XML elements whose text
 * is encrypted when that succeeds. Both directions turn the key string into UTF-8 bytes and fold
 * them with ResizeBytesArray to the DES key and IV sizes, using the same bytes for both. So
 * decryption matches only when given the same key string. EncryptString hands its work to
 * EncryptBytes, DecryptString hands its work to DecryptFromStream, and WriteEncodeTextToXml calls
 * EncryptString and falls back to the original text on failure.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Mivolix.Action.Dropbox
{
    /// <summary>
    /// 用於加解密的工具類別
    /// </summary>
    internal static class KeyUtility
    {
        /// <summary>
        /// 加密字串(字串常數長度受限於8位元)
        /// </summary>
        /// <param name="text">欲加密的字串</param>
        /// <param name="key">用於加密的密鑰</param>
        /// <returns>密文字串</returns>
        public static string EncryptString(string text, string key)
        {
            //判斷字元並非ASCII code時，讀取Unicode格式並取得其byte陣列
            byte[] inputByteArray = Encoding.UTF8.GetBytes(text);

            //產生加密用加解密服務供應程式
            using (var des = new DESCryptoServiceProvider())
            {
                //取得密鑰
                byte[] keyByteArray = Encoding.UTF8.GetBytes(key);
                // DES uses 8 bytes for both the key and the IV. For example, the key "abc" becomes
                // 61 62 63 followed by five zero bytes, and that array serves as both.
                des.Key = ResizeBytesArray(keyByteArray, des.Key.Length);
                des.IV = ResizeBytesArray(keyByteArray, des.IV.Length);

                try
                {
                    // Only an ArgumentException from the encryption is turned into a
                    // CryptographicException; the key setup above sits outside this try.
                    return EncryptBytes(inputByteArray, des);
                }
                catch (ArgumentException)
                {
                    throw new CryptographicException();
                }
            }
        }

        /// <summary>
        /// 執行字串加密
        /// </summary>
        /// <param name="bytesIn">欲加密字串的Byte陣列</param>
        /// <param name="des">用於加密字串的DES物件</param>
        /// <returns>加密字串後的密文字串</returns>
        private static string EncryptBytes(byte[] bytesIn, DESCryptoServiceProvider des)
        {
            // Disposing the CryptoStream also closes this stream, but ToArray still returns the
            // collected bytes afterwards.
            using (var ms = new MemoryStream())
            {
                //開始加密動作
                using (ICryptoTransform desEncrypt = des.CreateEncryptor())
                {
                    using (var cs = new CryptoStream(ms, desEncrypt, CryptoStreamMode.Write))
                    {
                        cs.Write(bytesIn, 0, bytesIn.Length);
                        // This writes the final padded block, so the output is a multiple of 8
                        // bytes. For example, 5 input bytes give 8 output bytes (12 Base64
                        // characters), and 8 input bytes give 16 (24 characters).
                        cs.FlushFinalBlock();
                    }

                    //取得密文並返回，其中加密字串為Byte格式
                    byte[] bytesOut = ms.ToArray();
                    return Convert.ToBase64String(bytesOut);
                }
            }
        }

        /// <summary>
        /// 解密字串(字串常數長度受限於8位元)
        /// </summary>
        /// <param name="text">欲解密的字串</param>
        /// <param name="key">用於解密的密鑰</param>
        /// <returns>解密完成的字串</returns>
        public static string DecryptString(string text, string key)
        {
            //產生解密用加解密服務供應程式
            using (var des = new DESCryptoServiceProvider())
            {
                // Unlike EncryptString, the key setup is inside the try here.
                try
                {
                    //取得密鑰
                    byte[] keyByteArray = Encoding.UTF8.GetBytes(key);
                    des.Key = ResizeBytesArray(keyByteArray, des.Key.Length);
                    des.IV = ResizeBytesArray(keyByteArray, des.IV.Length);

                    //以下做法是將字串轉換成Base64格式做解密(避免字串中含有ASCII Code轉換成Byte的解密失敗的問題)

                    byte[] encryptedData = Convert.FromBase64String(text);
                    // Malformed Base64 raises a FormatException, which the ArgumentException catch
                    // below does not convert.
                    using (var ms = new MemoryStream(encryptedData))
                    {
                        return DecryptFromStream(des, ms);
                    }
                }
                catch (ArgumentException)
                {
                    throw new CryptographicException();
                }
            }
        }

        /// <summary>
        /// 執行字串解密
        /// </summary>
        /// <param name="des">用於解密字串的DES物件</param>
        /// <param name="msIn">用於解密資料來源的記憶體影像流</param>
        /// <returns>解密完成的字串</returns>
        private static string DecryptFromStream(DESCryptoServiceProvider des, MemoryStream msIn)
        {
            //解密並將密碼字串讀回到記憶體影像流中

            using (ICryptoTransform desDecrypt = des.CreateDecryptor())
            {
                // The stream is opened for reading, so bytes are decrypted as they are read. A
                // wrong key or bad padding shows up as an exception from ReadToEnd.
                using (var cs = new CryptoStream(msIn, desDecrypt, CryptoStreamMode.Read))
                {
                    // UTF-8 matches the encoding EncryptString used for the plaintext.
                    using (var reader = new StreamReader(cs, Encoding.UTF8))
                    {
                        //取得解密完成的字串
                        string text = reader.ReadToEnd();
                        return text;
                    }
                }
            }
        }

        /// <summary>
        /// 改變布陣列的大小(若少於規定值則填0；多於規定值則每次異或相同的數，並放置於陣列末端)
        /// </summary>
        /// <param name="bytes">欲異動的布陣列</param>
        /// <param name="newSize">異動後大小</param>
        /// <returns>異動後的Byte陣列</returns>
        private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            // Bytes not filled in by the branches below stay zero.
            var newBytes = new byte[newSize];
            // When the input is no longer than the target, it is copied from the start and the
            // remaining bytes stay zero.
            if (bytes.Length <= newSize)
            {
                //正常情況，當大於或等於byte[]長度時
                for (int i = 0; i < bytes.Length; i++)
                    newBytes[i] = bytes[i];
            }
            else
            {
                //不正常情況，當小於byte[]長度時
                int j = 0;
                // Longer input wraps around and is XORed in. For a 10-byte key into 8 bytes, bytes
                // 0 to 7 fill slots 0 to 7, then bytes 8 and 9 are XORed into slots 0 and 1.
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[j++] ^= bytes[i];
                    if (j >= newBytes.Length) j = 0;
                }
            }
            return newBytes;
        }

        public static void WriteEncodeTextToXml(XmlWriter writer, string elementName, string text, string keyword)
        {
            // Empty text is written as it is, without encryption.
            if (text.Length == 0)
            {
                writer.WriteElementString(elementName, text);
                return;
            }

            try
            {
                // The keyword serves as the DES key string, so reading the value back needs the
                // same keyword.
                string encodeWord = EncryptString(text, keyword);
                writer.WriteElementString(elementName, encodeWord);
            }
            catch (CryptographicException)
            {
                // If encryption fails, the original text is written unchanged in the same element.
                writer.WriteElementString(elementName, text);
            }
        }
    }
}
