/*
 * Code-behind for the BuyPop control, which only loads its XAML, plus FeatureModels, a plain data
 * class with a header and two flags that raise no change notifications.
 */
using CustomControls;
using Module.Base.Activity.ViewModel;
using Module.Base.Model.Activation.Preferences;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Utilities.EncryptAndDecrypt;

namespace Module.Base.Activity.View.FeatureDisplay
{
	/// <summary>
	/// BuyPop.xaml 的交互逻辑
	/// </summary>
	public partial class BuyPop : UserControl
	{
		public BuyPop()
		{
			InitializeComponent();
		}
	}
	public class FeatureModels
	{
		public string Header { get; set; }
		public bool isfress { get; set; }
		public bool isact { get; set; }
	}
}
