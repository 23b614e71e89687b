// Stands in for cmd.exe, the Windows command processor that the firmware download drives through its
// standard input: it prints a two-line banner and a blank line, then for each line read echoes the prompt
// and the line and runs its '&'-separated commands in turn; "exit" ends it. A program is looked up in the
// current folder, then in PATH (a name without an extension as <name>.exe), and writes to this program's own
// output. Its own lines end in CR LF.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace CmdStandIn
{
    public static class Program
    {
        public static int Main()
        {
            Console.Out.NewLine = "\r\n";
            Console.WriteLine("Command processor stand-in");
            Console.WriteLine("(runs the programs given on its input)");
            Console.WriteLine();
            int exitCode = 0;
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Console.WriteLine(Environment.CurrentDirectory + ">" + line);
                foreach (var command in Split(line))
                {
                    if (command.Equals("exit", StringComparison.OrdinalIgnoreCase) || command.StartsWith("exit ", StringComparison.OrdinalIgnoreCase))
                        return command.Length > 5 && int.TryParse(command.Substring(5), out var code) ? code : exitCode;
                    exitCode = Run(command);
                }
                Console.WriteLine();
            }
            return exitCode;
        }

        /// <summary>Splits a line at each '&' outside double quotes.</summary>
        private static IEnumerable<string> Split(string line)
        {
            var part = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                    quoted = !quoted;
                if (c == '&' && !quoted)
                {
                    yield return part.ToString().Trim();
                    part.Clear();
                }
                else
                    part.Append(c);
            }
            if (part.ToString().Trim().Length > 0)
                yield return part.ToString().Trim();
        }

        private static int Run(string command)
        {
            if (command.Length == 0)
                return 0;
            string program, arguments;
            if (command[0] == '"')
            {
                int end = command.IndexOf('"', 1);
                program = command.Substring(1, end - 1);
                arguments = command.Substring(end + 1).Trim();
            }
            else
            {
                int space = command.IndexOf(' ');
                program = space < 0 ? command : command.Substring(0, space);
                arguments = space < 0 ? "" : command.Substring(space + 1).Trim();
            }
            // As on Windows, a name typed without an extension is found as <name>.exe.
            string file = Path.HasExtension(program) ? program : program + ".exe";
            var path = new[] { Environment.CurrentDirectory }
                .Concat((Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                .Where(p => p.Length > 0)
                .Select(p => Path.Combine(p, file))
                .FirstOrDefault(File.Exists);
            if (path == null)
            {
                Console.Error.WriteLine($"'{program}' is not recognized as a program.");
                return 9009;
            }
            using (var process = Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
