using System;
using System.Diagnostics;
using System.IO;

namespace Utilities.ZIP_7z
{
    /// <summary>
    /// Runs the 7-Zip program (7z.exe beside the application) on archives.
    /// </summary>
    public class ZIP_7z
    {
        private const string ProcessName = "7z";

        public string SevenZipPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ProcessName + ".exe");

        /// <summary>
        /// Tests the archive ("7z t"); true when 7-Zip finds every entry whole.
        /// </summary>
        public bool Completeness(string archivePath)
        {
            if (!File.Exists(archivePath) || !File.Exists(SevenZipPath))
                return false;
            try
            {
                var start = new ProcessStartInfo(SevenZipPath, "t \"" + archivePath + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true
                };
                using (var process = Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0 && output.Contains("Everything is Ok");
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("7z test of <{0}> failed: {1}", archivePath, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Ends every running 7-Zip process.
        /// </summary>
        public void KillProcess()
        {
            foreach (var process in Process.GetProcessesByName(ProcessName))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("Kill 7z failed: " + ex.Message);
                }
            }
        }
    }
}
