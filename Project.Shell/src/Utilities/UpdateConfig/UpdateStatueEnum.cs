namespace Project.Shell.Utilities.UpdateConfig
{
    /// <summary>
    /// 更新状态枚举
    /// </summary>
    public enum UpdateStatueEnum
    {
        /// <summary>
        /// Default when no update result has been recorded yet.
        /// </summary>
        None,                    //无
        Success,                 //成功
        Failed,                  //失败
        NoNetwork,               //断网
        ServerRespondError,      //服务器响应错误
        NetworkNotAllowAccess,   //网络不允许访问
        BadRequest,              //请求格式不正确
        // The results the update window tells apart.
        CNetworkEmpty,
        CSearchErr,
        CTimeOut,
        CCfgFileErr,
        COtherError,
        CAlreadNew,
    }
}
