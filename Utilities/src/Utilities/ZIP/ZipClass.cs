/*
 * Reads and writes zip archives through SharpZipLib. It lists a folder for packing, builds an
 * archive from file paths and adds byte entries to an existing one. It can extract every entry,
 * one folder, one named file or selected app metadata files. Extraction reads entries one at a
 * time from ZipInputStream, rebuilds each target path under the output folder and skips entries
 * whose path resolves outside it. MakeZipFile, the progress-reporting UnMakeZipFolder and
 * UnZipExtractMetadata call CheckThreadState between entries. That lets the static StopProgress,
 * PauseProgress and ContinueProgress steer them, and because the state is static, one pause or
 * stop reaches every such operation in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Text.RegularExpressions;
using Utilities.FileOperation;
using Utilities.CorrectString;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using System.Threading;

namespace Utilities.ZIP
{
    public static class ZipClass
    {
        // 判断线程是否继续、停止或暂停
        static AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// _isPause makes CheckThreadState block on the event, and _isSkip asks the running loop to
        /// end. Operations that honour these flags reset _isSkip to false when they start, so a
        /// stop requested before a call begins has no effect on it.
        /// </summary>
        static bool _isPause = false;
        static bool _isSkip = false;

        /// <summary>
        /// The first element is the folder path itself with a trailing backslash added, followed by
        /// the full path of every file beneath it, depth first. A missing folder yields only that
        /// first element. MakeZipFile uses this leading entry, which is not a file, to work out how
        /// much of each path to strip from entry names.
        /// </summary>
        public static string[] GetFiles(string dirPath)
        {
            List<string> FileLsit = new List<string>();

            if (!dirPath.EndsWith(@"\"))
            {
                dirPath = dirPath + @"\";
            }

            FileLsit.Add(dirPath);

            if (string.IsNullOrEmpty(dirPath)) return FileLsit.ToArray();
            var di = new DirectoryInfo(dirPath);
            if (di.Exists)
            {
                RecursiveFile(ref FileLsit, di);
            }
            return FileLsit.ToArray();
        }

        /// <summary>
        /// A directory's own files are added before its subdirectories are walked, so each folder's
        /// files come before its nested ones.
        /// </summary>
        private static void RecursiveFile(ref List<string> FileLsit, DirectoryInfo Dir)
        {
            FileInfo[] fiList = Dir.GetFiles();
            DirectoryInfo[] disList = Dir.GetDirectories();
            foreach (FileInfo fi in fiList)
            {
                FileLsit.Add(fi.FullName);
            }
            foreach (DirectoryInfo di in disList)
            {
                RecursiveFile(ref FileLsit, di);
            }

        }



        /// <summary>
        /// 压缩zip
        /// </summary>
        /// <param name="filenameToZip"></param>
        /// <param name="Zipedfiledname"></param>
        /// <param name="CompressionLevel"></param>
        /// <param name="password"></param>
        /// <param name="comment"></param>
        /// <returns>ok=0,found not files=1,NoEnoughMemoryException=2,later=3,error=4</returns>
        public static int MakeZipFile(string[] filenameToZip, string Zipedfiledname, int CompressionLevel, string password, string comment)
        {
            // The target must start with a drive letter such as "C:", or with two backslashes and
            // a name, optionally followed by "$". A backslash and a path must follow. Anything
            // else, including a relative path, makes the method delete the target and return 1.
            Regex regCheck = new Regex(@"^(([a-zA-Z]:)|(\\{2}\w+)\$?)(\\(\w[\w   ]*.*))");

            //判断路径是否合法
            System.Text.RegularExpressions.Match mc = regCheck.Match(Zipedfiledname);
            if (!mc.Success)
            {
                File.Delete(Zipedfiledname);
                return 1;
            }

            // FileMode.Create truncates any archive already at the target.
            ZipOutputStream s = new ZipOutputStream(File.Open(Zipedfiledname, FileMode.Create));

            // A non-empty password encrypts every entry written afterwards, while null or empty
            // leaves entries unencrypted.
            if (password != null && password.Length > 0)
            {
                s.Password = password;
            }

            if (comment != null && comment.Length > 0)
            {
                s.SetComment(comment);
            }

            // The level is handed straight to the deflater, where 0 stores and 9 compresses
            // hardest; the short overload passes 6.
            s.SetLevel(CompressionLevel);
            // The first name that isn't an existing file fixes the prefix length cut from every
            // entry name. For example, GetFiles("C:\data") gives "C:\data\", "C:\data\a.txt" and
            // "C:\data\sub\b.txt". The folder entry's last backslash is at index 7, so indexNum is
            // 8 and the entries are named "a.txt" and "sub\b.txt". When every name is a file,
            // indexNum stays 0 and entries keep their full paths.
            int indexNum = 0;
            foreach (string filename in filenameToZip)
            {
                if (!File.Exists(filename))
                {
                    indexNum = filename.LastIndexOf(@"\") + 1;
                    break;
                }
            }

            // A StopProgress during the loop ends it before the next file. The archive is then
            // finished with the files already written, and 1 is returned.
            _isSkip = false;
            foreach (string file in filenameToZip)
            {
                CheckThreadState();
                if (_isSkip)
                {
                    break;
                }
                if (File.Exists(file))
                {
                    // Each file is read whole into a buffer of its own length, so memory use grows
                    // with the largest file. The entry time is set to the moment of packing rather
                    // than the file's own time.
                    FileStream fs = File.OpenRead(file);

                    //判断路径是否合法
                    mc = regCheck.Match(Zipedfiledname);
                    if (!mc.Success)
                    {
                        File.Delete(Zipedfiledname);
                        return 1;
                    }

                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    ZipEntry entry = new ZipEntry(file.Substring(indexNum));
                    entry.DateTime = DateTime.Now;
                    entry.Size = fs.Length;
                    fs.Close();
                    s.PutNextEntry(entry);
                    s.Write(buffer, 0, buffer.Length);
                }
            }


            // Finish writes the archive's central directory, which readers need to open it, so it
            // runs on the stop path too.
            s.Finish();
            s.Close();
            if (_isSkip)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Level 6, no password and no comment.
        /// </summary>
        public static int MakeZipFile(string[] filenameToZip, string Zipedfiledname)
        {
            return MakeZipFile(filenameToZip, Zipedfiledname, 6, null, null);
        }

        /// <summary>
        /// Adapts a byte array to IStaticDataSource, from which ZipFile.Add takes entry contents.
        /// Each GetSource call returns a new stream over the same array, so the data can be read
        /// more than once.
        /// </summary>
        private class ZipBytesSource : IStaticDataSource
        {
            private readonly byte[] data_;
            public ZipBytesSource(byte[] data)
            {
                this.data_ = data;
            }

            public Stream GetSource()
            {
                return new MemoryStream(data_);
            }
        }

        /// <summary>
        /// Each dictionary key becomes an entry name in the archive at applocalPath, and its value
        /// becomes the contents. The archive is opened, updated and committed once per item, so
        /// each entry is saved before the next is added, and an error part way leaves the earlier
        /// ones in place.
        /// </summary>
        public static void UpdateiTunesMetaData(Dictionary<string, byte[]> dicAddedBytes, string applocalPath)
        {
            foreach (var item in dicAddedBytes)
            {
                using (ZipFile zip = new ZipFile(applocalPath))
                {
                    zip.BeginUpdate();
                    zip.Add(new ZipBytesSource(item.Value), item.Key);
                    zip.CommitUpdate();
                    zip.Close();
                }
            }
        }

        /// <summary>
        /// 获取压缩文件中解压出来的总大小
        /// </summary>
        /// <param name="zipPath"></param>
        /// <returns></returns>
        public static long GetFileTotalLength(string zipPath)
        {
            // Adds up the uncompressed Size recorded for each entry, reading the entries in order.
            // UnMakeZipFolder uses this as its progress total and falls back to an estimate when
            // the sum is zero or less, or when reading throws.
            long totalLength = 0;
            using (ZipInputStream ZipInStream = new ZipInputStream(File.OpenRead(zipPath)))
            {
                //读取整个Zip
                ZipEntry zipEntry = ZipInStream.GetNextEntry();
                while (zipEntry != null)
                {
                    totalLength += zipEntry.Size;
                    zipEntry = ZipInStream.GetNextEntry();
                }
            }
            return totalLength;
        }

        /// <summary>
        /// 增加自定义密码
        /// </summary>
        /// <param name="zipPath"></param>
        /// <param name="UnZipDir"></param>
        /// <param name="password"></param>
        /// <param name="progressEvent"></param>
        /// <returns></returns>
        public static int UnMakeZipFolder(string zipPath, string UnZipDir, string password, Action<long, long> progressEvent = null)
        {
            // When the archive is missing, a file sitting at the output path is deleted and 1 is
            // returned; an existing directory there is left alone.
            if (File.Exists(zipPath) == false)
            {
                if (File.Exists(UnZipDir))
                    File.Delete(UnZipDir);
                return 1;
            }

            // The total is worked out only when a progress callback is given. If it can't be read
            // or isn't positive, the archive length plus 1.3% is used instead; a 1,000,000 byte
            // archive gives 1,013,000.
            long totalSize = 0;
            if (progressEvent != null)
            {
                try
                {
                    totalSize = GetFileTotalLength(zipPath);
                }
                catch (Exception)
                {
                }

                if (totalSize <= 0)
                {
                    FileInfo fileInfo = new FileInfo(zipPath);
                    totalSize = (long)(fileInfo.Length * 1.013);
                }
            }

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipPath)))
            {
                if (password != null && password.Length > 0)
                {
                    s.Password = password;
                }
                // An error reading the first entry is treated as an empty archive, so the method
                // returns 0 without writing anything. An error on any later entry returns 1 and
                // keeps what was already written.
                ZipEntry theEntry;
                try
                {
                    theEntry = s.GetNextEntry();
                }
                catch
                {
                    theEntry = null;
                }
                long unzipedTotalSzie = 0; // 已经解压出来文件的大小总和
                _isSkip = false;
                while (theEntry != null)
                {
                    // A pause blocks here and a stop breaks out here, between entries; the same
                    // check runs inside the copy loop between blocks.
                    CheckThreadState();
                    if (_isSkip)
                    {
                        break;
                    }

                    // Entries with no name are skipped.
                    if (string.IsNullOrEmpty(theEntry.Name))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            return 1;
                        }

                        continue;
                    }

                    // create directory
                    if (!Directory.Exists(UnZipDir))
                    {
                        Directory.CreateDirectory(UnZipDir);
                    }

                    // The trailing separator makes Path.GetDirectoryName return the output folder
                    // itself: "D:\out" becomes "D:\out\", whose directory name is "D:\out". An
                    // entry "sub/a.txt" then gives directory "sub" and file "a.txt", so its folder
                    // is "D:\out\sub".
                    if (UnZipDir.EndsWith(@"\") == false)
                    {
                        UnZipDir = UnZipDir + @"\";
                    }

                    string directoryName = Path.GetDirectoryName(UnZipDir);
                    string pathToDirectory = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Colons become "$", so an entry named like "C:/x" stays relative to the
                    // output folder instead of naming a drive.
                    pathToDirectory = pathToDirectory.Replace(":", "$");
                    directoryName = directoryName + @"\" + pathToDirectory;
                    // Entries whose folder resolves outside the output folder, such as "../x", are
                    // skipped without failing the extraction.
                    if (!IsInsideFolder(UnZipDir, directoryName))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            return 1;
                        }

                        continue;
                    }
                    Directory.CreateDirectory(directoryName);//create directory

                    // Directory entries have an empty file name, so only their folder is created.
                    // File.Create replaces an existing file of the same name.
                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(directoryName + @"\" + fileName))
                        {
                            // Copies up to 5 MiB per read. The running count is capped at the
                            // total, so with the 1.013 estimate or an inexact recorded size, the
                            // reported pair never goes past 100%.
                            byte[] data = new byte[5242880];
                            int size = 0;

                            while ((size = s.Read(data, 0, data.Length)) > 0)
                            {
                                CheckThreadState();
                                if (_isSkip)
                                {
                                    break;
                                }
                                streamWriter.Write(data, 0, size);
                                unzipedTotalSzie += size;
                                if (unzipedTotalSzie > totalSize)
                                {
                                    unzipedTotalSzie = totalSize;
                                }
                                if (progressEvent != null)
                                {
                                    // The callback receives the bytes written so far across all
                                    // entries together with the total, once per block.
                                    progressEvent(unzipedTotalSzie, totalSize);
                                }
                            }
                        }
                    }

                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        return 1;
                    }
                }
            }

            // A stop returns 1, the same code as a read error or a missing archive.
            if (_isSkip)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// 增加读取自定义密码，提取某个特定文件夹
        /// </summary>
        /// <param name="zipfilename"></param>
        /// <param name="folderName"></param>
        /// <param name="UnZipDir"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static int UnMakeZipFolder(string zipfilename, string folderName, string UnZipDir, string password)
        {
            // A missing archive is handled as in the other overload: any file at the output path
            // is deleted and 1 is returned.
            if (File.Exists(zipfilename) == false)
            {
                if (File.Exists(UnZipDir))
                    File.Delete(UnZipDir);
                return 1;
            }

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipfilename)))
            {
                if (password != null && password.Length > 0)
                {
                    s.Password = password;
                }
                ZipEntry theEntry;
                try
                {
                    theEntry = s.GetNextEntry();
                }
                catch
                {
                    theEntry = null;
                }

                while (theEntry != null)
                {
                    // Only entries whose name starts with folderName are extracted, and each keeps
                    // its full archive path below UnZipDir. The test is a plain prefix, so "Pay"
                    // also selects entries under "Payload/".
                    if (string.IsNullOrEmpty(theEntry.Name) || !theEntry.Name.StartsWith(folderName))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            return 1;
                        }
                        continue;
                    }

                    // create directory
                    if (Directory.Exists(UnZipDir) == false)
                    {
                        Directory.CreateDirectory(UnZipDir);
                    }

                    if (UnZipDir.EndsWith(@"\") == false)
                    {
                        UnZipDir = UnZipDir + @"\";
                    }

                    string directoryName = Path.GetDirectoryName(UnZipDir);
                    string pathToDirectory = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    pathToDirectory = pathToDirectory.Replace(":", "$");
                    directoryName = directoryName + @"\" + pathToDirectory;
                    // Entries resolving outside the output folder are skipped, as in the other
                    // overload.
                    if (!IsInsideFolder(UnZipDir, directoryName))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            return 1;
                        }
                        continue;
                    }
                    Directory.CreateDirectory(directoryName);//create directory

                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(directoryName + @"\" + fileName))
                        {
                            // This overload reports no progress and never consults PauseProgress
                            // or StopProgress. A read error returns 1 and leaves the file partly
                            // written.
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                int size = 0;
                                try
                                {
                                    size = s.Read(data, 0, data.Length);
                                }
                                catch
                                {
                                    return 1;
                                }

                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 解压某个特定文件夹
        /// </summary>
        /// <param name="zipfilename"></param>
        /// <param name="fileName"></param>
        /// <param name="UnZipDir"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string UnZipExtractMetadata(string zipfilename, string fileName, string UnZipDir, string password)
        {
            // Returns the path the named file was written to. It returns "" when the archive is
            // missing, no entry matches, or the target path can't be prepared.
            string temp = "";
            if (File.Exists(zipfilename) == false)
            {
                return temp;
            }

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipfilename)))
            {
                if (password != null && password.Length > 0)
                {
                    s.Password = password;
                }
                ZipEntry theEntry;
                try
                {
                    theEntry = s.GetNextEntry();
                }
                catch
                {
                    theEntry = null;
                }

                _isSkip = false;
                while (theEntry != null)
                {
                    CheckThreadState();
                    if (_isSkip)
                    {
                        break;
                    }
                    string itemFileName = "";
                    // Directory entries keep an empty name and so never match. Names go through
                    // CorrectFileName before the last segment is taken, so
                    // "Payload/App.app/Info.plist" compares as "Info.plist". If that throws, the
                    // raw entry name is compared instead. Case is ignored, and only the first
                    // matching entry is extracted because the loop breaks after copying it.
                    if (theEntry.IsDirectory == false)
                    {
                        try
                        {
                            itemFileName = Path.GetFileName(CorrectFileName(theEntry.Name));
                        }
                        catch (Exception exc1)
                        {
                            itemFileName = theEntry.Name;
                            Trace.TraceError("StackTrace:" + exc1.StackTrace + "---Message:" + exc1.Message);
                        }
                    }

                    if (itemFileName.ToLower() != fileName.ToLower())
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch (Exception)
                        {
                            // An error reading the next entry ends the search quietly, and "" is
                            // returned when nothing has matched yet.
                            theEntry = null;
                        }

                        continue;
                    }

                    // create directory
                    if (Directory.Exists(UnZipDir) == false)
                    {
                        // An error creating the folder is only traced here.
                        try
                        {
                            Directory.CreateDirectory(UnZipDir);
                        }
                        catch (Exception exc)
                        {
                            Trace.TraceInformation(string.Format("StackTrace:{0}---Message:{1}", exc.StackTrace, exc.Message));
                        }
                    }

                    if (itemFileName != String.Empty)
                    {
                        try
                        {
                            // Any older file at the target is deleted first. If building the path
                            // or deleting fails, temp is cleared and the search stops, returning
                            // "".
                            temp = Path.Combine(UnZipDir, itemFileName);

                            if (File.Exists(temp))
                            {
                                File.Delete(temp);
                            }
                        }
                        catch (Exception exc)
                        {
                            temp = "";
                            Trace.TraceInformation(string.Format("StackTrace:{0}---Message:{1}", exc.StackTrace, exc.Message));
                        }

                        if (string.IsNullOrEmpty(temp))
                        {
                            break;
                        }

                        using (FileStream streamWriter = File.Create(temp))
                        {
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                CheckThreadState();
                                if (_isSkip)
                                {
                                    break;
                                }
                                int size = 0;
                                try
                                {
                                    // A read error is treated as the end of the entry, so the file
                                    // keeps whatever was copied up to then.
                                    size = s.Read(data, 0, data.Length);
                                }
                                catch
                                {
                                    size = 0;
                                }

                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        break;
                    }

                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        theEntry = null;
                    }
                }
            }

            return temp;
        }

        #region 读取iStore升级下载的包的Opf文件和相关覆盖文件
        /// <summary>
        /// 读取苹果类型的包的软件包信息。filePath:包路径，tempPath:Opf文件保存路径
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="tempPath"></param>
        /// <param name="itunesmetadata"></param>
        /// <param name="password"></param>
        public static void GetiBookOPFFile(string filePath, string tempPath, string itunesmetadata, string password)
        {
            // Scans every entry and writes any whose lower-cased file name contains ".opf" to
            // tempPath, and any containing "itunesmetadata" to itunesmetadata. A later match
            // overwrites an earlier one at the same path. The scan stops once files exist at both
            // paths, and the check is made on disk, so a file already at either path before the
            // call counts as found.
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(filePath)))
            {
                if (password != null && password.Length > 0)
                {
                    s.Password = password;
                }
                ZipEntry theEntry = null;
                try
                {
                    theEntry = s.GetNextEntry();
                }
                catch
                {
                    theEntry = null;
                }

                while (theEntry != null)
                {
                    // get file name that including extension
                    string fileName = "";
                    try
                    {
                        fileName = Path.GetFileName(theEntry.Name);
                    }
                    catch (Exception exc1)
                    {
                        // When the name can't be parsed, the raw name is matched instead, or
                        // "unkown" if the name is empty.
                        fileName = string.IsNullOrEmpty(theEntry.Name) ? "unkown" : theEntry.Name;
                        Trace.TraceInformation(string.Format("StackTrace:{0}---Message:{1}", exc1.StackTrace, exc1.Message));
                    }
                    fileName = fileName.ToLower();
                    if (fileName.Contains(".opf") || fileName.Contains("itunesmetadata"))
                    {
                        FileStream streamWriter = null;
                        // ".opf" is tested first, so a name containing both strings goes to
                        // tempPath.
                        if (fileName.Contains(".opf"))
                        {
                            streamWriter = File.Create(tempPath);
                        }
                        else
                        {
                            streamWriter = File.Create(itunesmetadata);
                        }

                        byte[] data = new byte[2048];
                        while (true)
                        {
                            int size = 0;
                            try
                            {
                                size = s.Read(data, 0, data.Length);
                            }
                            catch
                            {
                                size = 0;
                            }
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close();

                        if (File.Exists(tempPath) && File.Exists(itunesmetadata))
                        {
                            break;
                        }
                    }

                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        theEntry = null;
                    }
                }
            }
        }

        /// <summary>
        /// 解压EPUBBook数据
        /// </summary>
        /// <param name="zipfilename"></param>
        /// <param name="UnZipDir"></param>
        /// <param name="password"></param>
        /// <param name="totalSize"></param>
        public static void UnZipEPUBFiles(string zipfilename, string UnZipDir, string password, ref long totalSize)
        {
            FileTool.DeleteFile(UnZipDir);
            ZipInputStream s = null;
            // Every exception is caught and traced, so the caller sees no error apart from what
            // totalSize shows. The stream is closed in the finally block either way. totalSize
            // grows by each block written and is never reset here, so the caller's starting value
            // is included in the result.
            try
            {
                if (!Directory.Exists(UnZipDir))
                {
                    Directory.CreateDirectory(UnZipDir);
                }

                s = new ZipInputStream(File.OpenRead(zipfilename));

                if (password != null && password.Length > 0)
                {
                    s.Password = password;
                }
                ZipEntry theEntry;
                try
                {
                    theEntry = s.GetNextEntry();
                }
                catch
                {
                    theEntry = null;
                }

                string directoryName = "";
                while (theEntry != null)
                {
                    if (string.IsNullOrEmpty(theEntry.Name))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            theEntry = null;
                        }

                        continue;
                    }

                    // The file name passes through CorrectStringTool.CorrectFileName. When the
                    // result has a dot but nothing before its extension, such as ".xhtml", the
                    // corrected whole entry name is used as the file name instead.
                    string pathToDirectory = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    fileName = CorrectStringTool.CorrectFileName(fileName);
                    if (fileName.Contains(".") && string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(fileName)))
                    {
                        fileName = CorrectStringTool.CorrectFileName(theEntry.Name);
                    }
                    pathToDirectory = pathToDirectory.Replace(":", "$");
                    // Root entries have an empty directory part, so their folder is UnZipDir
                    // followed by a backslash. Entries resolving outside UnZipDir are skipped.
                    directoryName = UnZipDir + @"\" + pathToDirectory;
                    if (!IsInsideFolder(UnZipDir, directoryName))
                    {
                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            theEntry = null;
                        }

                        continue;
                    }
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(directoryName + @"\" + fileName))
                        {
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                int size = 0;
                                try
                                {
                                    // A read error ends the current file quietly, and extraction
                                    // moves on to the next entry.
                                    size = s.Read(data, 0, data.Length);
                                }
                                catch
                                {
                                    size = 0;
                                }

                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                    totalSize += size;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            streamWriter.Close();
                        }
                    }

                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        theEntry = null;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceInformation("UnZipped EPUBBook Data Error:" + e.ToString());
                Trace.TraceInformation("zipfilename: " + zipfilename);
                Trace.TraceInformation("UnZipDir: " + UnZipDir);
            }
            finally
            {
                if (s != null)
                    s.Close();
            }
        }

        /// <summary>
        /// 抓取APP同步数据到某个本地路径（本地路径必须是存在的，这里只会创建文件，不会创建任何目录）
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="tempPath"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static List<string> GetAppSyncFile(string filePath, string tempPath, string password)
        {
            // Collects up to three kinds of app files into tempPath, which must already exist.
            // These are Info.plist inside a folder whose name ends in ".app", and
            // iTunesMetadata.plist or iTunesArtwork at the archive root, matched without case.
            // Returns the paths written. A file already at a target path is neither overwritten
            // nor listed, so within one call only the first entry with a given name is written.
            List<string> backupFileList = new List<string>();
            try
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(filePath)))
                {
                    if (password != null && password.Length > 0)
                    {
                        s.Password = password;
                    }
                    ZipEntry theEntry = null;
                    try
                    {
                        theEntry = s.GetNextEntry();
                    }
                    catch
                    {
                        theEntry = null;
                    }
                    string tempFilePath = "";
                    while (theEntry != null)
                    {
                        // get file name that including extension
                        string fileName = "";
                        string relativePath = "";

                        try
                        {
                            // CorrectFileName adds a leading "/", so a root entry
                            // "iTunesMetadata.plist" becomes "/iTunesMetadata.plist" with
                            // directory part "\" or "/", which the root test below looks for.
                            // "Payload/X.app/Info.plist" gives a directory part ending in "X.app",
                            // which passes the ".app" test.
                            string itemFilename = CorrectFileName(theEntry.Name);
                            fileName = Path.GetFileName(itemFilename);
                            relativePath = Path.GetDirectoryName(itemFilename);
                        }
                        catch (Exception exc1)
                        {
                            // If parsing throws, relativePath stays "", so the entry fails every
                            // test below and is skipped.
                            fileName = string.IsNullOrEmpty(theEntry.Name) ? "unkown" : theEntry.Name;
                            Trace.TraceInformation(string.Format("StackTrace:{0}---Message:{1}", exc1.StackTrace, exc1.Message));
                        }

                        if (!string.IsNullOrEmpty(fileName))
                        {
                            string temp = fileName.ToLower();
                            bool isValidInfo = false;
                            if (relativePath.ToLower().EndsWith(".app") && temp == "info.plist")
                            {
                                isValidInfo = true;
                            }
                            else if (relativePath == "\\" || relativePath == "/")
                            {
                                if (temp == "itunesmetadata.plist" || temp == "itunesartwork")
                                {
                                    isValidInfo = true;
                                }
                                else
                                {
                                    isValidInfo = false;
                                }
                            }
                            else
                            {
                                isValidInfo = false;
                            }

                            if (isValidInfo)
                            {
                                try
                                {
                                    tempFilePath = Path.Combine(tempPath, fileName);
                                    if (!File.Exists(tempFilePath))
                                    {
                                        FileStream streamWriter = File.Create(tempFilePath);
                                        byte[] data = new byte[1024];
                                        while (true)
                                        {
                                            int size = 0;
                                            try
                                            {
                                                size = s.Read(data, 0, data.Length);
                                            }
                                            catch (Exception ex)
                                            {
                                                Trace.TraceInformation("GetAppSyncFile method,Message:" + ex.Message + ",Stack:" + ex.StackTrace);
                                                size = 0;
                                            }
                                            if (size > 0)
                                            {
                                                streamWriter.Write(data, 0, size);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }

                                        streamWriter.Close();
                                        backupFileList.Add(tempFilePath);
                                    }
                                }
                                catch (Exception exc1)
                                {
                                    // An error creating or writing one target is traced, that
                                    // entry is skipped and the scan continues. An error opening
                                    // the archive reaches the outer catch, and the list gathered
                                    // so far is returned.
                                    Trace.TraceInformation(string.Format("ZipClass IO:{0}", exc1.Message));
                                }
                            }
                        }

                        try
                        {
                            theEntry = s.GetNextEntry();
                        }
                        catch
                        {
                            theEntry = null;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.TraceInformation("Read Zip File Exception:" + exc.Message + "----StackTrace :" + exc.StackTrace);
            }

            return backupFileList;
        }

        /// <summary>
        /// 修正压缩包中的文件名，忽略非法字符
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string CorrectFileName(string fileName)
        {
            // Null or empty names give "". Otherwise NUL characters are removed, a leading "/" is
            // ensured and one trailing "/" is dropped. Backslash, ?, *, |, <, >, :, " and the
            // listed control characters are then deleted. For example, "a/b:c?.txt/" becomes
            // "/a/bc.txt". Because backslashes are deleted, only "/" survives as a separator.
            if (string.IsNullOrEmpty(fileName))
            {
                Trace.TraceInformation("Export FileNameValidate parameter is null");
                return "";
            }

            fileName = fileName.Replace("\0", "");

            if (!fileName.StartsWith("/"))
            {
                fileName = "/" + fileName;
            }

            if (fileName.EndsWith("/"))
            {
                fileName = fileName.Substring(0, fileName.Length - 1);
            }

            return Regex.Replace(fileName, @"[\\?\\*\\|<>:\\""\a\b\f\n\r\t\v\0]", "");
        }

        private static bool CheckNeedFiles(string fileName)
        {
            // Returns true for any name containing "icon-", or for a name that is all digits once
            // ".png", ".jpg" and ".jpeg" are removed. For example, "57.png" leaves "57" and gives
            // true, "a57.png" gives false, and ".png" leaves nothing and gives false.
            if (fileName.Contains("icon-"))
            {
                return true;
            }
            bool IsNotValid = true;
            string namestring = fileName.Replace(".png", "").Replace(".jpg", "").Replace(".jpeg", "");
            if (!string.IsNullOrEmpty(namestring))
            {
                for (int i = 0; i < namestring.Length; i++)
                {
                    if (!Char.IsNumber(namestring[i]))
                    {
                        IsNotValid = false;
                        break;
                    }
                }
                return IsNotValid;
            }
            return false;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths are made absolute, with ".." resolved, and given exactly one trailing
            // separator before the prefix test. So "D:\output" is not inside "D:\out",
            // "D:\out\sub" is, and "D:\out\..\x" is not. Case is ignored.
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        public static void StopProgress()
        {
            // Clears the pause, requests a stop and sets the event, so a worker blocked in
            // CheckThreadState wakes and sees _isSkip. The AutoResetEvent releases one waiter. If
            // none is waiting it stays signalled, so the next paused CheckThreadState passes
            // straight through once.
            _isPause = false;
            _isSkip = true;

            //发送通知状态
            _autoResetEvent.Set();
        }

        public static void ContinueProgress()
        {
            // Clears both flags and wakes one blocked worker, which carries on where it paused.
            _isPause = false;
            _isSkip = false;

            //发送通知状态
            _autoResetEvent.Set();
        }

        public static void PauseProgress()
        {
            // Only sets the flag. The worker halts at its next CheckThreadState, between entries
            // or blocks, rather than at once.
            _isPause = true;
        }

        public static void CheckThreadState()
        {
            // Blocks the calling thread until StopProgress or ContinueProgress sets the event.
            if (_isPause)
            {
                _autoResetEvent.WaitOne();
            }
        }
    }

}
