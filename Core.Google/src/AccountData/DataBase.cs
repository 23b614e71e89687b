/*
 * Base class for account-data readers. It holds the signed-in AccountInfo and gives subclasses one
 * GET helper that returns the response body as text. Non-200 statuses and any exception are
 * traced, and the helper then returns an empty string, so callers never see an exception from it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Google.HttpRequest;
using Core.Google.Model.Account;
using Core.Google.Model.HttpRequest;

namespace Core.Google.AccountData
{
    public class DataBase
    {
        #region 公开属性

        /// <summary>
        /// Google账户信息
        /// </summary>
        public AccountInfo AccountInfo { get; private set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// The account info is stored as given; subclasses read its token, so it has to come from a
        /// completed sign-in.
        /// </summary>
        public DataBase(AccountInfo info)
        {
            this.AccountInfo = info;
        }

        #endregion

        #region 受保护方法

        protected async Task<string> RequestData(string url, Dictionary<string, string> headers)
        {
            // A null or empty URL returns an empty string without making any request.
            if (string.IsNullOrEmpty(url))
            {
                return (string.Empty);
            }

            string data = "";
            try
            {
                var request = new HttpConnection();
                var reqData = new HttpRequestData();
                reqData.Url = url;
                reqData.Headers = headers;
                var res = await request.Request(reqData, RequestMethod.Get);
                // Only status 200 counts as success; other 2xx codes, such as 204, are traced and
                // also yield an empty string.
                if (res.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    data = res.Body;
                }
                else
                {
                    System.Diagnostics.Trace.TraceInformation(string.Format("Get google data of <{0}> return state: {1}", url, res.HttpStatusCode));
                }
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.TraceInformation("Get google data of <" + url + "> exception: " + e.Message);
            }

            return data;
        }

        #endregion

    }
}
