// Stands in for MigraDoc.Rendering.Printing.MigraDocPrintDocument of MigraDoc 1.50 GDI (not served):
// a PrintDocument that prints the pages of a prepared DocumentRenderer, each drawn as a page image.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using MigraDocCore.Rendering;

namespace MigraDoc.Rendering.Printing
{
    public class MigraDocPrintDocument : PrintDocument
    {
        private const int Dpi = 150;

        private List<Bitmap> pages;
        private int firstPage;
        private int currentPage;

        public MigraDocPrintDocument()
        {
        }

        public MigraDocPrintDocument(DocumentRenderer renderer)
        {
            Renderer = renderer;
        }

        public DocumentRenderer Renderer { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            if (Renderer.FormattedDocument == null)
            {
                Renderer.PrepareDocument();
            }

            int count = Renderer.FormattedDocument.PageCount;
            int from = 1, to = count;
            if (PrinterSettings.PrintRange == PrintRange.SomePages)
            {
                from = System.Math.Max(1, PrinterSettings.FromPage);
                to = System.Math.Min(count, PrinterSettings.ToPage);
            }
            firstPage = from;
            currentPage = from;
            pages = to >= from ? PageImages.Render(Renderer, from, to, Dpi) : new List<Bitmap>();
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
            if (currentPage - firstPage < pages.Count)
            {
                Bitmap page = pages[currentPage - firstPage];
                e.PageSettings.Landscape = page.Width > page.Height;
            }
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (currentPage - firstPage < pages.Count)
            {
                Bitmap page = pages[currentPage - firstPage];
                // The page image keeps its real size, drawn in points (Mono's printing graphics
                // works in points whatever the page unit), with the printer's hard margins (in
                // hundredths of an inch) taken back so the page origin is the paper's corner.
                var g = e.Graphics;
                g.PageUnit = GraphicsUnit.Point;
                float w = page.Width * 72f / Dpi, h = page.Height * 72f / Dpi;
                g.DrawImage(page, -e.PageSettings.HardMarginX * 0.72f, -e.PageSettings.HardMarginY * 0.72f, w, h);
            }
            currentPage++;
            e.HasMorePages = currentPage - firstPage < pages.Count;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
            if (pages != null)
            {
                foreach (Bitmap page in pages)
                {
                    page.Dispose();
                }
                pages = null;
            }
        }
    }
}
