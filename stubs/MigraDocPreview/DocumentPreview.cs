// Stands in for MigraDoc.Rendering.Forms.DocumentPreview of MigraDoc 1.50 GDI (not served): a control
// that shows one rendered page at a time as an image, with paging, zoom and scroll bars.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Document = MigraDocCore.DocumentObjectModel.Document;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;

namespace MigraDoc.Rendering.Forms
{
    public class DocumentPreview : UserControl
    {
        // Pages are rasterized at this resolution; 100 % shows them at 96 pixels per inch.
        private const int Dpi = 150;
        private const float ScreenDpi = 96f;
        private const int Gap = 10;

        private readonly Canvas canvas;
        private readonly HScrollBar hScrollBar;
        private readonly VScrollBar vScrollBar;
        private Document document;
        private string ddl;
        private List<Bitmap> pages = new List<Bitmap>();
        private int page;
        private Zoom zoom = Zoom.BestFit;
        private int zoomPercent = 100;

        public event PagePreviewEventHandler ZoomChanged;
        public event PagePreviewEventHandler PageChanged;

        public DocumentPreview()
        {
            canvas = new Canvas { Dock = DockStyle.Fill };
            hScrollBar = new HScrollBar { Dock = DockStyle.Bottom };
            vScrollBar = new VScrollBar { Dock = DockStyle.Right };
            canvas.Paint += (s, e) => PaintPage(e.Graphics);
            hScrollBar.ValueChanged += (s, e) => canvas.Invalidate();
            vScrollBar.ValueChanged += (s, e) => canvas.Invalidate();
            Controls.Add(canvas);
            Controls.Add(vScrollBar);
            Controls.Add(hScrollBar);
        }

        [DefaultValue(null)]
        public Document Document
        {
            get => document;
            set
            {
                document = value;
                foreach (Bitmap b in pages)
                {
                    b.Dispose();
                }
                pages = new List<Bitmap>();
                Renderer = null;
                if (document != null)
                {
                    Renderer = new DocumentRenderer(document) { PrivateFonts = PrivateFonts };
                    Renderer.PrepareDocument();
                    if (Renderer.FormattedDocument.PageCount > 0)
                    {
                        // Every page is rasterized once here at 150 dpi when the document is set,
                        // so any later zoom only scales these bitmaps. The MigraDoc control
                        // instead draws the page again through XGraphics for each zoom.
                        pages = PageImages.Render(Renderer, 1, Renderer.FormattedDocument.PageCount, Dpi);
                    }
                }
                Page = pages.Count > 0 ? 1 : 0;
                UpdateZoom();
            }
        }

        /// <summary>
        /// The document as MigraDoc DDL text; setting it shows the document it describes.
        /// </summary>
        [DefaultValue(null)]
        public string Ddl
        {
            get => ddl;
            set
            {
                ddl = value;
                if (value != null)
                {
                    Document = DdlReader.DocumentFromString(value);
                }
            }
        }

        [Browsable(false)]
        public DocumentRenderer Renderer { get; private set; }

        [DefaultValue(null)]
        public XPrivateFontCollection PrivateFonts { get; set; }

        public int PageCount => pages.Count;

        /// <summary>
        /// The page shown, from 1; kept within the document's pages.
        /// </summary>
        public int Page
        {
            get => page;
            set
            {
                int p = pages.Count == 0 ? 0 : Math.Max(1, Math.Min(pages.Count, value));
                if (p != page)
                {
                    page = p;
                    UpdateScrollBars();
                    canvas.Invalidate();
                    PageChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Color DesktopColor { get; set; } = SystemColors.ControlDark;

        public Color PageColor { get; set; } = Color.White;

        /// <summary>
        /// The page size in points shown while there is no document.
        /// </summary>
        public Size PageSize { get; set; } = new Size(595, 842);

        public Zoom Zoom
        {
            get => zoom;
            set
            {
                zoom = value;
                UpdateZoom();
            }
        }

        /// <summary>
        /// Setting a percentage (10 to 800) fixes the zoom at that value.
        /// </summary>
        public int ZoomPercent
        {
            get => zoomPercent;
            set
            {
                zoom = (Zoom)Math.Max(10, Math.Min(800, value));
                UpdateZoom();
            }
        }

        public void FirstPage() => Page = 1;

        public void PrevPage() => Page = page - 1;

        public void NextPage() => Page = page + 1;

        public void LastPage() => Page = pages.Count;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (canvas != null)
            {
                UpdateZoom();
            }
        }

        /// <summary>
        /// Page size in screen pixels at 100 %.
        /// </summary>
        private SizeF PageSizeAt100()
        {
            if (page > 0)
            {
                Bitmap b = pages[page - 1];
                return new SizeF(b.Width * ScreenDpi / Dpi, b.Height * ScreenDpi / Dpi);
            }
            return new SizeF(PageSize.Width * ScreenDpi / 72f, PageSize.Height * ScreenDpi / 72f);
        }

        private void UpdateZoom()
        {
            SizeF size = PageSizeAt100();
            float width = Math.Max(1, canvas.ClientSize.Width - 2 * Gap);
            float height = Math.Max(1, canvas.ClientSize.Height - 2 * Gap);
            int percent = zoom switch
            {
                Zoom.BestFit or Zoom.TextFit => (int)(100 * width / size.Width),
                Zoom.FullPage => (int)(100 * Math.Min(width / size.Width, height / size.Height)),
                _ => (int)zoom,
            };
            percent = Math.Max(10, Math.Min(800, percent));
            UpdateScrollBars(percent);
            canvas.Invalidate();
            if (percent != zoomPercent)
            {
                zoomPercent = percent;
                ZoomChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateScrollBars(int percent = 0)
        {
            SizeF size = PageSizeAt100();
            float factor = (percent == 0 ? zoomPercent : percent) / 100f;
            SetRange(hScrollBar, (int)(size.Width * factor) + 2 * Gap, canvas.ClientSize.Width);
            SetRange(vScrollBar, (int)(size.Height * factor) + 2 * Gap, canvas.ClientSize.Height);
        }

        private static void SetRange(ScrollBar bar, int content, int visible)
        {
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, content - 1);
            bar.LargeChange = Math.Max(1, Math.Min(content, visible));
            bar.SmallChange = 20;
            bar.Value = Math.Min(bar.Value, Math.Max(0, 1 + bar.Maximum - bar.LargeChange));
        }

        private void PaintPage(Graphics g)
        {
            g.Clear(DesktopColor);
            SizeF size = PageSizeAt100();
            float factor = zoomPercent / 100f;
            float w = size.Width * factor, h = size.Height * factor;
            // A page narrower than the control is centred; a wider one scrolls.
            float x = w + 2 * Gap < canvas.ClientSize.Width ? (canvas.ClientSize.Width - w) / 2 : Gap - hScrollBar.Value;
            float y = Gap - vScrollBar.Value;
            var rect = new RectangleF(x, y, w, h);
            using (var brush = new SolidBrush(PageColor))
            {
                g.FillRectangle(brush, rect);
            }
            if (page > 0)
            {
                g.DrawImage(pages[page - 1], rect);
            }
            g.DrawRectangle(Pens.Black, x, y, w, h);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Bitmap b in pages)
                {
                    b.Dispose();
                }
                pages.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The drawing area, double-buffered so that scrolling does not flicker.
        /// </summary>
        private class Canvas : Control
        {
            public Canvas()
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            }
        }
    }
}
