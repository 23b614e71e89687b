using System.Windows.Controls;
using Module.Base.ViewModel.CommonControl.Guide;

namespace Module.Base.View.CommonControl.Guide
{
    /// <summary>
    /// The guide into download (flash) mode: the step guide for phones with or without a Home
    /// button shows in its content region, which exists once the page is loaded.
    /// </summary>
    public partial class FlashGuideView : UserControl
    {
        public FlashGuideView()
        {
            InitializeComponent();
            Loaded += (s, e) => (DataContext as FlashGuideViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
