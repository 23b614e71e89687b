namespace Core.Google.Model.Account.ResponseJson
{
	/// <summary>
	/// Fields are named after the token endpoint's JSON keys, so deserialization depends on this
	/// exact spelling.
	/// </summary>
	public class AccountTokenResponse
	{
		/// <summary>
		/// The token that your application sends to authorize a Google API request.
		/// </summary>
		public string access_token;

		/// <summary>
		/// A token that you can use to obtain a new access token. Refresh tokens are valid until the user revokes access.
		/// </summary>
		public string refresh_token;

		/// <summary>
		/// The type of token returned. At this time, this field always has the value Bearer.
		/// </summary>
		public string token_type;

		/// <summary>
		/// (optional) A JWT that contains identity information about the user that is digitally signed by Google.
		/// </summary>
		public string id_token;

		/// <summary>
		/// The remaining lifetime of the access token in seconds.
		/// </summary>
		public string expires_in;
	}
}
