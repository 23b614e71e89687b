namespace Module.Recover.Enums
{
    /// <summary>
    /// Recovery flow chosen by the user, held in RecoverModuleParameter.FuntionType.
    /// </summary>
    public enum FunctionType
    {
        WhatsApp,
        Quick,
        Deep,
        SDCard
    }
}
