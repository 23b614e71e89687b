// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum FunctionModel
    {
        // First, so default(FunctionModel), which the shell keeps for pages with no function, is None.
        None,
        AndroidDataCopy,
        bypass,
        Bypass_FRP_Lock,
        clean,
        Clear_System_Cache,
        DataExtractor,
        extract,
        Extract_Importtant_Data,
        FileExplorer,
        none,
        recover,
        Recover_Lost_Data,
        reinstall,
        remove,
        Remove_FRP_Lock,
        repair,
        Repair_System_Problem,
        ScreenCapture,
        ScreenMirroring,
        ScreenRecorder,
        SnapchatRecovery,
        Upgrade_OS
    }
}
