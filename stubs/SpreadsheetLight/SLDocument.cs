// Stand-in for SpreadsheetLight's SLDocument: writes the cells of a workbook's first worksheet through DocumentFormat.OpenXml.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace SpreadsheetLight
{
    /// <summary>
    /// An Excel workbook held in memory. Cells are written to its first worksheet; nothing reaches a file until SaveAs.
    /// </summary>
    public class SLDocument : IDisposable
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly SpreadsheetDocument _document;
        private readonly SheetData _sheetData;

        /// <summary>A new workbook with one empty worksheet, "Sheet1".</summary>
        public SLDocument()
        {
            _document = SpreadsheetDocument.Create(_stream, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
            WorkbookPart workbookPart = _document.AddWorkbookPart();
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            _sheetData = new SheetData();
            worksheetPart.Worksheet = new Worksheet(_sheetData);
            workbookPart.Workbook = new Workbook(new Sheets(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Sheet1" }));
        }

        /// <summary>A copy of the workbook in <paramref name="fileName"/>, such as a template; the file itself is not changed.</summary>
        public SLDocument(string fileName)
        {
            using (FileStream file = File.OpenRead(fileName))
            {
                file.CopyTo(_stream);
            }
            _document = SpreadsheetDocument.Open(_stream, true);
            WorkbookPart workbookPart = _document.WorkbookPart;
            Sheet firstSheet = workbookPart.Workbook.Sheets.Elements<Sheet>().First();
            _sheetData = ((WorksheetPart)workbookPart.GetPartById(firstSheet.Id)).Worksheet.GetFirstChild<SheetData>();
        }

        public void SetCellValue(int rowIndex, int columnIndex, string data) => SetCellValue(CellReference(rowIndex, columnIndex), data);

        public void SetCellValue(int rowIndex, int columnIndex, double data) => SetCellValue(CellReference(rowIndex, columnIndex), data);

        public void SetCellValue(int rowIndex, int columnIndex, int data) => SetCell(CellReference(rowIndex, columnIndex), new Cell { CellValue = new CellValue(data) });

        public void SetCellValue(string cellReference, double data) => SetCell(cellReference, new Cell { CellValue = new CellValue(data) });

        private void SetCellValue(string cellReference, string data) =>
            SetCell(cellReference, new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(data)) });

        /// <summary>Writes the workbook to <paramref name="fileName"/>, replacing any file there.</summary>
        public void SaveAs(string fileName) => _document.Clone(fileName).Dispose();

        public void CloseWithoutSaving() => Dispose();

        public void Dispose()
        {
            _document.Dispose();
            _stream.Dispose();
        }

        /// <summary>Puts <paramref name="cell"/> at <paramref name="cellReference"/> (e.g. "B3"), keeping rows and cells in order and an old cell's style.</summary>
        private void SetCell(string cellReference, Cell cell)
        {
            cellReference = cellReference.ToUpperInvariant();
            uint rowIndex = uint.Parse(new string(cellReference.SkipWhile(char.IsLetter).ToArray()));
            Row row = _sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value >= rowIndex);
            if (row == null || row.RowIndex.Value != rowIndex)
            {
                row = _sheetData.InsertBefore(new Row { RowIndex = rowIndex }, row);
            }

            int column = ColumnNumber(cellReference);
            Cell next = row.Elements<Cell>().FirstOrDefault(c => ColumnNumber(c.CellReference.Value) >= column);
            cell.CellReference = cellReference;
            if (next != null && ColumnNumber(next.CellReference.Value) == column)
            {
                cell.StyleIndex = next.StyleIndex;
                row.ReplaceChild(cell, next);
            }
            else
            {
                row.InsertBefore(cell, next);
            }
        }

        private static string CellReference(int rowIndex, int columnIndex)
        {
            string columnName = "";
            for (; columnIndex > 0; columnIndex = (columnIndex - 1) / 26)
            {
                columnName = (char)('A' + (columnIndex - 1) % 26) + columnName;
            }
            return columnName + rowIndex;
        }

        private static int ColumnNumber(string cellReference) =>
            cellReference.TakeWhile(char.IsLetter).Aggregate(0, (number, letter) => number * 26 + char.ToUpperInvariant(letter) - 'A' + 1);
    }
}
