/*
 * Carries state shared across repair pages: the chosen ROM model, the downloaded ROM's path and
 * the connected devices.
 */
using Module.Base.Model.Parameter;
using Project.AndroidData.Connect;
using Service.Android.Rom.Model;

namespace Module.Repair.Model
{
    public class RepairModuleParameter:ModuleParameterBase
    {
        public SamRomModel SamRomModel { get; set; }
        public string romPath { get; set; }
        public AdbDevice adbDevice { get; set; }
        public UsbDevice usbDevice { get; set; }
    }
}
