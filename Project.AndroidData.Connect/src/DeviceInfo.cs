using System.Collections.Generic;

namespace Project.AndroidData.Connect
{
    /// <summary>
    /// 脚本设备信息
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// 设备的Android版本
        /// </summary>
        public string androidVersion { get; set; }
        /// <summary>
        /// 设备的厂商
        /// </summary>
        public string deviceBrand { get; set; }
        /// <summary>
        /// 设备的型号
        /// </summary>
        public string deviceModel { get; set; }
        /// <summary>
        /// 设备细分的型号，不带厂商
        /// </summary>
        public string deviceName { get; set; }
        /// <summary>
        /// 屏幕像素
        /// </summary>
        public string screenSize { get; set; }
        /// <summary>
        /// 应用市场[小米appstore，华为appmark…]
        /// </summary>
        public string appStore { get; set; }
        /// <summary>
        /// 设备ROM固件版本
        /// </summary>
        public string deviceFirm { get; set; }
        /// <summary>
        /// 英文逗号分隔的imei格式，多个甚至全部插槽imei，并且calromex只取出了第一个imei.
        /// </summary>
        public string imei { get; set; }
        /// <summary>
        /// Root[1已root，0未root]
        /// </summary>
        public string isRoot { get; set; }
        /// <summary>
        /// 手机SD卡目录 Major too
        /// </summary>
        public string pathDir { get; set; }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string phoneNumber { get; set; }
        /// <summary>
        /// 扫描wifi情况[readlineFilter2&3]规则[bssid&ssid&ssid，上面括号中bssid是wifi路由器mac地址，ssid是wifi路由器名称]
        /// </summary>
        public string wifiState { get; set; }

        /// <summary>
        /// [平行平台，MIUI，EMUI，FLYMEOS…]
        /// </summary>
        public string subPlatform { get; set; }

        /// <summary>
        /// 存储信息
        /// </summary>
        public List<StorageData> storageDataList { get; set; }

    }

    /// <summary>
    /// 存储器信息
    /// </summary>
    public class StorageData
    {
        /// <summary>
        /// 存储器类型： USB内存储  Usb卡 TF卡
        /// </summary>
        public string storageKind { get; set; }
        /// <summary>
        /// 最大空间
        /// </summary>
        public long totalSize { get; set; }
        /// <summary>
        /// 可用空间
        /// </summary>
        public long available { get; set; }
        /// <summary>
        /// 根目录路径
        /// </summary>
        public string rootPath { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
    }

}
