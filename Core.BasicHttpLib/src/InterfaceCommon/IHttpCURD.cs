/*
 * Asynchronous HTTP request contract: each verb takes an HttpReqData and yields an HttpRespData,
 * and calriVioHttpCURD implements it.
 */
using Core.BasicHttpLib.Model;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Core.BasicHttpLib.InterfaceCommon
{
    public interface IHttpCURD
    {
        Task<HttpRespData> Post(HttpReqData httpReqData);

        Task<HttpRespData> Get(HttpReqData httpReqData);

        Task<HttpRespData> Put(HttpReqData httpReqData);

        Task<HttpRespData> Delete(HttpReqData httpReqData);

        Task<HttpRespData> PostBytes(HttpReqData httpReqData);

        /// <summary>
        /// Sends a form body with any method name, and a passed container can carry cookies across
        /// calls.
        /// </summary>
        Task<HttpRespData> SendFormUlr(string url, IDictionary<string, string> attributes,
            IDictionary<string, string> headers = null, CookieContainer cookieContainer = null,
            string method = "POST");
    }
}
