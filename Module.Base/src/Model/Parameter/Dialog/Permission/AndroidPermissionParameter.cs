namespace Module.Base.Model.Parameter.Dialog.Permission
{
    /// <summary>
    /// What the Android permission dialogs are opened with: the phone's serial number and which
    /// check to make (0 before reading data, 1 before restoring messages).
    /// </summary>
    public class AndroidPermissionParameter : DialogWindowParameterBase
    {
        public string deviceNumber;

        public int checkPermissionType;
    }
}
