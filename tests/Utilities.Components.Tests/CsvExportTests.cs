/*
 * Exports a DataGridView to a CSV file through the exporter that DgvExportSource.CreateExporter
 * picks for the file's extension, then checks every line. Fields come out quoted and separated by
 * semicolons, inner quotes are doubled, and values use the column's format in the current culture.
 * A null cell becomes an empty quoted field.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Utilities.Data;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class CsvExportTests
    {
        [UiFact]
        public void GridIsWrittenAsCsvWithItsHeaderAndFormattedRows()
        {
            // Under de-AT, N2 groups thousands with a dot and uses a comma for decimals, so
            // 1650.5m is written as "1.650,50".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            using var form = new Form();
            // Without the blank new row, Rows holds only the two added rows.
            var dgv = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(dgv);
            dgv.Columns.Add("Top", "Top");
            dgv.Columns.Add("Einheit", "Einheit");
            dgv.Columns.Add("Miete", "Miete");
            dgv.Columns[2].ValueType = typeof(decimal);
            dgv.Columns[2].DefaultCellStyle.Format = "N2";
            dgv.Rows.Add("1", "Wohnung; Hof", 1650.5m);
            // This row shows quote doubling, and its null amount exports as "".
            dgv.Rows.Add("2", "Garage \"Nord\"", null);
            form.Show();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                // as ExportExcel writes the file the user named
                using (var stream = File.Open(path, FileMode.Create))
                using (var export = new DgvExportSource(dgv, null).CreateExporter(stream, Path.GetExtension(path), "Mieten"))
                {
                    export.Export();
                }

                // The semicolon inside "Wohnung; Hof" stays safe because every field is quoted.
                Assert.Equal(new[]
                {
                    "\"Top\";\"Einheit\";\"Miete\"",
                    "\"1\";\"Wohnung; Hof\";\"1.650,50\"",
                    "\"2\";\"Garage \"\"Nord\"\"\";\"\"",
                }, File.ReadAllLines(path, Encoding.Default));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
