using System.Windows.Controls;

namespace Module.Base.Activity.View
{
    /// <summary>
    /// Chooses the order whose product takes the place of the one a feature uses now.
    /// </summary>
    public partial class ReplaceProductView : UserControl
    {
        public ReplaceProductView()
        {
            InitializeComponent();
        }
    }
}
