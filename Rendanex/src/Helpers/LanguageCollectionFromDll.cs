/*
 * Loads AKompakt.dll, reads its first embedded resource as a resource set, and returns the sorted,
 * title-cased file names found under resources/languages/.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;


namespace Rendanex.Helpers
{
    internal class LanguageCollectionFromDll
    {
        public static ObservableCollection<string> GetLanguageCollection()
        {
            Assembly assembly=Assembly.LoadFrom("AKompakt.dll");
            var manager = assembly.GetManifestResourceNames();
            // Only the first manifest resource is read.
            using var resourceSet =new ResourceSet(assembly.GetManifestResourceStream(manager[0]));
            var languageCollection = new ObservableCollection<string>();
            foreach (DictionaryEntry key in resourceSet)
            {
                if (key.Key.ToString().Contains("resources/languages/"))
                {
                    // Takes the third slash-separated segment and drops everything from its first
                    // dot, so "resources/languages/german.xaml" becomes "german", then "German".
                    languageCollection.Add(CultureInfo.InvariantCulture.TextInfo.ToTitleCase((key.Key.ToString().Split('/'))[2].Split('.')[0]));
                }
            }
            return  new ObservableCollection<string>(languageCollection.OrderBy(i => i));
        }
    }
}
