/*
 * Writes grids to .xlsx and reads the files back with ClosedXML or the Open XML SDK. A merged
 * header band above the column headers moves the headers down one row. OpenXmlExcelDocument stores
 * rows in ascending order whichever order they are written in, and it emits a column width entry.
 * NaN, which has no decimal value, is written as text by both the Open XML and the ClosedXML
 * exporters.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Utilities.Components;
using Utilities.Data;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class ExcelExportTests
    {
        [UiTheory]
        [InlineData(true)]
        [InlineData(false)]
        public void GridIsWrittenAsXlsxThatReadsBack(bool mergedHeader)
        {
            using var form = new Form();
            var dgv = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(dgv);
            dgv.Columns.Add("Top", "Top");
            dgv.Columns.Add("Einheit", "Einheit");
            dgv.Columns.Add("Miete", "Miete");
            dgv.Columns[2].ValueType = typeof(decimal);
            dgv.Rows.Add("1", "Wohnung", 650.5m);
            dgv.Rows.Add("2", "Garage", 80m);
            form.Show();
            // Merged headers take one export path, a plain header row another.
            DgvMergedHeaders headers = null;
            if (mergedHeader)
            {
                headers = new DgvMergedHeaders(dgv, -1);
                // The band spans columns 1 and 2 under the caption "Objekt"; column 0 has no band.
                headers.Add(1, 2, "Objekt");
            }
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var stream = File.Create(path))
                using (var export = new DgvExportSource(dgv, headers).CreateExporter(stream, ".xlsx", "Mieten"))
                {
                    export.Export();
                }

                using var book = new XLWorkbook(path);
                var sheet = book.Worksheet("Mieten");
                // This is the row of the column headers: 2 below a merged band, otherwise 1. With
                // the band, "Miete" sits at (2,3), 650.5 at (3,3) and "Garage" at (4,2).
                int row = mergedHeader ? 2 : 1;
                Assert.Equal("Top", sheet.Cell(1, 1).GetString());
                Assert.Equal(mergedHeader ? "Objekt" : "Einheit", sheet.Cell(1, 2).GetString());
                Assert.Equal(mergedHeader, sheet.Cell(1, 2).IsMerged());
                Assert.Equal("Miete", sheet.Cell(row, 3).GetString());
                Assert.Equal("Garage", sheet.Cell(row + 2, 2).GetString());
                // The decimal 650.5m reads back as the double 650.5.
                Assert.Equal(650.5, sheet.Cell(row + 1, 3).GetDouble());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [UiFact]
        public void RowsWrittenOutOfOrderAreStoredInOrderAndTheColumnIsSized()
        {
            using var stream = new MemoryStream();
            using (var doc = new OpenXmlExcelDocument(stream, "Mieten"))
            {
                // Column 0 is written at row 3 before row 2; the assert expects RowIndex values 2
                // then 3 and one Column entry with Min 1.
                doc.InsertText(0, 3, "Wohnung mit Garten und Garage", null, true);
                doc.InsertText(0, 2, "Top", null, true);
            }

            // Writing leaves the stream at its end, so it is rewound before reopening.
            stream.Position = 0;
            using var xlsx = SpreadsheetDocument.Open(stream, false);
            var sheet = xlsx.WorkbookPart.WorksheetParts.Single().Worksheet;
            Assert.Equal(new uint[] { 2, 3 }, sheet.GetFirstChild<SheetData>().Elements<Row>().Select(r => r.RowIndex.Value));
            Assert.Equal(1u, sheet.GetFirstChild<Columns>().Elements<Column>().Single().Min.Value);
        }

        [UiTheory]
        [InlineData(true)]
        [InlineData(false)]
        public void DoublesOutsideTheDecimalRangeAreExportedAsText(bool openXml)
        {
            using var form = new Form();
            var dgv = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(dgv);
            dgv.Columns.Add("Anteil", "Anteil");
            dgv.Columns[0].ValueType = typeof(double);
            dgv.Rows.Add(0.25);
            dgv.Rows.Add(double.NaN);
            form.Show();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                // The same source goes to whichever exporter the theory parameter picks, so both
                // paths must give the same cells.
                var source = new DgvExportSource(dgv, null);
                using (var stream = File.Create(path))
                using (TabularExportBase export = openXml
                    ? new TabularExportOpenXml(source, stream, "Mieten")
                    : new TabularExportClosedXml(source, stream, "Mieten"))
                {
                    export.Export();
                }

                using var book = new XLWorkbook(path);
                var sheet = book.Worksheet("Mieten");
                // Row 1 holds the header, so the values start at row 2; 0.25 is stored as a
                // number.
                Assert.Equal(0.25, sheet.Cell(2, 1).GetDouble());
                Assert.Equal(XLDataType.Text, sheet.Cell(3, 1).DataType);
                // NaN is stored as its text under the current culture.
                Assert.Equal(double.NaN.ToString(), sheet.Cell(3, 1).GetString());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
