/*
 * Carries the state passed between the reinstall module's pages: the connected device or the
 * stored device info, serial and name, the chosen ROM archive path, and whether the step counts as
 * an upgrade or a reinstall.
 */
using Module.Base.Model.Parameter;
using Project.AndroidData.Connect;
using Service.Android;
using Utilities.AppTool;

namespace Module.Reinstall.Model
{
    public class ReinstallModuleParameter : ModuleParameterBase
    {
        public AdbDevice adbDevice { get; set; }
        public Core.Samsung.Model.DeviceInfo deviceInfo
        {
            get; set;
        }
        public string SerialNumber { get; set; }
        public string DeviceName { get; set; }
        public ReinstallSamRomModel SamRomModel { get; set; }
        public string romPath { get; set; }

        /// <summary>
        /// Chosen by RomManagerViewModel from the device and ROM versions; it picks the Next button
        /// text and the page type for the registration check.
        /// </summary>
        public Operation op { get; set; }
    }

    public enum Operation
    {
        Upgrade,
        Reinstall,
    }

    public class ReinstallSamRomModel
    {
        public string PDAVersion { get; set; }
        public string CSCVersion { get; set; }
        public string MODEMVersion { get; set; }
        public string Region { get; set; }
        public string Model { get; set; }
    }
}
