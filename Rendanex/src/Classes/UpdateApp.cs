/*
 * Compares the local package files with a list fetched from the update server and downloads each
 * listed package that is missing locally. After a download it deletes the local package that
 * shares the new package's second underscore-separated field. Update returns false when both lists
 * match exactly, and true otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Rendanex.Classes
{
    internal class UpdateApp
    {
        /// <summary>
        /// Directory of the running assembly, converted from its file URI into an unescaped local
        /// path.
        /// </summary>
        internal static string CurrentPath = Uri.UnescapeDataString(new Uri(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase)).AbsolutePath);
        internal static bool Update()
        {
            DirectoryInfo di = new DirectoryInfo(CurrentPath);
            List<string> myPackages = di.GetFiles("p_*dat").Select(o => o.Name).ToList();

            byte[] serverPackagesFile;
            using (WebClient client = new WebClient())
            {
                serverPackagesFile = client.DownloadData(@"https://www.vent-maker.example/Update/kompakt/Rendanex/Packages/list.txt");
            }
            // The server list is split on '\n' with empty entries removed.
            List<string> serverPackages = Encoding.UTF8.GetString(serverPackagesFile).Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // SequenceEqual compares order too, so the same names in a different order count as a
            // difference.
            if (serverPackages.SequenceEqual(myPackages)) return false; // nothing to update

            string basePath = Path.GetFullPath(CurrentPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string pack in serverPackages)
            {
                if (!myPackages.Exists(p => p == pack))
                {
                    string targetPath = Path.GetFullPath(Path.Combine(CurrentPath, pack));
                    // Package names that resolve outside the application directory are skipped.
                    if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) continue;
                    using (WebClient client = new WebClient())
                    {
                        // After a download, the local package whose second '_' field matches is
                        // deleted. For example, p_core_2.dat replaces p_core_1.dat, because both
                        // split to core.
                        client.DownloadFile(new Uri(@"https://www.vent-maker.example/Update/kompakt/Rendanex/Packages/" + pack), targetPath);
                    }
                    // remove old version
                    if (myPackages.Exists(p => p.Split('_')[1] == pack.Split('_')[1])) File.Delete(Path.Combine(CurrentPath, myPackages.First(p => p.Split('_')[1] == pack.Split('_')[1])));
                }
            }
            // Returns true even when every new entry was skipped.
            return true;
        }
    }
}
