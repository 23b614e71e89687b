// Written from the callers: each member is one the code names.
namespace Project.Enums.Control.ConfirmWindow
{
    public enum ConfirmWindowButtonType
    {
        ButtonOk_Cancel,
        Cancel,
        CancelOk,
        CancelSubmit,
        Confirm,
        ConfirmCancel,
        ContinueCancel,
        No,
        OK,
        Ok,
        OK_Hollow_Cancle,
        OkandCancel,
        OKCancel,
        Yes,
        YesandNo,
        YesNo,
        YesOnly,
        YesOrNo,
        ConfirmWindowButtonType_OK = OK
    }
}
