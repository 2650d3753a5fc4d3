/*
 * Looks up a named XAML page compiled into the DomRes assembly and returns it as a stream. If the
 * name is not among the assembly's resource keys, it returns the NotFound page instead.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace DomRes
{
    public static class Resources
    {
        public static Stream GetResource(string resourceName)
        {
            ResourceSet resources = new ResourceManager("DomRes.g", Assembly.GetExecutingAssembly()).GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            bool isExist = false;
            foreach (DictionaryEntry resource in resources)
            {
                // Only the argument is lowercased, so a match needs an all-lowercase key. For
                // example, the key resources/my%20page.xaml reduces to my page and matches "My
                // Page".
                if (resource.Key.ToString().Replace("%20", " ").Replace("resources/", "").Replace(".xaml", "") == resourceName.ToLower())
                {
                    isExist = true;
                    break;
                }
            }
            if (isExist)
            {
                return Application.GetResourceStream(new Uri("DomRes;component/Resources/" + resourceName + ".xaml", UriKind.Relative)).Stream;
            }
            else
            {
                // NotFound is loaded first so it is what gets returned if the direct lookup below
                // throws.
                Stream resourceFile = Application.GetResourceStream(new Uri("DomRes;component/Resources/NotFound.xaml", UriKind.Relative)).Stream;
                try
                {
                    // Tries the requested name anyway, even though no key matched; any exception
                    // keeps the fallback.
                    resourceFile = Application.GetResourceStream(new Uri("DomRes;component/Resources/" + resourceName + ".xaml", UriKind.Relative)).Stream;
                }
                catch (Exception) { }
                return resourceFile;
            }
        }
    }
}
