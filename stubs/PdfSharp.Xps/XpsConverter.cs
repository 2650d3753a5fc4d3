// Stand-in for PdfSharp.Xps's XpsConverter: rendering XPS content is not rebuilt; it writes, with PDFsharp, one blank page for each fixed page, at that page's size.
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Xps.XpsModel;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>Writes the fixed document at <paramref name="docIndex"/> of <paramref name="xpsDocument"/> to <paramref name="pdfFileName"/>.</summary>
        public static void Convert(XpsDocument xpsDocument, string pdfFileName, int docIndex)
        {
            using (PdfDocument pdf = new PdfDocument())
            {
                foreach (var size in xpsDocument.FixedDocuments[docIndex])
                {
                    PdfPage page = pdf.AddPage();
                    // XPS measures in 1/96 inch, PDF in points (1/72 inch).
                    page.Width = XUnit.FromPoint(size.Width * 72 / 96);
                    page.Height = XUnit.FromPoint(size.Height * 72 / 96);
                }
                pdf.Save(pdfFileName);
            }
        }
    }
}
