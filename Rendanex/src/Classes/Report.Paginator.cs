/*
 * Wraps a FlowDocument's own paginator so that every page it produces gets a drawn header and
 * footer around the flowed content. Page count, page size and source are passed straight through
 * to the inner paginator, so setting PageSize here reflows the document itself. GetPage takes the
 * content page from the inner paginator, draws the header into one DrawingVisual and the footer
 * into another, and stacks header, content and footer in a ContainerVisual in that order. The
 * returned page keeps the inner page's size, bleed box and content box, so the decorations are
 * drawn on the same page area rather than moving the content.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Rendanex.Views;

namespace Rendanex.Classes
{
    internal static partial class Report
    {
        public class ReportPaginator : DocumentPaginator
        {
            /// <summary>
            /// Inner paginator of the wrapped document; all layout and page counting is delegated
            /// to it.
            /// </summary>
            private DocumentPaginator _flowDocumentpaginator;
            private readonly FlowDocument _flowDocument;

            public ReportPaginator(FlowDocument document)
            {
                _flowDocumentpaginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
                _flowDocument = document;
            }

            public override bool IsPageCountValid
            {
                get
                {
                    return _flowDocumentpaginator.IsPageCountValid;
                }
            }

            public override int PageCount
            {
                get
                {
                    return _flowDocumentpaginator.PageCount;
                }
            }

            public override Size PageSize
            {
                get
                {
                    return _flowDocumentpaginator.PageSize;
                }

                // Changing the size here changes the inner paginator's page size, which reflows
                // the document and can change PageCount.
                set
                {
                    _flowDocumentpaginator.PageSize = value;
                }
            }

            public override IDocumentPaginatorSource Source
            {
                get
                {
                    return _flowDocumentpaginator.Source;
                }
            }

            /// <summary>
            /// Builds the zero-based page pageNumber from three layers; later children of the
            /// container draw above earlier ones, so the footer ends up on top.
            /// </summary>
            public override DocumentPage GetPage(int pageNumber)
            {
                var originalPage = _flowDocumentpaginator.GetPage(pageNumber);
                // The content box is taken from this first fetch and handed unchanged to the
                // returned page.
                var contentBox = originalPage.ContentBox;
                var containerVisual = new ContainerVisual();

                // The DPI scale for all FormattedText below is read from the new container visual,
                // so text is measured at that scale.
                var pixelsPerDip = VisualTreeHelper.GetDpi(containerVisual).PixelsPerDip;

                var drawingVisual = new DrawingVisual();

                using (var dc = drawingVisual.RenderOpen())
                {
                    // Each logo is loaded from a XAML resource dictionary in the application's
                    // resources on every page; the key must exist and hold a DrawingImage, or the
                    // cast yields null and the next line throws.
                    using var xmlReader = new System.Xml.XmlTextReader(System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/FenrarixLogoReport.xaml")).Stream);
                    var FenrarixLogo = System.Windows.Markup.XamlReader.Load(xmlReader) as ResourceDictionary;
                    DrawingImage DrawingImageFenrarixLogo = FenrarixLogo["FenrarixLogo"] as DrawingImage;
                    // Wrapping the stored Drawing in a new DrawingImage gives this page its own
                    // image source.
                    ImageSource ImageSourceFenrarixLogo = new DrawingImage(DrawingImageFenrarixLogo.Drawing);

                    // Positioned from the page's right edge, so the logo stays at the top right
                    // whatever the page width.
                    dc.DrawImage(ImageSourceFenrarixLogo, new Rect(originalPage.Size.Width - 153 - LEFT_SIDE_EDGE, 55, 159, 32));

                    using var xmlReaderRendanex = new System.Xml.XmlTextReader(System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/RendanexIcon.xaml")).Stream);
                    var RendanexIcon = System.Windows.Markup.XamlReader.Load(xmlReaderRendanex) as ResourceDictionary;
                    DrawingImage DrawingImageRendanex = RendanexIcon["RendanexIcon"] as DrawingImage;
                    ImageSource ImageSourceRendanex = new DrawingImage(DrawingImageRendanex.Drawing);

                    // The icon and the title text to its right use fixed positions from the top
                    // left corner.
                    dc.DrawImage(ImageSourceRendanex, new Rect(70, 39, 43, 43));

                    FormattedText formattedTextRendanexReport = new FormattedText("RENDANEX", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily("Calibri"), FontStyles.Italic, FontWeights.DemiBold, FontStretches.Normal), 32, new SolidColorBrush(Color.FromArgb(255, 165, 205, 57)), pixelsPerDip);
                    dc.DrawText(formattedTextRendanexReport, new Point(120, 42));

                    // Header rule across the page at y = 90, inset by LEFT_SIDE_EDGE at both ends.
                    dc.DrawLine(new Pen(Brushes.Black, 1), new Point(LEFT_SIDE_EDGE, 90), new Point(originalPage.Size.Width - LEFT_SIDE_EDGE, 90));

                    Typeface typeface = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);

                    // Only pages after the first repeat the unit code under the header rule; in a
                    // three-page report it appears on pages 2 and 3.
                    if (pageNumber != 0)
                    {
                        Typeface typefaceHeader = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                        FormattedText formattedTextAhuCode = new FormattedText(ProjectDetailsView.dataContext.ReportData.AhuCode, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typefaceHeader, 12, Brushes.Black, pixelsPerDip);
                        dc.DrawText(formattedTextAhuCode, new Point(LEFT_SIDE_EDGE, 100));
                    }
                }

                // The header goes in first so the content visual added next draws over it.
                containerVisual.Children.Add(drawingVisual);

                // The content page is fetched again, and this fetch's Visual is the one placed in
                // the container.
                originalPage = _flowDocumentpaginator.GetPage(pageNumber);
                containerVisual.Children.Add(originalPage.Visual);

                var drawingVisualFooter = new DrawingVisual();
                // Makes the inner paginator count all pages, so the PageCount used in the
                // page-number text below is the full total.
                _flowDocumentpaginator.ComputePageCount();

                using (var dc = drawingVisualFooter.RenderOpen())
                {
                    // Footer rule 72 units above the bottom edge; on a page 1000 high it lies at y
                    // = 928, with the footer text starting one unit below it.
                    dc.DrawLine(new Pen(Brushes.Black, 1), new Point(LEFT_SIDE_EDGE, originalPage.Size.Height - 72), new Point(originalPage.Size.Width - LEFT_SIDE_EDGE, originalPage.Size.Height - 72));

                    Typeface typefaceFooter = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                    FormattedText formattedTextUAB2 = new FormattedText("Example Air Systems, 1 Sample Street, Sampletown, tel. +00 000 000 000, info@vent-maker.example", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typefaceFooter, 9, Brushes.Black, pixelsPerDip);
                    dc.DrawText(formattedTextUAB2, new Point(LEFT_SIDE_EDGE, originalPage.Size.Height - 71));

                    FormattedText formattedTextUAB = new FormattedText("https://www.vent-maker.example", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal), 9, Brushes.Black, pixelsPerDip);
                    // The link text continues the address line, placed 5 units after the address
                    // text's measured width.
                    dc.DrawText(formattedTextUAB, new Point(LEFT_SIDE_EDGE + formattedTextUAB2.Width + 5, originalPage.Size.Height - 71));



                    FormattedText formattedTextData = new FormattedText("Rendanex " + MainWindow.dataContext.Version + " " + DateTime.Now.ToShortDateString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typefaceFooter, 9, Brushes.Black, pixelsPerDip);
                    // Subtracting the measured width right-aligns the text so it ends at the page
                    // width minus LEFT_SIDE_EDGE; the date is the print-time date in the current
                    // culture's short format.
                    dc.DrawText(formattedTextData, new Point(originalPage.Size.Width - LEFT_SIDE_EDGE - formattedTextData.Width, originalPage.Size.Height - 71));


                    // One-based page number over the total, so pageNumber 0 of a three-page
                    // document reads "1 / 3".
                    FormattedText formattedTextPageCount = new FormattedText((pageNumber + 1).ToString()+ " / " + _flowDocumentpaginator.PageCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typefaceFooter, 11, Brushes.Black, pixelsPerDip);
                    dc.DrawText(formattedTextPageCount, new Point(originalPage.Size.Width - LEFT_SIDE_EDGE - formattedTextPageCount.Width, originalPage.Size.Height - 54));
                }

                containerVisual.Children.Add(drawingVisualFooter);

                // The page reports the content page's size and bleed box, so the added layers
                // leave the page area unchanged.
                return new DocumentPage(containerVisual, originalPage.Size, originalPage.BleedBox, contentBox);
            }
        }

    }
}
