/*
 * Builds WPF flow-document tables for a report and fills them row by row. GenerateTable makes a
 * table with fixed column widths and one row group. Each Write method then appends a row to
 * RowGroups[0] and adds cells through AddNewCell. Wider cells are made by raising a cell's
 * ColumnSpan and deleting the cells it now covers, so each finished row still fills the table's
 * columns. Row labels are looked up by key in repDict, and the string constants supply the
 * bracketed unit labels placed beside values.
 */
using AKompakt;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using PdfSharp.Pdf.IO;
using SpreadsheetLight;
using System;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Border = System.Windows.Controls.Border;
using Point = System.Windows.Point;
using Table = System.Windows.Documents.Table;

namespace Rendanex.Classes

{
    static partial class Report
    {
        private const byte FONT_SIZE = 12;
        private const double LEFT_SIDE_EDGE = 67.2;
        private const string INDENT = "  ";
        private const string INDENT_DOUBLE = "      ";
        private const string FONT_NAME = "Arial";
        /// <summary>
        /// Bracketed unit labels that are written into their own cell next to a value, as
        /// WriteSilencer does with PA.
        /// </summary>
        private const string MM = "[mm]";
        private const string KG = "[kg]";
        private const string KG_S = "[kg/s]";
        private const string KG_H = "[kg/h]";
        private const string A = "[A]";
        private const string V = "[V]";
        private const string DM3_H = "[dm³/h]";
        private const string M_S = "[m/s]";
        private const string M3_S = "[m³/s]";
        private const string M3_H = "[m³/h]";
        private const string PA = "[Pa]";
        private const string KPA = "[kPa]";
        private const string TEMPERATURE = "[°C]";
        private const string PERCENT = "[%]";
        private const string W = "[W]";
        private const string KW = "[kW]";
        private const string KW_KW = "[kW/kW]";
        private const string RPM = "[RPM]";
        private const string W_M3_S = "[W/(m³/s)]";
        private const string W_M3_H = "[W/(m³/h)]";
        private const string KW_M3_S = "[kW/(m³/s)]";
        private const string INCH = "[″]";
        private const string HZ = "[Hz]";
        private const string DB = "[dB]";
        private const string DBA = "[dBA]";
        private const string BAR = "[bar]";
        private const string KELVIN = "[K]";
        private const string FILTER_F7 = "ePM1 60% (F7)";
        private const string FILTER_M5 = "ePM10 50% (M5)";

        public static string pdfFileName;
        /// <summary>
        /// Holds the report strings, looked up by key, for example in WriteSilencer; it must be
        /// assigned before any method that indexes it runs.
        /// </summary>
        private static System.Windows.ResourceDictionary repDict;

        private static Table GenerateTable(byte cellSpacing, params int[] columnsWidth)
        {
            Table table = new Table
            {
                Margin = new Thickness(0),
                FontFamily = new FontFamily(FONT_NAME),
                FontSize = 11,
                CellSpacing = cellSpacing
            };
            // Each width becomes a fixed GridLength, so the table gets exactly as many columns as
            // widths are passed.
            for (byte column = 0; column < columnsWidth.Length; column++)
            {
                table.Columns.Add(new TableColumn());
                table.Columns[column].Width = new GridLength(columnsWidth[column]);
            }
            // Every writer below appends to RowGroups[0], so tables must come from here or have a
            // first row group of their own.
            table.RowGroups.Add(new TableRowGroup());
            return table;
        }

        /// <summary>Получить строковое описание тип жидкости</summary>
        private static string GetFluidType(int fluidType)
        {
            // Returns a resource key rather than display text; codes 0 and 1 give the same key,
            // and any other code gives an empty string.
            switch (fluidType) 
            {
                case 0:
                case 1: return "repEtilenglycolByVolume";
                case 2: return "repEtilenglycolByWeight";
                case 3: return "repProphylenglycolByVolume";
                case 4: return "repProphylenglycolByWeight";
                default: return "";
            }
        }

        private static double CheckAirPressureDropNotTooSmall(double fanStaticPress, int supplyPress, double pressDrop)
        {
            // Caps the drop only when supply pressure plus drop exceeds the fan's static pressure,
            // leaving a 2 Pa margin with a floor of 1: fan 300, supply 250, drop 80 gives 300 -
            // 250 - 2 = 48, while fan 250, supply 250 gives -2, returned as 1.
            if (supplyPress + pressDrop > fanStaticPress)
            {
                double result = fanStaticPress - supplyPress - 2;
                return result > 1 ? result : 1;
            }
            return pressDrop;
        }

        private static void EmptyRow(Table table, int rowQuantity = 1)
        {
            // Each blank row gets one empty cell; a quantity of zero or less adds nothing.
            for (byte rows = 0; rows < rowQuantity; rows++)
            {
                table.RowGroups[0].Rows.Add(new TableRow());
                table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1].Cells.Add(new TableCell());
            }
        }

        private static void AddNewCell(TableRow row, string text, byte index, bool blackUnderLine, 
            bool alignTextToCenter = false, bool withUnderLine = true, bool withBorder = false)
        {
            // The bottom border is 1 wide only when withUnderLine is set, black for heading rows
            // and light gray otherwise.
            TableCell currentCell = new TableCell
            {
                BorderBrush = (blackUnderLine ? Brushes.Black : Brushes.LightGray),
                BorderThickness = new Thickness(0, 0, 0, withUnderLine ? 1 : 0),
                Padding = new Thickness(5, 3, 0, 3),
                TextAlignment = alignTextToCenter ? TextAlignment.Center : TextAlignment.Left
            };
            // A full border replaces the underline, keeping the brush chosen above.
            if (withBorder) { currentCell.BorderThickness = new Thickness(1, 1, 1, 1); }
            row.Cells.Add(currentCell);
            // Writes into the cell at index, so callers must pass indexes in order from 0; the
            // text then lands in the cell just added.
            row.Cells[index].Blocks.Add(new Paragraph(new Run(text)));
            // In a black-underlined row, a sixth cell is dropped and the first cell spans two
            // columns instead, so the row still covers six columns and the sixth text is not
            // shown.
            if (blackUnderLine & index == 5)
            {
                row.Cells[0].ColumnSpan = 2;
                row.Cells.RemoveAt(index);
            }
        }

        private static void WriteTextFiveColumnsWithBorder(Table table, bool alignTextToCenterAll, bool alignSecondColumn, params string[] text)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            // Every cell has a full black border and no underline; the second column follows
            // alignSecondColumn and the others follow alignTextToCenterAll.
            for (byte textIndex = 0; textIndex < text.Length; textIndex++)
            {
                AddNewCell(currentRow, text[textIndex], textIndex, true,
                    textIndex == 1 ? alignSecondColumn : alignTextToCenterAll, false, true);
            }
        }

        private static void WriteText(Table table, string text1, string text2 = "", string text3 = "", string text4 = "", 
            string text5 = "", string text6 = "", bool sixColumns = false, bool blackUnderLine = false, bool fourColumns = false, 
            bool fourColumnsShort = false)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            if (blackUnderLine) { currentRow.FontWeight = System.Windows.FontWeights.DemiBold; }
            // Three cells are always written; sixColumns adds a fourth, and a fifth and sixth
            // unless fourColumnsShort is set.
            AddNewCell(currentRow, text1, 0, blackUnderLine, false, true);
            AddNewCell(currentRow, text2, 1, blackUnderLine, false, true);
            AddNewCell(currentRow, text3, 2, blackUnderLine, false, true);
            if (sixColumns)
            {
                AddNewCell(currentRow, text4, 3, blackUnderLine, false, true);
                if (!fourColumnsShort)
                {
                    AddNewCell(currentRow, text5, 4, blackUnderLine, false, true);
                    AddNewCell(currentRow, text6, 5, blackUnderLine, false, true);
                }
            }
            // Needs all six cells. Cell 2 takes over column 3, removing text4, and the old cell 4
            // takes over column 5, removing text6, so the row shows text1, text2, text3 over two
            // columns and text5 over two columns.
            if (fourColumns)
            {
                currentRow.Cells[2].ColumnSpan = 2;
                currentRow.Cells.RemoveAt(3);

                currentRow.Cells[3].ColumnSpan = 2;
                currentRow.Cells.RemoveAt(4);
            }
        }

        private static void WriteTextOneColumn(Table table, string text1, string text2, bool bigFont = false, bool smallFont = false, 
            bool normalFontLongLine = false)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            currentRow.Cells.Add(new TableCell());
            // In the big-font and long-line cases only text1 is written and text2 is ignored; the
            // cell spans two columns in a two-column table and five in a table with more than five
            // columns.
            if (bigFont | normalFontLongLine)
            {
                if (bigFont)
                {
                    currentRow.FontWeight = System.Windows.FontWeights.DemiBold;
                    currentRow.Cells[0].FontSize = 15;
                }
                if (table.Columns.Count == 2) { currentRow.Cells[0].ColumnSpan = 2; }
                if (table.Columns.Count > 5) { currentRow.Cells[0].ColumnSpan = 5; }
                currentRow.Cells[0].Blocks.Add(new Paragraph(new Run(text1)));
            }
            else if (smallFont)
            {
                currentRow.Cells[0].FontSize = 9;
                currentRow.Cells[0].Blocks.Add(new Paragraph(new Run(text1)));
            }
            else { currentRow.Cells[0].Blocks.Add(new Paragraph(new Run(text1 + ": " + text2))); }
        }

        private static void WriteTextOneLongColumn(Table table, string text1)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            currentRow.FontWeight = System.Windows.FontWeights.DemiBold;
            AddNewCell(currentRow, text1, 0, true, false, true);
            // Spans six columns, so the heading covers a six-column table in one cell.
            currentRow.Cells[0].ColumnSpan = 6;
        }

        private static void WriteTextFourColumnsShort(Table table, string text1, string text2, string text3, string text4)
        {
            // Writes four separate cells and leaves the fifth and sixth columns without cells.
            WriteText(table, text1, text2, text3, text4, "", "", true, false, false, true);
        }

        private static void WriteTextWinterSummerFourColumns(Table table, string text1, string text2, string text3, string text4)
        {
            // text4 goes into the fifth slot because the four-column merge removes the fourth
            // text; the row becomes text1, text2, text3 over two columns, and text4 over two
            // columns.
            WriteText(table, text1, text2, text3, "", text4, "", true, false, true);
        }

        private static void WriteTextWinterSummerSixColumns(Table table, string text1, string text2, string text3, string text4, 
            string text5, string text6, bool isWinter, bool isSummer, bool isOtk)
        {
            // Winter values use columns 3 and 4 and summer values columns 5 and 6; a season that
            // is off is blanked, and isOtk also blanks the fourth and sixth texts, while the row
            // keeps all six cells.
            WriteText(table, text1, text2, isWinter ? text3 : "", (isWinter & !isOtk) ? text4 : "", isSummer ? text5 : "", (isSummer & !isOtk) ? text6 : "", true);
        }

        private static void WriteTextTwentyColumns(Table table, string text1, string text2, string text3, string text4, string text5, 
            string text6, string text7, string text8, string text9, string text10, string text11, string text12, string text13, 
            string text14, string text15, string text16, string text17, string text18, string text19, string text20, bool isTitle = false)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            string[] text = { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10, text11, text12, text13, text14,
            text15, text16, text17, text18, text19, text20 };
            for (byte textIndex = 0; textIndex < text.Length; textIndex++) 
            { 
                AddNewCell(currentRow, text[textIndex], textIndex, false, false, true);
            }
            // Title merge: cell 2 absorbs texts 4 to 11 and spans nine columns, then the old
            // text12 cell absorbs texts 13 to 20, giving 1 + 1 + 9 + 9 = 20 columns in four cells.
            if (isTitle)
            {
                currentRow.Cells[2].ColumnSpan = 9;
                for (byte cell = 0; cell < 8; cell++) { currentRow.Cells.RemoveAt(3); }
                currentRow.Cells[3].ColumnSpan = 9;
                for (byte cell = 0; cell < 8; cell++) { currentRow.Cells.RemoveAt(4); }
            }
        }

        private static void WriteTextElevenColumns(Table table, string text1, string text2, string text3, string text4, string text5, 
            string text6, string text7, string text8, string text9, string text10, string text11, bool isTitle = false)
        {
            table.RowGroups[0].Rows.Add(new TableRow());
            TableRow currentRow = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
            string[] text = { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10, text11 };
            for (byte textIndex = 0; textIndex < text.Length; textIndex++)
            {
                AddNewCell(currentRow, text[textIndex], textIndex, false, false, true);
            }
            // Title merge: text3 absorbs texts 4 to 11, giving 1 + 1 + 9 = 11 columns in three
            // cells.
            if (isTitle)
            {
                currentRow.Cells[2].ColumnSpan = 9;
                for (byte cell = 0; cell < 8; cell++) { currentRow.Cells.RemoveAt(3); }
            }
        }

        private static void WriteSilencer(Table table, bool isInlet, string silencerType, double silencerPressure, bool isEmptyRow)
        {
            // An empty silencer type writes nothing, not even the optional blank row.
            if (silencerType != "")
            {
                // The three rows use the four-column merge: label, unit, value over two columns,
                // and an empty cell over two columns.
                WriteTextWinterSummerFourColumns(table, repDict[isInlet ? "AccessoriesInlet" : "AccessoriesOutlet"].ToString(), "", "", "");
                WriteTextWinterSummerFourColumns(table, repDict["repAhuType"].ToString(), "", silencerType, "");
                // Pressure drops below 1 are printed as "1"; any other value is rounded to zero
                // decimals.
                WriteTextWinterSummerFourColumns(table, repDict["repAirPressDrop"].ToString(), PA, silencerPressure < 1 ? "1" : NumberHelpers.RoundAndFormat(silencerPressure, 0, null), "");
                if (isEmptyRow) { EmptyRow(table); }
            }
        }

        private static string RemoveSubstring(string text)
        {
            // Keeps the text before the first comma, so "abc,def" gives "abc"; text without a
            // comma makes IndexOf return -1 and Substring throw.
            return text.Substring(0, text.IndexOf(","));
        }
    }
}
