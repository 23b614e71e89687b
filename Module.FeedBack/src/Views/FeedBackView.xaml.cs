/*
 * Code-behind for the feedback dialog's view; it copies the StackPanel's new height onto the
 * control whenever the panel resizes.
 */
namespace Module.FeedBack.Views
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class FeedBackView : UserControl
    {       
        public FeedBackView()
        {
            InitializeComponent();
        }

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Height = e.NewSize.Height;
        }
        
    }
}
