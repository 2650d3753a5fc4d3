/*
 * Sets up the main window: at construction it clears old PDF files from the program folder, builds
 * the shared static data context, wires in the child views' view models and starts background
 * tasks for language loading, an update check and a Registration call. The static dataContext is
 * the hub other classes read, so it must be filled before the background language task touches its
 * plot model. The update path runs from ProgramUpdate, which compares a remote version file with
 * the assembly version, through an asynchronous download of the updater, to
 * clientDownloadFileCompleted and atnaujinam, which start it and end this process. A class-wide
 * key handler collects keystrokes into _easter to toggle a stored setting, and the remaining
 * handlers serve menu and window buttons and open a file passed on the command line.
 */
using AKompakt.Enums;
using Rendanex.Classes;
using Rendanex.Helpers;
using Rendanex.Models;
using Rendanex.ViewModels;
using Rendanex.Views;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace Rendanex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Folder of the executing assembly, taken from its CodeBase URI and unescaped so that %20
        /// becomes a space; RemoveFiles works in this folder.
        /// </summary>
        internal static string CurrentPath = Uri.UnescapeDataString(new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).AbsolutePath);
        /// <summary>
        /// Set by the constructor and read by other classes and by ChangeLanguage through
        /// MainWindow.dataContext.
        /// </summary>
        public static RendanexDataContext dataContext;

        /// <summary>
        /// Keys typed so far; kept as a prefix of one of the two strings in Window_KeyDown, or
        /// reset to empty.
        /// </summary>
        private string _easter;

        /// <summary>
        /// Deletes files matching the pattern in CurrentPath, keeping any whose path contains the
        /// template marker; the first IOException ends the loop, so later files are left in place.
        /// </summary>
        private void RemoveFiles(string extension)
        {
            string[] files = Directory.GetFiles(CurrentPath, extension);
            foreach (string item in files)
            {
                if (!item.Contains("MagicCadTemplate"))
                {
                    try
                    {
                        File.Delete(item);
                    }
                    catch (IOException)
                    {
                        break;
                    }
                }
            }
        }

        public MainWindow() // --- MAIN WINDOW ---
        {
            RemoveFiles("*.pdf");
            // The context is created and assigned before InitializeComponent so bindings in the
            // XAML find it when the child elements are built.
            dataContext = new RendanexDataContext
            {
                TabControlViewModel = new TabControlViewModel()
            };
            this.DataContext = dataContext;
            InitializeComponent();
            this.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
            // The child views are created by InitializeComponent, so their static view models can
            // only be collected after it.
            dataContext.TypeSelectionViewModel = TypeSelectionView.dataContext;
            dataContext.MainParametersViewModel = MainParametersView.dataContext;
            dataContext.AhuListViewModel = AhuListView.dataContext;
            dataContext.AccessoriesViewModel = AccessoriesView.dataContext;
            dataContext.HeaterViewModel = HeaterView.dataContext;
            dataContext.HeatPumpViewModel = HeatPumpView.dataContext;
            {
                // Background work starts only after the view models are in place, because
                // ChangeLanguage reads AhuListViewModel's plot.
                Task.Run(() => { ChangeLanguage(); });
                // Registered for every Window with handledEventsToo set, so key presses reach
                // Window_KeyDown even after a control has handled them.
                EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyDownEvent, new KeyEventHandler(Window_KeyDown), true);
                Task.Run(() => { ProgramUpdate(); });
                Task.Run(() => { CheckRegistration(); });
            }
        }

        private void CheckRegistration()
        {
            var registracija = new Registration();
            registracija.CheckRegistrationLocal();
        }

        /// <summary>
        /// Reads the remote version file and, when its root/install/version value is newer than
        /// this assembly's version, starts an asynchronous download of the updater into the
        /// program's base folder.
        /// </summary>
        private void ProgramUpdate()
        {
            var request = (HttpWebRequest)WebRequest.Create("https://updates.example/Update/kompakt/Rendanex/Setup/rendanex_updater.xml");

            // Uses the system proxy and the current user's credentials for both the server and the
            // proxy.
            request.Proxy = WebRequest.DefaultWebProxy;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Proxy.Credentials = CredentialCache.DefaultCredentials;

            // Any exception during the request, parsing or version read, such as a missing
            // element, ends the check without a message.
            try
            {
                using var remoteVersionDoc = (HttpWebResponse)request.GetResponse();
                if (remoteVersionDoc.StatusCode == HttpStatusCode.OK)
                {
                    string getString = new StreamReader(remoteVersionDoc.GetResponseStream()).ReadToEnd();

                    XmlDocument stringDok = new XmlDocument();
                    stringDok.LoadXml(getString);
                    var versija = (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
                    var versijaRemote = Version.Parse(stringDok["root"]["install"]["version"].InnerText);

                    if (versija < versijaRemote)
                    {
                        var recClient = new WebClient();
                        recClient.Proxy = WebRequest.DefaultWebProxy;
                        recClient.Credentials = CredentialCache.DefaultCredentials;
                        recClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        // The handler is attached before the download starts so it receives the
                        // finished, failed or cancelled result.
                        recClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(clientDownloadFileCompleted);
                        string urlas = "https://updates.example/Update/kompakt/Rendanex/Setup/Updater.exe";
                        string failo = AppDomain.CurrentDomain.BaseDirectory + ("Updater.exe");
                        recClient.DownloadFileAsync(new Uri(urlas), failo);
                        recClient.Dispose();
                    }
                }
                else
                {
                    MessageBox.Show("Could not retrieve document from the URL, response code: " + remoteVersionDoc.StatusCode.ToString(), "Update error");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A failed or cancelled download is reported and stops here; only a completed one goes on
        /// to run the updater.
        /// </summary>
        private void clientDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("Could not download the updater: " + (e.Error?.Message ?? "cancelled"), "Update error");
                return;
            }
            atnaujinam();
        }

        private void atnaujinam()
        {
            // Starts the downloaded updater from the base folder, then ends this process with exit
            // code 0 at once, leaving the updater running on its own; a start failure is rethrown.
            ProcessStartInfo mystart = new ProcessStartInfo();
            mystart.FileName = AppDomain.CurrentDomain.BaseDirectory + ("Updater.exe");
            System.Diagnostics.Process myApp = new System.Diagnostics.Process();
            myApp.StartInfo = mystart;
            try
            {
                myApp.Start();
                Environment.Exit(0);
                myApp.WaitForExit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// EasterEgg
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Digit keys from either row are stored as "0" or "1"; any other key adds its Key
            // name, so Key.K adds "K".
            if (e.Key == Key.NumPad0 || e.Key == Key.D0) { _easter += "0"; }
            else if (e.Key == Key.NumPad1 || e.Key == Key.D1) { _easter += "1"; }
            else { _easter += e.Key.ToString(); }

            string EasterOn = "KOMPAKTAI0";
            string EasterOff = "KOMPAKTAI1";

            // A buffer longer than the targets can no longer match, so it starts over.
            if (_easter.Length > EasterOn.Length) { _easter = string.Empty; return; }

            // The buffer must stay a prefix of EasterOn or EasterOff; one wrong key clears it, so
            // a sequence must be typed with no stray keys.
            if (!_easter.Equals(EasterOn.Substring(0, _easter.Length)) &&
                !_easter.Equals(EasterOff.Substring(0, _easter.Length)))
            {
                _easter = string.Empty; return;
            }
            // A full match of EasterOff sets slaptas to true and EasterOn sets it to false; both
            // save the setting at once and clear the buffer.
            if (_easter == EasterOff) { _easter = string.Empty; Rendanex.Properties.Settings.Default.slaptas = true; Rendanex.Properties.Settings.Default.Save(); }
            if (_easter == EasterOn) { _easter = string.Empty; Rendanex.Properties.Settings.Default.slaptas = false; Rendanex.Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Picks the language from the ini file named in settings, falling back to English when the
        /// file is missing or names a language outside LanguageCollection, in which case English is
        /// also written back to the file.
        /// </summary>
        internal static void ChangeLanguage()
        {
            ResourceDictionary langRd = new ResourceDictionary();
            string settingsFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Rendanex.Properties.Settings.Default.ConfigIniFileName);
            if (File.Exists(settingsFile))
            {
                var iniFile = new IniFile(settingsFile);
                string locale = iniFile.IniReadValueString("Settings", "Language");
                if (!LanguageCollection.GetLanguageCollection().Contains(locale))
                {
                    iniFile.IniWriteValue("Settings", "Language", "English");
                    locale = "English";
                }
                Rendanex.Properties.Settings.Default.Language = locale;
            }
            else
                Rendanex.Properties.Settings.Default.Language = "English";

            // Callers run this on a pool thread; the resources and the plot belong to the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Language dictionaries are XAML files named after the language, so English loads
                // Languages/English.xaml.
                langRd.Source = new System.Uri("pack://application:,,,/AKompakt;component/Resources/Languages/" + Rendanex.Properties.Settings.Default.Language + ".xaml");
                // The language dictionary is expected at index 2; the new one is appended, so
                // later calls find it at index 2 only while the collection holds three
                // dictionaries.
                Application.Current.Resources.MergedDictionaries.RemoveAt(2);
                Application.Current.Resources.MergedDictionaries.Add(langRd);
                // The plot needs at least two axes and two series: axis 0 is flow rate in m³/h,
                // axis 1 pressure in Pa, series 0 supply and series 1 exhaust.
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Axes[0].Title = (string)Application.Current.Resources["ChartFlowRate"];
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Axes[0].Unit = "m³/h";
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Axes[1].Title = (string)Application.Current.Resources["ChartPressure"];
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Axes[1].Unit = "Pa";
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Series[0].Title = (string)Application.Current.Resources["repSupply"];
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.Series[1].Title = (string)Application.Current.Resources["repExhaust"];
                // Redraws the plot so the new titles show.
                MainWindow.dataContext.AhuListViewModel.AhuPlotModel.InvalidatePlot(true);
            });
        }

        //TOP MENU
        #region TOP MENU
        //OpenFile logic
        private void OpenFileClick(object sender, RoutedEventArgs e)
        {
            var of = new OpenSaveFile();
            of.Open();
        }

        //SaveFile logic
        private void SaveFileClick(object sender, RoutedEventArgs e)
        {
            var sf = new OpenSaveFile();
            sf.Save();
        }
        //Settings Logic
        private void OpenSettingsWindow(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the settings window closes.
            var win = new Settings();
            win.ShowDialog();
        }
        #endregion

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        private void MaximizeRestoreClick(object sender, RoutedEventArgs e)
        {
            // Toggles between normal and maximized; any state other than Normal, minimized
            // included, goes to Normal.
            WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        private void MinimizeClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void TypeSelectionView_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            {
                string[] args = Environment.GetCommandLineArgs();
                // args[0] is the program path, so a single entry means no file was passed.
                if (args.Length == 1) return;

                // The working directory is set to the program's folder before reading, so relative
                // paths used while loading resolve there.
                Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
                var of = new OpenSaveFile();
                // Only the first argument is opened, once the window has rendered its content.
                of.ReadFile(args[1]);
            }
        }
    }
}
