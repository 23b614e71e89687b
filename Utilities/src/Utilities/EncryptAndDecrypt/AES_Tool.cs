/*
 * Runs raw AES-CBC over byte arrays with no padding, using a key and IV fixed at construction.
 * Each call sets the mode and padding on the shared RijndaelManaged instance and builds a fresh
 * transform, so chaining restarts from the IV every time and identical inputs give identical
 * outputs.
 */
using System.Security.Cryptography;

namespace Utilities.EncryptAndDecrypt
{
  public  class AES_Tool
    {
        /// <summary>
        /// key must be 16, 24 or 32 bytes and iv 16 bytes, or the setters throw
        /// CryptographicException.
        /// </summary>
        public AES_Tool(byte[] key, byte[] iv)
        {
            this.aes_global = new  RijndaelManaged();

            this.aes_global.Key = key;
            this.aes_global.IV = iv;
        }
        /// <summary>
        /// Sixteen bytes, one AES block, which is the length the constructor's iv must have.
        /// </summary>
        public static byte[] ZERO_IV = new byte[16];

        public byte[] EncryptCBC(byte[] bsFile, int leng = 0)
        {
            this.aes_global.Mode = CipherMode.CBC;
            // With no padding, the input length must be a multiple of 16 bytes, or
            // TransformFinalBlock throws, so callers must pass whole blocks.
            this.aes_global.Padding = PaddingMode.None;

            byte[] bsDest = this.aes_global.CreateEncryptor().TransformFinalBlock(bsFile, 0, bsFile.Length);
            return bsDest;
        }
        public byte[] DecryptCBC(byte[] bsFile, int leng = 0)
        {
            this.aes_global.Mode = CipherMode.CBC;
            // The output has the same length as the input, since no padding is removed.
            this.aes_global.Padding = PaddingMode.None;

            byte[] bsDest = this.aes_global.CreateDecryptor().TransformFinalBlock(bsFile, 0, bsFile.Length);
            return bsDest;
        }

        private RijndaelManaged aes_global;
    }
}
