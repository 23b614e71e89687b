/*
 * Reads Samsung firmware properties from one device by running adb getprop commands through a
 * hidden cmd.exe and picking each value out of the captured console text. The constructor filters
 * the device id once. GetSamsungRomModel then issues five commands in turn through ExecuteCmd and
 * fills a SamsungRomModel from their outputs.
 */
using Core.AndroidSupport.Model;
using System;
using System.Diagnostics;
using System.Linq;

namespace Core.AndroidSupport.RomInfo
{
    public class GetRomInfoTool
    {
        string _deviceId = "";
        public GetRomInfoTool(string deviceId)
        {
            // Keeps only letters, digits and the characters . : - _ because the id is pasted into
            // a command line; "ab 12&x" becomes "ab12x", and a null id stays null.
            _deviceId = deviceId == null ? null : new string(deviceId.Where(ch => char.IsLetterOrDigit(ch) || ch == '.' || ch == ':' || ch == '-' || ch == '_').ToArray());
        }

        public SamsungRomModel GetSamsungRomModel()
        {
            SamsungRomModel samsungRomModel = new SamsungRomModel();

            // Each value is taken as the fifth '\r'-separated piece of the console output. Output
            // with fewer pieces throws IndexOutOfRangeException, which is not caught here.
            var stringArray = this.ExecuteCmd(string.Format("adb.exe -s {0} shell getprop ro.build.PDA", _deviceId)).Split('\r');
            samsungRomModel.PDAVersion = stringArray[4].Trim();

            stringArray = this.ExecuteCmd(string.Format("adb.exe -s {0} shell getprop ril.official_cscver", _deviceId)).Split('\r');
            // CSCVersion keeps its default when the property prints blank.
            if (!string.IsNullOrEmpty(stringArray[4].Trim()))
            {
                samsungRomModel.CSCVersion = stringArray[4].Trim();
            }
            stringArray = this.ExecuteCmd(string.Format("adb.exe -s {0} shell getprop gsm.version.baseband", _deviceId)).Split('\r');

            // When the baseband string holds commas, only the part before the first one is kept,
            // so "X1,X2" gives "X1".
            if (stringArray[4].Contains(","))
            {
                samsungRomModel.MODEMVersion = stringArray[4].Split(',')[0].Trim();
            }
            else
            {
                samsungRomModel.MODEMVersion = stringArray[4].Trim();
            }

            stringArray = this.ExecuteCmd(string.Format("adb.exe -s {0} shell getprop ro.csc.sales_code", _deviceId)).Split('\r');
            samsungRomModel.Region = stringArray[4].Trim();

            stringArray = this.ExecuteCmd(string.Format("adb.exe -s {0} shell getprop ro.product.model", _deviceId)).Split('\r');
            samsungRomModel.Model = stringArray[4].Trim();

            return samsungRomModel;
        }

        public string ExecuteCmd(string cmd)
        {
            Process process = new Process()
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow=true
                }
            };
            process.Start();
            // Appending &exit makes cmd.exe quit after the command, which lets ReadToEnd return
            // once the output is complete.
            process.StandardInput.WriteLine(cmd + "&exit");
            process.StandardInput.AutoFlush = true;
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            process.Close();

            return output;
        }
    }
}
