using Core.Samsung.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;

namespace Core.Samsung.Service
{
    /// <summary>
    /// Identity and firmware versions of the Samsung phones attached without adb (MTP): each USB modem port is
    /// asked with the AT+DEVCONINFO command, whose reply carries MN(model), VER(AP/CSC/CP/...), PRD(sales code),
    /// SN, IMEI and UN. Ports that give no such reply are skipped.
    /// </summary>
    public class SamsungMTPService
    {
        public List<DeviceInfo> GetDeviceInfos()
        {
            var devices = new List<DeviceInfo>();
            foreach (string port in SerialPort.GetPortNames())
            {
                string reply = Ask(port);
                if (reply == null || !reply.Contains("+DEVCONINFO"))
                    continue;
                string[] versions = Field(reply, "VER").Split('/');
                devices.Add(new DeviceInfo
                {
                    DeviceName = Field(reply, "MN"),
                    Model = Field(reply, "MN"),
                    Region = Field(reply, "PRD"),
                    PDAVersion = versions[0],
                    CSCVersion = versions.Length > 1 ? versions[1] : null,
                    MODEMVersion = versions.Length > 2 ? versions[2] : null,
                    SN = Field(reply, "SN"),
                    IMEI = Field(reply, "IMEI"),
                    UN = Field(reply, "UN")
                });
            }
            return devices;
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
                Trace.TraceInformation($"No device info on {portName}: {ex.Message}");
                return null;
            }
        }
    }
}
