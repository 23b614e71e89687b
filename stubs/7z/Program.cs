// Stands in for the 7-Zip command-line program (7z.exe) that Update releases and runs:
// it hands its arguments unchanged to the system's 7z (Debian package p7zip-full) and returns its exit code.
using System.Diagnostics;
using System.Linq;

namespace SevenZipProgram
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var start = new ProcessStartInfo("7z", string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
