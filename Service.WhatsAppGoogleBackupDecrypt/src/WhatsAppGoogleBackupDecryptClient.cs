using System;
using System.Diagnostics;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace Service.WhatsAppGoogleBackupDecrypt
{
    /// <summary>
    /// Reads the backup file format: AES-256-GCM over a zlib stream of the database. The key is
    /// the last 32 bytes of the key file; the header holds the IV (bytes 51-66 for crypt12,
    /// 67-82 for crypt14), then come the data and a trailer that starts with the 16-byte tag
    /// (crypt12: 20-byte trailer from data offset 67; crypt14: 32-byte trailer from offset 191).
    /// </summary>
    public class WhatsAppGoogleBackupDecryptClient : IWhatsAppGoogleBackupDecrypt
    {
        public bool Decrypt(string keyPath, string cryptPath, string outputPath)
        {
            try
            {
                byte[] keyFile = File.ReadAllBytes(keyPath);
                byte[] crypt = File.ReadAllBytes(cryptPath);
                bool crypt14 = cryptPath.EndsWith("14", StringComparison.Ordinal);
                int ivOffset = crypt14 ? 67 : 51;
                int dataOffset = crypt14 ? 191 : 67;
                int trailer = crypt14 ? 32 : 20;

                byte[] key = new byte[32];
                Array.Copy(keyFile, keyFile.Length - 32, key, 0, 32);
                byte[] iv = new byte[16];
                Array.Copy(crypt, ivOffset, iv, 0, 16);

                // GCM takes the tag right after the data.
                int dataLength = crypt.Length - dataOffset - trailer + 16;
                var gcm = new GcmBlockCipher(new AesEngine());
                gcm.Init(false, new AeadParameters(new KeyParameter(key), 128, iv));
                byte[] compressed = new byte[gcm.GetOutputSize(dataLength)];
                int length = gcm.ProcessBytes(crypt, dataOffset, dataLength, compressed, 0);
                length += gcm.DoFinal(compressed, length);

                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputPath)));
                using (var input = new InflaterInputStream(new MemoryStream(compressed, 0, length)))
                using (var output = File.Create(outputPath))
                {
                    input.CopyTo(output);
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.TraceWarning("Decrypt <" + cryptPath + "> failed: " + e.Message);
                return false;
            }
        }
    }
}
