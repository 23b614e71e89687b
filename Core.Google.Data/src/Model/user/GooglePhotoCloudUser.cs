/*
 * Fetches the signed-in account's profile from the OAuth2 userinfo endpoint with a Bearer token
 * from auth, and deserializes the JSON body into CloudUserData with Newtonsoft.Json. Any status
 * other than 200 gives null. There is no try/catch, so token, network or parse exceptions reach
 * the caller, unlike the contact methods, which trace them and return a default.
 */
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using Core.BasicHttpLib.imp;
using Core.Google.Data.Model;
using Core.Google.Data.Model.user;
using Core.Google.Data.DriveApi.ICommon;
using Core.Google.Data.DriveApi.model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Core.Google.Data.Model.user
{
    public class GooglePhotoCloudUser : ICloudUser
    {
        public async Task<CloudUserData> CloudUser(CloudUserAuth auth)
        {
            string selfUserUrl = GoogleServer.Url("https://www.googleapis.com/oauth2/v1/userinfo?alt=json");
            IHttpCURD httpCURD = new calriVioHttpCURD();
            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = selfUserUrl;
            var httpHeaders = new Dictionary<string, string>();
            httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
            httpReqData.Headers = httpHeaders;
            HttpRespData httpRespData = await httpCURD.Get(httpReqData);
            if (httpRespData.HttpStatusCode != HttpStatusCode.OK)
            {
                return null;
            }
            else
            {
                CloudUserData cloudUserData = JsonConvert.DeserializeObject<CloudUserData>(httpRespData.Body);

                return cloudUserData;
            }
        }
    }
}
