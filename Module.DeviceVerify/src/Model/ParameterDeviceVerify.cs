using Service.iOSSupport.Model;
using Module.Base.Model;


namespace Module.DeviceVerify.Model
{
    /// <summary>
    /// 检测模块的参数
    /// </summary>
    internal class ParameterDeviceVerify : ModuleParameter
    {
        /// <summary>
        /// 检测中的设备
        /// </summary>
        public DeviceData Device { get; set; }
    }
}
