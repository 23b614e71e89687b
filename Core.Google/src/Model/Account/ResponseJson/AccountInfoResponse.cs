/*
 * Fields named after the userinfo JSON keys so the deserializer can fill them.
 */
namespace Core.Google.Model.Account.ResponseJson
{
	public class AccountInfoResponse
	{
		public string id;
		public string name;
		public string given_name;
		public string family_name;
		public string picture;
		public string locale;
		public string email;

		public byte[] HeadIconBytes;
	}
}
