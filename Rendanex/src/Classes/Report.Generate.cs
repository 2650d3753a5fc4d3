/*
 * Builds the printable selection report for one air handling unit from the static data contexts of
 * the project, main-parameter and unit-list views. GenerateReport first derives flags for seasons,
 * unit type, heaters, coolers, silencers and mixing point, then fills one WPF Table per section
 * with the writer helpers of this partial class. The unit chart is exported to a temporary XAML
 * file and read back as a Canvas. The FlowDocument is paginated and handed to PdfCreatingHelper,
 * whose file name ends up in pdfFileName. The call also changes shared state: ReportData's model
 * code and the on-screen plot model.
 */
using AKompakt.Enums;
using AKompakt.Helpers;
using AKompakt.Structures;
using Rendanex.Helpers;
using Rendanex.Views;
using DomRes;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps.Packaging;

namespace Rendanex.Classes
{
    static partial class Report
    {
        /// <summary>
        /// Builds the whole report as one FlowDocument, section by section, and passes it to the
        /// PDF helper to save and/or show. Every value is read from the static data contexts of
        /// ProjectDetailsView, MainParametersView and AhuListView, so those must be filled before
        /// this is called. A season's data objects (WinterVd/Hed/Hcd/PPU, SummerVd/Hed/Hcd/PPU) are
        /// read only when that season's flag is set. Tables are all built first and added to the
        /// document in a fixed order near the end.
        /// </summary>
        public static void GenerateReport(bool saveFile, bool showPdf)
        {
            // With no ReportData there is nothing to report, so no document, PDF or file name is
            // produced and pdfFileName keeps its previous value.
            if (ProjectDetailsView.dataContext.ReportData == null)
                return;

            #region Variables

            // "PR" is the winter working point and "VE" the summer one. Almost every winter/summer
            // column below is chosen or blanked on these two flags. When both are set,
            // single-value rows take the winter value.
            bool isTherePR = ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed;
            // If neither flag is set, every "isTherePR ? winter : summer" choice below still falls
            // to the summer objects. A report therefore always reads SummerVd when winter is off,
            // even when summer is off as well.
            bool isThereVE = ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.IsUsed;

            // The report language can differ from the UI language, so every label below is looked
            // up in this dictionary and not in the application resources. A missing key gives null
            // and ToString() then throws, so each key used must exist in every language file.
            repDict = new ResourceDictionary { Source = new System.Uri("pack://application:,,,/AKompakt;component/Resources/Languages/" + ProjectDetailsView.dataContext.ReportLanguage + ".xaml") };

            // True for the plate and the counterflow recuperator only. Together with isItFree it
            // turns on the dry temperature efficiency, energy recovery and condensation rows of
            // the heat exchanger section.
            bool isItRendanexRecuperator = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.PlateRecuperator || ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.ContraflowRecuperator;
            // Only the plain rotor. The rotor heat pump is a separate AhuType, so the rotor rows
            // below test both flags, while footnote E and the HxType row compare with
            // AhuType.Rotor directly.
            bool isItRotor = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rotor;
            // Free counts as counterflow here. The supply condensation cell is filled for both
            // Free and ContraflowRecuperator types.
            bool isItCounterflow = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.ContraflowRecuperator || ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Free;
            // Free is also part of isItCounterflow. On its own it adds Free units to the humidity
            // efficiency row and to the recuperator rows of the exchanger section.
            bool isItFree = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Free;
            // A unit without heat recovery leaves out the exhaust columns, the exhaust input rows,
            // the exchanger section, footnotes C and D and the extract and exhaust sound rows, and
            // its unit type prints as UVU.
            bool isItNoneHrs = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.NoneHeatRecovery;
            // Rotor heat pump units skip the category and HRS rows, the regulation block, the SPI
            // row and eco sticker, the set-point rows and the low-temperature warning. In return
            // they get the heat pump block inside the exchanger data.
            bool isItRotorHeatPump = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.RotorHeatPump;

            // Taken from the chosen heater option, not from the calculated coil type. Inside the
            // heater section it selects the water-side rows (air velocity and drop, water
            // temperatures, flow, glycol, connections and limits); otherwise only a maximum power
            // row is written.
            bool isHeaterWater = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.WaterHeater;

            // The duct-heater flag follows whichever season is active. It is cleared just below
            // when the duct changeover coil is used, so the two heater sections are never printed
            // together.
            bool isThereHcdisHeater = ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater));
            // The duct changeover flag is read from the winter data only, but it governs both
            // seasons. It picks the duct changeover selection block, the heater rows of the
            // technical specification, the summer set-point source and the annex item.
            bool isItDuctWaterHeater = ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.DuctChangeoverDHCW;
            if (isItDuctWaterHeater) isThereHcdisHeater = false;
            // DuctAirCoolerIsUsed is numeric and any non-zero value counts as a duct cooler here.
            // Which kind of cooler it is gets decided later, inside the cooler section.
            bool isItDuctCooler = ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed != 0;
            // This flag comes from the heater option, not from the calculated coil. It selects the
            // DX coil block built from WinterDX and SummerDX, keeps the ordinary heater block from
            // printing, and makes the summer set point read SummerDX.
            bool isItDuctHeater = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.DuctHeater;
            // SummerHcd can be null, so the hot-water check is guarded. A true value means the
            // summer coil works as a winter-style heater, and the summer heater columns are shown
            // only under that condition.
            bool isItPreheaterInWinterDuct = false;
            if (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd != null)
                isItPreheaterInWinterDuct = ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.HotWater;

            // A DuctCooler heater option removes the heater section entirely, even when a winter
            // working point exists.
            bool isThereHcdisHeaterOrPreheaterInWinter = ((isTherePR || (isThereVE && isItPreheaterInWinterDuct)) && ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuHeater != AhuHeater.DuctCooler);
            // NRVU units get the regulation tables, one-decimal acoustic values and no footnotes.
            // RVU units get the SPI row, eco sticker, working data and the recuperator warnings.
            // The two flags are tested independently of each other throughout.
            bool isItNrvu = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.NRVU;
            bool isItRvu = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.RVU;
            // If either active season reports PM motor power, the fan "usable power" row shows
            // electric power to the motor for both fans instead of fan shaft power.
            bool isThereControllerApp = (isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM > 0) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM > 0);

            // The silencer values are declared without initial values. The compiler accepts their
            // later use because both branches of the if below assign all twelve of them.
            string silencerTypeSupplyInlet;
            string silencerTypeSupplyOutlet;
            string silencerTypeExhaustInlet;
            string silencerTypeExhaustOutlet;
            double silencerSupplyInletPressure;
            double silencerSupplyOutletPressure;
            double silencerExhaustInletPressure;
            double silencerExhaustOutletPressure;

            // The accounting codes are printed only in the specification annex, in the code column
            // next to each fitted silencer.
            string silencerSupplyInletAccountingCode;
            string silencerSupplyOutletAccountingCode;
            string silencerExhaustInletAccountingCode;
            string silencerExhaustOutletAccountingCode;

            // Silencer data comes from the winter results when winter is used, otherwise from
            // summer. Silencers do not change between seasons, so one set is enough for both the
            // technical and the specification sections.
            if (isTherePR)
            {
                silencerTypeSupplyInlet = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerTypeSupplyInlet;
                silencerTypeSupplyOutlet = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerTypeSupplyOutlet;
                silencerTypeExhaustInlet = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerTypeExhaustInlet;
                silencerTypeExhaustOutlet = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerTypeExhaustOutlet;

                // The silencer pressures are passed to WriteSilencer in the selection data, one
                // call per position.
                silencerSupplyInletPressure = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerSupplyInletPressure;
                silencerSupplyOutletPressure = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerSupplyOutletPressure;
                silencerExhaustInletPressure = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerExhaustInletPressure;
                silencerExhaustOutletPressure = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerExhaustOutletPressure;

                silencerSupplyInletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerSupplyInletAccountingCode;
                silencerSupplyOutletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerSupplyOutletAccountingCode;
                silencerExhaustInletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerExhaustInletAccountingCode;
                silencerExhaustOutletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SilencerExhaustOutletAccountingCode;
            }
            else
            {
                // This branch is taken whenever winter is off, so SummerVd must be filled for
                // summer-only projects and is also read when neither season is active.
                silencerTypeSupplyInlet = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerTypeSupplyInlet;
                silencerTypeSupplyOutlet = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerTypeSupplyOutlet;
                silencerTypeExhaustInlet = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerTypeExhaustInlet;
                silencerTypeExhaustOutlet = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerTypeExhaustOutlet;

                silencerSupplyInletPressure = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerSupplyInletPressure;
                silencerSupplyOutletPressure = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerSupplyOutletPressure;
                silencerExhaustInletPressure = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerExhaustInletPressure;
                silencerExhaustOutletPressure = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerExhaustOutletPressure;

                silencerSupplyInletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerSupplyInletAccountingCode;
                silencerSupplyOutletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerSupplyOutletAccountingCode;
                silencerExhaustInletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerExhaustInletAccountingCode;
                silencerExhaustOutletAccountingCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SilencerExhaustOutletAccountingCode;
            }


            // An empty type string means no silencer at that position. Any one non-empty type
            // turns on the warning text, the accessories line, the silencer table and the
            // specification row.
            bool isSilencers = (silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "" || silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "");

            // Both electric-heater flags stay false when their coil object is null. Either one
            // being true removes the water mixing point and lets the heater block print even when
            // a duct changeover is present.
            bool isSummerElectricHeater = false;
            bool isWinterElectricHeater = false;
            // An empty newCoilCode makes the heater heading fall back to the coil nomenclature
            // later on.
            string newCoilCode = "";
            // Summer is read first and winter second, so when both coils have a product code the
            // winter code wins.
            if (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd != null)
            {
                isSummerElectricHeater = ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.ElectricalHeater;
                // Only a null code is skipped, so an empty product code still overwrites an
                // earlier value.
                if (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.CoilData.ProductCode != null)
                    newCoilCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.CoilData.ProductCode;
            }
            if (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd != null)
            {
                // This flag does not look at isTherePR, so a winter electric coil counts even in a
                // summer-only report.
                isWinterElectricHeater = ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.ElectricalHeater;
                if (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.CoilData.ProductCode != null)
                    newCoilCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.CoilData.ProductCode;
            }

            // This code names the duct changeover coil in its selection heading and in the annex
            // row. It stays empty when neither changeover object has a product code.
            string newCoilCodeDHCW = "";
            // Same order as above: a winter duct changeover code overrides the summer one.
            if (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW != null)
            {
                if (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ProductCode != null)
                    newCoilCodeDHCW = ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ProductCode;
            }
            if (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW != null)
            {
                if (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ProductCode != null)
                    newCoilCodeDHCW = ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ProductCode;
            }

            // The valve type is stored as an integer in the winter data and cast to the enum. It
            // applies to both seasons' mixing points.
            AhuValveType ppuValveType = (AhuValveType)ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.PPUvalveType;
            // Electric heaters have no water mixing point, so either season being electric turns
            // the mixing-point section off.
            bool isThereHcdisHeaterCooler = !isWinterElectricHeater && !isSummerElectricHeater && ppuValveType != AhuValveType.None && isThereHcdisHeaterOrPreheaterInWinter;
            // It stays false when the mixing point section is off. That also keeps the mixing
            // point out of the accessories list and out of the annex.
            bool isThereValveOrPump = false;
            // The lookup runs only when a mixing point can exist at all, so WinterPPU and
            // SummerPPU are not touched for electric or valve-less units.
            if (isThereHcdisHeaterCooler)
            {
                // A three-way valve counts as present when its Valve is not null; other types
                // count as present when the pump code is not null. Summer PPU is checked only when
                // there is no winter working point and the summer coil is hot water. If nothing is
                // found, the mixing section prints "cannot be calculated" instead of values.
                isThereValveOrPump = (ppuValveType == AhuValveType.ThreeWay && ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.Valve != null) || (isThereVE && isItPreheaterInWinterDuct && !isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.Valve != null))) || (ppuValveType != AhuValveType.ThreeWay && ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PumpFullCode != null) || (isThereVE && isItPreheaterInWinterDuct && !isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PumpFullCode != null)));
            }
            #endregion

            // These locals are reused. tableRow holds the specification row that carries the eco
            // sticker first, and later the chart row of the plot table.
            Paragraph sketchParagraph;
            InlineUIContainer sketchContainer;
            object sketchResource;
            System.Windows.Controls.Image sketchImage;
            TableRow tableRow;

            // The XPS package lives only in memory under a fixed pack URI. Any package left
            // registered under that URI from an earlier report is removed first, because
            // AddPackage throws on a duplicate URI.
            MemoryStream xpsMemoryStream = new MemoryStream();
            // FileMode.Create on a new MemoryStream gives an empty, writable package that is never
            // written to disk.
            Package xpsPackage = Package.Open(xpsMemoryStream, FileMode.Create, FileAccess.ReadWrite);
            // Because the URI is fixed, only one report package can be registered in the
            // PackageStore at a time.
            System.Uri packageUri = new System.Uri("pack://InMemoryDocument.xps");
            try
            {
                PackageStore.RemovePackage(packageUri);
            }
            catch (Exception)
            {
                throw;
            }
            // Registering the package lets the XpsDocument below open it through the pack URI
            // string.
            PackageStore.AddPackage(packageUri, xpsPackage);
            // The package, document and stream are closed after the paginator is built, near the
            // end. The report content itself is the FlowDocument, not this package.
            XpsDocument xpsDocument = new XpsDocument(xpsPackage, CompressionOption.Fast, packageUri.AbsoluteUri);

            XpsDocument.CreateXpsDocumentWriter(xpsDocument);

            // 793.70 x 1122.52 device-independent units at 96 per inch is an A4 page: 210 mm /
            // 25.4 x 96 = 793.7.
            FlowDocument document = new FlowDocument
            {
                PageWidth = 793.7007874015748,
                PageHeight = 1122.51968503937
            };
            // One column as wide as the page stops the FlowDocument from splitting text into
            // several columns.
            document.ColumnWidth = document.PageWidth;
            // With 67.2 on each side, the usable width is 793.7 - 134.4 = 659.3. The main table's
            // single 655 column and the other column sets (up to 660) are sized to that width. The
            // 130 top margin leaves room above the content.
            document.PagePadding = new Thickness(LEFT_SIDE_EDGE, 130, LEFT_SIDE_EDGE, 74);

            // All header rows, the model code, the sketch and the footnotes go into this
            // single-column table, which is always the first block of the document.
            Table tableMain = GenerateTable(5, new int[] { 655 });

            // The date is formatted by ToShortDateString with the current culture, not in the
            // report language.
            WriteTextOneColumn(tableMain, repDict["ResultsDate"].ToString(), ProjectDetailsView.dataContext.Date.ToShortDateString(), false, false, false);
            // The non-short-circuit & evaluates both sides. That still works here, because
            // comparing a null string with "" does not throw.
            if ((ProjectDetailsView.dataContext.Number != null) & (ProjectDetailsView.dataContext.Number != ""))
            {
                string commandToSelect = "ResultsOrderNo";
                // The label follows the number type: 0 order, 1 inquiry, 2 offer. Any other value
                // keeps the order label.
                switch (ProjectDetailsView.dataContext.OrderInquiryOfferNo)
                {
                    case 0:
                        commandToSelect = "ResultsOrderNo";
                        break;
                    case 1:
                        commandToSelect = "ResultsInquiryNo";
                        break;
                    case 2:
                        commandToSelect = "ResultsOfferNo";
                        break;
                }
                // The number is printed unchanged; only its label depends on OrderInquiryOfferNo.
                WriteTextOneColumn(tableMain, repDict[commandToSelect].ToString(), ProjectDetailsView.dataContext.Number, false, false, false);
            }
            // Customer, project, working place, worked-out-by and notes follow the same rule: a
            // null or empty value adds no row, so the header lists only what was filled in.
            if ((ProjectDetailsView.dataContext.Customer != null) & (ProjectDetailsView.dataContext.Customer != ""))
            {
                WriteTextOneColumn(tableMain, repDict["ResultsCustomer"].ToString(), ProjectDetailsView.dataContext.Customer, false, false, false);
            }
            if ((ProjectDetailsView.dataContext.Project != null) & (ProjectDetailsView.dataContext.Project != ""))
            {
                WriteTextOneColumn(tableMain, repDict["ResultsProject"].ToString(), ProjectDetailsView.dataContext.Project, false, false, false);
            }
            if ((ProjectDetailsView.dataContext.WorkingPlace != null) & (ProjectDetailsView.dataContext.WorkingPlace != ""))
            {
                WriteTextOneColumn(tableMain, repDict["ResultsWorkingPlace"].ToString(), ProjectDetailsView.dataContext.WorkingPlace, false, false, false);
            }
            if ((ProjectDetailsView.dataContext.WorkedOut != null) & (ProjectDetailsView.dataContext.WorkedOut != ""))
            {
                WriteTextOneColumn(tableMain, repDict["ResultsWorkedOut"].ToString(), ProjectDetailsView.dataContext.WorkedOut, false, false, false);
            }
            if ((ProjectDetailsView.dataContext.Notes != null) & (ProjectDetailsView.dataContext.Notes != ""))
            {
                // The notes label uses the key "repNotes", not one of the "Results…" keys above.
                WriteTextOneColumn(tableMain, repDict["repNotes"].ToString(), ProjectDetailsView.dataContext.Notes, false, false, false);
            }

            // Spacing between the project details and the unit model heading.
            EmptyRow(tableMain, 1);

            WriteTextOneColumn(tableMain, repDict["repAirHandlingUnitModel"].ToString(), "", false, false, false);

            // For rotor heat pump units, the model code is changed in ReportData itself, not only
            // in the report. The changed code is also used later as the PDF name. A second run
            // finds nothing left to replace.
            if (isItRotorHeatPump)
                ProjectDetailsView.dataContext.ReportData.AhuCode = ProjectDetailsView.dataContext.ReportData.AhuCode.Replace("RENDANEX", "VERSO");

            // This is written after the possible model-code change above, so the heading, footnote
            // F, the regulation model row and the PDF name all see the same code.
            WriteTextOneColumn(tableMain, ProjectDetailsView.dataContext.ReportData.AhuCode, "", true, false, false);

            // The search description is shown in brackets under the model code, and only when it
            // is neither null nor empty.
            if (!String.IsNullOrEmpty(ProjectDetailsView.dataContext.SearchData.Description))
            {
                WriteTextOneColumn(tableMain, "(" + ProjectDetailsView.dataContext.SearchData.Description + ")", "", false, false, true);
            }

            string sketchPath = ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.Sketch;
            if (sketchPath != "")
            {
                // A centred paragraph with no margin places the sketch in the middle of the 655
                // column.
                sketchParagraph = new Paragraph() { Margin = new Thickness(0), TextAlignment = System.Windows.TextAlignment.Center };
                sketchContainer = new InlineUIContainer();
                // The sketch resource can load as a DrawingImage or as a Viewbox. Only these two
                // shapes are handled, and any other type fails in the Viewbox cast.
                sketchResource = XamlReader.Load(new System.Xml.XmlTextReader(DomRes.Resources.GetResource(sketchPath)));

                // The test compares exact types. Any other resource type, including a type derived
                // from DrawingImage, takes the Viewbox branch.
                if (sketchResource.GetType() == typeof(System.Windows.Media.DrawingImage))
                {
                    sketchImage = new System.Windows.Controls.Image() { Source = (DrawingImage)sketchResource };
                    // Vertical units are limited by height (420) so the tall sketch stays on the
                    // first page. Other versions are limited to the 655 column width.
                    if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
                        sketchImage.Height = 420;
                    else
                        sketchImage.Width = 655;
                    sketchContainer.Child = sketchImage;
                }
                else
                {
                    // Viewbox resources get the same size rule as images: 420 high for vertical
                    // units, 655 wide for the others.
                    if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
                        (sketchResource as Viewbox).Height = 420;
                    else
                        (sketchResource as Viewbox).Width = 655;
                    sketchContainer.Child = (Viewbox)sketchResource;
                }

                sketchParagraph.Inlines.Add(sketchContainer);
                // The row is appended and then fetched back as the last row, so the sketch lands
                // after the header rows. Its single cell fills the one main column.
                tableMain.RowGroups[0].Rows.Add(new System.Windows.Documents.TableRow());
                TableRow sketchRow = tableMain.RowGroups[0].Rows[tableMain.RowGroups[0].Rows.Count - 1];
                sketchRow.Cells.Add(new System.Windows.Documents.TableCell(sketchParagraph));
            }

            // The footnotes are printed only for non-NRVU units. The first matching warning is
            // shown, and each has a variant for when silencers are fitted.
            if (!isItNrvu)
            {
                // This first warning needs both a duct cooler and a duct heater coil in an active
                // season. The season flags short-circuit the HeaterCoolerType reads, so WinterHcd
                // is read only with winter and SummerHcd only with summer.
                if (isItDuctCooler && ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater)))
                    WriteTextOneColumn(tableMain, "* " + repDict[isSilencers ? "dhDcwSlopWarning" : "dhDcwWarning"].ToString(), "", false, true, false);
                else if (isItDuctCooler)
                    WriteTextOneColumn(tableMain, "* " + repDict[isSilencers ? "dcwSlopWarning" : "dcwWarning"].ToString(), "", false, true, false);
                else if ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.DuctHeater))
                    WriteTextOneColumn(tableMain, "* " + repDict[isSilencers ? "dhSlopWarning" : "dhWarning"].ToString(), "", false, true, false);
                else if (isSilencers)
                    WriteTextOneColumn(tableMain, "* " + repDict["slopWarning"].ToString(), "", false, true, false);

                // Footnotes A and B are printed for every non-NRVU unit.
                WriteTextOneColumn(tableMain, repDict["repA"].ToString(), "", false, true, false);
                WriteTextOneColumn(tableMain, repDict["repB"].ToString(), "", false, true, false);
                // Footnotes C and D are left out for units without heat recovery.
                if (!isItNoneHrs)
                {
                    WriteTextOneColumn(tableMain, repDict["repC"].ToString(), "", false, true, false);
                    WriteTextOneColumn(tableMain, repDict["repD"].ToString(), "", false, true, false);
                }
                // isItRvu combined with the Rotor type check adds footnote E only for residential
                // rotor units. Rotor heat pump is a different type and does not get it.
                if (isItRvu && ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rotor)
                    WriteTextOneColumn(tableMain, repDict["repE"].ToString(), "", false, true, false);
                // Footnote F depends on the model code text, so it follows the code after the
                // VERSO replacement above.
                if (ProjectDetailsView.dataContext.ReportData.AhuCode.Contains("RENDANEX-R-200") || ProjectDetailsView.dataContext.ReportData.AhuCode.Contains("RENDANEX-R-190"))
                    WriteTextOneColumn(tableMain, repDict["repF"].ToString(), "", false, true, false);

            }

            Table tableEconomicalData = new Table();
            Table tableEconomicalSpecific = new Table();
            Table tableEconomicalAcoustic = new Table();
            // The regulation block is built only for NRVU non-heat-pump units and added to the
            // document only when isItNrvu is true. The three tables are created empty above so the
            // later Blocks.Add never receives null.
            if (isItNrvu && !isItRotorHeatPump)
            {
                // Columns of 300 and 205 plus a zero-width third make a 505-wide label and value
                // layout, the same total as the acoustic table below (210 + 90 + 205).
                tableEconomicalData = GenerateTable(0, new int[] { 300, 205, 0 });
                EmptyRow(tableEconomicalData, 2);
                // The title and every label in this regulation block are fixed English strings,
                // not repDict entries, so they stay English in every report language.
                WriteTextOneColumn(tableEconomicalData, "(EU) NO 1253/2014 DATA", "", true, false, false);
                EmptyRow(tableEconomicalData, 1);
                WriteText(tableEconomicalData, "Trademark", ProjectDetailsView.dataContext.ReportData.Trademark, "", "", "", "", false, false, false, false);
                // The model written here is AhuCode after the possible model-code change at the
                // top.
                WriteText(tableEconomicalData, "Model", ProjectDetailsView.dataContext.ReportData.AhuCode, "", "", "", "", false, false, false, false);
                WriteText(tableEconomicalData, "Typology", (ProjectDetailsView.dataContext.ReportData.Typology).Description(), "", "", "", "", false, false, false, false);
                // Typology, drive type and HRS type are enum values printed through their
                // Description() text.
                WriteText(tableEconomicalData, "Drive type", (ProjectDetailsView.dataContext.ReportData.DriveType).Description(), "", "", "", "", false, false, false, false);
                // These casts assume ReportData is KompaktSpecificData for NRVU units. Any other
                // type gives null and the property access throws.
                WriteText(tableEconomicalData, "HRS type", ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).KompHrsType).Description(), "", "", "", "", false, false, false, false);
                // Six columns: a 210 label, then 90 each for unit, winter supply, winter exhaust,
                // summer supply and summer exhaust; 210 + 5 × 90 = 660.
                tableEconomicalSpecific = GenerateTable(0, new int[] { 210, 90, 90, 90, 90, 90 });
                EmptyRow(tableEconomicalSpecific, 1);
                // The six-column writer receives the season flags and the none-HRS flag, so it
                // decides which columns are shown.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "", "", "Winter", "", "Summer", "", isTherePR, isThereVE, isItNoneHrs);
                // The second header row names the supply and exhaust columns under each season.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "", "", "Supply", "Exhaust", "Supply", "Exhaust", isTherePR, isThereVE, isItNoneHrs);
                // Thermal efficiency fills only the supply column of each season. Without heat
                // recovery the text "Not applicable" replaces the number.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Thermal efficiency", PERCENT,
                        isItNoneHrs ? "Not applicable" : ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).ThermalEfficiencyWinter).RoundAndFormat(),
                        "",
                        isItNoneHrs ? "Not applicable" : ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).ThermalEfficiencySummer).RoundAndFormat(),
                        "", isTherePR, isThereVE, isItNoneHrs);
                // Nominal flow rates are given per stream, with two decimals, in m³/s.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Nominal flowrate", M3_S,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalFlowRateWinterSupply).RoundAndFormat(2),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalFlowRateWinterExhaust).RoundAndFormat(2),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalFlowRateSummerSupply).RoundAndFormat(2),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalFlowRateSummerExhaust).RoundAndFormat(2),
                    isTherePR, isThereVE, isItNoneHrs);
                // Electric power input is a single value per season, so only the supply column is
                // filled, with three decimals in kW.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Effective electric power input", KW,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).EffectElPowerInputWinter).RoundAndFormat(3),
                    "",
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).EffectElPowerInputSummer).RoundAndFormat(3),
                     "", isTherePR, isThereVE, isItNoneHrs);
                // SFPint and its 2018 limit are whole W/(m³/s) values, one per season, so the two
                // rows can be compared directly.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "SFPint", W_M3_S,
                   ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).SfPintWinter).RoundAndFormat(0),
                   "",
                   ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).SfPintSummer).RoundAndFormat(0),
                   "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "SFPintLimit2018", W_M3_S,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).SfPintlimitWinter2018).RoundAndFormat(0),
                    "",
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).SfPintlimitSummer2018).RoundAndFormat(0),
                    "", isTherePR, isThereVE, isItNoneHrs);
                // Face velocity is one value per season with two decimals.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Face velocity", M_S,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FaceVelocityWinter).RoundAndFormat(2),
                    "",
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FaceVelocitySummer).RoundAndFormat(2),
                    "", isTherePR, isThereVE, isItNoneHrs);
                // External pressures are given per stream and rounded to whole pascals.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Nominal external pressure", PA,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalExtPressWinterSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalExtPressWinterExhaust).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalExtPressSummerSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NominalExtPressSummerExhaust).RoundAndFormat(0),
                    isTherePR, isThereVE, isItNoneHrs);
                // The internal drops are split into ventilation and non-ventilation components,
                // each given per stream in whole pascals.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Internal pressure drop of ventilation components", PA,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).VentComponentPdWinterSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).VentComponentPdWinterExhaust).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).VentComponentPdSummerSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).VentComponentPdSummerExhaust).RoundAndFormat(0),
                    isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Internal pressure drop of non ventilation components", PA,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NonVentComponentPdWinterSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NonVentComponentPdWinterExhaust).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NonVentComponentPdSummerSupply).RoundAndFormat(0),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).NonVentComponentPdSummerExhaust).RoundAndFormat(0),
                    isTherePR, isThereVE, isItNoneHrs);
                // Fan static efficiency is given per stream; RoundAndFormat is called without a
                // precision argument here.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Fans static efficiency", PERCENT,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FansStaticEfficiencyWinterSupply).RoundAndFormat(),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FansStaticEfficiencyWinterExhaust).RoundAndFormat(),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FansStaticEfficiencySummerSupply).RoundAndFormat(),
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FansStaticEfficiencySummerExhaust).RoundAndFormat(),
                    isTherePR, isThereVE, isItNoneHrs);
                // Casing sound power is a whole dB(A) value per season.
                WriteTextWinterSummerSixColumns(tableEconomicalSpecific, "Casing sound power level", DBA,
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).CasingLwaWinter).RoundAndFormat(0),
                    "",
                    ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).CasingLwaSummer).RoundAndFormat(0),
                    "", isTherePR, isThereVE, isItNoneHrs);
                tableEconomicalAcoustic = GenerateTable(0, new int[] { 210, 90, 205 });
                // External leakage is always printed, with one decimal.
                WriteText(tableEconomicalAcoustic, "Maximum external leakage", PERCENT, (ProjectDetailsView.dataContext.ReportData.MaxExternalLeakage).RoundAndFormat(1), "", "", "", false, false, false, false);
                // Leakage between the air streams has no meaning without a heat exchanger. For
                // rotors it is labelled carry over.
                if (!isItNoneHrs)
                    WriteText(tableEconomicalAcoustic, isItRotor ? "Carry over" : "Maximum internal leakage", PERCENT, (ProjectDetailsView.dataContext.ReportData.MaxInternalLeakage).RoundAndFormat(1), "", "", "", false, false, false, false);
                // FilterEnergy is printed exactly as stored, without rounding.
                WriteText(tableEconomicalAcoustic, "Energy classification of filters", "", ((ProjectDetailsView.dataContext.ReportData as KompaktSpecificData).FilterEnergy), "", "", "", false, false, false, false);
                // The stored address gets the https scheme put in front of it.
                WriteText(tableEconomicalAcoustic, "Internet address", "", "https://" + ProjectDetailsView.dataContext.ReportData.InternetAddress, "", "", "", false, false, false, false);
            }
            // 300 + 90 + 115 + 15 + 140 = 660. The last column, index 4, is the one that receives
            // the eco sticker for RVU units.
            Table tableTechnicalSpecification = GenerateTable(0, new int[] { 300, 90, 115, 15, 140 });
            EmptyRow(tableTechnicalSpecification, 2);
            // Section headings are uppercased in code, so the dictionary entries can stay in
            // normal case.
            WriteTextOneColumn(tableTechnicalSpecification, repDict["repTechnicalSpecification"].ToString().ToUpper(), "", true, false, false);
            EmptyRow(tableTechnicalSpecification, 1);

            // selectCommand is one shared variable for the HRS type, version, inspection side,
            // motor and heater section labels. Each lookup reads whatever value the variable was
            // last given.
            string selectCommand = "";
            // Category, HRS type and exchanger type are skipped for rotor heat pumps. Those units
            // get their own heat pump section instead.
            if (!isItRotorHeatPump)
            {
                // Any class other than RVU prints the NRVU label.
                WriteText(tableTechnicalSpecification, repDict["repUnitCategory"].ToString(), "", ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.RVU ? repDict["repRVU"].ToString() : repDict["repNRVU"].ToString(), "", "", "", false, false, false, false);
                // BVU for units with heat recovery, UVU for units without.
                WriteText(tableTechnicalSpecification, repDict["repUnitType"].ToString(), "", isItNoneHrs ? "UVU" : "BVU", "", "", "", false, false, false, false);

                // selectCommand has no default case. An unlisted AhuType leaves "", and the
                // dictionary lookup then fails.
                switch (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType)
                {
                    case AhuType.NoneHeatRecovery:
                        selectCommand = "TypeSelectNone";
                        break;
                    case AhuType.RotorHeatPump:
                        selectCommand = "repRotorHeatExchanger";
                        break;
                    case AhuType.Rotor:
                        selectCommand = "repRotorHeatExchanger";
                        break;
                    case AhuType.PlateRecuperator:
                        selectCommand = "repPlateHeatExchanger";
                        break;
                    case AhuType.ContraflowRecuperator:
                    case AhuType.Free:
                        selectCommand = "repContorFlowHeatExchanger";
                        break;
                }

                // The HRS type key is the one the switch above chose.
                WriteText(tableTechnicalSpecification, repDict["repTypeOfHRS"].ToString(), "", repDict[selectCommand].ToString(), "", "", "", false, false, false, false);

                // Only rotor and counterflow-type units get the HxType row; plate recuperators and
                // units without heat recovery have none.
                if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rotor)
                {
                    // The rotor and counterflow option values from the main parameters view choose
                    // the label: 0 is condensation, anything else is enthalpy.
                    string hxTypeCommand = MainParametersView.dataContext.RotorOptions == 0 ? "MainParCfCondensation" : "MainParCfEnthalpy";
                    WriteText(tableTechnicalSpecification, repDict["HxType"].ToString(), "", repDict[hxTypeCommand].ToString(), "", "", "", false, false, false, false);
                }
                else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.ContraflowRecuperator || ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Free)
                {
                    // Counterflow and Free share the counterflow option value.
                    string hxTypeCommand = MainParametersView.dataContext.CounterflowOptions == 0 ? "MainParCfCondensation" : "MainParCfEnthalpy";
                    WriteText(tableTechnicalSpecification, repDict["HxType"].ToString(), "", repDict[hxTypeCommand].ToString(), "", "", "", false, false, false, false);
                }
            }
            // Panel thickness and mass are printed with ToString, unrounded and in the current
            // culture.
            WriteText(tableTechnicalSpecification, repDict["repAhuPanelThickness"].ToString(), MM, (ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.PanelThickness).ToString(), "", "", "", false, false, false, false);
            // Dimensions, duct connection, voltage and colour are stored strings and are printed
            // as they are.
            WriteText(tableTechnicalSpecification, repDict["repDimensions"].ToString() + " bxhxl", MM, ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.Dimensions, "", "", "", false, false, false, false);
            WriteText(tableTechnicalSpecification, repDict["repDuctConnection"].ToString(), MM, ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.DuctConnection, "", "", "", false, false, false, false);
            string filterDimensions;
            // One dimension is shown when supply and exhaust filters match; otherwise "supply /
            // exhaust".
            filterDimensions = (ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterDimensionsSupply == ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterDimensionsExhaust) ? ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterDimensionsSupply : ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterDimensionsSupply + " / " + ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterDimensionsExhaust;

            WriteText(tableTechnicalSpecification, repDict["repFilterDimensions"].ToString() + " bxhxl", MM, filterDimensions, "", "", "", false, false, false, false);
            WriteText(tableTechnicalSpecification, repDict["repAhuMass"].ToString(), KG, (ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.Mass).ToString(), "", "", "", false, false, false, false);
            // Maximum current uses one decimal with DecimalDisplay.Fixed.
            WriteText(tableTechnicalSpecification, repDict["repAhuMaxCurrent"].ToString(), A, (ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.MaxCurrent).RoundAndFormat(1, null, DecimalDisplay.Fixed), "", "", "", false, false, false, false);
            WriteText(tableTechnicalSpecification, repDict["repAhuSupplyVoltage"].ToString(), V, ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.SupplyVoltage, "", "", "", false, false, false, false);
            WriteText(tableTechnicalSpecification, repDict["repColor"].ToString(), "", ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.Color, "", "", "", false, false, false, false);
            // selectCommand is reused from the HRS block. An unmatched version or side therefore
            // keeps the earlier key and prints that text.
            if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Horizontal)
                selectCommand = "repHorizontal";
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
                selectCommand = "repVertical";
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.FalseCeil)
                selectCommand = "repFalseCeil";
            WriteText(tableTechnicalSpecification, repDict["repAhuVersion"].ToString(), "", repDict[selectCommand].ToString(), "", "", "", false, false, false, false);
            if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.Left)
                selectCommand = "repLeftInspSide";
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.Right)
                selectCommand = "repRightInspSide";
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.None)
                selectCommand = "repNoneInspSide";
            WriteText(tableTechnicalSpecification, repDict["repAhuInspSide"].ToString(), "", repDict[selectCommand].ToString(), "", "", "", false, false, false, false);

            // The checks are in priority order. The duct changeover takes precedence over the duct
            // heater, which in turn takes precedence over the plain heater option. In both of the
            // first two cases the built-in heater is reported as electric.
            if (isItDuctWaterHeater)
            {
                // With a duct changeover, the unit heater row says electric and the water coil
                // appears in a second row as the duct changeover accessory.
                WriteText(tableTechnicalSpecification, repDict["repAhuHeater"].ToString(), "", repDict["repElectricHeater"].ToString(), "", "", "", false, false, false, false);
                WriteText(tableTechnicalSpecification, repDict["AccessoriesDuctChangeover"].ToString(), "", repDict["repWaterHeater"].ToString(), "", "", "", false, false, false, false);
            }
            else if (isThereHcdisHeater)
            {
                // The duct heater case lists the water coil under the "ductheater" label instead.
                WriteText(tableTechnicalSpecification, repDict["repAhuHeater"].ToString(), "", repDict["repElectricHeater"].ToString(), "", "", "", false, false, false, false);
                WriteText(tableTechnicalSpecification, repDict["ductheater"].ToString(), "", repDict["repWaterHeater"].ToString(), "", "", "", false, false, false, false);
            }
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.ElectricHeater)
            {
                // Without a duct coil the plain heater option decides the row. Any other AhuHeater
                // value writes no heater row at all.
                WriteText(tableTechnicalSpecification, repDict["repAhuHeater"].ToString(), "", repDict["repElectricHeater"].ToString(), "", "", "", false, false, false, false);
            }
            else if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.WaterHeater)
            {
                WriteText(tableTechnicalSpecification, repDict["repAhuHeater"].ToString(), "", repDict["repWaterHeater"].ToString(), "", "", "", false, false, false, false);
            }
            // An AhuMotor value without a case keeps the previous selectCommand.
            switch (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuMotor)
            {
                case AhuMotor.ECmotor:
                    selectCommand = "repECmotor";
                    break;
                case AhuMotor.ACmotor:
                    selectCommand = "repACmotor";
                    break;
                case AhuMotor.PMmotor:
                    selectCommand = "repPMmotor";
                    break;
            }
            WriteText(tableTechnicalSpecification, repDict["repAhuMotorType"].ToString(), "", repDict[selectCommand].ToString(), "", "", "", false, false, false, false);
            // The controller row shows the Description text of the controller enum value.
            WriteText(tableTechnicalSpecification, repDict["repAhuController"].ToString(), "", ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuController.Description(), "", "", "", false, false, false, false);
            if (isItRvu && !isItRotorHeatPump)
            {
                // This cast assumes ReportData is RendanexSpecificData for RVU units.
                WriteText(tableTechnicalSpecification, repDict["EcoSpi"].ToString(), W_M3_H, ((ProjectDetailsView.dataContext.ReportData as RendanexSpecificData).Spi).RoundAndFormat(2, null, DecimalDisplay.Fixed), "", "", "", false, false, false, false);
            }
            // Five empty cells are added to the first row, and cell 4 then spans every row added
            // so far. This puts the eco sticker at the right of the specification. It must run
            // after all spec rows are written, because rows added later are not covered by the
            // span.
            if (isItRvu && !isItRotorHeatPump)
            {
                // A new helper is created for each report; it draws the sticker from ReportData
                // and the heat-recovery flag.
                var ecoSticker = new EcoStickerHelper();
                // Row 0 is the first row written to the specification table, before its heading,
                // so the span starts at the top of the section.
                tableRow = tableTechnicalSpecification.RowGroups[0].Rows[0];
                for (byte i = 0; i < 5; i++)
                {
                    tableRow.Cells.Add(new TableCell());
                }

                // The sticker goes into the fifth cell, which falls in the 140-wide last column.
                tableRow.Cells[4].Blocks.Add(ecoSticker.GenerateEcoSticker(ProjectDetailsView.dataContext.ReportData, isItNoneHrs, true, false));
                tableRow.Cells[4].RowSpan = tableTechnicalSpecification.RowGroups[0].Rows.Count;
            }
            // The accessories list needs silencers, or a mixing point with a valve or pump found.
            // The mixing point section of the selection data, by contrast, prints a "cannot be
            // calculated" line even without one.
            if (isSilencers || (isThereHcdisHeaterCooler && isThereValveOrPump))
            {
                EmptyRow(tableTechnicalSpecification, 1);
                WriteText(tableTechnicalSpecification, repDict["MainAccessories"].ToString(), "", "", "", "", "", false, true, false, false);
                // Sound absorbers get a single line, no matter how many positions are fitted.
                if (isSilencers) WriteText(tableTechnicalSpecification, repDict["AccessoriesSoundAbsorbers"].ToString(), "", "", "", "", "", false, false, false, false);
                if (isThereHcdisHeaterCooler)
                {
                    // The mapping here is crossed: ThreeWay prints the "AccessoriesTwoWay" label
                    // and ValveAndPump prints "AccessoriesThreeWay". Other valve types print
                    // nothing.
                    switch (ppuValveType)
                    {
                        case AhuValveType.ThreeWay:
                            WriteText(tableTechnicalSpecification, repDict["AccessoriesTwoWay"].ToString(), "", "", "", "", "", false, false, false, false);
                            break;
                        case AhuValveType.ValveAndPump:
                            WriteText(tableTechnicalSpecification, repDict["AccessoriesThreeWay"].ToString(), "", "", "", "", "", false, false, false, false);
                            break;
                    }
                }
            }
            // This uses the same six-column grid as the selection table: 210 + 5 × 90 = 660.
            Table tableInputData = GenerateTable(0, new int[] { 210, 90, 90, 90, 90, 90 });
            EmptyRow(tableInputData, 3);
            WriteTextOneColumn(tableInputData, repDict["repInputData"].ToString().ToUpper(), "", true, false, false);
            EmptyRow(tableInputData, 1);
            // The input section lists supply flow and pressure first, then the exhaust, then the
            // outdoor conditions of each active season.
            WriteText(tableInputData, repDict["repSupply"].ToString(), "", "", "", "", "", false, false, false, false);
            // Input flow and pressure are written with the current culture and no rounding, so
            // they appear exactly as they were entered.
            WriteText(tableInputData, repDict["repNominalFlowRate"].ToString(), M3_H, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow).ToString(CultureInfo.CurrentCulture) : (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow).ToString(CultureInfo.CurrentCulture), "", "", "", false, false, false, false);
            WriteText(tableInputData, repDict["repNominalExternalPressure"].ToString() + " (ΔPs, ext.)", PA, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress).ToString(CultureInfo.CurrentCulture) : (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress).ToString(CultureInfo.CurrentCulture), "", "", "", false, false, false, false);
            EmptyRow(tableInputData, 1);
            // Units without heat recovery have no exhaust input rows.
            if (!isItNoneHrs)
            {
                WriteText(tableInputData, repDict["repExhaust"].ToString(), "", "", "", "", "", false, false, false, false);
                WriteText(tableInputData, repDict["repNominalFlowRate"].ToString(), M3_H, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow).ToString(CultureInfo.CurrentCulture) : (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow).ToString(CultureInfo.CurrentCulture), "", "", "", false, false, false, false);
                WriteText(tableInputData, repDict["repNominalExternalPressure"].ToString() + " (ΔPs, ext.)", PA, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress).ToString(CultureInfo.CurrentCulture) : (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress).ToString(CultureInfo.CurrentCulture), "", "", "", false, false, false, false);
                EmptyRow(tableInputData, 1);
            }
            // The meteorological heading is always written; the season blocks below follow only
            // for active seasons.
            WriteText(tableInputData, repDict["MainParMeteoData"].ToString(), "", "", "", "", "", false, false, false, false);

            if (isTherePR)
            {
                WriteText(tableInputData, repDict["GeneralWinter"].ToString(), "", "", "", "", "", false, false, false, false);
                // Below -30 °C the value is marked with "*". The matching warning row is added
                // further down.
                if (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp < -30)
                    WriteText(tableInputData, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp).RoundAndFormat() + "*", "", "", "", false, false, false, false);
                else
                {
                    // Example: -32 °C gets "*" appended, while exactly -30 °C does not, because
                    // the test is strictly below -30.
                    WriteText(tableInputData, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp).RoundAndFormat(), "", "", "", false, false, false, false);
                }
                WriteText(tableInputData, repDict["repOutdoorReativeHumidity"].ToString(), PERCENT, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorRh).RoundAndFormat(), "", "", "", false, false, false, false);
                EmptyRow(tableInputData, 1);
            }
            if (isThereVE)
            {
                // Summer has no low-temperature mark.
                WriteText(tableInputData, repDict["GeneralSummer"].ToString(), "", "", "", "", "", false, false, false, false);
                WriteText(tableInputData, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.OutdoorTemp).RoundAndFormat(), "", "", "", false, false, false, false);
                WriteText(tableInputData, repDict["repOutdoorReativeHumidity"].ToString(), PERCENT, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.OutdoorRh).RoundAndFormat(), "", "", "", false, false, false, false);
                EmptyRow(tableInputData, 1);
            }

            if (!isItRotorHeatPump)
            {
                if (isTherePR)
                {
                    WriteText(tableInputData, repDict["repAirSetPointTemp"].ToString(), "", "", "", "", "", false, false, false, false);
                    // The winter set point is always the entered AirOutParameterValue, whatever
                    // AirOutParameterType says.
                    WriteText(tableInputData, repDict["GeneralWinter"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.AirOutParameterValue).RoundAndFormat(), "", "", "", false, false, false, false);
                }
                // When summer is active but none of the three cases below applies, no summer
                // set-point row is written.
                if (isThereVE)
                {
                    // The summer set point source depends on the cooler type. Parameter type 0 is
                    // the entered set point; any other type shows the outlet temperature
                    // calculated by the duct cooler or DX coil.
                    if (isItDuctWaterHeater)
                    {
                        WriteText(tableInputData, repDict["repAirSetPointTemp"].ToString(), "", "", "", "", "", false, false, false, false);
                        WriteText(tableInputData, repDict["GeneralSummer"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue).RoundAndFormat(), "", "", "", false, false, false, false);
                    }
                    else if (isItDuctCooler)
                    {
                        WriteText(tableInputData, repDict["repAirSetPointTemp"].ToString(), "", "", "", "", "", false, false, false, false);
                        if (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterType == 0)
                            WriteText(tableInputData, repDict["GeneralSummer"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue).RoundAndFormat(), "", "", "", false, false, false, false);
                        else
                        {

                            WriteText(tableInputData, repDict["GeneralSummer"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.OutletTemperature).RoundAndFormat(), "", "", "", false, false, false, false);
                        }
                    }
                    else if (isItDuctHeater)
                    {
                        WriteText(tableInputData, repDict["repAirSetPointTemp"].ToString(), "", "", "", "", "", false, false, false, false);
                        if (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterType == 0)
                            WriteText(tableInputData, repDict["GeneralSummer"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue).RoundAndFormat(), "", "", "", false, false, false, false);
                        else
                        {
                            WriteText(tableInputData, repDict["GeneralSummer"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.OutletTemperature).RoundAndFormat(), "", "", "", false, false, false, false);
                        }
                    }
                }

                // Full-width warning row in a smaller font, 6 columns to match tableInputData.
                // This whole block is skipped for rotor heat pumps, and so is the marked-value
                // note.
                if (isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp < -30)
                {
                    // The warning is appended as its own row with a single cell.
                    tableInputData.RowGroups[0].Rows.Add(new System.Windows.Documents.TableRow());
                    TableRow warningRow = tableInputData.RowGroups[0].Rows[tableInputData.RowGroups[0].Rows.Count - 1];
                    warningRow.Cells.Add(new System.Windows.Documents.TableCell(new System.Windows.Documents.Paragraph(new Run(repDict["RepTooLowTemperatureWarning"].ToString()))));
                    warningRow.Cells[0].FontSize = 9;
                    warningRow.Cells[0].ColumnSpan = 6;
                }
                // This spacing belongs to the non-heat-pump block, so heat pump reports go
                // straight from the meteorological data to the selection heading.
                EmptyRow(tableInputData, 3);
            }
            // The selection heading goes at the end of tableInputData so it stays attached to the
            // input section.
            WriteTextOneColumn(tableInputData, repDict["repSelectionData"].ToString().ToUpper(), "", true, false, false);
            EmptyRow(tableInputData, 1);

            // The selection table collects every calculated section in a fixed order: working
            // data, filters, preheater, exchanger, heater, changeover, mixing point, cooler, DX
            // coil, fans, silencers, and finally the acoustics heading.
            Table tableSelectionData = GenerateTable(0, new int[] { 210, 90, 90, 90, 90, 90 });
            if (isItRvu && !isItRotorHeatPump)
            {
                WriteText(tableSelectionData, repDict["repWorkingData"].ToString(), "", "", "", "", "", true, true, false, true);
                // SFP is given to two decimals in kW/(m³/s), followed by the building-regulation
                // SFP and its energy class.
                WriteText(tableSelectionData, "SFP", KW_M3_S, (ProjectDetailsView.dataContext.ReportData.SFPv).RoundAndFormat(2), "", "", "", false, false, false, false);
                WriteText(tableSelectionData, "SFP (STR 2.01.02 2016)", "[W·h/m³]", (ProjectDetailsView.dataContext.ReportData.SFPv_building).RoundAndFormat(2), "", "", "", false, false, false, false);
                // The ?. on this lookup makes a missing "buildingEnergyClass" key give an empty
                // label instead of throwing, unlike the other lookups.
                WriteText(tableSelectionData, repDict["buildingEnergyClass"]?.ToString() + System.Environment.NewLine + "(STR 2.01.02 2016)", "", ((ProjectDetailsView.dataContext.ReportData.SFPv_building_class).Description()), "", "", "", false, false, false, false);
            }
            EmptyRow(tableSelectionData, 1);
            WriteText(tableSelectionData, repDict["repFilterData"].ToString(), "", "", "", "", "", true, true, false, true);

            // Header row of the four-column layout: supply, and exhaust unless the unit has no
            // heat recovery.
            WriteTextFourColumnsShort(tableSelectionData, "", "", repDict["repSupply"].ToString(), isItNoneHrs ? "" : repDict["repExhaust"].ToString());
            // Only M5 is checked by its description; every other class prints as F7.
            if (isItNoneHrs) WriteTextFourColumnsShort(tableSelectionData, repDict["repFilterClass"].ToString() + "(EN ISO 16890)", "", ((ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterClassSupply).Description() == "M5") ? FILTER_M5 : FILTER_F7, "");
            else WriteTextFourColumnsShort(tableSelectionData, repDict["repFilterClass"].ToString() + "(EN ISO 16890)", "", ((ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterClassSupply).Description() == "M5") ? FILTER_M5 : FILTER_F7, ((ProjectDetailsView.dataContext.SelectUnitData.AhuGeneralData.FilterClassExhaust).Description() == "M5") ? FILTER_M5 : FILTER_F7);
            // Clean filter pressure drops are shown in whole pascals; the exhaust cell is blank
            // without heat recovery.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repPressureDropCleanFilter"].ToString(), PA, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.FilterPdSupply : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.FilterPdSupply).RoundAndFormat(0), isItNoneHrs ? "" : (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.FilterPdExhaust : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.FilterPdExhaust).RoundAndFormat(0));

            // The electric preheater is shown only when it exists and delivered power. It is
            // winter-only, so the summer flag passed is false.
            if (ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater != null && ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater.UsablePower != 0)
            {
                // The preheater rows pass true and false as season flags, so only the winter
                // column is used.
                EmptyRow(tableSelectionData, 1);
                WriteText(tableSelectionData, repDict["repElectricPreheaterData"].ToString(), "", "", "", "", "", true, true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", repDict["GeneralWinter"].ToString(), "", "", "", true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerCapacity"].ToString(), KW, (ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater.UsablePower).RoundAndFormat(2), "", "", "", true, false, false);
                // The preheater inlet is the outdoor air, so the outdoor temperature and humidity
                // are shown as its inlet state.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirTempInlet"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp).RoundAndFormat(), "", "", "", true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirRelHumInlet"].ToString(), PERCENT, (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorRh).RoundAndFormat(), "", "", "", true, false, false);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater.OutletTemperature).RoundAndFormat(), "", "", "", true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, (ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater.OutletRelHumidity).RoundAndFormat(), "", "", "", true, false, false);
                // Maximum preheater power is shown with one fixed decimal.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repHeaterCoolerMaxPower"].ToString(), KW, (ProjectDetailsView.dataContext.CalculationUnitData.WinterPreHeater.MaxPower).RoundAndFormat(1, null, DecimalDisplay.Fixed), "", "", "", true, false, false);
            }

            if (!isItNoneHrs)
            {
                EmptyRow(tableSelectionData, 1);
                // The "*" on the heading matches one of the two footnotes below: unequal flows, or
                // error code 447 (too low velocity). The unequal-flow note is shown first when
                // both apply.
                if (isItRvu && ((ProjectDetailsView.dataContext.ReportData as RendanexSpecificData).RecairWarning || ProjectDetailsView.dataContext.CalculationUnitData.ErrorCode == 447))

                    WriteText(tableSelectionData, repDict["repHeatExchangerData"].ToString() + "*", "", "", "", "", "", true, true, false, false);
                else
                    WriteText(tableSelectionData, repDict["repHeatExchangerData"].ToString(), "", "", "", "", "", true, true, false, false);

                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", repDict["repSupply"].ToString(), repDict["repExhaust"].ToString(), repDict["repSupply"].ToString(), repDict["repExhaust"].ToString(), isTherePR, isThereVE, isItNoneHrs);
                // Temperature efficiency fills only the supply column of each season; the exhaust
                // cells are passed empty.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirTempEfficiency"].ToString(), PERCENT, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyTempEfficiency).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyTempEfficiency).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                // Humidity efficiency is shown for both rotor types and for Free, not for plate or
                // plain counterflow recuperators.
                if (isItRotorHeatPump || isItRotor || isItFree)
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repHumidityEfficiency"].ToString(), PERCENT, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyHumEfficiency).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyHumEfficiency).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                if (isItRendanexRecuperator || isItFree)
                {
                    // Dry efficiency and energy recovery appear only for recuperators and Free.
                    // Rotors report their energy as sensible, latent and total heat further down.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirDryTempEfficiency"].ToString(), PERCENT, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyDryTempEfficiency).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyDryTempEfficiency).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirEnergyRecovery"].ToString(), KW, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyEnergyRecovery).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyEnergyRecovery).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                }
                // Face velocity is given for both streams of each active season.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirFaceVelocity"].ToString(), M_S, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyAirFaceVelocity).RoundAndFormat() : "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustAirFaceVelocity).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyAirFaceVelocity).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustAirFaceVelocity).RoundAndFormat() : "", isTherePR, isThereVE, isItNoneHrs);

                // The pressure drop shown is passed through CheckAirPressureDropNotTooSmall
                // together with fan static pressure and external pressure, so it can differ from
                // the raw exchanger drop.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), PA, (isTherePR) ? (CheckAirPressureDropNotTooSmall(ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanStaticPress, ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress, ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyPressDrop)).RoundAndFormat(0) : "", (isTherePR) ? (CheckAirPressureDropNotTooSmall(ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanStaticPress, ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress, ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustPressDrop)).RoundAndFormat(0) : "", (isThereVE) ? (CheckAirPressureDropNotTooSmall(ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanStaticPress, ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress, ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyPressDrop)).RoundAndFormat(0) : "", (isThereVE) ? (CheckAirPressureDropNotTooSmall(ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanStaticPress, ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress, ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustPressDrop)).RoundAndFormat(0) : "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // Inlet and outlet states of both streams follow. Temperatures use the default
                // precision and relative humidity is rounded to whole percent.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletTemperature"].ToString(), TEMPERATURE, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyInletTemperature).RoundAndFormat() : "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustInletTemperature).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyInletTemperature).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustInletTemperature).RoundAndFormat() : "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletRelHumidity"].ToString(), PERCENT, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyInletRelHumidity).RoundAndFormat(0) : "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustInletRelHumidity).RoundAndFormat(0) : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyInletRelHumidity).RoundAndFormat(0) : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustInletRelHumidity).RoundAndFormat(0) : "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletTemperature).RoundAndFormat() : "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustOutletTemperature).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletTemperature).RoundAndFormat() : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustOutletTemperature).RoundAndFormat() : "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustOutletRelHumidity).RoundAndFormat(0) : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustOutletRelHumidity).RoundAndFormat(0) : "", isTherePR, isThereVE, isItNoneHrs);
                if (isItRendanexRecuperator || isItFree)
                {
                    // The empty default keeps the summer supply cell blank for non-counterflow
                    // types.
                    string supplyCondensation = "";
                    // Supply condensation is filled only for counterflow types in summer. The
                    // winter supply cell is always blank.
                    if (isItCounterflow && isThereVE)
                    {
                        supplyCondensation = (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyCondensation).RoundAndFormat();
                    }
                    // Exhaust condensation is filled for each active season, and the summer supply
                    // cell takes the value computed above.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCondensation"].ToString(), KG_H, "", (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustCondensation).RoundAndFormat() : "", supplyCondensation, (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustCondensation).RoundAndFormat() : "", isTherePR, isThereVE, isItNoneHrs);
                }
                if (isItRvu && (ProjectDetailsView.dataContext.ReportData as RendanexSpecificData).RecairWarning)
                    WriteTextOneColumn(tableSelectionData, "* " + repDict["RecairUnequalWarning"].ToString(), "", false, true, false);
                else if (isItRvu && ProjectDetailsView.dataContext.CalculationUnitData.ErrorCode == 447)
                    WriteTextOneColumn(tableSelectionData, "* " + repDict["tooLowVelocity"].ToString(), "", false, true, false);
                EmptyRow(tableSelectionData, 1);
                // Rotor units report recovered energy as sensible, latent and total heat, with the
                // outdoor air correction factor after them.
                if (isItRotor || isItRotorHeatPump)
                {

                    EmptyRow(tableSelectionData, 1);
                    // Section label row; all of its value cells are empty.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirEnergyRecovery"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repSensibleHeat"].ToString(), KW, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SensibleHeat).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SensibleHeat).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repLatentHeat"].ToString(), KW, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.LatentHeat).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.LatentHeat).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repTotalHeat"].ToString(), KW, (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.TotalHeat).RoundAndFormat() : "", "", (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.TotalHeat).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // OACF is printed with plain ToString, unrounded.
                    WriteTextWinterSummerSixColumns(tableSelectionData, "OACF", "", isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.OACF).ToString() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.OACF).ToString() : "", "", isTherePR, isThereVE, isItNoneHrs);
                }
                if (isItRotorHeatPump)
                {
                    EmptyRow(tableSelectionData, 1);
                    // The heat pump block sits inside the exchanger data, after the rotor energy
                    // rows.
                    WriteText(tableSelectionData, repDict["repHeatPump"].ToString(), "", "", "", "", "", true, true, false, false);
                    WriteTextWinterSummerSixColumns(tableSelectionData, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isTherePR, isThereVE, isItNoneHrs);

                    // A zero total capacity in a season is taken as an invalid evaporation
                    // (winter) or condensation (summer) temperature. The dependent rows then show
                    // "-".
                    bool evaporationTemperatureCorrect = true;
                    if (isTherePR)
                    {
                        evaporationTemperatureCorrect = (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.TotalCapacityRHP != 0);
                    }
                    bool condensationTemperatureCorrect = true;
                    if (isThereVE)
                    {
                        condensationTemperatureCorrect = (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.TotalCapacityRHP != 0);
                    }
                    #region RotorHeatPump
                    // The ?? "-" fallback covers RoundAndFormat returning null.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repTotalCapacity"].ToString() + "*", KW, isTherePR ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.TotalCapacityRHP).RoundAndFormat(2)) ?? "-" : "", "", isThereVE ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.TotalCapacityRHP).RoundAndFormat(2)) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // Compressor capacity and compressor COP/EER carry no "*"; the starred rows
                    // are the ones the footnote below ties to the rotor plus compressor.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCompressorCapacity"].ToString(), KW, isTherePR ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CompressorCapacityRHP).RoundAndFormat(2)) ?? "-" : "", "", isThereVE ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CompressorCapacityRHP).RoundAndFormat(2)) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);

                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repSystemCOP_EER"].ToString() + "*", KW_KW, isTherePR ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SystemCopEerRHP).RoundAndFormat(2)) ?? "-" : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SystemCopEerRHP).RoundAndFormat(2) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCompressorCOP_EER"].ToString(), KW_KW, isTherePR ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CopEerRHP).RoundAndFormat(2)) ?? "-" : "", "", isThereVE ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CopEerRHP).RoundAndFormat(2)) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repSystemTemperatureEfficiency"].ToString() + "*", PERCENT, isTherePR ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.TemperatureEfficiencyRHP).RoundAndFormat()) ?? "-" : "", "", isThereVE ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.TemperatureEfficiencyRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // Footnote for the starred rows, built from two dictionary labels joined with
                    // " + ".
                    WriteTextOneColumn(tableSelectionData, "* " + repDict["repRotaryHeatExchanger"].ToString() + " + " + repDict["repCompressor"].ToString(), "", false, true, false);
                    EmptyRow(tableSelectionData, 1);
                    // Inlet block of the heat pump coil; all of its values are on the supply side.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInlet"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                    // Values that are the same in both seasons go into one centred column. Winter
                    // is used when it is valid, otherwise summer, otherwise "-".
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["MainParSupplyFlow"].ToString()), M3_H, "", (isTherePR && evaporationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow).ToString() : ((isThereVE && condensationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow).ToString() : "-"), "", "", true, false, isItNoneHrs);
                    // Velocities and air outlet states use only the ?? "-" fallback; the validity
                    // flags do not blank them.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirVelocity"].ToString(), M_S, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyAirVelocityRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyAirVelocityRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // The coil inlet is the exchanger supply outlet. The validity flags start
                    // true, so a season that is off skips the "-" and falls through to an empty
                    // cell.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletAirTemperature"].ToString(), TEMPERATURE, (!evaporationTemperatureCorrect) ? "-" : (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletTemperature).RoundAndFormat() : "", "", (!condensationTemperatureCorrect) ? "-" : (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletTemperature).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (!evaporationTemperatureCorrect) ? "-" : (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", "", (!condensationTemperatureCorrect) ? "-" : (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repOutletAirTemperature"].ToString(), TEMPERATURE, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyAirOutTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyAirOutTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyAirOutRelHumidityRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyAirOutRelHumidityRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // The coil air pressure drop is shown in whole pascals and is blanked to "-"
                    // together with the inlet states when its season is invalid.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressureDropThroughCoil"].ToString(), PA, !evaporationTemperatureCorrect ? "-" : (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyAirPressureDropRHP).RoundAndFormat(0) : "", "", !condensationTemperatureCorrect ? "-" : (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyAirPressureDropRHP).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                    EmptyRow(tableSelectionData, 1);

                    // Outlet block; all of its values are on the exhaust side.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repOutlet"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                    // Same centred layout as the inlet flow, but it shows the exhaust flow of the
                    // first valid season.
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["MainParSupplyFlow"].ToString()), M3_H, "", (isTherePR && evaporationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow).ToString() : ((isThereVE && condensationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow).ToString() : "-"), "", "", true, false, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirVelocity"].ToString(), M_S, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustAirVelocityRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustAirVelocityRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repOutletAirTemperature"].ToString(), TEMPERATURE, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustAirOutTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustAirOutTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustAirOutRelHumidityRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustAirOutRelHumidityRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressureDropThroughCoil"].ToString(), PA, !evaporationTemperatureCorrect ? "-" : (isTherePR) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ExhaustAirPressureDropRHP).RoundAndFormat(0) : "", "", !condensationTemperatureCorrect ? "-" : (isThereVE) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ExhaustAirPressureDropRHP).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // The 20 Pa built-in loss is a constant, not a calculated result.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repBuiltInLoss"].ToString(), PA, !evaporationTemperatureCorrect ? "-" : (isTherePR) ? "20" : "", "", !condensationTemperatureCorrect ? "-" : (isThereVE) ? "20" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    EmptyRow(tableSelectionData, 1);
                    // Refrigerant, circuits and charge are single centred values, taken from the
                    // first valid season (winter before summer) or shown as "-".
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerRefrigerant"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.RhpRefrigerant : ((isThereVE && condensationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.RhpRefrigerant : "-"), "", "", true, false, isItNoneHrs);
                    // The circuit count reads CompressorCountRHP, the same value as the number of
                    // compressors printed further down.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCircuitsNumber"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CompressorCountRHP).ToString() : ((isThereVE && condensationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CompressorCountRHP).ToString() : "-"), "", "", true, false, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repRefrigerantCharge"].ToString(), KG, "", (isTherePR && evaporationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.FreonMassRHP : ((isThereVE && condensationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.FreonMassRHP : "-"), "", "", true, false, isItNoneHrs);
                    // Evaporation and condensation temperatures fall back to "-" per season
                    // through ??.
                    WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["HeaterCoolerEvaporationTemperatur"].ToString()), TEMPERATURE, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.EvaporationTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.EvaporationTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCondensationTemperature"].ToString(), TEMPERATURE, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CondensationTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CondensationTemperatureRHP).RoundAndFormat()) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);

                    EmptyRow(tableSelectionData, 1);
                    // The compressor row prints the "rotary" label whenever any season is valid.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCompressor"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) || (isThereVE && condensationTemperatureCorrect) ? repDict["repRotary"].ToString() : "-", "", "", true, false, isItNoneHrs);
                    // Capacity control value 1 means variable speed. Anything else, or no valid
                    // season, reads as fixed speed.
                    string capacityControlCommand = ((isTherePR && evaporationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CapacityControlRHP : ((isThereVE && condensationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CapacityControlRHP : 0)) == 1 ? "repVariableSpeed" : "repFixedSpeed";
                    // Example: winter valid with CapacityControlRHP 1 prints "variable speed"; a
                    // value of 0 or 2 prints "fixed speed".
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCapacityControl"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) || (isThereVE && condensationTemperatureCorrect) ? repDict[capacityControlCommand].ToString() : "-", "", "", true, false, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repNumberOfCompressors"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.CompressorCountRHP).ToString() : ((isThereVE && condensationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.CompressorCountRHP).ToString() : "-"), "", "", true, false, isItNoneHrs);
                    // Electrical power is shown per season with two decimals.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repPowerInput"].ToString(), KW, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.ElectricalPowerRHP).RoundAndFormat(2)) ?? "-" : "", "", (isThereVE) ? ((ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.ElectricalPowerRHP).RoundAndFormat(2)) ?? "-" : "", "", isTherePR, isThereVE, isItNoneHrs);
                    // Voltage and maximum current are single centred values from the first valid
                    // season.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repVoltage"].ToString(), "", "", (isTherePR && evaporationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.VoltageRHP : ((isThereVE && condensationTemperatureCorrect) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.VoltageRHP : "-"), "", "", true, false, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxCurrent"].ToString(), A, "", (isTherePR && evaporationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.MaxCurrentRHP).ToString() : ((isThereVE && condensationTemperatureCorrect) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.MaxCurrentRHP).ToString() : "-"), "", "", true, false, isItNoneHrs);

                    #endregion
                }
            }

            // The DX duct heater option has its own block further down, so it skips this heater
            // block.
            if (isThereHcdisHeaterOrPreheaterInWinter && !isItDuctHeater)
            {
                // Inside the heater block, the duct changeover is reported separately below unless
                // an electric heater is also present.
                if (!isItDuctWaterHeater || isSummerElectricHeater || isWinterElectricHeater)
                {
                    // The first matching heater type chooses the section title, and hot water is
                    // checked first. If none matches, selectCommand keeps its value from the motor
                    // switch.
                    if ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.HotWater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.HotWater))
                        selectCommand = "repChangeOverData";
                    else if (isThereHcdisHeater)
                        selectCommand = "repDHData";
                    else if ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.ElectricalHeater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.ElectricalHeater))
                        selectCommand = "repElHeaterData";
                    else if ((isTherePR && ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Heater) || (isThereVE && ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Heater))
                        selectCommand = "repWaterHeaterData";

                    EmptyRow(tableSelectionData, 1);

                    // The product code is used first. If it is empty, the summer coil nomenclature
                    // is used, and then the winter one.
                    string firstCoilCode = newCoilCode;

                    if (string.IsNullOrEmpty(firstCoilCode))
                    {
                        // SummerHcd is read only when summer is active.
                        if(isThereVE)
                            firstCoilCode = ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.CoilData.Nomenclature;

                        if (isTherePR && string.IsNullOrEmpty(firstCoilCode))
                            firstCoilCode = ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.CoilData.Nomenclature;

                    }


                    // Heading row: the section title chosen above followed by the coil code,
                    // written in one long cell.
                    WriteTextOneLongColumn(tableSelectionData, repDict[selectCommand].ToString() + " " + firstCoilCode);
                    // Summer columns appear only when the summer coil is the hot-water
                    // "preheater", so an electric or cooling summer coil is never shown as a
                    // heater.
                    WriteTextWinterSummerSixColumns(tableSelectionData, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    // Usable heating power is shown with two decimals. The summer column is filled
                    // only for the hot-water summer coil.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerCapacity"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.UsablePower).RoundAndFormat(2) : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.UsablePower).RoundAndFormat(2) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    if (isHeaterWater)
                    {
                        EmptyRow(tableSelectionData, 1);
                        // Water coils add air velocity and air pressure drop; electric heaters
                        // skip these rows.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repVelocity"].ToString(), M_S, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.AirVelocity).RoundAndFormat(2) : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.AirVelocity).RoundAndFormat(2) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), PA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.AirPressDrop).RoundAndFormat(0) : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.AirPressDrop).RoundAndFormat(0) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    }

                    EmptyRow(tableSelectionData, 1);
                    // Outlet air state of the coil for each shown season.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.OutletTemperature).RoundAndFormat() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.OutletTemperature).RoundAndFormat() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.OutletRelHumidity).RoundAndFormat() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.OutletRelHumidity).RoundAndFormat() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);

                    EmptyRow(tableSelectionData, 1);
                    // The fluid row is printed only in the duct heater case.
                    if (isThereHcdisHeater)
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFluid"].ToString(), "", isTherePR ? repDict["MainWater"].ToString() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? repDict["MainWater"].ToString() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    if (isHeaterWater)
                    {
                        // Winter water temperatures come from CoilTempIn and CoilTempOut, summer
                        // ones from the changeover water temperatures. The rows reuse the air
                        // inlet and outlet labels.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirTempInlet"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempIn).RoundAndFormat() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterInTemperatureChangeOver).RoundAndFormat() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempOut).RoundAndFormat() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterOutTemperatureChangeOver).RoundAndFormat() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        // Water flow is shown in whole dm³/h, and hydraulic pressure drop in kPa
                        // with one fixed decimal.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFlowRate"].ToString(), DM3_H, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.WaterFlowRate).RoundAndFormat(0) : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.WaterFlowRate).RoundAndFormat(0) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        // GetFluidType turns the stored FluidType into the dictionary key for the
                        // fluid label. The summer glycol ratio is stored in the winter data as
                        // GlycolRatioSummerChangeOver.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict[GetFluidType(ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.FluidType)].ToString(), PERCENT, (isTherePR) ? ((ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatio).ToString(CultureInfo.CurrentCulture)) : "", "", ((isThereVE && isItPreheaterInWinterDuct)) ? ((ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatioSummerChangeOver).ToString(CultureInfo.CurrentCulture)) : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        EmptyRow(tableSelectionData, 1);
                        // Connection sizes for summer are shown only when there is no winter
                        // working point. The coil is the same, so one entry is enough.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionIn"].ToString(), INCH, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.CoilData.ConnectionIn : "", "", (isThereVE && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.CoilData.ConnectionIn : "", "", isTherePR, isThereVE, isItNoneHrs);
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionOut"].ToString(), INCH, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.CoilData.ConnectionOut : "", "", (isThereVE && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.CoilData.ConnectionOut : "", "", isTherePR, isThereVE, isItNoneHrs);
                        // Restrictions heading for the fixed limits that follow.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repRestrictions"].ToString(), "", "", "", "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        // 21 bar and 130 °C are fixed limits printed for the heater coil, given
                        // once per coil like the connections.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxHidraulicPressure"].ToString(), BAR, isTherePR ? "21" : "", "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? "21" : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, isTherePR ? "130" : "", "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? "130" : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    }
                    else
                    {
                        // Non-water heaters get only their maximum power.
                        WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repHeaterCoolerMaxPower"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.MaxPower).RoundAndFormat() : "", "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.MaxPower).RoundAndFormat() : "", "", isTherePR, isThereVE && isItPreheaterInWinterDuct, isItNoneHrs);
                    }
                }
            }

            // The duct changeover block shows both seasons from the winter and summer changeover
            // objects, whatever isItPreheaterInWinterDuct says.
            if (isItDuctWaterHeater)
            {
                EmptyRow(tableSelectionData, 1);
                // Heading with the changeover coil code chosen at the start, winter code before
                // summer.
                WriteText(tableSelectionData, repDict["AccessoriesDuctChangeover"].ToString() + " " + newCoilCodeDHCW, "", "", "", "", "", true, true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", (isTherePR ? repDict["GeneralWinter"].ToString() : ""), "", (isThereVE ? repDict["GeneralSummer"].ToString() : ""), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerCapacity"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.UsablePower).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.UsablePower).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);

                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repVelocity"].ToString(), M_S, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.AirVelocity).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.AirVelocity).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), PA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.AirPressDrop).RoundAndFormat(0) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.AirPressDrop).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.OutletTemperature).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.OutletTemperature).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.OutletRelHumidity).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.OutletRelHumidity).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // The medium is always printed as water here.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFluid"].ToString(), "", isTherePR ? repDict["MainWater"].ToString() : "", "", isThereVE ? repDict["MainWater"].ToString() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirTempInlet"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempIn).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterInTemperatureChangeOver).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempOut).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterOutTemperatureChangeOver).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFlowRate"].ToString(), DM3_H, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.WaterFlowRate).RoundAndFormat(0) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.WaterFlowRate).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", isTherePR, isThereVE, isItNoneHrs);
                // The fluid label and glycol ratio come from the same fields as in the heater
                // block.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict[GetFluidType(ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.FluidType)].ToString(), PERCENT, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatio).ToString(CultureInfo.CurrentCulture) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatioSummerChangeOver).ToString(CultureInfo.CurrentCulture) : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionIn"].ToString(), INCH, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ConnectionIn : "", "", isThereVE ? ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ConnectionIn : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionOut"].ToString(), INCH, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ConnectionOut : "", "", isThereVE ? ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ConnectionOut : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repRestrictions"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                // The same 21 bar and 130 °C limits as the heater coil, one per active season.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxHidraulicPressure"].ToString(), BAR, isTherePR ? "21" : "", "", isThereVE ? "21" : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, isTherePR ? "130" : "", "", isThereVE ? "130" : "", "", isTherePR, isThereVE, isItNoneHrs);
            }

            // The mixing point block needs a possible heater and a mixing point configuration. The
            // valve-or-pump flag then decides between values and the "cannot be calculated" line.
            if (isThereHcdisHeaterOrPreheaterInWinter && isThereHcdisHeaterCooler)
            {
                EmptyRow(tableSelectionData, 1);
                WriteText(tableSelectionData, repDict["repWaterMixingPoint"].ToString(), "", "", "", "", "", true, true, false, false);
                if (isThereValveOrPump)
                {
                    // The mixing point code is shown for valve-and-pump units only. The winter
                    // code is dropped when a summer hot-water preheater is present.
                    if (ppuValveType == AhuValveType.ValveAndPump)
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repMixingPointCode"].ToString(), "", isTherePR && !(isThereVE && isItPreheaterInWinterDuct) ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PpuCode : "", (isThereVE && isItPreheaterInWinterDuct) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PpuCode : "");
                    // Capacity, Kvs, valve pressure drop and authority follow, each with two
                    // decimals, for winter and for a hot-water summer coil.
                    WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repCapacity"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.TotalCapacity).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.TotalCapacity).RoundAndFormat(2) : "");
                    WriteTextWinterSummerFourColumns(tableSelectionData, "Kvs", M3_H, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.Kvs).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.Kvs).RoundAndFormat(2) : "");
                    WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repValvePressureDrop"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.FinalValvePD).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.FinalValvePD).RoundAndFormat(2) : "");
                    WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repValveAuthority"].ToString(), "", isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.Authority).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.Authority).RoundAndFormat(2) : "");
                    // Three-way valves list the valve and actuator names; the summer names appear
                    // only when there is no winter working point.
                    if (ppuValveType == AhuValveType.ThreeWay)
                    {
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repValve"].ToString(), "", isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.Valve : "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.Valve : "");
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repActuator"].ToString(), "", isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.Actuator : "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.Actuator : "");
                    }
                    else
                    {
                        // Every other valve type lists the secondary and primary circuit data and
                        // the pump.
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repSecondaryCircuitPressureDrop"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.SecCircuitPD).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.SecCircuitPD).RoundAndFormat(2) : "");
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repSafetOnPressure"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.SafetyOnPressure).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.SafetyOnPressure).RoundAndFormat(2) : "");
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repAvailablePressureDropInPrimaryCircuits"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PrimCircPD).RoundAndFormat(2) : "", (isThereVE && isItPreheaterInWinterDuct) ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PrimCircPD).RoundAndFormat(2) : "");
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repWaterPumpName"].ToString(), "", isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PumpFullCode : "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PumpFullCode : "");
                        WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repPumpType"].ToString(), "", isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PumpType : "", (isThereVE && isItPreheaterInWinterDuct && !isTherePR) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PumpType : "");
                    }
                    // SummerPPU may be null, so its warning is checked only when the object
                    // exists.
                    bool isThereSummerPpuWarning = false;
                    if (ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU != null)
                        isThereSummerPpuWarning = ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.WarningMessage != null;
                    // The warning row uses the winter message when winter is used, otherwise the
                    // summer one. This condition makes sure the PPU object being read is not null.
                    if (ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU != null || isThereSummerPpuWarning)
                    {
                        if ((isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.WarningMessage : ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.WarningMessage) != null)
                            WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repWarningMessage"].ToString(), "", isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.WarningMessage : "", (isThereVE && isItPreheaterInWinterDuct) ? ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.WarningMessage : "");
                    }
                }
                else
                {
                    // Printed when a mixing point is configured but neither a valve nor a pump
                    // code was found.
                    WriteText(tableSelectionData, repDict["repPpuCannotBeCalculated"].ToString(), "", "", "", "", "", true, false, false, false);
                }
            }

            // The duct cooler block is summer-only, and every row fills just the summer supply
            // column.
            if (isItDuctCooler)
            {
                // DuctAirCoolerIsUsed: 0 means no cooler, 2 means a DX (refrigerant) cooler, any
                // other non-zero value means a water cooler. Units, labels and limits change with
                // it.
                bool isItDCX = ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed == 2;
                EmptyRow(tableSelectionData, 1);
                // Heading with the cooler model from the summer cooler results.
                WriteText(tableSelectionData, repDict["repAirCooler"].ToString() + " " + ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.Model, "", "", "", "", "", true, true, false, false);
                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", "", "", repDict["GeneralSummer"].ToString(), "", isTherePR, isThereVE, isItNoneHrs);
                // Total, sensible and latent cooling capacity, each with two decimals.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerCapacity"].ToString(), KW, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.UsablePower).RoundAndFormat(2), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repSensible"].ToString(), KW, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.SensibleCapacity).RoundAndFormat(2), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repLatent"].ToString(), KW, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.LatentCapacity).RoundAndFormat(2), "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repVelocity"].ToString(), M_S, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.AirVelocity).RoundAndFormat(2), "", isTherePR, isThereVE, isItNoneHrs);
                // Wet and dry air pressure drops in whole pascals.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repPressureDropWet"].ToString(), PA, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.AirPressDrop).RoundAndFormat(0), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repPressureDropDry"].ToString(), PA, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.DryAirPressureDrop).RoundAndFormat(0), "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // The localized label already contains its unit. It is cut off here because the
                // unit column adds it again.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletTemperature"].ToString().Replace(", °C", ""), TEMPERATURE, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.InletTemperature).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletRelHumidity"].ToString().Replace(", %", ""), PERCENT, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.InletRelHumidity).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.OutletTemperature).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.OutletRelHumidity).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // For DX, the refrigerant is the RefrigerantType name of the stored number. For
                // water, the medium is printed as water.
                if (isItDCX)
                {
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerRefrigerant"].ToString(), repDict["repFreon"].ToString(), "", "", ((RefrigerantType)ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant).ToString(), "", isTherePR, isThereVE, isItNoneHrs);
                }
                else
                {
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFluid"].ToString(), "", "", "", repDict["MainWater"].ToString(), "", isTherePR, isThereVE, isItNoneHrs);
                }
                // For DX, coil temperatures in and out are labelled as condensation and
                // evaporation temperatures. For water they are the inlet and outlet fluid
                // temperatures.
                WriteTextWinterSummerSixColumns(tableSelectionData, isItDCX ? RemoveSubstring(repDict["HeaterCoolerCondensationTemperature"].ToString()) : repDict["repInletTemperature"].ToString(), TEMPERATURE, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempIn).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, isItDCX ? RemoveSubstring(repDict["HeaterCoolerEvaporationTemperatur"].ToString()) : repDict["repAirOutletTemp"].ToString(), TEMPERATURE, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempOut).RoundAndFormat(), "", isTherePR, isThereVE, isItNoneHrs);
                if (isItDCX)
                {
                    // DX rows give the hydraulic pressure drop first, then refrigerant mass flow
                    // in kg/s with three decimals. Water rows give flow in dm³/h, then pressure
                    // drop, then glycol ratio.
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), KPA, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed), "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFlowRate"].ToString(), KG_S, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.WaterFlowRate).RoundAndFormat(3), "", isTherePR, isThereVE, isItNoneHrs);
                }
                else
                {
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFlowRate"].ToString(), DM3_H, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.WaterFlowRate).RoundAndFormat(0), "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), KPA, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed), "", isTherePR, isThereVE, isItNoneHrs);
                    WriteTextWinterSummerSixColumns(tableSelectionData, repDict[GetFluidType(ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant)].ToString(), PERCENT, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.GlycolRatio).ToString(CultureInfo.CurrentCulture), "", isTherePR, isThereVE, isItNoneHrs);
                }
                // Condensate flow with two decimals in kg/h, for both kinds of cooler.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCondensation"].ToString(), KG_H, "", "", (ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.CondensateFlowRate).RoundAndFormat(2), "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionIn"].ToString(), INCH, "", "", ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.CoilData.ConnectionIn, "", isTherePR, isThereVE, isItNoneHrs);
                // The outlet connection is given in mm for DX and in inches for water.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionOut"].ToString(), isItDCX ? MM : INCH, "", "", ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.CoilData.ConnectionOut, "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repRestrictions"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                // The limits depend on the medium: 42 bar and 80 °C for refrigerant, 21 bar and 52
                // °C for water.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxHidraulicPressure"].ToString(), BAR, "", "", isItDCX ? "42" : "21", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, "", "", isItDCX ? "80" : "52", "", isTherePR, isThereVE, isItNoneHrs);
            }

            // DX coil block for the duct heater option, with both seasons shown.
            if (isItDuctHeater)
            {
                EmptyRow(tableSelectionData, 1);
                // The summer coil name is used when summer is active, otherwise the winter one.
                string thisCoilCode = isThereVE ? ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.CoilData.Nomenclature : ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.CoilData.Nomenclature;
                // Long heading cell with the evaporation label and the coil name.
                WriteTextOneLongColumn(tableSelectionData, repDict["HeaterCoolerEvaporationRefrigerant"].ToString() + " " + thisCoilCode);
                WriteTextWinterSummerSixColumns(tableSelectionData, "", "", isTherePR ? repDict["GeneralWinter"].ToString() : "", "", isThereVE ? repDict["GeneralSummer"].ToString() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerCapacity"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.UsablePower).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.UsablePower).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repSensible"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.SensibleCapacity).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.SensibleCapacity).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repLatent"].ToString(), KW, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.LatentCapacity).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.LatentCapacity).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repVelocity"].ToString(), M_S, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.AirVelocity).RoundAndFormat(2) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.AirVelocity).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);
                // The wet pressure drop and superheat are summer-only, because only summer DX
                // operation cools and condenses moisture.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repPressureDropWet"].ToString(), PA, "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.AirPressDrop).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                // The dry pressure drop is shown for both seasons.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repPressureDropDry"].ToString(), PA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.DryAirPressureDrop).RoundAndFormat(0) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.DryAirPressureDrop).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // The DX inlet conditions are the heat exchanger supply outlet, because the coil
                // sits after it.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletTemperature"].ToString().Replace(", °C", ""), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletTemperature).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletTemperature).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repInletRelHumidity"].ToString().Replace(", %", ""), PERCENT, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.SupplyOutletRelHumidity).RoundAndFormat(0) : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.OutletTemperature).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.OutletTemperature).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirOutletRelHum"].ToString(), PERCENT, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.OutletRelHumidity).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.OutletRelHumidity).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                EmptyRow(tableSelectionData, 1);
                // The refrigerant is the RefrigerantType name of each season's stored number.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["HeaterCoolerRefrigerant"].ToString(), repDict["repFreon"].ToString(), isTherePR ? ((RefrigerantType)ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.FluidTypeCoolerOrRefrigerant).ToString() : "", "", isThereVE ? ((RefrigerantType)ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant).ToString() : "", "", isTherePR, isThereVE, isItNoneHrs);
                // Superheating is summer-only. Subcooling, on the next row, is shown for both
                // seasons, unrounded, in the current culture.
                WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["HeaterCoolerSuperheatingK"].ToString()), KELVIN, "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.Superheating).ToString(CultureInfo.CurrentCulture) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["HeaterCoolerSubcoolingK"].ToString()), KELVIN, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.SubCooling).ToString(CultureInfo.CurrentCulture) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.SubCooling).ToString(CultureInfo.CurrentCulture) : "", "", isTherePR, isThereVE, isItNoneHrs);


                // The winter condensation temperature comes from WinterCondensationTemperature and
                // the summer one from the coil inlet temperature. The evaporation row after it is
                // summer-only and reads the coil outlet temperature.
                WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["HeaterCoolerCondensationTemperature"].ToString()), TEMPERATURE, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterTempHumidData.WinterCondensationTemperature).RoundAndFormat() : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempIn).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, RemoveSubstring(repDict["HeaterCoolerEvaporationTemperatur"].ToString()), TEMPERATURE, "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempOut).RoundAndFormat() : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repAirPressDrop"].ToString(), KPA, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.HydrPressDrop).RoundAndFormat(1, null, DecimalDisplay.Fixed) : "", "", isTherePR, isThereVE, isItNoneHrs);
                // Refrigerant mass flow in kg/s with three decimals; condensate on the next row is
                // summer-only.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repFlowRate"].ToString(), KG_S, isTherePR ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.RefrigerantFlowRate).RoundAndFormat(3) : "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.RefrigerantFlowRate).RoundAndFormat(3) : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repCondensation"].ToString(), KG_H, "", "", isThereVE ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.Condensation).RoundAndFormat(2) : "", "", isTherePR, isThereVE, isItNoneHrs);

                EmptyRow(tableSelectionData, 1);
                // Connections are given in inches for the inlet and in mm for the outlet.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionIn"].ToString(), INCH, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.CoilData.ConnectionIn : "", "", isThereVE ? ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.CoilData.ConnectionIn : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repConnectionOut"].ToString(), MM, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterDX.CoilData.ConnectionOut : "", "", isThereVE ? ProjectDetailsView.dataContext.CalculationUnitData.SummerDX.CoilData.ConnectionOut : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repRestrictions"].ToString(), "", "", "", "", "", isTherePR, isThereVE, isItNoneHrs);
                // Fixed DX limits of 42 bar and 80 °C, the same as for a DX duct cooler.
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxHidraulicPressure"].ToString(), BAR, isTherePR ? "42" : "", "", isThereVE ? "42" : "", "", isTherePR, isThereVE, isItNoneHrs);
                WriteTextWinterSummerSixColumns(tableSelectionData, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, isTherePR ? "80" : "", "", isThereVE ? "80" : "", "", isTherePR, isThereVE, isItNoneHrs);
            }

            EmptyRow(tableSelectionData, 1);
            // Fan data is always printed: from the winter fan data when winter is used, otherwise
            // from summer.
            WriteText(tableSelectionData, repDict["repFansData"].ToString(), "", "", "", "", "", true, true, false, true);
            // Power, current and voltage are shown for the whole unit in the supply column only.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repInputPower"].ToString(), W, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.InputPower : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.InputPower).RoundAndFormat(1, null, DecimalDisplay.Fixed), "");
            // Maximum current is shown with one fixed decimal and nominal voltage as stored, both
            // in the supply column only.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repMaxCurrent"].ToString(), A, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.MaxCurrent : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.MaxCurrent).RoundAndFormat(1, null, DecimalDisplay.Fixed), "");
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanNominalVoltage"].ToString(), V, isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.NominalVoltage : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.NominalVoltage, "");
            EmptyRow(tableSelectionData, 1);
            // Overall efficiency is taken from the supply fan only.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanOverallEfficiency"].ToString(), PERCENT, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanOverallEfficiency : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanOverallEfficiency).RoundAndFormat(0), "");
            EmptyRow(tableSelectionData, 1);
            // The per-fan rows follow under supply and exhaust headings; the exhaust cells stay
            // blank without heat recovery.
            WriteTextFourColumnsShort(tableSelectionData, "", "", repDict["repSupply"].ToString(), isItNoneHrs ? "" : repDict["repExhaust"].ToString());
            // Rotating speed and static pressure are whole numbers, and running current has two
            // decimals.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanRotatingSpeed"].ToString(), RPM, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanRotatingSpeed : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanRotatingSpeed).RoundAndFormat(0), isItNoneHrs ? "" : (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanRotatingSpeed : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanRotatingSpeed).RoundAndFormat(0));
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanRunningCurrent"].ToString(), A, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanRunningCurrent : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanRunningCurrent).RoundAndFormat(2), isItNoneHrs ? "" : (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanRunningCurrent : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanRunningCurrent).RoundAndFormat(2));
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanStatPress"].ToString(), PA, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanStaticPress : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanStaticPress).RoundAndFormat(0), isItNoneHrs ? "" : (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanStaticPress : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanStaticPress).RoundAndFormat(0));
            // Example: with both seasons active, a winter PM power of 0 and a positive summer one,
            // the winter columns still switch to motor power, because isThereControllerApp
            // combines both seasons.
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanUsablePower"].ToString(), W, (isTherePR ? (isThereControllerApp ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM) : (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanUsablePower)) : (isThereControllerApp ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM) : (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanUsablePower))).RoundAndFormat(0), isItNoneHrs ? "": (isTherePR ? (isThereControllerApp ? (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM) : (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanUsablePower)) : (isThereControllerApp ? (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM) : (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanUsablePower))).RoundAndFormat(0));
            // Fan SFP is given per fan with two decimals in kW/(m³/s).
            WriteTextFourColumnsShort(tableSelectionData, repDict["repFanSFP"].ToString(), KW_M3_S, (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanSfp : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanSfp).RoundAndFormat(2), isItNoneHrs ? "" : (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustFanSfp : ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustFanSfp).RoundAndFormat(2));

            // Silencer table with a supply block and an exhaust block, each written only when one
            // of its positions has a type.
            if (isSilencers)
            {
                EmptyRow(tableSelectionData, 1);
                WriteText(tableSelectionData, repDict["AccessoriesSoundAbsorbers"].ToString(), "", "", "", "", "", true, true, false, false);
                if (silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "")
                {
                    WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repSupply"].ToString(), "", "", "");
                    // The last argument is true for every silencer except exhaust outlet, which
                    // passes false.
                    WriteSilencer(tableSelectionData, true, silencerTypeSupplyInlet, silencerSupplyInletPressure, true);
                    WriteSilencer(tableSelectionData, false, silencerTypeSupplyOutlet, silencerSupplyOutletPressure, true);
                }
                if (silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "")
                {
                    WriteTextWinterSummerFourColumns(tableSelectionData, repDict["repExhaust"].ToString(), "", "", "");
                    // The second argument is true with the inlet values and false with the outlet
                    // values.
                    WriteSilencer(tableSelectionData, true, silencerTypeExhaustInlet, silencerExhaustInletPressure, true);
                    WriteSilencer(tableSelectionData, false, silencerTypeExhaustOutlet, silencerExhaustOutletPressure, false);
                }
            }
            // Spacing and the acoustics heading close the selection table, so the heading sits
            // directly above tableGraphs.
            EmptyRow(tableSelectionData, 3);
            WriteTextOneColumn(tableSelectionData, repDict["repAcousticsData"].ToString().ToUpper(), "", true, false, false);
            EmptyRow(tableSelectionData, 1);
            // Eleven columns: 128 for the label, 50 for the unit and 50 for each of the nine
            // values; 128 + 10 × 50 = 628.
            Table tableGraphs = GenerateTable(0, new int[] { 128, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 });

            // NRVU acoustic values get one decimal place; RVU values are whole dB.
            int fixPlaces = isItNrvu ? 1 : 0;
            // Sound data comes from one season only: winter when it is used, otherwise summer.
            if (isTherePR)
            {
                // The nine value columns are indexed 0..8: eight octave bands from 63 to 8000 Hz
                // and the A-weighted total. Each Lw array needs at least nine entries.
                WriteTextElevenColumns(tableGraphs, repDict["repFrequency"].ToString(), HZ, "63", "125", "250", "500", "1000", "2000", "4000", "8000", "dB(A)", false);
                // The outdoor and supply sound power rows are always present.
                WriteTextElevenColumns(tableGraphs, repDict["repOutdoorLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.OutdoorLw[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repSupplyLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyLw[8]).RoundAndFormat(fixPlaces), false);
                if (!isItNoneHrs)
                {
                    WriteTextElevenColumns(tableGraphs, repDict["repExtractLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExtractLw[8]).RoundAndFormat(fixPlaces), false);
                    WriteTextElevenColumns(tableGraphs, repDict["repExhaustLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.ExhaustLw[8]).RoundAndFormat(fixPlaces), false);
                }
                // The bypass row is printed only when the short code contains "B".
                if (ProjectDetailsView.dataContext.ReportData.AhuShortCode.Contains("B"))
                    WriteTextElevenColumns(tableGraphs, repDict["repBypassLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.BypassLw[8]).RoundAndFormat(fixPlaces), false);
                // Casing sound power comes first, then casing sound pressure at 1 m and at 3 m.
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLw[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLp1m"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp1M[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLp3m"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.CasingLp3M[8]).RoundAndFormat(fixPlaces), false);
            }
            else
            {
                // The summer branch repeats the same rows from SummerVd.
                WriteTextElevenColumns(tableGraphs, repDict["repFrequency"].ToString(), HZ, "63", "125", "250", "500", "1000", "2000", "4000", "8000", "dB(A)", false);
                WriteTextElevenColumns(tableGraphs, repDict["repOutdoorLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.OutdoorLw[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repSupplyLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyLw[8]).RoundAndFormat(fixPlaces), false);
                if (!isItNoneHrs)
                {
                    WriteTextElevenColumns(tableGraphs, repDict["repExtractLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExtractLw[8]).RoundAndFormat(fixPlaces), false);
                    WriteTextElevenColumns(tableGraphs, repDict["repExhaustLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.ExhaustLw[8]).RoundAndFormat(fixPlaces), false);
                }
                if (ProjectDetailsView.dataContext.ReportData.AhuShortCode.Contains("B"))
                    WriteTextElevenColumns(tableGraphs, repDict["repBypassLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.BypassLw[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLw"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLw[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLp1m"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp1M[8]).RoundAndFormat(fixPlaces), false);
                WriteTextElevenColumns(tableGraphs, repDict["repCasingLp3m"].ToString(), DB, (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[0]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[1]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[2]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[3]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[4]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[5]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[6]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[7]).RoundAndFormat(fixPlaces), (ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.CasingLp3M[8]).RoundAndFormat(fixPlaces), false);
            }

            // 50 for the seasons image and 608 for the chart, 658 in all.
            Table tablePlot = GenerateTable(0, new int[] { 50, 608 });
            EmptyRow(tablePlot, 3);
            // The plot heading is part of the plot table, so it stays with the chart inside the
            // KeepTogether paragraph.
            WriteTextOneColumn(tablePlot, repDict["repPlot"].ToString().ToUpper(), "", true, false, false);
            EmptyRow(tablePlot, 1);

            // With status 4, the first point of both scatter series is moved to the summer supply
            // and exhaust working points and the chart is exported. This happens before the
            // language block below, which may export again and overwrite "tmpchart.xaml". The
            // moved points are kept in the shared plot model, so the on-screen chart shows them
            // afterwards too.
            if (AhuListView.dataContext.SelectedAhu.Status == 4)
            {
                (AhuListView.dataContext.AhuPlotModel.Series[0] as ScatterSeries).Points[0] = new ScatterPoint((ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow), (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress), Double.NaN, Double.NaN, null);
                (AhuListView.dataContext.AhuPlotModel.Series[1] as ScatterSeries).Points[0] = new ScatterPoint((ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow), (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress), Double.NaN, Double.NaN, null);
                // Exported at 600 x 255 so the canvas fits the 608-wide plot column set further
                // down.
                XamlExporter.Export(AhuListView.dataContext.AhuPlotModel, "tmpchart.xaml", 600, 255);
            }
            // The chart is relabelled only when the report language dictionary differs from the
            // one merged at index 2 of the application resources. Titles and units are set from
            // the report dictionary, the chart is exported, and then the titles are restored from
            // the application resources. The restore keeps the on-screen chart in the UI language
            // after the report is built. Moving it before the export would put UI-language labels
            // into the PDF.
            if (repDict.Source != System.Windows.Application.Current.Resources.MergedDictionaries[2].Source)
            {
                // Axis and series titles come from the report dictionary, while the axis units are
                // fixed strings.
                AhuListView.dataContext.AhuPlotModel.Axes[0].Title = (String)(repDict["ChartFlowRate"]);
                AhuListView.dataContext.AhuPlotModel.Axes[0].Unit = "m³/h";
                AhuListView.dataContext.AhuPlotModel.Axes[1].Title = (String)(repDict["ChartPressure"]);
                AhuListView.dataContext.AhuPlotModel.Axes[1].Unit = "Pa";
                AhuListView.dataContext.AhuPlotModel.Series[0].Title = (String)(repDict["repSupply"]);
                AhuListView.dataContext.AhuPlotModel.Series[1].Title = (String)(repDict["repExhaust"]);
                // The model is invalidated before this export, and again after the titles are
                // restored.
                AhuListView.dataContext.AhuPlotModel.InvalidatePlot(true);
                // This export overwrites any file written by the status-4 block above.
                XamlExporter.Export(AhuListView.dataContext.AhuPlotModel, "tmpchart.xaml", 600, 255);
                AhuListView.dataContext.AhuPlotModel.Axes[0].Title = (String)System.Windows.Application.Current.Resources["ChartFlowRate"];
                AhuListView.dataContext.AhuPlotModel.Axes[0].Unit = "m³/h";
                AhuListView.dataContext.AhuPlotModel.Axes[1].Title = (String)System.Windows.Application.Current.Resources["ChartPressure"];
                AhuListView.dataContext.AhuPlotModel.Axes[1].Unit = "Pa";
                AhuListView.dataContext.AhuPlotModel.Series[0].Title = (String)System.Windows.Application.Current.Resources["repSupply"];
                AhuListView.dataContext.AhuPlotModel.Series[1].Title = (String)System.Windows.Application.Current.Resources["repExhaust"];
                AhuListView.dataContext.AhuPlotModel.InvalidatePlot(true);
            }
            else
                XamlExporter.Export(AhuListView.dataContext.AhuPlotModel, "tmpchart.xaml", 600, 255);

            InlineUIContainer chartContainer = new InlineUIContainer();
            // This first Canvas is replaced by the one loaded from the file.
            Canvas myCanvas = new Canvas();

            // The chart canvas is read back from "tmpchart.xaml" in the working directory, as
            // one of the exports above has just written it.
            using (System.IO.FileStream myStream = new System.IO.FileStream("tmpchart.xaml", System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // The cast requires the exported file's root element to be a Canvas.
                myCanvas = (Canvas)System.Windows.Markup.XamlReader.Load(myStream);
            }
            // 608 equals the second column of tablePlot, so the chart fills the cell next to the
            // 50-wide seasons image.
            myCanvas.Width = 608;
            chartContainer.Child = myCanvas;

            InlineUIContainer seasonsContainer = new InlineUIContainer();
            // The seasons image is a DrawingImage resource in the AKompakt assembly.
            DrawingImage seasonsImage = (DrawingImage)System.Windows.Markup.XamlReader.Load(new System.Xml.XmlTextReader(System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/seasons.xaml")).Stream));

            System.Windows.Controls.Image img = new System.Windows.Controls.Image() { Source = seasonsImage };
            img.Width = 50;
            seasonsContainer.Child = img;

            // One row with two cells: the seasons image on the left and the chart on the right.
            tablePlot.RowGroups[0].Rows.Add(new System.Windows.Documents.TableRow());
            tableRow = tablePlot.RowGroups[0].Rows[tablePlot.RowGroups[0].Rows.Count - 1];
            tableRow.Cells.Add(new System.Windows.Documents.TableCell(new System.Windows.Documents.Paragraph(seasonsContainer)));
            tableRow.Cells.Add(new System.Windows.Documents.TableCell(new System.Windows.Documents.Paragraph(chartContainer)));

            // The plot table is wrapped in a non-wrapping Figure inside a KeepTogether paragraph,
            // so the heading, seasons image and chart move to the next page as one piece and are
            // not split.
            Figure plotFigure = new Figure(tablePlot);
            // The Figure does not wrap text around itself and cannot be moved to a later column;
            // its margin and padding are zero.
            plotFigure.WrapDirection = WrapDirection.None;
            plotFigure.CanDelayPlacement = false;
            plotFigure.Margin = new Thickness(0, 0, 0, 0);
            plotFigure.Padding = new Thickness(0, 0, 0, 0);
            Paragraph plotParagraph = new Paragraph();
            plotParagraph.Margin = new Thickness(0, 0, 0, 0);
            plotParagraph.KeepTogether = true;
            plotParagraph.Inlines.Add(plotFigure);

            // This table closes the main report. Its label is localized, and the address line
            // under it is a fixed literal.
            Table tableInternetAddress = GenerateTable(0, new int[] { 300, 0, 0 });
            EmptyRow(tableInternetAddress, 2);
            WriteText(tableInternetAddress, repDict["EcoInternetAddresss"].ToString(), "", "", "", "", "", false, true, false, false);
            WriteText(tableInternetAddress, "https://www.obrobex.example/", "", "", "", "", "", false, false, false, false);

            // One 660 column for the annex title. The annex table itself is 25 + 395 + 70 + 70 +
            // 100 = 660.
            Table tableSpecificationHeader = GenerateTable(0, new int[] { 660 });
            Table tableSpecification = GenerateTable(0, new int[] { 25, 395, 70, 70, 100 });
            // annex decides later whether the specification section is appended.
            bool annex = false;
            // The annex is built only when the specification setting is on and at least one
            // accessory or control panel exists. Otherwise annex stays false and no extra page is
            // added.
            if (Properties.Settings.Default.Specification)
            {
                if (isThereHcdisHeater || isItDuctWaterHeater || (isThereHcdisHeaterCooler && isThereValveOrPump) || isItDuctCooler || isSilencers || AhuListView.dataContext.IsCheckedControllerC41 || AhuListView.dataContext.IsCheckedControllerC51 || AhuListView.dataContext.IsCheckedControllerC62 || AhuListView.dataContext.IsCheckedControllerC61)
                {
                    annex = true;
                    tableSpecificationHeader.RowGroups[0].Rows.Add(new System.Windows.Documents.TableRow());
                    TableRow specificationHeaderRow = tableSpecificationHeader.RowGroups[0].Rows[tableSpecificationHeader.RowGroups[0].Rows.Count - 1];
                    // The annex title carries today's date from DateTime.Now, not the project date
                    // shown in the header.
                    AddNewCell(specificationHeaderRow, repDict["repVentilationEquipmentInstallationSpecification"].ToString() + " " + DateTime.Now.ToShortDateString(), 0, false, true, false, false);
                    EmptyRow(tableSpecificationHeader, 1);
                    // Header row of the annex table: number, name, product code, quantity and
                    // units.
                    WriteTextFiveColumnsWithBorder(tableSpecification, true, true, new string[] { "Nr.", repDict["repName"].ToString(), repDict["repProductCode"].ToString(), repDict["repQuantity"].ToString(), repDict["repUnits"].ToString() });
                    // Each added row increments the item number; a byte is enough for the few
                    // accessories that can be listed.
                    byte itemNumber = 1;
                    // Changeover and duct heater are exclusive here, and the changeover wins. The
                    // accounting code comes from winter when winter is used.
                    if (isItDuctWaterHeater)
                    {
                        // A leading NewLine in the code, quantity and unit cells lines them up
                        // with the coil name, which takes the second line after its heading.
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["AccessoriesDuctChangeover"].ToString() + ":" + Environment.NewLine + INDENT + newCoilCodeDHCW, Environment.NewLine + (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterDuctChangeoverDHCW.AccountingCode : ProjectDetailsView.dataContext.CalculationUnitData.SummerDuctChangeoverDHCW.AccountingCode), Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    else if (isThereHcdisHeater)
                    {
                        // The duct heater row names newCoilCode, the product code chosen at the
                        // start with winter before summer.
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["repDuctAirHeater"].ToString() + ":" + Environment.NewLine + INDENT + newCoilCode, Environment.NewLine + (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterHcd.AccountingCode : ProjectDetailsView.dataContext.CalculationUnitData.SummerHcd.AccountingCode), Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    if (isThereHcdisHeaterCooler && isThereValveOrPump)
                    {
                        switch (ppuValveType)
                        {
                            case AhuValveType.ThreeWay:
                                // Three-way: valve and actuator on two indented lines, their codes
                                // joined by a space, and quantity and unit given twice.
                                WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["repWaterMixingPoint"].ToString() + ":" + Environment.NewLine + INDENT + repDict["repValve"].ToString() + Environment.NewLine + INDENT + repDict["repActuator"].ToString(), Environment.NewLine + (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.ValveBuhKodas : ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.ValveBuhKodas) + " " + (isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.ActuatorBuhKodas : ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.ActuatorBuhKodas), Environment.NewLine + "1" + Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString() + Environment.NewLine + repDict["repUnit"].ToString() });
                                break;
                            case AhuValveType.ValveAndPump:
                                // Valve-and-pump: one plain row with the mixing point code.
                                WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["repWaterMixingPoint"].ToString(), isTherePR ? ProjectDetailsView.dataContext.CalculationUnitData.WinterPPU.PPUBuhKodas : ProjectDetailsView.dataContext.CalculationUnitData.SummerPPU.PPUBuhKodas, "1", repDict["repUnit"].ToString() });
                                break;
                        }
                        itemNumber++;
                    }
                    if (isItDuctCooler)
                    {
                        // Duct cooler row with the model and accounting code from the summer
                        // cooler results.
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["MainDuctAirCooler"].ToString() + ":" + Environment.NewLine + INDENT + ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.Model, Environment.NewLine + ProjectDetailsView.dataContext.CalculationUnitData.SummerDCWDCF.AccountingCode, Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    if (isSilencers)
                    {
                        // Each stream heading appears only when at least one of its two positions
                        // has a type.
                        bool isSupplySilencer = silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "";
                        bool isExhaustSilencer = silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "";
                        string silencerNames = repDict["AccessoriesSoundAbsorbers"].ToString() + ":"
                            + (isSupplySilencer ? Environment.NewLine + INDENT + repDict["repSupply"].ToString() : "")
                            + (silencerTypeSupplyInlet != "" ? Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesInlet"].ToString() + ": " + silencerTypeSupplyInlet : "")
                            + (silencerTypeSupplyOutlet != "" ? Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesOutlet"].ToString() + ": " + silencerTypeSupplyOutlet : "")
                            + (isExhaustSilencer ? Environment.NewLine + INDENT + repDict["repExhaust"].ToString() : "")
                            + (silencerTypeExhaustInlet != "" ? Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesInlet"].ToString() + ": " + silencerTypeExhaustInlet : "")
                            + (silencerTypeExhaustOutlet != "" ? Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesOutlet"].ToString() + ": " + silencerTypeExhaustOutlet : "");
                        // The codes, quantities and units follow the same line breaks as
                        // silencerNames, blank heading lines included, so each cell lines up with
                        // its silencer name in the same row.
                        string silencerCodes = (isSupplySilencer ? Environment.NewLine : "")
                            + (silencerTypeSupplyInlet != "" ? Environment.NewLine + silencerSupplyInletAccountingCode : "")
                            + (silencerTypeSupplyOutlet != "" ? Environment.NewLine + silencerSupplyOutletAccountingCode : "")
                            + (isExhaustSilencer ? Environment.NewLine : "")
                            + (silencerTypeExhaustInlet != "" ? Environment.NewLine + silencerExhaustInletAccountingCode : "")
                            + (silencerTypeExhaustOutlet != "" ? Environment.NewLine + silencerExhaustOutletAccountingCode : "");
                        // Quantities are one for each fitted position.
                        string silencerQuantities = (isSupplySilencer ? Environment.NewLine : "")
                            + (silencerTypeSupplyInlet != "" ? Environment.NewLine + "1" : "")
                            + (silencerTypeSupplyOutlet != "" ? Environment.NewLine + "1" : "")
                            + (isExhaustSilencer ? Environment.NewLine : "")
                            + (silencerTypeExhaustInlet != "" ? Environment.NewLine + "1" : "")
                            + (silencerTypeExhaustOutlet != "" ? Environment.NewLine + "1" : "");
                        string silencerUnits = (isSupplySilencer ? Environment.NewLine : "")
                            + (silencerTypeSupplyInlet != "" ? Environment.NewLine + repDict["repUnit"].ToString() : "")
                            + (silencerTypeSupplyOutlet != "" ? Environment.NewLine + repDict["repUnit"].ToString() : "")
                            + (isExhaustSilencer ? Environment.NewLine : "")
                            + (silencerTypeExhaustInlet != "" ? Environment.NewLine + repDict["repUnit"].ToString() : "")
                            + (silencerTypeExhaustOutlet != "" ? Environment.NewLine + repDict["repUnit"].ToString() : "");
                        // All silencers share one item number and one table row.
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), silencerNames, silencerCodes, silencerQuantities, silencerUnits });
                        itemNumber++;
                    }
                    // Only one control panel is listed. C4.1 comes first, then C5.1, C6.1 and
                    // C6.2, even when several are checked.
                    if (AhuListView.dataContext.IsCheckedControllerC41)
                    {
                        // The control panel product codes are fixed literals in this code.
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["AhuListControlPanel"].ToString() + " C4.1", "745201515 ", "1", repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    else if (AhuListView.dataContext.IsCheckedControllerC51)
                    {
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["AhuListControlPanel"].ToString() + " C5.1", "745201511", "1", repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    else if (AhuListView.dataContext.IsCheckedControllerC61)
                    {
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["AhuListControlPanel"].ToString() + " C6.1", "1258190", "1", repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                    else if (AhuListView.dataContext.IsCheckedControllerC62)
                    {
                        WriteTextFiveColumnsWithBorder(tableSpecification, true, false, new string[] { itemNumber.ToString(), repDict["AhuListControlPanel"].ToString() + " C6.2", "1258191", "1", repDict["repUnit"].ToString() });
                        itemNumber++;
                    }
                }
            }

            // The order of the blocks sets the order of the pages. The regulation tables come
            // directly after the main table, and only for NRVU units.
            document.Blocks.Add(tableMain);

            if (isItNrvu)
            {
                document.Blocks.Add(tableEconomicalData);
                document.Blocks.Add(tableEconomicalSpecific);
                document.Blocks.Add(tableEconomicalAcoustic);
            }

            // The fixed order after the main and regulation tables is specification, input data,
            // selection data, sound table, chart and internet address.
            document.Blocks.Add(tableTechnicalSpecification);
            document.Blocks.Add(tableInputData);
            document.Blocks.Add(tableSelectionData);
            document.Blocks.Add(tableGraphs);
            document.Blocks.Add(plotParagraph);
            document.Blocks.Add(tableInternetAddress);

            if (annex)
            {
                // The specification starts on a new page.
                Section annexSection = new Section() { BreakPageBefore = true };
                annexSection.Blocks.Add(tableSpecificationHeader);
                annexSection.Blocks.Add(tableSpecification);

                document.Blocks.Add(annexSection);
            }

            // The paginator is created from the finished document before the XPS objects are
            // closed. The PDF is made from this paginator.
            ReportPaginator paginator = new ReportPaginator(document);

            // The document is closed first, then the package, then its stream.
            xpsDocument.Close();
            xpsPackage.Close();
            xpsMemoryStream.Close();

            // The paginator and the model code go to the helper together with both flags.
            PdfCreatingHelper pdfCreatingHelper = new PdfCreatingHelper();
            pdfCreatingHelper.CreateOpenOrSavePDF(paginator, ProjectDetailsView.dataContext.ReportData.AhuCode, saveFile, showPdf, "");
            // The PDF helper's file name is kept so it can be used after this call.
            pdfFileName = pdfCreatingHelper.fileName;
        }
    }
}
