/*
 * Builds a landscape PDF datasheet of ecodesign figures for the selected air handling unit from
 * the shared project and report data, unless its class is CE. The constructor loads a language
 * dictionary and fills a four-column table one row at a time through WriteText and WriteNote,
 * which both append to the shared table field. It then places a sticker block in the first row,
 * spanning every row already added, so all other rows must exist first. EcodesignPaginator wraps
 * the flow document's paginator and draws a header logo with rules and a footer onto each page
 * before PdfCreatingHelper produces the file.
 */
using AKompakt.Enums;
using AKompakt.Helpers;
using AKompakt.Structures;
using Rendanex.Helpers;
using Rendanex.Views;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace Rendanex.Classes
{
    class Ecodesign
    {
        /// <summary>
        /// Used for the table text and again by the paginator's footer typeface.
        /// </summary>
        const byte FONT_SIZE = 10;
        const string FONT_NAME = "Arial";

        /// <summary>
        /// Unit suffixes carry a leading space so they can be appended straight after a formatted
        /// number.
        /// </summary>
        const string M3_H = " m³/h";
        const string KWH_ANNUM = " kWh/annum";

        /// <summary>
        /// Localized labels for the report language; every key passed to WriteText, WriteNote or
        /// looked up here must exist in it.
        /// </summary>
        readonly ResourceDictionary dictNew;

        /// <summary>
        /// Shared by WriteText and WriteNote, which only ever append rows to its first row group.
        /// </summary>
        Table table;

        /// <summary>
        /// isC62ForSticker only affects the model code rewrite, and isSticker is only passed on,
        /// negated, to the PDF call at the end.
        /// </summary>
        public Ecodesign(bool isSticker, bool isC62ForSticker, string saveFilePath)
        {
            bool isUnit = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Unit;

            // For CE units the constructor returns before the dictionary and table are created, so
            // no document is produced.
            if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.CE)
            {
                 return;
            }

            dictNew = new ResourceDictionary
            {
                Source = new Uri($@"pack://application:,,,/AKompakt;component/Resources/Languages/{ProjectDetailsView.dataContext.ReportLanguage}.xaml")
            };

            // Width is greater than height, so the page is landscape; a column width equal to the
            // page width keeps the content in a single column.
            var fd = new FlowDocument { PageWidth = 1122, PageHeight = 794 };
            fd.ColumnWidth = fd.PageWidth;
            fd.PagePadding = new Thickness(70, 80, 40, 40);

            table = new Table
            {
                Margin = new Thickness(0),
                FontFamily = new FontFamily(FONT_NAME),
                FontSize = FONT_SIZE,
                CellSpacing = 5
            };

            // Column widths sum to 170+290+20+530 = 1010, which fits the 1122 page width minus
            // 70+40 horizontal padding (1012).
            for (byte c = 0; c < 4; c++)
            {
                table.Columns.Add(new TableColumn());
            }

            table.Columns[0].Width = new GridLength(170);
            table.Columns[1].Width = new GridLength(290);
            table.Columns[2].Width = new GridLength(20);
            table.Columns[3].Width = new GridLength(530);

            // The single row group that every row in this class goes into.
            table.RowGroups.Add(new TableRowGroup());

            // Header row: being bold, its label spans the first two columns, which pushes its
            // blank value cell into the narrow third column.
            WriteText("EcoEuroRendanexData", " ", true);
            
            WriteText("EcoTrademark", ProjectDetailsView.dataContext.ReportData.Trademark);
            

            // When the code matches, the shared ReportData.AhuCode is rewritten, so the model row
            // and the PDF name both show the C6.2 code.
            if (AhuListView.dataContext.SelectedAhu.AhuCode.Contains("-C6.2-") | isC62ForSticker)
            {
                ProjectDetailsView.dataContext.ReportData.AhuCode = ProjectDetailsView.dataContext.ReportData.AhuCode.Replace("-C6.1-", "-C6.2-");
            }

            WriteText("EcoModel", ProjectDetailsView.dataContext.ReportData.AhuCode);

            // Three values are shown, but only the middle one, Sec[1], decides the class below.
            WriteText("EcoSec", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[0], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[1], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[2], 1)} kWh/(m²⋅a)");
            double _sec = ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[1];
            // Each threshold is a strict less-than, checked from the lowest upward; for example
            // Sec[1] = -30 is not below -34 but is below -26, giving "B", while exactly -42 gives
            // "A". Zero, positive values and NaN fall through to "G".
            var secClass = "G";
            if (_sec < -42) //A+ A B C D E F G
            {
                secClass = "A+";
            }
            else if (_sec < -34)
            {
                secClass = "A";
            }
            else if (_sec < -26)
            {
                secClass = "B";
            }
            else if (_sec < -23)
            {
                secClass = "C";
            }
            else if (_sec < -20)
            {
                secClass = "D";
            }
            else if (_sec < -10)
            {
                secClass = "E";
            }
            else if (_sec < 0)
            {
                secClass = "F";
            }
            WriteText("SecClass", secClass);
            
            WriteText("EcoTypology", ProjectDetailsView.dataContext.ReportData.Typology == Typology.Bidirectional ? dictNew["EcoBidirectional"].ToString() : dictNew["EcoUnidirectional"].ToString());
            WriteText("EcoDriveType", ProjectDetailsView.dataContext.ReportData.DriveType == AKompakt.Enums.DriveType.Multispeed ? dictNew["EcoMultispeedDrive"].ToString() : dictNew["EcoVariablespeedDrive"].ToString());

            // Stays empty for any heat recovery type other than the three handled cases.
            string hrsSystem="";
            switch (((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).RendanexHrsType)
            {
                case RendanexHrsType.Recuperative:
                    hrsSystem = dictNew["EcoRecuperativeSystem"].ToString();
                    break;
                case RendanexHrsType.Regenerative:
                    hrsSystem = dictNew["EcoRegenerativeSystem"].ToString();
                    break;
                case RendanexHrsType.None:
                    hrsSystem = dictNew["EcoNoneSystem"].ToString();
                    break;
            }
            WriteText("EcoHeatRecovSystem", hrsSystem);            
            // Units print the localized "not applicable" text instead of a thermal efficiency.
            WriteText("EcoThermalEfficiency", isUnit ? dictNew["EcoNotapplicable"].ToString() : $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ThermalEfficiency)} %");
            WriteText("EcoMaxFlowRate", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).MaxFlowRate)}{M3_H}");
            WriteText("EcoFanDriveElPower", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).PowerMaxFlowRate)} W");
            WriteText("EcoSoundPowerLevel", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).CasingLwa)} dBA");
            WriteText("EcoRefFlowRate", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ReferFlowRate, 3)} m³/s");
            WriteText("EcoRefPressDiff", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ReferPressDiff)} Pa");
            WriteText("EcoSpi", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Spi, 2)} W/(m³/h)");

            // Printed with the current culture and without the rounding used for the other
            // figures.
            WriteText("EcoControlFactor", ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ControlFactor.ToString(CultureInfo.CurrentCulture));
            WriteText("EcoControlTypology", ((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ControlTypology == ControlTypology.CentralControl ? dictNew["EcoCentralControl"].ToString() : dictNew["EcoLocalControl"].ToString());

            WriteText("EcoMaxExtLeakage", $"{NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.ReportData.MaxExternalLeakage, 1)} %");
            // Units get no internal leakage row; recuperators label the same MaxInternalLeakage
            // value as carry-over.
            if (!isUnit)
            {
                WriteText(ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType == AhuType.Recuperator ? "EcoCarryOver" : "EcoMaxIntLeakage", $"{NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.ReportData.MaxInternalLeakage, 1)} %");
            }

            WriteText("EcoFiltersWarning", dictNew["EcoFiltersMessage"].ToString());

            // The grill instruction row appears only for units.
            if (isUnit)
            {
                WriteText("EcoGrillInstruction", dictNew["EcoGrillMessage"].ToString());
            }

            WriteText("EcoInternetAddresss", ProjectDetailsView.dataContext.ReportData.InternetAddress);

            WriteText("EcoAec", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Aec[0], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Aec[1], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Aec[2], 1)}{KWH_ANNUM}");
            WriteText("EcoAhs", $"{NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[0], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[1], 1)} / {NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[2], 1)}{KWH_ANNUM}");
            WriteText("EcoClimateZones", dictNew["EcoClimateExplanation"].ToString());

            // Regenerative heat recovery selects the first note; every other type, None included,
            // gets the second.
            if (((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).RendanexHrsType == RendanexHrsType.Regenerative)
            {
                WriteNote("EcoNote1");
            }
            else
            {
                WriteNote("EcoNote2");
            }

            // The first row is the bold header row; its first cell spans two columns and its
            // second cell takes the third, so Cells[2] falls in the wide fourth column.
            var stick = new EcoStickerHelper();
            var firstRow = table.RowGroups[0].Rows[0];
            firstRow.Cells.Add(new TableCell());
            firstRow.Cells.Add(new TableCell());
            firstRow.Cells[2].Blocks.Add(stick.GenerateEcoSticker(ProjectDetailsView.dataContext.ReportData, isUnit, false, false));
            firstRow.Cells[2].TextAlignment = TextAlignment.Center;
            // RowSpan uses the row count at this point, so this must run after the last WriteText
            // and WriteNote call for the sticker to span the whole table.
            firstRow.Cells[2].RowSpan = table.RowGroups[0].Rows.Count;
            fd.Blocks.Add(table);

            // Pages are drawn through the wrapper so each one gets the logo header and the footer.
            DocumentPaginator paginator = new EcodesignPaginator(fd);
            
            PdfCreatingHelper creator = new PdfCreatingHelper();
            creator.CreateOpenOrSavePDF(paginator, ProjectDetailsView.dataContext.ReportData.AhuCode, false, !isSticker, saveFilePath);
        }

        /// <summary>
        /// Adds ten empty single-cell rows as vertical spacing, then a row with the localized note
        /// heading and a row with the localized note given by the key, spanning two columns.
        /// </summary>
        void WriteNote(string text)
        {
            for (int j=0;j<10;j++)
            {
                table.RowGroups[0].Rows.Add(new TableRow());
                var newRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
                newRow.Cells.Add(new TableCell());
                newRow.Cells[0].Blocks.Add(new Paragraph(new Run()));
            }
            table.RowGroups[0].Rows.Add(new TableRow());
            var newRow1 = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            newRow1.Cells.Add(new TableCell());
            newRow1.Cells[0].Blocks.Add(new Paragraph(new Run(dictNew["repNote"].ToString())));
            newRow1.Cells[0].TextAlignment = TextAlignment.Left;
            table.RowGroups[0].Rows.Add(new TableRow());
            var newRow2 = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            newRow2.Cells.Add(new TableCell());
            newRow2.Cells[0].Blocks.Add(new Paragraph(new Run(dictNew[text].ToString())));
            newRow2.Cells[0].TextAlignment = TextAlignment.Left;
            newRow2.Cells[0].ColumnSpan = 2;

        }

        /// <summary>
        /// Appends one row: the localized label for text1 in the first cell and text2, used as
        /// given, in the second. Bold rows use DemiBold weight, a 12-point label and let the label
        /// span two columns.
        /// </summary>
        void WriteText(string text1, string text2, bool boldFont = false)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            var newRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];

            newRow.Cells.Add(new TableCell());
            newRow.Cells[0].Blocks.Add(new Paragraph(new Run(dictNew[text1].ToString())));
            newRow.Cells[0].TextAlignment = TextAlignment.Left;

            newRow.Cells.Add(new TableCell());
            newRow.Cells[1].Blocks.Add(new Paragraph(new Run(text2)));

            if (boldFont)
            {
                newRow.FontWeight = FontWeights.DemiBold;
                newRow.Cells[0].FontSize = 12;
                newRow.Cells[0].ColumnSpan=2;
            }
        }

        /// <summary>
        /// Passes page count, size and source straight through to the flow document's paginator and
        /// only changes the visuals returned by GetPage.
        /// </summary>
        class EcodesignPaginator : DocumentPaginator
        {
            private readonly DocumentPaginator _flowDocumentpaginator;

            // Constructor.
            public EcodesignPaginator(FlowDocument document)
            {
                // A FlowDocument exposes its paginator through the IDocumentPaginatorSource
                // interface.
                _flowDocumentpaginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
            }

            public override bool IsPageCountValid => _flowDocumentpaginator.IsPageCountValid;

            public override int PageCount => _flowDocumentpaginator.PageCount;

            /// <summary>
            /// Setting the size here resizes the inner paginator directly.
            /// </summary>
            public override Size PageSize { get => _flowDocumentpaginator.PageSize; set => _flowDocumentpaginator.PageSize = value; }

            public override IDocumentPaginatorSource Source => _flowDocumentpaginator.Source;


            public override DocumentPage GetPage(int pageNumber)
            {
                // First, get the page from the inner paginator and get its dimensions.
                DocumentPage page = _flowDocumentpaginator.GetPage(pageNumber);

                // We'll use visuals in order to draw the footer and logo

                var container = new ContainerVisual();
                // Needed by the FormattedText used for the footer.
                double pixelsPerDip = VisualTreeHelper.GetDpi(container).PixelsPerDip;

                var imgVisual = new DrawingVisual();

      

                // Adding logo

                using (DrawingContext context = imgVisual.RenderOpen())
                {
                    
                    using Stream logo = System.Windows.Application.GetResourceStream(new Uri(@"pack://application:,,,/AKompakt;component/Resources/Images/FenrarixLogoReport.xaml")).Stream;
                    using var xmlReader = new XmlTextReader(logo);

                    // The resource dictionary must contain a DrawingImage keyed "FenrarixLogo". A
                    // different type makes this cast throw.
                    var drawing = (DrawingImage)((ResourceDictionary)XamlReader.Load(xmlReader))["FenrarixLogo"];
                    // Only the Drawing of the dictionary entry is reused, wrapped in a new
                    // DrawingImage.
                    ImageSource imgdrawing = new DrawingImage(drawing.Drawing);

                    // Two passes treat the page as two halves; with width 1122, pass 0 draws a
                    // rule from 67 to 331 and a logo at x 931.4, and pass 1 draws a logo at x
                    // 370.4 and a rule from 628 to 891, so each half gets a rule followed by a
                    // logo.
                    for (byte pass = 0; pass <= 1; pass++)
                    {
                        // Adding line below

                        var line = new Pen(new SolidColorBrush(Color.FromArgb(255, 26, 80, 154)), 1);
                        context.DrawImage(imgdrawing, new Rect(page.Size.Width / (pass + 1) - 185.0 - 5.6, 33.6, 165.0 - 8.0, 32));
                        context.DrawLine(line, new Point(page.Size.Width * pass / (pass + 1) + 67.0, 58), new Point(page.Size.Width / (2 - pass) - 230.0, 58));
                    }

                }
                // The logo visual is added before the page content, so the content is drawn over
                // it.
                container.Children.Add(imgVisual);
                container.Children.Add(page.Visual);

                // Adding footer

                var footerVisual = new DrawingVisual();
                using (DrawingContext context = footerVisual.RenderOpen())
                {

                    Typeface typeface = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                    // Eight-point black text, drawn once under each half's footer rule.
                    FormattedText text = new FormattedText("Example Ventilation Ltd, 1 Sample str., 00000 Sample City, Exampleland, ph. +000 0 0000000, fax +000 0 0000001", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 8, Brushes.Black, pixelsPerDip);
                    for (byte pass = 0; pass <= 1; pass++)
                    {
                        // Adding line below

                        var line = new Pen(Brushes.Black, 1);
                        // Pass 0 starts at x 67, and pass 1 starts at half the width plus 67,
                        // which is 628 for a width of 1122.
                        var x = page.Size.Width * pass / (pass + 1) + 67.0;

                        // The rule runs to half the width minus 34 on the first pass and to the
                        // full width minus 34 on the second, 47 units above the bottom edge.
                        context.DrawLine(line, new Point(x, page.Size.Height - 47), new Point(page.Size.Width / (2 - pass) - 34.0, page.Size.Height - 47));

                        // The text is placed 2 units below the rule.
                        context.DrawText(text, new Point(x, page.Size.Height - 45));

                    }

                }
                // Added last, so the footer is drawn over the page content.
                container.Children.Add(footerVisual);

                // Keeps the inner page's size, bleed box and content box so pagination and
                // printing see the same layout.
                return new DocumentPage(container, page.Size, page.BleedBox, page.ContentBox);

            }

        }

    }
}
