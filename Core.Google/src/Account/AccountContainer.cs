/*
 * Keeps a process-wide registry that maps an email to the AccountAuth that signed it in.
 * OnlineAuth fills it, and callers look entries up by email. The registry is a lazily created
 * singleton, and every access to its dictionary runs inside a lock on that dictionary. A null or
 * empty email is ignored by add and remove and yields null on lookup.
 */
using System.Collections.Generic;

namespace Core.Google.Account
{
    /// <summary>
    /// 谷歌账户授权容器
    /// </summary>
    public class AccountContainer
    {
        #region 成员变量

        private static AccountContainer _instance = null;
        /// <summary>
        /// Keyed with the default case-sensitive string comparer, so emails that differ only in
        /// case become separate entries.
        /// </summary>
        private Dictionary<string, AccountAuth> _accounts = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        private AccountContainer()
        {
            _accounts = new Dictionary<string, AccountAuth>();
        }

        #endregion

        #region 公开属性

        /// <summary>
        /// 单例获取实例对象
        /// </summary>
        public static AccountContainer Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building an
                // instance.
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new AccountContainer();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// accountAuth添加到账户容器
        /// </summary>
        /// <param name="accountAuth">要添加的accountAuth</param>
        internal void AddAccount(string email, AccountAuth accountAuth)
        {
            if (string.IsNullOrEmpty(email))
            {
                return;
            }

            lock (_accounts)
            {
                // Assigning through the indexer replaces an existing entry, so a repeated sign-in
                // for the same email keeps only the newest AccountAuth.
                _accounts[email] = accountAuth;
            }
        }

        /// <summary>
        /// 从账户容器移除一个账户
        /// </summary>
        /// <param name="email">账户邮箱</param>
        public void RemoveAccount(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return;
            }

            lock (_accounts)
            {
                // Removing an email that is not present does nothing.
                _accounts.Remove(email);
            }
        }

        /// <summary>
        /// 获取一个账户
        /// </summary>
        /// <param name="email">账户邮箱</param>
        /// <returns>返回一个操作谷歌账户的类，如果无效返回NULL</returns>
        public AccountAuth GetAccount(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return (null);
            }

            lock (_accounts)
            {
                if (_accounts.ContainsKey(email))
                {
                    return (_accounts[email]);
                }
            }

            return (null);
        }

        #endregion

        #region 私有成员

        /// <summary>
        /// Static field initialisers run before the static Instance getter is first used, so this
        /// lock object already exists when the getter locks on it.
        /// </summary>
        private static object _lockInit = new object();

        #endregion
    }
}
