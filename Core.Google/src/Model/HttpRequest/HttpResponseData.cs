using System.Collections.Generic;
using System.Net;

namespace Core.Google.Model.HttpRequest
{
	/// <summary>
	/// Result of Get and Post request .
	/// </summary>
	class HttpResponseData
	{
		/// <summary>
		/// Stays null when the request throws before a response arrives.
		/// </summary>
		public string Body { get; set; }

		/// <summary>
		/// Holds the default value (0) if the request failed with an exception.
		/// </summary>
		public HttpStatusCode HttpStatusCode { get; set; }

		/// <summary>
		/// Keeps only the first value of each header name.
		/// </summary>
		public IDictionary<string, string> Headers { get; set; }

		/// <summary>
		/// Only SendFormUlr fills this, with the container the caller passed in.
		/// </summary>
		public CookieContainer CookieContainer { get; set; }
	}
}
