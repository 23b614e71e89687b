using System.Configuration;

namespace Core.Google
{
	/// <summary>
	/// Base address the Google service addresses are sent to. Set (or the appSetting
	/// "GoogleBaseAddress") to e.g. "http://127.0.0.1:5000": "https://people.googleapis.com/v1/x"
	/// then goes to "http://127.0.0.1:5000/people.googleapis.com/v1/x". Empty keeps the address.
	/// </summary>
	public static class GoogleServer
	{
		public static string BaseAddress { get; set; } = ConfigurationManager.AppSettings["GoogleBaseAddress"];

		public static string Url(string url)
		{
			if (string.IsNullOrEmpty(BaseAddress) || string.IsNullOrEmpty(url) || !url.Contains("://"))
			{
				return url;
			}

			return BaseAddress.TrimEnd('/') + "/" + url.Substring(url.IndexOf("://") + 3);
		}
	}
}
