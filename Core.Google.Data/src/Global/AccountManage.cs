/*
 * A single process-wide instance holds a dictionary of logged-in account models; LoginAccount keys
 * it by email when adding and removing.
 */
using System.Collections.Generic;
using Core.Google.Data.Model.user;

namespace Core.Google.Data.Global
{
    public class AccountManage
    {

        private AccountManage()
        {
        }
        private static readonly object syncLock = new object();
        private static volatile AccountManage _AccountManage = null;

        public Dictionary<string, CloudLoginInfoModel> cloudUserDic = new Dictionary<string, CloudLoginInfoModel>();
   


        public static AccountManage getinstance()
        {
            if (_AccountManage == null)
            {
                lock (syncLock)
                {
                    // The second null check under the lock keeps two threads that both passed the
                    // outer check from each creating an instance.
                    if (_AccountManage == null)
                    {
                        _AccountManage = new AccountManage();
                    }
                }
            }
            return _AccountManage;
        }
    }
}
