// Written from the callers: each member is one the code names.
namespace Project.Enums.Common
{
    public enum WhatsAppStepMode
    {
        BACKUP,
        INSTALL_ENHANCED,
        OPEN_PERMISSION,
        SIGN_RESTORE
    }
}
