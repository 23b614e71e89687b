using System.Windows.Controls;

namespace Module.Base.Activity.View
{
    /// <summary>
    /// The features whose licence has expired, each with renew and, when another order covers it, replace.
    /// </summary>
    public partial class ExpiredFeatureView : UserControl
    {
        public ExpiredFeatureView()
        {
            InitializeComponent();
        }
    }
}
