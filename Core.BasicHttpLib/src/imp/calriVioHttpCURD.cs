/*
 * Implements the request contract on HttpClient, creating and disposing a new client for each
 * call. Get, Post and PostBytes share one pattern: they copy HttpReqData.Headers into the client's
 * default headers, build the URL with UrlUtil.WrapUlr, send the request, then copy the status and
 * body into a new HttpRespData. SendFormUlr takes loose arguments instead, can route a
 * CookieContainer through a handler, and sends a form body with any method name. Put and Delete
 * only check their argument and then throw NotSupportedException.
 */
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using Core.BasicHttpLib.util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;


namespace Core.BasicHttpLib.imp
{
    public class calriVioHttpCURD : IHttpCURD
    {
        public async Task<HttpRespData> Get(HttpReqData httpReqData)
        {
            // Because the method is async, this exception is stored in the returned task and
            // surfaces when it is awaited, not at the call itself.
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            // A fresh client per call means DefaultRequestHeaders carry only this request's
            // headers, and the finally block disposes the client.
            HttpClient httpClient = new HttpClient();
            HttpRespData httpRespData = new HttpRespData();
            try
            {
                if (httpReqData.Headers != null)
                {
                    // DefaultRequestHeaders.Add rejects content headers such as Content-Type. The
                    // exception is caught below, and the call then returns the unfilled
                    // HttpRespData.
                    foreach (var key in httpReqData.Headers.Keys)
                        httpClient.DefaultRequestHeaders.Add(key, httpReqData.Headers[key]);
                }

                string requestUrl = UrlUtil.WrapUlr(httpReqData.Url, httpReqData.Parameters);
                using (HttpResponseMessage response = await httpClient.GetAsync(requestUrl))
                {
                    httpRespData.HttpStatusCode = response.StatusCode;
                    // The body is read for every status, so an error response still returns its
                    // text together with its status code.
                    httpRespData.Body = await response.Content.ReadAsStringAsync();
                }
            }
            catch (WebException)
            {

            }
            catch (Exception)
            {
               
            }
            finally
            {
                if (httpClient != null)
                    httpClient.Dispose();
            }
            

            // If any step threw, the returned object keeps its defaults: a status of 0 and a null
            // Body.
            return httpRespData;
        }


        public async Task<HttpRespData> Post(HttpReqData httpReqData)
        {
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            HttpClient httpClient = new HttpClient();
            HttpRespData httpRespData = new HttpRespData();
            try
            {
                if (httpReqData.Headers != null)
                {
                    foreach (var key in httpReqData.Headers.Keys)
                        httpClient.DefaultRequestHeaders.Add(key, httpReqData.Headers[key]);
                }

                string requestUrl = UrlUtil.WrapUlr(httpReqData.Url, httpReqData.Parameters);

                HttpContent content = null;
                // A null or empty Body sends no content at all, not an empty JSON string.
                if (!string.IsNullOrEmpty(httpReqData.Body))
                    content = new StringContent(httpReqData.Body, Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await httpClient.PostAsync(requestUrl, content))
                {
                    httpRespData.HttpStatusCode = response.StatusCode;
                    // Only response headers are copied. Content headers such as Content-Type and
                    // Content-Length are on response.Content.Headers and are left out.
                    if (response.Headers != null)
                    {
                        httpRespData.Headers = new Dictionary<string, string>();
                        foreach (var kvp in response.Headers)
                        {
                            // Each name keeps only its first value, and the check stops Add from
                            // throwing if a name comes up twice.
                            if (!httpRespData.Headers.ContainsKey(kvp.Key))
                            {
                                httpRespData.Headers.Add(kvp.Key, kvp.Value.First());
                            }
                        }
                    }
                    httpRespData.Body = await response.Content.ReadAsStringAsync();
                }
            }
            catch (WebException)
            {

            }
            catch (Exception)
            {
                
            }
            finally
            {
                if (httpClient != null)
                    httpClient.Dispose();
            }
            return httpRespData;
        }

        public async Task<HttpRespData> PostBytes(HttpReqData httpReqData)
        {
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            HttpClient httpClient = new HttpClient();
            HttpRespData httpRespData = new HttpRespData();
            try
            {
                if (httpReqData.Headers != null)
                {
                    foreach (var key in httpReqData.Headers.Keys)
                        httpClient.DefaultRequestHeaders.Add(key, httpReqData.Headers[key]);
                }

                string requestUrl = UrlUtil.WrapUlr(httpReqData.Url, httpReqData.Parameters);

                HttpContent content = null;
                // Null Bytes sends no content, but an empty array still sends a zero-length
                // octet-stream body.
                if (httpReqData.Bytes != null)
                {
                    content = new ByteArrayContent(httpReqData.Bytes);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                }

                using (HttpResponseMessage response = await httpClient.PostAsync(requestUrl, content))
                {
                    httpRespData.HttpStatusCode = response.StatusCode;
                    // Same header copy as Post: the first value for each name, with content
                    // headers excluded.
                    if (response.Headers != null)
                    {
                        httpRespData.Headers = new Dictionary<string, string>();
                        foreach (var kvp in response.Headers)
                        {
                            if (!httpRespData.Headers.ContainsKey(kvp.Key))
                            {
                                httpRespData.Headers.Add(kvp.Key, kvp.Value.First());
                            }
                        }
                    }
                    httpRespData.Body = await response.Content.ReadAsStringAsync();
                }
            }
            catch (WebException)
            {

            }
            catch (Exception)
            {
                
            }
            finally
            {
                if (httpClient != null)
                    httpClient.Dispose();
            }
            return httpRespData;
        }

        /// <summary>
        /// Not async, so both the ArgumentException and the NotSupportedException are thrown at the
        /// call itself rather than through a task.
        /// </summary>
        public Task<HttpRespData> Put(HttpReqData httpReqData)
        {
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            throw new NotSupportedException();
        }

        /// <summary>
        /// Same as Put: the null check runs first, so a null request reports ArgumentException
        /// rather than NotSupportedException.
        /// </summary>
        public Task<HttpRespData> Delete(HttpReqData httpReqData)
        {
            if (httpReqData == null)
                throw new ArgumentException("httpReqData is null");

            throw new NotSupportedException();
        }

        public async Task<HttpRespData> SendFormUlr(string url,
             IDictionary<string, string> attributes, 
             IDictionary<string, string> headers = null, 
             CookieContainer cookieContainer = null,
             string method = "POST")
        {
            HttpRespData httpRespData = null;
            HttpClient httpClient = null;
            try
            {
                // The handler sends cookies from the container and stores any cookies the response
                // sets, so one container can carry a session across calls.
                if (cookieContainer != null)
                {
                    var httpClientHandler = new HttpClientHandler();
                    httpClientHandler.CookieContainer = cookieContainer;
                    httpClient = new HttpClient(httpClientHandler);
                }
                else
                {
                    httpClient = new HttpClient();
                }
                var kvList = new List<KeyValuePair<string, string>>();
                // A null or empty attributes map still produces a form body, just an empty one.
                if (attributes != null && attributes.Count > 0)
                {
                    foreach (var key in attributes.Keys)
                    {
                        kvList.Add(new KeyValuePair<string, string>(key, attributes[key]));
                    }
                }
                // FormUrlEncodedContent percent-encodes keys and values and sets the
                // application/x-www-form-urlencoded type; for example, {user: "a b"} is sent as
                // "user=a+b".
                var content = new FormUrlEncodedContent(kvList);

                if (headers != null)
                {
                    foreach (var key in headers.Keys)
                        httpClient.DefaultRequestHeaders.Add(key, headers[key]);
                }

                // Any method token is accepted, so "PUT" or "GET" also carry the form body. An
                // empty or malformed token makes the HttpMethod constructor throw.
                HttpMethod httpMethod = new HttpMethod(method);

                // The url is used as given, with no query parameters added here.
                using (HttpRequestMessage request = new HttpRequestMessage(httpMethod, url))
                {
                    request.Content = content;
                    using (HttpResponseMessage response = await httpClient.SendAsync(request))
                    {
                        httpRespData = new HttpRespData();
                        // The caller's own container is handed back and now holds any cookies the
                        // response set; it is null when none was passed.
                        httpRespData.CookieContainer = cookieContainer;
                        httpRespData.HttpStatusCode = response.StatusCode;
                        httpRespData.Body = await response.Content.ReadAsStringAsync();
                    }
                }
            }
            catch (Exception)
            {
                // 抓到异常时，出错，
                // 返回值为null
            }
            finally
            {
                if (httpClient != null)
                {
                    // Disposing the client also disposes the handler it created, but the caller's
                    // CookieContainer stays usable.
                    httpClient.Dispose();
                    httpClient = null;
                }
            }
            return httpRespData;
        }

       
    }
}
