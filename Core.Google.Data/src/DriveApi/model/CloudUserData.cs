using Newtonsoft.Json;

namespace Core.Google.Data.DriveApi.model
{
    /// <summary>
    /// google 用户信息
    /// </summary>
    public class CloudUserData
    {
        /// <summary>
        /// 姓名
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string name;

        /// <summary>
        /// 邮箱
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string email;

        /// <summary>
        /// 是否开启二次验证
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool twoFactor;

        /// <summary>
        /// 头像
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string picture;
    }

}
