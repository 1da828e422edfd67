// Stand-in helper for the MigraDoc 1.50 GDI build (not served): turns the pages of a prepared
// MigraDocCore DocumentRenderer into bitmaps, by rendering them into a PDF and rasterizing that with
// poppler's pdftoppm. Shared by the print document and the preview control stand-ins.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace MigraDoc.Rendering
{
    internal static class PageImages
    {
        /// <summary>
        /// Renders pages from..to (1-based, inclusive) at the given resolution; the renderer is
        /// prepared first when it is not yet.
        /// </summary>
        public static List<Bitmap> Render(DocumentRenderer renderer, int from, int to, int dpi)
        {
            if (renderer.FormattedDocument == null)
            {
                renderer.PrepareDocument();
            }

            string dir = Path.Combine(Path.GetTempPath(), "migradoc-pages-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string pdfFile = Path.Combine(dir, "doc.pdf");
                using (PdfDocument pdf = new PdfDocument())
                {
                    for (int pageNr = from; pageNr <= to; pageNr++)
                    {
                        PageInfo info = renderer.FormattedDocument.GetPageInfo(pageNr);
                        PdfPage page = pdf.AddPage();
                        page.Width = info.Width;
                        page.Height = info.Height;
                        page.Orientation = info.Orientation;
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            gfx.MUH = PdfFontEncoding.Unicode;
                            renderer.RenderPage(gfx, pageNr);
                        }
                    }
                    pdf.Save(pdfFile);
                }

                var psi = new ProcessStartInfo("pdftoppm", $"-r {dpi} -png \"{pdfFile}\" \"{Path.Combine(dir, "page")}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                };
                using (Process p = Process.Start(psi))
                {
                    string err = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {
                        throw new InvalidOperationException("pdftoppm failed: " + err);
                    }
                }

                // pdftoppm names the pages page-1.png or page-01.png, by the digits of the count.
                return Directory.GetFiles(dir, "page-*.png")
                    .OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f).Substring(5)))
                    .Select(f =>
                    {
                        using (var img = Image.FromFile(f))
                        {
                            return new Bitmap(img);
                        }
                    })
                    .ToList();
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
