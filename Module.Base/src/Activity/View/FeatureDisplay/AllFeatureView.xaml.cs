using System.Windows.Controls;

namespace Module.Base.Activity.View.FeatureDisplay
{
    /// <summary>
    /// Every function of the product, each with its state and a buy button (the limit dialog shows it when no single function is asked for).
    /// </summary>
    public partial class AllFeatureView : UserControl
    {
        public AllFeatureView()
        {
            InitializeComponent();
        }
    }
}
