using Core.Google.Data.DriveApi.model;

namespace Core.Google.Data.Model.user
{
    /// <summary>
    /// A signed-in account: its tokens, profile and avatar.
    /// </summary>
    public class CloudLoginInfoModel
    {
        public CloudLoginInfoModel(CloudUserAuth auth, CloudUserData userInfo)
        {
            Auth = auth;
            UserInfo = userInfo;
        }

        public CloudUserAuth Auth { get; private set; }

        public CloudUserData UserInfo { get; private set; }

        public byte[] HeadIconBytes { get; set; }
    }
}
