using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Core.Google.Model.Account
{
	/// <summary>
	/// Oauth2 Authentication parameters.
	/// </summary>
	class AccountAuthParameter
	{
		/// <summary>
		/// All fields get their defaults here, so a new instance is ready to build the sign-in
		/// address without further setup.
		/// </summary>
		public AccountAuthParameter()
		{
			InitParameter();
		}

		public string ClientId { get; set; }

		/// <summary>
		/// Client secret; GetNewToken sends it with every refresh request.
		/// </summary>
		public string Secreat { get; set; }

		/// <summary>
		/// Loopback address; the local listener must use the same host and port, or the code
		/// redirect is never received.
		/// </summary>
		public string RedirectUri { get; set; }

		public string CodeEndPoint { get; set; }

		public string TokenRequestUrl { get; set; }

		public string SuccessUrl { get; set; }


		/// <summary>
		/// Shown to the user once the browser returns to the redirect address.
		/// </summary>
		public string SuccessMsg { get; set; }

		public string Scope { get; set; }

		public string Html { get; set; }

		public string Code { get; set; }

		/// <summary>
		/// A new random value for each sign-in; the redirect must return it with the code.
		/// </summary>
		public string State { get; set; }

		public ResponseType ResponseType { get; set; }

		/// <summary>
		/// Picks the success page and message from the current interface language; every language
		/// other than Japanese gets the English text.
		/// </summary>
		private void GetSuccessInfo()
		{
			if (LanguageSwitchTool.Instance.LanguageType == Resource.Utilities.LanguageType.ja)
			{
				this.SuccessUrl = @"https://jp.vendor.example/droidkit/";
				this.SuccessMsg = "ログインしました、DroidKitに戻ろう。";
			}
			else
			{
				this.SuccessUrl = @"https://www.vendor.example/droidkit/";
				this.SuccessMsg = "Login is successful, please go back to the DroidKit";
			}
		}

		private void InitParameter()
		{
			this.ClientId = "<CLIENT_ID>";   //DroidKit Client ID.
			this.Secreat = "<CLIENT_SECRET>";  //DroidKit Secret.
			this.CodeEndPoint = GoogleServer.Url("https://accounts.google.com/o/oauth2/auth");
			this.TokenRequestUrl = GoogleServer.Url("https://accounts.google.com/o/oauth2/token");
			this.RedirectUri = "http://127.0.0.1:8338/";
			this.State = Guid.NewGuid().ToString("N");

			this.GetSuccessInfo();

			// The write scopes and the read-only scopes are both requested. Removing one would
			// drop that permission from the consent screen.
			List<string> scope = new List<string>();
			scope.Add("https://www.googleapis.com/auth/userinfo.profile");
			scope.Add("https://www.googleapis.com/auth/userinfo.email");

			scope.Add("https://www.googleapis.com/auth/photoslibrary"); //photo library resource permission(read/write access).
			scope.Add("https://www.googleapis.com/auth/photoslibrary.readonly"); //photo library resource permission(read only(
			scope.Add("https://www.googleapis.com/auth/contacts"); //contacts resource permission(read/write access).
			scope.Add("https://www.googleapis.com/auth/contacts.readonly"); //contacts resource permission(read only access).
			scope.Add("https://www.googleapis.com/auth/contacts.other.readonly"); //otherContacts resource permssion(read only access).
			scope.Add("https://www.googleapis.com/auth/calendar"); //calendar resource permssion(read/write access).
			scope.Add("https://www.googleapis.com/auth/calendar.events"); //calendar events resource permssion(read/write access).

			//convert the scope list to the true string.
			StringBuilder builder = new StringBuilder();
			// Scopes are joined with spaces, leaving one trailing space that gets escaped along
			// with the rest.
			scope.ForEach(p => builder.Append(p + " "));
			this.Scope = builder.ToString();
		}
		
		/// <summary>
		/// Builds the authorization address. Example: CodeEndPoint +
		/// "?response_type=code&amp;client_id=...&amp;scope=...". An unset ResponseType leaves
		/// "response_type=" empty.
		/// </summary>
		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.Append("response_type=");
			switch (this.ResponseType)
			{
				case ResponseType.Code:
					stringBuilder.Append("code");
					break;
				case ResponseType.Token:
					stringBuilder.Append("token");
					break;
				default:
					break;
			}

			// EscapeDataString throws if ClientId is null.
			stringBuilder.Append("&client_id=").Append(Uri.EscapeDataString(this.ClientId));

			if (!string.IsNullOrEmpty(this.Scope))
			{
				stringBuilder.Append("&scope=").Append(Uri.EscapeDataString(this.Scope));
			}

			if (!string.IsNullOrEmpty(this.RedirectUri))
			{
				stringBuilder.Append("&redirect_uri=").Append(Uri.EscapeDataString(this.RedirectUri));
			}

			stringBuilder.Append("&state=").Append(this.State);

			//Indicates whether to display the sign-up option on the sign-in dialog so that new users can create accounts..
			stringBuilder.Append("&disable_signup=true");

			//Indicates whether to prompt the user for consent.
			stringBuilder.Append("&prompt=consent");

			//Indicates whether your application can refresh access tokens when the user is not present at the browser
			stringBuilder.Append("&access_type=offline");

			// Assigning Query on UriBuilder replaces any query string already on CodeEndPoint.
			UriBuilder builder = new UriBuilder(this.CodeEndPoint);
			builder.Query = stringBuilder.ToString();

			return builder.Uri.ToString();
		}
	}
}
