using System.Security.Cryptography;
namespace Utilities.AES
{
    /// <summary>
    /// Holds one cipher instance whose mode and padding are reset on every call, so an instance
    /// should not be used from several threads at once.
    /// </summary>
    public class AES_Tool
    {
        /// <summary>
        /// Sixteen bytes, the AES block size that an IV must match.
        /// </summary>
        public static byte[] ZERO_IV = new byte[16];

        /// <summary>
        /// 全局变量
        /// </summary>
        private RijndaelManaged aes_global;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">加密key</param>
        /// <param name="iv">加密iv</param>
        public AES_Tool(byte[] key, byte[] iv)
        {
            // These setters throw CryptographicException unless the key is 16, 24 or 32 bytes and
            // the IV is 16 bytes.
            aes_global = new RijndaelManaged();
            aes_global.Key = key;  //加密key
            aes_global.IV = iv; //加密iv
        }


        /// <summary>
        /// 进行AES cbc加密，byte数组
        /// </summary>
        /// <param name="bsFile"></param>要加密的bytes
        /// <param name="leng"></param>因为采取的是NoPadding填充模式所以leng其实没用
        /// <returns></returns>返回结果
        public byte[] EncryptCBC(byte[] bsFile, int leng = 0)
        {
            //设置模式和填充模式
            aes_global.Mode = CipherMode.CBC;
            // With no padding, bsFile.Length must be a multiple of 16, and the output has the same
            // length. The leng parameter is ignored.
            aes_global.Padding = PaddingMode.None;
            //进行加密
            return aes_global.CreateEncryptor().TransformFinalBlock(bsFile, 0, bsFile.Length);
        }

        /// <summary>
        /// 进行AES cbc解密，byte数组
        /// </summary>
        /// <param name="bsFile"></param>要解密的bytes
        /// <param name="leng"></param>因为采取的是NoPadding填充模式所以leng其实没用
        /// <returns></returns>返回结果
        public byte[] DecryptCBC(byte[] bsFile, int leng = 0)
        {
            //设置模式和填充模式
            aes_global.Mode = CipherMode.CBC;
            // Input must be a multiple of 16 bytes. Any padding the sender added stays in the
            // result.
            aes_global.Padding = PaddingMode.None;

            //进行解密
            return aes_global.CreateDecryptor().TransformFinalBlock(bsFile, 0, bsFile.Length);
        }

    }
}
