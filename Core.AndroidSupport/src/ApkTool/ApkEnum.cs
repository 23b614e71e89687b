/*
 * Selects an APK; AdbHelper passes FtpServiceAPK to ApkHelper.CheckApkAvailable.
 */
namespace Core.AndroidSupport.ApkTool
{
    /// <summary>
    /// apk的相关信息
    /// </summary>
    public enum ApkEnum
    {
        FtpServiceAPK = 0,
        AndroidAPK = 1
    }
}
