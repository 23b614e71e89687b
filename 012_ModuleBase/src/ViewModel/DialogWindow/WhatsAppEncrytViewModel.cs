using System.Windows.Media;
using Prism.Commands;
using Prism.Services.Dialogs;
using Resource.Utilities;

namespace Module.Base.ViewModel.DialogWindow
{
    /// <summary>
    /// Tells the user that the WhatsApp backup is end-to-end encrypted, with the picture of where
    /// WhatsApp shows it; OK closes with true, Cancel with false.
    /// </summary>
    public class WhatsAppEncrytViewModel : DialogWindowBase
    {
        private ImageSource image;

        public WhatsAppEncrytViewModel()
        {
            OKCommand = new DelegateCommand(() => CloseDialog(true));
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public DelegateCommand OKCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public ImageSource Image
        {
            get => image;
            set => SetProperty(ref image, value);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            Title = GetResourceValue("WhatsApp_Encryption_Title");
            Image = ResourceManager.GetImageSourceValue("IMG_WhatsApp_Encryption");
        }
    }
}
