// Stand-in for PdfSharp.Xps's XpsDocument: reads from an XPS package only the fixed documents and the size of each of their pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;

namespace PdfSharp.Xps.XpsModel
{
    /// <summary>An opened XPS package: its fixed documents, each a list of page sizes in XPS units (1/96 inch).</summary>
    public class XpsDocument
    {
        private const string FixedRepresentation = "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation";

        private readonly Package _package;

        internal List<List<(double Width, double Height)>> FixedDocuments { get; } = new List<List<(double Width, double Height)>>();

        private XpsDocument(Package package)
        {
            _package = package;
            PackageRelationship start = package.GetRelationshipsByType(FixedRepresentation).First();
            Uri sequenceUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), start.TargetUri);
            foreach (Uri documentUri in References(sequenceUri, "DocumentReference"))
            {
                FixedDocuments.Add(References(documentUri, "PageContent")
                    .Select(pageUri => Root(pageUri))
                    .Select(page => ((double)page.Attribute("Width"), (double)page.Attribute("Height")))
                    .ToList());
            }
        }

        /// <summary>Opens the XPS package held in <paramref name="stream"/>, read from its start.</summary>
        public static XpsDocument Open(Stream stream)
        {
            stream.Position = 0;
            return new XpsDocument(Package.Open(stream, FileMode.Open, FileAccess.Read));
        }

        public void Close() => _package.Close();

        /// <summary>The parts that the Source attributes of the <paramref name="element"/> children of a part's root point to.</summary>
        private IEnumerable<Uri> References(Uri partUri, string element)
        {
            XElement root = Root(partUri);
            return root.Elements(root.Name.Namespace + element)
                .Select(reference => PackUriHelper.ResolvePartUri(partUri, new Uri((string)reference.Attribute("Source"), UriKind.Relative)));
        }

        private XElement Root(Uri partUri)
        {
            using (Stream stream = _package.GetPart(partUri).GetStream(FileMode.Open, FileAccess.Read))
            {
                return XDocument.Load(stream).Root;
            }
        }
    }
}
