// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum DialogWindowParameter
    {
        AdbConnect,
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
        SelectedMobilePhone,
        SelectedTransferData,
        Type,
        UnlockFunctionEnum,
        WhatsApp_TransferData,
        // Keys a dialog is given under one name and reads under the other.
        UpdateInfo = CUpdateInfo,
        WindowParameters = DialogParameters
    }
}
