/*
 * Flattened view of one order as shown to callers. It combines the order's identity, its features,
 * bound devices and limits with state flags, error text and server timestamps.
 */
using Service.DllResSvrLibrary.Resister;
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Model
{
    public class OrderInfomation
    {
        public bool IsCurrent { set; get; }
        public int ProductID { set; get; }
        public string OrderID { set; get; }
        public string Email { set; get; }

        public List<string> Features { set; get; }

        /// <summary>
        /// 已绑定设备
        /// </summary>
        public List<string> userDevice { get; set; }

        /// <summary>
        /// 最大绑定数
        /// </summary>
        public int Max_Bind_Limited { set; get; }
        /// <summary>
        /// 最大消费数
        /// </summary>
        public int Max_used_Limited { set; get; }
        /// <summary>
        /// 到期时间
        /// </summary>
        public string OverTime { set; get; }

        public bool State { set; get; }

        public bool hadBindCode { set; get; }

        public string error { set; get; }
        /// <summary>
        /// 已绑定设备数量
        /// </summary>
        public int alreadyBindCount { set; get; }

        /// <summary>
        /// These five properties have internal setters, so only this assembly can populate them;
        /// code elsewhere sees them as read-only.
        /// </summary>
        public string plan_type { internal set; get; }
        public string created_at { internal set; get; }
        public string updated_at { internal set; get; }
        public string RegisterInfo { internal set; get; }


        public string LimitFeature { internal set; get; }
    }
}
