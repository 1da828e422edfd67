using System;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;
using Utilities.Components;
using Utilities.Data;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class ExcelExportTests
    {
        [UiFact]
        public void GridWithMergedHeaderIsWrittenAsXlsxThatReadsBack()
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
            var headers = new DgvMergedHeaders(dgv, -1);
            headers.Add(1, 2, "Objekt");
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
                Assert.Equal("Top", sheet.Cell(1, 1).GetString());
                Assert.Equal("Objekt", sheet.Cell(1, 2).GetString());
                Assert.True(sheet.Cell(1, 2).IsMerged());
                Assert.Equal("Miete", sheet.Cell(2, 3).GetString());
                Assert.Equal("Garage", sheet.Cell(4, 2).GetString());
                Assert.Equal(650.5, sheet.Cell(3, 3).GetDouble());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [UiFact]
        public void GridWithoutMergedHeaderWritesTheHeaderTexts()
        {
            using var form = new Form();
            var dgv = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(dgv);
            dgv.Columns.Add("Top", "Top");
            dgv.Columns.Add("Einheit", "Einheit");
            dgv.Rows.Add("1", "Wohnung");
            form.Show();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var stream = File.Create(path))
                using (var export = new DgvExportSource(dgv, null).CreateExporter(stream, ".xlsx", "Mieten"))
                {
                    export.Export();
                }

                using var book = new XLWorkbook(path);
                var sheet = book.Worksheet("Mieten");
                Assert.Equal("Top", sheet.Cell(1, 1).GetString());
                Assert.Equal("Einheit", sheet.Cell(1, 2).GetString());
                Assert.Equal("Wohnung", sheet.Cell(2, 2).GetString());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
