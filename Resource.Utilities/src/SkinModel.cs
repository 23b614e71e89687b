using System.Windows;
using System.Windows.Media.Imaging;

namespace Resource.Utilities
{
    /// <summary>
    /// One loaded theme pack. SkinType comes from MatchSkinType and decides which pack SetTheme
    /// picks.
    /// </summary>
    public class SkinModel
    {
        public string LName { get; set; }
        public string LKey { get; set; }
        /// <summary>
        /// A field, so TryParse can write to it. It stays 0 when unparsable.
        /// </summary>
        internal int LIndex;
        public SkinType SkinType { get; set; }
        public string LImageName { get; internal set; }
        public BitmapSource LImageSource { get; internal set; }
        public ResourceDictionary LResource { get; set; }
        public string AssmeblyPath { get; set; }
    }
}
