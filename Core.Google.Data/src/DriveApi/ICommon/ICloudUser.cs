/*
 * Declares a single asynchronous call that fetches a user's profile data from a supplied
 * authorization.
 */
using System.Threading.Tasks;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.DriveApi.ICommon
{
    public interface ICloudUser
    {
        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="auth"></param>
        /// <returns></returns>
        Task<CloudUserData> CloudUser(CloudUserAuth auth);
    }
}
