/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, and carries the
 * ciphertext as Base64 text. All state is static: a 32-byte key in AesKey, built from DefaultKey
 * either by the string constructor or by the first EncryptData or DecryptData call that finds
 * AesKey null. The public EncryptData and DecryptData wrappers load the key, call the private
 * AESEncrypt or AESDecrypt, and turn any exception into an empty result plus a trace warning.
 * Callers therefore get strings back, never exceptions.
 */
namespace Utilities.AES
{
    using Utilities.Exceptions;
    using System;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Text;

    public abstract class BaseAES
    {
        /// <summary>
        /// Public and static, so any code can replace it. EncryptData and DecryptData read it only
        /// while AesKey is null, so assigning this field alone does not rebuild a key that already
        /// exists.
        /// </summary>
        public static string DefaultKey = "<AES_DEFAULT_KEY>";

        private static byte[] _aesKey = null;
        
        /// <summary>
        /// Shared by every instance and every static call. Setting it directly skips the trimming
        /// and padding in ConvertPassKeyToByte, and AESEncrypt and AESDecrypt then throw unless the
        /// array is exactly 32 bytes.
        /// </summary>
        public static byte[] AesKey
        {
            get
            {
                return _aesKey;
            }

            set
            {
                _aesKey = value;
            }
        }

        /// <summary>
        /// Leaves AesKey untouched, so the key is built by the first EncryptData or DecryptData
        /// call.
        /// </summary>
        public BaseAES(){}
        public BaseAES(string defaultKey)
        {
            // A null or empty argument keeps the current DefaultKey, but the key bytes are rebuilt
            // from it either way. Because both fields are static, constructing any derived
            // instance changes the key for all callers.
            if (!string.IsNullOrEmpty(defaultKey))
            {
                DefaultKey = defaultKey;
            }

            ConvertPassKeyToByte(DefaultKey);
        }

        /// <summary>
        /// Derives the 32-byte key from a string, and leaves AesKey as it was for null or empty
        /// input. Above 32 characters, the first 32 characters are UTF-8 encoded. Otherwise the
        /// UTF-8 bytes fill the array from the start and the rest stays zero; for example, a
        /// 3-character ASCII key gives its 3 bytes followed by 29 zero bytes.
        /// </summary>
        private static void ConvertPassKeyToByte(string passKey)
        {
            if (string.IsNullOrEmpty(passKey))
            {
                return;
            }
            //将Key转换为字节数组，要求key长度为32
            if (passKey.Length > 32)
            {
                try
                {
                    // The result is 32 bytes only when those 32 characters are each one byte in
                    // UTF-8. Otherwise the array is longer, and the length check in AESEncrypt or
                    // AESDecrypt throws.
                    AesKey = Encoding.UTF8.GetBytes(passKey.Substring(0, 32));
                }
                catch (Exception)
                {
                    AesKey = null;
                }
            }
            else
            {
                AesKey = new byte[32];
                try
                {
                    byte[] buffer = Encoding.UTF8.GetBytes(passKey);
                    // Copies at most 32 bytes. A short string whose UTF-8 form is longer, such as
                    // 20 three-byte characters (60 bytes), is cut to its first 32 bytes, possibly
                    // in the middle of a character.
                    for (int i = 0; i < 32; i++)
                    {
                        if (i < buffer.Length)
                        {
                            AesKey[i] = buffer[i];
                        }
                        else
                        {
                            AesKey[i] = 0;
                        }
                    }
                }
                catch (Exception)
                {
                    AesKey = null;
                }

            }
        }
        /// <summary>
        /// The key and input checks run before the try, so a missing key, a key that is not 32
        /// bytes, or null or empty text throws to the caller instead of giving null.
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

            if (string.IsNullOrEmpty(toEncrypt))
            {
                throw new Exception("AES Encrypt Content Is Null.");
            }

            RijndaelManaged aesEncryption = new RijndaelManaged();

            aesEncryption.Key = AesKey;
            // Each 16-byte block is encrypted on its own with no IV, so the same text under the
            // same key always gives the same Base64 string. For example, the one-byte text "0"
            // pads to one 16-byte block and encodes as 24 Base64 characters.
            aesEncryption.Mode = CipherMode.ECB;
            aesEncryption.Padding = PaddingMode.PKCS7;
            try
            {
                byte[] plainText = Encoding.UTF8.GetBytes(toEncrypt);

                byte[] encrypt = aesEncryption.CreateEncryptor().TransformFinalBlock(plainText, 0, plainText.Length);

                result = Convert.ToBase64String(encrypt, 0, encrypt.Length);
            }
            catch (Exception)
            {
                // A failure during encryption returns null, while AESDecrypt returns an empty
                // string on failure.
                result = null;
            }


            return result;
        }

        /// <summary>
        /// Mirrors AESEncrypt: the same key and input checks outside the try, then Base64 decoding,
        /// decryption, and reading the bytes as UTF-8.
        /// </summary>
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

            if (string.IsNullOrEmpty(toDecrypt))
            {
                throw new Exception("AES Decrypt Content Is Null.");
            }
            RijndaelManaged aesEncryption = new RijndaelManaged();

            aesEncryption.Key = AesKey;
            aesEncryption.Mode = CipherMode.ECB;
            aesEncryption.Padding = PaddingMode.PKCS7;
            try
            {

                byte[] plainText = Convert.FromBase64String(toDecrypt);

                byte[] encrypt = aesEncryption.CreateDecryptor().TransformFinalBlock(plainText, 0, plainText.Length);

                result = Encoding.UTF8.GetString(encrypt);
            }
            catch (Exception)
            {
            }

            // Bad Base64, a wrong key or broken padding leaves result as the empty string set at
            // the start. Such a failure cannot be told apart from an empty plaintext.
            return result;
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="plainStr"></param>
        /// <returns></returns>
        public static string EncryptData(string plainStr)
        {
            // Returns empty text when no key can be built, or when AESEncrypt throws, for example
            // on null or empty plainStr. Returns null when the encryption step inside AESEncrypt
            // fails.
            string regresult = string.Empty;
            try
            {
                if (AesKey == null)
                {
                    // Loads the key from DefaultKey on first use. The second null check covers an
                    // empty DefaultKey and a failed conversion, since both leave AesKey null.
                    ConvertPassKeyToByte(DefaultKey);
                }

                if (AesKey == null)
                {
                    return regresult;
                }
                regresult = AESEncrypt(plainStr);
            }
            catch (Exception e)
            {
                Trace.TraceWarning("Encrypt Exception:" + e.Message);
            }

            return regresult;
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="encryptStr"></param>
        /// <returns></returns>
        public static string DecryptData(string encryptStr)
        {
            // Empty input returns at once, before any key is loaded, so it never logs a warning.
            if (string.IsNullOrEmpty(encryptStr))
            {
                return "";
            }
            string regresult = string.Empty;
            try
            {
                if (AesKey == null)
                {
                    ConvertPassKeyToByte(DefaultKey);
                }

                if (AesKey == null)
                {
                    return regresult;
                }

                // Only the key and input checks in AESDecrypt can throw to the catch below.
                // Decryption failures never get here, because AESDecrypt catches them itself and
                // returns empty.
                regresult = AESDecrypt(encryptStr);
            }
            catch (Exception e)
            {
                Trace.TraceWarning("Decrypt Exception:" + e.Message);
            }

            return regresult;
        }
    }
}
