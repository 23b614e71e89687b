/*
 * Extracts archives by running a bundled 7z.exe from the application folder and turns its
 * percentage output into progress reports on the shared update tool. DeCompress clears the
 * destination, runs one extraction per nested layer, and judges success by each run's exit code
 * and by whether the destination ends up non-empty. Failures are written to the update log
 * together with the error text that RunProcess collects.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Update.Utilities
{
   public class Com7zHelpers
   {
      private Com7zHelpers() { }

      private static Com7zHelpers _instence = null;

      public static Com7zHelpers getInstence()
      {
         if (_instence == null)
         {
            _instence = new Com7zHelpers();
            return _instence;
         }
         else
         {
            return _instence;
         }
      }

      /// <summary>
      /// Type switches for 7-Zip; DeCompress passes none of them, leaving 7-Zip to detect the
      /// format.
      /// </summary>
      public const string Format_7Z = "-t7z";
      public const string Format_GZIP = "-tgzip";
      public const string Format_ZIP = "-tzip";
      public const string Format_BZIP2 = "-tbzip2 ";
      public const string Format_TAR = "-ttar";
      public const string Format_ISO = "-tiso";
      public const string Format_UDF = "-tudf";

      /// <summary>
      /// 解压
      /// </summary>
      /// <param name="filePath">Path of Compress File</param>
      /// <param name="tagDirPath">Path of UnCompress</param>
      /// <param name="time">number of nested archive layers</param>
      public bool DeCompress(string filePath, string tagDirPath, int time)
      {
         // The destination is wiped first, so anything already in tagDirPath is lost and the
         // emptiness check below sees only this extraction.
         if (Directory.Exists(tagDirPath))
         {
            Directory.Delete(tagDirPath, true);
         }

         Directory.CreateDirectory(tagDirPath);

         StringBuilder builder = new StringBuilder();

         bool result = false;
         LogMesage.Instance.Write("extract <" + filePath + "> to <" + tagDirPath + ">");

         // Intermediate layers go into a folder named after the archive without its last
         // extension; for time 2 with Temp and pkg.tar.gz, pkg.tar.gz is extracted into
         // Temp/pkg.tar, then Temp/pkg.tar/pkg.tar is extracted into Temp.
         var srcDirPath = Path.Combine(tagDirPath, Path.GetFileNameWithoutExtension(filePath));
         if (Directory.Exists(srcDirPath))
         {
            Directory.Delete(srcDirPath, true);
         }
         if (time > 1)
            Directory.CreateDirectory(srcDirPath);
         // With time 0 the loop does not run and the method returns false; with time 1 only the
         // final branch runs and no intermediate folder is made.
         for (int i = 0; i < time; i++)
         {
            if (i != time - 1)
            {
               string arguments = string.Format(" x \"{0}\" -o\"{1}\" -r -bsp1", filePath, srcDirPath);
               if (!RunProcess(arguments, ref builder))
               {
                  result = false;
                  LogMesage.Instance.Write(string.Format("start 7z.exe failed, error: {0}", builder));
                  break;
               }
               filePath = Path.Combine(srcDirPath, Path.GetFileNameWithoutExtension(filePath));
               Thread.Sleep(500);
            }
            else
            {
               if (File.Exists(filePath))
               {
                  string arguments = string.Format(" x \"{0}\" -o\"{1}\" -r -bsp1", filePath, tagDirPath);
                  if (!RunProcess(arguments, ref builder))
                  {
                     LogMesage.Instance.Write(string.Format("start 7z.exe failed, error: {0}", builder));
                     result = false;
                     break;
                  }
                  Thread.Sleep(500);

                  DirectoryInfo tagDirInfo = new DirectoryInfo(tagDirPath);
                  // The intermediate folder is not counted, so success needs at least one other
                  // entry in the destination.
                  if ((tagDirInfo.GetFiles().Length + tagDirInfo.GetDirectories().Length - (Directory.Exists(srcDirPath) ? 1 : 0)) == 0)
                  {
                     LogMesage.Instance.Write("extract failed, <" + tagDirPath + ">'s child is empty");
                     result = false;
                  }
                  else
                  {
                     result = true;
                  }
               }
               else
               {
                  LogMesage.Instance.Write("<" + filePath + "> is not exists");
                  result = false;
               }
            }
         }
         // The intermediate folder is removed whatever the result, and a failure to remove it is
         // ignored.
         try
         {
            if (Directory.Exists(srcDirPath))
            {
               Directory.Delete(srcDirPath, true);
            }
         }
         catch (Exception) { }
         return result;
      }

      #region 使用7z.exe
      /// <summary>
      /// 执行cmd
      /// </summary>
      /// <param name="arguments"></param>
      /// <param name="builder"></param>
      /// <returns></returns>
      private bool RunProcess(string arguments, ref StringBuilder builder)
      {
         // Returns true only when 7z.exe exists next to the application and exits with code 0; any
         // other outcome appends a line to builder for the caller to log.
         bool isOk = false;

         string name = "7z.exe";
         string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

         if (!File.Exists(path))
         {
            builder.Append("7z.exe is not exists: " + path);
            builder.Append("\r\n");
            return isOk;
         }

         ProcessStartInfo start = new ProcessStartInfo();
         start.FileName = path;
         start.Arguments = arguments;
         start.UseShellExecute = false;
         start.WindowStyle = ProcessWindowStyle.Hidden;
         start.CreateNoWindow = true;
         // Standard output is redirected so the -bsp1 progress lines reach
         // Proc_OutputDataReceived; WaitForExit blocks the calling thread until extraction ends.
         start.RedirectStandardOutput = true;

         try
         {
            var proc = Process.Start(start);
            proc.OutputDataReceived += Proc_OutputDataReceived;
            proc.BeginOutputReadLine();
            proc.WaitForExit();
            isOk = proc.ExitCode == 0;
            if (!isOk)
            {
               builder.Append("7z.exe exit code: " + proc.ExitCode);
               builder.Append("\r\n");
            }
         }
         catch (Exception ex)
         {
            builder.Append("Run process failed: " + ex.Message);
            builder.Append("\r\n");
            isOk = false;
         }
         return isOk;
      }

      private void Proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
      {
         // Takes the text before the first percent sign as the value; a line such as " 45% 3 -
         // a.dll" reports 45, while lines whose prefix does not parse are skipped.
         if(!string.IsNullOrEmpty(e.Data) && e.Data.Contains("%"))
         {
            double result;
            if(double.TryParse(e.Data.Split(new[]{'%'})[0],out result))
            {
               UpdateTool.Instance.OnUpdateProgress(result);
            }
         }
      }
      #endregion
   }
}
