/*
 * Prints a template with two fields through AbalPrnt and checks the result in three ways. First,
 * the page is drawn into a bitmap of one pixel per millimetre and scanned for dark pixels to find
 * each value. Second, the exported handle functions must refuse a template that does not exist.
 * Third, a full print by handle is confirmed through the printer dialog and then found again as a
 * PDF by its text. The last test needs a print queue that writes PDFs to ~/PDF and pdftotext on
 * the path.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Utilities.AbalPrnt.Tests
{
    public class AbalPrntTests
    {
        // Two fields on one page: Name at 30/30 mm, Ort at 70/110 mm (area at 10/10 mm).
        const string Template = @"<AbalDocument>
  <Font name=""f1"" FontName=""DejaVu Sans"" FontSize=""24"" FontFlags=""""/>
  <Page>
    <Area center=""false"" posX=""10"" posY=""10"" width=""190"" height=""270"">
      <Field name=""Name"" posX=""20"" posY=""20"" font=""f1"" TextFlags=""left""/>
      <Field name=""Ort"" posX=""60"" posY=""100"" font=""f1"" TextFlags=""left""/>
    </Area>
  </Page>
</AbalDocument>";

        /// <summary>Prints each page into a bitmap of one pixel per millimetre.</summary>
        class BitmapPrintController : PrintController
        {
            public Bitmap Page;

            /// <summary>
            /// Each page gets a fresh white bitmap, so Page holds only the last page printed.
            /// </summary>
            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                Page = new Bitmap(210, 297);
                // At 25.4 dots per inch there is one dot per millimetre, so template positions in
                // mm are pixel coordinates on this 210 by 297 page.
                Page.SetResolution(25.4f, 25.4f);
                var g = Graphics.FromImage(Page);
                g.Clear(Color.White);
                return g;
            }
        }

        /// <summary>Bounds of the dark pixels in the rows from top to bottom.</summary>
        static Rectangle Ink(Bitmap page, int top, int bottom)
        {
            // If the rows hold no dark pixel, the bounds keep these start values. The rectangle's
            // left is then int.MaxValue, which fails every position check.
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int x = 0; x < page.Width; x++)
                for (int y = top; y < bottom; y++)
                    if (page.GetPixel(x, y).R < 128)
                    {
                        x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                    }
            return Rectangle.FromLTRB(x0, y0, x1, y1);
        }

        static string Run(string tool, params string[] args)
        {
            // Each argument is wrapped in double quotes, so a path with spaces stays one argument.
            // All standard output is read before the process is disposed.
            var info = new ProcessStartInfo(tool, string.Join(" ", args.Select(a => "\"" + a + "\""))) { RedirectStandardOutput = true, UseShellExecute = false };
            using (var p = Process.Start(info))
                return p.StandardOutput.ReadToEnd();
        }

        [Fact]
        public void PrintDrawsEachValueWhereTheTemplatePutsIt()
        {
            var prnt = new AbalPrnt(Template);
            prnt.SetValue("Name", "Mustermann");
            prnt.SetValue("Ort", "Wien");
            var controller = new BitmapPrintController();
            prnt.PrintDocument.PrintController = controller;

            prnt.Print(false);

            // Each value starts where its field is, give or take the text's own margin (larger under
            // Mono, whose DrawString sizes fonts at 96 dpi); Name's longer value runs further.
            Rectangle name = Ink(controller.Page, 0, 70), ort = Ink(controller.Page, 70, 297);
            // Field positions add to the area's: Name sits at 10+20 = 30 mm across and down, Ort
            // at 10+60 = 70 across and 10+100 = 110 down. Splitting the scan at row 70 puts each
            // value in its own band.
            Assert.InRange(name.Left, 30, 36);
            Assert.InRange(name.Top, 30, 40);
            Assert.InRange(ort.Left, 70, 76);
            Assert.InRange(ort.Top, 110, 120);
            Assert.True(name.Width > ort.Width);
        }

        [Fact]
        public void AMissingTemplateGivesNoDocumentHandle()
        {
            AbalPrntExports.prnInitialize(Path.GetTempPath());
            // A template name found nowhere gives -1 instead of a handle. The random suffix keeps
            // the name from matching any file.
            Assert.Equal(-1, AbalPrntExports.prnCreateDocument("missing-" + Guid.NewGuid().ToString("N"), "Test"));
        }

        [Fact]
        public void FacadePrintsDocumentByHandleOnThePrinter()
        {
            string dir = Path.Combine(Path.GetTempPath(), "abalprnt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "form.xml"), Template);
            string pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // Starts one second early so that a PDF stamped within that second still counts as
            // new.
            DateTime start = DateTime.Now.AddSeconds(-1);

            AbalPrntExports.prnInitialize(dir);
            short doc = AbalPrntExports.prnCreateDocument("form", "Test");
            string name = "Mustermann" + new Random().Next(1000, 9999);
            AbalPrntExports.prnSetText(doc, "Name", name);
            AbalPrntExports.prnSetText(doc, "Ort", "Wien");
            // prnDoPrint always shows the printer dialog: confirm it with the default printer.
            using (var timer = new System.Windows.Forms.Timer { Interval = 500 })
            {
                // Each tick presses the accept button of every open form, which confirms the
                // dialog while prnDoPrint waits inside it.
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().ToArray())
                        (f.AcceptButton as Button)?.PerformClick();
                };
                timer.Start();
                Assert.Equal(1, AbalPrntExports.prnDoPrint(doc));
            }
            Assert.Equal(1, AbalPrntExports.prnCloseDocument(doc));
            // After closing, creating again hands out the same number, so a closed handle is
            // reused.
            Assert.Equal(doc, AbalPrntExports.prnCreateDocument("form", "Test"));
            // Setting text on the next number, which holds no document, throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => AbalPrntExports.prnSetText((short)(doc + 1), "Name", "x"));

            // CUPS-PDF writes the job to ~/PDF a moment later; other jobs may land there too.
            string pdf = null;
            // Up to 60 tries half a second apart, about 30 s in all. A file counts only if its
            // text holds both the random name and Wien, so PDFs from other jobs are passed over.
            for (int i = 0; i < 60 && pdf == null; i++, Thread.Sleep(500))
                pdf = Directory.Exists(pdfDir) ? new DirectoryInfo(pdfDir).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start)
                    .Select(f => f.FullName).FirstOrDefault(f => Run("pdftotext", f, "-").Contains(name) && Run("pdftotext", f, "-").Contains("Wien")) : null;
            Assert.NotNull(pdf);
        }
    }
}
