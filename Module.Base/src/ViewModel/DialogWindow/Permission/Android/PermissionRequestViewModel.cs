/*
 * Shows a dialog that asks the user to grant an app permission on a connected Android device. The
 * image depends on the device's Android version, and the OK button unlocks after a short
 * countdown. DialogOpened reads the device serial from the dialog parameter and closes the dialog
 * with false if no device has that serial. Otherwise it stores the serial for the app-info
 * command, picks the image and starts the countdown thread. OK closes the dialog with true, and
 * Close closes it with false.
 */
using Module.Base.Model.Parameter.Dialog.Permission;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Resource.Utilities;
using Service.Android.Device;
using System;
using System.Threading;
using System.Windows.Media;

namespace Module.Base.ViewModel.DialogWindow.Permission.Android
{

    public class PermissionRequestViewModel : DialogWindowBase
    {
        #region Property

        private ImageSource permissionImg;
        public ImageSource PermissionImg
        {
            get { return permissionImg; }
            set { SetProperty(ref permissionImg, value); }
        }

        private string oK;
        public string OK
        {
            get { return oK; }
            set { SetProperty(ref oK, value); }
        }

        private bool oKEnabled;
        public bool OKEnabled
        {
            get { return oKEnabled; }
            set { SetProperty(ref oKEnabled, value); }
        }

        /// <summary>
        /// Serial number saved in DialogOpened and used by ToAppInfoCommand to open the app info
        /// screen on that device.
        /// </summary>
        private string _deviceNumber;

        #endregion

        #region Command

        public DelegateCommand CloseCommand { get; }
        public DelegateCommand OkCommand { get; }
        public DelegateCommand ToAppInfoCommand { get; }

        #endregion
        public PermissionRequestViewModel()
        {
            this.CloseCommand = new DelegateCommand(this.OnClose);
            this.OkCommand = new DelegateCommand(this.OnOkCommand);
            this.ToAppInfoCommand = new DelegateCommand(this.OnToAppInfoCommand);
        }

        private void OnToAppInfoCommand()
        {
            AndroidDeviceTool.Instance.EnterAndroidApplicationInfo(_deviceNumber);
        }

        /// <summary>
        /// Overwritten by Version.TryParse in DialogOpened, which sets it to null when the version
        /// string does not parse.
        /// </summary>
        private Version androidVersion = new Version(7, 0, 0);
        /// <summary>
        /// Countdown length in seconds; WaitFiveSeconds sets it to 3 before counting starts.
        /// </summary>
        private int waitTime = 10;
        private void OnOkCommand()
        {
            this.CloseDialog(true);
        }

        private void OnClose()
        {
            this.CloseDialog(false);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            var param = GetDialogParameterValue<AndroidPermissionParameter>(parameters, DialogWindowParameter.Parameter);

            AdbDevice device = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(param.deviceNumber);
            if (device == null)
            {
                CloseDialog(false);
                return;
            }
            _deviceNumber = param.deviceNumber;
            Version.TryParse(device.DeviceInfo.androidVersion, out androidVersion);
            // Android 6 or lower gets the low-version image, and a null version compares as false,
            // so it gets the default image.
            if (androidVersion?.Major <= 6)
            {
                PermissionImg = ResourceManager.GetImageSourceValue("Allow_Apk_PermissionImg_low");
            }
            else
            {
                PermissionImg = ResourceManager.GetImageSourceValue("Allow_Apk_PermissionImg");
            }
            WaitFiveSeconds();
        }

        private void WaitFiveSeconds()
        {
            waitTime = 3;
            string btnContent = ResourceManager.GetResourceValue("Button_Ok");
            this.OK = $"{btnContent} ( {waitTime} )";
            // With waitTime set to 3, the label reads 3, 2 and 1 one second apart, then shows
            // plain text, and OKEnabled turns true after about three seconds; the dialog thread is
            // not blocked.
            Thread thread = new Thread(() =>
            {
                int second = 0;
                do
                {
                    this.OK = $"{btnContent} ( {waitTime - second} )";
                    // 后台线程等待时长
                    Thread.Sleep(1000);
                    second++;
                } while (second < waitTime);

                this.OK = btnContent;
                this.OKEnabled = true;
            })
            {
                Name = "WaitThread"
            };
            thread.Start();
        }
    }
}
