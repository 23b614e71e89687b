/*
 * Three brand values, implicitly numbered 0, 1 and 2 in declared order.
 */
namespace Project.Shell.ViewModel.AndroidGuide
{
    /// <summary>
    /// USB驱动品牌类型
    /// </summary>
    public enum UsbDebugBrandType
    {
        SAMSUNG,
        HUAWEI,
        SONY
    }
}
