/*
 * Sends HTTP requests through a new HttpClient for each call and copies the status, body and, for
 * Request, the response headers into an HttpResponseData. Request handles GET, JSON-string POST
 * and raw-byte POST, and builds its URL with WrapUlr from the request's parameter dictionary.
 * SendFormUlr posts form-url-encoded attributes with any verb and can share a CookieContainer,
 * which it hands back on the result. Both catch every exception, write a trace warning and still
 * return.
 */
using Core.Google.Model.HttpRequest;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Core.Google.HttpRequest
{
	class HttpConnection
	{

		/// <summary>
		/// Returns null only when requestData is null; otherwise it returns an object whose status
		/// and body stay at their defaults if the call throws before they are read.
		/// </summary>
		public async Task<HttpResponseData> Request(HttpRequestData requestData, RequestMethod method)
		{
			if (requestData == null)
			{
				return null;
			}

			// A client per call means headers added to DefaultRequestHeaders apply only to this
			// request; the finally block disposes it whether or not the call succeeds.
			System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();
			HttpResponseData responseData = new HttpResponseData();
			try
			{
				if (requestData.Headers != null)
				{
					foreach (var key in requestData.Headers.Keys)
					{
						httpClient.DefaultRequestHeaders.Add(key, requestData.Headers[key]);
					}
				}

				var requestUri = WrapUlr(requestData.Url, requestData.Parameters);

				System.Net.Http.HttpContent content = null;
				System.Net.Http.HttpResponseMessage httpResponseMsg = null;
				switch (method)
				{
					case RequestMethod.Get:
						httpResponseMsg = await httpClient.GetAsync(requestUri);
						break;
					case RequestMethod.PostStr:
						// A null or empty Body posts with null content rather than an empty JSON
						// string.
						if (!string.IsNullOrEmpty(requestData.Body))
						{
							content = new System.Net.Http.StringContent(requestData.Body, Encoding.UTF8, "application/json");
						}

						httpResponseMsg = await httpClient.PostAsync(requestUri, content);
						break;
					case RequestMethod.PostByte:
						if (requestData.Bytes != null)
						{
							content = new System.Net.Http.ByteArrayContent(requestData.Bytes);
							// ByteArrayContent carries no media type of its own, so the
							// octet-stream type is set here.
							content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
						}

						httpResponseMsg = await httpClient.PostAsync(requestUri, content);
						break;
					default:
						break;
				}

				responseData.HttpStatusCode = httpResponseMsg.StatusCode;
				responseData.Body = await httpResponseMsg.Content.ReadAsStringAsync();

				//Get Headers.
				if (httpResponseMsg.Headers != null)
				{
					responseData.Headers = new Dictionary<string, string>();
					foreach (var header in httpResponseMsg.Headers)
					{
						// Response headers are grouped by name, and only the first value is kept,
						// so a header sent twice, such as two Set-Cookie lines, keeps just its
						// first value.
						if (!responseData.Headers.ContainsKey(header.Key))
						{
							responseData.Headers.Add(header.Key, header.Value.First());
						}
					}
				}

				httpResponseMsg.Dispose();
			}
			catch (Exception e)
			{
				Trace.TraceWarning($"Request <{requestData.Url}> by {method} exception: {e.Message}");
			}
			finally
			{
				httpClient.Dispose();
			}

			return responseData;
		}

		/// <summary>
		/// Returns null if anything throws, since the result object is created only after a
		/// response arrives; a given CookieContainer goes into the handler, so cookies set by the
		/// response land in it.
		/// </summary>
		public async Task<HttpResponseData> SendFormUlr(string url, IDictionary<string, string> attributes, 
			IDictionary<string, string> headers = null, System.Net.CookieContainer cookieContainer = null, string method = "POST")
		{
			HttpResponseData httpRespData = null;
			System.Net.Http.HttpClient httpClient = null;

			try
			{
				if (cookieContainer != null)
				{
					var handler = new System.Net.Http.HttpClientHandler { CookieContainer = cookieContainer };
					httpClient = new System.Net.Http.HttpClient(handler);
				}
				else
				{
					httpClient = new System.Net.Http.HttpClient();
				}

				var keyValuePairs = new List<KeyValuePair<string, string>>();
				// Null or empty attributes still send a form, with an empty body.
				if (attributes != null && attributes.Count > 0)
				{
					foreach (var key in attributes.Keys)
					{
						keyValuePairs.Add(new KeyValuePair<string, string>(key, attributes[key]));
					}
				}

				var content = new System.Net.Http.FormUrlEncodedContent(keyValuePairs);
				if (headers != null)
				{
					foreach (var key in headers.Keys)
					{
						httpClient.DefaultRequestHeaders.Add(key, headers[key]);
					}
				}

				// Any verb string is accepted, for example "PUT"; the default is POST.
				var httpMethod = new System.Net.Http.HttpMethod(method);

				using (var request = new System.Net.Http.HttpRequestMessage(httpMethod, url))
				{
					request.Content = content;

					using (var response = await httpClient.SendAsync(request))
					{
						httpRespData = new HttpResponseData();
						httpRespData.CookieContainer = cookieContainer;
						httpRespData.HttpStatusCode = response.StatusCode;
						httpRespData.Body = await response.Content.ReadAsStringAsync();
					}
				}
			}
			catch (Exception e)
			{
				Trace.TraceWarning("Request <" + url + "> by form exception: " + e.Message);
			}
			finally
			{
				httpClient.Dispose();
			}

			return httpRespData;
		}

		/// <summary>
		/// Appends each pair as key=value&amp; after a "?" and trims the last character; for
		/// example "u" with {a:1, b:2} gives "u?a=1&amp;b=2&amp;", then "u?a=1&amp;b=2". Keys and
		/// values are appended as given.
		/// </summary>
		public static string WrapUlr(string requestUri, IDictionary<string, string> paramDic)
		{
			if (paramDic == null || paramDic.Count == 0)
			{
				return requestUri;
			}

			StringBuilder strB = new StringBuilder();
			strB.Append(requestUri);
			if (paramDic != null && paramDic.Count > 0)
			{
				strB.Append("?");
				foreach (string key in paramDic.Keys)
				{
					strB.Append(key);
					strB.Append("=");
					strB.Append(paramDic[key]);
					strB.Append("&");
				}
			}

			var requestUlr = strB.ToString();
			// Removes the trailing "&" left by the loop; this runs only when at least one pair was
			// appended.
			requestUlr = requestUlr.Substring(0, requestUlr.Length - 1);

			return requestUlr;
		}
	}
}
