/*
 * Code-behind that only loads this clean animation view's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation
{

    /// <summary>
    /// AnimationCleanView.xaml 的交互逻辑
    /// </summary>
    public partial class AnimationCleanView : UserControl
    {
        public AnimationCleanView()
        {
            InitializeComponent();
        }
    }
}
