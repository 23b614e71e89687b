namespace Service.Google.Enums
{
    public enum WhatsAppResultCodeEnum
    {
        /// <summary>
        /// WebAuth means the account needs sign-in in a browser, from a "NeedsBrowser" reply.
        /// </summary>
        WebAuth,
        EmailOrPasswordError,
        NotFoundBackup,
        OK,
        Error,
        None
    }
}
