using Core.Samsung.Service;
using Service.Android.Rom.Model;
using System.Linq;

namespace Service.Android.Rom
{
    /// <summary>
    /// Firmware versions of a Samsung phone attached without adb (MTP), as SamsungMTPService reads them from the
    /// phone's USB modem port; null when no phone answers.
    /// </summary>
    public class GetMTPRomInfo
    {
        public SamRomModel GetSamsungRomModel()
        {
            var device = new SamsungMTPService().GetDeviceInfos().FirstOrDefault();
            if (device == null)
                return null;
            return new SamRomModel
            {
                Model = device.Model,
                Region = device.Region,
                PDAVersion = device.PDAVersion,
                CSCVersion = device.CSCVersion,
                MODEMVersion = device.MODEMVersion
            };
        }
    }
}
