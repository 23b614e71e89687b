/*
 * Appends a dictionary of parameters to a URL as a query string, in the dictionary's enumeration
 * order.
 */
using System.Collections.Generic;
using System.Text;

namespace Core.BasicHttpLib.util
{
    public class UrlUtil
    {
        /// <summary>
        /// 对url进行适配(包装url)
        /// requestUri
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="paramDic"></param>
        /// <returns></returns>
        public static string WrapUlr(string requestUri, IDictionary<string, string> paramDic)
        {
            // Null or empty parameters return the URL unchanged, which also avoids a stray "?".
            if (paramDic == null || paramDic.Count ==0)
                return requestUri;

            //注意：如果Dictionary存储时是无序的，则HttpReqData.Url也应该进行无序存储
            StringBuilder getUri = new StringBuilder();
            getUri.Append(requestUri);
            if (paramDic != null && paramDic.Count > 0)
            {
                getUri.Append("?");
                foreach (string key in paramDic.Keys)
                {
                    getUri.Append(key);
                    getUri.Append("=");
                    getUri.Append(paramDic[key]);
                    getUri.Append("&");
                }
            }
            string requestUriWrapped = getUri.ToString();
            requestUriWrapped = requestUriWrapped.Substring(0, requestUriWrapped.Length - 1);
            return requestUriWrapped;
        }

    }
}
