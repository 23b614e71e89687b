using Core.AndroidSupport.AdbTool;
using Core.AndroidSupport.AndroidSocket.MutilConnect;
using PhoneAgentStandIn;
using System;
using System.IO;
using Xunit;

namespace Project.Tests.Android
{
    [CollectionDefinition("PhoneStandIn", DisableParallelization = true)]
    public class PhoneStandInCollection
    {
    }

    /// <summary>
    /// A phone made of test data: the adb stand-in (adb.exe beside the tests, named by the DeviceToolsFolder
    /// setting) and the agent stand-in both answer from this folder; the agent stops with Dispose or when idle.
    /// </summary>
    public sealed class PhoneStandIn : IDisposable
    {
        public const string Serial = "R58M12ABCDE";
        public readonly string Root, Device, Sdcard;
        public readonly PhoneAgent Agent;
        public readonly byte[] Photo = new byte[300 * 1024];

        public PhoneStandIn()
        {
            Root = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
            Device = Path.Combine(Root, "devices", Serial);
            Sdcard = Path.Combine(Device, "sdcard");
            Write("props.txt", "ro.product.brand=samsung\nro.product.model=SM-G973F\nro.product.name=Galaxy S10\nro.build.version.release=12\nstorage.total=1000000000\n");
            Write("packages.txt", "com.whatsapp\ncom.example.game\n");
            Write("contacts.json", "[{\"name\":\"Ann Lee\",\"phones\":[\"+15550001\"]},{\"name\":\"Bob Stone\",\"phones\":[\"+15550002\"]}]");
            Write("calllog.json", "[{\"number\":\"+15550001\",\"date\":1700000000000,\"duration\":42,\"type\":\"incoming\"}," +
                "{\"number\":\"+15550001\",\"date\":1700000100000,\"duration\":7,\"type\":\"outgoing\"},{\"number\":\"+15559999\",\"date\":1700000200000,\"duration\":0,\"type\":\"missed\"}]");
            Write("messages.json", "[{\"address\":\"+15550001\",\"body\":\"Lunch?\",\"date\":1700000000000,\"type\":1}," +
                "{\"address\":\"+15550001\",\"body\":\"Yes, at noon\",\"date\":1700000060000,\"type\":2},{\"address\":\"+15550002\",\"body\":\"Call me\",\"date\":1700000120000,\"type\":1}]");
            new Random(7).NextBytes(Photo);
            Write("sdcard/DCIM/Camera/IMG_0001.jpg", Photo);
            Write("sdcard/Android/data/com.example.game/cache/img.cache", new byte[1500]);
            Write("sdcard/Download/trace.log", new byte[200]);
            Write("sdcard/Download/notes.txt", new byte[10]);

            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", Root);
            CommonHelper.ToolsFolder = AppDomain.CurrentDomain.BaseDirectory;
            ToolsOnPath();
            Agent = new PhoneAgent(Root, TimeSpan.FromSeconds(60));
            Agent.Start();
        }

        /// <summary>
        /// The README's setup for the programs the code starts by name (cmd.exe, and samloader.exe and adb.exe
        /// through it): the tests' folder leads PATH, and outside Windows they are marked executable, as PATH lookup asks.
        /// </summary>
        public static void ToolsOnPath()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory, path = Environment.GetEnvironmentVariable("PATH");
            if (path.StartsWith(folder + Path.PathSeparator))
                return;
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            if (Path.DirectorySeparatorChar == '/')
                foreach (var program in new[] { "cmd.exe", "samloader.exe", "adb.exe" })
                    System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(folder, program) + "\"").WaitForExit();
        }

        /// <summary>The agent's HTTP service through an adb forward, as the connect code sets it up.</summary>
        public string HttpAddress => "127.0.0.1:" + SocketFactory.getInstance().GetHttpSocket(Serial);

        public void Write(string name, object content)
        {
            string path = Path.Combine(Device, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (content is byte[] bytes) File.WriteAllBytes(path, bytes);
            else File.WriteAllText(path, (string)content);
        }

        public void Dispose()
        {
            Agent.Stop();
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", null);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
