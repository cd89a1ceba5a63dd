using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace StyleManager
{
    /// <summary>
    /// Swaps the application's resource dictionaries: a theme or a language.
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// Merges the dictionary <paramref name="file"/> into the application's resources in place
        /// of any that came from one of <paramref name="groups"/>.
        /// </summary>
        public static void setThemeDic(string file, string[] groups)
        {
            Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
            foreach (ResourceDictionary dictionary in dictionaries.Where(d => d.Source != null && groups.Contains(d.Source.OriginalString)).ToList())
                dictionaries.Remove(dictionary);
            dictionaries.Add(new ResourceDictionary { Source = new Uri(file, UriKind.Relative) });
        }
    }
}
