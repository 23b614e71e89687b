using Core.Google.Model.Account.ResponseJson;

namespace Core.Google.Model.Account
{
	/// <summary>
	/// Contact and head icon infos.
	/// </summary>
	public class AccountInfo
	{
		/// <summary>
		/// Keeps the whole parsed response, while only four of its fields are copied to the public
		/// properties.
		/// </summary>
		private AccountInfoResponse _accountInfo;

		public AccountToken Token { get; private set; }

		public string Id { get; private set; }

		public string Email { get; private set; }

		public string Name { get; private set; }

		public string HeadUrl { get; private set; }

		/// <summary>
		/// accountInfo must not be null, because its fields are read directly; HeadUrl comes from
		/// the picture field.
		/// </summary>
		internal AccountInfo(AccountInfoResponse accountInfo, AccountToken accountToken)
		{
			this.Token = accountToken;
			this._accountInfo = accountInfo;
			this.Id = accountInfo.id;
			this.Email = accountInfo.email;
			this.Name = accountInfo.name;
			this.HeadUrl = accountInfo.picture;
		}
	}
}
