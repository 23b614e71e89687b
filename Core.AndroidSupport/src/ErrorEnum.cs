/*
 * Error categories: adb port, device not found, unsupported or mismatched device, and general
 * errors.
 */
namespace Core.AndroidSupport
{
    public enum ErrorEnum
    {
        ADBPort = 0,
        NotFoundDevice = 1,
        NotSupportDevcie = 2,
        NotSupportDevcie_Mismatched = 3,
        NormalError = 4
    }
}
