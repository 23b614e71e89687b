using System.Windows.Controls;

namespace Resource.Controls
{
    /// <summary>
    /// The brand choice of the USB debugging guide (Project.Shell's OpenUsbDebugView): a radio button.
    /// </summary>
    public class ImgRaddioBtnControl : RadioButton
    {
    }

    /// <summary>
    /// The "other brand" button of the USB debugging guide: a button.
    /// </summary>
    public class ImageBtnControl : Button
    {
    }
}
