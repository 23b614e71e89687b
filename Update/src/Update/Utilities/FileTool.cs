/*
 * File helpers for the updater that swallow most exceptions and report the outcome through return
 * values or by passing a null stream to a callback. Saving deletes any existing file, creates it
 * anew and writes the bytes inside the callback that CreateFile supplies, so callers learn of
 * success only through the flag set in that callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Update.Utilities
{
   internal static class FileTool
   {
      /// <summary>
      /// Returns true when the file is absent or was deleted, and false only when deletion throws.
      /// </summary>
      public static bool DeleteFile(string filePath)
      {
         bool b = false;

         try
         {
            if (File.Exists(filePath))
            {
               File.Delete(filePath);
            }

            b = true;
         }
         catch (Exception ex)
         {
            // ignored
         }

         return b;
      }

      /// <summary>
      /// Returns -1 when the source is missing and 0 otherwise; the target folder is created first
      /// so a deeper path can be copied to.
      /// </summary>
      public static int CopyFile(string sourcePath, string targetPath)
      {
         int i = 0;

         try
         {
            DeleteFile(targetPath);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

            if (File.Exists(sourcePath))
            {
               File.Copy(sourcePath, targetPath, true);
            }
            else
            {
               i = -1;
            }
         }
         catch (Exception ex)
         {
            // ignored
         }

         return i;
      }

      /// <summary>
      /// 带进度回调的单文件复制
      /// </summary>
      /// <param name="sourcePath">复制文件源路径</param>
      /// <param name="targetPath">复制文件目标路径</param>
      /// <param name="progressCallBack">进度回调</param>
      /// <returns>状态码：
      /// 0：正常
      /// -1：复制源文件未找到
      /// -2：目标文件已存在无法删除
      /// -10：发生异常
      /// </returns>
      public static int CopyFile(string sourcePath, string targetPath, Action<long, double, double> progressCallBack)
      {
         int i = 0;

         try
         {
            if (!DeleteFile(targetPath))
            {
               return -2;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

            if (File.Exists(sourcePath))
            {
               var totalSize = new FileInfo(sourcePath).Length;

               OpenFile(sourcePath, s =>
               {
                  CreateFile(targetPath, t =>
                  {
                     byte[] buffer = new byte[1024 * 1024 * 2];
                     int ci = 0, readSize = 0;
                     while ((readSize = s.Read(buffer, 0, buffer.Length)) != 0)
                     {
                        t.Write(buffer, 0, readSize);
                        ci += readSize;
                        // Reports total size, bytes in this chunk and cumulative percent; a 5 MiB
                        // file read in 2 MiB chunks reports 40, 80 and 100.
                        progressCallBack?.Invoke(totalSize, readSize, (double)ci / totalSize * 100);
                     }
                  });
               });

               File.Copy(sourcePath, targetPath, true);
            }
            else
            {
               i = -1;
            }
         }
         catch (Exception ex)
         {
            i = -10;
         }

         return i;
      }

      public static void OpenFile(string filePath, Action<FileStream> streamCallBack)
      {
         // Callers receive null rather than an exception when the path is empty or the file is
         // missing, so callbacks must check for it.
         if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
         {
            streamCallBack?.Invoke(null);
            return;
         }

         try
         {
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
            {
               streamCallBack?.Invoke(stream);
            }
         }
         catch (Exception ex)
         {
            // ignored
         }
      }

      public static void CreateFile(string filePath, Action<FileStream> streamCallBack)
      {
         // CreateNew throws if the file exists, so it is removed first; errors opening the stream
         // are not caught here, only those inside the callback.
         if (string.IsNullOrEmpty(filePath) || !DeleteFile(filePath))
         {
            streamCallBack?.Invoke(null);
            return;
         }

         using (var stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read))
         {
            try
            {
               streamCallBack?.Invoke(stream);
            }
            catch (Exception ex)
            {
               // ignored
            }
         }
      }

      public static bool SaveFile(string savePath, string data)
      {
         // Null or empty text returns false without touching the file; other text is saved as
         // UTF-8 bytes.
         if (string.IsNullOrEmpty(data))
         {
            return false;
         }

         return SaveFile(savePath, Encoding.UTF8.GetBytes(data));
      }

      public static bool SaveFile(string savePath, byte[] data)
      {
         bool result = false;

         if (!DeleteFile(savePath))
         {
            return false;
         }

         // result stays false if CreateFile hands over a null stream or the write throws.
         CreateFile(savePath, stream =>
         {
            result = SaveFile(stream, data);
         });

         return result;
      }

      public static bool SaveFile(Stream stream, byte[] data)
      {
         bool exit = false;

         if (stream != null && data != null)
         {
            try
            {
               stream.Write(data, 0, data.Length);
               exit = true;
            }
            catch (Exception ex)
            {
               // ignored
            }
         }

         return exit;
      }

      public static byte[] ReadStream(Stream stream)
      {
         byte[] datas = null;

         try
         {
            // Rewinds to position 0, so the stream must be seekable; any failure, including a
            // non-seekable stream, yields null instead of data.
            if (stream != null && stream.CanRead)
            {
               stream.Position = 0;

               List<byte> bs = new List<byte>();

               byte[] inData = new byte[1024 * 1024 * 2];
               int size = 0;

               // Copies only the bytes read in each pass, so a short final read adds no leftover
               // buffer content.
               while ((size = stream.Read(inData, 0, inData.Length)) > 0)
               {
                  for (int i = 0; i < size; i++)
                  {
                     bs.Add(inData[i]);
                  }
               }

               datas = bs.ToArray();
               bs.Clear();
            }
         }
         catch (Exception ex)
         {
            // ignored
         }

         return datas;
      }
   }
}
