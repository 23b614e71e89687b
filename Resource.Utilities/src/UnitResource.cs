namespace Resource
{
    /// <summary>
    /// Ids of the licence (commerce unit) dialogs, passed as the dialog's guid.
    /// </summary>
    public static class UnitResource
    {
        public const string Commerce_Deactivation_PopupTile = "Commerce_Deactivation_PopupTile";
    }
}
