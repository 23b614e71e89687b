/*
 * Encrypts and decrypts strings with AES and exchanges ciphertext as Base64, using one key and one
 * mode flag held in static fields that every caller shares. The public AESEncrypt and AESDecrypt
 * overloads first fill the key from DefaultKey through SetAESPasswordKey if none was set. They
 * then route by IsRgbIVAES to one of two paths: CBC with the fixed IV and PKCS7 padding, or ECB
 * with zero padding. Both public overloads log failures through Trace and return a string instead
 * of throwing. Encryption and decryption must use the same key and IsRgbIVAES setting, because the
 * two paths produce ciphertexts that cannot be read by each other.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.AES
{
    public static class AESManage
    {
        /// <summary>
        /// False by default, which selects the ECB path. The flag is read on every public call, so
        /// changing it switches the format for all later calls.
        /// </summary>
        private static bool _isRgbIVAES = false;

        public static bool IsRgbIVAES
        {
            get
            {
                return _isRgbIVAES;
            }
            set
            {
                _isRgbIVAES = value;
            }
        }

        /// <summary>
        /// AES key default
        /// </summary>
        public static string DefaultKey = "YOUR_AES_DEFAULT_KEY";

        /// <summary>
        /// Null until set. The public methods fill it from DefaultKey on first use, and the ECB
        /// path accepts only exactly 32 bytes (AES-256).
        /// </summary>
        private static byte[] _aesKey;

        /// <summary>
        /// AES key
        /// </summary>
        public static byte[] AesKey
        {
            get { return _aesKey; }
            set
            {
                _aesKey = value;
            }
        }

        /// <summary>
        /// AES IV (RgbIV)
        /// </summary>
        private static string IV
        {
            // Its UTF-8 bytes become the IV of the CBC path, so they must encode to 16 bytes to
            // match Rijndael's default 128-bit block.
            get { return "YOUR_AES_IV_16CH"; }
        }

        /// <summary>
        /// 设置AES密钥，键值不能大于32位
        /// </summary>
        /// <param name="passKey">AES密钥</param>
        public static void SetAESPasswordKey(string passKey)
        {
            // Null or empty input leaves any earlier key in place.
            if (string.IsNullOrEmpty(passKey))
            {
                return;
            }
            // Length counts characters, not bytes, so a longer key keeps only its first 32
            // characters before encoding.
            if (passKey.Length > 32)
            {
                AesKey = Encoding.UTF8.GetBytes(passKey.Substring(0, 32));
            }
            else
            {
                var temAesKey = Encoding.UTF8.GetBytes(passKey);
                if (temAesKey != null)
                {
                    // Shorter keys are copied into a 32-byte buffer with the rest zero-filled. For
                    // example, "abc" gives 3 key bytes followed by 29 zeros, and bytes past 32 are
                    // dropped when multi-byte characters encode longer.
                    AesKey = new byte[32];
                    for (var i = 0; i < 32; i++)
                    {
                        if (i < temAesKey.Length)
                        {
                            AesKey[i] = temAesKey[i];
                        }
                        else
                        {
                            AesKey[i] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>        
        /// AES解密(rgbIV算法)            
        /// </summary>        
        /// <param name="encryptStr"></param>        
        /// <returns></returns>  
        private static string AESRgbIVDecrypt(string encryptStr)
        {
            // The IV string's bytes serve only as the IV; AesKey is the cipher key.
            var rgbKey = Encoding.UTF8.GetBytes(IV);
            var rgbIV = rgbKey;
            var DEStream = Convert.FromBase64String(encryptStr);
            string _plainStr = null;

            // Rijndael.Create defaults to CBC with PKCS7 padding, which AESRgbIVEncrypt also
            // relies on, so the padding is removed during decryption.
            var Aes = Rijndael.Create();
            using (var mStream = new MemoryStream())
            {
                using (var cStream = new CryptoStream(mStream, Aes.CreateDecryptor(AesKey, rgbIV), CryptoStreamMode.Write))
                {
                    cStream.Write(DEStream, 0, DEStream.Length);
                    // The final block is held back until FlushFinalBlock, so the plaintext must be
                    // read from mStream only after this call.
                    cStream.FlushFinalBlock();
                    _plainStr = Encoding.UTF8.GetString(mStream.ToArray());
                }
            }

            // Clear releases the key material held by the algorithm object.
            Aes.Clear();

            return _plainStr;
        }

        /// <summary>        
        /// AES加密(rgbIV算法)        
        /// </summary>        
        /// <param name="plainStr"></param>        
        /// <returns></returns>        
        private static string AESRgbIVEncrypt(string plainStr)
        {
            var rgbKey = Encoding.UTF8.GetBytes(IV);
            var rgbIV = rgbKey;
            var DEStream = Encoding.UTF8.GetBytes(plainStr);
            string _encryptStr = null;

            var Aes = Rijndael.Create();
            using (var mStream = new MemoryStream())
            {
                using (var cStream = new CryptoStream(mStream, Aes.CreateEncryptor(AesKey, rgbIV), CryptoStreamMode.Write))
                {
                    cStream.Write(DEStream, 0, DEStream.Length);
                    // The last padded block is written only on FlushFinalBlock, so the Base64
                    // encoding has to come after it.
                    cStream.FlushFinalBlock();
                    _encryptStr = Convert.ToBase64String(mStream.ToArray());
                }
            }

            Aes.Clear();
            return _encryptStr;
        }

        /// <summary> 
        /// AES加密字符串
        /// </summary> 
        /// <param name="toEncrypt">明文字符串</param> 
        /// <returns>密文字符串</returns> 
        private static string AESEncrypt(string toEncrypt)
        {
            // toDecrypt holds the Base64 ciphertext produced below.
            string toDecrypt = "";
            // These checks throw instead of returning; the public overload catches them and
            // returns an empty string.
            if (AesKey == null)
            {
                throw new Exception("AES Encrypt Key Is Null.");
            }
            if (AesKey.Length != 32)
            {
                throw new Exception("AES Encrypt Key Is Invalid.");
            }

            if (string.IsNullOrEmpty(toEncrypt))
            {
                throw new Exception("AES Encrypt Content Is Null.");
            }

            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Key = AesKey;
            // Zero padding fills the input with 0 bytes up to a multiple of 16. For example,
            // "hello" (5 bytes) becomes one 16-byte block with 11 zeros, while a 16-byte input
            // gets no extra block.
            rijndaelCipher.Mode = CipherMode.ECB;
            rijndaelCipher.Padding = PaddingMode.Zeros;

            try
            {
                var plainText = Encoding.UTF8.GetBytes(toEncrypt);
                var transform = rijndaelCipher.CreateEncryptor();
                byte[] cipherBytes = transform.TransformFinalBlock(plainText, 0, plainText.Length);
                toDecrypt = Convert.ToBase64String(cipherBytes, 0, cipherBytes.Length);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("AESEncrypt failed:" + e.Message);
                // This null reaches callers of the public overload only when they pass returnNull
                // as true.
                toDecrypt = null;
            }

            return toDecrypt;
        }

        /// <summary> 
        /// AES解密字符串
        /// </summary> 
        /// <param name="toDecrypt">解密字符串</param> 
        /// <returns>明文字符串</returns> 
        private static string AESDecrypt(string toDecrypt)
        {
            string toEncrypt = "";
            if (AesKey == null)
            {
                throw new Exception("AES Decrypt Key Is Null.");
            }
            if (AesKey.Length != 32)
            {
                throw new Exception("AES Decrypt Key Is Invalid.");
            }

            if (string.IsNullOrEmpty(toDecrypt))
            {
                throw new Exception("AES Decrypt Content Is Null.");
            }

            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Key = AesKey;
            rijndaelCipher.Mode = CipherMode.ECB;
            // No padding is removed here, so the zeros added by encryption stay in the string
            // until the public AESDecrypt strips them. The ciphertext length must be a multiple of
            // 16, or the transform throws.
            rijndaelCipher.Padding = PaddingMode.None;

            try
            {
                var encryptedData = Convert.FromBase64String(toDecrypt);
                var transform = rijndaelCipher.CreateDecryptor();
                byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);

                toEncrypt = Encoding.UTF8.GetString(plainText);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("AESDecrypt failed:" + e.Message);
                // Failures return an empty string, never null.
                toEncrypt = "";
            }

            return toEncrypt;
        }

        /// <summary>        
        /// AES加密        
        /// </summary>        
        /// <param name="plainStr"></param>         
        /// <returns></returns> 
        public static string AESEncrypt(string plainStr, bool returnNull)
        {
            string _encryptStr = "";

            try
            {
                if (AesKey == null)
                {
                    // Installs the default key on demand so calls work without SetAESPasswordKey;
                    // a key that was already set is kept.
                    SetAESPasswordKey(DefaultKey);
                }

                if (IsRgbIVAES)
                {
                    _encryptStr = AESRgbIVEncrypt(plainStr);
                }
                else
                {
                    _encryptStr = AESEncrypt(plainStr);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("AESEncrypt failed:" + e.Message);
                // Validation throws from the private methods, including empty input, end here as
                // an empty string.
                _encryptStr = "";
            }

            // With returnNull false a null result becomes empty; with it true, the null passes
            // through.
            return returnNull ? _encryptStr : (_encryptStr != null ? _encryptStr : string.Empty);
        }


        /// <summary>        
        /// AES解密        
        /// </summary>        
        /// <param name="encryptStr"></param>         
        /// <returns></returns>
        public static string AESDecrypt(string encryptStr, bool returnNull)
        {
            if (string.IsNullOrEmpty(encryptStr))
            {
                // Null or empty input returns null when returnNull is true and an empty string
                // otherwise, with no decryption attempted.
                return returnNull ? null : (string.IsNullOrEmpty(encryptStr) ? "" : encryptStr);
            }

            string _plainStr = "";

            try
            {
                if (AesKey == null)
                {
                    SetAESPasswordKey(DefaultKey);
                }

                if (IsRgbIVAES)
                {
                    _plainStr = AESRgbIVDecrypt(encryptStr);
                }
                else
                {
                    _plainStr = AESDecrypt(encryptStr);
                }

                if (!string.IsNullOrEmpty(_plainStr))
                {
                    // Removes every NUL character, which drops the ECB zero padding; NUL
                    // characters that were part of the original plaintext are removed as well.
                    _plainStr = _plainStr.Replace("\0", "");
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("AESDecrypt failed:" + e.Message);
                _plainStr = "";
            }

            return returnNull ? _plainStr : (_plainStr != null ? _plainStr : string.Empty);
        }
    }

}
