/*
 * Checks a remote XML manifest at startup and either launches the installed main program or
 * downloads and runs a newer installer. The constructor swaps in the English resource dictionary.
 * ProgramUpdate then loads the manifest into the shared document field and compares its install
 * version with the product version of the main executable beside the updater. When the manifest
 * version is newer, the installer is downloaded asynchronously into the temp folder under the
 * manifest's file name, which is kept in the path field for the completion handler. That handler
 * runs the installer off the UI thread; OnUpdateInstall then fills the changelog from the same
 * document and shows the button that starts the main program.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.IO;
using System.Windows.Threading;
using System.Diagnostics;
using System.Net;
using System.ComponentModel;
using System.Reflection;

namespace Updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the manifest loaded by ProgramUpdate. OnUpdateInstall reads its changelog after
        /// the install, so it must stay loaded until then.
        /// </summary>
        XmlDocument document = new XmlDocument();
        /// <summary>
        /// File name from the manifest's install/path element. It is set before the download starts
        /// and read by clientDownloadFileCompleted to find the installer.
        /// </summary>
        private string path;
        /// <summary>
        /// Language key for changelog entries; OnUpdateInstall replaces any value other than en or
        /// lt, null included, with en.
        /// </summary>
        private string kalba;

        public MainWindow()
        {

            InitializeComponent();

            SetLanguage();

            // The manifest request is synchronous, so the constructor does not return until it
            // completes or fails.
            ProgramUpdate();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove throws unless the left button is pressed, hence the check.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private void SetLanguage()
        {
            ResourceDictionary dict = new ResourceDictionary();
            dict.Source = new Uri(@"..\Resources\English.xaml", UriKind.Relative);
            // Assumes the application resources already hold at least one merged dictionary; with
            // none, RemoveAt(0) throws.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);    // remove the original language dictionary
            Application.Current.Resources.MergedDictionaries.Add(dict);   // add a new one
        }

        public static Version GetVersion(Assembly assembly)
        {
            return assembly.GetName().Version;
        }

        private void ProgramUpdate()
        {

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://updates.example/Update/kompakt/Rendanex/Setup/rendanex_updater.xml");
                webRequest.Proxy = WebRequest.DefaultWebProxy;
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;

                try
                {
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse())
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {

                        string responseString = new StreamReader(httpWebResponse.GetResponseStream()).ReadToEnd();
                        document.LoadXml(responseString);

                        Version versionCompare;
                        // If the executable is missing, GetVersionInfo throws and the outer catch
                        // shows the message. If its product version does not parse, TryParse
                        // leaves versionCompare null.
                        Version.TryParse(FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "Rendanex.exe").ProductVersion, out versionCompare);

                        // A missing root/install/version element or a text that is not a version
                        // throws here, which also ends in the outer catch.
                        Version versionInstall = Version.Parse(document["root"]["install"]["version"].InnerText);

                        // Version compares part by part, and a missing part counts as lower.
                        // Installed 1.2.0 against manifest 1.3 is older, and so is 1.2 against
                        // 1.2.0, so both start a download.
                        if (versionCompare < versionInstall)
                        {
                            DownloadProgress.Visibility = Visibility.Visible;
                        // The download continues after this method returns; progress and
                        // completion arrive through the two handlers attached below.
                        WebClient client = new WebClient();    //    WebClient instance is used to download and upload data from a URI
                        client.Proxy = WebRequest.DefaultWebProxy;
                        client.Credentials = CredentialCache.DefaultCredentials;
                        client.Proxy.Credentials = CredentialCache.DefaultCredentials;


                        client.DownloadProgressChanged += clientProgressChanged;    // Adds a connection in our event handler to get the progress changed status.
                            client.DownloadFileCompleted += clientDownloadFileCompleted; // Adds a connection in our event handler to get notifications when the action was completed.

                            var url = document["root"]["install"]["url"].InnerText;
                            path = document["root"]["install"]["path"].InnerText;
                            // Throws before any download starts if the manifest name would resolve
                            // outside the temp folder.
                            string target = ResolveTempFile(path);
                            client.DownloadFileAsync(new Uri(url), target); //    Use async for writing because we had no idea how big will be the file that we will be getting.
                            client.Dispose();
                        
                        }else
                        {
                        
                        // Already up to date: launch the main executable beside the updater and
                        // end this process.
                        ProcessStartInfo processInfo = new ProcessStartInfo();
                        processInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Rendanex.exe";
                        Process programProcess = new Process();
                        programProcess.StartInfo = processInfo;
                        try
                        {
                            programProcess.Start();
                            Environment.Exit(0);
                            programProcess.WaitForExit();
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                    
                    
                }else
                    {
                        MessageBox.Show("Could not retrieve document from the URL, response code: " + httpWebResponse.StatusCode.ToString(), "Update error");
                    }
                    
                }
                catch (Exception ex)
                {
                MessageBox.Show(ex.Message, "Update error");
                }

        }

        /// <summary>
        /// Resolves name inside the user's temp folder and rejects anything that escapes it.
        /// Path.GetTempPath ends with a separator, so the prefix test rejects a sibling folder
        /// whose name merely begins the same way. Both ..\x.exe and a rooted name such as C:\x.exe
        /// fail that test, and . resolves to the folder itself and fails the length test.
        /// </summary>
        private static string ResolveTempFile(string name)
        {
            string baseDir = Path.GetFullPath(Path.GetTempPath());
            string full = Path.GetFullPath(Path.Combine(baseDir, name));
            if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || full.Length <= baseDir.Length)
                throw new InvalidDataException("Invalid installer path in update manifest.");
            return full;
        }

        private void clientProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = e.BytesReceived;
            double totalBytes = e.TotalBytesToReceive;
            // TotalBytesToReceive is -1 when the server sends no length, which makes the
            // percentage negative. For example, 512 of 2048 bytes gives 25.
            double percentage = bytesIn / totalBytes * 100;
            DownloadProgress.Value = int.Parse(Math.Truncate(percentage).ToString());
        }


        private async void clientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        { 
            
        ProcessStartInfo upd = new ProcessStartInfo();
        Process proc = new Process();
        upd.Arguments = "/S /D=" + AppDomain.CurrentDomain.BaseDirectory;
        upd.FileName = Path.GetTempPath() + path;
        
            try
            {
                // A cancelled download has no Error, so an OperationCanceledException is thrown
                // instead to reach the same catch.
                if (e.Cancelled || e.Error != null)
                    throw e.Error ?? new OperationCanceledException();
                // Waiting for the installer happens on a thread-pool thread so the window stays
                // responsive. Control updates go through the Dispatcher because only the UI thread
                // may touch them. A failure to start the installer surfaces at the await and lands
                // in the catch below.
                await Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() => OnStartInstall()));
                proc = Process.Start(upd);
                    proc.WaitForExit();
                    // Runs after the installer exits, whatever its exit code.
                    this.Dispatcher.BeginInvoke(new Action(() => OnUpdateInstall()));
                });

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
                // Clears the spinning bar that OnStartInstall may already have set.
                InstallProgress.IsIndeterminate = false;
            }

        }

        private void OnStartInstall()
        {
        InstallProgress.IsIndeterminate = true;
        }
        private void OnUpdateInstall()
        {
        InstallProgress.IsIndeterminate = false;
        InstallProgress.Value = 100;

            StringBuilder sb = new StringBuilder();
            if (kalba != "en" && kalba != "lt")
                kalba = "en";

            foreach (XmlElement el in document["root"]["changelog"])
            {
                sb.Append(el.Name.StartsWith("v") ? el.Name.Substring(1) : el.Name).Append(": ");
                sb.AppendLine(el[kalba].InnerText);
            }

            Changelog.Text = sb.ToString();
            // The button becomes visible only after the installer has exited.
            RunDorlaniaCoil.Visibility = Visibility.Visible;

        }


        private void Changelog_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Starts the main executable from the updater's folder and then ends the updater process
        /// at once.
        /// </summary>
        private void RunDorlaniaCoil_Click(object sender, RoutedEventArgs e)
        {
        ProcessStartInfo processInfo = new ProcessStartInfo();
        processInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Rendanex.exe";
        Process programProcess = new Process();
        programProcess.StartInfo = processInfo;
        try
        {
            programProcess.Start();
            Environment.Exit(0);
            programProcess.WaitForExit();
        }
        catch (Exception)
        {
            throw;
        }
        }
    }
}
