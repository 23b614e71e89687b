// Stands in for the Android Debug Bridge (adb.exe) and the phone behind it: answers the adb commands the code
// issues (devices, forward, shell, install, uninstall, push, pull, server commands) from a folder of test data.
// Root folder: environment variable PHONE_STANDIN_DIR, else the path written in "phone.dir" beside this program.
// Layout: <root>/devices/<serial>/{props.txt (key=value), packages.txt, processes.txt ("<name> <rss KB>" a line: the
// running processes that "shell ps" lists and "am force-stop" ends), state.txt, sdcard/...};
// "install <file>" registers the package that the file names on a line "package: name='<package>'" (the phone-side
// app's placeholder, stubs/PhoneAgent/PhoneApp.txt) and refuses a file that names none;
// forwards go to the agent stand-in whose control port is in <root>/agent.port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AdbStandIn
{
    public static class Program
    {
        static string _root;
        static bool _rootShell;

        public static int Main(string[] args)
        {
            _root = Environment.GetEnvironmentVariable("PHONE_STANDIN_DIR");
            string dirFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phone.dir");
            if (string.IsNullOrEmpty(_root) && File.Exists(dirFile))
                _root = File.ReadAllText(dirFile).Trim();
            if (string.IsNullOrEmpty(_root))
                return Fail("error: no phone data folder (set PHONE_STANDIN_DIR)");
            List<string> a = args.ToList();
            string serial = null;
            if (a.Count > 1 && a[0] == "-s")
            {
                serial = a[1].Trim('"');
                a.RemoveRange(0, 2);
            }
            if (a.Count > 0 && a[0] == "wait-for-device")
            {
                a.RemoveAt(0);
                if (serial != null && !Directory.Exists(DeviceDir(serial)))
                    return Fail($"error: device '{serial}' not found");
            }
            if (a.Count == 0)
                return 0;
            string cmd = a[0];
            a.RemoveAt(0);
            switch (cmd)
            {
                case "devices":
                    return Devices();
                case "start-server":
                case "kill-server":
                case "usb":
                    return 0;
            }
            if (serial == null)
                serial = Serials().FirstOrDefault();
            if (serial == null || !Directory.Exists(DeviceDir(serial)))
                return Fail($"error: device '{serial}' not found");
            switch (cmd)
            {
                case "forward": return Forward(serial, a);
                case "shell": return Shell(serial, a.Count == 1 ? a[0].Split(' ').ToList() : a);
                case "install": return Install(serial, a.LastOrDefault());
                case "uninstall": return Uninstall(serial, a.LastOrDefault());
                case "push": return Copy(serial, a[0], MapPath(serial, a[1]), a[1], "pushed");
                case "pull": return Copy(serial, MapPath(serial, a[0]), a[1], a[0], "pulled");
                case "logcat": return 0;
            }
            return Fail("adb: unknown command " + cmd);
        }

        static int Fail(string message)
        {
            Console.Error.Write(message + "\r\n");
            Console.Out.Write(message + "\r\n");
            return 1;
        }

        static string DeviceDir(string serial) => Path.Combine(_root, "devices", serial);

        static IEnumerable<string> Serials()
        {
            string dir = Path.Combine(_root, "devices");
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(s => s) : Enumerable.Empty<string>();
        }

        static int Devices()
        {
            StringBuilder sb = new StringBuilder("List of devices attached\r\n");
            foreach (string s in Serials())
            {
                string stateFile = Path.Combine(DeviceDir(s), "state.txt");
                sb.Append(s + "\t" + (File.Exists(stateFile) ? File.ReadAllText(stateFile).Trim() : "device") + "\r\n");
            }
            Console.Out.Write(sb.Append("\r\n").ToString());
            return 0;
        }

        static Dictionary<string, string> Props(string serial)
        {
            string file = Path.Combine(DeviceDir(serial), "props.txt");
            Dictionary<string, string> props = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=")))
                    props[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            return props;
        }

        static List<string> Packages(string serial)
        {
            string file = Path.Combine(DeviceDir(serial), "packages.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Trim().Length > 0).Select(l => l.Trim()).ToList() : new List<string>();
        }

        static string ProcessesFile(string serial) => Path.Combine(DeviceDir(serial), "processes.txt");

        static List<string[]> Processes(string serial) => File.Exists(ProcessesFile(serial))
            ? File.ReadAllLines(ProcessesFile(serial)).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length == 2).ToList()
            : new List<string[]>();

        static string MapPath(string serial, string devicePath)
        {
            string p = devicePath.Trim('"').Replace('\\', '/');
            foreach (string prefix in new[] { "/storage/emulated/0", "/sdcard", "/mnt/sdcard" })
                if (p.StartsWith(prefix))
                    return Path.Combine(DeviceDir(serial), "sdcard", p.Substring(prefix.Length).TrimStart('/'));
            return Path.Combine(DeviceDir(serial), "root", p.TrimStart('/'));
        }

        static int Forward(string serial, List<string> a)
        {
            string query;
            if (a.Count > 0 && a[0] == "--remove-all")
                query = "unforward?serial=" + serial;
            else if (a.Count > 1 && a[0] == "--remove")
                query = "unforward?serial=" + serial + "&local=" + a[1].Replace("tcp:", "");
            else if (a.Count > 1)
                query = "forward?serial=" + serial + "&local=" + a[0].Replace("tcp:", "") + "&remote=" + a[1].Replace("tcp:", "");
            else
                return Fail("adb: usage: forward tcp:LOCAL tcp:REMOTE");
            string portFile = Path.Combine(_root, "agent.port");
            if (!File.Exists(portFile))
                return Fail("error: cannot bind listener: agent not running");
            try
            {
                using (WebClient client = new WebClient())
                    Console.Out.Write(client.DownloadString("http://127.0.0.1:" + File.ReadAllText(portFile).Trim() + "/" + query));
                return 0;
            }
            catch (WebException ex)
            {
                return Fail("error: cannot bind listener: " + ex.Message);
            }
        }

        static int Shell(string serial, List<string> a)
        {
            string c = a.FirstOrDefault() ?? "";
            string arg = a.Count > 1 ? a[1] : null;
            Dictionary<string, string> props = Props(serial);
            switch (c)
            {
                case "getprop":
                    if (arg == null)
                        Console.Out.Write(string.Concat(props.Select(p => $"[{p.Key}]: [{p.Value}]\r\n")));
                    else
                        Console.Out.Write((props.TryGetValue(arg, out string v) ? v : "") + "\r\n");
                    return 0;
                case "pm":
                    if (arg == "list")
                    {
                        string filter = a.Count > 3 ? a[3] : null;
                        Console.Out.Write(string.Concat(Packages(serial).Where(p => filter == null || p.Contains(filter)).Select(p => "package:" + p + "\r\n")));
                    }
                    return 0;
                case "am":
                    string component = a.SkipWhile(x => x != "-n").Skip(1).FirstOrDefault() ?? a.LastOrDefault(x => x.Contains("/")) ?? "";
                    string package = arg == "force-stop" ? a.LastOrDefault() : component.Split('/')[0];
                    if (!Packages(serial).Contains(package))
                        return Fail($"Error: Activity not started, unable to resolve Intent {{ {component} }}");
                    if (arg == "start")
                        Console.Out.Write($"Starting: Intent {{ act=android.intent.action.MAIN cat=[android.intent.category.LAUNCHER] cmp={component} }}\r\n");
                    else if (arg == "force-stop")
                        File.WriteAllLines(ProcessesFile(serial), Processes(serial).Where(p => p[0] != package && !p[0].StartsWith(package + ":")).Select(p => string.Join(" ", p)));
                    return 0;
                case "ps":
                    Console.Out.Write("USER           PID  PPID     VSZ    RSS WCHAN            ADDR S NAME\r\n" + string.Concat(Processes(serial).Select((p, i) =>
                        $"u0_a{100 + i,-5}    {3000 + i,5}   600 2000000 {p[1],6} 0                   0 S {p[0]}\r\n")));
                    return 0;
                case "dumpsys":
                    if (arg == "battery")
                        Console.Out.Write("Current Battery Service state:\r\n  level: " + (props.TryGetValue("battery.level", out string level) ? level : "100") + "\r\n");
                    else if (arg == "power")
                        Console.Out.Write("Display Power: state=" + (props.TryGetValue("display.state", out string display) ? display : "ON") + "\r\n");
                    else if (arg == "package" && a.Count > 2 && Packages(serial).Contains(a[2]))
                        Console.Out.Write($"Packages:\r\n  Package [{a[2]}]\r\n    versionName={(props.TryGetValue(a[2] + ".version", out string ver) ? ver : "1.0")}\r\n");
                    return 0;
                case "pidof":
                    Console.Out.Write(Packages(serial).Contains(arg) ? (1000 + Packages(serial).IndexOf(arg)) + "\r\n" : "");
                    return 0;
                case "su":
                    if (!(props.TryGetValue("ro.standin.root", out string r) && r == "1"))
                        return Fail("/system/bin/sh: su: not found");
                    _rootShell = true;
                    return Shell(serial, a.Count > 2 && a[1] == "-c" ? (a.Count == 3 ? a[2].Split(' ').ToList() : a.Skip(2).ToList()) : new List<string> { "id" });
                case "id":
                    Console.Out.Write((_rootShell ? "uid=0(root) gid=0(root)" : "uid=2000(shell) gid=2000(shell)") + "\r\n");
                    return 0;
                case "mkdir":
                    Directory.CreateDirectory(MapPath(serial, a.Last()));
                    return 0;
                case "cp":
                    string source = MapPath(serial, a[a.Count - 2]);
                    if (!File.Exists(source) || (!_rootShell && source.Contains(Path.Combine(DeviceDir(serial), "root"))))
                        return Fail($"cp: {a[a.Count - 2]}: No such file or directory");
                    File.Copy(source, MapPath(serial, a.Last()), true);
                    return 0;
                case "ls":
                    string dir = MapPath(serial, arg ?? "/sdcard");
                    if (!Directory.Exists(dir))
                        return Fail($"ls: {arg}: No such file or directory");
                    Console.Out.Write(string.Concat(Directory.GetFileSystemEntries(dir).Select(e => Path.GetFileName(e) + "\r\n")));
                    return 0;
                case "rm":
                    string target = MapPath(serial, a.Last());
                    if (Directory.Exists(target)) Directory.Delete(target, true);
                    else if (File.Exists(target)) File.Delete(target);
                    return 0;
                case "input":
                case "screencap":
                    return 0;
            }
            return Fail("/system/bin/sh: " + c + ": not found");
        }

        static int Install(string serial, string apk)
        {
            if (apk == null || !File.Exists(apk.Trim('"')))
                return Fail("adb: failed to stat " + apk + ": No such file or directory");
            Match named = Regex.Match(File.ReadAllText(apk.Trim('"')), "^package: name='([^']+)'", RegexOptions.Multiline);
            if (!named.Success)
                return Fail("adb: failed to install " + apk + ": Failure [INSTALL_PARSE_FAILED_NOT_APK]");
            string package = named.Groups[1].Value;
            List<string> packages = Packages(serial);
            if (!packages.Contains(package))
                File.AppendAllText(Path.Combine(DeviceDir(serial), "packages.txt"), package + "\r\n");
            Console.Out.Write("Performing Streamed Install\r\nSuccess\r\n");
            return 0;
        }

        static int Uninstall(string serial, string package)
        {
            List<string> packages = Packages(serial);
            if (!packages.Remove(package))
                return Fail("Failure [DELETE_FAILED_INTERNAL_ERROR]");
            File.WriteAllLines(Path.Combine(DeviceDir(serial), "packages.txt"), packages);
            Console.Out.Write("Success\r\n");
            return 0;
        }

        /// <summary>
        /// Copies in 64 KB pieces and checks between pieces that the device is still attached, so a device removed
        /// from the data folder during a transfer breaks the transfer as an unplugged cable would.
        /// </summary>
        static int Copy(string serial, string from, string to, string shown, string verb)
        {
            from = from.Trim('"');
            to = to.Trim('"');
            if (!File.Exists(from))
                return Fail($"adb: error: remote object '{shown}' does not exist");
            if (Directory.Exists(to))
                to = Path.Combine(to, Path.GetFileName(from));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(to)));
            int delay = int.TryParse(Environment.GetEnvironmentVariable("PHONE_STANDIN_CHUNK_DELAY"), out int d) ? d : 0;
            using (FileStream input = File.OpenRead(from))
            using (FileStream output = File.Create(to))
            {
                byte[] buffer = new byte[64 * 1024];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (!Directory.Exists(DeviceDir(serial)))
                        return Fail("adb: error: failed to copy '" + shown + "': device '" + serial + "' not found");
                    output.Write(buffer, 0, read);
                    Thread.Sleep(delay);
                }
            }
            Console.Out.Write($"{shown}: 1 file {verb}, 0 skipped.\r\n");
            return 0;
        }
    }
}
