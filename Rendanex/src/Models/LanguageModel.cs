/*
 * Reads the first manifest resource of the executing assembly as a resource set and collects the
 * keys containing lowercase "languages" into a local list. An assembly with no manifest resources
 * makes the indexing throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace Rendanex.Models
{
    public class LanguageModel
    {
        internal static void LanguageList()
        {
            List<string> availableLanguages = new List<string>();
            Assembly Assem = Assembly.GetExecutingAssembly();
            string[] resourcename = Assem.GetManifestResourceNames();
            using ResourceSet Set = new ResourceSet(Assem.GetManifestResourceStream(resourcename[0]));

            foreach (DictionaryEntry Entry in Set)
            {
                if (Entry.Key.ToString().Contains("languages"))
                    availableLanguages.Add(Entry.Key.ToString());
            }
        }
    }
}
