using Microsoft.Win32;

namespace Utilities.RegistryOperation
{
    /// <summary>
    /// One registry sub key under a root key.
    /// </summary>
    public class Register
    {
        private readonly string _subKey;
        private readonly RegDomain _domain;

        public Register(string subKey, RegDomain domain)
        {
            _subKey = subKey;
            _domain = domain;
        }

        public bool IsSubKeyExist()
        {
            using (var key = GetRootKey().OpenSubKey(_subKey.TrimEnd('\\')))
            {
                return key != null;
            }
        }

        public object ReadRegeditKey(string name)
        {
            using (var key = GetRootKey().OpenSubKey(_subKey.TrimEnd('\\')))
            {
                return key?.GetValue(name);
            }
        }

        private RegistryKey GetRootKey()
        {
            switch (_domain)
            {
                case RegDomain.ClassesRoot: return Registry.ClassesRoot;
                case RegDomain.LocalMachine: return Registry.LocalMachine;
                case RegDomain.User: return Registry.Users;
                case RegDomain.CurrentConfig: return Registry.CurrentConfig;
                case RegDomain.PerformanceData: return Registry.PerformanceData;
                default: return Registry.CurrentUser;
            }
        }
    }
}
