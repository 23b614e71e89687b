/*
 * Shows a localized three-image guide and closes with true when Next is pressed. On opening,
 * initionIMage reads the configured UI language, reduces it to an image suffix and loads the three
 * images that the view binds to.
 */
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using System;
using System.Linq;
using Utilities;
using Utilities.Config;
using Utilities.TWeb;
using Utilities.WPF.UI;

namespace Module.Base.ViewModel.DialogWindow
{
    /// <summary>
    /// Uses the dialog lifecycle from DialogWindowBase; images are loaded in DialogOpened rather
    /// than in the constructor, so they follow the language configured at the time the dialog
    /// opens.
    /// </summary>
    public class RestoreWhatsAppToOfficailViewModel : DialogWindowBase
    {
        private System.Windows.Media.ImageSource _Image1;
        private System.Windows.Media.ImageSource _Image2;
        private System.Windows.Media.ImageSource _Image3;
        public DelegateCommand NextCommand { get; set; }

        public System.Windows.Media.ImageSource Image1
        {
            get { return _Image1; }
            set
            {
                this.SetProperty(ref _Image1, value);
            }
        }

        public System.Windows.Media.ImageSource Image2
        {
            get { return _Image2; }
            set
            {
                this.SetProperty(ref _Image2, value);
            }
        }

        public System.Windows.Media.ImageSource Image3
        {
            get { return _Image3; }
            set
            {
                this.SetProperty(ref _Image3, value);
            }
        }

        public RestoreWhatsAppToOfficailViewModel()
        {
            NextCommand = new DelegateCommand(OnNext);
        }

        private void OnNext()
        {
            this.CloseDialog(true);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            initionIMage();
        }

        /// <summary>
        /// Maps the configured culture to a suffix by substring tests in this order: ja, fr, de,
        /// ar, zh. Only fr, de and ar get their own images; ja, zh, any other value and an empty
        /// setting all fall back to en. For example "fr-FR" becomes "fr".
        /// </summary>
        private void initionIMage()
        {
            string cultureName = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.LanguageConfig, CSecondNodeKey.LanguageConfigFirst);
            // Because Contains matches substrings, the order of these tests decides the result for
            // a value that contains more than one of them.
            if (!string.IsNullOrEmpty(cultureName))
            {
                if (cultureName.Contains("ja"))
                {   // 日文的就是en
                    cultureName = "en";
                }
                else if (cultureName.Contains("fr"))
                {   // 法文
                    cultureName = "fr";
                }
                else if (cultureName.Contains("de"))
                {   // 德文
                    cultureName = "de";
                }
                else if (cultureName.Contains("ar"))
                {
                    cultureName = "ar";
                }
                else if (cultureName.Contains("zh"))
                {   // 中文
                    cultureName = "en";
                }
                else
                {   // 其他的使用en的图片
                    cultureName = "en";
                }
            }
            else
            {
                cultureName = "en";
            }
            // Keys are the fixed prefix plus the suffix, e.g. "de" loads
            // "whatsAppInstall_Import_de" for Image2.
            Image1 = GetImageSourceValue("social_whatsAppBakcup_Import_" + cultureName);
            Image2 = GetImageSourceValue("whatsAppInstall_Import_" + cultureName);
            Image3 = GetImageSourceValue("social_whatsAppSign_Import_" + cultureName);
        }
    }
}
