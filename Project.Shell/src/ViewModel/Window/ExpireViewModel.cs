/*
 * Shows an expiry notice as a styled TextBlock and offers a command that opens the purchase web
 * page.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Utilities.TWeb;
using Utilities.WPF.UI;

namespace Project.Shell.ViewModel.Window
{
    public class ExpireViewModel : DialogWindowBase
    {
        private TextBlock tip;

        public TextBlock Tip
        {
            get { return tip; }
            set { SetProperty(ref tip, value); }
        }

        public DelegateCommand BuyCommand { get; set; }
        public ExpireViewModel() : base()
        {
            BuyCommand = new DelegateCommand(() =>
            {
                WebTool.OpenWebPage("https://www.calrivio.com/de/droidkit/upgrade-android.htm?soft=chip");
            });
        }
        /// <summary>
        /// The TextBlock is rebuilt on every opening from the current resources and brushes, then
        /// centred and given a 13-point font and a 21-unit line height. Because of this, a language
        /// or theme change is picked up the next time the dialog opens.
        /// </summary>
        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            Tip = UITool.CreateColorTextBlock(GetResourceValue("De_expiredTip"), GetBrushValue("Brush_Foreground_Normal"), GetBrushValue("Brush_Activate"), "XXXX", GetResourceValue("De_expiredColorTip"), 0);
            Tip.TextAlignment = TextAlignment.Center;
            Tip.FontSize = 13;
            Tip.LineHeight = 21;
        }


    }
}
