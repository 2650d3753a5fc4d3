/*
 * Renders a WPF document paginator to a PDF, then saves it with fixed metadata and permissions and
 * can open it. CreateOpenOrSavePDF finds a free file name in the current directory and writes the
 * paginator into an in-memory XPS package. It converts that package to a PDF under that name.
 * ExportToPdf then reopens that file, so it relies on fileName set by the first step.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using PdfSharp.Xps;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Diagnostics;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.IO;
using System.IO.Packaging;
using Microsoft.Win32;
using System;
using System.Runtime.Serialization.Formatters;

namespace Rendanex.Helpers
{
	internal class PdfCreatingHelper
	{
		/// <summary>
		/// Holds the intermediate PDF name after the first step, and the final saved path after
		/// ExportToPdf.
		/// </summary>
		public string fileName;

		private const string PDF_EXTENSION = ".pdf";

		public void CreateOpenOrSavePDF(DocumentPaginator paginator, string ahuCode, bool save, bool showPdf, string saveFilePath = "")
		{
			fileName = ahuCode.Replace('/', '_') + PDF_EXTENSION;
			bool exists = true;
			byte counter = 1;

			var candidateName = fileName;
			while (exists)
			{
				exists = Directory.GetFiles(Directory.GetCurrentDirectory(), candidateName).Length != 0;
				if (exists)
				{
					// Example: code A/1 gives A_1.pdf. If that file exists in the current
					// directory, the candidates become A_1_1.pdf, A_1_2.pdf and so on, always
					// built from the base name.
					candidateName = fileName.Insert(fileName.IndexOf(PDF_EXTENSION), "_" + counter);
					counter++;
				}
			}

			fileName = candidateName;

			MemoryStream xpsStream = new MemoryStream();

			Package package = Package.Open(xpsStream, FileMode.Create, FileAccess.ReadWrite);
			Uri packageUri = new Uri("pack://InMemoryDocument2.xps");

			try
			{
				// Clears any package left under the same URI by an earlier call, since AddPackage
				// throws when that URI is already registered.
				PackageStore.RemovePackage(packageUri);
			}
			catch (Exception)
			{
				throw;
			}

			PackageStore.AddPackage(packageUri, package);

			XpsDocument xpsDocument = new XpsDocument(package, CompressionOption.Fast, packageUri.AbsoluteUri);
			XpsSerializationManager serializer = new XpsSerializationManager(new XpsPackagingPolicy(xpsDocument), false);

			serializer.SetFontSubsettingPolicy(FontSubsetterCommitPolicies.None);

			serializer.SaveAsXaml(paginator);
			// Both are closed before the stream is read back, so the XPS parts are written into
			// it.
			xpsDocument.Close();
			package.Close();

			PdfSharp.Xps.XpsModel.XpsDocument document = PdfSharp.Xps.XpsModel.XpsDocument.Open(xpsStream);

			// Writes the PDF under the chosen name, relative to the current directory.
			XpsConverter.Convert(document, fileName, 0);
			document.Close();

			ExportToPdf(save, showPdf, saveFilePath);

			xpsStream.Close();
		}

		internal void ExportToPdf(bool save, bool showPdf, string path)
		{
			using (PdfDocument outputDocument = PdfReader.Open(fileName, "some text"))
			{
				outputDocument.Info.Elements.Remove("/Creator");
				outputDocument.Info.Elements.Add(new KeyValuePair<string, PdfSharp.Pdf.PdfItem>("/Creator", new PdfSharp.Pdf.PdfString("RendanexPdf")));

				outputDocument.Info.Elements.Remove("/Producer");
				outputDocument.Info.Elements.Add(new KeyValuePair<string, PdfSharp.Pdf.PdfItem>("/Producer", new PdfSharp.Pdf.PdfString("Obrobex")));

				PdfSecuritySettings securitySettings = outputDocument.SecuritySettings;

				securitySettings.OwnerPassword = "owner";

				securitySettings.PermitAnnotations = false;
				securitySettings.PermitAssembleDocument = false;
				securitySettings.PermitExtractContent = true;
				securitySettings.PermitFormsFill = false;
				securitySettings.PermitFullQualityPrint = false;
				securitySettings.PermitModifyDocument = false;
				securitySettings.PermitPrint = true;
				// The later assignment wins, so full-quality printing ends up permitted.
				securitySettings.PermitFullQualityPrint = true;

				if (save)
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "PDF Files (*.pdf)|*.pdf", RestoreDirectory = true, FileName = fileName };

					if (saveFileDialog.ShowDialog().GetValueOrDefault())
					{
						fileName = saveFileDialog.FileName;
						outputDocument.Save(fileName);
					}
					else
					{
						showPdf = false;
					}
				}
				else
				{
					// The path is joined as plain text, so it needs a trailing separator. With the
					// default empty path, the secured copy overwrites the intermediate file.
					fileName = path + fileName;
					outputDocument.Save(fileName);
				}
			}
			if (showPdf)
			{
				// Opens the secured file just saved; nothing is opened when the save dialog is
				// cancelled.
				Process.Start(fileName);
			}
		}
	}
}
