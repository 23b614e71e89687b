/*
 * Finds a disk to hold a backup folder and reports free space for a named drive. It uses WMI
 * Win32_LogicalDisk for the search and System.IO.DriveInfo for lookups of a single drive.
 * GetMaxDiskSpace walks every logical disk and keeps the removable or fixed one with the most free
 * space, except that the drive holding the system folder cannot raise the free-space bar. It then
 * creates BackupDir on the chosen drive, and if that throws it retries on the previous best drive.
 * GetHardDiskFreeSpace and GetHardDiskInfo reduce any path to its drive root and match it against
 * DriveInfo.Name; the methods are static and share no state.
 */
using Utilities.EncryptAndDecrypt;
using Utilities.Exceptions;
using Utilities.Extensions;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Management;
using System.Net.Security;
using System.Security.Cryptography;

namespace Utilities.Disk
{
    public static class DiskTool
    {
        /// <summary>  
        /// 获取最大剩余的磁盘空间盘符  
        /// </summary>  
        /// <returns></returns>  
        public static string GetMaxDiskSpace(string BackupDir = "calriVio")
        {
            // newpath stays empty only when no drive is found and BackupDir is empty; otherwise it
            // ends as a drive root or as a folder under one.
            string newpath = "";

            ManagementClass mc = new ManagementClass("Win32_LogicalDisk");
            ManagementObjectCollection moc = mc.GetInstances();
            // space is the free-space bar a disk must beat; drive and drive2 hold the current and
            // the previous winner's name, such as "D:", which WMI gives without a trailing
            // backslash.
            long space = 0;  //保存最大剩余空间  
            string drive = "";  //保存盘符  

            string drive2 = "";
            // Full path of the system folder, e.g. C:\Windows\System32; its drive prefix is
            // compared with each candidate.
            string windowsDriver = Environment.GetFolderPath(Environment.SpecialFolder.System);
            foreach (ManagementObject mo in moc)
            {
                try
                {
                    // DriveType is compared as text; a disk whose properties throw when read is
                    // skipped by the empty catch below.
                    string driveType = mo["DriveType"].ToString();
                    if (driveType != "2" && driveType != "3")
                    {
                        //DriveType ='2'(可移动磁盘) or'3'(固定磁盘)  
                        continue;
                    }
                    // Disks whose Size is zero or missing are ignored, since Convert.ToInt64 turns
                    // a null into 0.
                    if (Convert.ToInt64(mo["Size"]) > 0)
                    {
                        long remainFreeSpace = Convert.ToInt64(mo["FreeSpace"]);
                        if (space < remainFreeSpace)
                        {
                            // The old winner becomes the fallback before drive is overwritten, so
                            // drive2 names the disk that held the lead before the current one.
                            drive2 = drive;
                            //获取磁盘卷标  
                            drive = mo["Name"].ToString();

                            // The system drive's name stays in drive but space is not raised, so
                            // any later disk with more free space than the bar replaces it. Trace
                            // with C: (system, 50 GB free), D: (30 GB) and E: (80 GB) in that
                            // order: C: leaves the bar at 0, D: sets it to 30, E: sets it to 80,
                            // ending with drive E: and drive2 D:.
                            if (windowsDriver.StartsWith(drive, StringComparison.OrdinalIgnoreCase))
                                continue;

                            space = remainFreeSpace;
                        }
                    }
                }
                catch
                {
                }
            }
            // With no qualifying disk, the root of the system folder, e.g. "C:", is used instead,
            // and newpath is then set only when BackupDir is given.
            if (!drive.IsNullOrEmpty())
            {
                newpath = drive + "\\";
            }
            else
            {
                drive = Path.GetPathRoot(windowsDriver).Replace("\\", "");
            }

            try
            {
                if (!string.IsNullOrEmpty(BackupDir))
                {
                    // Trace with the default BackupDir: drive "E:" gives E:\calriVio, which is
                    // created if missing.
                    newpath = System.IO.Path.Combine(drive + "\\", BackupDir);

                    if (!Directory.Exists(newpath)) Directory.CreateDirectory(newpath);
                }
            }
            catch (Exception exception)
            {
                // Creating the folder failed, so the previous winner in drive2 is tried the same
                // way. A second failure is only logged, and newpath then holds the failing drive2
                // path; with an empty drive2 the first failing path is returned.
                Trace.TraceInformation("get mask disk exception:" + exception.Message + "Path:" + newpath);
                if (!string.IsNullOrEmpty(drive2))
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(BackupDir))
                        {
                            newpath = System.IO.Path.Combine(drive2 + "\\", BackupDir);

                            if (!Directory.Exists(newpath)) Directory.CreateDirectory(newpath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("create mask disk path failed:" + ex.Message + "Path:" + newpath);
                    }
                }
                else
                {
                    Trace.TraceInformation("can not get mask disk space");
                }
            }
            return newpath;
        }

        /// <summary> 
        /// 获取指定驱动器的剩余空间大小(单位为B) 
        /// </summary> 
        /// <param name="str_HardDiskName">只需输入代表驱动器的字母即可 </param> 
        /// <returns></returns> 
        public static long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            // Returns TotalFreeSpace in bytes, or -1 when no drive name matches; a matching drive
            // that is not ready makes TotalFreeSpace throw IOException, which is not caught here.
            bool get = false;
            long HardDiskSpace = 0;
            // Everything from the first backslash on is dropped and one backslash is appended, so
            // "D:\data\x" and "D:" both become "D:\", the form DriveInfo.Name uses; the == match
            // is case-sensitive.
            str_HardDiskName = str_HardDiskName.Split('\\')[0] + "\\";
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    HardDiskSpace = drive.TotalFreeSpace;
                    get = true;
                }
            }
            if (get == false)
            {
                HardDiskSpace = -1;
            }
            return HardDiskSpace;
        }

        /// <summary>  
        /// 获取某个盘的硬盘
        /// </summary>  
        /// <returns>成功的话是获取某个盘的硬盘，失败就是null</returns>  
        public static System.IO.DriveInfo GetHardDiskInfo(string str_HardDiskName)
        {
            // Uses the same root normalization as GetHardDiskFreeSpace; the result is the matching
            // DriveInfo, or null when none matches.
            str_HardDiskName = str_HardDiskName.Split('\\')[0] + "\\";
            DriveInfo[] s = DriveInfo.GetDrives();
            System.IO.DriveInfo driveInfo = null;

            foreach (System.IO.DriveInfo drive in s)
            {
                if (drive.Name == str_HardDiskName)
                {
                    driveInfo = drive;
                    break;
                }
            }
            return driveInfo;
        }
    }
}
