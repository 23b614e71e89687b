/*
 * Holds one language read from a plugin assembly: its key, display name, order index, flag image,
 * XAML resource dictionary and the path of the assembly file.
 */
using System.Windows;
using System.Windows.Media;
using Utilities.WPF.Photo;

namespace Resource.Utilities
{
    public class LanguageModel
    {
        public string LName { get; set; }
        public string LKey { get; set; }
        public int LIndex;
        public string LImageName { get;  set; }
        public ImageSource LImageSource { get; set; }
        public ResourceDictionary LResource { get; set; }
        public string AssmeblyPath { get; set; }
    }
}
