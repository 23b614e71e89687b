/*
 * Keeps command-line options in a process-wide singleton so any code can ask for one later by
 * StartupArgsType. OnStartup reads args as flag/value pairs: a "-Name" entry at an even index is
 * followed by its value. GetStartupArgs returns the stored value, or an empty string when the
 * option was not given. OnStartup must run before any lookup, because until then the dictionary is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Utilities.AppTool
{
    public class StartupParameterManager
    {
        /// <summary>
        /// Guards lazy creation so concurrent first calls to Instance build only one object.
        /// </summary>
        static object _lockInit = new object();

        private static StartupParameterManager _instance;
        /// <summary>
        /// One value per option type; filled only by OnStartup.
        /// </summary>
        private Dictionary<StartupArgsType, string> _startupArgs;

        private StartupParameterManager()
        {
            _startupArgs = new Dictionary<StartupArgsType, string>();
        }

        public static StartupParameterManager Instance
        {
            get
            {
                lock (_lockInit)
                {
                    return _instance ?? (_instance = new StartupParameterManager());
                }
            }
        }

        public void OnStartup(string[] args)
        {
            if (args.Length == 0)
            {
                return;
            }

            var values = Enum.GetValues(typeof(StartupArgsType));
            // Steps by two, so a flag is only looked for at even indexes; e.g. {"-A","1","-B","2"}
            // checks "-A" and "-B" and treats "1" and "2" as their values.
            for (var i = 0; i < args.Length; i += 2)
            {
                // A non-flag at an even index skips that whole pair; the loop does not realign
                // onto a later flag.
                if (!args[i].StartsWith("-"))
                {
                    continue;
                }

                foreach (var value in values)
                {
                    // Prefix match that ignores case: "-name" and "-NAMEextra" both select the
                    // enum member Name. One flag can match several members whose names share a
                    // prefix.
                    if (!args[i].StartsWith($"-{value}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    // A flag in the last position has no value and is ignored.
                    if (i + 1 >= args.Length)
                    {
                        break;
                    }

                    // Dictionary.Add throws if the same option type is matched twice, for example
                    // when a flag is repeated.
                    _startupArgs.Add((StartupArgsType)value, args[i + 1]);
                }
            }

            // Logs every parsed option in one trace line as "Key: Value; " entries.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("startup args: ");
            foreach (var item in _startupArgs)
            {
                builder.Append($"{item.Key}: {item.Value}; ");
            }
            
            Trace.TraceInformation(builder.ToString());

        }


        public static string GetStartupArgs(StartupArgsType argsType)
        {
            // Goes through Instance, so it works even if OnStartup never ran, and then returns
            // empty.
            if (Instance._startupArgs.ContainsKey(argsType))
            {
                return Instance._startupArgs[argsType];
            }
            return string.Empty;
        }
    }
}
