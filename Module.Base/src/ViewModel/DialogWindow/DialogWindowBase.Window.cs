using System.Windows;
using System.Windows.Media;

namespace Module.Base.ViewModel.DialogWindow
{
    /// <summary>
    /// How a dialog asks its host window to look (whether the title shows, the close button's colours), and its
    /// close button.
    /// </summary>
    public abstract partial class DialogWindowBase
    {
        public Visibility IsShowTitle { get; set; } = Visibility.Visible;

        public Brush CloseButtonColor { get; set; }

        public Brush CloseButtonHoverColor { get; set; }

        public Brush CloseButtonPressColor { get; set; }

        /// <summary>
        /// Closes the dialog as its close button does: without a result.
        /// </summary>
        public void CloseDialog()
        {
            CloseDialog(false);
        }
    }
}
