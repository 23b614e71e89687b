using System;
using System.Collections.Generic;

namespace Service.DllResSvrLibrary.Model
{
    /// <summary>
    /// Client-side registration state; it supplies ClintID and Platform for every request body.
    /// </summary>
    public class RegistedModel
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { set; get; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderID { set; get; }
        /// <summary>
        /// 机器码
        /// </summary>
        public string MachineCode { set; get; }
        /// <summary>
        /// 已绑定设备
        /// </summary>
        public List<string> ConnectedList { set; get; }

        /// <summary>
        /// A negative stored count reads as 0, and the getter also clamps the field itself.
        /// </summary>
        private int availableCount;

        /// <summary>
        /// 可用次数
        /// </summary>
        public int AvailableCount
        {
            set
            {
                availableCount = value;
            }
            get
            {
                if (availableCount < 0)
                {
                    availableCount = 0;
                }
                return availableCount;
            }
        }
        /// <summary>
        /// 到期时间
        /// </summary>
        public DateTime EndTime { set; get; }

        /// <summary>
        /// 等待绑定设备
        /// </summary>
        public List<string> WaitList { set; get; } = new List<string>();

        /// <summary>
        /// 客户端ID
        /// </summary>
        public string ClintID { get; } = "35";

        /// <summary>
        /// 平台
        /// </summary>
        public string Platform { set; get; } = "Win";

        /// <summary>
        /// 是否有设备限制
        /// </summary>
        public bool HasDeviceLimit { internal set; get; } = true;

    }
}
