/*
 * Builds the sorted list of language names from the compiled resources of the assembly that
 * defines AhuType. It scans the entries of that assembly's .g.resources stream and keeps the
 * entries under resources/languages/. Each kept entry becomes its file name without the extension,
 * in title case. A missing resource or stream throws InvalidOperationException.
 */
using AKompakt.Enums;
using DomRes;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace Rendanex.Helpers
{
	class LanguageCollection
	{
		public static System.Collections.ObjectModel.ObservableCollection<string> GetLanguageCollection()
		{
			var asm = typeof(AhuType).Assembly;
			// Uses the first manifest resource whose name starts with AKompakt and ends with
			// .g.resources, ignoring case.
			var resourceName = asm.GetManifestResourceNames()
				.FirstOrDefault(n => n.EndsWith(".g.resources", StringComparison.OrdinalIgnoreCase)
								  && n.StartsWith("AKompakt", StringComparison.OrdinalIgnoreCase));

			if (resourceName == null)
			{
				throw new InvalidOperationException("AKompakt.g.resources not found in manifest.");
			}

			var resourceStream = asm.GetManifestResourceStream(resourceName);

			if (resourceStream == null)
			{
				throw new InvalidOperationException("Failed to open AKompakt.g.resources stream.");
			}

			var itemNames = new List<string>();

			using (resourceStream)
			{
				using (var reader = new ResourceReader(resourceStream))
				{
					var enumerator = reader.GetEnumerator();

					while (enumerator.MoveNext())
					{
						if (enumerator.Key is string resourceKey)
						{
							if (resourceKey.IndexOf("resources/languages/", StringComparison.OrdinalIgnoreCase) >= 0)
							{
								// Example: the key resources/languages/czech.baml splits into
								// three parts. The third part, cut at its first dot, gives czech,
								// which then becomes Czech.
								var parts = resourceKey.Split('/');

								if (parts.Length >= 3)
								{
									var lang = parts[2].Split('.')[0];
									var nice = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(lang);

									itemNames.Add(nice);
								}
							}
						}
					}
				}
			}

			// Duplicate names are kept, and sorting ignores case.
			return new ObservableCollection<string>(
				itemNames.OrderBy(i => i, StringComparer.OrdinalIgnoreCase));
		}
	}
}
