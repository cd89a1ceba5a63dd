namespace Localization
{
    /// <summary>
    /// Loads the English or German strings.
    /// </summary>
    public static class LanguageLoader
    {
        private static readonly string[] languages = { "language_en.xaml", "language_de.xaml" };

        public static void LoadLanguage(string file)
        {
            StyleManager.Language.setThemeDic(file, languages);
        }
    }
}
