namespace Resource.Utilities.Language.German
{
    /// <summary>
    /// The German language pack; LanguageSwitchTool loads this assembly from Languages/ beside the exe. Its
    /// strings are in Language.xaml.
    /// </summary>
    public static class Config
    {
        public static readonly string languageKey = "de-DE";
        public static readonly string languageName = "Deutsch";
        public static readonly string languageIndex = "1";
        public static readonly string languageImageName = "de-DE.png";
    }
}
