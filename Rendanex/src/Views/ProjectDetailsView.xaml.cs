/*
 * Drives the final project screen: its buttons produce reports, ecodesign documents, stickers, XML
 * and chart spreadsheets for the selected or listed units, and one builds the file name of a
 * downloadable 3D model. Most handlers read shared state through the static dataContext fields of
 * this view and of other views (AhuListView, MainParametersView, TypeSelectionView, HeaterView).
 * Longer actions set dataContext.IsSearching while they run and clear it afterwards. The 3D
 * download starts in Revit_Click, which derives UnitModelName and the JSON request body. It then
 * passes them to Downloader, which posts the request and saves and opens the returned archive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Windows.Media.Animation;
using Rendanex.Helpers;
using AKompakt.Classes;
using SpreadsheetLight;
using AKompakt.Structures;
using Microsoft.Win32;
using AKompakt.Enums;
using Rendanex.ViewModels;
using System.Threading;
using Rendanex.Classes;
using Rendanex.Models;
using System.Windows.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Http.Headers;

namespace Rendanex.Views
{
    public partial class ProjectDetailsView
    {
        /// <summary>
        /// Static so other code can reach this view model without a reference to the view; each new
        /// ProjectDetailsView replaces it.
        /// </summary>
        public static ProjectDetailsViewModel dataContext;
        // URL to Verso server for Revit files
        private string URL = "https://www.update-host.example/Update/Verso/3D.php";
        /// <summary>
        /// Set by Revit_Click and used as the default save name and as the base of the .rfa and
        /// .dwg names in DATA.
        /// </summary>
        public string UnitModelName;
        /// <summary>
        /// JSON body built in Revit_Click and sent by Downloader as the single form part.
        /// </summary>
        public string DATA;

        public ProjectDetailsView()
        {
            // The view model and DataContext are set before InitializeComponent, so the bindings
            // in the markup find them as it loads.
            dataContext = new ProjectDetailsViewModel();
            DataContext = dataContext;
            InitializeComponent();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // Switches the main tab control back to the unit list.
            MainWindow.dataContext.TabControlViewModel.AhuListSelected = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears any unit model left from an earlier visit each time the view is shown.
            dataContext.UnitModel = "";
            dataContext.EcoButtonIsEnabled = true;

            // "No" is the marker set in UserControl_Initialized. The saved application language
            // replaces it only while the marker is still there, so a language already chosen
            // survives later loads of the view.
            if (dataContext.ReportLanguage == "No")
                dataContext.ReportLanguage = Properties.Settings.Default.Language;
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Initialized runs before Loaded, so these defaults, including the "No" marker, are in
            // place when UserControl_Loaded checks them.
            dataContext.Date = DateTime.Now;
            dataContext.OrderInquiryOfferNo = 0; // kad ivestu specialu kintamaji, ... laukeliai irasines ne "tie"
            dataContext.ReportLanguage = "No";
        }

        private async void Ecodesign_Click(object sender, RoutedEventArgs e)
        {
            // Captured on the UI thread so the continuation, which runs on a pool thread, can send
            // the document work back to it.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            await Task.Run(() =>
            {
                dataContext.IsSearching = true;
                // The work below runs on the UI thread and blocks it; the one-second pause lets
                // the busy state render first.
                System.Threading.Thread.Sleep(1000);
            }).ContinueWith((_) =>
            {
                dispatcher.Invoke(new Action(() =>
                {
                    // Constructed only for its effect; the instance is not kept.
                    new Ecodesign(false, false, "");
                    dataContext.IsSearching = false;
                }));
            });
        }

        private async void ReportOpen_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as Ecodesign_Click: the busy flag and pause run on a pool thread, then
            // the report is generated on the UI thread through the captured dispatcher.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            await Task.Run(() =>
            {
                dataContext.IsSearching = true;
                System.Threading.Thread.Sleep(1000);
            }).ContinueWith((_) =>
            {
                dispatcher.Invoke(new Action(() =>
                {
                    Classes.Report.GenerateReport(false, true);
                    dataContext.IsSearching = false;
                }));
            });
        }

        private void ReportSave_Click(object sender, RoutedEventArgs e)
        {
            // Runs directly on the UI thread, without the busy flag or the pause used by
            // ReportOpen_Click.
            Classes.Report.GenerateReport(true, false);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Writes the current Specification value from the application settings to the ini file
            // beside the entry executable, under the Settings section.
            IniFile ini = new IniFile(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName));
            ini.IniWriteValue("Settings", "Specification", Properties.Settings.Default.Specification.ToString());
        }

        private async void EcodesignSticker_Click(object sender, RoutedEventArgs e)
        {
            // pasiimam ... ir parsisaugom
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "PDF Files (*.pdf)|*.pdf",
                InitialDirectory = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)),
                FileName = "sticker"
            };

            // Nothing happens when the dialog is cancelled; the chosen name only serves to pick
            // the output folder.
            if (saveFileDialog.ShowDialog() == true)
            {
                dataContext.IsSearching = true;
                // Strips the file name and keeps the folder with its trailing separator, which is
                // then passed to each Ecodesign; for example D:\out\sticker.pdf gives D:\out\.
                string saveFilePath = saveFileDialog.FileName.Replace(saveFileDialog.SafeFileName, "");

                try
                {
                    // sukuriam ir sugeneruojam ahu modeli su visais duomenimis
                    foreach (AhuDataFromSearch ahu in AhuListView.dataContext.GoodAhusSmallList)
                    {
                        // Units are handled one at a time, and each Ecodesign is created only
                        // after that unit's awaited calculation ends. Its second argument is true
                        // when the unit code contains "-C6.2-".
                        await AhuCalculationDataModel.CalculateAhuAsync(ahu.AhuID);
                        new Ecodesign(true, (ahu.AhuCode.Contains("-C6.2-")), saveFilePath);
                    }
                }
                finally
                {
                    // Runs even if a calculation throws, so the busy state is cleared in every
                    // case.
                    dataContext.IsSearching = false;
                }
            }
            return;
        }

        private async void Eprel_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            await Task.Run(() =>
            {
                // Unlike the other dispatcher handlers, there is no pause before
                // XmlGenerator.Generate runs on the UI thread.
                dataContext.IsSearching = true;
            }).ContinueWith((_) =>
            {
                dispatcher.Invoke(new Action(() =>
                {
                    XmlGenerator.Generate();
                    dataContext.IsSearching = false;
                }));
            });
        }

        private async void EcodesignNRVU_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            await Task.Run(() =>
            {
                dataContext.IsSearching = true;
                System.Threading.Thread.Sleep(1000);
            }).ContinueWith((_) =>
            {
                dispatcher.Invoke(new Action(() =>
                {
                    // Same flow as Ecodesign_Click, but it builds an EcodesignNRVU document.
                    new EcodesignNRVU(false, false, "");
                    dataContext.IsSearching = false;
                }));
            });
        }

        private void Revit_Click(object sender, RoutedEventArgs e)
        {
            //Define model names types and ref to the online filenames

            Console.WriteLine("UnitModel RAW Name: {0}", dataContext.UnitModel.ToString());
            // Parts 0 to 3 are always read, and part 4 only when part 1 contains CF, so UnitModel
            // must split into at least four dash-separated parts.
            var UnitModelArr = dataContext.UnitModel.Split('-');
            if(TypeSelectionView.dataContext.HeaterElectric)
            {
                // File names follow "3DM_Rendanex-<part1>-<part2>-<part3>-<heater>", where the
                // heater letter is E or W; for example A-B-C-D-X with an electric heater gives
                // "3DM_Rendanex-B-C-D-E".
                UnitModelName = "3DM_Rendanex" + '-' + UnitModelArr[1] + '-' + UnitModelArr[2] + '-' + UnitModelArr[3] + '-' + "E";
            }
            else if (TypeSelectionView.dataContext.HeaterWater && UnitModelArr[1].Contains("S"))
            {
                // The W suffix is used only when part 1 contains S; any other water-heater unit
                // falls through to the E name below.
                UnitModelName = "3DM_Rendanex" + '-' + UnitModelArr[1] + '-' + UnitModelArr[2] + '-' + UnitModelArr[3] + '-' + "W";
            }
            else
            {
                UnitModelName = "3DM_Rendanex" + '-' + UnitModelArr[1] + '-' + UnitModelArr[2] + '-' + UnitModelArr[3] + '-' + "E";
            }

            // RHP units use the Verso naming and override the Rendanex name above; a V in part 2
            // maps to V and an H maps to U.
            if(UnitModelArr[0].Contains("RHP") && UnitModelArr[2].Contains("V"))
            {
                // The V check comes before the H check, so a part 2 with both letters takes the V
                // form. If neither heater flag is set, the name built above is kept. For example,
                // RHP-300-VX-A with an electric heater gives a name ending in -RHP-300-V-E.
                if (TypeSelectionView.dataContext.HeaterElectric)
                {
                    UnitModelName = "3DM_Verso" + '-' + UnitModelArr[0] + '-' + UnitModelArr[1] + '-' + "V" + '-' + "E";
                }
                else if (TypeSelectionView.dataContext.HeaterWater)
                {
                    UnitModelName = "3DM_Verso" + '-' + UnitModelArr[0] + '-' + UnitModelArr[1] + '-' + "V" + '-' + "W";
                }
            }
            else if (UnitModelArr[0].Contains("RHP") && UnitModelArr[2].Contains("H"))
            {
                if (TypeSelectionView.dataContext.HeaterElectric)
                {
                    UnitModelName = "3DM_Verso" + '-' + UnitModelArr[0] + '-' + UnitModelArr[1] + '-' + "U" + '-' + "E";
                }
                else if (TypeSelectionView.dataContext.HeaterWater)
                {
                    UnitModelName = "3DM_Verso" + '-' + UnitModelArr[0] + '-' + UnitModelArr[1] + '-' + "U" + '-' + "W";
                }
            }

            // Left appends -L1 and Right appends -R1, while Any and None leave the name unchanged.
            switch (MainParametersView.dataContext.AhuInspSide.ToString())
            {
                case "Any":
                    Console.WriteLine("Found Side Any");
                    break;
                case "Left":
                    Console.WriteLine("Found Side Left");
                    UnitModelName = UnitModelName + '-' + "L1";
                    break;
                case "Right":
                    Console.WriteLine("Found Side Right");
                    UnitModelName = UnitModelName + '-' + "R1";
                    break;
                case "None":
                    Console.WriteLine("Found Side None?");
                    break;
                default:
                    Console.WriteLine("Haven't found anything or any side, somethings wrong");
                    break;
            }

            // The name is split again and rebuilt from its first five parts, which drops the -L1
            // or -R1 just added and puts -L2 or -R2 in its place. For example, a name ending
            // R-250-C-E-L1 becomes one ending R-250-C-E-L2.
            if (UnitModelName.Contains("R-250"))
            {
                var UnitModelPostArr = UnitModelName.Split('-');

                switch (MainParametersView.dataContext.AhuInspSide.ToString())
                {
                    case "Any":
                        Console.WriteLine("Found Side Any of R-250");
                        break;
                    case "Left":
                        Console.WriteLine("Found Side Left of R-250");
                        UnitModelName = UnitModelPostArr[0] + '-' + UnitModelPostArr[1] + '-' + UnitModelPostArr[2] + '-' + UnitModelPostArr[3] + '-' + UnitModelPostArr[4] + '-' + "L2";
                        break;
                    case "Right":
                        Console.WriteLine("Found Side Right of R-250");
                        UnitModelName = UnitModelPostArr[0] + '-' + UnitModelPostArr[1] + '-' + UnitModelPostArr[2] + '-' + UnitModelPostArr[3] + '-' + UnitModelPostArr[4] + '-' + "R2";
                        break;
                    case "None":
                        Console.WriteLine("Found Side None of R-250?");
                        break;
                    default:
                        Console.WriteLine("Haven't found anything or any side for R-250, somethings wrong");
                        break;
                }
            }

            // Replaces the final character with 2, so a trailing -R1 becomes -R2 when the unit
            // model itself carries -R2-.
            if (dataContext.UnitModel.Contains("R-200-VSO") && (dataContext.UnitModel.Contains("-R2-")))
            {
                UnitModelName = UnitModelName.Remove(UnitModelName.Length-1,1) + '2';
            }

            // CF units with an L2 or R2 part get a name rebuilt from scratch, which discards the
            // RHP and side changes and appends part 4 after the E letter. For example,
            // A-CF1-B-C-L2 gives a name ending -CF1-B-C-E-L2.
            if (UnitModelArr[1].Contains("CF") && UnitModelArr[4].Contains("L2"))
            {
                UnitModelName = "3DM_Rendanex" + '-' + UnitModelArr[1] + '-' + UnitModelArr[2] + '-' + UnitModelArr[3] + '-' + "E" + '-' + UnitModelArr[4];
            }
            else if (UnitModelArr[1].Contains("CF") && UnitModelArr[4].Contains("R2"))
            {
                UnitModelName = "3DM_Rendanex" + '-' + UnitModelArr[1] + '-' + UnitModelArr[2] + '-' + UnitModelArr[3] + '-' + "E" + '-' + UnitModelArr[4];
            }


            // This check comes after the name is built, so any unit whose part 1 contains P stops
            // here without a download.
            if (UnitModelArr[1].Contains("P"))
            {
                MessageBox.Show("There is no P or PP devices files to download.");
                return;
            }

            Console.WriteLine("UnitModelNameCollectedBEFORE: {0}", UnitModelName);
            // Lists the two files to fetch; for example, name N gives {"1":"N.rfa","2":"N.dwg"}.
            DATA = "{\"1\":\"" + UnitModelName + ".rfa\",\"2\":\"" + UnitModelName + ".dwg\"}";
            Console.WriteLine("Collected DATA: {0}", DATA);
            Console.WriteLine("Collected word from array: {0}", UnitModelName);


            // Only checks that some network interface is up, not that the server answers; request
            // failures are reported by Downloader.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                //SAVE - window
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    AddExtension = true,
                    DefaultExt = "zip",
                    OverwritePrompt = true,
                    FileName = UnitModelName,
                    Filter = "Zip Archive | *.zip"
                };

                if (saveFileDialog.ShowDialog() == true)
                {
                    // Not awaited: the handler returns at once; Downloader shows its own errors.
                    Downloader(URL, saveFileDialog.FileName, DATA, "3D", "test.zip");
                }
            }
            else
                MessageBox.Show("Coulnd't reach internet, please contact IT support or check your network connection.");
        }

        /// <summary>
        /// Posts json as one multipart form part with the given field name and file name, writes
        /// the response body to storePath and opens the saved file with its associated program.
        /// </summary>
        private async Task Downloader(string url, string storePath, string json, string name, string filename)
        {

            try
            {
                using (var client = new HttpClient())
                {
                    // The 30-second limit covers the whole request; when it runs out an exception
                    // is thrown and handled in the catch below.
                    client.Timeout = TimeSpan.FromSeconds(30);

                    var content = new MultipartFormDataContent();
                    content.Add(new StringContent(json), name, filename);

                    var response = await client.PostAsync(url, content);
                    if(response.IsSuccessStatusCode)
                    {
                        using (var stream = File.Create(storePath))
                        {
                            await response.Content.CopyToAsync(stream);
                            // Closed before Process.Start, so the file is fully written and the
                            // handle released before another program opens it.
                            stream.Close();
                            Process.Start(storePath);
                        }
                    }
                    else
                        MessageBox.Show("Could not download the model, response code: " + response.StatusCode.ToString());

                }
            }
            catch (Exception ex)
            {
                // The dialog shows only the outer message; the loop then writes it and every inner
                // exception message to the console.
                MessageBox.Show("Could not download the model: " + ex.Message);
                do
                {
                    Console.WriteLine(ex.Message);
                    ex = ex.InnerException;
                } while (ex != null);
            }
        }

        private void MagicCadClick(object sender, RoutedEventArgs e)
        {
            // Combines the rotor wave setting and rotor options into the integer passed to the
            // chart calculation.
            int rotorWave = RotorWaveHelper.GetRotorWave(MainParametersView.dataContext.RotorWave, MainParametersView.dataContext.RotorOptions);

            // Winter conditions come from MainParametersView and water temperatures from
            // HeaterView; the remaining arguments are fixed values.
            TempHumidData tempHumidData = new TempHumidData(
                    MainParametersView.dataContext.WinterOutdoorTemp,
                    MainParametersView.dataContext.WinterOutdoorRH,
                    MainParametersView.dataContext.WinterRoomTemp,
                    MainParametersView.dataContext.WinterRoomRH,
                    0, 0, false, false, HeaterView.dataContext.WinterWaterInTemperature, HeaterView.dataContext.WinterWaterOutTemperature,
                    10, HeaterView.dataContext.SummerWaterInTemperature, HeaterView.dataContext.SummerWaterOutTemperature, 10, 0, 0, 0, 0, 0, 0, 0, 0,
                    false, false, false, false, 2, false, 45, 20, 0, 5, 0, 0
                );

            // The output name is the selected unit code with '/' replaced by '_', taken relative
            // to the current working directory. Deleting any earlier copy means the later
            // existence check succeeds only if this run wrote the file.
            if (File.Exists(AhuListView.dataContext.SelectedAhu.AhuCode.Replace('/', '_') + ".xlsx"))
                File.Delete(AhuListView.dataContext.SelectedAhu.AhuCode.Replace('/', '_') + ".xlsx");
            
            MagicCadCharts.Calculate(AhuListView.dataContext.SelectedAhu, rotorWave, tempHumidData, false);

            if (File.Exists(AhuListView.dataContext.SelectedAhu.AhuCode.Replace('/', '_') + ".xlsx"))
                Process.Start(AhuListView.dataContext.SelectedAhu.AhuCode.Replace('/', '_') + ".xlsx");
            else
                MessageBox.Show("Nepavyko sugneruoti MagicCad dokumento.");
        }

        private async void MagicCadAllClick(object sender, RoutedEventArgs e)
        {
            dataContext.IsSearching = true;
            // ContinueWith without options runs once CalculateAll ends, whether it completed or
            // threw, so the busy flag is cleared and the message shown in both cases.
            await Task.Run(() => { MagicCadCharts.CalculateAll(); }).ContinueWith((_) => { dataContext.IsSearching = false; MessageBox.Show("Sugeneruoti visi MagicCad dokumentai."); });
        }
    }
}
