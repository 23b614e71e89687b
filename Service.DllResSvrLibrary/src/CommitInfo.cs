/*
 * Two plain data holders: one carries four flags describing a verification outcome, the other a
 * device number, device name and feature code.
 */
namespace Service.DllResSvrLibrary
{
    public class VerifyResult
    {
        public bool isRegister { get; set; }
        public bool isExpired { get; set; }
        public bool isComputerOver { set; get; }
        public bool isDeviceOver { set; get; }

    }
    public class CommitInfo
    {

        public string DeviceNumber { get; set; }

        public string DeviceName { get; set; }


        public string featureCode { get; set; }
    }
}
