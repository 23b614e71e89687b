/*
 * Code-behind for SingleFeatureView that only loads its XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.Activity.View.FeatureDisplay
{
    /// <summary>
    /// SingleFeatureView.xaml 的交互逻辑
    /// </summary>
    public partial class SingleFeatureView : UserControl
	{
		public SingleFeatureView()
		{
			InitializeComponent();
		}
	}
}
