/*
 * Drives a general-purpose confirmation dialog. DialogOpened reads a ConfirmWindowParameter and
 * copies its title, description, button type, button texts and icon into bound properties. Their
 * setters also switch the matching visibility flags and the description alignment. SetContent then
 * turns a plain-string description into a wrapped, styled TextBlock. It also wires buttons
 * embedded in a TextBlock description so that clicking them closes the dialog with false, and it
 * sets the button texts from the button type. Yes closes with true and No with false.
 */
using Module.Base.Model.Parameter;
using Module.Base.Tool;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.Enums;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Resource;
using Service.Android.Connection;
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Utilities;
using Utilities.Config;
using Utilities.ThreadInvoke;
using Utilities.WPF.UI;

namespace Module.Base.ViewModel.DialogWindow
{
    public class ConfirmationViewModel : DialogWindowBase
    {
        /// <summary>
        /// Button layout taken from the parameter; SetContent's switch reads it, and it keeps the
        /// enum's default value when no parameter is passed.
        /// </summary>
        private ConfirmWindowButtonType _buttonType;

        private string confirmTitle;

        /// <summary>
        /// Typed object because it may hold a string or a TextBlock; SetContent replaces a string
        /// with a TextBlock built from it.
        /// </summary>
        private object confirmDescrption;

        /// <summary>
        /// Holds a resource key rather than display text; the YesButtonText getter resolves it on
        /// every read.
        /// </summary>
        private string yesButtonText;

        private string noButtonText;

        private bool isYesVisbility;

        private bool isNoVisibility;

        private ImageSource imageIcon;

        private bool isIconVisibility;

        private bool isTitleVisibility;

        private HorizontalAlignment descriptionHorizontalAlignment;


        public string ConfirmTitle
        {
            get { return confirmTitle; }
            set
            {
                confirmTitle = value;
                // The title drives layout: for example "" hides the title row and centers the
                // description, while any non-empty title shows it and aligns the description left.
                IsTitleVisibility = !string.IsNullOrEmpty(value);
                if (string.IsNullOrEmpty(value))
                    DescriptionHorizontalAlignment = HorizontalAlignment.Center;
                else
                    DescriptionHorizontalAlignment = HorizontalAlignment.Left;
                RaisePropertyChanged(nameof(ConfirmTitle));
            }
        }


        public object ConfirmDescrption
        {
            get { return confirmDescrption; }
            set
            {
                confirmDescrption = value;
                RaisePropertyChanged(nameof(ConfirmDescrption));
            }
        }

        /// <summary>
        /// The setter stores a key and hides the Yes button when the key is null or empty; the
        /// getter returns the localized text for that key.
        /// </summary>
        public string YesButtonText
        {
            get { return GetResourceValue(yesButtonText); }
            set
            {
                yesButtonText = value;
                IsYesVisbility = !string.IsNullOrEmpty(value);
                RaisePropertyChanged(nameof(YesButtonText));
            }
        }

        /// <summary>
        /// Same pattern as YesButtonText: an empty key hides the No button.
        /// </summary>
        public string NoButtonText
        {
            get { return GetResourceValue(noButtonText); }
            set
            {
                noButtonText = value;
                IsNoVisibility = !string.IsNullOrEmpty(value);
                RaisePropertyChanged(nameof(NoButtonText));
            }
        }

        public bool IsYesVisbility
        {
            get { return isYesVisbility; }
            set
            {
                isYesVisbility = value;
                RaisePropertyChanged(nameof(IsYesVisbility));
            }
        }

        public bool IsNoVisibility
        {
            get { return isNoVisibility; }
            set
            {
                isNoVisibility = value;
                RaisePropertyChanged(nameof(IsNoVisibility));
            }
        }

        public bool IsIconVisibility
        {
            get { return isIconVisibility; }
            set
            {
                isIconVisibility = value;
                RaisePropertyChanged(nameof(IsIconVisibility));
            }
        }

        /// <summary>
        /// Setting a null image hides the icon area through IsIconVisibility.
        /// </summary>
        public ImageSource ImageIcon
        {
            get { return imageIcon; }
            set
            {
                imageIcon = value;
                IsIconVisibility = imageIcon != null;
                RaisePropertyChanged(nameof(ImageIcon));
            }
        }

        public bool IsTitleVisibility
        {
            get { return isTitleVisibility; }
            set
            {
                isTitleVisibility = value;
                RaisePropertyChanged(nameof(IsTitleVisibility));
            }
        }


        public HorizontalAlignment DescriptionHorizontalAlignment
        {
            get { return descriptionHorizontalAlignment; }
            set
            {
                descriptionHorizontalAlignment = value;
                RaisePropertyChanged(nameof(DescriptionHorizontalAlignment));
            }
        }


        public DelegateCommand YesCommand { get; set; }

        public DelegateCommand NoCommand { get; set; }



        public ConfirmationViewModel()
        {
            // Yes closes the dialog with true and No with false, so callers read the dialog result
            // as the user's confirmation.
            YesCommand = new DelegateCommand(YesCommandExcute);
            NoCommand = new DelegateCommand(NoCommandExcute);

        }

        private void NoCommandExcute()
        {
            CloseDialog(false);
        }

        private void YesCommandExcute()
        {
            CloseDialog(true);
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            // If no ConfirmWindowParameter is found under this key, content is null, the
            // properties keep their current values, and SetContent still runs.
            var content = GetDialogParameterValue<ConfirmWindowParameter>(parameters,
                DialogWindowParameter.ConfirmWindowParameter);
            if (content != null)
            {
                ConfirmTitle = content.tile;
                ConfirmDescrption = content.description;
                _buttonType = content.buttonType;
                YesButtonText = content.yesButtonContent;
                NoButtonText = content.noButtonContent;
                ImageIcon = content.icon;
            }
            // Must follow the assignments above, because SetContent reads ConfirmDescrption,
            // ConfirmTitle and _buttonType.
            SetContent();
        }

        private void SetContent()
        {
            // Only string descriptions are rebuilt; a TextBlock or other content passed in is used
            // as it is.
            if (ConfirmDescrption is string)
            {
                var textBlock = UITool.CreateTextBlock(ConfirmDescrption.ToString(),
                   Resource.Utilities.ResourceManager.GetBrushValue("Brush_Foreground_Explian"), true);
                textBlock.TextWrapping = TextWrapping.Wrap;

                textBlock.FontSize = 14;

                // Repeats the title rule of the ConfirmTitle setter for the text inside the block,
                // so an empty title gives centered lines.
                if (string.IsNullOrEmpty(this.ConfirmTitle))
                {
                    textBlock.TextAlignment = TextAlignment.Center;
                }
                else
                {
                    // 针对有title的情况才为left，没有则为center
                    textBlock.TextAlignment = TextAlignment.Left;
                }
                // Replacing the description raises PropertyChanged, so the view swaps the raw
                // string for the styled block.
                ConfirmDescrption = textBlock;
            }

            var temptTextBlock = (ConfirmDescrption as TextBlock);
            // Scans the description's inlines for buttons hosted in InlineUIContainer elements;
            // only buttons that have a Command get the extra Click handler.
            if (temptTextBlock != null && temptTextBlock.Inlines.Count > 0)
            {
                foreach (var itemInline in temptTextBlock.Inlines)
                {
                    itemInline.GetType();

                    // button controls
                    var containter = itemInline as InlineUIContainer;
                    if (containter != null)
                    {
                        var button = containter.Child as Button;
                        if ((button != null) && (button.Command != null))
                        {
                            // The button keeps its own Command; this handler additionally closes
                            // the dialog with a false result.
                            button.Click += (s, e) =>
                            {
                                NoCommandExcute();
                            };
                        }
                    }
                }
            }

            // Overwrites the texts from the parameter with standard keys. Ok and Yes also hide No
            // explicitly, because a noButtonContent from the parameter may have made it visible.
            // Cancel and No set only the No text and leave Yes as the parameter set it. Any other
            // value keeps the parameter's texts.
            switch (_buttonType)
            {
                case ConfirmWindowButtonType.Ok:
                    YesButtonText = "Button_Ok";
                    IsNoVisibility = false;
                    break;
                case ConfirmWindowButtonType.Cancel:
                    NoButtonText = "Button_Cancel";
                    break;
                case ConfirmWindowButtonType.OkandCancel:
                    YesButtonText = "Button_Ok";
                    NoButtonText = "Button_Cancel";
                    break;
                case ConfirmWindowButtonType.Yes:
                    YesButtonText = "Button_Yes";
                    IsNoVisibility = false;
                    break;
                case ConfirmWindowButtonType.No:
                    NoButtonText = "Button_No";
                    break;
                case ConfirmWindowButtonType.YesandNo:
                    YesButtonText = "Button_Yes";
                    NoButtonText = "Button_No";
                    break;

            }
        }


    }
}
