/*
 * Encrypts and decrypts strings with AES under one process-wide key, producing Base64 ciphertext.
 * The key lives in the static AesKey and is built by SetAESPasswordKey. It is filled from
 * DefaultKey on the first public call that finds it null. IsRgbIVAES, also static, picks between a
 * Rijndael path using the fixed IV property and an ECB path with zero padding, so all callers
 * share one mode and text must be decrypted in the mode it was encrypted with. The public
 * overloads wrap the private ones and turn failures into empty strings or null, depending on
 * returnNull.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.EncryptAndDecrypt {
    /// <summary>
    /// AES加密解密
    /// </summary>
    public static class AESManage {

        /// <summary>
        /// Read only when AesKey is still null at the time of a public call; changing it later has
        /// no effect until AesKey is reset to null.
        /// </summary>
        public static string DefaultKey = "YOUR_DEFAULT_AES_KEY";
        //密钥
        private static byte[] _aesKey;
        /// <summary>
        /// Read on every public call, so switching it changes the mode for all later calls in the
        /// process.
        /// </summary>
        public static bool IsRgbIVAES { get => _isRgbIVAES; set => _isRgbIVAES = value; }
        /// <summary>
        /// Assigning directly skips the 32-byte padding of SetAESPasswordKey; the ECB path then
        /// rejects any length other than 32, and the IV path accepts only key lengths Rijndael
        /// allows.
        /// </summary>
        public static byte[] AesKey { get => _aesKey; set => _aesKey = value; }
        static bool _isRgbIVAES = false;
        /// <summary>
        /// Its UTF-8 bytes are the IV for every call on the IV path, so encryption and decryption
        /// must see the same text.
        /// </summary>
        static string IV { get => "L+\\~f4,Ir)b$=pkf"; }
        /// <summary>
        /// 设置密码字符串相关的字节，密码长度不止32字节，超出部分将被截取
        /// </summary>
        /// <param name="passKey">密码字符串</param>
        //设置密码字符串相关的字节，密码长度不止32字节，超出部分将被截取
        public static void SetAESPasswordKey(string passKey)
        {
            // A null or empty passKey leaves the current key unchanged.
            if ((string.IsNullOrEmpty(passKey)))
            {
                return;
            }

            // Over 32 characters, the first 32 are encoded as they are; if any are non-ASCII the
            // result exceeds 32 bytes, and ECB calls then fail their length check.
            if (passKey.Length > 32)
            {
                AesKey = UTF8Encoding.UTF8.GetBytes(passKey.Substring(0, 32));
                return;
            }

            //如果少于32字节，则高位补0
            byte[] pass = UTF8Encoding.UTF8.GetBytes(passKey);
            if ((pass != null))
            {
                AesKey = new byte[32];
                for (int i = 0; i <= 31; i++)
                {
                    if (i < pass.Length)
                    {
                        AesKey[i] = pass[i];
                    }
                    else
                    {
                        AesKey[i] = 0;
                    }

                }
            }
        }
        #region New Impl AES
        private static string AESRgbIVDecrypt(string encryptStr)
        {
            //AES
            byte[] rgbIV = Encoding.UTF8.GetBytes(IV);
            // Input that is not Base64 throws FormatException here; the public AESDecrypt catches
            // it and returns empty.
            byte[] inputByteArray = Convert.FromBase64String(encryptStr);
            string returnStr = null;
            Rijndael aes = Rijndael.Create();
            using (MemoryStream mStream = new MemoryStream())
            {
                using (CryptoStream cStream = new CryptoStream(mStream, aes.CreateDecryptor(AesKey, rgbIV), CryptoStreamMode.Write))
                {
                    cStream.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock processes the last block and removes padding before the
                    // buffer is read.
                    cStream.FlushFinalBlock();
                    returnStr = Encoding.UTF8.GetString(mStream.ToArray());
                }
            }
            aes.Clear();
            return returnStr;
        }

        private static string AESRgbIVEncrypt(string plainStr)
        {
            byte[] rgbIV = Encoding.UTF8.GetBytes(IV);
            byte[] inputByteArray = Encoding.UTF8.GetBytes(plainStr);
            string returnStr = null;
            // Rijndael.Create defaults to CBC with PKCS7 padding, so the output is a whole number
            // of 16-byte blocks: 5 bytes of text become 16.
            Rijndael aes = Rijndael.Create();
            using (MemoryStream mStream = new MemoryStream())
            {
                using (CryptoStream cStream = new CryptoStream(mStream, aes.CreateEncryptor(AesKey, rgbIV), CryptoStreamMode.Write))
                {
                    cStream.Write(inputByteArray, 0, inputByteArray.Length);
                    cStream.FlushFinalBlock();
                    returnStr = Convert.ToBase64String(mStream.ToArray());
                }
            }

            aes.Clear();
            return returnStr;
        }
        /// <summary>
        /// Validation failures throw, while failures inside the transform are traced and return
        /// null; the public overload handles both.
        /// </summary>
        private static string AESEncrypt(string toEncrypt)
        {
            string result = "";

            if (AesKey == null)
            {
                throw new Exception("AES Encrypt Key Is Null.");
            }
            if (AesKey.Length != 32)
            {
                throw new Exception("AES Encrypt Key Is Invalid.");
            }
            if (String.IsNullOrEmpty(toEncrypt))
            {
                throw new Exception("AES Encrypt Content Is Null.");
            }

            // ECB with zero padding: 20 bytes of UTF-8 become 32, the last 12 being zeros, while
            // input already a multiple of 16 gets no padding.
            var rDel = new RijndaelManaged();
            rDel.Key = AesKey;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.Zeros;

            try
            {

                var tmp = Encoding.UTF8.GetBytes(toEncrypt);
                var cTransform = rDel.CreateEncryptor();
                var resultArray = cTransform.TransformFinalBlock(tmp, 0, tmp.Length);
                result = System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                Trace.TraceError("AESEncrypt failed:" + ex.Message);
                result = null;
            }
            return result;
        }

        private static string AESDecrypt(string toDecrypt)
        {
            string result = "";
            if (AesKey == null)
            {
                throw new Exception("AES Decrypt Key Is Null.");
            }
            if (AesKey.Length != 32)
            {
                throw new Exception("AES Decrypt Key Is Invalid.");
            }
            if (String.IsNullOrEmpty(toDecrypt))
            {
                throw new Exception("AES Decrypt Content Is Null.");
            }
            var rDel = new RijndaelManaged();
            rDel.Key = AesKey;
            rDel.Mode = CipherMode.ECB;
            // PaddingMode.None keeps the zeros added on encryption, and the public AESDecrypt
            // strips them. Input that is not a multiple of 16 bytes makes TransformFinalBlock
            // throw, which is traced and gives "".
            rDel.Padding = PaddingMode.None;
            try
            {
                byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
                var cTransform = rDel.CreateDecryptor();
                var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                result = Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                Trace.TraceError("AESDecrypt failed:" + ex.Message);
                result = "";
            }
            return result;
        }

        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="plainStr">需要加密的字符串</param>
        /// <returns>返回加密后的字符串</returns>
        public static string AESEncrypt(string plainStr, bool returnNull = false)
        {
            string strRes = "";
            try
            {
                // The key is filled lazily and then stays until it is replaced.
                if (AesKey == null)
                {
                    SetAESPasswordKey(DefaultKey);
                }
                if (IsRgbIVAES)
                {
                    strRes = AESRgbIVEncrypt(plainStr);
                }
                else
                {
                    // This binds to the private one-argument overload, since C# prefers a
                    // candidate that needs no default arguments.
                    strRes = AESEncrypt(plainStr);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("AESEncrypt failed:" + e.Message);
                strRes = "";
            }
            // With returnNull false a null becomes empty, so callers see "" for every failure;
            // with true, a failed transform on the ECB path returns null.
            if (!returnNull)
            {
                return strRes == null ? string.Empty : strRes;
            }
            return strRes;
        }

        /// <summary>
        /// AES解密
        /// </summary> 
        /// <param name="encryptStr">需要解密的字符串</param>
        /// <returns>返回解密后的字符串</returns>

        public static string AESDecrypt(string encryptStr, bool returnNull = false)
        {
            // Empty input returns before any key is set up.
            if (string.IsNullOrEmpty(encryptStr))
            {
                return returnNull ? null : string.Empty;
            }
            string strRes = "";
            try
            {
                if (AesKey == null)
                {
                    SetAESPasswordKey(DefaultKey);
                }
                if (IsRgbIVAES)
                {
                    strRes = AESRgbIVDecrypt(encryptStr);
                }
                else
                {
                    strRes = AESDecrypt(encryptStr);
                }

                if (!string.IsNullOrEmpty(strRes))
                {
                    // Removes every '\0' wherever it occurs, which clears the zero padding left by
                    // the ECB path.
                    strRes = strRes.Replace("\0", "");
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("AESDecrypt failed:" + e.Message);
                strRes = "";
            }
            if (!returnNull)
            {
                return strRes == null ? string.Empty : strRes;
            }
            return strRes;
        }
        #endregion
    }
}
