/*
 * Runs the Google sign-in on a background task, builds an authorization and profile from the
 * result, stores them in AccountManage under the email, and then reports through LoginResult.
 * ExitLogin undoes the stored state for one email.
 */
using System;
using System.Threading.Tasks;
using Core.Google.Account;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Global;
using Core.Google.Data.Model;
using Core.Google.Data.Model.user;
using Core.Google.Model.Account;

namespace Core.Google.Data.Login
{
    public class LoginAccount
    {
        #region 登陆
        /// <summary>
        /// Starting with an empty delegate means the event always has at least one target; handlers
        /// receive a success flag and, on success, the stored model.
        /// </summary>
        public event Action<bool, CloudLoginInfoModel> LoginResult = delegate { };
        #endregion

        private static LoginAccount _loginAccount;
        private static object lockObj = new object();
        public static LoginAccount Getinstance()
        {
            // Every call takes the lock, so concurrent first calls still create only one instance.
            lock (lockObj)
            {
                if (_loginAccount == null)
                {
                    _loginAccount = new LoginAccount();
                }
                return _loginAccount;
            }
        }

        private LoginAccount()
        {
            
        }

        public void LoginGoogle()
        {
            // StartNew with an async lambda yields a task wrapping a task; it is unwrapped so that
            // exceptions raised in here are reported through LoginResult.
            Task.Factory.StartNew(async () =>
            {
                var account = new AccountAuth();
                var result = await account.OnlineAuth();
                // A null result ends the task normally, so neither a true nor a false LoginResult
                // is raised; the faulted-only continuation does not run.
                if (result == null)
                {
                    return;
                }
                CloudUserAuth auth = new CloudUserAuth
                {
                    AccessToken = result.Token.Token,
                    RefershToken = result.Token.RefreshToken
                };
                var userInfo = new CloudUserData
                {
                    email = result.Email,
                    name = result.Name,
                    picture = result.HeadUrl
                };
                var model = new CloudLoginInfoModel(auth, userInfo);
                // An exception from fetching the avatar bytes faults the task, which raises
                // LoginResult with false and null.
                model.HeadIconBytes = await account.GetHead();
                //保存用户信息
                if (AccountManage.getinstance().cloudUserDic.ContainsKey(userInfo.email))
                {
                    // An existing entry for the same email is overwritten, so logging in again
                    // replaces the earlier model instead of throwing on a duplicate key.
                    AccountManage.getinstance().cloudUserDic[userInfo.email] = model;
                }
                else
                {
                    AccountManage.getinstance().cloudUserDic.Add(userInfo.email, model);
                }
                // The true result is only raised after the model is stored, so handlers can
                // already find it in the dictionary.
                LoginResult?.Invoke(true, model);
            }).Unwrap().ContinueWith(t => LoginResult?.Invoke(false, null), TaskContinuationOptions.OnlyOnFaulted);
        }


        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="Eamil"></param>
        public void ExitLogin(string Eamil)
        {
            // The email is removed from the account container first, and then from the dictionary
            // only if it is present there.
            AccountContainer.Instance.RemoveAccount(Eamil);
            var accountCloudDic = AccountManage.getinstance().cloudUserDic;
            if (accountCloudDic != null && accountCloudDic.ContainsKey(Eamil))
            {
                accountCloudDic.Remove(Eamil);
            }
        }
    }
}
