/*
 * Performs the HTTP exchanges for the licensing endpoints and turns the replies into typed lists.
 * RequestHttpData sends the JSON with a language header and packs the status name and body into a
 * VerifyResult. The three public methods call it, raise ErrorEvent and return an empty list when
 * the status is not OK, and otherwise deserialize the body in the shape each endpoint uses.
 * RegisterManager creates a new instance per request, so event subscriptions do not carry over
 * between calls.
 */
using Core.BasicHttpLib;
using Core.Json;
using Service.DllResSvrLibrary.Model;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using Utilities.Config;

namespace Service.DllResSvrLibrary.Resister
{
    public class RegisterVerifyManager
    {
        /// <summary>
        /// Raised with the failed VerifyResult whenever the status is anything other than OK,
        /// including when no response arrived.
        /// </summary>
        public event Action<VerifyResult> ErrorEvent;
        /// <summary>
        /// 激活
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut"></param>
        /// <param name="method"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<OrderInfo> OnlineGetOrderInfo(string url, int timeOut, string method, string data)
        {
            VerifyResult result = RequestHttpData(url, timeOut, method, data);
            // ResponseCode holds the enum name, so the comparison is against the string OK; the
            // null code left by a missing response also takes this branch.
            if (result.ResponseCode != HttpStatusCode.OK.ToString())
            {

                ErrorEvent?.Invoke(result);
                return new List<OrderInfo>();
            }
            else
            {

                // The Order's detail list is returned as parsed, so a body without detail gives
                // null rather than an empty list.
                Order order = Core.Json.JsonConvert.DeserializeObject<Order>(result.Result);
                return order.detail;

            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut"></param>
        /// <param name="method"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<ProductInfo> OnLineBindingOrder(string url, int timeOut, string method, string data)
        {
            List<ProductInfo> result = new List<ProductInfo>();
            VerifyResult verifyResult = RequestHttpData(url, timeOut, method, data);
            if (verifyResult.ResponseCode != HttpStatusCode.OK.ToString())
            {

                ErrorEvent?.Invoke(verifyResult);
                return new List<ProductInfo>();
            }
            else
            {
                // The body is an object whose every value should be an array; each value's
                // ToString() text is parsed again as a product list. Example: values [p1] and [p2,
                // p3] yield p1, p2 and p3 in one list.
                Dictionary<string, object> dicInfo = Core.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(verifyResult.Result);
                foreach (var item in dicInfo)
                {
                    var list = Core.Json.JsonConvert.DeserializeObject<List<ProductInfo>>(item.Value.ToString());
                    // A value that parses to null is skipped and does not stop the merge.
                    if (list != null)
                    {
                        result.AddRange(list);
                    }
                }
                return result;
            }

        }
        /// <summary>
        /// 消费
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<ConsumeInfo> ConsumeHttpData(string url, int timeOut, string data)
        {
            VerifyResult verifyResult = RequestHttpData(url, timeOut, "POST", data);
            if (verifyResult.ResponseCode != HttpStatusCode.OK.ToString())
            {
                ErrorEvent?.Invoke(verifyResult);
                return new List<ConsumeInfo>();
            }
            else
            {
                // The unqualified JsonConvert resolves to Core.Json through this file's using
                // directives, the same parser the other two methods name in full; the body must be
                // a top-level JSON array.
                return JsonConvert.DeserializeObject<List<ConsumeInfo>>(verifyResult.Result);
            }

        }
        /// <summary>
        /// 请求网络的通用方法
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut"></param>
        /// <param name="requestMethod"></param>
        /// <param name="requestData"></param>
        /// <returns></returns>
        internal VerifyResult RequestHttpData(string url, int timeOut, string requestMethod = "", string requestData = "")
        {
            VerifyResult verifyResult = new VerifyResult();
            HttpReqNetClient httpReqNetClient;
            // An empty method uses the single-argument constructor, which leaves the request
            // method to HttpReqNetClient's own default.
            if (string.IsNullOrEmpty(requestMethod))
            {
                httpReqNetClient = new HttpReqNetClient(url);
            }
            else
            {
                httpReqNetClient = new HttpReqNetClient(url, requestMethod);
            }
            httpReqNetClient.TimeOutSet(timeOut);
            httpReqNetClient.ContentType("application/json");
            httpReqNetClient.AcceptSet("application/json");
            // Sends the two-letter code from GetCurrentLang as Accept-Language.
            httpReqNetClient.AddHead("Accept-Language", GetCurrentLang());


            HttpResponse httpResponse;
            // Null and empty data both go out as an empty string body.
            if (string.IsNullOrEmpty(requestData))
            {
                httpResponse = httpReqNetClient.GetHttpResponse("");
            }
            else
            {
                httpResponse = httpReqNetClient.GetHttpResponse(requestData);
            }

            if (httpResponse != null)
            {
                verifyResult.ResponseCode = httpResponse.ResponseCode;
                // The body is kept on both success and failure, so ErrorEvent subscribers get the
                // server's error text; failures are also traced.
                if (httpResponse.ResponseCode == HttpStatusCode.OK.ToString())
                {
                    verifyResult.Result = httpResponse.ResponseBody;
                }
                else
                {
                    verifyResult.Result = httpResponse.ResponseBody;
                    System.Diagnostics.Trace.TraceError("RegSvrManager Unknown Error: Type:" + verifyResult.Result + " === Code:" + verifyResult.ResponseCode + " === Message:" + verifyResult.Result);
                }
                // Closed only after the code and body have been copied out.
                httpResponse.Close();
            }
            else
            {
                // No response: ResponseCode stays null and Result is replaced with this message,
                // which every caller treats as a failure.
                verifyResult.Result = "The Response is null,please check the network.";
                System.Diagnostics.Trace.TraceError("RegSvrManager Error: Response is NULL");
            }
            return verifyResult;
        }

        /// <summary>
        /// Reads the saved language setting and maps it to a two-letter code, e.g. zh-CN gives zh;
        /// a null setting or a value matching no case gives en.
        /// </summary>
        private string GetCurrentLang()
        {
            string re = "en";
            string currentlang = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ERootKeyLangguage, CSecondNodeKey.ESecondNodeKeyIOS);
            if (currentlang != null)
            {
                switch (currentlang)
                {
                    case "en-US":
                        re = "en";
                        break;
                    case "zh-CN":
                        re = "zh";
                        break;
                    case "ja-JP":
                        re = "ja";
                        break;
                    case "de-DE":
                        re = "de";
                        break;
                    case "ar-AR":
                        re = "ar";
                        break;
                    case "es-MX":
                        re = "es";
                        break;
                    case "fr-FR":
                        break;
                    default:
                        re = "en";
                        break;
                }
            }
            return re;
        }


    }
}
