using AKompakt.Structures;
using Rendanex.Classes;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Rendanex.Helpers
{
    /// <summary>
    /// Builds the eco-design label of a residential ventilation unit as a flow document block, for
    /// the eco-design sheet and the report.
    /// </summary>
    public class EcoStickerHelper
    {
        // Upper bounds of the SEC classes A+ to F in kWh/(m²·a), as on the eco-design sheet; a SEC
        // of 0 or more is class G.
        static readonly double[] SEC_CLASS_BOUNDS = { -42, -34, -26, -23, -20, -10, 0 };
        static readonly string[] SEC_CLASSES = { "A+", "A", "B", "C", "D", "E", "F" };

        /// <summary>
        /// The label holds the trademark and model, the SEC class and value for the average
        /// climate, the typology, the maximum flow rate, the sound power level and, unless the unit
        /// has no heat recovery, the thermal efficiency. The data must be RendanexSpecificData.
        /// Small gives the narrow label of the report; frameless leaves out the border.
        /// </summary>
        public Block GenerateEcoSticker(EuroData euroData, bool noHeatRecovery, bool small, bool frameless)
        {
            var data = (RendanexSpecificData)euroData;
            int classIndex = Array.FindIndex(SEC_CLASS_BOUNDS, bound => data.Sec[1] < bound);

            var sticker = new Table
            {
                FontSize = small ? 8 : 11,
                CellSpacing = 0,
                BorderBrush = Brushes.Black,
                BorderThickness = new Thickness(frameless ? 0 : 1),
                Padding = new Thickness(4)
            };
            for (byte c = 0; c < 2; c++)
            {
                sticker.Columns.Add(new TableColumn { Width = new GridLength(small ? 68 : 130) });
            }
            sticker.RowGroups.Add(new TableRowGroup());

            AddRow(sticker, euroData.Trademark, null).FontWeight = FontWeights.Bold;
            AddRow(sticker, euroData.AhuCode, null);
            var classRow = AddRow(sticker, classIndex < 0 ? "G" : SEC_CLASSES[classIndex], null);
            classRow.FontWeight = FontWeights.Bold;
            classRow.FontSize = small ? 20 : 32;
            AddRow(sticker, "SEC", $"{data.Sec[1].RoundAndFormat()} kWh/(m²·a)");
            AddRow(sticker, euroData.Typology.Description(), null);
            AddRow(sticker, "Qmax", $"{data.MaxFlowRate.RoundAndFormat(0)} m³/h");
            AddRow(sticker, "LWA", $"{data.CasingLwa.RoundAndFormat(0)} dB");
            if (!noHeatRecovery)
            {
                AddRow(sticker, "η", $"{data.ThermalEfficiency.RoundAndFormat()} %");
            }
            return sticker;
        }

        /// <summary>
        /// Adds a row with a caption and a value; a null value lets the caption span both columns.
        /// </summary>
        static TableRow AddRow(Table table, string caption, string value)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(caption))) { ColumnSpan = value == null ? 2 : 1 });
            if (value != null)
            {
                row.Cells.Add(new TableCell(new Paragraph(new Run(value))) { TextAlignment = TextAlignment.Right });
            }
            table.RowGroups[0].Rows.Add(row);
            return row;
        }
    }
}
