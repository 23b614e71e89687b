/*
 * Downloads and decrypts firmware archives by driving an external command-line tool, keeping
 * candidate releases in a list where one entry is flagged as current. A StartDownload overload
 * fills that list, either through a version lookup or from a given RomInfo. DownloadCurrentVersion
 * then reuses an encrypted archive already in the Model-Region-PDA folder or downloads one, falls
 * back to the newest release when the download reports no file name, decrypts it and checks the
 * result with ZIP_7z. The tool's redirected output feeds _tempRomName and ProgressEvent through
 * one handler, and Stop sets a flag the download checks between steps.
 */
using Core.Samsung.Enums;
using Core.Samsung.Interface;
using Core.Samsung.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Utilities.ZIP_7z;

namespace Core.Samsung.Service
{
    public class SamsungService : ISamsungService
    {
        /// <summary>
        /// Characters that cmd.exe treats as operators, quoting, variable expansion or line breaks;
        /// release fields are pasted into command text unquoted, so a field containing any of these
        /// stops the command before it is built.
        /// </summary>
        private static readonly char[] UnsafeCommandChars = { '&', '|', '<', '>', '^', '"', '%', '\r', '\n' };

        /// <summary>
        /// Name of the encrypted archive being worked on: filled from a file found in the folder or
        /// from the tool's "downloading" line, empty after Reset, null after a failed decrypt.
        /// </summary>
        private string _tempRomName;
        public event Action<PrepareRomStep, long, long> ProgressEvent;
        public event Action<RomGetError> ErrorEvent;
        /// <summary>
        /// Stage sent with each ProgressEvent; set to decrypt before decryption and back to
        /// download by Reset or a retry.
        /// </summary>
        private PrepareRomStep _currentPrepareRomStep;

        /// <summary>
        /// Set by Stop and cleared by each StartDownload; DownloadCurrentVersion checks it after
        /// the download and after decryption.
        /// </summary>
        private bool stop;
        /// <summary>
        /// Candidate releases; the methods below select the entry with CurrentRom set via First,
        /// which throws if none is flagged.
        /// </summary>
        private List<RomInfo> _samsungRomModels;

        private long _currentSize;
        private long _totalSize;

        /// <summary>
        /// 获取ROM信息
        /// </summary>
        /// <param name="version"></param>
        public List<RomInfo> GetRomInfo(string version)
        {
            _samsungRomModels = new List<RomInfo>();
            var romService = new DowngradeService();
            _samsungRomModels = romService.GetRomInfos(version, null);
            if (_samsungRomModels.Count > 0)
            {
                // Guarantees a flagged entry whenever the list is non-empty, because later steps
                // select it with First(p => p.CurrentRom); an existing flag is kept.
                if (_samsungRomModels.FirstOrDefault(p => p.CurrentRom) == null)
                    _samsungRomModels.First().CurrentRom = true;
            }
            Trace.TraceInformation($"Get Rom Info Count : {_samsungRomModels.Count}");
            return _samsungRomModels;
        }

        /// <summary>
        /// 获取最新的版本
        /// </summary>
        /// <returns></returns>
        public string GetLastestVersion()
        {
            if (_samsungRomModels.Count == 0)
                return null;
            // Model and Region go into the command unquoted, so a release containing shell
            // characters yields null instead of running anything.
            if (HasUnsafeCommandChars(_samsungRomModels.First(p => p.CurrentRom)))
                return null;

            var result = ExecuteCmd($"samloader.exe -m {_samsungRomModels.First(p => p.CurrentRom).Model} -r {_samsungRomModels.First(p => p.CurrentRom).Region} checkupdate").Split('\n');
            Trace.TraceInformation($"Get Lastest Rom Info : {result[4]}");
            // The answer is the fifth output line with its carriage return removed;
            // DownloadLatestRom splits it on '/' into PDA, CSC and modem parts.
            return result[4].TrimEnd('\r');
        }

        /// <summary>
        /// 下载指定ROMm版本号
        /// </summary>
        /// <returns></returns>
        private string DownloadCurrentVersion(string ROMPath, bool isRetry = false)
        {
            // Ends every running process named samloader before files in the folder are touched or
            // a new download starts.
            KillProcess();
            if (!_samsungRomModels.Any())
                return null;
            if (HasUnsafeCommandChars(_samsungRomModels.First(p => p.CurrentRom)))
                return null;

            // One folder per release: Model "A", Region "B", PDA "C" gives ROMPath\A-B-C;
            // GetRomPath builds the same name.
            var currentPath = Path.Combine(ROMPath, $"{_samsungRomModels.First(p => p.CurrentRom).Model}-{_samsungRomModels.First(p => p.CurrentRom).Region}-{_samsungRomModels.First(p => p.CurrentRom).PDA}");
            if (string.IsNullOrEmpty(_tempRomName))
            {
                if (!Directory.Exists(currentPath))
                    Directory.CreateDirectory(currentPath);
                else
                {
                    // An encrypted archive left in the folder (name containing .zip.enc) is reused
                    // instead of being downloaded again.
                    if (new DirectoryInfo(currentPath).GetFiles().Length > 0)
                    {
                        var files = new DirectoryInfo(currentPath).GetFiles();
                        foreach (var item in files)
                        {
                            if (item.Name.Contains(".zip.enc"))
                            {
                                _tempRomName = item.Name;
                                break;
                            }
                        }
                    }
                }
                // The output handler sets _tempRomName from the tool's "downloading" line; if no
                // such line appears, the name stays empty.
                if (string.IsNullOrEmpty(_tempRomName))
                    SyncCmdExcute(
                        $"samloader.exe -m {_samsungRomModels.First(p => p.CurrentRom).Model} -r {_samsungRomModels.First(p => p.CurrentRom).Region} download -v {_samsungRomModels.First(p => p.CurrentRom).PDA}/{_samsungRomModels.First(p => p.CurrentRom).CSC}/{_samsungRomModels.First(p => p.CurrentRom).ModemCP}/{_samsungRomModels.First(p => p.CurrentRom).PDA} -O \"{currentPath}\"");
            }
            if (stop)
                return null;

            // No file name from the download means falling back to the newest release;
            // DownloadLatestRom may move currentPath to that release's folder.
            if (string.IsNullOrEmpty(_tempRomName) && !DownloadLatestRom(ref currentPath, ROMPath))
                return null;
            // The fallback can also end without a reported file name, so the name is checked
            // again.
            if (string.IsNullOrEmpty(_tempRomName))
                return null;

            var encPath = Path.Combine(currentPath, _tempRomName);
            // If the named archive is not on disk, no decryption is tried and null is returned.
            if (File.Exists(encPath))
            {
                var result = DecryptRom(currentPath, encPath);
                if (stop)
                    return null;
                //result error
                if (result == null)
                {
                    // Deletes everything in the folder and starts again from the download, once; a
                    // second broken archive gives up.
                    if (new DirectoryInfo(currentPath).GetFiles().Length > 0)
                    {
                        var files = new DirectoryInfo(currentPath).GetFiles();
                        foreach (var file in files)
                        {
                            // A file that cannot be deleted is retried once after killing the
                            // tool; a second failure throws out of this method.
                            try
                            {
                                file.Delete();
                            }
                            catch
                            {
                                KillProcess();
                                file.Delete();
                            }
                        }
                    }
                    _tempRomName = null;
                    _currentPrepareRomStep = PrepareRomStep.download;
                    // isRetry limits this to one fresh download; the nested call returns null if
                    // its archive also fails the check.
                    return isRetry ? null : DownloadCurrentVersion(ROMPath, true);
                }
                else
                    return result;
            }
            return null;
        }

        /// <summary>
        /// 解密固件
        /// </summary>
        /// <returns></returns>
        private string DecryptRom(string currentPath, string encPath)
        {
            _currentPrepareRomStep = PrepareRomStep.decrypt;
            // Drops the last five characters: "fw.zip.enc4" becomes "fw.zip", and the last
            // character, "4", is passed as -V below.
            var romPath = Path.Combine(currentPath, _tempRomName.Substring(0, _tempRomName.Length - 5));
            // An existing decrypted file is not decrypted again but still goes through the
            // completeness check; the tool runs without redirected output, so no progress events
            // are raised while decrypting.
            if (!File.Exists(romPath))
                ExecuteFastCmd(
                        $"-m {_samsungRomModels.First(p => p.CurrentRom).Model} -r {_samsungRomModels.First(p => p.CurrentRom).Region} decrypt -v {_samsungRomModels.First(p => p.CurrentRom).PDA}/{_samsungRomModels.First(p => p.CurrentRom).CSC}/{_samsungRomModels.First(p => p.CurrentRom).ModemCP}/{_samsungRomModels.First(p => p.CurrentRom).PDA} -V {_tempRomName.Substring(_tempRomName.Length - 1)} -i \"{encPath}\" -o \"{romPath}\"");
            // ZIP_7z decides success; a null result makes the caller delete the folder's files and
            // retry the download.
            if (CheckRomCompleteness(romPath))
                return romPath;
            else
                return null;
        }

        /// <summary>
        /// 下载最新的固件
        /// </summary>
        /// <returns></returns>
        private bool DownloadLatestRom(ref string currentPath, string ROMPath)
        {
            // Asks the tool for the newest release of the current Model and Region; a null or
            // empty answer ends the fallback with false.
            var version = GetLastestVersion();
            if (string.IsNullOrEmpty(version))
                return false;
            // An answer "P/C/M" becomes PDA P, CSC C and ModemCP M.
            var versions = version.Split('/');
            var samsungRomModel = new RomInfo();
            samsungRomModel.Model = _samsungRomModels.First(p => p.CurrentRom).Model;
            samsungRomModel.Region = _samsungRomModels.First(p => p.CurrentRom).Region;
            samsungRomModel.PDA = versions[0];
            samsungRomModel.CSC = versions[1];
            samsungRomModel.ModemCP = versions[2];
            samsungRomModel.CurrentRom = true;
            if (HasUnsafeCommandChars(samsungRomModel))
                return false;
            // The new release becomes the only flagged entry, so every following First(p =>
            // p.CurrentRom), including in DecryptRom, uses it.
            _samsungRomModels.ForEach(s => s.CurrentRom = false);
            _samsungRomModels.Add(samsungRomModel);

            // Passed back through ref so the caller looks for the archive in the new release's
            // folder.
            currentPath = Path.Combine(ROMPath, $"{_samsungRomModels.First(p => p.CurrentRom).Model}-{_samsungRomModels.First(p => p.CurrentRom).Region}-{_samsungRomModels.First(p => p.CurrentRom).PDA}");
            if (!Directory.Exists(currentPath))
                Directory.CreateDirectory(currentPath);
            SyncCmdExcute(
                       $"samloader.exe -m {_samsungRomModels.First(p => p.CurrentRom).Model} -r {_samsungRomModels.First(p => p.CurrentRom).Region} download -v {_samsungRomModels.First(p => p.CurrentRom).PDA}/{_samsungRomModels.First(p => p.CurrentRom).CSC}/{_samsungRomModels.First(p => p.CurrentRom).ModemCP}/{_samsungRomModels.First(p => p.CurrentRom).PDA} -O \"{currentPath}\"");
            // True only means the download ran; the caller still checks whether a file name was
            // reported.
            return true;
        }

        private static bool HasUnsafeCommandChars(RomInfo rom)
        {
            // Checks the five fields that are placed into commands; null fields pass.
            return new[] { rom.Model, rom.Region, rom.PDA, rom.CSC, rom.ModemCP }
                .Any(v => v != null && v.IndexOfAny(UnsafeCommandChars) >= 0);
        }

        /// <summary>
        /// 执行cmd
        /// </summary>
        /// <param name="cmd"></param>
        public static string ExecuteCmd(string cmd)
        {
            var p = new Process
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                }
            };
            p.Start();

            // Appending &exit makes cmd.exe close after the command, so ReadToEnd reaches the end
            // of the stream; the returned text is cmd.exe's whole standard output, not only the
            // tool's.
            p.StandardInput.WriteLine(cmd + "&exit");
            p.StandardInput.AutoFlush = true;
            // Stderr is drained in the background while stdout is read, so a full pipe cannot
            // block the child process.
            var errorTask = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEnd();
            errorTask.Wait();
            p.WaitForExit();
            p.Close();
            return output;
        }

        /// <summary>
        /// Starts the tool directly with the given arguments, without cmd.exe or redirected output,
        /// and blocks until it exits; the caller learns the outcome only from the files left
        /// behind.
        /// </summary>
        public void ExecuteFastCmd(string cmd)
        {
            var pro = new Process
            {
                StartInfo =
                {
                    FileName = "samloader.exe",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = cmd
                }
            };
            pro.Start();
            pro.WaitForExit();
            pro.Close();
        }

        public void SyncCmdExcute(string cmd)
        {
            Trace.TraceInformation($"Samsung Cmd: {cmd}");
            var pro = new Process
            {
                StartInfo =
                {
                    CreateNoWindow = true,
                    FileName = "cmd.exe",
                    UseShellExecute = false,
                    RedirectStandardError = false
                }
            };
            // Output lines go to Process_OutputDataReceived, which sets _tempRomName and raises
            // ProgressEvent on a thread-pool thread.
            pro.OutputDataReceived += Process_OutputDataReceived;
            pro.StartInfo.RedirectStandardInput = true;//重定向输入
            pro.StartInfo.RedirectStandardOutput = true;//重定向输出
            pro.Start();
            pro.StandardInput.WriteLine(cmd);
            // Sending exit after the command makes cmd.exe end once the tool finishes, which lets
            // WaitForExit return.
            pro.StandardInput.WriteLine("exit");
            pro.BeginOutputReadLine();
            // With asynchronous output reading, this parameterless overload also waits for the
            // output stream to end, so _tempRomName is set before the caller reads it.
            pro.WaitForExit();
            pro.Close();
        }

        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Data))
                return;
            //enc Rom
            if (e.Data.StartsWith("downloading"))
            {
                // Skips the 12-character prefix "downloading ": "downloading fw.zip.enc4" gives
                // "fw.zip.enc4".
                _tempRomName = e.Data.Substring(12);
            }
            else if (e.Data.Contains('/'))
            {
                // Progress lines read as current/total: "1024/4096" raises ProgressEvent(step,
                // 1024, 4096); lines whose first two parts are not integers are ignored.
                var sizes = e.Data.Split('/');
                if (long.TryParse(sizes[0], out _currentSize) && long.TryParse(sizes[1], out _totalSize))
                    ProgressEvent?.Invoke(_currentPrepareRomStep, _currentSize, _totalSize);
            }
        }

        /// <summary>
        /// 开始下载指定版本
        /// </summary>
        /// <returns></returns>
        public string StartDownload(string version, string romPath)
        {
            // Clears a previous Stop so this run is not cut short.
            stop = false;
            if (string.IsNullOrEmpty(version))
            {
                ErrorEvent?.Invoke(RomGetError.EmptyPDA);
                return null;
            }
            // Reset empties _tempRomName, so DownloadCurrentVersion searches the folder or
            // downloads instead of reusing the previous run's name.
            Reset();
            GetRomInfo(version);
            return DownloadCurrentVersion(romPath);
        }

        /// <summary>
        /// 开始下载指定用户信息
        /// </summary>
        /// <returns></returns>
        public string StartDownload(RomInfo samsungRomModel, string romPath)
        {
            stop = false;
            // Flags the caller's own object as current and makes it the only candidate, replacing
            // any earlier lookup.
            samsungRomModel.CurrentRom = true;
            Reset();
            _samsungRomModels = new List<RomInfo>();
            _samsungRomModels.Add(samsungRomModel);
            return DownloadCurrentVersion(romPath);
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void Reset()
        {
            _tempRomName = "";
            _currentPrepareRomStep = PrepareRomStep.download;
        }

        /// <summary>
        /// 检查版本可用性
        /// </summary>
        /// <param name="version"></param>
        public bool CheckVersionAvailable(ref RomInfo version)
        {
            // GetRomInfo replaces the shared list; on success the ref argument is swapped for the
            // flagged entry from that list, so the caller gets that object back.
            var versions = GetRomInfo(version.PDA);
            if (!versions.Any())
            {
                Trace.TraceInformation("Incorrect base version:" + version.PDA);
                // matchError shares its value with GetVersionFail.
                ErrorEvent?.Invoke(RomGetError.matchError);
                return false;
            }
            Trace.TraceInformation("Base version:" + version.PDA);
            version = _samsungRomModels.First(p => p.CurrentRom);
            return true;
        }

        public void Stop()
        {
            // The flag lets DownloadCurrentVersion return null at its next check, while the kills
            // end the running tool and whatever ZIP_7z's KillProcess targets.
            stop = true;
            KillProcess();
            new ZIP_7z().KillProcess();
        }

        public void KillProcess()
        {
            try
            {
                // Matches by process name, so every samloader process on the machine is ended; any
                // failure is ignored.
                Process[] proc = Process.GetProcessesByName("samloader");
                if (proc != null && proc.Count() > 0)
                {
                    foreach (Process p in proc)
                    {
                        p.Kill();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取romPath
        /// </summary>
        /// <param name="romDir"></param>
        /// <param name="samsungRomModel"></param>
        /// <returns></returns>
        public string GetRomPath(string romDir, RomInfo samsungRomModel)
        {
            // Uses the same Model-Region-PDA folder as the download and returns the first file
            // whose path ends in .zip, which matches the decrypted output and not the encrypted
            // name; null when the folder or file is missing.
            var currentPath = Path.Combine(romDir, $"{samsungRomModel.Model + "-" + samsungRomModel.Region + "-" + samsungRomModel.PDA}");
            if (Directory.Exists(currentPath))
            {
                var info = new DirectoryInfo(currentPath).GetFiles()?.ToList().FirstOrDefault(p => p.FullName.EndsWith(".zip"));
                return info?.FullName;
            }
            return null;
        }

        /// <summary>
        /// Delegates to ZIP_7z.Completeness; DecryptRom treats false as a broken archive.
        /// </summary>
        public bool CheckRomCompleteness(string romPath) => new ZIP_7z().Completeness(romPath);
    }
}
