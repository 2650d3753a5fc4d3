/*
 * Saves and restores a whole calculation as a zip archive that holds a generated PDF report and a
 * JSON entry of key/value strings. Save reads the current values from the static dataContext
 * objects of the views and from the application settings into a string dictionary. It then writes
 * the report and the JSON into an in-memory archive and copies that archive to the chosen file.
 * Open lets the user pick such a file and hands it to ReadFile, which parses the JSON back into
 * the same views tab by tab, reruns the unit search and the selected unit's calculation, and
 * finally regenerates the report. Both directions share the JSON entry name, the dialog filter and
 * the date format, and ReadFile supplies defaults for several keys a file may lack.
 */
using AKompakt.Enums;
using DomRes;
using Rendanex.Models;
using Rendanex.Views;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace Rendanex.Classes
{
    /// <summary>
    /// Holds no instance state beyond its constants. Every value it saves or loads lives in the
    /// static dataContext objects of the views and in Properties.Settings.Default, so a read
    /// overwrites what the user currently has on screen.
    /// </summary>
    class OpenSaveFile
    {
        /// <summary>
        /// Dialog filter shared by Open and Save, so both dialogs show and produce only files with
        /// the .dom2 extension.
        /// </summary>
        const string FILTER = "Obrobex Rendanex Calculation (*.dom2)|*.dom2";
        /// <summary>
        /// Name of the archive entry that carries the saved values. ReadFile matches it exactly and
        /// case-sensitively against each entry's name, so Save and ReadFile must keep the same
        /// string.
        /// </summary>
        const string JSON_FILE_NAME = "duomenys.json";
        /// <summary>
        /// Pattern for the project date. It is used with the invariant culture on both write and
        /// read, so the text round-trips regardless of the user's regional settings. It gives a
        /// four-digit year, month and day separated by dots, then 24-hour time.
        /// </summary>
        const string dateTimeFormat = "yyyy.MM.dd HH:mm:ss";
        /// <summary>
        /// Asks the user for a .dom2 file and loads it; a cancelled dialog does nothing. ReadFile
        /// is async void, so this method returns as soon as ReadFile reaches its first await,
        /// before the search and calculation have finished.
        /// </summary>
        public void Open()
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = FILTER,
                RestoreDirectory = true,
            };

            // ShowDialog returns a nullable bool. Only an explicit true continues, while false or
            // null leaves the current state untouched.
            if (openFileDialog.ShowDialog() == true)
            {
                ReadFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Loads one saved file into the views in a fixed order: settings, unit type and heater
        /// choice, main parameters, accessories, cooler, heater or heat pump, unit search, selected
        /// unit, calculation, project details, report. Later steps depend on earlier ones; for
        /// example the heat pump branch reads AhuTypeValueRhp, and the calculation uses the unit
        /// rebuilt just before it. Being async void, the method cannot be awaited. Any exception
        /// that escapes it, such as KeyNotFoundException for a required key or FormatException from
        /// Convert, is raised on the caller's synchronization context rather than returned.
        /// </summary>
        public async void ReadFile(string fileName)
        {
            // OpenRead opens the archive read-only. The using block closes the file once the loop
            // ends, including after an exception.
            using (var archive = ZipFile.OpenRead(fileName))
            {
                // Every entry is visited, and entries with other names, such as the PDF written by
                // Save, are ignored. If no entry matches, nothing is loaded and no error is
                // raised.
                foreach (var entry in archive.Entries)
                {
                    // Name is the file-name part of the entry path, so an entry with this name
                    // inside a folder of the archive also matches.
                    if (entry.Name.Equals(JSON_FILE_NAME))
                    {
                        using StreamReader stream = new StreamReader(entry.Open());
                        // All values are stored as strings and converted below one key at a time.
                        // A required key that is absent makes the indexer throw
                        // KeyNotFoundException and stops the load at that point, leaving the views
                        // updated so far already changed.
                        var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(stream.ReadToEnd());

                        // Convert.ToInt32 parses with the current culture. Save wrote these values
                        // with plain ToString, so whole numbers round-trip.
                        Properties.Settings.Default.Reserve = Convert.ToInt32(data["Reserve"]);
                        Properties.Settings.Default.Overflow = Convert.ToInt32(data["Overflow"]);

                        // Two layouts of the unit type are handled: a single numeric AhuTypeValue
                        // key, or the five separate boolean flags that Save writes.
                        if (data.ContainsKey("AhuTypeValue"))
                        {
                            // The number is parsed as 16-bit and cast to AhuType. Each case sets
                            // its own flag first and then clears the other four, so afterwards
                            // exactly one type flag is true. A number matching no case leaves all
                            // five flags as they were.
                            switch ((AhuType)Convert.ToInt16(data["AhuTypeValue"]))
                            {
                                case AhuType.Rotary:
                                    TypeSelectionView.dataContext.AhuTypeValueRego = true;
                                    TypeSelectionView.dataContext.AhuTypeValueRecu = false;
                                    TypeSelectionView.dataContext.AhuTypeValueOtk = false;
                                    TypeSelectionView.dataContext.AhuTypeValueCf = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRhp = false;
                                    break;
                                case AhuType.Recuperator:
                                    TypeSelectionView.dataContext.AhuTypeValueRecu = true;
                                    TypeSelectionView.dataContext.AhuTypeValueRego = false;
                                    TypeSelectionView.dataContext.AhuTypeValueOtk = false;
                                    TypeSelectionView.dataContext.AhuTypeValueCf = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRhp = false;
                                    break;
                                case AhuType.Supply:
                                    TypeSelectionView.dataContext.AhuTypeValueOtk = true;
                                    TypeSelectionView.dataContext.AhuTypeValueRego = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRecu = false;
                                    TypeSelectionView.dataContext.AhuTypeValueCf = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRhp = false;
                                    break;
                                case AhuType.Counterflow:
                                    TypeSelectionView.dataContext.AhuTypeValueCf = true;
                                    TypeSelectionView.dataContext.AhuTypeValueRego = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRecu = false;
                                    TypeSelectionView.dataContext.AhuTypeValueOtk = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRhp = false;
                                    break;
                                case AhuType.RHP:
                                    TypeSelectionView.dataContext.AhuTypeValueRhp = true;
                                    TypeSelectionView.dataContext.AhuTypeValueRego = false;
                                    TypeSelectionView.dataContext.AhuTypeValueRecu = false;
                                    TypeSelectionView.dataContext.AhuTypeValueOtk = false;
                                    TypeSelectionView.dataContext.AhuTypeValueCf = false;
                                    break;
                            }
                        }
                        else
                        {
                            TypeSelectionView.dataContext.AhuTypeValueRhp = true;
                            // Each flag is read from its own key, which Save writes as "True" or
                            // "False". Convert.ToBoolean accepts these case-insensitively and
                            // throws FormatException on any other text.
                            TypeSelectionView.dataContext.AhuTypeValueRego = Convert.ToBoolean(data["AhuTypeValueRego"]);
                            TypeSelectionView.dataContext.AhuTypeValueRecu = Convert.ToBoolean(data["AhuTypeValueRecu"]);
                            TypeSelectionView.dataContext.AhuTypeValueOtk = Convert.ToBoolean(data["AhuTypeValueOtk"]);
                            TypeSelectionView.dataContext.AhuTypeValueCf = Convert.ToBoolean(data["AhuTypeValueCf"]);
                            TypeSelectionView.dataContext.AhuTypeValueRhp = Convert.ToBoolean(data["AhuTypeValueRhp"]);
                        }

                        TypeSelectionView.dataContext.AhuFalseCeiling = true;
                        // Layout and heater choices are required keys, apart from HeaterDx, which
                        // defaults to false when absent.
                        TypeSelectionView.dataContext.AhuHorizontal = Convert.ToBoolean(data["AhuHorizontal"]);
                        TypeSelectionView.dataContext.AhuVertical = Convert.ToBoolean(data["AhuVertical"]);
                        TypeSelectionView.dataContext.AhuFalseCeiling = Convert.ToBoolean(data["AhuFalseCeiling"]);
                        TypeSelectionView.dataContext.HeaterElectric = Convert.ToBoolean(data["HeaterElectric"]);
                        TypeSelectionView.dataContext.HeaterWater = Convert.ToBoolean(data["HeaterWater"]);
                        TypeSelectionView.dataContext.HeaterNone = Convert.ToBoolean(data["HeaterNone"]);
                        TypeSelectionView.dataContext.HeaterDx = data.ContainsKey("HeaterDx") ? Convert.ToBoolean(data["HeaterDx"]) : false;

                        // The main parameters tab is made visible and selected before its values
                        // are written. The same pattern repeats for each later tab as it is
                        // filled.
                        MainWindow.dataContext.TabControlViewModel.MainParametersVisible = true;
                        MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
                        MainParametersView.dataContext.SummerIsUsed = Convert.ToBoolean(data["SummerIsUsed"]);
                        MainParametersView.dataContext.SummerOutdoorTemp = Convert.ToDouble(data["SummerOutdoorTemp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.SummerOutdoorRH = Convert.ToDouble(data["SummerOutdoorRH"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.SummerRoomTemp = Convert.ToDouble(data["SummerRoomTemp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.SummerRoomRH = Convert.ToDouble(data["SummerRoomRH"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.WinterIsUsed = Convert.ToBoolean(data["WinterIsUsed"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.WinterOutdoorTemp = Convert.ToDouble(data["WinterOutdoorTemp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.WinterOutdoorRH = Convert.ToDouble(data["WinterOutdoorRH"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.WinterRoomTemp = Convert.ToDouble(data["WinterRoomTemp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        MainParametersView.dataContext.WinterRoomRH = Convert.ToDouble(data["WinterRoomRH"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        // Flows, pressures and the class and option values that follow are whole
                        // numbers, so they are parsed directly without separator normalisation.
                        // The Int16 fields accept only -32768 to 32767 and throw OverflowException
                        // outside that range.
                        MainParametersView.dataContext.SummerSupplyFlow = Convert.ToInt32(data["SummerSupplyFlow"]);
                        MainParametersView.dataContext.SummerSupplyPress = Convert.ToInt32(data["SummerSupplyPress"]);
                        MainParametersView.dataContext.SummerOutdoorPress = Convert.ToInt32(data["SummerOutdoorPress"]);
                        MainParametersView.dataContext.SummerExhaustFlow = Convert.ToInt32(data["SummerExhaustFlow"]);
                        MainParametersView.dataContext.SummerExhaustPress = Convert.ToInt32(data["SummerExhaustPress"]);
                        MainParametersView.dataContext.SummerExtractPress = Convert.ToInt32(data["SummerExtractPress"]);
                        MainParametersView.dataContext.SupplyFilterClass = Convert.ToInt16(data["SupplyFilterClass"]);
                        MainParametersView.dataContext.ExhaustFilterClass = Convert.ToInt16(data["ExhaustFilterClass"]);
                        MainParametersView.dataContext.RotorWave = Convert.ToInt16(data["RotorWave"]);
                        MainParametersView.dataContext.RotorOptions = Convert.ToInt16(data["RotorOptions"]);
                        // CounterflowOptions is optional. If the key is absent or its text does
                        // not parse, the exception is swallowed and the property keeps whatever
                        // value it already had.
                        try
                        {
                            MainParametersView.dataContext.CounterflowOptions = Convert.ToInt16(data["CounterflowOptions"]);
                        }
                        catch (Exception)
                        { }
                        // The inspection side is stored as its integer value, because Save casts
                        // the enum to int, and is cast back here. Convert.ToInt16 must succeed,
                        // but the enum cast itself accepts any number, including one with no named
                        // member.
                        MainParametersView.dataContext.AhuInspSide = (AhuInspSide)Convert.ToInt16(data["AhuInspSide"]);

                        MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = true;
                        MainWindow.dataContext.TabControlViewModel.AccessoriesSelected = true;
                        // The four sound absorber flags are required booleans.
                        AccessoriesView.dataContext.SoundAbsorberSupplyInlet = Convert.ToBoolean(data["SoundAbsorberSupplyInlet"]);
                        AccessoriesView.dataContext.SoundAbsorberSupplyOutlet = Convert.ToBoolean(data["SoundAbsorberSupplyOutlet"]);
                        AccessoriesView.dataContext.SoundAbsorberExhaustInlet = Convert.ToBoolean(data["SoundAbsorberExhaustInlet"]);
                        AccessoriesView.dataContext.SoundAbsorberExhaustOutlet = Convert.ToBoolean(data["SoundAbsorberExhaustOutlet"]);

                        // ValveType may be stored either as a number, which is what Save writes,
                        // or as a member name. The numeric parse is tried first.
                        try
                        {
                            AccessoriesView.dataContext.ValveType = (AhuValveType)Convert.ToInt16(data["ValveType"]);
                        }
                        catch (Exception)
                        {
                            // Reached when Convert.ToInt16 threw, for example because the text is
                            // a name rather than a number. The name is matched exactly, so
                            // "TwoWay" gives AhuValveType.TwoWay, and any unrecognised name falls
                            // back to None.
                            switch (data["ValveType"])
                            {
                                case "None":
                                    AccessoriesView.dataContext.ValveType = AhuValveType.None;
                                    break;
                                case "ThreeWay":
                                    AccessoriesView.dataContext.ValveType = AhuValveType.ThreeWay;
                                    break;
                                case "TwoWay":
                                    AccessoriesView.dataContext.ValveType = AhuValveType.TwoWay;
                                    break;
                                default:
                                    AccessoriesView.dataContext.ValveType = AhuValveType.None;
                                    break;
                            }
                        }


                        // The cooler tab is hidden and deselected up front, so a file without a
                        // cooler does not leave it showing from earlier state. It is reopened only
                        // inside the branch below.
                        MainWindow.dataContext.TabControlViewModel.CoolerVisible = false;
                        MainWindow.dataContext.TabControlViewModel.CoolerSelected = false;
                        // When DuctAirCoolerType is 0, the cooler values are not read at all, even
                        // though Save always writes them, and CoolerView keeps its current values.
                        AccessoriesView.dataContext.DuctAirCoolerType = Convert.ToInt16(data["DuctAirCoolerType"]);

                        if (AccessoriesView.dataContext.DuctAirCoolerType != 0)
                        {
                            MainWindow.dataContext.TabControlViewModel.CoolerVisible = true;
                            MainWindow.dataContext.TabControlViewModel.CoolerSelected = true;
                            CoolerView.dataContext.DuctAirCoolerInletTemp = Convert.ToDouble(data["DuctAirCoolerInletTemp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.DuctAirCoolerInletRH = Convert.ToDouble(data["DuctAirCoolerInletRH"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.SupplyAirTemperature = Convert.ToDouble(data["SupplyAirTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.CoolerCapacity = Convert.ToDouble(data["CoolerCapacity"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.FluidTypeCooler = Convert.ToInt16(data["FluidTypeCooler"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.SummerWaterInTemperature = Convert.ToDouble(data["SummerWaterInTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.SummerWaterOutTemperature = Convert.ToDouble(data["SummerWaterOutTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.GlycolRatioSummer = Convert.ToDouble(data["GlycolRatioSummer"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.RefrigerantType = Convert.ToInt16(data["RefrigerantType"]);
                            CoolerView.dataContext.SummerCondensationTemperature = Convert.ToDouble(data["SummerCondensationTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            CoolerView.dataContext.SummerEvaporationTemperature = Convert.ToDouble(data["SummerEvaporationTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        }

                        // Stored under the key DuctChangeoverDHCW. A file without that key loads
                        // DuctChangeover as false.
                        AccessoriesView.dataContext.DuctChangeover = data.ContainsKey("DuctChangeoverDHCW") ? Convert.ToBoolean(data["DuctChangeoverDHCW"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : false;

                        // The type flag decided above picks the branch: with AhuTypeValueRhp the
                        // heat pump tab is filled, otherwise the heater tab. Only one of the two
                        // views is loaded from the file, even though Save writes both.
                        if (TypeSelectionView.dataContext.AhuTypeValueRhp)
                        {
                            MainWindow.dataContext.TabControlViewModel.HeatPumpVisible = true;
                            MainWindow.dataContext.TabControlViewModel.HeatPumpSelected = true;
                            // Every heat pump value is optional. When a key is absent its default
                            // applies: compressor type 0, automatic calculation on, winter set
                            // point 22 and summer set point 18.
                            HeatPumpView.dataContext.CompressorType = data.ContainsKey("CompressorTypeRhp") ? Convert.ToDouble(data["CompressorTypeRhp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 0;
                            HeatPumpView.dataContext.AutoCalculationSelected = data.ContainsKey("AutoCalculationSelectedRhp") ? Convert.ToBoolean(data["AutoCalculationSelectedRhp"]) : true;
                            HeatPumpView.dataContext.WinterSetPointTemperature = data.ContainsKey("WinterSetPointTemperatureRhp") ? Convert.ToDouble(data["WinterSetPointTemperatureRhp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 22;
                            HeatPumpView.dataContext.SummerSetPointTemperature = data.ContainsKey("SummerSetPointTemperatureRhp") ? Convert.ToDouble(data["SummerSetPointTemperatureRhp"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 18;
                            // IsSearching is set for the duration of the search and cleared in
                            // finally, so it returns to false whether the search succeeds or
                            // throws.
                            HeatPumpView.dataContext.IsSearching = true;
                            try
                            {
                                // Awaiting here hands control back to ReadFile's caller. A failed
                                // search is swallowed by the empty catch; the unit list tab is
                                // then not shown, but loading continues with the saved unit below.
                                await AhuListModel.SearchAsync();
                                MainWindow.dataContext.TabControlViewModel.AhuListVisible = true;
                                MainWindow.dataContext.TabControlViewModel.AhuListSelected = true;
                            }
                            catch (Exception)
                            {}
                            finally
                            {
                                HeatPumpView.dataContext.IsSearching = false;
                            }
                        }
                        else
                        {
                            MainWindow.dataContext.TabControlViewModel.HeaterVisible = true;
                            MainWindow.dataContext.TabControlViewModel.HeaterSelected = true;
                            // For heaters the winter values are required. The changeover summer
                            // values default, when their keys are absent, to 7 for water in, 12
                            // for water out, 20 for the set point and 0 for the glycol ratio.
                            HeaterView.dataContext.FluidType = Convert.ToInt16(data["FluidType"]);
                            HeaterView.dataContext.WinterWaterInTemperature = Convert.ToDouble(data["WinterWaterInTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            HeaterView.dataContext.WinterWaterOutTemperature = Convert.ToDouble(data["WinterWaterOutTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            HeaterView.dataContext.WinterSetPointTemperature = Convert.ToDouble(data["WinterSetPointTemperature"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            HeaterView.dataContext.GlycolRatioWinter = Convert.ToDouble(data["GlycolRatioWinter"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                            HeaterView.dataContext.SummerWaterInTemperature = data.ContainsKey("SummerWaterInTemperatureChangeOver") ? Convert.ToDouble(data["SummerWaterInTemperatureChangeOver"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 7;
                            HeaterView.dataContext.SummerWaterOutTemperature = data.ContainsKey("SummerWaterOutTemperatureChangeOver") ? Convert.ToDouble(data["SummerWaterOutTemperatureChangeOver"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 12;
                            HeaterView.dataContext.SummerSetPointTemperature = data.ContainsKey("SummerSetPointTemperatureChangeOver") ? Convert.ToDouble(data["SummerSetPointTemperatureChangeOver"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 20;
                            HeaterView.dataContext.GlycolRatioSummer = data.ContainsKey("GlycolRatioSummerChangeOver") ? Convert.ToDouble(data["GlycolRatioSummerChangeOver"].Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 0;
                            // Same search pattern as the heat pump branch, using HeaterView's
                            // IsSearching flag and the same swallowed failure.
                            HeaterView.dataContext.IsSearching = true;
                            try
                            {
                                await AhuListModel.SearchAsync();
                                MainWindow.dataContext.TabControlViewModel.AhuListVisible = true;
                                MainWindow.dataContext.TabControlViewModel.AhuListSelected = true;
                            }
                            catch (Exception)
                            {}
                            finally
                            {
                                HeaterView.dataContext.IsSearching = false;
                            }
                        }

                        // Controller choices are set after the search finishes. Absent keys
                        // default to C51 checked and C31, C41, C61 and C62 unchecked.
                        AhuListView.dataContext.IsCheckedControllerC31 = data.ContainsKey("IsCheckedControllerC31") ? Convert.ToBoolean(data["IsCheckedControllerC31"]) : false;
                        AhuListView.dataContext.IsCheckedControllerC41 = data.ContainsKey("IsCheckedControllerC41") ? Convert.ToBoolean(data["IsCheckedControllerC41"]) : false;
                        AhuListView.dataContext.IsCheckedControllerC51 = data.ContainsKey("IsCheckedControllerC51") ? Convert.ToBoolean(data["IsCheckedControllerC51"]) : true;
                        AhuListView.dataContext.IsCheckedControllerC61 = data.ContainsKey("IsCheckedControllerC61") ? Convert.ToBoolean(data["IsCheckedControllerC61"]) : false;
                        AhuListView.dataContext.IsCheckedControllerC62 = data.ContainsKey("IsCheckedControllerC62") ? Convert.ToBoolean(data["IsCheckedControllerC62"]) : false;
                        // The selected unit is rebuilt from the saved fields rather than picked
                        // from the search results. The first argument joins ID and code with '_',
                        // so ID 12 and code "X" give "12_X". The second joins coefficients,
                        // status, max flow, description, max and min plot flow, max plot pressure
                        // and original code with '^', in that fixed order. Optional fields default
                        // to empty text, to "2000" for the plot pressure, and to the plain code
                        // for the original code.
                        AhuListView.dataContext.SelectedAhu = new AKompakt.Structures.AhuDataFromSearch(
                                data["SelectedAhu.AhuID"] + "_" + data["SelectedAhu.AhuCode"],
                                data["SelectedAhu.Coefficients"] + "^" + data["SelectedAhu.Status"] + "^" + data["SelectedAhu.MaxFlow"] + "^" + (data.ContainsKey("SelectedAhu.Description") ? data["SelectedAhu.Description"] : "") + "^" + (data.ContainsKey("SelectedAhu.MaxFlowForPlot") ? data["SelectedAhu.MaxFlowForPlot"] : "") + "^" + (data.ContainsKey("SelectedAhu.MinFlowForPlot") ? data["SelectedAhu.MinFlowForPlot"] : "") + "^" + (data.ContainsKey("SelectedAhu.MaxPlotPressure") ? data["SelectedAhu.MaxPlotPressure"] : "2000") + "^" +
                                (data.ContainsKey("SelectedAhu.OriginalAhuCode") ? data["SelectedAhu.OriginalAhuCode"] : data["SelectedAhu.AhuCode"]),
                                0,
                                false
                            );

                        // IsCalculating is cleared in finally, but unlike the searches there is no
                        // catch. A failed calculation leaves the data tab hidden and ends the load
                        // before the project details and report are restored.
                        AhuListView.dataContext.IsCalculating = true;
                        try
                        {
                            // Calculates with the ID of the unit rebuilt just above, so
                            // SelectedAhu must be assigned before this call.
                            await AhuCalculationDataModel.CalculateAhuAsync(AhuListView.dataContext.SelectedAhu.AhuID);
                            MainWindow.dataContext.TabControlViewModel.DataSelected = true;
                            MainWindow.dataContext.TabControlViewModel.DataVisible = true;
                        }
                        finally {
                            AhuListView.dataContext.IsCalculating = false;
                        }

                        // Convert.ToByte allows only 0 to 255; a larger saved number throws
                        // OverflowException.
                        ProjectDetailsView.dataContext.OrderInquiryOfferNo = Convert.ToByte(data["OrderInquiryOfferNo"]);
                        // The text fields here and below are copied as stored, and each key is
                        // required.
                        ProjectDetailsView.dataContext.ReportLanguage = data["ReportLanguage"];
                        // The date is parsed with the same pattern and invariant culture that Save
                        // used. Text that does not match, for example a date written in another
                        // pattern, falls back to the current local time instead of failing.
                        if (!DateTime.TryParseExact(data["Date"], dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                        {
                            date = DateTime.Now;
                        }
                        ProjectDetailsView.dataContext.Date = date;
                        ProjectDetailsView.dataContext.Number = data["Number"];
                        ProjectDetailsView.dataContext.Customer = data["Customer"];
                        ProjectDetailsView.dataContext.Project = data["Project"];
                        ProjectDetailsView.dataContext.WorkingPlace = data["WorkingPlace"];
                        ProjectDetailsView.dataContext.WorkedOut = data["WorkedOut"];
                        ProjectDetailsView.dataContext.Notes = data["Notes"];

                        // The report is generated last, after every view holds the loaded values
                        // and the calculation has run.
                        Report.GenerateReport(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the current state of every view into a string dictionary, then asks for a
        /// target file and writes a zip holding the generated PDF report and the JSON of that
        /// dictionary. The snapshot is taken before the dialog opens, so a cancelled dialog
        /// discards it without writing anything. SelectedAhu in AhuListView is dereferenced for
        /// several keys, so a unit must be selected before Save is called.
        /// </summary>
        public void Save()
        {
            // Values are written with ToString in the current culture, so doubles may carry ',' or
            // '.' as the decimal separator and booleans appear as "True" or "False"; ReadFile
            // handles both. Enums are cast to int so they are stored as numbers. Every key must be
            // distinct, since the collection initializer calls Add and a repeated key would throw
            // ArgumentException. Keys for every view are written whatever type or cooler is
            // selected, and ReadFile reads only the ones its branches need.
            var data = new Dictionary<string, string>
            {
                { "Reserve", Properties.Settings.Default.Reserve.ToString() },
                { "Overflow", Properties.Settings.Default.Overflow.ToString() },
                { "AhuTypeValueRego", TypeSelectionView.dataContext.AhuTypeValueRego.ToString()},
                { "AhuTypeValueRecu", TypeSelectionView.dataContext.AhuTypeValueRecu.ToString()},
                { "AhuTypeValueOtk", TypeSelectionView.dataContext.AhuTypeValueOtk.ToString()},
                { "AhuTypeValueCf", TypeSelectionView.dataContext.AhuTypeValueCf.ToString()},
                { "AhuTypeValueRhp", TypeSelectionView.dataContext.AhuTypeValueRhp.ToString()},
                { "AhuHorizontal", TypeSelectionView.dataContext.AhuHorizontal.ToString()},
                { "AhuVertical", TypeSelectionView.dataContext.AhuVertical.ToString()},
                { "AhuFalseCeiling", TypeSelectionView.dataContext.AhuFalseCeiling.ToString()},
                { "HeaterElectric", TypeSelectionView.dataContext.HeaterElectric.ToString()},
                { "HeaterWater", TypeSelectionView.dataContext.HeaterWater.ToString()},
                { "HeaterNone", TypeSelectionView.dataContext.HeaterNone.ToString()},
                { "HeaterDx", TypeSelectionView.dataContext.HeaterDx.ToString()},
                { "SummerIsUsed", MainParametersView.dataContext.SummerIsUsed.ToString()},
                { "SummerOutdoorTemp", MainParametersView.dataContext.SummerOutdoorTemp.ToString()},
                { "SummerOutdoorRH", MainParametersView.dataContext.SummerOutdoorRH.ToString()},
                { "SummerRoomTemp", MainParametersView.dataContext.SummerRoomTemp.ToString()},
                { "SummerRoomRH", MainParametersView.dataContext.SummerRoomRH.ToString()},
                { "WinterIsUsed", MainParametersView.dataContext.WinterIsUsed.ToString()},
                { "WinterOutdoorTemp", MainParametersView.dataContext.WinterOutdoorTemp.ToString()},
                { "WinterOutdoorRH", MainParametersView.dataContext.WinterOutdoorRH.ToString()},
                { "WinterRoomTemp", MainParametersView.dataContext.WinterRoomTemp.ToString()},
                { "WinterRoomRH", MainParametersView.dataContext.WinterRoomRH.ToString()},
                { "SummerSupplyFlow", MainParametersView.dataContext.SummerSupplyFlow.ToString()},
                { "SummerSupplyPress", MainParametersView.dataContext.SummerSupplyPress.ToString()},
                { "SummerOutdoorPress", MainParametersView.dataContext.SummerOutdoorPress.ToString()},
                { "SummerExhaustFlow", MainParametersView.dataContext.SummerExhaustFlow.ToString()},
                { "SummerExhaustPress", MainParametersView.dataContext.SummerExhaustPress.ToString()},
                { "SummerExtractPress", MainParametersView.dataContext.SummerExtractPress.ToString()},
                { "SupplyFilterClass", MainParametersView.dataContext.SupplyFilterClass.ToString()},
                { "ExhaustFilterClass", MainParametersView.dataContext.ExhaustFilterClass.ToString()},
                { "RotorWave", MainParametersView.dataContext.RotorWave.ToString()},
                { "RotorOptions", MainParametersView.dataContext.RotorOptions.ToString()},
                { "CounterflowOptions", MainParametersView.dataContext.CounterflowOptions.ToString()},
                { "AhuInspSide", ((int)MainParametersView.dataContext.AhuInspSide).ToString()},
                { "SoundAbsorberSupplyInlet", AccessoriesView.dataContext.SoundAbsorberSupplyInlet.ToString()},
                { "SoundAbsorberSupplyOutlet", AccessoriesView.dataContext.SoundAbsorberSupplyOutlet.ToString()},
                { "SoundAbsorberExhaustInlet", AccessoriesView.dataContext.SoundAbsorberExhaustInlet.ToString()},
                { "SoundAbsorberExhaustOutlet", AccessoriesView.dataContext.SoundAbsorberExhaustOutlet.ToString()},
                { "ValveType", ((int)AccessoriesView.dataContext.ValveType).ToString()},
                { "DuctAirCoolerType", AccessoriesView.dataContext.DuctAirCoolerType.ToString()},
                { "DuctChangeoverDHCW", AccessoriesView.dataContext.DuctChangeover.ToString()},
                { "DuctAirCoolerInletTemp", CoolerView.dataContext.DuctAirCoolerInletTemp.ToString()},
                { "DuctAirCoolerInletRH", CoolerView.dataContext.DuctAirCoolerInletRH.ToString()},
                { "SupplyAirTemperature", CoolerView.dataContext.SupplyAirTemperature.ToString()},
                { "CoolerCapacity", CoolerView.dataContext.CoolerCapacity.ToString()},
                { "FluidTypeCooler", CoolerView.dataContext.FluidTypeCooler.ToString()},
                { "SummerWaterInTemperature", CoolerView.dataContext.SummerWaterInTemperature.ToString()},
                { "SummerWaterOutTemperature", CoolerView.dataContext.SummerWaterOutTemperature.ToString()},
                { "GlycolRatioSummer", CoolerView.dataContext.GlycolRatioSummer.ToString()},
                { "RefrigerantType", CoolerView.dataContext.RefrigerantType.ToString()},
                { "SummerCondensationTemperature", CoolerView.dataContext.SummerCondensationTemperature.ToString()},
                { "SummerEvaporationTemperature", CoolerView.dataContext.SummerEvaporationTemperature.ToString()},
                { "FluidType", HeaterView.dataContext.FluidType.ToString()},
                { "WinterWaterInTemperature", HeaterView.dataContext.WinterWaterInTemperature.ToString()},
                { "WinterWaterOutTemperature", HeaterView.dataContext.WinterWaterOutTemperature.ToString()},
                { "WinterSetPointTemperature", HeaterView.dataContext.WinterSetPointTemperature.ToString()},
                { "GlycolRatioWinter", HeaterView.dataContext.GlycolRatioWinter.ToString()},
                { "SummerWaterInTemperatureChangeOver", HeaterView.dataContext.SummerWaterInTemperature.ToString()},
                { "SummerWaterOutTemperatureChangeOver", HeaterView.dataContext.SummerWaterOutTemperature.ToString()},
                { "SummerSetPointTemperatureChangeOver", HeaterView.dataContext.SummerSetPointTemperature.ToString()},
                { "GlycolRatioSummerChangeOver", HeaterView.dataContext.GlycolRatioSummer.ToString()},
                { "CompressorTypeRhp", HeatPumpView.dataContext.CompressorType.ToString()},
                { "AutoCalculationSelectedRhp", HeatPumpView.dataContext.AutoCalculationSelected.ToString()},
                { "WinterSetPointTemperatureRhp", HeatPumpView.dataContext.WinterSetPointTemperature.ToString()},
                { "SummerSetPointTemperatureRhp", HeatPumpView.dataContext.SummerSetPointTemperature.ToString()},
                { "SelectedAhu.AhuCode", AhuListView.dataContext.SelectedAhu.AhuCode},
                { "SelectedAhu.AhuID", AhuListView.dataContext.SelectedAhu.AhuID.ToString()},
                { "SelectedAhu.Coefficients", AhuListView.dataContext.SelectedAhu.Coefficients},
                { "SelectedAhu.MaxFlow", AhuListView.dataContext.SelectedAhu.MaxFlow.ToString()},
                { "SelectedAhu.Status", AhuListView.dataContext.SelectedAhu.Status.ToString()},
                { "SelectedAhu.Description", AhuListView.dataContext.SelectedAhu.Description},
                { "SelectedAhu.MaxFlowForPlot", AhuListView.dataContext.SelectedAhu.MaxFlowForPlot},
                { "SelectedAhu.MinFlowForPlot", AhuListView.dataContext.SelectedAhu.MinFlowForPlot.ToString()},
                { "SelectedAhu.MaxPlotPressure", AhuListView.dataContext.SelectedAhu.MaxPlotPressure.ToString()},
                { "SelectedAhu.OriginalAhuCode", AhuListView.dataContext.SelectedAhu.OriginalAhuCode},
                { "IsCheckedControllerC31", AhuListView.dataContext.IsCheckedControllerC31.ToString()},
                { "IsCheckedControllerC41", AhuListView.dataContext.IsCheckedControllerC41.ToString()},
                { "IsCheckedControllerC51", AhuListView.dataContext.IsCheckedControllerC51.ToString()},
                { "IsCheckedControllerC61", AhuListView.dataContext.IsCheckedControllerC61.ToString()},
                { "IsCheckedControllerC62", AhuListView.dataContext.IsCheckedControllerC62.ToString()},
                { "OrderInquiryOfferNo", ProjectDetailsView.dataContext.OrderInquiryOfferNo.ToString() },
                { "ReportLanguage", ProjectDetailsView.dataContext.ReportLanguage },
                { "Date", ProjectDetailsView.dataContext.Date.ToString(dateTimeFormat, CultureInfo.InvariantCulture) },
                { "Number", ProjectDetailsView.dataContext.Number },
                { "Customer", ProjectDetailsView.dataContext.Customer },
                { "Project", ProjectDetailsView.dataContext.Project },
                { "WorkingPlace", ProjectDetailsView.dataContext.WorkingPlace },
                { "WorkedOut", ProjectDetailsView.dataContext.WorkedOut },
                { "Notes", ProjectDetailsView.dataContext.Notes },
            };


            // Uses the same filter as Open, so the saved file is offered with the .dom2 extension.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = FILTER,
                RestoreDirectory = true,
            };

            // Only an explicit true from ShowDialog writes the file; cancelling leaves the disk
            // untouched.
            if (saveFileDialog.ShowDialog() == true)
            {
                // The archive is assembled in memory and copied to disk only once it is complete,
                // so the target file is created only after both the report and the JSON entries
                // have been built.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // leaveOpen is true so that disposing the archive, which writes the zip's
                    // central directory, does not close memoryStream. The stream is still needed
                    // for the copy below, and that copy must come after this using block ends, or
                    // the stream would hold an incomplete archive.
                    using (ZipArchive archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        // The report must be generated before CreateEntryFromFile, which reads the
                        // PDF from Report.pdfFileName on disk. The same string is used as the
                        // entry name inside the archive.
                        Report.GenerateReport(false, false);
                        //Add PDF file into archive.
                        archive.CreateEntryFromFile(Report.pdfFileName, Report.pdfFileName);
                        //Add json file into archive.
                        var jsonEntry = archive.CreateEntry(JSON_FILE_NAME);

                        // Disposing the writer and the entry stream flushes the JSON into the
                        // entry before the archive itself is disposed.
                        using (var entryStream = jsonEntry.Open())
                        using (var streamWriter = new StreamWriter(entryStream))
                        {
                            // The dictionary is serialized as a flat JSON object mapping string
                            // keys to string values, the shape ReadFile deserializes.
                            streamWriter.Write(JsonConvert.SerializeObject(data));
                        }

                    }

                    // FileMode.Create replaces an existing file of the same name or creates a new
                    // one.
                    using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                    {
                        // Writing the archive left the stream position at its end, so it is
                        // rewound to copy the whole buffer from the start.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.CopyTo(fileStream);
                    }
                }
            }
        }
    }
}
