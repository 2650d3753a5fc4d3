/*
 * Builds a modal window where the user picks a unit from a search result list and sets oroKiekio
 * and pasipriesinimo ranges with steps, then fills a grid of SPI or SFP values by running one
 * search and one calculation per grid point. ShowAsync runs a first search from the main
 * parameters, keeps each unit's max flow, and wires the controls to the handlers below. The
 * handlers share state through the control fields: changing the selection rewrites the end flow
 * box, and that in turn recomputes the flow step. Btn_GenerateChart_Click fills both the rich text
 * table and resultForExcel, and the Excel export reads that array, so export starts disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using AKompakt;
using Newtonsoft.Json;
using SpreadsheetLight;
using Rendanex.Views;
using Rendanex.Helpers;
using Rendanex.Models;

namespace Rendanex.Classes
{
    internal class SpiChart
    {
        /// <summary>
        /// Max flow for each unit, matched by index to the combo box items; each value is parsed
        /// from the third '^'-separated field of a raw search entry.
        /// </summary>
        List<int> AhuListMaxFlow = new List<int>();
        ComboBox cbx_fullList;
        RichTextBox rtx_result;
        TextBox tbx_pradinisOroKiekis;
        TextBox tbx_galutinisOroKiekis;
        TextBox tbx_oroKiekioZingsnis;
        TextBox tbx_pradinisPasipriesinimas;
        TextBox tbx_galutinisPasipriesinimas;
        TextBox tbx_pasipriesinimoZingsnis;
        Button btn_GenerateExcel;
        /// <summary>
        /// Number of intervals the oroKiekio range is split into when the step is computed
        /// automatically; integer division drops any remainder.
        /// </summary>
        const byte FREQUENCE_FOR_AIR_FLOW = 10;
        /// <summary>
        /// Export grid: row 0 holds the pasipriesinimo values, column 0 holds the oroKiekio values,
        /// and the remaining cells hold results. It stays null until the first chart is generated.
        /// </summary>
        double[,] resultForExcel;

        public SpiChart() {}
        /// <summary>
        /// Completes only after the dialog is closed, because ShowDialog blocks; if the search
        /// finds no units, only a message is shown.
        /// </summary>
        public async Task ShowAsync()
        {
            int rotorIndex = RotorWaveHelper.GetRotorWave(MainParametersView.dataContext.RotorWave, MainParametersView.dataContext.RotorOptions);

            LibInterface lib = await AhuListModel.GetLibAsync();
            // Runs the search off the UI thread. Filter classes are passed one higher than stored,
            // and each pressure argument is a sum of two stored pressures; the summer flows and
            // pressures fill both the winter and the summer argument slots.
            string[] jsonArr = JsonConvert.DeserializeObject<string[]>(await Task.Run(() => { return lib.Search(0, 0, 0, 0, 0, 0, 0, 0, rotorIndex, false, 0, MainParametersView.dataContext.SupplyFilterClass + 1, MainParametersView.dataContext.ExhaustFilterClass + 1, MainParametersView.dataContext.SummerSupplyFlow, MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress, MainParametersView.dataContext.SummerExhaustFlow, MainParametersView.dataContext.SummerExhaustPress + MainParametersView.dataContext.SummerExtractPress, MainParametersView.dataContext.WinterIsUsed, MainParametersView.dataContext.SummerSupplyFlow, MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress, MainParametersView.dataContext.SummerExhaustFlow, MainParametersView.dataContext.SummerExhaustPress + MainParametersView.dataContext.SummerExtractPress, MainParametersView.dataContext.SummerIsUsed, 0, 0, true, false, 0, 0, 0, false); }));

            List<string> cbxFullList = new List<string>();
            AhuListMaxFlow.Clear();
            // A null result leaves the list empty, which leads to the message in the else branch.
            if (jsonArr != null)
            {
                string[] names = JsonConvert.DeserializeObject<string[]>(jsonArr[0]);
                string[] ahuListRaw = JsonConvert.DeserializeObject<string[]>(jsonArr[1]);
                cbxFullList = names.ToList();
                // A field that is not numeric makes int.Parse throw here.
                AhuListMaxFlow = ahuListRaw.Select(x => int.Parse(x.Split('^')[2])).ToList();
            }

            if (cbxFullList.Count > 0)
            {
                Window winSpiChart = new Window { Width = 1000, Height = 1000, WindowStartupLocation = WindowStartupLocation.CenterScreen };
                StackPanel spCBXWrap = new StackPanel { Orientation = Orientation.Vertical };
                cbx_fullList = new ComboBox { Width = 500, HorizontalAlignment = HorizontalAlignment.Left, ItemsSource = cbxFullList, SelectedIndex = 0 };
                cbx_fullList.SelectionChanged += Cbx_fullList_SelectionChanged;
                spCBXWrap.Children.Add(cbx_fullList);

                StackPanel spChartWrap = new StackPanel { Orientation = Orientation.Horizontal };
                StackPanel spLeftTBXWrap = new StackPanel { Orientation = Orientation.Vertical };
                StackPanel spRightValuesWrap = new StackPanel { Orientation = Orientation.Vertical };
                spChartWrap.Children.Add(spLeftTBXWrap);
                spChartWrap.Children.Add(spRightValuesWrap);
                spCBXWrap.Children.Add(spChartWrap);

                // SelectedIndex is 0 at this point, so the first unit's max flow sets the default
                // end of the oroKiekio range.
                int defaultMaxFlow = AhuListMaxFlow[cbx_fullList.SelectedIndex];

                int oroKiekioStart = 50;
                int oroKiekioEnd = defaultMaxFlow;
                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Pradinis oro kiekis", Margin = new Thickness(20, 9, 10, 9) });
                tbx_pradinisOroKiekis = new TextBox { Text = oroKiekioStart.ToString()};
                // The handler is attached after the initial Text is set, so it cannot fire before
                // tbx_oroKiekioZingsnis exists below; CalculateAirFlowStep writes to that box.
                tbx_pradinisOroKiekis.TextChanged += Tbx_pradinisOroKiekis_TextChanged;
                spRightValuesWrap.Children.Add(tbx_pradinisOroKiekis);

                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Galutinis oro kiekis", Margin = new Thickness(20, 9, 10, 9) });
                tbx_galutinisOroKiekis = new TextBox { Text = oroKiekioEnd.ToString() };
                tbx_galutinisOroKiekis.TextChanged += Tbx_galutinisOroKiekis_TextChanged;
                spRightValuesWrap.Children.Add(tbx_galutinisOroKiekis);
                
                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Oro kiekio žingsnis", Margin = new Thickness(20, 9, 10, 9) });
                // Default step example: a max flow of 1050 gives (1050 - 50) / 10 = 100.
                tbx_oroKiekioZingsnis = new TextBox { Text = ((oroKiekioEnd - oroKiekioStart)/FREQUENCE_FOR_AIR_FLOW).ToString() };
                spRightValuesWrap.Children.Add(tbx_oroKiekioZingsnis);

                spLeftTBXWrap.Children.Add(new TextBlock { Text = "", Margin = new Thickness(20, 2, 10, 2) });
                spRightValuesWrap.Children.Add(new TextBlock { Text = "", Margin = new Thickness(20, 2, 10, 2) });

                int pasipriesinimoStart = 20;
                int pasipriesinimoEnd = 500;
                byte pasipriesinimoStep = 25;
                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Pradinis pasipriešinimas", Margin = new Thickness(20, 9, 10, 9) });
                tbx_pradinisPasipriesinimas = new TextBox { Text = pasipriesinimoStart.ToString()};
                spRightValuesWrap.Children.Add(tbx_pradinisPasipriesinimas);

                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Galutinis pasipriešinimas", Margin = new Thickness(20, 9, 10, 9) });
                tbx_galutinisPasipriesinimas = new TextBox { Text = pasipriesinimoEnd.ToString() };
                spRightValuesWrap.Children.Add(tbx_galutinisPasipriesinimas);

                spLeftTBXWrap.Children.Add(new TextBlock { Text = "Pasipriešinimo žingsnis", Margin = new Thickness(20, 9, 10, 9) });
                tbx_pasipriesinimoZingsnis = new TextBox { Text = pasipriesinimoStep.ToString() };
                spRightValuesWrap.Children.Add(tbx_pasipriesinimoZingsnis);

                // The shared click handler tells the SPI button from the SFP button by the Name
                // "spi"; the SFP button has no name.
                Button btn_GenerateSpi = new Button { Name = "spi", Content = "Sugeneruoti SPI grafiką", Width = 240, Margin = new Thickness(20, 10, 10, 10), HorizontalAlignment = HorizontalAlignment.Left };
                btn_GenerateSpi.Click += Btn_GenerateChart_Click;
                spLeftTBXWrap.Children.Add(btn_GenerateSpi);

                Button btn_GenerateSfp = new Button { Content = "Sugeneruoti SFP grafiką", Width = 240, Margin = new Thickness(20, 10, 10, 10), HorizontalAlignment = HorizontalAlignment.Left };
                btn_GenerateSfp.Click += Btn_GenerateChart_Click;
                spLeftTBXWrap.Children.Add(btn_GenerateSfp);

                // Kept disabled until a chart has been generated, because export reads
                // resultForExcel, which the chart handler allocates.
                btn_GenerateExcel = new Button { Content = "Eksportuoti į Excel'į", Width = 240, Margin = new Thickness(20, 10, 10, 10), HorizontalAlignment = HorizontalAlignment.Left, IsEnabled = false };
                btn_GenerateExcel.Click += Btn_GenerateExcel_Click;
                spLeftTBXWrap.Children.Add(btn_GenerateExcel);

                rtx_result = new RichTextBox { Height = 600 };
                spCBXWrap.Children.Add(rtx_result);
                winSpiChart.Content = spCBXWrap;
                winSpiChart.ShowDialog();
            }
            else
            {
                MessageBox.Show("Tuščias įrenginių sąrašas. Greičiausiai netinkamas oro kiekis.");
            }
        }

        /// <summary>
        /// Writes resultForExcel into a new sheet using 1-based cells, saves it in the current
        /// working directory under a name not yet taken, and opens it with the associated program.
        /// </summary>
        private void Btn_GenerateExcel_Click(object sender, RoutedEventArgs e)
        {
            string name = "chart.xlsx";
            SLDocument sl = new SLDocument();

            // The column bound stops one short of the last column. With an end of 500 and a step
            // of 25, the array has columns 0 to 21 and columns 0 to 20 are written. These cover
            // the label column plus the 20 pasipriesinimo values from 20 to 495.
            for (int j = 0; j <= resultForExcel.GetUpperBound(1) - 1; j++)
            {
                for ( int i = 0; i <= resultForExcel.GetUpperBound(0); i++)
                {
                    sl.SetCellValue(i + 1, j + 1, resultForExcel[i, j]);
                }
            }

            bool exists = true;
            byte counter = 1;
            string candidateName = name;
            // Probes chart.xlsx, then chart_1.xlsx, chart_2.xlsx and so on, until GetFiles finds
            // no matching file.
            while (exists)
            {
                exists = (Directory.GetFiles(Directory.GetCurrentDirectory(), candidateName).Length != 0);
                if (exists)
                {
                    candidateName = name.Insert(name.IndexOf(".xlsx"), "_" + counter.ToString());
                    counter++;
                }
            }
            name = candidateName;
            sl.SaveAs(name);
            if (new FileInfo(name).Exists)
            {
                System.Diagnostics.Process.Start(name);
            }
        }
        /// <summary>
        /// Recomputes the step from the two range boxes; if either box does not parse as an
        /// integer, the step box keeps its current text.
        /// </summary>
        void CalculateAirFlowStep()
        {
            if (int.TryParse(tbx_galutinisOroKiekis.Text, out int oroKiekioEnd) && int.TryParse(tbx_pradinisOroKiekis.Text, out int oroKiekioStart))
            {
                tbx_oroKiekioZingsnis.Text = ((oroKiekioEnd - oroKiekioStart) / FREQUENCE_FOR_AIR_FLOW).ToString();
            }
        }
        private void Tbx_galutinisOroKiekis_TextChanged(object sender, TextChangedEventArgs e)
        {
            CalculateAirFlowStep();
        }
        private void Tbx_pradinisOroKiekis_TextChanged(object sender, TextChangedEventArgs e)
        {
            CalculateAirFlowStep();
        }
        private void Cbx_fullList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting the end box raises its TextChanged event, so the step is also recomputed for
            // the newly selected unit.
            tbx_galutinisOroKiekis.Text = AhuListMaxFlow[cbx_fullList.SelectedIndex].ToString();
        }

        /// <summary>
        /// Fills the table cell by cell. Each oroKiekio value i gives a row and each pasipriesinimo
        /// value j gives a column. For each cell it runs a search with i in the flow slots and j in
        /// the pressure slots, recalculates the selected unit, and records either SPI or the winter
        /// supply fan SFP.
        /// </summary>
        private async void Btn_GenerateChart_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            bool isSpi = (sender as Button).Name.Equals("spi");
            string selectValue = cbx_fullList.SelectedValue.ToString();
            // Keeps only the text before the first underscore; that text is parsed as the unit ID
            // passed to CalculateAhuAsync, and ahuID stays 0 if parsing fails.
            selectValue = selectValue.Remove(selectValue.IndexOf("_"),selectValue.Length - selectValue.IndexOf("_"));

            int.TryParse(selectValue, out int ahuID);

            var temp50 = MainParametersView.dataContext.WinterOutdoorTemp;
            var rh50 = MainParametersView.dataContext.WinterOutdoorRH;
            var tempT1 = MainParametersView.dataContext.WinterRoomTemp;
            var rhT1 = MainParametersView.dataContext.WinterRoomRH;
            var tempPTG02 = HeaterView.dataContext.WinterWaterInTemperature;
            var tempPTG10 = HeaterView.dataContext.WinterWaterOutTemperature;
            var tempPG00 = HeaterView.dataContext.WinterSetPointTemperature;
            var temp30 = MainParametersView.dataContext.SummerOutdoorTemp;
            var rh30 = MainParametersView.dataContext.SummerOutdoorRH;
            var tempC1 = MainParametersView.dataContext.SummerRoomTemp;
            var rhC1 = MainParametersView.dataContext.SummerRoomRH;
            var tempPTG20 = CoolerView.dataContext.SummerWaterInTemperature;
            var tempPTG11 = CoolerView.dataContext.SummerWaterOutTemperature;
            var tempPG01 = CoolerView.dataContext.SupplyAirTemperature;
            var tempCH30 = AccessoriesView.dataContext.DuctAirCoolerType;
            var tempCH31 = CoolerView.dataContext.DuctAirCoolerInletTemp;
            var rhCH30 = CoolerView.dataContext.DuctAirCoolerInletRH;
            var tempHHH1 = HeaterView.dataContext.FluidType;
            var tempGRIN1 = HeaterView.dataContext.GlycolRatioWinter;
            var tempGROUT1 = CoolerView.dataContext.GlycolRatioSummer;
            var rotorIndex = RotorWaveHelper.GetRotorWave(MainParametersView.dataContext.RotorWave, MainParametersView.dataContext.RotorOptions);

            int.TryParse(tbx_pradinisOroKiekis.Text, out int oroKiekioStart);
            int.TryParse(tbx_galutinisOroKiekis.Text, out int oroKiekioEnd);
            int.TryParse(tbx_oroKiekioZingsnis.Text, out int oroKiekioStep);
            int.TryParse(tbx_pradinisPasipriesinimas.Text, out int pasipriesinimoStart);
            int.TryParse(tbx_galutinisPasipriesinimas.Text, out int pasipriesinimoEnd);
            int.TryParse(tbx_pasipriesinimoZingsnis.Text, out int pasipriesinimoStep);
            // A zero or negative step would keep the loops below from advancing and would divide
            // by zero in the array sizes.
            if (oroKiekioStep <= 0 || pasipriesinimoStep <= 0)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Žingsnis turi būti didesnis už nulį.");
                return;
            }

            int ii = 0;
            int jj = 1;
            int pasipriesinimas;
            string[,] resultArray = new string[(oroKiekioEnd / oroKiekioStep) + 1, ((pasipriesinimoEnd / pasipriesinimoStep) + 1)];
            // Sized from the end values alone, plus one header row or column and one more.
            // Example: an end of 1050 with a step of 100 gives 12 rows, and starting at 50 the
            // loop fills rows 1 to 11.
            resultForExcel = new double[(oroKiekioEnd / oroKiekioStep) + 2,(pasipriesinimoEnd / pasipriesinimoStep) + 2];

            rtx_result.Document.Blocks.Clear();
            // Padding so the pasipriesinimo headers line up over the value columns.
            rtx_result.AppendText("          ");

            for (pasipriesinimas = pasipriesinimoStart; pasipriesinimas <= pasipriesinimoEnd; pasipriesinimas = pasipriesinimas + pasipriesinimoStep)
            {
                rtx_result.AppendText(string.Format("{0:000}", pasipriesinimas) + ".  ");
                // Header values go into row 0 starting at column 1, so cell [0,0] stays 0.
                resultForExcel[0, jj] = pasipriesinimas;
                jj = jj + 1;
            }

            rtx_result.AppendText("         pasipriešinimas");

            try
            {
                // ConfigureAwait(true) keeps the continuation on the UI thread, which the rich
                // text box updates below rely on.
                LibInterface lib = await AhuListModel.GetLibAsync().ConfigureAwait(true);
                for (int i = oroKiekioStart; i <= oroKiekioEnd; i = i + oroKiekioStep)
                {
                    rtx_result.AppendText( "\r\n");
                    rtx_result.AppendText( string.Format("{0:0000}", i) + "  ");
                    int jj2 = 0;
                    // Column 0 of each data row holds the oroKiekio value; ii + 1 skips the header
                    // row.
                    resultForExcel[ii + 1, jj2] = i;
                    for (int j = pasipriesinimoStart; j <= pasipriesinimoEnd; j = j + pasipriesinimoStep)
                    {
                        // This search runs synchronously on the UI thread, once per grid cell,
                        // before the unit is recalculated.
                        string[] jsonArr = JsonConvert.DeserializeObject<string[]>(lib.Search(0, 0, 0, 0, 0, 0, 0, 0, rotorIndex, false, 0, MainParametersView.dataContext.SupplyFilterClass + 1, MainParametersView.dataContext.ExhaustFilterClass + 1, i, j, i, j, MainParametersView.dataContext.WinterIsUsed, i, j, i, j, false, 0, 0, true, false, 0, 0, 0, false));
                        bool errorHappened = false;
                        try
                        {
                            // Any exception from the calculation is caught and the cell is
                            // reported as 0, so one failing point does not stop the grid.
                            await AhuCalculationDataModel.CalculateAhuAsync(ahuID);
                        }
                        catch
                        {
                            errorHappened = true;
                        }

                        if (isSpi)
                        {
                            // Results are read from ProjectDetailsView.dataContext after the
                            // await. When ReportData is null, only the Excel cell is set to 0 and
                            // no text is appended for that cell.
                            if (ProjectDetailsView.dataContext.ReportData != null)
                            {
                                rtx_result.AppendText((errorHappened ? "0.00" : string.Format("{0:0.00}", Math.Round((ProjectDetailsView.dataContext.ReportData as AKompakt.Structures.RendanexSpecificData).SpiChart, 2))) + "  ");
                                resultForExcel[ii + 1, jj2 + 1] = errorHappened ? 0 : Math.Round((ProjectDetailsView.dataContext.ReportData as AKompakt.Structures.RendanexSpecificData).SpiChart, 2);
                            }
                            else
                            {
                                resultForExcel[ii + 1, jj2 + 1] = 0;
                            }
                        }
                        else
                        {
                            if (ProjectDetailsView.dataContext.CalculationUnitData != null)
                            {
                                // SFP mode reports the winter supply fan SFP, rounded to two
                                // decimals.
                                rtx_result.AppendText((errorHappened ? "0.00" : string.Format("{0:0.00}", Math.Round((ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanSfp), 2))) + "  ");
                                resultForExcel[ii + 1, jj2 + 1] = errorHappened ? 0 : Math.Round((ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanSfp), 2);
                            }
                            else
                            {
                                resultForExcel[ii + 1, jj2 + 1] = 0;
                            }
                        }
                        jj2++;
                    }
                    ii++;
                }
                rtx_result.AppendText("\r\n oro kiekis");
            }
            finally
            {
                // Runs even if getting the library or a search throws, so the cursor is always
                // restored and export is enabled for whatever part of resultForExcel was filled.
                Mouse.OverrideCursor = null;
                btn_GenerateExcel.IsEnabled = true;
            }
         }
    }
}
