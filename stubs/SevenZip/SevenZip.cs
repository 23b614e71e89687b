// Stands in for SevenZipSharp (namespace SevenZip): only the members Utilities.ZIP.FolderToPackTool calls.
// The archive work is handed to SharpCompress (writes zip, tar and gzip; reads every format it knows).
using System;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;

namespace SevenZip
{
    public enum OutArchiveFormat { SevenZip, Zip, GZip, BZip2, Tar, XZ }

    public enum InArchiveFormat { Tar }

    public enum CompressionLevel { High }

    public sealed class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(byte percentDone) { PercentDone = percentDone; }

        public byte PercentDone { get; }
    }

    public class SevenZipCompressor
    {
        public OutArchiveFormat ArchiveFormat { get; set; } = OutArchiveFormat.SevenZip;

        public CompressionLevel CompressionLevel { get; set; }

        public event EventHandler<ProgressEventArgs> Compressing;

        public event EventHandler<EventArgs> CompressionFinished;

        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            Write(archiveName, fileFullNames.Select(f => Tuple.Create(Path.GetFileName(f), f)).ToArray());
        }

        public void CompressDirectory(string directory, string archiveName)
        {
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Select(f => Tuple.Create(f.Substring(root.Length + 1).Replace('\\', '/'), f)).ToArray();
            Write(archiveName, files);
        }

        private void Write(string archiveName, Tuple<string, string>[] entries)
        {
            ArchiveType type;
            CompressionType compression;
            switch (ArchiveFormat)
            {
                case OutArchiveFormat.Zip: type = ArchiveType.Zip; compression = CompressionType.Deflate; break;
                case OutArchiveFormat.Tar: type = ArchiveType.Tar; compression = CompressionType.None; break;
                case OutArchiveFormat.GZip: type = ArchiveType.GZip; compression = CompressionType.GZip; break;
                default: throw new NotSupportedException("Writing " + ArchiveFormat + " archives is not supported.");
            }
            using (Stream output = File.Create(archiveName))
            using (IWriter writer = WriterFactory.Open(output, type, new WriterOptions(compression)))
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    writer.Write(entries[i].Item1, new FileInfo(entries[i].Item2));
                    Compressing?.Invoke(this, new ProgressEventArgs((byte)((i + 1) * 100 / entries.Length)));
                }
            }
            CompressionFinished?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SevenZipExtractor : IDisposable
    {
        private readonly IArchive _archive;

        public SevenZipExtractor(string archiveFullName, InArchiveFormat format)
        {
            _archive = ArchiveFactory.Open(archiveFullName, new ReaderOptions());
        }

        public event EventHandler<ProgressEventArgs> Extracting;

        public event EventHandler<EventArgs> ExtractionFinished;

        public void ExtractArchive(string directory)
        {
            Directory.CreateDirectory(directory);
            var entries = _archive.Entries.Where(e => !e.IsDirectory).ToList();
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].WriteToDirectory(directory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                Extracting?.Invoke(this, new ProgressEventArgs((byte)((i + 1) * 100 / entries.Count)));
            }
            ExtractionFinished?.Invoke(this, EventArgs.Empty);
        }

        public void ExtractFile(string fileName, Stream stream)
        {
            var entry = _archive.Entries.FirstOrDefault(e => !e.IsDirectory && e.Key.Replace('\\', '/') == fileName.Replace('\\', '/'));
            if (entry == null)
                throw new ArgumentOutOfRangeException(nameof(fileName), "The archive holds no file " + fileName + ".");
            entry.WriteTo(stream, null);
            ExtractionFinished?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _archive.Dispose();
        }
    }
}
