/*
 * Dialog view model that shows three guide images and offers a scan-only way out. LoadedCommand
 * runs OnLoaded, which fills the three image properties from the resource manager using a
 * per-language key suffix. Each property setter goes through SetProperty so bound images pick up
 * the change. OnlyScanCommand closes the dialog with false. Because SimpleCultureName is the
 * constant "en", the switch always takes the "en" branch, and the other cases are not reached.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Project.Shell.ViewModel.AndroidGuide
{
    public class MTPViewModel : DialogWindowBase
    {
        public DelegateCommand<RoutedEventArgs> LoadedCommand { get; }
        public DelegateCommand OnlyScanCommand { get; }
        private ImageSource openMTPModelImage1;
        private ImageSource openMTPModelImage2;
        private ImageSource openMTPModelImage3;
        /// <summary>
        /// Fixed at "en" rather than read from the current UI culture, so every load uses the image
        /// keys ending in _en.
        /// </summary>
        private const string SimpleCultureName = "en";

        public MTPViewModel()
        {
            LoadedCommand = new DelegateCommand<RoutedEventArgs>(this.OnLoaded);
            OnlyScanCommand = new DelegateCommand(this.OnOnlyScan);
        }
        /// <summary>
        /// 只扫描事件发生时触发，关闭模态窗口，返回值为False
        /// </summary>
        private void OnOnlyScan()
        {
            this.CloseDialog(false);
        }
        /// <summary>
        /// Images are loaded when the view loads, not in the constructor, so until LoadedCommand
        /// runs all three properties are null.
        /// </summary>
        private void OnLoaded(RoutedEventArgs obj)
        {
            // The Chinese and Spanish cases use key suffixes "_ch" and "_sp" rather than the codes
            // "zh" and "es". Any added language needs its own case, plus resource keys named to
            // match.
            switch (SimpleCultureName)
            {
                case "en":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_en");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_en");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_en");
                    break;
                case "ar":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_ar");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_ar");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_ar");
                    break;
                case "zh":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_ch");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_ch");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_ch");
                    break;
                case "de":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_de");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_de");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_de");
                    break;
                case "fr":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_fr");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_fr");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_fr");
                    break;
                case "ja":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_ja");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_ja");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_ja");
                    break;
                case "es":
                    OpenMTPModelImage1 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage1_sp");
                    OpenMTPModelImage2 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage2_sp");
                    OpenMTPModelImage3 = Resource.Utilities.ResourceManager.GetImageSourceValue("OpenMTPModelImage3_sp");
                    break;
            }
        }
        /// <summary>
        /// Each setter goes through SetProperty so that bindings on the view are notified when the
        /// image is replaced.
        /// </summary>
        public ImageSource OpenMTPModelImage1
        {
            get { return openMTPModelImage1; }
            set { this.SetProperty(ref openMTPModelImage1, value); }
        }
        public ImageSource OpenMTPModelImage2
        {
            get { return openMTPModelImage2; }
            set { this.SetProperty(ref openMTPModelImage2, value); }
        }
        public ImageSource OpenMTPModelImage3
        {
            get { return openMTPModelImage3; }
            set { this.SetProperty(ref openMTPModelImage3, value); }
        }
    }
}
