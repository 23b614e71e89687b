using Core.AndroidSupport.Model;

namespace Service.Android.Rom.Model
{
    /// <summary>
    /// A Samsung phone's firmware versions, region and model as the repair and reinstall modules carry them.
    /// </summary>
    public class SamRomModel : SamsungRomModel
    {
    }
}
