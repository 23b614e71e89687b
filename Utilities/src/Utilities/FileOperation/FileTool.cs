using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Utilities.Exceptions;

namespace Utilities.FileOperation
{
    public static class FileTool
    {
        public static bool DeleteFile(string filePath, Action<Exception> error = null)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("DeleteFile <{0}> failed: {1}", filePath, ex.Message);
                error?.Invoke(ex);
                return false;
            }
        }

        /// <summary>
        /// 复制文件: 0 成功, -1 源文件不存在, -2 目标文件无法删除, -10 异常
        /// </summary>
        public static int CopyFile(string sourcePath, string targetPath)
        {
            try
            {
                if (!File.Exists(sourcePath))
                    return -1;
                if (!DeleteFile(targetPath))
                    return -2;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
                File.Copy(sourcePath, targetPath, true);
                return 0;
            }
            catch (Exception ex)
            {
                Trace.TraceError("CopyFile <{0}> to <{1}> failed: {2}", sourcePath, targetPath, ex.Message);
                return -10;
            }
        }

        /// <summary>
        /// Creates (overwrites) the file and hands its stream to <paramref name="action"/>; on failure the action gets null.
        /// </summary>
        public static void CreateFile(string filePath, Action<FileStream> action, Action<FileToolException> error = null)
        {
            FileStream stream = null;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                stream = File.Create(filePath);
            }
            catch (Exception ex)
            {
                error?.Invoke(new FileToolException { path = filePath, isFile = true, exception = ex });
            }
            try
            {
                action?.Invoke(stream);
            }
            catch (Exception ex)
            {
                error?.Invoke(new FileToolException { path = filePath, isFile = true, exception = ex });
            }
            finally
            {
                stream?.Dispose();
            }
        }

        public static bool SaveFile(string filePath, byte[] bytes, Action<Exception> error = null)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                File.WriteAllBytes(filePath, bytes);
                return true;
            }
            catch (Exception ex)
            {
                error?.Invoke(ex);
                return false;
            }
        }

        public static bool SaveFile(Stream stream, byte[] bytes, Action<Exception> error = null)
        {
            try
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                return true;
            }
            catch (Exception ex)
            {
                error?.Invoke(ex);
                return false;
            }
        }

        public static byte[] ReadStream(Stream stream, Action<Exception> error = null)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                error?.Invoke(ex);
                return null;
            }
        }

        public static long GetFileSize(string filePath)
        {
            return File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        /// <summary>
        /// Replaces the characters a file name may not hold with '_'.
        /// </summary>
        public static string GetAvailableFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray()).Trim();
        }

        /// <summary>
        /// Returns the path itself when no file stands there, else "name (n).ext" with the first free n.
        /// </summary>
        public static string GetAvailableFilePath(string filePath)
        {
            if (!File.Exists(filePath))
                return filePath;
            string folder = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            for (int i = 1; ; i++)
            {
                string path = Path.Combine(folder, string.Format("{0} ({1}){2}", name, i, extension));
                if (!File.Exists(path))
                    return path;
            }
        }

        public static string GetAvailableFilePath(string folderPath, string fileName)
        {
            return GetAvailableFilePath(Path.Combine(folderPath, GetAvailableFileName(fileName)));
        }

        /// <summary>
        /// True when the file carries an Authenticode signature whose subject names <paramref name="subject"/>.
        /// </summary>
        public static bool GetFileSignature(string filePath, string subject)
        {
            try
            {
                var certificate = X509Certificate.CreateFromSignedFile(filePath);
                return certificate.Subject.Contains(subject);
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetFileSignature <{0}> failed: {1}", filePath, ex.Message);
                return false;
            }
        }
    }
}
