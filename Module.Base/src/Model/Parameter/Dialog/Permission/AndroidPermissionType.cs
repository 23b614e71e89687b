namespace Module.Base.Model.Parameter.Dialog.Permission
{
    /// <summary>
    /// The checks an AndroidPermissionParameter asks for (its checkPermissionType).
    /// </summary>
    public static class AndroidPermissionType
    {
        /// <summary>Before data is restored to the phone.</summary>
        public const int QuestUploadInfo = 1;
    }
}
