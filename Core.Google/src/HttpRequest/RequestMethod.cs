namespace Core.Google.HttpRequest
{
    /// <summary>
    /// 请求类型
    /// </summary>
    enum RequestMethod
    {
        /// <summary>
        /// Selects the HTTP verb and body form used by HttpConnection.
        /// </summary>
        Get,            //Get请求
        PostStr,        //Post字符串类型请求
        PostByte        //Post字节类型请求
    }
}
