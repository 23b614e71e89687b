/*
 * Code-behind for a user control that only loads its XAML in the constructor. Its size-changed and
 * close-click handlers are empty, so those events do nothing here.
 */
namespace Module.FeedBack.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Utilities.ThreadInvoke;
    using Project.Enums.Control;
    using Prism.Events;
    using Resource;
    using Utilities.WPF.UI;
    using System.Windows.Media.Animation;
    using Prism.Commands;
    using Utilities.TWeb;
    using Core.Tracing;
    using Core.Tracing.Enum;

    public partial class FeedBackBeta : UserControl
    {
        
        public FeedBackBeta()
        {
            InitializeComponent();
          
        }

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
           
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
