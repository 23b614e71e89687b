using Service.Android.Rom.Model;
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;

namespace Service.Android.Rom
{
    /// <summary>
    /// Firmware versions of a Samsung phone attached without adb (MTP): asked over the phone's USB modem port with
    /// the AT+DEVCONINFO command, whose reply carries MN(model), VER(AP/CSC/CP/...) and PRD(sales code).
    /// </summary>
    public class GetMTPRomInfo
    {
        public SamRomModel GetSamsungRomModel()
        {
            foreach (string port in SerialPort.GetPortNames())
            {
                string reply = Ask(port);
                if (reply == null || !reply.Contains("+DEVCONINFO"))
                    continue;
                string[] versions = Field(reply, "VER").Split('/');
                return new SamRomModel
                {
                    Model = Field(reply, "MN"),
                    Region = Field(reply, "PRD"),
                    PDAVersion = versions[0],
                    CSCVersion = versions.Length > 1 ? versions[1] : null,
                    MODEMVersion = versions.Length > 2 ? versions[2] : null
                };
            }
            return null;
        }

        private static string Field(string reply, string name) => Regex.Match(reply, @"\b" + name + @"\(([^)]*)\)").Groups[1].Value;

        private static string Ask(string portName)
        {
            try
            {
                using (SerialPort port = new SerialPort(portName, 115200) { ReadTimeout = 2000, WriteTimeout = 2000, NewLine = "\r\n" })
                {
                    port.Open();
                    port.DiscardInBuffer();
                    port.Write("AT+DEVCONINFO\r\n");
                    string reply = "";
                    DateTime end = DateTime.Now.AddSeconds(3);
                    while (DateTime.Now < end && !reply.Contains("OK") && !reply.Contains("ERROR"))
                    {
                        Thread.Sleep(100);
                        reply += port.ReadExisting();
                    }
                    return reply;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceInformation($"No ROM info on {portName}: {ex.Message}");
                return null;
            }
        }
    }
}
