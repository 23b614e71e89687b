/*
 * Code-behind for a confirmation dialog view that keeps its own height in step with the panel that
 * holds its content.
 */
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// Interaction logic for ConfirmationView.xaml
    /// </summary>
    public partial class ConfirmationView : UserControl 
    {
        public ConfirmationView()
        {
            InitializeComponent();
        }
        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Total height is the panel's new height plus BPanel's height and the listed margins;
            // for example, 200 + 40 + 10 + 8 + 8 = 266.
            this.Height =  e.NewSize.Height+ BPanel.ActualHeight+ BPanel.Margin.Bottom+Dpanel.Margin.Top+ Dpanel.Margin.Bottom;
        }
    }
}
