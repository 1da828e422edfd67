using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using Utilities.MigraDoc;
using Utilities.Resources;
using TestSupport;
using Xunit;

// The tests open forms and dialogs on their threads; Mono's WinForms wants one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utilities.MigraDoc.Tests
{
    /// <summary>
    /// Printing needs CUPS with a default cups-pdf queue (see .ci/run); its prints land in ~/PDF.
    /// </summary>
    public class PrintOrSaveTests
    {
        static PrintOrSaveTests() => SubstituteFontResolver.Install();

        internal static Document TwoPageDocument()
        {
            var doc = new Document();
            doc.SetStandardProperties();
            doc.Styles.SetStandardStyles();
            doc.Styles["Normal"].Font.Name = "Trebuchet MS";
            Section sec = doc.AddSection();
            sec.SetStandardProperties();
            sec.SetStandardFooter("links", "rechts");
            sec.AddParagraph("Erste Seite des Mietvertrags");
            var table = sec.AddTable();
            table.AddColumn(Unit.FromCentimeter(4));
            table.AddColumn(Unit.FromCentimeter(4));
            var row = table.AddRow();
            row.Cells[0].AddParagraph("Vermieter");
            row.Cells[1].AddParagraph("Mieterin ☒");
            sec.AddPageBreak();
            sec.AddParagraph("Zweite Seite des Mietvertrags");
            return doc;
        }

        private static string Run(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using var p = Process.Start(psi);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        private static int PageCount(string pdf) =>
            int.Parse(Run("pdfinfo", $"\"{pdf}\"").Split('\n').FirstOrDefault(l => l.StartsWith("Pages:"))?.Substring(6).Trim() ?? "0");

        /// <summary>
        /// Waits for cups-pdf output written after <paramref name="since"/> with the given page count
        /// whose first page (printed as an image) is not blank. Other jobs may print meanwhile and
        /// cups-pdf gives untitled jobs one file name, so every new file is looked at until one fits.
        /// </summary>
        private static bool Printed(DateTime since, int pages)
        {
            // cups-pdf writes to the job owner's home directory.
            string[] dirs = { Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"), "/root/PDF", "/var/spool/cups-pdf/ANONYMOUS" };
            for (int i = 0; i < 120; i++)
            {
                Thread.Sleep(500);
                foreach (FileInfo file in dirs.Distinct().Where(Directory.Exists).SelectMany(d => new DirectoryInfo(d).GetFiles("*.pdf")).Where(f => f.LastWriteTimeUtc >= since))
                {
                    if (PageCount(file.FullName) == pages && HasInk(file.FullName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool HasInk(string pdf)
        {
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Run("pdftoppm", $"-r 40 -png -f 1 -l 1 -singlefile \"{pdf}\" \"{png}\"");
            using var bmp = new System.Drawing.Bitmap(png + ".png");
            return Enumerable.Range(0, bmp.Width * bmp.Height).Any(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).GetBrightness() < 0.6f);
        }

        [UiFact]
        public void Save_WritesPdfWithParagraphsAndFooterPageNumbers()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            string saved = null;

            Assert.True(TwoPageDocument().PrintOrSave(PrintMode.Save, file, onSave: f => saved = f));

            Assert.Equal(file, saved);
            string text = Run("pdftotext", $"-layout \"{file}\" -");
            Assert.Contains("Erste Seite des Mietvertrags", text);
            Assert.Contains("Zweite Seite des Mietvertrags", text);
            Assert.Contains("Mieterin ☒", text);
            string flat = text.Replace(" ", "");
            Assert.Contains((Labels.page + "1" + Labels.printFooterPageOf + "2").Replace(" ", ""), flat);
            Assert.Contains((Labels.page + "2" + Labels.printFooterPageOf + "2").Replace(" ", ""), flat);
        }

        [UiFact]
        public void None_DoesNothing()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

            Assert.False(TwoPageDocument().PrintOrSave(PrintMode.None, file));
            Assert.False(File.Exists(file));
        }

        [UiFact]
        public void Quick_PrintsAllPagesOnDefaultPrinter()
        {
            // Without a default printer PrintOrSave would stop on its error message box.
            Assert.True(new PrinterSettings().IsValid, "no default printer: start cupsd with the cups-pdf queue");
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            string printer = null;

            Assert.True(TwoPageDocument().PrintOrSave(PrintMode.Quick, "x.pdf", onPrint: p => printer = p));

            Assert.Equal("PDF", printer);
            Assert.True(Printed(since, 2));
        }

        [UiFact]
        public void PrintDialog_PrintsWithTheDialogsPrinterSettings()
        {
            // Without a default printer PrintOrSave would stop on its error message box.
            Assert.True(new PrinterSettings().IsValid, "no default printer: start cupsd with the cups-pdf queue");
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            string printer = null;
            // Picks page 2 alone in (Mono's) print dialog once it is up, then confirms it.
            using var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.AcceptButton != null);
                if (dlg == null)
                {
                    return;
                }
                timer.Stop();
                Control range = dlg.Controls.OfType<GroupBox>().First(g => g.Controls.OfType<RadioButton>().Any());
                range.Controls.OfType<RadioButton>().ElementAt(1).Checked = true;
                range.Controls.OfType<TextBox>().First().Text = "2";
                dlg.AcceptButton.PerformClick();
            };
            timer.Start();

            Assert.True(TwoPageDocument().PrintOrSave(PrintMode.PrintDialog, "x.pdf", onPrint: p => printer = p));

            Assert.Equal("PDF", printer);
            Assert.True(Printed(since, 1));
        }
    }
}
