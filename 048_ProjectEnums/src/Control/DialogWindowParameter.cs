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
        // The iOS modules' dialog parameters; the report's view model is read under ModuleParameter.
        ModuleParameter,
        Device,
        DefaultPassword,
        Password,
        InspectionReport = ModuleParameter,

        // Parameters that are set under one name and read under another.
        WhatsApp_TransferData = CSelectedData,
        CurrentAdbDevice = CurrentDevice,
        UpdateInfo = CUpdateInfo,
        WindowParameters = DialogParameters
    }
}
