/*
 * Works out which Windows services and firewall rules the application still needs, then starts a
 * launcher executable from the application directory with elevation to set them up. StartWinServer
 * picks a group by type, and the Set...Pars helpers add one argument for each missing item. All
 * arguments are joined with spaces and passed to the launcher in one call. Each argument is a
 * command word, a '?', then fields separated by '|'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using NetFwTypeLib;
using System.IO;
namespace Core.AndroidSupport
{
    public static class WinServerManaser
    {
        /// <summary>
        /// Type 1 is the service in SetAppleMobilePars plus the AirPlay set, type 2 is the AirPlay
        /// set alone, and type 3 is the Radar rule. Any other value, or a group with nothing
        /// missing, starts nothing.
        /// </summary>
        public static void StartWinServer(int type)
        {
            Trace.TraceInformation("open service type: " + type);
            List<string> pars = new List<string>();
            if (type == 1)
            {
                SetAppleMobilePars(pars);
                // The AirPlay items are added only when SetAppleMobilePars added its one item. If
                // that service is reported as started or absent, nothing is launched for type 1.
                if (pars.Count == 1)
                {
                    SetAirPlayPars(pars);
                }
            }
            else if (type == 2)
            {
                SetAirPlayPars(pars);
            }
            else if (type == 3)
            {
                SetRadarPars(pars);
            }

            if (pars.Count > 0)
            {
                try
                {
                    ProcessStartInfo process = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServicesLauncher.exe"));
                    process.UseShellExecute = true;
                    // With shell execute on, the "runas" verb asks Windows to run the launcher
                    // elevated; a refusal or a launch error is swallowed here.
                    process.Verb = "runas";
                    string[] arr = pars.ToArray();
                    process.Arguments = string.Join(" ", arr);
                    new Process() { StartInfo = process }.Start();
                }
                catch (Exception ex)
                {
                }
            }
        }
        static void SetAppleMobilePars(List<string> list)
        {
            // IsRunServer is true for a started or absent service, so the start request is added
            // only when the service exists and is not started.
            if (!IsRunServer(ServiceNameMananger.AppleMobileDeviceService))
            {
                list.Add(string.Format("{0}?{1}|{2}", "winserver", "\"Apple Mobile Device Service\"", "0"));
            }
            else
            {
                Trace.TraceError("AppleMobileDeviceService is not run");
            }
        }
        static void SetRadarPars(List<string> list)
        {
            String currunAppPath = GetCurrunAppPath();
            if (!IsExistNetFwRule("Find_Android", currunAppPath, 17))
            {
                // The protocol field is an IP protocol number: 17 is UDP and 6 is TCP. This rule
                // also names local port 6931.
                list.Add(string.Format("{0}?{1}|{2}|{3}|{4}|{5}", "netfwset",//name file
                    "Find_Android",//rulename
                     "Find_Android",//description
                     "\"" + currunAppPath + "\"",//path
                     "6931",//localports
                     "17"//protocol
                     ));
            }

        }
        static void SetAirPlayPars(List<string> list)
        {
            if (!IsRunServer(ServiceNameMananger.BonjourServer))
            {
                list.Add(string.Format("{0}?{1}|{2}", "winserver", "\"Bonjour Service\"", "0"));
            }
            else
            {
                Trace.TraceError("BonjourServer is not run");
            }

            String currunAppPath = GetCurrunAppPath();
            // The TCP and UDP rules are checked separately, so only a missing one is requested, in
            // each case with localports left empty.
            if (!IsExistNetFwRule("AirPlay_AnyTrans", currunAppPath, 6))
            {
                list.Add(string.Format("{0}?{1}|{2}|{3}|{4}|{5}", "netfwset",//name file
                    "AirPlay_AnyTrans",//rulename
                     "AirPlay_AnyTrans",//description
                     "\"" + currunAppPath + "\"",//path
                     "",//localports
                     "6"//protocol
                     ));
            }
            if (!IsExistNetFwRule("AirPlay_AnyTrans", currunAppPath, 17))
            {
                list.Add(string.Format("{0}?{1}|{2}|{3}|{4}|{5}", "netfwset",//name file
                    "AirPlay_AnyTrans",//rulename
                     "AirPlay_AnyTrans",//description
                     "\"" + currunAppPath + "\"",//path
                     "",//localports
                     "17"//protocol
                     ));
            }
        }
        static string GetCurrunAppPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnyTrans for iOS.exe");
        }
        static bool IsRunServer(string serverName)
        {
            bool ret = false;
            int res = ServiceControllerManager.IsStartedServer(serverName);
            // Any other value from IsStartedServer counts as not running.
            if (res == 0 || res == -2)//0 is started, -2not exist
            {
                ret = true;
            }
            return ret;
        }
        public static bool IsExistNetFwRule(string ruleName, string appPath, int protocol)
        {
            return NetFwTypeLibManager.IsExistNetFwRule(ruleName, appPath, protocol);
        }
    }
}
