/*
 * Saves a verification report as a PNG image from a dialog. When the dialog opens, it takes the
 * verification view model from the dialog parameters for its view to display. When the view's
 * Loaded event fires, the window is hidden from the taskbar and centred, and then the loaded
 * element is rendered. On the main thread, a save dialog asks for a path, the image is written
 * there and Explorer opens with the file selected. The dialog closes with true on success. It
 * closes with false on cancel or error, and each of those outcomes is tracked.
 */
using System;
using System.IO;
using System.Diagnostics;
using Module.Base.Utilities;
using Utilities.ThreadInvoke;
using Utilities.FileOperation;
using Core.Tracing.Enum;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Project.Structure.SEnum;
using DialogWindowParameter = Project.Enums.Control.DialogWindowParameter;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;

namespace Module.DeviceVerify.ViewModel.Windwos
{
    internal class VerfyResultPrintViewModel : DialogWindowBase
    {
        private DeviceVerifyViewModel _verify;
        public DeviceVerifyViewModel verify
        {
            get { return this._verify; }
            set { this.SetProperty(ref this._verify, value, "verify"); }
        }
        public DelegateCommand<object> CommandLoaded { get; set; }
        public VerfyResultPrintViewModel()
            : base()
        {
            CommandLoaded = new DelegateCommand<object>(OnLoad);
        }

        protected override void DialogOpened()
        {
            base.DialogOpened();
            IsVisibilityIcon = false;
            // The view model to be rendered comes from the dialog's ModuleParameter entry, so the
            // opener must pass it under that key.
            verify = GetParameter<DeviceVerifyViewModel>(DialogWindowParameter.ModuleParameter);
        }

        private void OnLoad(object obj)
        {
            // Expects RoutedEventArgs whose OriginalSource is a FrameworkElement. That element is
            // both the window lookup anchor and the visual that is rendered.
            var sender = (obj as RoutedEventArgs).OriginalSource as FrameworkElement;
            var window = Window.GetWindow(sender);
            window.ShowInTaskbar = false;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            CreatePicture(sender);
        }

        private async Task CreatePicture(FrameworkElement element)
        {
            // The work is sent to a pool thread and then marshalled straight back to the main
            // thread. The file dialog, rendering and dialog closing all need the UI thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                FunctionInvoke.InvokeByMainThread(
                    () =>
                    {
                        // 保存文件对话框
                        var filePath = DirectoryTool.SaveFileDialog(GetResourceStringValue("Inspection_Report_Title"), "*.png|.png");

                        // An empty or null path means the save dialog was cancelled, so nothing is
                        // written and the dialog closes as failed.
                        if (String.IsNullOrEmpty(filePath))
                        {

                            Module.Base.Utilities.UserTracking.Submit(EventCategory.PrintReport, EventAction.cancel, "failed: interrupt");

                            CloseDialog(false);
                            return;
                        }

                        using (var stream = new FileStream(filePath, FileMode.Create))
                        {
                            // Size is truncated to whole pixels at 96 DPI, one pixel per
                            // device-independent unit. For example, an ActualWidth of 640.7 gives
                            // a 640-pixel-wide image.
                            var rtb = new RenderTargetBitmap((int)element.ActualWidth, (int)element.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
                            rtb.Render(element);

                            var pngEncoder = new PngBitmapEncoder();
                            pngEncoder.Frames.Add(BitmapFrame.Create(rtb));

                            // The PNG is fully written before Explorer is started, so the file
                            // exists when Explorer selects it.
                            pngEncoder.Save(stream);

                            // 打开保存的目录（使用win的筐架，选中生成的文件）
                            Process.Start("explorer.exe", "/select,\"" + filePath + "\"");
                        }

                        // 关闭窗口
                        CloseDialog(true);
                        return;
                    },
                    error =>
                    {
                        // The error callback records the failure text and closes the dialog with
                        // false, the same way a cancelled save does.
                        Module.Base.Utilities.UserTracking.Submit(EventCategory.PrintReport, EventAction.cancel, "failed: " + error);

                        CloseDialog(false);
                        return;
                    });
                return;
            });
        }
    }
}
