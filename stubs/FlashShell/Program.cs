// Stands in for Flash.Shell.exe and the phone in download mode behind it (the vendor's flashing library
// SS_DL.dll and the phone are not rebuilt). Takes the same arguments, <AP> [<BL> [<CP> [<CSC>]]], and writes
// each file to the phone: the folder "download" under the phone data folder (environment variable
// PHONE_STANDIN_DIR, as for the adb stand-in). Prints "MaxSize-><total bytes>" once and "CurrentSize-><bytes
// written>" as it goes, as Flash.Shell does; with no phone or a missing file it reports the error and exits 1.
using System;
using System.IO;
using System.Linq;

namespace FlashShellStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var files = args.Where(p => p.Length > 0).ToList();
            if (files.Count == 0)
                return 0;
            string phone = Environment.GetEnvironmentVariable("PHONE_STANDIN_DIR");
            if (string.IsNullOrEmpty(phone) || !Directory.Exists(phone))
            {
                Console.Error.WriteLine("no phone in download mode");
                return 1;
            }
            var missing = files.FirstOrDefault(p => !File.Exists(p));
            if (missing != null)
            {
                Console.Error.WriteLine("file not found: " + missing);
                return 1;
            }
            var target = Directory.CreateDirectory(Path.Combine(phone, "download")).FullName;
            long total = files.Sum(p => new FileInfo(p).Length), done = 0;
            Console.WriteLine($"MaxSize->{total}");
            var buffer = new byte[1 << 20];
            foreach (var file in files)
            {
                using (var input = File.OpenRead(file))
                using (var output = File.Create(Path.Combine(target, Path.GetFileName(file))))
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        Console.WriteLine($"CurrentSize->{done}");
                    }
                }
            }
            return 0;
        }
    }
}
