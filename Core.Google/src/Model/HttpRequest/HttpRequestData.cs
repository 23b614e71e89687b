using System;
using System.Collections.Generic;

namespace Core.Google.Model.HttpRequest
{
	/// <summary>
	/// Attribute of Post request.
	/// </summary>
	public class HttpRequestData
	{
		/// <summary>
		/// HTTP Header parameters.
		/// </summary>
		public IDictionary<string, string> Headers { get; set; }

		/// <summary>
		/// HTTP parameters.
		/// </summary>
		public IDictionary<string, string> Parameters { get; set; }

		/// <summary>
		/// Base address only; HttpConnection.WrapUlr appends Parameters to it.
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Sent as a JSON string only for the PostStr method.
		/// </summary>
		public string Body { get; set; }

		/// <summary>
		/// Sent as octet-stream only for the PostByte method.
		/// </summary>
		public byte[] Bytes { get; set; }


	}
}
