/*
 * Code-behind for this dialog view, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// Interaction logic for WhatsAppEncrytView.xaml
    /// </summary>
    public partial class WhatsAppEncrytView : UserControl
    {
        public WhatsAppEncrytView()
        {
            InitializeComponent();
        }
    }
}
