/*
 * Turns start-at-logon on or off for the running program in two ways: a shortcut in the user's
 * Startup folder, and a value under the 32-bit machine-wide Run registry key. SetMeAutoStart scans
 * the Startup folder with GetQuickFromFolder. That method opens each .lnk through the Windows
 * Script Host COM object (GetAppPathFromQuick), keeps the ones whose target equals this process's
 * executable, and the caller then deletes extras or creates one with CreateShortcut.
 * SetDaemonRunStart checks that an executable named after appName sits in the base directory, then
 * hands off to RegistryDaemon, which opens or creates the Run key and writes or removes the value.
 * Most failures are logged through Trace and turned into a false result or an empty list.
 */
using System.Diagnostics;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Principal;

namespace Utilities.AppTool
{
    /// <summary>
    /// Stateless; every path is recomputed on each access from the environment and the current
    /// process.
    /// </summary>
    public static class SoftwareHelper
    {
        /// <summary>
        /// Per-user Startup folder whose shortcuts the shell launches at logon.
        /// </summary>
        static string systemStartPath => Environment.GetFolderPath(Environment.SpecialFolder.Startup);
        /// <summary>
        /// Full path of the running executable; shortcuts are matched against this exact string.
        /// </summary>
        static string appAllPath => Process.GetCurrentProcess().MainModule.FileName;
        static string desktopPath => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>
        /// 设置当前软件开机自启动/开机启动
        /// </summary>
        /// <param name="appName">自定义的快捷方式名称，必须唯一</param>
        /// <param name="IsStart">开机自启动的开关</param>
        public static void SetMeAutoStart(string appName, bool IsStart)
        {
            
            // Enabling keeps exactly one matching shortcut: with two or more it deletes all but
            // the first, with none it creates one, and with exactly one it does nothing.
            if (IsStart == true)
            {
                // Only shortcuts whose target equals this executable are counted, so shortcuts for
                // other programs are never touched.
                List<string> quicks = GetQuickFromFolder(systemStartPath, appAllPath);
                //如果存在两个及以上，则只保留第一个，删除其余的开机启动快捷方式
                if (quicks.Count >= 2)
                {
                    // Starts at 1 so quicks[0] survives; e.g. three matches delete indexes 1 and
                    // 2.
                    for (int i = 1; i < quicks.Count; i++)
                    {
                        DeleteFile(quicks[i]);
                    }
                }
                //如果不存在，则创建开机启动快捷方式
                else if (quicks.Count < 1)
                {
                    // The new file is appName + ".lnk", so a differently named existing shortcut
                    // to the same exe still counts as a match above. The bool result is ignored
                    // here, so a failed creation is silent.
                    CreateShortcut(systemStartPath, appName, appAllPath, "FocuSee");
                }
            }
            else
            {
                //删除当前程序的所有开机启动快捷方式
                List<string> quicks = GetQuickFromFolder(systemStartPath, appAllPath);
                // Disabling removes every shortcut that targets this executable, whatever its file
                // name.
                if (quicks.Count > 0)
                {
                    for (int i = 0; i < quicks.Count; i++)
                    {
                        DeleteFile(quicks[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 为程序创建快捷方式
        /// </summary>
        /// <param name="directory">快捷方式所在的文件夹</param>
        /// <param name="shortcutName">快捷方式名称</param>
        /// <param name="targetPath">目标路径</param>
        /// <param name="description">描述</param>
        /// <param name="iconLocation">图标路径，格式为"可执行文件或DLL路径, 图标索引号"</param>
        private static bool CreateShortcut(string directory, string shortcutName, string targetPath,
            string description = null, string iconLocation = null)
        {
            // Any failure from directory creation, the COM call or Save is swallowed and reported
            // only as a false return.
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // An existing .lnk with the same name is opened and overwritten by Save rather
                // than duplicated.
                string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
                WshShell shell = new WshShell();
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = targetPath;//指向的目标位置
                // Every shortcut made here launches the target with the single argument "auto".
                shortcut.Arguments = "auto";//自定义参数
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);//工作路径
                shortcut.WindowStyle = 1;//目标应用程序的窗口状态分为普通、最大化、最小化【1,3,7】
                shortcut.Description = description;//描述
                // When no icon is given, the target executable itself supplies the icon.
                shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;//快捷方式图标
                shortcut.Save();
                return true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// 遍历目录下的所有快捷方式，并返回与指定路径关联的快捷方式
        /// </summary>
        /// <param name="directory">目录地址</param>
        /// <param name="targetPath">指定的路径</param>
        private static List<string> GetQuickFromFolder(string directory, string targetPath)
        {
            // On any exception the list collected so far is returned, which may be empty, so
            // callers cannot tell an error from no matches.
            List<string> list = new List<string>();
            try
            {
                list.Clear();
                Trace.TraceInformation("Set Auto StartDirectory:" + directory);
                // Only the top level of the folder is searched, not subfolders.
                string[] quicks = Directory.GetFiles(directory, "*.lnk");
                if (quicks != null && quicks.Length >= 1)
                {
                    for (int i = 0; i < quicks.Length; i++)
                    {
                        // Plain string equality, so it is case-sensitive and a target stored with
                        // different casing or path form does not match.
                        if (GetAppPathFromQuick(quicks[i]) == targetPath)
                        {
                            list.Add(quicks[i]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Auto Startup Errpr:" + e.Message);
            }
            return list;
        }

        /// <summary>
        /// 获取快捷方式指向的目标路径
        /// </summary>
        /// <param name="shortcutPath">快捷方式地址，包含快捷方式的拓展名</param>
        /// <returns></returns>
        private static string GetAppPathFromQuick(string shortcutPath)
        {
            // A missing file yields an empty string, which never equals a real executable path.
            if (File.Exists(shortcutPath))
            {
                WshShell shell = new WshShell();
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
                return shortcut.TargetPath;
            }
            return "";
        }

        private static void DeleteFile(string path)
        {
            // Only an attribute set equal to exactly Directory picks the recursive directory
            // delete; any other combination goes to File.Delete.
            FileAttributes attr = File.GetAttributes(path);
            if (attr == FileAttributes.Directory)
                Directory.Delete(path, true);
            else
                File.Delete(path);
        }

        /// <summary>
        /// 系统守护/Set LockStartup Daemon
        /// </summary>
        /// <param name="appName">DaemonName</param>
        /// <param name="IsStart">Is Open Daemon</param>
        /// <returns>Return False or True</returns>
        public static bool SetDaemonRunStart(string appName, bool IsStart)
        {
            RegistryKey registry = null;
            string daemonPath;
            try
            {
                registry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            }
            catch (Exception ex)
            {
            Trace.TraceWarning("Registry OpenSubKey Exception:" + ex.Message);
            }
            // The helper is expected beside the application's binaries as appName.exe; e.g.
            // appName "Guard" becomes BaseDirectory\Guard.exe.
            daemonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, appName+".exe");
            // Checked before touching the Run value, so a missing executable returns false and
            // leaves the registry as it was.
            if (!File.Exists(daemonPath))
            {
                Trace.TraceWarning($"not found {appName} deamon program.");
                return false;
            }
            // appName is both the Run value name and the executable's base name.
            return RegistryDaemon(IsStart, appName, daemonPath);

        }

        /// <summary>
        /// 注册开机自动运行
        /// </summary>
        /// <param name="started">是否注册</param>
        /// <param name="daemonName">注册表的键</param>
        /// <param name="daemonPath">守护程序路径</param>
        private static bool RegistryDaemon(bool started, string daemonName, string daemonPath)
        {
            // Writing under HKEY_LOCAL_MACHINE usually needs elevated rights; without them the
            // open throws or fails and the create fallback below is tried.
            RegistryKey DaemonServceReg = null;
            try
            {
                DaemonServceReg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("Registry OpenSubKey_2 Exception:" + ex.Message);
            }
            if (DaemonServceReg == null)
            {
                try
                {
                    // Fallback when the key could not be opened; it creates the key or opens it if
                    // present.
                    DaemonServceReg = Registry.LocalMachine.CreateSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Run");

                }
                catch (Exception ex1)
                {
                    Trace.TraceInformation("Create Microsoft Run Registry Exception:" + ex1.Message);
                    DaemonServceReg = null;
                }
            }
            // With neither open nor create succeeding there is no key to change, so it reports
            // failure.
            if (DaemonServceReg == null)
            {
                return false;
            }
            bool isSuccess = true;
            // true writes or overwrites the value with the full path; false deletes it.
            if (started == true)
            {
                try
                {
                    DaemonServceReg.SetValue(daemonName, daemonPath);
                    DaemonServceReg.Close();
                }
                catch (Exception ex)
                {
                    isSuccess = false;
                    Trace.TraceInformation($"Set registryValue Failed!{ex}");
                }
            }
            else
            {
                try
                {
                    // DeleteValue throws when the value is absent, so disabling something never
                    // registered returns false.
                    DaemonServceReg.DeleteValue(daemonName);
                    DaemonServceReg.Close();

                }
                catch (Exception ex)
                {
                    isSuccess = false;
                    Trace.TraceInformation($"Delete registryValue Failed!{ex}");
                }
            }
            return isSuccess;
        }
    }
}
