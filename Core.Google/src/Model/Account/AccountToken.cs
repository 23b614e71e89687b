/*
 * Holds an OAuth access token and its refresh token, and renews the access token on read once it
 * is old. Reading Token blocks on RefreshTokenIfExpired, which, after more than 300 seconds, posts
 * a refresh_token grant through HttpConnection.SendFormUlr and feeds a successful reply back into
 * UpdateToken.
 */
using Core.Google.HttpRequest;
using Core.Google.Model.Account.ResponseJson;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Core.Google.Model.Account
{
	public class AccountToken
	{
		private AccountTokenResponse _tokenResponse;

		internal AccountAuthParameter AuthParameter { get; private set; }

		public string Token
		{
			get
			{
				// Wait blocks the calling thread until any refresh finishes.
				var task = this.RefreshTokenIfExpired();
				task.Wait();

				return task.Result;
			}
		}

		public string RefreshToken { get; private set; }

		internal int ExpiresTime { get; private set; }

		internal DateTime LastRefreshTime { get; private set; }

		internal AccountToken(AccountTokenResponse tokenResponse, AccountAuthParameter authParameter)
		{
			this.AuthParameter = authParameter;

			this.UpdateToken(tokenResponse);
		}

		internal void UpdateToken(AccountTokenResponse tokenResponse)
		{
			this.LastRefreshTime = DateTime.Now;
			this._tokenResponse = tokenResponse;

			// A reply with no refresh_token keeps the stored one, unless none is stored yet.
			if (!string.IsNullOrEmpty(tokenResponse.refresh_token) || string.IsNullOrEmpty(this.RefreshToken))
			{
				this.RefreshToken = tokenResponse.refresh_token;
			}
			int result;
			// A non-numeric expires_in leaves ExpiresTime at its earlier value.
			if (int.TryParse(tokenResponse.expires_in, out result))
			{
				ExpiresTime = result;
			}
		}

		private async Task<string> RefreshTokenIfExpired()
		{
			if (this._tokenResponse == null)
			{
				return string.Empty;
			}

			// 3,000,000,000 ticks / 10^7 = 300 seconds; this age check alone drives renewal, and
			// ExpiresTime is not consulted.
			if (DateTime.Now.Ticks - this.LastRefreshTime.Ticks > 3000000000)//1s=10^7ticks
			{
				//refresh token.
				await this.GetNewToken();
			}
			
			return this._tokenResponse.access_token;
		}

		private async Task GetNewToken()
		{
			HttpConnection connection = new HttpConnection();

			IDictionary<string, string> attibutes = new Dictionary<string, string>();
			attibutes.Add("client_id", this.AuthParameter.ClientId);
			attibutes.Add("client_secret", this.AuthParameter.Secreat);
			attibutes.Add("refresh_token", this.RefreshToken);
			attibutes.Add("grant_type", "refresh_token");

			var response = await connection.SendFormUlr(this.AuthParameter.TokenRequestUrl, attibutes);
			// On failure nothing changes, so the old access token is returned and, since
			// LastRefreshTime is unchanged, the next read tries again.
			if (response != null && response.HttpStatusCode == HttpStatusCode.OK)
			{
				AccountTokenResponse tokenResponse = Json.JsonConvert.DeserializeObject<AccountTokenResponse>(response.Body);
				UpdateToken(tokenResponse);
			}
		}
	}
}
