namespace Resource.Utilities.Language.Default
{
    /// <summary>
    /// The default language pack that ships inside this assembly; its strings are in Language.xaml.
    /// </summary>
    public static class Config
    {
        public static readonly string languageKey = "en-US";
        public static readonly string languageName = "English";
        public static readonly string languageIndex = "0";
        public static readonly string languageImageName = "en-US.png";
    }
}
