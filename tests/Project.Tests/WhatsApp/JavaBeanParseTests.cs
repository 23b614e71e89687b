using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using calriVio.Service.WhatsApp.JavaBeanParse;
using Xunit;

namespace Project.Tests.WhatsApp
{
    /// <summary>Writes what java.io.ObjectOutputStream writes, for the few type codes the tests need.</summary>
    internal class JavaStream
    {
        private readonly List<byte> _b = new List<byte> { 0xAC, 0xED, 0, 5 };

        public byte[] Bytes => _b.ToArray();
        public JavaStream Raw(params int[] bytes) { _b.AddRange(bytes.Select(p => (byte)p)); return this; }
        public JavaStream Utf(string s) { var u = Encoding.UTF8.GetBytes(s); return Raw(u.Length >> 8, u.Length).Raw(u.Select(p => (int)p).ToArray()); }
        public JavaStream Int(int v) => Raw(v >> 24, v >> 16, v >> 8, v);
        public JavaStream Float(float v) => Raw(Enumerable.Reverse(BitConverter.GetBytes(v)).Select(p => (int)p).ToArray());
        public JavaStream Str(string s) => s == null ? Raw(0x70) : Raw(0x74).Utf(s);

        /// <summary>Fields are "T name"; L fields named file are java.io.File, other L fields String, [ fields byte[].</summary>
        public JavaStream Class(string name, int flags, params string[] fields)
        {
            Raw(0x73, 0x72).Utf(name).Raw(0, 0, 0, 0, 0, 0, 0, 1, flags, 0, fields.Length);
            foreach (var f in fields)
            {
                Raw(f[0]).Utf(f.Substring(2));
                if (f[0] == 'L' || f[0] == '[')
                    Str(f[0] == '[' ? "[B" : f.Substring(2) == "file" ? "Ljava/io/File;" : "Ljava/lang/String;");
            }
            return Raw(0x78, 0x70);
        }

        public JavaStream File(string path) => Class("java.io.File", 0x03, "L path").Str(path).Raw(0x77, 2, 0, '/', 0x78);

        /// <summary>A com.whatsapp.MediaData with every field the backup reads.</summary>
        public static byte[] MediaData(string path, string jobUuid, long size) =>
            new JavaStream().Class("com.whatsapp.MediaData", 0x02, "Z autodownloadRetryEnabled", "J fileSize", "I gifAttribution",
                    "Z hasStreamingSidecar", "I height", "J progress", "Z showDownloadedBytes", "F thumbnailHeightWidthRatio",
                    "Z transcoded", "Z transferred", "I width", "[ cipherKey", "L directPath", "L file", "[ hmacKey", "[ iv",
                    "L mediaJobUuid", "[ mediaKey")
                .Raw(0).Int((int)(size >> 32)).Int((int)size).Int(0).Raw(0).Int(480).Int(0).Int(100).Raw(0).Float(1.5f).Raw(0, 1).Int(640)
                .Raw(0x70).Str(null).File(path).Raw(0x70, 0x70).Str(jobUuid).Raw(0x70).Bytes;
    }

    public class JavaBeanParseTests
    {
        [Fact]
        public void ArrayListOfVcardsGivesItsElementsAsData()
        {
            var bytes = new JavaStream().Class("java.util.ArrayList", 0x03, "I size").Int(2).Raw(0x77, 4).Int(2)
                .Str("BEGIN:VCARD\nFN:Ann\nEND:VCARD").Str("BEGIN:VCARD\nFN:Bo\nEND:VCARD").Raw(0x78).Bytes;

            var bean = new ParseJavaBean(bytes).execute();

            Assert.Equal("java.util.ArrayList", bean.name);
            Assert.Equal(2, bean.fieIds.Single(p => p.name == "size").data);
            Assert.Equal(new object[] { "BEGIN:VCARD\nFN:Ann\nEND:VCARD", "BEGIN:VCARD\nFN:Bo\nEND:VCARD" }, (List<object>)bean.data);
        }
    }
}
