/*
 * Code-behind for the SD card recovery page's choice buttons. It swaps each button's icon between
 * normal and checked images as the mouse enters or leaves and as the checked state changes. Every
 * handler funnels into SetIMGSource, which finds the first Image in the button's DockPanel content
 * and picks one of four resource keys from the button's Tag and the requested state.
 */
using CustomControls.Controls.IElement;
using Module.Recover.Model;
using Module.Recover.ViewModel.Analysis;
using Module.Recover.ViewModel.Analysis.Quick;
using Resource;
using Resource.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace Module.Recover.View.Analysis.SDCard
{
    public partial class SRMainView : UserControl
    {
        public SRMainView()
        {
            InitializeComponent();
        }

        private void IRadioButtonBase_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering always shows the checked-look image, whatever the button's state.
            SetIMGSource(sender, true);
        }

        private void IRadioButtonBase_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            // On leaving, a checked button keeps its checked image and an unchecked one reverts to
            // normal.
            SetIMGSource(sender, !(bool)radioButton.IsChecked);
        }

        private void IRadioButtonBase_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIMGSource(sender, false);
        }

        private void IRadioButtonBase_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIMGSource(sender, true);
        }

        /// <summary>
        /// Set IMG Source
        /// </summary>
        /// <param name="sender">RadioButton</param>
        /// <param name="isNormalIMG">ture: set normal img  false: set checked img</param>
        private void SetIMGSource(object sender, bool isNormalIMG)
        {
            RadioButton radioButton = sender as RadioButton;
            // Content that is not a DockPanel leaves the icon unchanged.
            if (radioButton.Content is DockPanel dockPanel)
            {
                foreach (var item in dockPanel.Children)
                {
                    if (item is Image img)
                    {
                        string imgKey = "";
                        // Tag "1" selects the deleted-files images; any other Tag value selects
                        // the formatted images.
                        if (radioButton.Tag.ToString() == "1")//Delete
                        {
                            imgKey = isNormalIMG ? "IMG_Recover_SDCard_SelectWay_Deleted" : "IMG_Recover_SDCard_SelectWay_Deleted_Checked";
                        }
                        else//Formated
                        {
                            imgKey = isNormalIMG ? "IMG_Recover_SDCard_SelectWay_Formated" : "IMG_Recover_SDCard_SelectWay_Formated_Checked";
                        }
                        img.Source = ResourceManager.GetImageSourceValue(imgKey);
                        // Only the first Image child is updated.
                        break;
                    }
                }
            }
        }
    }
}
