/*
 * Describes a Windows Firewall rule as plain properties and adds, removes or looks up rules
 * through the HNetCfg.FwPolicy2 COM object from NetFwTypeLib. AddNetFwRule copies a NetFwRule onto
 * a new HNetCfg.FwRule object and adds it to the policy. IsExistNetFwRule scans the policy's rules
 * by name, application path and protocol. Most failures are swallowed, so callers get no error
 * signal.
 */
using System;
using NetFwTypeLib;

namespace Core.AndroidSupport
{
    /// <summary>
    /// Plain settings for one rule. Only CreateNetFwRule reads them, and it casts the int fields to
    /// the COM enums.
    /// </summary>
    public class NetFwRule
    {
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// IsExistNetFwRule compares this path exactly, so a later existence check must pass the
        /// same string.
        /// </summary>
        public string ApplicationName { get; set; }
        public string LocalAddresses { get; set; }
        public string LocalPorts { get; set; }
        public string RemoteAddresses { get; set; }
        public string RemotePorts { get; set; }

        /// <summary>
        /// Defaults are cast to the firewall enums: Direction 1 (inbound), Protocol 256, Action 1.
        /// </summary>
        public int Direction { get; set; } = (int)NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
        public int Protocol { get; set; } = 256;
        public int Action { get; set; } = 1;
        public bool Enabled { get; set; } = true;
    }

    public static class NetFwTypeLibManager
    {
        //添加Windows防火墙安全规则
        public static void AddNetFwRule(NetFwRule netFwRule)
        {
            // Every failure, from creating the COM objects to adding the rule, is swallowed. No
            // existence check happens here, so IsExistNetFwRule can be called first.
            try
            {
                Type objType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(objType);
                INetFwRule firwallRule = CreateNetFwRule(netFwRule);
                try
                {
                    firewallPolicy.Rules.Add(firwallRule);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the COM rule from the settings. Empty address and port strings leave the COM
        /// defaults in place, while ApplicationName is assigned even when null.
        /// </summary>
        private static INetFwRule CreateNetFwRule(NetFwRule netFw)
        {
            Type typef = Type.GetTypeFromProgID("HNetCfg.FwRule");
            INetFwRule firewallRule = (INetFwRule)Activator.CreateInstance(typef);
            firewallRule.Name = netFw.Name;
            firewallRule.Description = netFw.Description;

            // Local and remote addresses and ports are copied onto the COM rule when set.
            firewallRule.Direction = (NET_FW_RULE_DIRECTION_)netFw.Direction;
            firewallRule.Protocol = netFw.Protocol;
            if (!string.IsNullOrEmpty(netFw.LocalAddresses)) firewallRule.LocalAddresses = netFw.LocalAddresses;
            if (!string.IsNullOrEmpty(netFw.RemoteAddresses)) firewallRule.RemoteAddresses = netFw.RemoteAddresses;
            if (!string.IsNullOrEmpty(netFw.LocalPorts)) firewallRule.LocalPorts = netFw.LocalPorts;
            if (!string.IsNullOrEmpty(netFw.RemotePorts)) firewallRule.RemotePorts = netFw.RemotePorts;
            firewallRule.ApplicationName = netFw.ApplicationName;
            firewallRule.Action = (NET_FW_ACTION_)netFw.Action;
            firewallRule.Enabled = netFw.Enabled;
            return firewallRule;
        }

        //移除Windows防火墙安全规则
        public static void RemoveNetFwRule(string ruleName)
        {
            // Creating the policy object is outside the try, so a failure there reaches the
            // caller. A failure in Remove itself is swallowed.
            Type objType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
            INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(objType);


            try
            {
                firewallPolicy.Rules.Remove(ruleName);
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// 检查是否存在防火墙规则
        /// </summary>
        /// <param name="ruleName">防火墙名称</param>
        /// <param name="appPath">应用程序路径</param>
        /// <param name="protocol">协议</param>
        /// <returns></returns>
        public static bool IsExistNetFwRule(string ruleName, string appPath, int protocol)
        {
            // Returns true at the first rule matching all three values. Any COM failure returns
            // false, the same result as "not found".
            bool flag = false;
            try
            {
                Type objType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(objType);

                System.Collections.IEnumerator enumerator = firewallPolicy.Rules.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    INetFwRule rule = enumerator.Current as INetFwRule;
                    if (rule != null)
                    {
                        // The == comparisons are ordinal and case-sensitive, so a path that
                        // differs only in letter case does not match.
                        if (rule.Name == ruleName && rule.ApplicationName == appPath && rule.Protocol == protocol)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return flag;
        }
    }
}
