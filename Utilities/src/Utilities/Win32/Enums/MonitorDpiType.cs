namespace Utilities.Win32.Enums
{
    public enum MonitorDpiType : uint
    {
        /// <summary>
        /// The effective DPI. This value should be used when determining the correct scale factor for scaling UI elements. This incorporates the scale factor set by the user for this specific display.
        /// </summary>
        MdtDefault = 0,     //MDT_EFFECTIVE_DPI = 0
        /// <summary>
        /// Shares 0 with MdtDefault, so ToString on 0 may return either name.
        /// </summary>
        MdtEffectiveDpi = 0,//MDT_EFFECTIVE_DPI = 0
        MdtAngularDpi = 1,  //MDT_ANGULAR_DPI = 1
        MdtRawDpi = 2       //MDT_RAW_DPI = 2
    }

}
