/*
 * Carries out an update: it writes the embedded 7-Zip files beside the application, extracts the
 * archive into a Temp folder there, then copies its contents over the target folder after ending
 * running programs that match the new executables. Each file it overwrites is first backed up to a
 * per-run folder under the local application data Temp folder, and the backups are restored if
 * copying throws. It then restarts the program, records success or failure in setup.ini and
 * removes the extraction folder. Progress reaches listeners through UpdateProgress, which
 * Com7zHelpers and App raise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Update.Utilities
{
   internal class UpdateTool
   {
      #region 实例化
      private static object _lockInit= new object();

      private static UpdateTool updateTool;

      public event Action<double> UpdateProgress;

      /// <summary>
      /// The lock makes concurrent first calls share one instance.
      /// </summary>
      public static UpdateTool Instance
      {
         get
         {
            lock (_lockInit)
            {
               if (updateTool != null)
               {
                  return updateTool;
               }
               else
               {
                  updateTool = new UpdateTool();
                  return updateTool;
               }
            }
         }
      }
      #endregion

      private bool _isCanRollBack = true;
      private string _backupFolderPath;
      private List<RollBackModel> _rollBackList;
      private UpdateTool()
      {
         _rollBackList = new List<RollBackModel>();

         // A new GUID in N format gives each run its own backup folder.
         _backupFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp", Guid.NewGuid().ToString("N"));
      }

      /// <summary>
      /// 更新执行内容
      /// </summary>
      /// <param name="source"></param>
      /// <param name="target"></param>
      /// <param name="softwareNmae"></param>
      public void Extract(string source, string target,string softwareNmae)
      {
         #region 释放核心模块
         ReleaseSource("7za.dll");
         ReleaseSource("7zxa.dll");
         ReleaseSource("7z.exe");
         #endregion

         #region 解压源
         string updateTempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
         // A layer count of 1 extracts the archive once, directly into the Temp folder.
         var res = Com7zHelpers.getInstence().DeCompress(source, updateTempPath, 1);
         LogMesage.Instance.Write(string.Format("decompress <{0}> result: {1}", source, res));
         #endregion

         #region 备份并更新
         bool nextStep = false;
         // When extraction fails nothing is copied or restarted and the result written is 0.
         if (res)
         {
            try
            {
               CopyFile(updateTempPath, target);
               nextStep = true;
            }
            catch (Exception ex)
            {
               LogMesage.Instance.Write("copy <" + updateTempPath + "> to <" + target + "> failed, message: " + ex.Message);
            }

            // After a rollback the program is still restarted and the result written is 0.
            if (!nextStep)
            {
               RollBack();
            }

            try
            {
               LogMesage.Instance.Write("restart <" + Path.Combine(target, softwareNmae) + ">");
               Process.Start(Path.Combine(target, softwareNmae));
            }
            catch (Exception ex)
            {
               LogMesage.Instance.Write("startup <" + Path.Combine(target, softwareNmae) + "> failed, message: " + ex.Message);
            }

            try
            {
               // Backups are deleted once the restart has been attempted, so rollback is
               // impossible after this point.
               Directory.Delete(_backupFolderPath, true);
            }
            catch (Exception ex)
            { }
         }
         #endregion

         SetUpdateResult(target, nextStep ? 1 : 0);
      }

      /// <summary>
      /// 写入相关内核
      /// </summary>
      /// <param name="sourceNmae"></param>
      public void ReleaseSource(string sourceNmae)
      {
         LogMesage.Instance.Write("releasing <" + sourceNmae + ">");

         string targetPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sourceNmae);

         var current = Assembly.GetExecutingAssembly();

         // Takes the first manifest resource whose name ends with the file name, ignoring case,
         // and does nothing when none matches.
         string sourcePath = current.GetManifestResourceNames().FirstOrDefault(p => p.EndsWith(sourceNmae, StringComparison.OrdinalIgnoreCase));

         if (sourcePath == null)
         {
            return;
         }

         EmbeddedResources.ReleasingResources(current, sourcePath, targetPath);
      }

      private void CopyFile(string s, string t)
      {
         Directory.CreateDirectory(t);

         var files = Directory.GetFiles(s);
         // 优先关闭文件
         foreach (var v in files)
         {
            // Within each folder all matching programs are ended before any of its files are
            // copied; the updater's own process name is skipped so it does not kill itself.
            if (Path.GetFileNameWithoutExtension(v) == Process.GetCurrentProcess().ProcessName)
            {
               continue;
            }
            if (Path.GetExtension(v)?.ToLower() == ".exe")
            {
               KillProc(Path.GetFileNameWithoutExtension(v));
            }
         }

         foreach (var v in files)
         {
            var targetPp = Path.Combine(t, Path.GetFileName(v));
            // Only files that already exist in the target are backed up, so files new to this
            // update are left in place by a rollback.
            BackupFile(targetPp);
            File.Copy(v, targetPp, true);
         }

         // Subfolders are handled the same way recursively; any exception propagates to Extract,
         // which then rolls back.
         var directoryList = Directory.GetDirectories(s);
         foreach (var directory in directoryList)
         {
            var newTargetPath = Path.Combine(t, Path.GetFileName(directory));

            //新建文件夹，递归复制文件

            CopyFile(directory, newTargetPath);
         }
      }

      private void BackupFile(string sourcePath)
      {
         if (!_isCanRollBack)
         {
            return;
         }

         if (string.IsNullOrEmpty(_backupFolderPath))
         {
            return;
         }

         if (!File.Exists(sourcePath))
         {
            return;
         }

         Directory.CreateDirectory(_backupFolderPath);

         // Backups are named by a running counter, such as 0, 1, 2, with a GUID name if that
         // counter file already exists.
         var fileName = Path.Combine(_backupFolderPath, _index.ToString());
         if (File.Exists(fileName))
         {
            fileName = Path.Combine(_backupFolderPath, Guid.NewGuid().ToString());
         }

         var model = new RollBackModel
         {
            SourcePath = sourcePath,
            BackupPath = fileName
         };

         try
         {
            File.Copy(sourcePath, fileName);
         }
         catch (Exception ex)
         {
            // One failed backup disables rollback for the whole run, though the entry is still
            // recorded.
            _isCanRollBack = false;
            LogMesage.Instance.Write("backup <" + sourcePath + "> failed: " + ex.Message);
         }

         _rollBackList.Add(model);

         _index++;
      }

      int _index = 0;
      private void RollBack()
      {
         LogMesage.Instance.Write(string.Format("begin roll back file, can roll back: {0}", _isCanRollBack));
         if (!_isCanRollBack)
         {
            return;
         }

         LogMesage.Instance.Write(string.Format("roll back total files: {0}", _rollBackList.Count));

         // Restores in backup order and stops at the first missing backup or copy error, leaving
         // later files as updated.
         foreach (var item in _rollBackList)
         {
            if (!File.Exists(item.BackupPath))
            {
               LogMesage.Instance.Write("roll back break, the file <" + item.BackupPath + "> is not exists");
               return;
            }
            try
            {
               File.Copy(item.BackupPath, item.SourcePath, true);
            }
            catch (Exception ex)
            {
               LogMesage.Instance.Write("roll back exception: " + ex.Message);
               return;
            }
         }
      }

      /// <summary>
      /// 设置更新状态
      /// </summary>
      /// <param name="tp"></param>
      /// <param name="result">0：更新失败，1：更新成功</param>
      private void SetUpdateResult(string tp, int result)
      {
         // Overwrites setup.ini in the target folder with the single character 1 on success or 0
         // on failure, then deletes the Temp extraction folder.
         tp = Path.Combine(tp, "setup.ini");

         try
         {
            var sw = new StreamWriter(tp, false);
            sw.Write(result);
            sw.Close();
            sw.Dispose();
         }
         catch (Exception ex)
         {
            LogMesage.Instance.Write("write update result failed, message: " + ex.Message);
         }

         //删除temp中的更新内容
         LogMesage.Instance.Write("update completed");
         LogMesage.Instance.Write("");

         try
         {
            Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), true);
         }
         catch (Exception ex)
         {
            // ignored
         }
      }

      /// <summary>
      /// 关闭指定进程
      /// </summary>
      public static void KillProc(string processname)
      {
         // Ends every process whose name matches, ignoring case, and waits for each to exit; a
         // failure to kill throws to the caller.
         Process[] Pro = Process.GetProcesses();
         foreach (Process prot in Pro)
         {
            if (prot.ProcessName.ToString().ToLower() == processname.ToLower())
            {
               prot.Kill();
               prot.WaitForExit();
            }
         }
      }

      /// <summary>
      /// Raises the event on the calling thread, which for 7-Zip output is not the UI thread.
      /// </summary>
      public void OnUpdateProgress(double progress)
      {
         UpdateProgress?.Invoke(progress);
      }
   }

   internal class RollBackModel
   {
      public string BackupPath { get; set; }
      public string SourcePath { get; set; }
      public int HashCode
      {
         get { return BackupPath.GetHashCode(); }
      }
   }
}
