using Core.AndroidSupport.RomInfo;
using Service.Android.Rom.Model;

namespace Service.Android
{
    /// <summary>
    /// Reads a Samsung phone's firmware versions over adb (GetRomInfoTool).
    /// </summary>
    public class GetRomInfo
    {
        private readonly string _serialNumber;

        public GetRomInfo(string serialNumber)
        {
            _serialNumber = serialNumber;
        }

        public SamRomModel GetSamsungRomModel()
        {
            var rom = new GetRomInfoTool(_serialNumber).GetSamsungRomModel();
            return new SamRomModel { PDAVersion = rom.PDAVersion, CSCVersion = rom.CSCVersion, MODEMVersion = rom.MODEMVersion, Region = rom.Region, Model = rom.Model };
        }
    }
}
