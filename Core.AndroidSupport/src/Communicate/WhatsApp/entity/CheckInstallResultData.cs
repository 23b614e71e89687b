/*
 * Reply shapes for WhatsApp status calls: a numeric code and a storage-permission flag.
 */
namespace Core.AndroidSupport.Communicate.WhatsApp.entity
{
    /// <summary>
    /// The status methods read only code; 1 means yes.
    /// </summary>
    public class CheckInstallResultData
    {
        public string custom;
        public int code;
    }

    internal class CheckOpenStoragePermissionData
    {
        public bool available;
    }
}
