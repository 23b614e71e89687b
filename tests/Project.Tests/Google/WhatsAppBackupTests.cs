using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Service.WhatsAppGoogleBackupDecrypt;
using Xunit;

namespace Project.Tests.Google
{
    public class WhatsAppBackupTests
    {
        // A crypt12 backup: 67-byte header with the IV at 51, AES-GCM data of the zlib stream,
        // then the 16-byte tag and 4 more bytes.
        internal static byte[] MakeCrypt12(byte[] key, byte[] plain)
        {
            var zipped = new MemoryStream();
            using (var zlib = new DeflaterOutputStream(zipped))
                zlib.Write(plain, 0, plain.Length);
            var data = zipped.ToArray();
            var header = new byte[67];
            new Random(1).NextBytes(header);
            var gcm = new GcmBlockCipher(new AesEngine());
            gcm.Init(true, new AeadParameters(new KeyParameter(key), 128, header.Skip(51).Take(16).ToArray()));
            var sealedData = new byte[gcm.GetOutputSize(data.Length)];
            gcm.DoFinal(sealedData, gcm.ProcessBytes(data, 0, data.Length, sealedData, 0));
            return header.Concat(sealedData).Concat(new byte[4]).ToArray();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Crypt12Backup_DecryptsOnlyWithItsKey(bool rightKey)
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                var keyFile = Enumerable.Range(0, 158).Select(p => (byte)p).ToArray();
                var plain = Encoding.ASCII.GetBytes("SQLite format 3\0" + new string('x', 5000));
                File.WriteAllBytes(Path.Combine(dir, "msgstore.db.crypt12"), MakeCrypt12(keyFile.Skip(126).ToArray(), plain));
                if (!rightKey)
                    keyFile[157] ^= 1;
                File.WriteAllBytes(Path.Combine(dir, "key"), keyFile);

                bool ok = new WhatsAppGoogleBackupDecryptClient().Decrypt(Path.Combine(dir, "key"), Path.Combine(dir, "msgstore.db.crypt12"), Path.Combine(dir, "msgstore.db"));

                Assert.Equal(rightKey, ok);
                Assert.Equal(rightKey, File.Exists(Path.Combine(dir, "msgstore.db")) && File.ReadAllBytes(Path.Combine(dir, "msgstore.db")).SequenceEqual(plain));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
