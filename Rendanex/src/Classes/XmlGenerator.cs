/*
 * Builds a product-model registration package for the selected air handling unit. Generate
 * regenerates that unit's PDF report, moves it into "docs", and reads figures from the project's
 * report data, which is cast to RendanexSpecificData throughout. It then writes an XML
 * registration request in memory and saves it as "registration-data.xml". Finally it zips that XML
 * with the six PDFs from "docs" at a path the user chooses. The shared state is the two views'
 * static data contexts, which must already hold a selected unit and computed report data before
 * the call.
 */
using AKompakt;
using AKompakt.Enums;
using AKompakt.Structures;
using Rendanex.Views;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Xml;

namespace Rendanex.Classes
{
    /// <summary>
    /// Stateless helper. Its only entry point is Generate, and GetSecEnergyClass is used only to
    /// derive the energy class from the average SEC value.
    /// </summary>
    class XmlGenerator
    {
        /// <summary>
        /// Runs synchronously on the caller's thread because it shows a message box and a save
        /// dialog. Files are read and written relative to the working directory, so the "docs"
        /// folder must exist there.
        /// </summary>
        public static void Generate() {
            // A slash in the unit code would be read as a path separator, so it becomes an
            // underscore for file names only; "AB/12" gives "AB_12.pdf".
            string fileName = AhuListView.dataContext.SelectedAhu.AhuCode.Replace('/', '_');
            Random random = new();
            // Random.Next has an exclusive upper bound, so the ID is 1 to 9999. The same number
            // feeds both the request and operation IDs; 57 gives "reqID57" and "operID57".
            int requestID = random.Next(1, 10000);
            if (File.Exists(fileName + ".pdf"))
            {
                try
                {
                    File.Delete(fileName + ".pdf");
                }
                catch (Exception)
                {
                    // The failure is only reported and execution continues, so the later move hits
                    // the problem described below.
                    MessageBox.Show($"Nepavyko ištrinti nereikalingo failo {fileName}.pdf, uždarykite failą ir pabandykite iš naujo.", "Klaida");
                }
            }
            // The report is written to "{fileName}.pdf" in the working directory and then
            // moved into "docs". The move throws if the deletion above failed, because the old
            // file still exists.
            Report.GenerateReport(false, false);
            File.Move(fileName + ".pdf", "docs/" + fileName + ".pdf");

            var reqID = $"reqID{requestID}";
            var operationType = "REGISTER_PRODUCT_MODEL";
            var operationID = $"operID{requestID}";
            // The XML uses the unmodified code, slashes included, unlike the file names.
            var modelIdentifier = AhuListView.dataContext.SelectedAhu.AhuCode;
            var tradeMarkReference = "Obrobex";
            var delegatedAct = "EU_1254_2014";
            var date = "2022-05-02+02:00";
            var lang = "EN";
            // These three arrays are parallel: entry i of each describes the same document. The
            // XML loop and the zip loop both depend on that alignment.
            string[] documentDescription = { "General description", "References to harmonised standards", "Specific precautions", "Mesured technical parameters", "Calculations", "Testing conditions" };
            string[] technicalPart = { "GENERAL_DESCRIPTION", "REFERENCES_TO_HARMONISED_STANDARDS", "SPECIFIC_PRECAUTIONS", "MESURED_TECHNICAL_PARAMETERS", "CALCULATIONS", "TESTING_CONDITIONS" };
            // Index 4 is the freshly generated report. The other five names must already exist as
            // files in "docs", or the zip step throws.
            string[] filePath = { "General description.pdf", "Reference to harmonised standards.pdf", "Specific precautions.pdf", "Measured technical parameters.pdf", $"{fileName}.pdf", "Testing conditions.pdf" };
            var contactReference = "Obrobex";
            // Sec, Ahs and Aec are indexed with 0 read as the cold climate, 1 as average and 2 as
            // warm, so each array needs at least three entries.
            var secAverage = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[1], 1, CultureInfo.InvariantCulture);
            var secCold = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[0], 1, CultureInfo.InvariantCulture);
            var secWarm = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[2], 1, CultureInfo.InvariantCulture);
            // The class is derived from the unrounded average SEC, not from the formatted string
            // above.
            var energyClassAverage = GetSecEnergyClass(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Sec[1]);
            var energyAnnual = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Aec[1], 1, CultureInfo.InvariantCulture);
            // Any drive type other than Multi is reported as variable speed.
            var driveType = ProjectDetailsView.dataContext.ReportData.DriveType == AKompakt.Enums.DriveType.Multi ? "MULTI_SPEED_DRIVE" : "VARIABLE_SPEED_DRIVE";
            // These whole-number values are formatted without the invariant culture, unlike the
            // fractional values that are passed it.
            var maxFlow = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).MaxFlowRate, 0);
            var powerInput = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).PowerMaxFlowRate, 0);
            var noise = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).CasingLwa, 0);
            var referenceFlow = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ReferFlowRate, 3, CultureInfo.InvariantCulture);
            var referencePressureDifference = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ReferPressDiff, 0);
            var specificPowerInput = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Spi, 2, CultureInfo.InvariantCulture);
            // Only the VSall_SPA controller maps to central demand control. Every other controller
            // is reported as local.
            var controlTypology = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuController == AhuController.VSall_SPA ? "CENTRAL_DEMAND_CONTROL" : "LOCAL_DEMAND_CONTROL";
            var filter = "Control Panel";
            var visualFilterDescription = "When filter gets dirty, the unit control panel notifies the user about the need to change it. Dirty filters cause increased energy consumption, which decreases performance and energy efficiency of the unit, so it is very important to change the filters regularly.";
            var grilleInstallationInstructions = "Necessary to install regulated supply/exhaust grilles in the facade (roof) for natural air supply/extraction by EN 13142 (4.2; 4.3).";
            var annualHeatingSavedAverage = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[1], 1, CultureInfo.InvariantCulture);
            var annualHeatingSavedCold = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[0], 1, CultureInfo.InvariantCulture);
            var annualHeatingSavedWarm = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).Ahs[2], 1, CultureInfo.InvariantCulture);
            var ducted = "true";
            var onlineInstructions = "https://www.obrobex.com";
            // Starts empty and stays empty if the HRS type matches none of the three cases below.
            var heatRecoverySystem = "";
            switch (((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).RendanexHrsType)
            {
                case RendanexHrsType.Recuperative:
                    heatRecoverySystem = "RECUPERATIVE";
                    break;
                case RendanexHrsType.Regenerative:
                    heatRecoverySystem = "REGENERATIVE";
                    break;
                case RendanexHrsType.None:
                    heatRecoverySystem = "NONE";
                    break;
            }
            var heatRecoveryEfficiency = NumberHelpers.RoundAndFormat(((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).ThermalEfficiency, 1, CultureInfo.InvariantCulture);
            var maxInternalLeakage = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.ReportData.MaxInternalLeakage, 1, CultureInfo.InvariantCulture);
            var maxExternalLeakage = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.ReportData.MaxExternalLeakage, 1, CultureInfo.InvariantCulture);
            var carryOver = NumberHelpers.RoundAndFormat(ProjectDetailsView.dataContext.ReportData.MaxInternalLeakage, 1, CultureInfo.InvariantCulture);

            using Utf8StringWriter XMLString = new();
            // The writer sits in its own using block so it is disposed, and its buffered output
            // flushed, before XMLString is read below.
            using (var writer = XmlWriter.Create(XMLString, new XmlWriterSettings { Indent = true }))
            {
                // Passing true writes standalone="yes" in the XML declaration.
                writer.WriteStartDocument(true);
                writer.WriteStartElement("ns3", "ProductModelRegistrationRequest", "http://eprel.ener.ec.europa.eu/services/productModelService/modelRegistrationService/v2");
                // Namespace prefixes are declared by writing xmlns attributes explicitly, so the
                // prefixed names used further down resolve in scope.
                writer.WriteAttributeString("xmlns", "ns2", default, "http://eprel.ener.ec.europa.eu/productModel/productCore/v2");
                writer.WriteAttributeString("xmlns", "ns3", default, "http://eprel.ener.ec.europa.eu/services/productModelService/modelRegistrationService/v2");
                writer.WriteAttributeString("REQUEST_ID", reqID);

                writer.WriteStartElement("productOperation");
                writer.WriteAttributeString("OPERATION_TYPE", operationType);
                writer.WriteAttributeString("OPERATION_ID", operationID);

                writer.WriteStartElement("MODEL_VERSION");
                writer.WriteElementString("MODEL_IDENTIFIER", modelIdentifier);
                writer.WriteElementString("TRADEMARK_REFERENCE", tradeMarkReference);
                writer.WriteElementString("DELEGATED_ACT", delegatedAct);

                writer.WriteStartElement("ENERGY_LABEL");
                writer.WriteAttributeString("xmlns", "xsi", default, "http://www.w3.org/2001/XMLSchema-instance");
                // The ns5 prefix is bound here only within ENERGY_LABEL. PRODUCT_GROUP_DETAIL
                // later rebinds it to a different namespace, and because the two scopes don't
                // overlap, they don't conflict.
                writer.WriteAttributeString("xmlns", "ns5", default, "http://eprel.ener.ec.europa.eu/commonTypes/EnergyLabelTypes/v2");
                writer.WriteAttributeString("xsi", "type", default, "ns5:GeneratedEnergyLabel");
                writer.WriteElementString("USE_SUPPLIER_UPLOADED_LABEL", "false");
                writer.WriteEndElement();

                writer.WriteElementString("ON_MARKET_START_DATE", date);
                writer.WriteElementString("REGISTRANT_NATURE", "MANUFACTURER");

                writer.WriteStartElement("TECHNICAL_DOCUMENTATION");
                writer.WriteAttributeString("xmlns", "xsi", default, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xsi", "type", default, "ns2:TechnicalDocumentationDetail");
                // The loop bound comes from documentDescription, so technicalPart and filePath
                // must be at least as long.
                for (int i = 0; i < documentDescription.Count(); i++)
                {
                    writer.WriteStartElement("DOCUMENT");
                    writer.WriteElementString("ns2", "DESCRIPTION", default, documentDescription[i]);
                    writer.WriteElementString("LANGUAGE", lang);
                    writer.WriteElementString("TECHNICAL_PART", technicalPart[i]);
                    writer.WriteElementString("FILE_PATH", filePath[i]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("CONTACT_DETAILS");
                writer.WriteAttributeString("xmlns", "xsi", default, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xsi", "type", default, "ns2:ContactByReference");
                writer.WriteElementString("CONTACT_REFERENCE", contactReference);
                writer.WriteEndElement();//CONTACT_DETAILS

                writer.WriteStartElement("COMPLIANCE_CONTACT_DETAILS");
                writer.WriteAttributeString("xmlns", "xsi", default, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xsi", "type", default, "ns2:ContactByReference");
                writer.WriteElementString("CONTACT_REFERENCE", contactReference);
                writer.WriteEndElement();//COMPLIANCE_CONTACT_DETAILS

                writer.WriteStartElement("PRODUCT_GROUP_DETAIL");
                writer.WriteAttributeString("xmlns", "xsi", default, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "ns5", default, "http://eprel.ener.ec.europa.eu/productModel/productGroups/residentialVentilationUnit/v4");
                // Recuperative typology selects the bidirectional schema type. That same test
                // below decides whether the heat-recovery fields or the grille fields are written.
                if (ProjectDetailsView.dataContext.ReportData.Typology == Typology.Recuperative)
                {
                    writer.WriteAttributeString("xsi", "type", default, "ns5:BidirectionalVentilationUnit");
                }
                else
                {
                    writer.WriteAttributeString("xsi", "type", default, "ns5:UnidirectionalVentilationUnit");
                }
                writer.WriteElementString("SEC_AVERAGE", secAverage);
                writer.WriteElementString("SEC_COLD", secCold);
                writer.WriteElementString("SEC_WARM", secWarm);
                writer.WriteElementString("ENERGY_CLASS_AVERAGE", energyClassAverage);
                writer.WriteElementString("ENERGY_ANNUAL", energyAnnual);
                writer.WriteElementString("DRIVE_TYPE", driveType);
                writer.WriteElementString("MAX_FLOW", maxFlow);
                writer.WriteElementString("POWER_INPUT", powerInput);
                writer.WriteElementString("NOISE", noise);
                writer.WriteElementString("REFERENCE_FLOW", referenceFlow);
                writer.WriteElementString("REFERENCE_PRESSURE_DIFFERENCE", referencePressureDifference);
                writer.WriteElementString("SPECIFIC_POWER_INPUT", specificPowerInput);
                writer.WriteElementString("CONTROL_TYPOLOGY", controlTypology);
                // These elements carry a lang attribute and text content, so they are written in
                // separate steps instead of with WriteElementString.
                writer.WriteStartElement("VISUAL_FILTER_WARNING_POSITION");
                writer.WriteAttributeString("lang", lang);
                    writer.WriteString(filter);
                writer.WriteEndElement();
                writer.WriteStartElement("VISUAL_FILTER_WARNING_DESCRIPTION");
                writer.WriteAttributeString("lang", lang);
                    writer.WriteString(visualFilterDescription);
                writer.WriteEndElement();
                writer.WriteElementString("ANNUAL_HEATING_SAVED_AVERAGE", annualHeatingSavedAverage);
                writer.WriteElementString("ANNUAL_HEATING_SAVED_COLD", annualHeatingSavedCold);
                writer.WriteElementString("ANNUAL_HEATING_SAVED_WARM", annualHeatingSavedWarm);
                writer.WriteElementString("DUCTED", ducted);
                writer.WriteElementString("ONLINE_INSTRUCTIONS", onlineInstructions);
                if (ProjectDetailsView.dataContext.ReportData.Typology == Typology.Recuperative)
                {
                    writer.WriteElementString("HEAT_RECOVERY_SYSTEM", heatRecoverySystem);
                    // A unit with no heat recovery system still gets HEAT_RECOVERY_SYSTEM ("NONE")
                    // but no efficiency value.
                    if (((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).RendanexHrsType != RendanexHrsType.None)
                    {
                        writer.WriteElementString("HEAT_RECOVERY_EFFICIENCY", heatRecoveryEfficiency);
                    }
                    // Recuperative and None types report internal and external leakage.
                    // Regenerative types report carry-over instead.
                    if (((RendanexSpecificData)ProjectDetailsView.dataContext.ReportData).RendanexHrsType != RendanexHrsType.Regenerative)
                    {
                        writer.WriteElementString("MAX_INTERNAL_LEAKAGE", maxInternalLeakage);
                        writer.WriteElementString("MAX_EXTERNAL_LEAKAGE", maxExternalLeakage);
                    }
                    else
                    {
                        writer.WriteElementString("CARRY_OVER", carryOver);
                    }
                }
                else
                {
                    writer.WriteStartElement("GRILLE_INSTALLATION_INSTRUCTIONS");
                    writer.WriteAttributeString("lang", lang);
                        writer.WriteString(grilleInstallationInstructions);
                    writer.WriteEndElement();
                    // The unidirectional branch reuses the external leakage figure under a
                    // different element name.
                    writer.WriteElementString("EXTERNAL_LEAKAGE", maxExternalLeakage);
                }
                writer.WriteEndElement();//PRODUCT_GROUP_DETAIL

                writer.WriteEndElement();//MODEL_VERSION
                writer.WriteEndElement();//productOperation

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // The XML is also written to disk because the zip step adds entries from files, not
            // from memory.
            File.WriteAllText("registration-data.xml", XMLString.ToString());

            // The suggested name is the slash-free unit code, and the filter appends ".zip".
            Microsoft.Win32.SaveFileDialog saveFileDialog = new()
            {
                Filter = "ZIP file (*.zip)|*.zip",
                RestoreDirectory = true,
                FileName = fileName
            };

            try
            {
                // ShowDialog returns a nullable bool, so cancelling or closing the dialog (false
                // or null) skips the zip entirely.
                if (saveFileDialog.ShowDialog() == true)
                {
                    // Using declarations dispose in reverse order, so the archive writes its
                    // central directory before the file stream closes. FileMode.Create overwrites
                    // an existing zip.
                    using var zipStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    using var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true);
                    // Each entry is read from a path relative to the working directory and stored
                    // under the given entry name. The PDFs lose their "docs/" prefix inside the
                    // zip.
                    ZipFileExtensions.CreateEntryFromFile(archive, "registration-data.xml", "registration-data.xml");
                    foreach (string file in filePath)
                    {
                        ZipFileExtensions.CreateEntryFromFile(archive, "docs/" + file, file);
                    }
                }
            }
            finally
            {
                // Runs even when the dialog is cancelled or the zip step throws, so the moved
                // report never stays in "docs". This means the next run generates it again.
                File.Delete("docs/" + fileName + ".pdf");
            }
        }
        /// <summary>
        /// Maps SEC to a class through strict less-than thresholds checked from lowest upward. For
        /// example, -38 is not below -42 but is below -34, giving "A". A value of exactly -42 also
        /// gives "A", and any value of 0 or more gives "G".
        /// </summary>
        static string GetSecEnergyClass(double sec)
        {
            if (sec < -42d)
            {
                return "A+";
            }
            else if (sec < -34d)
            {
                return "A";
            }
            else if (sec < -26d)
            {
                return "B";
            }
            else if (sec < -23d)
            {
                return "C";
            }
            else if (sec < -20d)
            {
                return "D";
            }
            else if (sec < -10d)
            {
                return "E";
            }
            else if (sec < 0d)
            {
                return "F";
            }
            else
            {
                return "G";
            }
        }
    }
}
