/*
 * Packs a file or folder into an archive and unpacks a whole archive or one entry, using the
 * SevenZip compressor and extractor. Each compressor or extractor made here has its progress and
 * completion events relayed to this object's Progress and Finished events, so a caller subscribes
 * once and receives percentages from any operation. A compression counts as successful when a file
 * exists at the target afterwards.
 */
using System;
using System.IO;
using Utilities.Exceptions;
using System.Diagnostics;
using Utilities.FileOperation;
using SevenZip;

namespace Utilities.ZIP
{
    public class FolderToPackTool
    {
        public event Action<double> Progress;

        public event Action Finished;

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="operation"></param>
        /// <returns>压缩是否成功</returns>
        public bool CompressFile(string source, string target, OperationOutType operation = OperationOutType.Tar)
        {
            var sevenZipCompressor = CreateSevenZipCompressor();
            // The integer value of the OperationOutType member is reused as an OutArchiveFormat,
            // so both enums must give each format the same number or a different archive type is
            // written.
            sevenZipCompressor.ArchiveFormat = (OutArchiveFormat)operation.GetHashCode();//压缩格式...
            sevenZipCompressor.CompressionLevel = CompressionLevel.High;//压缩等级
            sevenZipCompressor.CompressFiles(target, source);

            // The result is true when a file is present at the target once CompressFiles returns.
            return File.Exists(target);
        }

        public bool CompressFolder(string sourcePath, string savePath, OperationOutType operation = OperationOutType.Tar)
        {
            var sevenZipCompressor = CreateSevenZipCompressor();
            sevenZipCompressor.ArchiveFormat = (OutArchiveFormat)operation.GetHashCode(); ;//压缩格式...
            sevenZipCompressor.CompressionLevel = CompressionLevel.High;//压缩等级
            sevenZipCompressor.CompressDirectory(sourcePath, savePath);

            return File.Exists(savePath);
        }

        /// <summary>
        /// Each call builds a fresh compressor with both handlers attached, and the handlers pass
        /// PercentDone and completion on unchanged.
        /// </summary>
        private SevenZipCompressor CreateSevenZipCompressor()
        {
            var sevenZipCompressor = new SevenZipCompressor();
            sevenZipCompressor.Compressing += SevenZipCompressor_Compressing;
            sevenZipCompressor.CompressionFinished += SevenZipCompressor_CompressionFinished;

            return sevenZipCompressor;
        }

        private void SevenZipCompressor_Compressing(object sender, ProgressEventArgs e)
        {
            this.Progress?.Invoke(e.PercentDone);
        }

        private void SevenZipCompressor_CompressionFinished(object sender, EventArgs e)
        {
            this.Finished?.Invoke();
        }


        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="toFoler"></param>
        public void Extration(string sourcePath, string toFoler, OperationInType operation = OperationInType.Tar)
        {
            // As with compression, the OperationInType value is reused as the InArchiveFormat
            // number. The extractor is disposed once ExtractArchive returns.
            SevenZipExtractor extration = new SevenZipExtractor(sourcePath, (InArchiveFormat)operation.GetHashCode());
            extration.Extracting += SevenZipCompressor_Extracting;
            extration.ExtractionFinished += SevenZipCompressor_ExtractionFinished;
            extration.ExtractArchive(toFoler);
            extration.Dispose();
        }

        public void ExtrationSignleFile(string sourcePath, string fileName, string toFolderPath)
        {
            // Single-file extraction always opens the archive as Tar.
            SevenZipExtractor extration = new SevenZipExtractor(sourcePath, InArchiveFormat.Tar);
            extration.Extracting += SevenZipCompressor_Extracting;
            extration.ExtractionFinished += SevenZipCompressor_ExtractionFinished;
            // With a stream, the named entry is written into it. With null, nothing is extracted
            // and Finished is raised directly, so listeners still see an end. Errors reach the
            // second callback and are only traced.
            FileTool.CreateFile(toFolderPath, (fileStream) =>
            {
                if (fileStream != null)
                    extration.ExtractFile(fileName, fileStream);
                else
                    this.Finished?.Invoke();
            }, (error) =>
            {
                Trace.TraceError(string.Format("extration <{0}> of <{1}> failed: {2}", fileName, sourcePath, error.Message));
            });

            extration.Dispose();
        }


        private void SevenZipCompressor_Extracting(object sender, ProgressEventArgs e)
        {
            this.Progress?.Invoke(e.PercentDone);
        }

        private void SevenZipCompressor_ExtractionFinished(object sender, EventArgs e)
        {
            this.Finished?.Invoke();
        }
    }
}
