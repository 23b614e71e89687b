using System.Windows.Controls;

namespace Module.Recover.View.Analysis.SDCard.CategoryDisplayed
{
    public partial class AllCategoryView : UserControl
    {
        public AllCategoryView()
        {
            InitializeComponent();
        }
    }
}
