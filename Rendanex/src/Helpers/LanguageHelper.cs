/*
 * Turns a language index into a relative URI of a XAML language dictionary under
 * ..\Resources\Languages\.
 */
using System;
using System.Windows;

namespace Rendanex.Helpers
{
	internal class LanguageHelper
	{
		public Uri SetLanguage(int languageNew)
		{
			string uiFile = @"..\Resources\Languages\";

			// Indexes 0 to 12 each pick a fixed file, and any other index falls back to English.
			// For example, 3 yields ..\Resources\Languages\French.xaml. Callers must use this same
			// index order.
			switch (languageNew)
			{
				case 0:
					uiFile += "Czech";
					break;
				case 1:
					uiFile += "German";
					break;
				case 2:
					uiFile += "English";
					break;
				case 3:
					uiFile += "French";
					break;
				case 4:
					uiFile += "Lithuanian";
					break;
				case 5:
					uiFile += "Hungarian";
					break;
				case 6:
					uiFile += "Dutch";
					break;
				case 7:
					uiFile += "Polish";
					break;
				case 8:
					uiFile += "Russian";
					break;
				case 9:
					uiFile += "Slovak";
					break;
				case 10:
					uiFile += "Finnish";
					break;
				case 11:
					uiFile += "Swedish";
					break;
				case 12:
					uiFile += "Ukrainian";
					break;
				default:
					uiFile += "English";
					break;
			}

			uiFile += ".xaml";

			return new Uri(uiFile, UriKind.Relative);
		}
	}
}
