/*
 * Makes sure the adb_usb.ini file in the user's .android folder lists the vendor id of a given
 * device. CheckADBVenderRecord resolves the path through GetADBUsbFilePath, reads the file or
 * seeds a missing one from an embedded resource, and hands the text to CheckVenderAppendRecord.
 * That method turns the VID into 0x form and appends it when no line already holds it. The path is
 * resolved again before appending, so both steps create the .android folder if it is absent.
 * Results are 1 when the id is already listed, 0 after appending and -1 on a failure.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using System.Reflection;


namespace Core.AndroidSupport
{
    public class ADBUsbTool
    {


        /// <summary>
        /// 检测是否存在adb_usb.ini里面记录的厂商的信息，写在对应adb配置文件里。
        /// </summary>
        /// <param name="VPID">设备的VPID信息</param>
        /// <returns>1--请求都存在 ；0-- 添加成功； -1--添加失败</returns>
        public int CheckADBVenderRecord(string VPID)
        {
            // An empty VPID fails before any file access, so no folder or file is created.
            if (string.IsNullOrEmpty(VPID))
            {
                return -1;
            }
            string content = "";
            // GetADBUsbFilePath is called outside the try below, so an exception from its fallback
            // directory creation reaches the caller.
            string file = GetADBUsbFilePath();
            if (string.IsNullOrEmpty(file))
            {
                return -1;
            }


            try
            {
                if (!File.Exists(file))
                {
                    // 创建
                    // 写入默认内容
                    string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                    // The manifest name is the assembly name plus the resource folder path. If the
                    // resource is absent or empty, content stays empty, no file is written and the
                    // method returns -1.
                    string resourcePath = assemblyName + ".Resource.adb_usb.ini";
                    byte[] data = InitializationFileHelper.GetResourceFile(resourcePath);
                    if (data != null && data.Length > 0)
                    {
                        // FileMode.Create writes the resource bytes exactly, and the same bytes
                        // are decoded as UTF-8 so that the check below works on what was just
                        // written.
                        FileStream fs = new FileStream(file, FileMode.Create, FileAccess.ReadWrite);
                        BinaryWriter bw = new BinaryWriter(fs);
                        bw.Write(data);
                        bw.Close();
                        fs.Close();
                        content = Encoding.UTF8.GetString(data);
                    }
                }
                else
                {
                    FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite);
                    StreamReader sr = new StreamReader(fs);
                    content = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();
                    // Example: an empty file becomes "\r\n" and the split later yields no lines,
                    // so the id is not found. Because the text already ends with a line break, the
                    // id is written as the first line with no blank line before it.
                    if (content.Length == 0)
                    {
                        content = "\r\n";
                    }
                }
            }
            catch (Exception ex)
            {
                // Read and write errors are only traced, and whatever content holds at that point
                // decides the next step.
                System.Diagnostics.Trace.TraceWarning("Read adb_usb.ini exception:" + ex.Message);

            }

            // An empty existing file is read as a single line break, so it does not land here.
            if (string.IsNullOrEmpty(content))
            {
                return -1;
            }

            // 检查添加设备
            int status = CheckVenderAppendRecord(content, VPID);

            // Passes on the appender's status unchanged: 1, 0 or -1.
            return status;
        }



        /// <summary>
        /// 获取adb驱动usb文件路径
        /// </summary>
        /// <returns></returns>
        private string GetADBUsbFilePath()
        {
            // 用户目录范围
            string userProfilePath = "";
            // filePath stays empty unless one of the two home lookups yields a folder, and callers
            // treat an empty path as failure.
            string filePath = "";
            string path = "";
            try
            {
                /// 目录判断
                // 访问%USERPROFILE%\.android 
                // 在%USERPROFILE%上创建子目录.android
                string HomeDrive = Environment.GetEnvironmentVariable("HOMEDRIVE");
                string HomePath = Environment.GetEnvironmentVariable("HOMEPATH");
                // Example: HOMEDRIVE "C:" and HOMEPATH "\Users\dev" give "C:\Users\dev", so the
                // file is "C:\Users\dev\.android\adb_usb.ini". If both variables are unset the
                // concatenation is empty and the fallback below runs.
                string usbProfilePath = HomeDrive + HomePath;
                if (!string.IsNullOrEmpty(usbProfilePath))
                {
                    path = Path.Combine(usbProfilePath, ".android");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    filePath = Path.Combine(path, "adb_usb.ini");
                }
                
            }
            catch (Exception)
            {

            }
            finally
            {
                // The fallback runs only when the environment route left no path, including when
                // that route threw. Directory creation here has no catch of its own.
                if (string.IsNullOrEmpty(filePath))
                {

                    try
                    {
                        userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    }
                    catch (Exception)
                    {
                        userProfilePath = "";
                    }

                    if (!string.IsNullOrEmpty(userProfilePath))
                    {
                        path = Path.Combine(userProfilePath, ".android");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        filePath = Path.Combine(path, "adb_usb.ini");
                    }
                }
            }

            return filePath;
        }


        /// <summary>
        /// 检查信任厂商信息
        /// </summary>
        /// <param name="usbContent"></param>
        /// <param name="VID"></param>
        /// <returns></returns>
        private int CheckVenderAppendRecord(string usbContent, string VID)
        {
            if (string.IsNullOrEmpty(usbContent))
            {
                return -1;
            }

            int count = 0;

            try
            {


                // 获取VID
                string vid = "";
                // The input is uppercased first, so "usb\vid_1a2b&pid_0001" still matches.
                // "VID_1A2B" then becomes "0x1A2B" and finally "0x1a2b", the form that is compared
                // against the file and written to it.
                Match match = Regex.Match(VID.ToUpper(), @"VID_[0-9|A-F]{4}");
                if (match.Success)
                {
                    vid = match.Value;
                    if (!string.IsNullOrEmpty(vid))
                    {
                        vid = vid.Replace("VID_", "0x");
                        vid = vid.ToLower();
                    }
                }
                if (string.IsNullOrEmpty(vid))
                {
                    return -1;
                }

                if (!string.IsNullOrEmpty(usbContent))
                {
                    // Only "\r\n" separates entries, and blank lines are dropped.
                    string[] lines = usbContent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines != null)
                    {

                        bool isTrust = false;

                        foreach (var item in lines)
                        {
                            // Each line is lowercased and trimmed, so " 0X1A2B " counts as the
                            // same vendor.
                            if (item.ToLower().Trim() == vid)
                            {
                                isTrust = true;
                                break;
                            }
                        }


                        if (!isTrust)
                        {
                            // The path is looked up again rather than passed in, which repeats the
                            // folder check.
                            string file = GetADBUsbFilePath();
                            if (!string.IsNullOrEmpty(file))
                            {
                                // Append mode keeps the existing text. The earlier read is used
                                // only to decide whether a line break must be written first.
                                FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write);
                                StreamWriter sw = new StreamWriter(fs);
                                // Without this break, a file whose last line has no terminator
                                // would get the new id joined onto that line.
                                if (!usbContent.EndsWith("\n"))
                                {
                                    sw.WriteLine();
                                }
                                sw.WriteLine(vid);
                                sw.Close();
                                fs.Close();
                                count = 0;
                            }
                        }
                        else
                        {
                            count = 1;
                        }

                    }

                }

            }
            catch (Exception)
            {
                // Any exception, including one thrown while appending, turns the result into -1.
                count = -1;
            }
            return count;
        }


    }
}
