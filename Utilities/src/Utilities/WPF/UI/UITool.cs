using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Utilities.WPF.UI
{
    /// <summary>
    /// Builds the tip texts of the pages: plain text, text with a clickable part and text with a coloured part,
    /// where the part stands in the text at a placeholder (e.g. "XXXX").
    /// </summary>
    public static class UITool
    {
        public static TextBlock CreateTextBlock(string text, Brush foreground, bool isWrap = false)
        {
            return new TextBlock
            {
                Text = text,
                Foreground = foreground,
                TextWrapping = isWrap ? TextWrapping.Wrap : TextWrapping.NoWrap
            };
        }

        public static TextBlock CreateClickTextBlock(string text, Brush foreground, string placeholder, string actionText, ICommand command, string buttonStyleKey)
        {
            var button = CreateReviewBtn(buttonStyleKey);
            button.Content = actionText;
            button.Command = command;
            return Compose(text, foreground, placeholder, new InlineUIContainer(button) { BaselineAlignment = BaselineAlignment.Center });
        }

        public static TextBlock CreateColorTextBlock(string text, Brush foreground, Brush colorForeground, string placeholder, string colorText, double fontSize)
        {
            var run = new Run(colorText) { Foreground = colorForeground };
            if (fontSize > 0)
                run.FontSize = fontSize;
            return Compose(text, foreground, placeholder, run);
        }

        public static Button CreateReviewBtn(string buttonStyleKey)
        {
            var button = new Button { Cursor = Cursors.Hand };
            if (!string.IsNullOrEmpty(buttonStyleKey) && Application.Current?.TryFindResource(buttonStyleKey) is Style style)
                button.Style = style;
            return button;
        }

        private static TextBlock Compose(string text, Brush foreground, string placeholder, Inline part)
        {
            var textBlock = new TextBlock { Foreground = foreground, TextWrapping = TextWrapping.Wrap };
            text = text ?? string.Empty;
            int index = string.IsNullOrEmpty(placeholder) ? -1 : text.IndexOf(placeholder);
            if (index < 0)
            {
                textBlock.Inlines.Add(new Run(text));
                textBlock.Inlines.Add(part);
                return textBlock;
            }
            textBlock.Inlines.Add(new Run(text.Substring(0, index)));
            textBlock.Inlines.Add(part);
            textBlock.Inlines.Add(new Run(text.Substring(index + placeholder.Length)));
            return textBlock;
        }
    }
}
