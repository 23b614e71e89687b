// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum DialogWindowParameter
    {
        AndroidCheckPermisionParameter,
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
        Parameter,
        ReplaceProductParm,
        SelectedTransferData,
        // The iOS modules' dialog parameters; the report's view model is read under ModuleParameter.
        ModuleParameter,
        Device,
        DefaultPassword,
        Password,
        InspectionReport = ModuleParameter,

        // Parameters that are set under one name and read under another.
        WhatsApp_TransferData = CSelectedData,
        CurrentAdbDevice = CurrentDevice,
        ImportData = Parameter,
        AndroidPermissionType = Parameter,
        UnlockFunctionEnum = FunctionModel,
        UpdateInfo = CUpdateInfo,
        WindowParameters = DialogParameters,
        CommonStringAndInt = ReplaceProductParm,
        // Joined by the Extract module.
        AdbConnect = CurrentDevice,
        SelectedMobilePhone = CurrentDevice,
    }
}
