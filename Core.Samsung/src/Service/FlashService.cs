using Core.Samsung.Interface;
using Core.Samsung.Model;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Core.Samsung.Service
{
    /// <summary>
    /// Flashes a downloaded firmware archive: ExtractRom unpacks the archive beside itself, StartFlash
    /// runs Flash.Shell.exe with the AP, BL, CP and CSC files and turns its "MaxSize->" and
    /// "CurrentSize->" lines into progress; completion is reached when the written size reaches the
    /// total. Flash.Shell.exe is taken from the folder of the device tools (setting "DeviceToolsFolder",
    /// else the program's folder). StartFlash blocks until the run ends.
    /// </summary>
    public class FlashService : IFlashRomService
    {
        public static string ToolsFolder { get; set; } = ConfigurationManager.AppSettings["DeviceToolsFolder"];

        public event Action<string, bool> DeviceConnectEvent;
        public event Action<FlashStep, double, double> ProgressEvent;
        public event Action<bool> CompleteEvent;

        private Process _process;
        private bool _stop;
        private bool _completed;
        private double _maxSize;
        private string _path;

        public void Init()
        {
            _stop = false;
            _completed = false;
            _maxSize = 0;
            _process = null;
        }

        /// <summary>
        /// Unpacks the archive into a folder of the same name beside it and returns that folder, or
        /// null when the archive cannot be read. Files already unpacked whole are kept.
        /// </summary>
        public string ExtractRom(string zipPath)
        {
            if (string.IsNullOrEmpty(zipPath) || !File.Exists(zipPath))
                return null;
            var folder = Path.Combine(Path.GetDirectoryName(zipPath), Path.GetFileNameWithoutExtension(zipPath));
            try
            {
                using (var zip = ZipFile.OpenRead(zipPath))
                {
                    double total = zip.Entries.Sum(p => p.Length), done = 0;
                    var buffer = new byte[1 << 20];
                    foreach (var entry in zip.Entries.Where(p => p.Name.Length > 0))
                    {
                        var target = Path.Combine(folder, entry.Name);
                        if (!(File.Exists(target) && new FileInfo(target).Length == entry.Length))
                        {
                            Directory.CreateDirectory(folder);
                            using (var input = entry.Open())
                            using (var output = File.Create(target))
                            {
                                int read;
                                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    output.Write(buffer, 0, read);
                                    done += read;
                                    ProgressEvent?.Invoke(FlashStep.Extract, total, done);
                                }
                            }
                        }
                        else
                            done += entry.Length;
                    }
                    ProgressEvent?.Invoke(FlashStep.Extract, total, done);
                }
                return folder;
            }
            catch (Exception e) when (e is InvalidDataException || e is IOException)
            {
                Trace.TraceError($"Extract rom failed: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Flashes the AP, BL and CP files of the folder with one CSC file: HOME_CSC (keeps the user's
        /// data) for a repair, the full CSC otherwise or when erase is asked. CompleteEvent reports true
        /// once the written size reaches the total, false when the run ends before that.
        /// </summary>
        public void StartFlash(string path, bool repair, bool erase = false)
        {
            _stop = false;
            _completed = false;
            _maxSize = 0;
            _path = path;
            string ap = Find(path, "AP_"), bl = Find(path, "BL_"), cp = Find(path, "CP_");
            string csc = repair && !erase ? Find(path, "HOME_CSC_") ?? Find(path, "CSC_") : Find(path, "CSC_") ?? Find(path, "HOME_CSC_");
            var program = Path.Combine(string.IsNullOrEmpty(ToolsFolder) ? AppDomain.CurrentDomain.BaseDirectory : ToolsFolder, "Flash.Shell.exe");
            if (ap == null || !File.Exists(program))
            {
                Trace.TraceError($"Flash not started, AP file: {ap}, program: {program}");
                CompleteEvent?.Invoke(false);
                return;
            }
            Trace.TraceInformation($"Start flash {ap}");
            try
            {
                _process = new Process
                {
                    StartInfo =
                    {
                        FileName = program,
                        Arguments = string.Join(" ", new[] { ap, bl, cp, csc }.Select(p => $"\"{p}\"")),
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true
                    }
                };
                _process.OutputDataReceived += (s, e) => OnOutput(e.Data);
                _process.Start();
                _process.BeginOutputReadLine();
                _process.WaitForExit();
                _process.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError($"Flash failed: {e.Message}");
            }
            if (!_completed && !_stop)
            {
                DeviceConnectEvent?.Invoke(path, false);
                CompleteEvent?.Invoke(false);
            }
        }

        private void OnOutput(string line)
        {
            if (string.IsNullOrEmpty(line) || _completed)
                return;
            if (line.StartsWith("MaxSize->") && double.TryParse(line.Substring(9), NumberStyles.Float, CultureInfo.InvariantCulture, out var max))
            {
                // The first total shows that the phone in download mode took the download.
                if (_maxSize == 0)
                    DeviceConnectEvent?.Invoke(_path, true);
                _maxSize = max;
            }
            else if (line.StartsWith("CurrentSize->") && double.TryParse(line.Substring(13), NumberStyles.Float, CultureInfo.InvariantCulture, out var current) && _maxSize > 0)
            {
                ProgressEvent?.Invoke(FlashStep.FlashRom, _maxSize, Math.Min(current, _maxSize));
                if (current >= _maxSize)
                {
                    _completed = true;
                    CompleteEvent?.Invoke(true);
                    // Flash.Shell stays open after the download; it is ended once the phone has it all.
                    EndProcess();
                }
            }
        }

        private static string Find(string folder, string prefix)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;
            return Directory.GetFiles(folder, prefix + "*").OrderBy(p => p).FirstOrDefault();
        }

        public void Stop()
        {
            _stop = true;
            EndProcess();
        }

        private void EndProcess()
        {
            try
            {
                if (_process != null && !_process.HasExited)
                    _process.Kill();
            }
            catch (Exception e)
            {
                Trace.TraceWarning($"End flash process failed: {e.Message}");
            }
        }
    }
}
