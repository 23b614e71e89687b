using System.Threading.Tasks;

namespace Core.Google.Data.Model
{
    /// <summary>
    /// Tokens of a signed-in account, as LoginAccount copies them from the account token.
    /// </summary>
    public class CloudUserAuth
    {
        public string AccessToken { get; set; }

        public string RefershToken { get; set; }

        public Task<string> getAccessToken()
        {
            return Task.FromResult(AccessToken);
        }
    }
}
