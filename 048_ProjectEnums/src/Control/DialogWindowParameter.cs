// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum DialogWindowParameter
    {
        AndroidCheckPermisionParameter,
        AndroidPermissionType,
        CommonStringAndInt,
        ConfirmWindowParameter,
        CSelectedData,
        CUpdateInfo,
        CurrentAdbDevice,
        CurrentDevice,
        DialogParameters,
        ExpiredProduct,
        ExportDataCategory,
        Extract,
        FunctionModel,
        Guid,
        ImportData,
        Parameter,
        ReplaceProductParm,
        SelectedTransferData,
        Type,
        UnlockFunctionEnum,
        UpdateInfo,
        WhatsApp_TransferData,
        WindowParameters,
        // The Extract pages' names for the device a device dialog hands back.
        AdbConnect = CurrentDevice,
        SelectedMobilePhone = CurrentDevice
    }
}
