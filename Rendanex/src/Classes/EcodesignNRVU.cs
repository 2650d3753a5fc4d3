/*
 * Builds a single-table ecodesign report for the selected unit and passes it to a PDF helper, all
 * from the constructor. The constructor reads shared state from the ProjectDetailsView and
 * AhuListView data contexts. It picks winter or summer figures depending on whether winter
 * operation data is in use, and fills the table one row at a time through WriteText. For class B
 * units it returns before anything is built. The nested paginator wraps each laid-out page with a
 * drawn header and footer before the PDF helper takes the pages.
 */
using System;
using System.Windows.Documents;
using System.Windows.Media;
using Rendanex.Views;
using System.Windows;
using AhuOptionsData = AKompakt.Structures.AhuOptionsData;
using RendanexSpecificData = AKompakt.Structures.RendanexSpecificData;
using EuroData = AKompakt.Structures.EuroData;
using System.Windows.Markup;
using System.Xml;
using Rendanex.Helpers;
using AKompakt.Enums;
using System.Globalization;

namespace Rendanex.Classes
{
    class EcodesignNRVU
    {
        private const byte FONT_SIZE = 14;
        private const string FONT_NAME = "Arial";
        private const string PA = "[Pa]";
        private const string KW = "[kW]";
        private const string PERCENT = "[%]";
        private const string W_M3_S = "[W/(m³/s)]";

        /// <summary>
        /// Loaded per report from the report-language XAML, so every label below follows
        /// ReportLanguage; a key missing from that dictionary makes the ToString calls throw.
        /// </summary>
        private ResourceDictionary dictNew;
        /// <summary>
        /// Shared between the constructor and WriteText; it must hold a table with at least one row
        /// group before WriteText is first called.
        /// </summary>
        private Table table;

        /// <summary>
        /// Appends one row of exactly five cells to the first row group, so the constructor must
        /// add that group first (it does so right before the first call). Omitted trailing texts
        /// become empty cells. The second cell's span stretches the value text across the following
        /// columns. The bold variant makes a heading row: the first cell gets size 16 and spans
        /// four columns, and the whole row becomes demi-bold.
        /// </summary>
        private void WriteText(string text1, string text2, string text3, string text4 = "", string text5 = "", bool boldFont = false, byte _columnSpanSecondColumn = 1)
        {
            table.RowGroups[0].Rows.Add(new TableRow());

            // The row just added is always the last one, so it is fetched by index instead of
            // keeping the new TableRow in a variable.
            var lastRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];

            lastRow.Cells.Add(new TableCell());
            lastRow.Cells[0].Blocks.Add(new Paragraph(new Run(text1)));
            lastRow.Cells[0].TextAlignment = TextAlignment.Left;

            lastRow.Cells.Add(new TableCell());
            lastRow.Cells[1].Blocks.Add(new Paragraph(new Run(text2)));
            lastRow.Cells[1].ColumnSpan = _columnSpanSecondColumn;

            lastRow.Cells.Add(new TableCell());
            lastRow.Cells[2].Blocks.Add(new Paragraph(new Run(text3)));

            lastRow.Cells.Add(new TableCell());
            lastRow.Cells[3].Blocks.Add(new Paragraph(new Run(text4)));

            lastRow.Cells.Add(new TableCell());
            lastRow.Cells[4].Blocks.Add(new Paragraph(new Run(text5)));

            if (boldFont)
            {
                lastRow.FontWeight = FontWeights.DemiBold;
                lastRow.Cells[0].FontSize = 16;
                lastRow.Cells[0].ColumnSpan = 4;
            }
        }

        /// <summary>
        /// The constructor does all the work: it either builds and emits the report, or returns
        /// early with nothing produced for class B. isC62ForSticker only affects the model code
        /// rewrite, and isSticker is passed negated to the PDF helper.
        /// </summary>
        public EcodesignNRVU(bool isSticker, bool isC62ForSticker, string saveFilePath)
        {
            // A supply-only unit counts as unidirectional; every other type is reported as
            // bidirectional with a heat recovery system.
            bool isUnidirectional = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Supply;
            if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.B) return;

            dictNew = new ResourceDictionary { Source = new Uri("pack://application:,,,/AKompakt;component/Resources/Languages/" + ProjectDetailsView.dataContext.ReportLanguage + ".xaml") };

            // These values are a landscape page in device-independent units: 1122 / 96 ≈ 11.69 in
            // and 794 / 96 ≈ 8.27 in.
            FlowDocument doc = new FlowDocument
            {
                PageWidth = 1122,
                PageHeight = 794
            };
            // Setting the column width to the full page width stops FlowDocument from splitting
            // the content into several text columns.
            doc.ColumnWidth = doc.PageWidth;
            doc.PagePadding = new Thickness(70, 80, 40, 70);

            table = new Table
            {
                Margin = new Thickness(0),
                FontFamily = new FontFamily(FONT_NAME),
                FontSize = FONT_SIZE,
                CellSpacing = 5
            };

            for (byte i = 0; i < 5; i++)
                table.Columns.Add(new TableColumn());

            // The columns add up to 460 + 4 × 130 = 980. With six 5-unit cell gaps that makes
            // 1010, which fits the 1122 − 70 − 40 = 1012 left between the side paddings.
            table.Columns[0].Width = new GridLength(460);
            table.Columns[1].Width = new GridLength(130);
            table.Columns[2].Width = new GridLength(130);
            table.Columns[3].Width = new GridLength(130);
            table.Columns[4].Width = new GridLength(130);

            table.RowGroups.Add(new TableRowGroup());

            WriteText(dictNew["EcoEuroRendanexData"].ToString(), " ", " ", " ", " ", boldFont: true);

            WriteText(dictNew["EcoTrademark"].ToString(), ProjectDetailsView.dataContext.ReportData.Trademark, " ", _columnSpanSecondColumn: 1);

            // This writes the changed code back into the shared ReportData, so it lasts beyond
            // this report. It also changes the model row below and the name handed to the PDF
            // helper.
            if (AhuListView.dataContext.SelectedAhu.AhuCode.Contains("-C6.2-") || isC62ForSticker)
                ProjectDetailsView.dataContext.ReportData.AhuCode = ProjectDetailsView.dataContext.ReportData.AhuCode.Replace("-C6.1-",
                        "-C6.2-");
            WriteText(dictNew["EcoModel"].ToString(),ProjectDetailsView.dataContext.ReportData.AhuCode," ", " ", " ", _columnSpanSecondColumn:4);

            WriteText(dictNew["EcoTypology"].ToString(), dictNew["repNRVU"].ToString(), " ", " ", " ", _columnSpanSecondColumn:4);

            // x first holds the heat recovery type label. After that row is written, it is reused
            // for the formatted balanced thermal efficiency.
            var x = "";
            WriteText("", dictNew[isUnidirectional ? "EcoUnidirectional" : "EcoBidirectional"].ToString(), " ", " ", " ", _columnSpanSecondColumn: 2);

            // Rotary maps to regenerative, the three plate-style types map to recuperative, and
            // anything else (Supply included) reports no system.
            switch (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType)
            {
                case AhuType.Rotary:
                    x = dictNew["repOther"] + " (" + dictNew["EcoRegenerativeSystem"] + ")";
                    break;
                case AhuType.Cross:
                case AhuType.Counterflow:
                case AhuType.Plate:
                    x = dictNew["repOther"] + " (" + dictNew["EcoRecuperativeSystem"] + ")";
                    break;
                default:
                    x = dictNew["EcoNoneSystem"].ToString();
                    break;
            }
            WriteText(dictNew["repTypeOfHRS"].ToString(), x, " ", " ", " ", _columnSpanSecondColumn: 3);

            bool complains;
            var minimumFanEfficiency = "";
            var minimumHrsEfficiency = "";
            string ventComponentsPressureDrop;
            string effectivePowerInput;
            string sfpInt;
            string sfpIntLimit;
            string fanStaticEfficiency;
            // When winter operation data is in use, every seasonal figure comes from the winter
            // set; otherwise all of them come from the summer set. The two sets are never mixed.
            if (ProjectDetailsView.dataContext.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed)
            {
                // Supply and exhaust drops are added before formatting, so a single figure covers
                // both air streams.
                ventComponentsPressureDrop = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).VentComponentPdWinterSupply +
                                  ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).VentComponentPdWinterExhaust,
                                  0);
                effectivePowerInput = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).EffectElPowerInputWinter, 2);

                // Only one of minimumFanEfficiency and minimumHrsEfficiency is filled. The other
                // stays empty and is only read on the branch at the matching isUnidirectional test
                // further down.
                if (isUnidirectional) minimumFanEfficiency = ((EuroData)ProjectDetailsView.dataContext.ReportData).MinimumFanEfficiencyWinter2018.ToString();
                else minimumHrsEfficiency = ((EuroData)ProjectDetailsView.dataContext.ReportData).MinimumEfficiencyHRSWinter2018.ToString();

                sfpInt = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).SfPintWinter, 0);
                sfpIntLimit = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).SfPintlimitWinter2018, 0);
                complains = ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ComplainsWinter2018;
                fanStaticEfficiency = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.CalculationUnitData.WinterVd.SupplyFanStaticEfficiency, 0);
                x = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.CalculationUnitData.WinterHed.BalancedEfficiency, 0);
            }
            else
            {
                ventComponentsPressureDrop = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).VentComponentPdSummerSupply +
                                  ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).VentComponentPdSummerExhaust,
                                  0);
                effectivePowerInput = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).EffectElPowerInputSummer, 2);

                if (isUnidirectional) minimumFanEfficiency = ((EuroData)ProjectDetailsView.dataContext.ReportData).MinimumFanEfficiencySummer2018.ToString();
                else minimumHrsEfficiency = ((EuroData)ProjectDetailsView.dataContext.ReportData).MinimumEfficiencyHRSSummer2018.ToString();

                sfpInt = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).SfPintSummer, 0);
                sfpIntLimit = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).SfPintlimitSummer2018, 0);
                complains = ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ComplainsSummer2018;
                fanStaticEfficiency = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.CalculationUnitData.SummerVd.SupplyFanStaticEfficiency, 0);
                x = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.CalculationUnitData.SummerHed.BalancedEfficiency, 0);
            }

            WriteText(dictNew["repIntPressureDropOfVentilationComponents"].ToString(), PA, ventComponentsPressureDrop);
            WriteText(dictNew["repIntPressureDropOfNonVentilationComponents"].ToString(), PA, NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).IntPressureDropNonVentilationComponents, 0));
            WriteText(dictNew["repEffectiveElectricPowerInput"].ToString(), KW, effectivePowerInput);
            WriteText(dictNew["EcoMaxIntLeakage"].ToString(), PERCENT, ((EuroData)ProjectDetailsView.dataContext.ReportData).MaxInternalLeakage.ToString());
            // An all-empty row acts as vertical spacing before the requirements heading.
            WriteText("", "", "", "", "");
            WriteText(dictNew["repCommissionRegulationEuNo1253EcodesignRequirements"].ToString(), "", "", "", "", boldFont: true);
            // A column header row: "Value" sits over the third cell and "2018" over the fourth,
            // where the thresholds below appear.
            WriteText("", "", dictNew["repValue"].ToString(), "2018");
            // The threshold column shows the 2018 minimum that was filled in above for this same
            // isUnidirectional value.
            if (isUnidirectional) WriteText(dictNew["repTheFanEfficiency"] + ", ȠVu", PERCENT, fanStaticEfficiency, "≥ " + minimumFanEfficiency);
            else WriteText(dictNew["repTheThermalEfficiencyOfHRS"] + ", Ƞt_nrvu (EN308)", PERCENT, x, "≥ " + minimumHrsEfficiency);

            // The limit is prefixed with "≤", while the efficiency rows use "≥".
            WriteText(dictNew["repInternalSpecificFanPower"] + ", SFPint" + (isUnidirectional ? "_limit" : ""), W_M3_S, sfpInt, "≤ " + sfpIntLimit);
            WriteText(dictNew["repTypeOfDriveVariableSpeed"].ToString(), "", dictNew["repInstalled"].ToString(), dictNew["repNecessary"].ToString());
            // The thermal bypass requirement row only applies to bidirectional units.
            if (!isUnidirectional)
                WriteText(dictNew["repThermalBypassFacility"].ToString(), "", dictNew["repExist"].ToString(), dictNew["repNecessary"].ToString());
            WriteText(dictNew["repWarningFilterIsClogged"].ToString(), "", dictNew["repExist"].ToString(), dictNew["repNecessary"].ToString());
            // The verdict reflects the complains flag of whichever season was chosen above.
            WriteText(dictNew["repUnitConformityAssessmen"].ToString(), "", "", dictNew[complains ? "repComplies" : "repNonComplies"].ToString());

            // The table goes into the document only after all rows are written. Any later
            // WriteText call would still change this same table.
            doc.Blocks.Add(table);

            DocumentPaginator docPaginator = new EcodesignPaginator(doc);

            PdfCreatingHelper pdfCreatingHelper = new PdfCreatingHelper();

            // The file name argument is the AhuCode, which may already have been rewritten to the
            // -C6.2- form.
            pdfCreatingHelper.CreateOpenOrSavePDF(docPaginator, ProjectDetailsView.dataContext.ReportData.AhuCode, false, !isSticker, saveFilePath);
        }

        /// <summary>
        /// Passes page count, size and source straight through to the FlowDocument's own paginator
        /// and changes only GetPage, which adds a header and footer around each page.
        /// </summary>
        private class EcodesignPaginator : DocumentPaginator
        {
            private readonly DocumentPaginator _flowDocumentpaginator;

            public EcodesignPaginator(FlowDocument document)
            {
                _flowDocumentpaginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
            }

            public override bool IsPageCountValid => _flowDocumentpaginator.IsPageCountValid;

            public override int PageCount => _flowDocumentpaginator.PageCount;

            public override Size PageSize
            {
                get => _flowDocumentpaginator.PageSize;
                set => _flowDocumentpaginator.PageSize = value;
            }

            public override IDocumentPaginatorSource Source => _flowDocumentpaginator.Source;

            public override DocumentPage GetPage(int pageNumber)
            {
                // The wrapped page keeps its size, bleed box and content box in the return value;
                // only its visual is replaced.
                DocumentPage documentPage = _flowDocumentpaginator.GetPage(pageNumber);

                ContainerVisual containerVisual = new ContainerVisual();
                // The DPI scale is required by the FormattedText in the footer.
                double pixelsPerDip = VisualTreeHelper.GetDpi(containerVisual).PixelsPerDip;

                var headerVisual = new DrawingVisual();
                using (var dc = headerVisual.RenderOpen())
                {
                    //Logo
                    using var logoReader = new XmlTextReader(
                        Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/FenrarixLogoReport.xaml")).Stream);
                    // The logo dictionary is loaded again from the resource stream for every page
                    // requested.
                    ResourceDictionary logoDictionary = (ResourceDictionary)XamlReader.Load(logoReader);
                    ImageSource imageSource = new DrawingImage((logoDictionary["FenrarixLogo"] as DrawingImage).Drawing);
                    // The logo box starts 190.6 from the right edge and is 157 wide, so it ends
                    // 33.6 from the edge. On a 1122-wide page it runs from 931.4 to 1088.4.
                    dc.DrawImage(imageSource, new Rect(documentPage.Size.Width - 190.6, 33.6, 157, 32));
                    // The header rule ends 230 from the right edge (892 on a 1122-wide page),
                    // which leaves a gap before the logo.
                    dc.DrawLine(new System.Windows.Media.Pen(new SolidColorBrush(System.Windows.Media.Color.FromArgb(255,26,80,154)), 1),
                        new Point(67, 58), new Point(documentPage.Size.Width - 230, 58));
                    //Linija
                }

                // Children draw in order: header first, then page content over it, then footer on
                // top.
                containerVisual.Children.Add(headerVisual);
                containerVisual.Children.Add(documentPage.Visual); //Turinys

                var footerVisual = new DrawingVisual();
                using (var dc = footerVisual.RenderOpen())
                {
                    Typeface typeface = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                    FormattedText footerText = new FormattedText("Example Air Systems Ltd., 1 Example Street, 00000 Example City, ph. +000 0 0000000, fax +000 0 0000001",
                        CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 8, Brushes.Black, pixelsPerDip);

                    double leftDrawingPoint = 67;

                    // The footer rule sits 47 above the bottom edge (747 on a 794-high page). The
                    // size-8 text starts 2 below it, at 749.
                    dc.DrawLine(new System.Windows.Media.Pen(Brushes.Black, 1), new Point(leftDrawingPoint, documentPage.Size.Height - 47), new Point(documentPage.Size.Width - 34,
                        documentPage.Size.Height - 47));
                    dc.DrawText(footerText, new Point(leftDrawingPoint, documentPage.Size.Height - 45));
                }
                containerVisual.Children.Add(footerVisual);

                return new DocumentPage(containerVisual, documentPage.Size, documentPage.BleedBox, documentPage.ContentBox);
            }
        }
    }
}
