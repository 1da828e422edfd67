// Stands in for MigraDoc.RtfRendering.RtfDocumentRenderer of MigraDoc 1.50 (not served): writes an RTF
// file of the document's sections, headers and footers, paragraphs with their formatted text, tabs,
// line breaks and page fields, tables and text frames.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Fields;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace MigraDoc.RtfRendering
{
    public class RtfDocumentRenderer
    {
        private readonly List<string> fonts = new List<string>();
        private Document document;
        private StringBuilder rtf;

        /// <summary>
        /// Writes the document as RTF to file; the working directory is where relative image paths
        /// would be looked up, and images are not written.
        /// </summary>
        public void Render(Document doc, string file, string workingDirectory)
        {
            document = doc;
            fonts.Clear();
            rtf = new StringBuilder();
            bool first = true;
            foreach (Section section in doc.Sections)
            {
                if (!first)
                {
                    rtf.Append(@"\sect");
                }
                first = false;
                WriteSectionSetup(section.PageSetup);
                // Only the primary header and footer are written; first-page and even-page headers
                // and footers are ignored here, while MigraDoc's renderer writes them too.
                WriteHeaderFooter(@"\header", section.Headers.Primary);
                WriteHeaderFooter(@"\footer", section.Footers.Primary);
                WriteElements(section.Elements, false);
            }

            var head = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
            {
                head.Append(@"{\f").Append(i).Append(@"\fswiss ").Append(Escape(fonts[i])).Append(";}");
            }
            head.Append("}\r\n");
            File.WriteAllText(file, head.ToString() + rtf + "}\r\n", Encoding.ASCII);
        }

        private void WriteSectionSetup(PageSetup setup)
        {
            PageSetup def = document.DefaultPageSetup;
            Unit Get(Unit own, Unit fallback) => own.IsEmpty ? fallback : own;
            Unit width = Get(setup.PageWidth, def.PageWidth), height = Get(setup.PageHeight, def.PageHeight);
            if (width.IsEmpty || height.IsEmpty)
            {
                PageSetup.GetPageSize(PageFormat.A4, out width, out height);
            }
            bool landscape = !setup.IsNull("Orientation") ? setup.Orientation == Orientation.Landscape : def.Orientation == Orientation.Landscape;
            if (landscape)
            {
                (width, height) = (height, width);
            }
            rtf.Append(@"\sectd").Append(landscape ? @"\lndscpsxn" : "")
                .Append(@"\pgwsxn").Append(Twips(width)).Append(@"\pghsxn").Append(Twips(height))
                .Append(@"\marglsxn").Append(Twips(Get(setup.LeftMargin, def.LeftMargin)))
                .Append(@"\margrsxn").Append(Twips(Get(setup.RightMargin, def.RightMargin)))
                .Append(@"\margtsxn").Append(Twips(Get(setup.TopMargin, def.TopMargin)))
                .Append(@"\margbsxn").Append(Twips(Get(setup.BottomMargin, def.BottomMargin)))
                .Append("\r\n");
        }

        private void WriteHeaderFooter(string keyword, HeaderFooter hf)
        {
            if (hf == null || hf.Elements.Count == 0)
            {
                return;
            }
            rtf.Append('{').Append(keyword).Append(' ');
            WriteElements(hf.Elements, false);
            rtf.Append("}\r\n");
        }

        private void WriteElements(DocumentElements elements, bool inTable)
        {
            foreach (DocumentObject obj in elements)
            {
                // Images, charts and any other kind of element match no case and are dropped
                // without notice, unlike MigraDoc's renderer, which writes images into the RTF.
                switch (obj)
                {
                    case Paragraph par:
                        WriteParagraph(par, inTable);
                        break;
                    case Table table when !inTable:
                        WriteTable(table);
                        break;
                    case TextFrame frame:
                        WriteElements(frame.Elements, inTable);
                        break;
                    case PageBreak _:
                        rtf.Append(@"\page").Append("\r\n");
                        break;
                }
            }
        }

        private void WriteParagraph(Paragraph par, bool inTable, Cell cell = null)
        {
            string styleName = string.IsNullOrEmpty(par.Style) ? StyleNames.Normal : par.Style;
            List<ParagraphFormat> formats = StyleFormats(styleName);
            // In a table the cell's, row's, column's and table's formats come between the paragraph's
            // own and its style's.
            if (cell != null)
            {
                formats.InsertRange(0, new[] { cell.Format, cell.Row.Format, cell.Column.Format, cell.Table.Format });
            }
            formats.Insert(0, par.Format);
            ParagraphFormat Set(string name) => formats.Find(f => !f.IsNull(name)) ?? par.Format;
            Font font = StyleFont(styleName);
            for (int i = cell != null ? 4 : 0; i >= 0; i--)
            {
                font.ApplyFont(formats[i].Font);
            }

            rtf.Append(@"\pard\plain").Append(inTable ? @"\intbl" : "");
            rtf.Append(Set("Alignment").Alignment switch
            {
                ParagraphAlignment.Center => @"\qc",
                ParagraphAlignment.Right => @"\qr",
                ParagraphAlignment.Justify => @"\qj",
                _ => @"\ql",
            });
            rtf.Append(@"\li").Append(Twips(Set("LeftIndent").LeftIndent)).Append(@"\ri").Append(Twips(Set("RightIndent").RightIndent))
                .Append(@"\fi").Append(Twips(Set("FirstLineIndent").FirstLineIndent))
                .Append(@"\sb").Append(Twips(Set("SpaceBefore").SpaceBefore)).Append(@"\sa").Append(Twips(Set("SpaceAfter").SpaceAfter));
            foreach (TabStop tab in Set("TabStops").TabStops)
            {
                rtf.Append(tab.Alignment switch
                {
                    TabAlignment.Center => @"\tqc",
                    TabAlignment.Right => @"\tqr",
                    TabAlignment.Decimal => @"\tqdec",
                    _ => "",
                }).Append(@"\tx").Append(Twips(tab.Position));
            }
            rtf.Append(FontCodes(font)).Append(' ');
            WriteInlines(par.Elements);
            rtf.Append(inTable ? "" : @"\par").Append("\r\n");
        }

        private void WriteInlines(ParagraphElements elements)
        {
            foreach (DocumentObject obj in elements)
            {
                switch (obj)
                {
                    case Text text:
                        rtf.Append(Escape(text.Content));
                        break;
                    case FormattedText ft:
                        Font font = string.IsNullOrEmpty(ft.Style) ? new Font() : StyleFont(ft.Style);
                        font.ApplyFont(ft.Font);
                        rtf.Append('{').Append(FontCodes(font, !string.IsNullOrEmpty(ft.Style))).Append(' ');
                        WriteInlines(ft.Elements);
                        rtf.Append('}');
                        break;
                    case Hyperlink link:
                        // Only the link's text is written, without its target, unlike MigraDoc's
                        // renderer, which writes a HYPERLINK field around it.
                        WriteInlines(link.Elements);
                        break;
                    case Character ch:
                        for (int i = 0; i < System.Math.Max(1, ch.Count); i++)
                        {
                            rtf.Append(ch.SymbolName switch
                            {
                                SymbolName.Tab => @"\tab ",
                                SymbolName.LineBreak => @"\line ",
                                SymbolName.ParaBreak => @"\par ",
                                SymbolName.Euro => @"\u8364?",
                                SymbolName.EnDash => @"\u8211?",
                                SymbolName.EmDash => @"\u8212?",
                                SymbolName.Bullet => @"\u8226?",
                                SymbolName.Copyright => @"\u169?",
                                SymbolName.NonBreakableBlank => @"\~",
                                0 => Escape(ch.Char.ToString()),
                                _ => " ",
                            });
                        }
                        break;
                    case PageField _:
                        rtf.Append(@"{\field{\*\fldinst PAGE}{\fldrslt 1}}");
                        break;
                    case NumPagesField _:
                        rtf.Append(@"{\field{\*\fldinst NUMPAGES}{\fldrslt 1}}");
                        break;
                    case SectionPagesField _:
                        rtf.Append(@"{\field{\*\fldinst SECTIONPAGES}{\fldrslt 1}}");
                        break;
                    case DateField _:
                        rtf.Append(@"{\field{\*\fldinst DATE}{\fldrslt ").Append(Escape(System.DateTime.Now.ToShortDateString())).Append("}}");
                        break;
                }
            }
        }

        private void WriteTable(Table table)
        {
            foreach (Row row in table.Rows)
            {
                rtf.Append(@"\trowd\trgaph70");
                int right = Twips(table.Rows.LeftIndent);
                int[] edges = new int[table.Columns.Count];
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    right += Twips(table.Columns[i].Width);
                    edges[i] = right;
                }
                // A cell merged to the right ends at the last column it covers; the covered cells
                // are left out.
                for (int i = 0; i < table.Columns.Count; i += row.Cells[i].MergeRight + 1)
                {
                    Cell cell = row.Cells[i];
                    // Only top and bottom borders are written, each as a single line of fixed
                    // width whatever width, colour or style is set; left and right borders and
                    // cell shading are ignored, while MigraDoc's renderer writes them as set.
                    if (cell.Borders.Bottom.Visible || row.Borders.Bottom.Visible)
                    {
                        rtf.Append(@"\clbrdrb\brdrs\brdrw10");
                    }
                    if (cell.Borders.Top.Visible || row.Borders.Top.Visible)
                    {
                        rtf.Append(@"\clbrdrt\brdrs\brdrw10");
                    }
                    rtf.Append(@"\cellx").Append(edges[System.Math.Min(edges.Length - 1, i + cell.MergeRight)]);
                }
                rtf.Append("\r\n");
                for (int i = 0; i < table.Columns.Count; i += row.Cells[i].MergeRight + 1)
                {
                    Cell cell = row.Cells[i];
                    if (cell.Elements.Count == 0)
                    {
                        rtf.Append(@"\pard\plain\intbl ");
                    }
                    foreach (DocumentObject obj in cell.Elements)
                    {
                        // Paragraphs of one cell after the first start a new line in it.
                        if (obj != cell.Elements[0] && obj is Paragraph)
                        {
                            rtf.Append(@"\par ");
                        }
                        if (obj is Paragraph par && !string.IsNullOrEmpty(cell.Style) && string.IsNullOrEmpty(par.Style))
                        {
                            par = par.Clone();
                            par.Style = cell.Style;
                            WriteParagraph(par, true, cell);
                        }
                        else if (obj is Paragraph p)
                        {
                            WriteParagraph(p, true, cell);
                        }
                        else if (obj is TextFrame frame)
                        {
                            WriteElements(frame.Elements, true);
                        }
                    }
                    rtf.Append(@"\cell").Append("\r\n");
                }
                rtf.Append(@"\row").Append("\r\n");
            }
            rtf.Append(@"\pard").Append("\r\n");
        }

        /// <summary>
        /// The font of a style with everything its base styles set, down from Normal.
        /// </summary>
        private Font StyleFont(string styleName)
        {
            Style style = document.Styles[styleName] ?? document.Styles[StyleNames.Normal];
            Font font = style.BaseStyle != null && style.BaseStyle != "" && document.Styles[style.BaseStyle] != null
                ? StyleFont(style.BaseStyle)
                : new Font();
            font.ApplyFont(style.Font);
            return font;
        }

        /// <summary>
        /// The paragraph formats of a style and its base styles, the style's own first.
        /// </summary>
        private List<ParagraphFormat> StyleFormats(string styleName)
        {
            Style style = document.Styles[styleName] ?? document.Styles[StyleNames.Normal];
            List<ParagraphFormat> formats = style.BaseStyle != null && style.BaseStyle != "" && document.Styles[style.BaseStyle] != null
                ? StyleFormats(style.BaseStyle)
                : new List<ParagraphFormat>();
            formats.Insert(0, style.ParagraphFormat);
            return formats;
        }

        /// <summary>
        /// RTF codes for the font's set values; with all, unset values are written too.
        /// </summary>
        private string FontCodes(Font font, bool all = true)
        {
            // Font colour is never written, and the file has no colour table, so coloured text
            // comes out in the reader's default colour; MigraDoc's renderer writes a colour table
            // and the text colour.
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(font.Name))
            {
                int index = fonts.IndexOf(font.Name);
                if (index < 0)
                {
                    fonts.Add(font.Name);
                    index = fonts.Count - 1;
                }
                sb.Append(@"\f").Append(index);
            }
            if (!font.Size.IsEmpty)
            {
                sb.Append(@"\fs").Append((int)System.Math.Round(font.Size.Point * 2));
            }
            if (all || !font.IsNull("Bold"))
            {
                sb.Append(font.Bold ? @"\b" : @"\b0");
            }
            if (all || !font.IsNull("Italic"))
            {
                sb.Append(font.Italic ? @"\i" : @"\i0");
            }
            if (all || !font.IsNull("Underline"))
            {
                sb.Append(font.Underline != Underline.None ? @"\ul" : @"\ul0");
            }
            if (font.Superscript)
            {
                sb.Append(@"\super");
            }
            if (font.Subscript)
            {
                sb.Append(@"\sub");
            }
            return sb.ToString();
        }

        private static int Twips(Unit u) => u.IsEmpty ? 0 : (int)System.Math.Round(u.Point * 20);

        /// <summary>
        /// Escapes RTF's special characters; characters outside ASCII are written as \uN?.
        /// </summary>
        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c == '\t')
                {
                    sb.Append(@"\tab ");
                }
                else if (c == '\n')
                {
                    sb.Append(@"\line ");
                }
                else if (c == '\r')
                {
                }
                else if (c < 0x80)
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                }
            }
            return sb.ToString();
        }
    }
}
