namespace Core.Google.Model.Account
{
    /// <summary>
    /// 授权返回类型
    /// </summary>
    public enum ResponseType
    {
        /// <summary>
        /// Code sends the user through the authorization-code flow and then exchanges the code for
        /// a token.
        /// </summary>
        Code,
        Token
    }
}
