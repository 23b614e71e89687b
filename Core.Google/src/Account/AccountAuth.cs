/*
 * Runs an interactive OAuth authorization-code sign-in and keeps the resulting token and Google
 * profile. OnlineAuth resets the state. GetCode then listens on the redirect prefix with
 * HttpListener and opens the sign-in through the shell, GetToken posts the returned code to the
 * token endpoint, and GetUserInfo reads the profile with the bearer token. Each step returns early
 * when the previous one left nothing behind, so handled failures are only traced and leave
 * AccountInfo null. On success the instance is registered in AccountContainer under the profile
 * email, and GetHead can then download the profile picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Core.Google.HttpRequest;
using Core.Google.Model.Account;
using Core.Google.Model.Account.ResponseJson;
using Core.Google.Model.HttpRequest;
using Core.Json;
using Core.BasicHttpLib;

namespace Core.Google.Account
{
    /// <summary>
    /// 账号验证
    /// </summary>
    public class AccountAuth
    {
        #region 成员变量

        /// <summary>
        /// Token from the latest code exchange; null until GetToken succeeds, and cleared again by
        /// every OnlineAuth call.
        /// </summary>
        private AccountToken _accountToken;
        private AccountAuthParameter _authParameter;
        /// <summary>
        /// Profile built by GetUserInfo; it stays null when any sign-in step fails, and that null
        /// is what OnlineAuth returns.
        /// </summary>
        private AccountInfo _accountInfo;

        #endregion

        #region 公开属性

        /// <summary>
        /// Google账户信息
        /// </summary>
        public AccountInfo AccountInfo
        {
            get { return _accountInfo; }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 获取谷歌账户HEAD
        /// </summary>
        public async Task<byte[]> GetHead()
        {
            // The blocking download runs on the thread pool. Any exception is traced and turns
            // into a null result, including the one raised when _accountInfo is still null because
            // no sign-in has succeeded yet.
            return await Task.Run(() =>
             {
                 byte[] headFile = null;

                 try
                 {
                     HttpReqNetClientExtend http = new HttpReqNetClientExtend();
                     headFile = http.RequestHttpByteData(_accountInfo.HeadUrl, 3000, "GET", "");
                 }
                 catch(Exception e)
                 {
                     Trace.TraceWarning("Get head exception: " + e.Message);
                 }

                 return (headFile);
             });
        }

        /// <summary>
        /// 使用在线验证授权
        /// </summary>
        /// <returns>验证结果</returns>
        public async Task<AccountInfo> OnlineAuth(ResponseType responseType = ResponseType.Code)
        {
            // Each sign-in starts with new parameters and no token or profile, so nothing from an
            // earlier attempt is reused.
            _authParameter = new AccountAuthParameter();
            _authParameter.ResponseType = responseType;
            _accountToken = null;
            _accountInfo = null;

            // The order is required: GetToken reads _authParameter.Code stored by GetCode, and
            // GetUserInfo reads _accountToken stored by GetToken; each one skips itself when its
            // input is missing.
            await GetCode();

            await GetToken();

            await GetUserInfo();

            // Only a sign-in that produced a profile is registered; AddAccount also ignores an
            // empty email and replaces any earlier entry for the same email.
            if (_accountInfo != null)
            {
                AccountContainer.Instance.AddAccount(_accountInfo.Email, this);
            }

            return (_accountInfo);
        }

        #endregion

        #region 私有方法

        private async Task GetCode()
        {
            // The listener is started on the redirect prefix before the shell launch below,
            // otherwise the browser's redirect could arrive while nothing is listening.
            var http = new HttpListener();
            http.Prefixes.Add(_authParameter.RedirectUri);
            http.Start();

            // Hands the parameters' string form to the shell to open; the code below then waits
            // for the browser to be redirected back to the prefix.
            Process.Start(_authParameter.ToString());

            try
            {
                // Waits for one request only; the first request that reaches the prefix is taken
                // as the sign-in reply, and its code is used only when it returns this sign-in's state.
                HttpListenerContext contect = await http.GetContextAsync();

                // The reply page is sent before the query string is checked, so the browser gets
                // it even when sign-in failed. Custom Html takes precedence; otherwise a page
                // shows SuccessMsg and refreshes to SuccessUrl after 10 seconds.
                string html = _authParameter.Html;
                if (string.IsNullOrEmpty(_authParameter.Html))
                {
                    html = string.Format("<html><head><meta http-equiv='refresh' content='10;url={0}'></head><body>{1}</body></html>", _authParameter.SuccessUrl, _authParameter.SuccessMsg);
                }
                byte[] bytes = Encoding.GetEncoding("Shift-JIS").GetBytes(html);
                // The content length is set from the encoded byte count, not from the string
                // length.
                contect.Response.ContentLength64 = bytes.Length;
                await contect.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                contect.Response.OutputStream.Close();

                string error = contect.Request.QueryString.Get("error");
                if (!string.IsNullOrEmpty(error))
                {
                    Trace.TraceWarning("auth login error: " + error + ".");
                }

                // The code is kept only when the returned state equals the one this sign-in sent.
                // A mismatch or an error reply leaves Code null, which makes GetToken and then
                // GetUserInfo return without doing anything.
                string code = contect.Request.QueryString.Get("state") == _authParameter.State ? contect.Request.QueryString.Get("code") : null;
                if (string.IsNullOrEmpty(code))
                {
                    Trace.TraceWarning("auth login response code is null or its state is not this sign-in's.");
                }
                _authParameter.Code = code;
            }
            catch(Exception e)
            {
                Trace.TraceWarning(string.Format("Get auth code exception: {0}", e));
            }
            // Stopping and closing here runs after both the normal path and the catch, which
            // releases the prefix for the next sign-in.
            http.Stop();
            http.Close();
        }

        private async Task GetToken()
        {
            if (string.IsNullOrEmpty(_authParameter.Code))
            {
                return;
            }

            // Form body for the authorization_code grant, built from the stored code, redirect URI
            // and client credentials; scope is sent empty.
            StringBuilder sb = new StringBuilder();

            sb.Append("code=" + _authParameter.Code);
            sb.Append("&redirect_uri=" + _authParameter.RedirectUri);
            sb.Append("&client_id=" + _authParameter.ClientId);
            sb.Append("&client_secret=" + _authParameter.Secreat);
            sb.Append("&scope=");
            sb.Append("&grant_type=authorization_code");

            try
            {
                HttpWebRequest tokenRequest = (HttpWebRequest)WebRequest.Create(_authParameter.TokenRequestUrl);
                tokenRequest.Method = "POST";
                tokenRequest.ContentType = "application/x-www-form-urlencoded";
                tokenRequest.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
                tokenRequest.ContentLength = bytes.Length;
                using(System.IO.Stream stream = tokenRequest.GetRequestStream())
                {
                    await stream.WriteAsync(bytes, 0, bytes.Length);
                }

                var resposne = await tokenRequest.GetResponseAsync();
                using(StreamReader reader = new StreamReader(resposne.GetResponseStream()))
                {
                    AccountTokenResponse tokenRes = JsonConvert.DeserializeObject<AccountTokenResponse>(await reader.ReadToEndAsync());
                    // A parsed response becomes the token. Only WebException is caught, which
                    // covers error statuses thrown by GetResponseAsync; in that case _accountToken
                    // stays null.
                    if (tokenRes != null)
                    {
                        _accountToken = new AccountToken(tokenRes, _authParameter);
                    }
                }
            }
            catch(WebException we)
            {
                Trace.TraceInformation("Get token error:" + we.ToString());
            }
        }

        private async Task GetUserInfo()
        {
            if (_accountToken == null)
            {
                return;
            }

            var request = new HttpConnection();
            var data = new HttpRequestData();
            data.Url = GoogleServer.Url("https://www.googleapis.com/oauth2/v1/userinfo?alt=json");
            // The access token is sent as a Bearer header. Any status other than 200 is traced
            // together with its body and leaves _accountInfo null.
            data.Headers = new Dictionary<string, string> { { "Authorization", string.Format("Bearer {0}", _accountToken.Token) } };
            var res = await request.Request(data, RequestMethod.Get);
            if (res.HttpStatusCode != System.Net.HttpStatusCode.OK)
            {
                Trace.TraceWarning(string.Format("Get user info failed: status: {0}, body: {1}", res.HttpStatusCode, res.Body));
                return;
            }

            AccountInfoResponse accountInfoRes = JsonConvert.DeserializeObject<AccountInfoResponse>(res.Body);
            if (accountInfoRes == null)
            {
                return;
            }

            // The profile and the token are combined into one object, and readers such as
            // ContactData take the bearer token from AccountInfo.Token.
            _accountInfo = new AccountInfo(accountInfoRes, _accountToken);
        }

        #endregion
    }
}
