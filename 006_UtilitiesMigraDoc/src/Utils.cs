/*
 * Extension and helper methods for building MigraDocCore documents: page setup, three-part headers
 * and footers, paragraph, style, table and text-frame shortcuts, text measurement, table
 * generation from a tabular export source, and output as PDF, DDL, printout or preview. Header and
 * footer methods write left, center and right parts into one paragraph and separate them with
 * tabs; SetStandardTabulators places the center and right tab stops from the section's printable
 * width. InsertTable builds tables row by row through InsertHeader and the cell AddFormattedText
 * overloads. Those overloads measure each text with GetTextWidth and can widen the column.
 * InsertTable also emits group and total sum rows and returns every table it created. PrintOrSave
 * clones and renders the document, then hands it to Save, the save or print dialogs, the printer
 * or the preview form; the class keeps no mutable static state.
 */
using log4net;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDoc.Rendering.Printing;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Components;
using Utilities.Data;
using Utilities.Optional;
using Utilities.Resources;
using Utilities.Strings;
using static Utilities.Collections.EnumerableUtils;
using static Utilities.Optional.Option;
using static Utilities.Optional.ObjectExtensions;
using BorderStyle = MigraDocCore.DocumentObjectModel.BorderStyle;
using Color = MigraDocCore.DocumentObjectModel.Color;
using Document = MigraDocCore.DocumentObjectModel.Document;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Orientation = MigraDocCore.DocumentObjectModel.Orientation;
using Section = MigraDocCore.DocumentObjectModel.Section;
using Styles = MigraDocCore.DocumentObjectModel.Styles;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;
using Unit = MigraDocCore.DocumentObjectModel.Unit;

namespace Utilities.MigraDoc

{
    public static class Utils
    {
        /// <summary>
        /// Logger for this class; only PrintOrSave's catch block writes to it, logging the
        /// exception before the message box shows it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Center footer texts that SetStandardFooter turns into page fields instead of literal
        /// text. AddPageFields maps "#" to the page number alone, "##" to a label plus the page
        /// number, and "###" to label, page number, a second label and the total page count.
        /// </summary>
        private static readonly string[] pageFieldFormats = new[] { "#", "##", "###" };

        /// <summary>
        /// Characters used for text substitution and spacing. SubstituteCharacters replaces SPACE
        /// and HYPHEN_MINUS with their non-breaking counterparts, and InsertTable writes
        /// NON_BREAKING_SPACE into the spacer paragraph it puts between tables.
        /// </summary>
        public static readonly char SPACE = ' ';
        /// <summary>
        /// Written in place of SPACE when the SpaceToNonNBSpace flag is passed to
        /// SubstituteCharacters.
        /// </summary>
        public static readonly char NON_BREAKING_SPACE = '\xA0';
        public static readonly char NARROW_NON_BREAKING_SPACE = '\x202F';
        public static readonly char HYPHEN_MINUS = '-';
        public static readonly char NON_BREAKING_HYPHEN = '‑';
        /// <summary>
        /// Written in place of HYPHEN_MINUS when SubstituteCharacters gets HyphenMinusToMinus
        /// without HyphenMinusToNBHyphen, so a negative number keeps its sign on the same line.
        /// </summary>
        public static readonly char NON_BREAKING_MINUS = '−';

        /// <summary>
        /// Fallback minimum indents for the cell AddFormattedText overload when the caller gives
        /// none. Their sum, 1 mm + 1 mm = 2 mm, is also the padding added to the measured text
        /// width when a column is autosized.
        /// </summary>
        private static readonly Unit defaultMinimumRightIndent = Unit.FromMillimeter(1.0);
        private static readonly Unit defaultMinimumLeftIndent = Unit.FromMillimeter(1.0);

        /// <summary>
        /// Options read by InsertTable. Every property is init-only and the constructor sets the
        /// defaults, so an object initializer overrides only the properties it names.
        /// </summary>
        public record InsertTableOptions
        {
            /// <summary>
            /// Identity conversion and the default for ConvertValue, so raw cell values reach
            /// FormatValue unchanged.
            /// </summary>
            private object DefaultConvertValue(int col, object value)
            {
                return value;
            }

            /// <summary>
            /// Default formatter. Null gives an empty string. An IFormattable with a non-empty
            /// format is formatted in the current culture, for example 1234.5 with "N2" gives
            /// "1,234.50" under en-US. Everything else, including an IFormattable with an empty
            /// format, uses ToString().
            /// </summary>
            private string DefaultFormatValue(object o, string format)
            {
                string text = string.Empty;

                if (o != null)
                {
                    if (o is IFormattable formattable)
                    {
                        text = (string.IsNullOrEmpty(format) ? o.ToString() : formattable.ToString(format, CultureInfo.CurrentCulture));
                    }
                    else
                    {
                        text = o.ToString();
                    }
                }

                return text;
            }

            /// <summary>
            /// Defaults: no grouping, no sum functions, and a total sum row in a new table. A zero
            /// MinimumRowHeight makes InsertTable skip the AtLeast height rule. The three callbacks
            /// SetTableDefaults, AddBeforeTable and AddAfterTable stay null, and InsertTable calls
            /// them with ?. so a null callback is skipped.
            /// </summary>
            public InsertTableOptions()
            {
                this.GroupBy = Array.Empty<TableGrouping>();
                this.SumFunctions = ImmutableDictionary<int, Func<int, int, object>>.Empty;
                this.ShowTotalSums = true;
                this.TotalSumBreakKind = TableGroupingBreak.NewTable;
                this.MinimumRowHeight = Unit.FromPoint(0d);

                this.ConvertValue = DefaultConvertValue;
                this.FormatValue = DefaultFormatValue;
            }

            /// <summary>
            /// Grouping levels from outermost (index 0) to innermost. For each row InsertTable
            /// compares the level values with those of the next row. The first level whose value
            /// differs decides which sum rows are written and how the table is split.
            /// </summary>
            public IReadOnlyList<TableGrouping> GroupBy { get; init; }
            /// <summary>
            /// Maps a column index to a function that gets the first and last data row, both
            /// inclusive, and returns the sum value to format. The smallest key is also the first
            /// sum column; the columns left of it are merged into one label cell on sum rows.
            /// </summary>
            public IReadOnlyDictionary<int, Func<int, int, object>> SumFunctions { get; init; }
            public bool ShowTotalSums { get; init; }
            /// <summary>
            /// Where the total sum row goes. None appends it to the last created table after an
            /// empty merged row. NewTable adds an empty paragraph and then a new table. Pagebreak
            /// and NewSection add a page break or a new section, then a new table.
            /// </summary>
            public TableGroupingBreak TotalSumBreakKind { get; init; }
            /// <summary>
            /// Called for each table InsertTable creates, after its columns are added and before
            /// any row, including the separate total-sum table.
            /// </summary>
            public Action<Table> SetTableDefaults { get; init; }
            /// <summary>
            /// Called before each data table with the section and the data row index that table
            /// starts at.
            /// </summary>
            public Action<Section, int> AddBeforeTable { get; init; }
            /// <summary>
            /// Called after each data table with the index of the last data row written into it.
            /// </summary>
            public Action<Section, int> AddAfterTable { get; init; }
            /// <summary>
            /// Gets the column index and the raw value from the data source. Its result is stored
            /// for the row and passed to FormatValue together with the source's format string for
            /// that cell.
            /// </summary>
            public Func<int, object, object> ConvertValue { get; init; }
            public Func<object, string, string> FormatValue { get; init; }
            /// <summary>
            /// When non-zero, every data row gets RowHeightRule.AtLeast with this height, so short
            /// rows are evened out; zero leaves rows at their natural height.
            /// </summary>
            public Unit MinimumRowHeight { get; init; }
        }

        /// <summary>
        /// How a closing group or the total sums are separated. For a group change, None keeps the
        /// current table and inserts an empty merged row, while any other value ends the table.
        /// NewTable then adds a spacer paragraph, Pagebreak a page break and NewSection a new
        /// section before the next table.
        /// </summary>
        public enum TableGroupingBreak
        {
            None,
            NewTable,
            Pagebreak,
            NewSection,
        }

        /// <summary>
        /// GetValue maps a data row index to the group key, compared with object.Equals. ShowSum
        /// enables this level's sum row. SumFormatString goes to string.Format with the key as {0}
        /// and the row's converted values as {1} onward. SumLine adds a top border on later sum
        /// rows and an empty row before them. SpaceBefore always adds an empty row before this
        /// level's sum row.
        /// </summary>
        public record TableGrouping(Func<int, object> GetValue, bool ShowSum, TableGroupingBreak BreakKind, string SumFormatString, bool SumLine = false, bool SpaceBefore = false)
        {
        }

        /// <summary>
        /// Threshold below which a measured width or height counts as zero, so a float result such
        /// as 0.00001 becomes Unit.Zero instead of a tiny point value.
        /// </summary>
        private const float EPSILON = 0.0001f;

        #region PageSetup

        /// <summary>
        /// Width between the left and right margins. PageWidth and PageHeight are treated as
        /// portrait dimensions, so Landscape uses PageHeight as the horizontal extent. Example: A4
        /// portrait, 210 mm wide, with 15 mm margins leaves 180 mm; landscape uses 297 mm and
        /// leaves 267 mm.
        /// </summary>
        public static Unit GetPrintAreaWidth(this PageSetup setup)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            // Orientations other than Portrait and Landscape throw ArgumentException instead of
            // returning a width.
            float result = setup.Orientation switch
            {
                Orientation.Portrait => (float)setup.PageWidth - (float)setup.LeftMargin - (float)setup.RightMargin,
                Orientation.Landscape => (float)setup.PageHeight - (float)setup.LeftMargin - (float)setup.RightMargin,
                _ => throw new ArgumentException("unknown PageSetup.Orientation"),
            };

            return result;
        }

        /// <summary>
        /// Height between the top and bottom margins, with width and height swapped for Landscape
        /// as in GetPrintAreaWidth. Example: A4 portrait, 297 mm high, with 10 mm margins leaves
        /// 277 mm.
        /// </summary>
        public static Unit GetPrintAreaHeight(this PageSetup setup)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            float result = setup.Orientation switch
            {
                Orientation.Portrait => (float)setup.PageHeight - (float)setup.TopMargin - (float)setup.BottomMargin,
                Orientation.Landscape => (float)setup.PageWidth - (float)setup.TopMargin - (float)setup.BottomMargin,
                _ => throw new ArgumentException("unknown PageSetup.Orientation"),
            };

            return result;
        }

        /// <summary>
        /// Reads the rectangle's Left, Top, Right and Bottom as four margins in millimetres, not as
        /// coordinates. It applies the same setup to DefaultPageSetup and to every section already
        /// in the document; sections added after this call are not touched here.
        /// </summary>
        public static void SetPageSetup(this Document doc, PageFormat pageFormat, Orientation orientation, RectangleF marginsInMillimeters)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            //mm to unit, reuse ImmutablePadding
            ImmutablePadding margins = new(Unit.FromMillimeter(marginsInMillimeters.Left), Unit.FromMillimeter(marginsInMillimeters.Top), Unit.FromMillimeter(marginsInMillimeters.Right), Unit.FromMillimeter(marginsInMillimeters.Bottom));

            // set the page setup of sections that already exists
            SetPageSetup(doc.DefaultPageSetup, pageFormat, orientation, margins);

            foreach (Section sec in doc.Sections)
            {
                SetPageSetup(sec.PageSetup, pageFormat, orientation, margins);
            }
        }

        /// <summary>
        /// Changes only this section's PageSetup. The document default stays as it is, so sections
        /// added later do not inherit these values.
        /// </summary>
        public static void SetPageSetup(this Section sec, PageFormat pageFormat, Orientation orientation, RectangleF marginsInMillimeters)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            //mm to unit, reuse ImmutablePadding
            ImmutablePadding margins = new(Unit.FromMillimeter(marginsInMillimeters.Left), Unit.FromMillimeter(marginsInMillimeters.Top), Unit.FromMillimeter(marginsInMillimeters.Right), Unit.FromMillimeter(marginsInMillimeters.Bottom));

            // only the one PageSetup is changed; careful: this is not set on the document!
            SetPageSetup(sec.PageSetup, pageFormat, orientation, margins);
        }

        /// <summary>
        /// Converts the millimetre rectangle into Units and passes it to the ImmutablePadding
        /// overload, which does the actual work.
        /// </summary>
        public static void SetPageSetup(this PageSetup setup, PageFormat pageFormat, Orientation orientation, RectangleF marginsInMillimeters)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            //mm to unit, reuse ImmutablePadding
            ImmutablePadding margins = new(Unit.FromMillimeter(marginsInMillimeters.Left), Unit.FromMillimeter(marginsInMillimeters.Top), Unit.FromMillimeter(marginsInMillimeters.Right), Unit.FromMillimeter(marginsInMillimeters.Bottom));

            SetPageSetup(setup, pageFormat, orientation, margins);
        }

        /// <summary>
        /// Sets page format and orientation, makes the section start on a new page, and copies the
        /// page size for the format. It then sets the four margins and fixed 10 mm header and
        /// footer distances. Each of the other SetPageSetup overloads ends up here.
        /// </summary>
        public static void SetPageSetup(this PageSetup setup, PageFormat pageFormat, Orientation orientation, ImmutablePadding margins)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            // set page format and orientation
            setup.PageFormat = pageFormat;
            setup.Orientation = orientation;
            setup.SectionStart = BreakType.BreakNextPage;

            // set page setup values according to page format
            PageSetup.GetPageSize(setup.PageFormat, out Unit width, out Unit height);
            // Width and height come from the page format alone and are not swapped for Landscape;
            // GetPrintAreaWidth and GetPrintAreaHeight account for the orientation instead.
            setup.PageWidth = width;
            setup.PageHeight = height;
            setup.LeftMargin = margins.Left;
            setup.RightMargin = margins.Right;
            setup.TopMargin = margins.Top;
            setup.BottomMargin = margins.Bottom;

            setup.FooterDistance = Unit.FromMillimeter(10);
            setup.HeaderDistance = Unit.FromMillimeter(10);
        }

        /// <summary>
        /// A4 portrait with 15 mm left and right and 10 mm top and bottom margins. FromLTRB(15, 10,
        /// 15, 10) yields a zero-size rectangle whose Right is 15 and Bottom is 10, and only these
        /// four edge values are read as margins.
        /// </summary>
        public static void SetStandardPageSetup(this PageSetup setup)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            // default page setup page format: A4 portrait, margins: 15 mm left/right, 10 mm top/bottom
            SetPageSetup(
                setup,
                PageFormat.A4,
                Orientation.Portrait,
                RectangleF.FromLTRB(15, 10, 15, 10)
            );
        }

        /// <summary>
        /// Adds a center tab at half and a right tab at the full usable line width: the print area
        /// width minus the paragraph's left and right indents. Example: 180 mm area and no indents
        /// give tabs at 90 mm and 180 mm. The header and footer methods rely on these two stops to
        /// place their center and right parts.
        /// </summary>
        public static void SetStandardTabulators(this ParagraphFormat fmt, PageSetup setup, bool clear)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            // With clear set, existing tab stops are removed first, so calling this again does not
            // pile up duplicate stops.
            if (clear)
            {
                fmt.TabStops.Clear();
            }

            Unit w = GetPrintAreaWidth(setup) - (float)fmt.LeftIndent - (float)fmt.RightIndent;

            fmt.AddTabStop(w / 2, global::MigraDocCore.DocumentObjectModel.TabAlignment.Center);
            fmt.AddTabStop(w, global::MigraDocCore.DocumentObjectModel.TabAlignment.Right);
        }
        #endregion

        #region Header

        /// <summary>
        /// Keeps empty lines (StringSplitOptions.None), so a blank line in one part still takes up
        /// a header line and keeps the three parts aligned.
        /// </summary>
        public static void SetStandardHeader(this Section sec, string left, string center, string right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            SetStandardHeader(sec, left, center, right, StringSplitOptions.None);
        }

        /// <summary>
        /// Splits each part into lines on CRLF, CR or LF. CRLF is listed first, and Split tries
        /// separators in array order, so a Windows line end counts as one break. Null parts become
        /// empty arrays. RemoveEmptyEntries drops blank lines, which moves the later lines of that
        /// part up against the other parts.
        /// </summary>
        public static void SetStandardHeader(this Section sec, string left, string center, string right, StringSplitOptions options)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            string[] leftContent = left?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();
            string[] centerContent = center?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();
            string[] rightContent = right?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();

            SetStandardHeader(sec, leftContent, centerContent, rightContent);
        }

        /// <summary>
        /// Adds one Header-style paragraph and writes line i as left TAB center TAB right, joined
        /// by line breaks; the longest list sets the line count and missing entries are empty.
        /// Example: left has two lines and right one, so line two is "left2" followed by two tabs.
        /// Empty or null lists still add an empty paragraph.
        /// </summary>
        public static void SetStandardHeader(this Section sec, IList<string> left, IList<string> center, IList<string> right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            // The initializer computes the tabs from this section's PageSetup, so the tab
            // positions follow this section's margins rather than the document default.
            Paragraph par = sec.Headers.Primary.AddParagraph(
                "Header",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            int maxLines = new[] {
                left == null ? 0 : left.Count,
                center == null ? 0 : center.Count,
                right == null ? 0 : right.Count }.Max();

            for (int i = 0; i < maxLines; i++)
            {
                _ = par.AddText(left != null && i < left.Count ? left[i] : string.Empty);
                par.AddTab();
                _ = par.AddText(center != null && i < center.Count ? center[i] : string.Empty);
                par.AddTab();
                _ = par.AddText(right != null && i < right.Count ? right[i] : string.Empty);

                //nur nicht beim letzten einen Zeilenumbruch machen
                if (i + 1 < maxLines)
                {
                    par.AddLineBreak();
                }
            }
        }

        /// <summary>
        /// Walks the three element sequences in lockstep and writes one header line per pass.
        /// Nothing is added when all three are empty. Example: one left element and two right
        /// elements give "L TAB TAB R1" and then "TAB TAB R2".
        /// </summary>
        public static void SetStandardHeader(this Section sec, HeaderContents contents)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            if (contents == null)
            {
                throw new ArgumentNullException(nameof(contents));
            }

            IEnumerator<HeaderElement> itLeft = contents.Left.GetEnumerator();
            IEnumerator<HeaderElement> itCenter = contents.Center.GetEnumerator();
            IEnumerator<HeaderElement> itRight = contents.Right.GetEnumerator();

            bool contLeft = itLeft.MoveNext();
            bool contCenter = itCenter.MoveNext();
            bool contRight = itRight.MoveNext();

            if (!contLeft && !contCenter && !contRight)
            {
                return;
            }

            Paragraph par = sec.Headers.Primary.AddParagraph(
                "Header",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            // Each cont flag tells whether its enumerator has an element for the current line; the
            // loop ends when all three are exhausted.
            while (contLeft || contCenter || contRight)
            {
                if (contLeft)
                {
                    itLeft.Current.AddToParagraph(par);
                }

                // The first tab is written whenever center or right content follows. A right-only
                // line therefore gets two tabs and still lands on the right tab stop.
                if (contCenter || contRight)
                {
                    par.AddTab();
                }

                if (contCenter)
                {
                    itCenter.Current.AddToParagraph(par);
                }

                if (contRight)
                {
                    par.AddTab();
                    itRight.Current.AddToParagraph(par);
                }

                // All three enumerators advance before the break check, so no line break follows
                // the last line.
                contLeft = itLeft.MoveNext();
                contCenter = itCenter.MoveNext();
                contRight = itRight.MoveNext();

                //Zeilenumbruch, wenn noch nicht fertig
                if (contLeft || contCenter || contRight)
                {
                    par.AddLineBreak();
                }
            }
        }

        /// <summary>
        /// Adds the three objects as paragraph elements in order with a tab between each pair, so
        /// they land at the left margin and the center and right tab stops.
        /// </summary>
        public static void SetHeader(this Section sec, DocumentObject left, DocumentObject center, DocumentObject right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.Headers.Primary.AddParagraph(
                "Header",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            par.Elements.Add(left);
            par.AddTab();
            par.Elements.Add(center);
            par.AddTab();
            par.Elements.Add(right);
        }

        /// <summary>
        /// Null arrays add no elements, but both tabs are always written, so content in later parts
        /// still lands on its tab stop.
        /// </summary>
        public static void SetHeader(this Section sec, DocumentObject[] left, DocumentObject[] center, DocumentObject[] right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.Headers.Primary.AddParagraph(
                "Header",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            if (left != null)
            {
                foreach (DocumentObject o in left)
                {
                    par.Elements.Add(o);
                }
            }
            par.AddTab();
            if (center != null)
            {
                foreach (DocumentObject o in center)
                {
                    par.Elements.Add(o);
                }
            }

            par.AddTab();
            if (right != null)
            {
                foreach (DocumentObject o in right)
                {
                    par.Elements.Add(o);
                }
            }
        }
        #endregion

        #region Footer

        /// <summary>
        /// Unlike the header version, the elements are added inside the paragraph initializer after
        /// the tab stops are set. Null parts are skipped, while both tabs are still written.
        /// </summary>
        public static void SetFooter(this Section sec, DocumentObject left, DocumentObject center, DocumentObject right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            sec.Footers.Primary.AddParagraph(
                "Footer",
                par =>
                {
                    par.Format.SetStandardTabulators(sec.PageSetup, true);
                    if (left != null)
                    {
                        par.Elements.Add(left);
                    }

                    par.AddTab();
                    if (center != null)
                    {
                        par.Elements.Add(center);
                    }

                    par.AddTab();
                    if (right != null)
                    {
                        par.Elements.Add(right);
                    }
                }
            );
        }

        /// <summary>
        /// Same layout as the array version of SetHeader, but in the primary footer with the Footer
        /// style.
        /// </summary>
        public static void SetFooter(this Section sec, DocumentObject[] left, DocumentObject[] center, DocumentObject[] right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.Footers.Primary.AddParagraph(
                "Footer",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            if (left != null)
            {
                foreach (DocumentObject o in left)
                {
                    par.Elements.Add(o);
                }
            }
            par.AddTab();
            if (center != null)
            {
                foreach (DocumentObject o in center)
                {
                    par.Elements.Add(o);
                }
            }

            par.AddTab();
            if (right != null)
            {
                foreach (DocumentObject o in right)
                {
                    par.Elements.Add(o);
                }
            }
        }

        /// <summary>
        /// Keeps empty lines (StringSplitOptions.None), so each part's lines stay aligned with the
        /// lines of the other parts.
        /// </summary>
        public static void SetStandardFooter(this Section sec, string left, string center, string right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            SetStandardFooter(sec, left, center, right, StringSplitOptions.None);
        }

        /// <summary>
        /// Splits the parts like the header variant: CRLF, CR or LF; a null part becomes an empty
        /// array.
        /// </summary>
        public static void SetStandardFooter(this Section sec, string left, string center, string right, StringSplitOptions options)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            string[] leftContent = left?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();
            string[] centerContent = center?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();
            string[] rightContent = right?.Split(new[] {"\r\n", "\r", "\n"}, options) ?? Array.Empty<string>();

            SetStandardFooter(sec, leftContent, centerContent, rightContent);
        }

        /// <summary>
        /// Same line-by-line layout as the header variant, except for center entries. A center
        /// entry that is exactly "#", "##" or "###" is replaced by page fields through
        /// AddPageFields; any other text, and all left and right text, is written literally.
        /// </summary>
        public static void SetStandardFooter(this Section sec, IList<string> left, IList<string> center, IList<string> right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.Footers.Primary.AddParagraph(
                "Footer",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            int maxLines = new[] {
                left == null ? 0 : left.Count,
                center == null ? 0 : center.Count,
                right == null ? 0 : right.Count }.Max();

            for (int i = 0; i < maxLines; i++)
            {
                _ = par.AddText(left != null && i < left.Count ? left[i] : string.Empty);
                par.AddTab();
                // The index check keeps short center lists from being read past their end.
                // Contains compares whole strings, so " #" or "Page #" stays literal text.
                if (center != null && i < center.Count && pageFieldFormats.Contains(center[i]))
                {
                    par.AddPageFields(center[i]);
                }
                else
                {
                    _ = par.AddText(center != null && i < center.Count ? center[i] : string.Empty);
                }
                par.AddTab();
                _ = par.AddText(right != null && i < right.Count ? right[i] : string.Empty);

                //nur nicht beim letzten einen Zeilenumbruch machen
                if (i + 1 < maxLines)
                {
                    par.AddLineBreak();
                }
            }
        }

        /// <summary>
        /// FooterElement variant of the lockstep algorithm, with the same tab and line-break rules
        /// as the HeaderElement header method.
        /// </summary>
        public static void SetStandardFooter(this Section sec, FooterContents contents)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            if (contents == null)
            {
                throw new ArgumentNullException(nameof(contents));
            }

            IEnumerator<FooterElement> itLeft = contents.Left.GetEnumerator();
            IEnumerator<FooterElement> itCenter = contents.Center.GetEnumerator();
            IEnumerator<FooterElement> itRight = contents.Right.GetEnumerator();

            bool contLeft = itLeft.MoveNext();
            bool contCenter = itCenter.MoveNext();
            bool contRight = itRight.MoveNext();

            if (!contLeft && !contCenter && !contRight)
            {
                return;
            }

            Paragraph par = sec.Footers.Primary.AddParagraph(
                "Footer",
                p => { p.Format.SetStandardTabulators(sec.PageSetup, true); }
            );

            while (contLeft || contCenter || contRight)
            {
                if (contLeft)
                {
                    itLeft.Current.AddToParagraph(par);
                }

                if (contCenter || contRight)
                {
                    par.AddTab();
                }

                if (contCenter)
                {
                    itCenter.Current.AddToParagraph(par);
                }

                if (contRight)
                {
                    par.AddTab();
                    itRight.Current.AddToParagraph(par);
                }

                contLeft = itLeft.MoveNext();
                contCenter = itCenter.MoveNext();
                contRight = itRight.MoveNext();

                //Zeilenumbruch, wenn noch nicht fertig
                if (contLeft || contCenter || contRight)
                {
                    par.AddLineBreak();
                }
            }
        }

        /// <summary>
        /// Turns a format string into page fields. Null, empty or "#" gives the page number. "##"
        /// adds a label and the page number. "###" adds a label, page number, a second label and
        /// the total page count. The labels come from resources, and any other string adds nothing.
        /// </summary>
        public static void AddPageFields(this Paragraph par, string fmt)
        {
            if (par == null)
            {
                throw new ArgumentNullException(nameof(par));
            }

            if (string.IsNullOrEmpty(fmt) || fmt == "#")
            {
                par.AddPageField();
            }
            else if (fmt == "##")
            {
                _ = par.AddText(Labels.page);
                par.AddPageField();
            }
            else if (fmt == "###")
            {
                _ = par.AddText(Labels.page);
                par.AddPageField();
                _ = par.AddText(Labels.printFooterPageOf);
                par.AddNumPagesField();
            }
        }

        /// <summary>
        /// Two-part footer: the center is fixed to "###", so it shows the page number and the total
        /// page count with their labels.
        /// </summary>
        public static void SetStandardFooter(this Section sec, string left, string right)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            sec.SetStandardFooter(left, "###", right);
        }
        #endregion

        #region Document
        /// <summary>
        /// Changes only DefaultPageSetup. Sections already in the document keep their own setups
        /// unless changed through the Section overload.
        /// </summary>
        public static void SetStandardProperties(this Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            doc.DefaultPageSetup.SetStandardPageSetup();
        }

        /// <summary>
        /// A section attached to a document first gets a clone of the document default, so the
        /// standard values that follow change only the section's own copy. A detached section gets
        /// the standard values on its current setup.
        /// </summary>
        public static void SetStandardProperties(this Section sec)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            if (sec.Document != null)
            {
                sec.PageSetup = sec.Document.DefaultPageSetup.Clone();
            }
            sec.PageSetup.SetStandardPageSetup();
        }
        #endregion

        #region Section & Paragraph

        /// <summary>
        /// Not an extension method. It sets the left indent to indent × indentLevel through the
        /// initializer of the string-style overload. Example: a 5 mm indent at level 2 gives 10 mm.
        /// </summary>
        public static Paragraph AddParagraph(Section sec, string style, int indentLevel, Unit indent)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            return AddParagraph(
                sec,
                style,
                p => { p.Format.LeftIndent = indent * indentLevel; }
            );
        }

        /// <summary>
        /// A null style falls back to "Normal" before delegating to the string overload.
        /// </summary>
        public static Paragraph AddParagraph(this Section sec, Style style, int indentLevel, Unit indent, Action<Paragraph> initializer = null)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            return AddParagraph(sec, style?.Name ?? "Normal", indentLevel, indent, initializer);
        }

        /// <summary>
        /// Style and indent are set before the initializer runs, so the initializer can override
        /// both.
        /// </summary>
        public static Paragraph AddParagraph(this Section sec, string style, int indentLevel, Unit indent, Action<Paragraph> initializer)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.AddParagraph();
            par.Style = style;
            par.Format.LeftIndent = indent * indentLevel;

            initializer?.Invoke(par);
            return par;
        }

        /// <summary>
        /// A null style falls back to "Normal".
        /// </summary>
        public static Paragraph AddParagraph(this Section sec, Style style, Action<Paragraph> initializer = null)
        {
            return AddParagraph(sec, style?.Name ?? "Normal", initializer);
        }

        /// <summary>
        /// The library's Section.AddParagraph takes the text first and the style name second; this
        /// overload only reorders the arguments.
        /// </summary>
        public static Paragraph AddParagraph(this Section sec, Style style, string text) =>
            sec.AddParagraph(text, style.Name);

        /// <summary>
        /// Adds a Paragraph with the given style to a section.
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="style"></param>
        /// <param name="initializer"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Section sec, string style, Action<Paragraph> initializer)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            // The style is assigned before the initializer, so formatting done in the initializer
            // applies on top of the style.
            Paragraph par = sec.AddParagraph();
            par.Style = style;

            initializer?.Invoke(par);
            return par;
        }

        /// <summary>
        /// Same as the AddParagraph overload with a style name, but returns the section so calls
        /// can be chained.
        /// </summary>
        public static Section AppendParagraph(this Section sec, string style, Action<Paragraph> initializer)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.AddParagraph();
            par.Style = style;

            initializer?.Invoke(par);
            return sec;
        }

        /// <summary>
        /// Chainable variant without a style. The paragraph keeps whatever style the section gives
        /// a new paragraph.
        /// </summary>
        public static Section AppendParagraph(this Section sec, Action<Paragraph> initializer)
        {
            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            Paragraph par = sec.AddParagraph();

            initializer?.Invoke(par);
            return sec;
        }

        /// <summary>
        /// Unlike the string overload, both style and initializer are required here and throw
        /// ArgumentNullException when null.
        /// </summary>
        public static Paragraph AddParagraph(this HeaderFooter headerFooter, Style style, Action<Paragraph> initializer = null)
        {
            if (headerFooter == null)
            {
                throw new ArgumentNullException(nameof(headerFooter));
            }

            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }

            if (initializer == null)
            {
                throw new ArgumentNullException(nameof(initializer));
            }

            return AddParagraph(headerFooter, style?.Name ?? "Normal", initializer);
        }

        /// <summary>
        /// Style is set before the initializer runs, and the initializer is optional.
        /// </summary>
        public static Paragraph AddParagraph(this HeaderFooter headerFooter, string style, Action<Paragraph> initializer = null)
        {
            if (headerFooter == null)
            {
                throw new ArgumentNullException(nameof(headerFooter));
            }

            Paragraph par = headerFooter.AddParagraph();
            par.Style = style;

            initializer?.Invoke(par);
            return par;
        }

        /// <summary>
        /// A null style falls back to "Normal".
        /// </summary>
        public static Paragraph AddParagraph(this Cell cell, Style style, Action<Paragraph> initializer = null)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            return AddParagraph(cell, style?.Name ?? "Normal", initializer);
        }

        /// <summary>
        /// Style is set before the optional initializer runs.
        /// </summary>
        public static Paragraph AddParagraph(this Cell cell, string style, Action<Paragraph> initializer = null)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            Paragraph par = cell.AddParagraph();
            par.Style = style;

            initializer?.Invoke(par);
            return par;
        }

        /// <summary>
        /// A null style falls back to "Normal".
        /// </summary>
        public static Paragraph AddParagraph(this TextFrame textFrame, Style style, Action<Paragraph> initializer = null)
        {
            if (textFrame == null)
            {
                throw new ArgumentNullException(nameof(textFrame));
            }

            return AddParagraph(textFrame, style?.Name ?? "Normal", initializer);
        }

        /// <summary>
        /// Style is set before the optional initializer runs.
        /// </summary>
        public static Paragraph AddParagraph(this TextFrame textFrame, string style, Action<Paragraph> initializer = null)
        {
            if (textFrame == null)
            {
                throw new ArgumentNullException(nameof(textFrame));
            }

            Paragraph par = textFrame.AddParagraph();
            par.Style = style;

            initializer?.Invoke(par);
            return par;
        }
        #endregion

        #region Styles
        /// <summary>
        /// The base style is required because only its name is passed on to the string overload.
        /// </summary>
        public static Style AddStyle(this Document doc, string styleName, Style baseStyle, Action<Style> initializer, bool overwriteExistingStyle = false)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (baseStyle == null)
            {
                throw new ArgumentNullException(nameof(baseStyle));
            }

            return AddStyle(doc, styleName, baseStyle.Name, initializer, overwriteExistingStyle);
        }

        /// <summary>
        /// Adds the new style to the document that owns baseStyle, so the base style must already
        /// belong to a document.
        /// </summary>
        public static Style AddStyle(this Style baseStyle, string styleName, Action<Style> initializer, bool overwriteExistingStyle = false)
        {
            return AddStyle(baseStyle.Document, styleName, baseStyle.Name, initializer, overwriteExistingStyle);
        }

        /// <summary>
        /// Modify a style.
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="styleName">Name of the style to modify.</param>
        /// <param name="initializer">Style modification callback.</param>
        /// <returns>The modified style or null if the style does not exist.</returns>
        public static Style MofifyStyle(this Document doc, string styleName, Action<Style> initializer)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            // When the style does not exist, the initializer is not called and null is returned.
            Style style = doc.GetStyle(styleName);
            if (style != null)
            {
                initializer?.Invoke(style);
                return style;
            }
            return null;
        }

        /// <summary>
        /// Determine style availability.
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="styleName">Name of the style</param>
        /// <returns>True if style is available, false otherwise.</returns>
        public static bool HasStyle(this Document doc, string styleName)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            // True when the Styles indexer finds a style with this name.
            return doc.Styles[styleName] is not null;
        }

        /// <summary>
        /// Get style if available.
        /// </summary>
        /// <param name="doc">Document</param>
        /// <param name="styleName">Name of the style</param>
        /// <returns>Style</returns>
        public static Style GetStyle(this Document doc, string styleName)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            // Returns what the Styles indexer yields for the name; HasStyle relies on that being
            // null for an unknown name.
            return doc.Styles[styleName];
        }
        #endregion

        #region Table

        /// <summary>
        /// Adds a row, runs the optional initializer on it and returns the row.
        /// </summary>
        public static Row AddRow(this Table table, Action<Row> initializer)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            Row row = table.AddRow();

            initializer?.Invoke(row);
            return row;
        }

        /// <summary>
        /// Returns the table instead of the row so calls can be chained.
        /// </summary>
        public static Table AppendRow(this Table table, Action<Row> initializer = null)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            _ = table.AddRow(initializer);
            return table;
        }

        /// <summary>
        /// Adds one row per initializer in order, and a null entry still adds a blank row. A null
        /// or empty array adds nothing and returns an empty sequence.
        /// </summary>
        public static IEnumerable<Row> AddRows(this Table table, params Action<Row>[] initializers)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (initializers == null || initializers.Length == 0)
            {
                return Array.Empty<Row>();
            }

            List<Row> rows = new(initializers.Length);
            foreach (Action<Row> init in initializers)
            {
                Row row = table.AddRow();
                // Each row is initialized right after it is added, so an initializer sees the rows
                // before it but none after it.
                init?.Invoke(row); //Initialisierung
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Chainable form of AddRows; the created rows are discarded.
        /// </summary>
        public static Table AppendRows(this Table table, params Action<Row>[] initializers)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            _ = table.AddRows(initializers);
            return table;
        }

        /// <summary>
        /// Adds a column of the given width and runs the optional initializer on it.
        /// </summary>
        public static Column AddColumn(this Table table, Unit width, Action<Column> initializer)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            Column col = table.AddColumn(width);

            initializer?.Invoke(col);
            return col;
        }

        /// <summary>
        /// Chainable form; without a width argument, default(Unit) is passed to the library's
        /// AddColumn.
        /// </summary>
        public static Table AppendColumn(this Table table, Unit width = default, Action<Column> initializer = null)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            _ = table.AddColumn(width, initializer);
            return table;
        }

        /// <summary>
        /// Runs the action on an existing row by index and returns the table for chaining.
        /// </summary>
        public static Table WithRow(this Table table, int row, Action<Row> execute)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            execute(table.Rows[row]);
            return table;
        }

        /// <summary>
        /// Fügt einen Initialisierer zur letzten Zeile hinzu.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="execute"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Table WithLastRow(this Table table, Action<Row> execute)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            // An empty table has no last row, so the action is skipped.
            if (table.Rows.Count > 0)
            {
                execute(table.Rows[table.Rows.Count - 1]);
            }

            return table;
        }

        public static Table WithCell(this Table table, int row, int col, Action<Cell> execute)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            // Uses the table's [row, column] indexer, so both indexes refer to cells already
            // created.
            execute(table[row, col]);
            return table;
        }

        /// <summary>
        /// Fügt einen Initialisierer zu Spalte in einer Tabelle hinzu.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="col"></param>
        /// <param name="execute"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Table WithColumn(this Table table, int col, Action<Column> execute)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            // Runs the action on an existing column by index and returns the table.
            execute(table.Columns[col]);
            return table;
        }

        /// <summary>
        /// Fügt einen Initialisierer einer Zelle in einer Zeile hinzu.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="execute"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Row WithCell(this Row row, int col, Action<Cell> execute)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            // Runs the action on the row's cell at this column index and returns the row for
            // chaining.
            execute(row[col]);
            return row;
        }
        #endregion

        #region TextFrame

        /// <summary>
        /// Adds a text frame to the cell, runs the optional initializer and returns the frame.
        /// </summary>
        public static TextFrame AddTextFrame(this Cell cell, Action<TextFrame> initializer)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            TextFrame textFrame = cell.AddTextFrame();
            initializer?.Invoke(textFrame);
            return textFrame;
        }

        /// <summary>
        /// Returns the cell for chaining.
        /// </summary>
        public static Cell AppendTextFrame(this Cell cell, Action<TextFrame> initializer = null)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            _ = cell.AddTextFrame(initializer);
            return cell;
        }

        /// <summary>
        /// Adds a text frame to the section, runs the optional initializer and returns the frame.
        /// </summary>
        public static TextFrame AddTextFrame(this Section section, Action<TextFrame> initializer)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            TextFrame textFrame = section.AddTextFrame();
            initializer?.Invoke(textFrame);
            return textFrame;
        }

        /// <summary>
        /// Returns the section for chaining.
        /// </summary>
        public static Section AppendTextFrame(this Section section, Action<TextFrame> initializer = null)
        {
            _ = section.AddTextFrame(initializer);
            return section;
        }
        #endregion

        #region Tools
        /// <summary>
        /// An existing style stays untouched unless overwriteExistingStyle is set. Otherwise its
        /// font is reset to a copy of its own base style's font, not baseStyleName's, before the
        /// initializer runs. A new style is derived from baseStyleName. The style is returned in
        /// each case.
        /// </summary>
        public static Style AddStyle(this Document doc, string styleName, string baseStyleName, Action<Style> initializer, bool overwriteExistingStyle = false)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (initializer == null)
            {
                throw new ArgumentNullException(nameof(initializer));
            }

            Style style = doc.GetStyle(styleName);

            if (style != null)
            {
                if (overwriteExistingStyle)
                {               //but with applied and cloned document default fonts
                    // Cloning gives the style its own Font object, so the initializer's font
                    // changes do not reach the base style.
                    style.Font = doc.Styles[style.BaseStyle].Font.Clone();
                    initializer?.Invoke(style);
                }
            }
            else
            {
                style = doc.Styles.AddStyle(styleName, baseStyleName);

                // A new style gets its own copy of the base font for the same reason, before the
                // initializer customizes it.
                style.Font = doc.Styles[style.BaseStyle].Font.Clone();
                initializer?.Invoke(style);
            }
            return style;
        }

        /// <summary>
        /// Normal gets 10 pt with 1 mm space after. Heading1 to Heading3 become 14, 12 and 11 pt
        /// bold, kept with the next paragraph and with widow control; only Heading1 is centered.
        /// Header and Footer get 9 pt and tabs from the DefaultPageSetup.
        /// </summary>
        public static void SetStandardStyles(this Styles styles)
        {
            if (styles == null)
            {
                throw new ArgumentNullException(nameof(styles));
            }

            Style styleNormal = styles["Normal"];
            styleNormal.Font.Size = 10;
            styleNormal.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(1);

            Style styleH1 = styles["Heading1"];
            styleH1.Font.Size = 14;
            styleH1.Font.Bold = true;
            styleH1.ParagraphFormat.KeepWithNext = true;
            styleH1.ParagraphFormat.WidowControl = true;
            styleH1.ParagraphFormat.Alignment = ParagraphAlignment.Center;
            styleH1.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(2);
            styleH1.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(3);

            Style styleH2 = styles["Heading2"];
            styleH2.Font.Size = 12;
            styleH2.Font.Bold = true;
            styleH2.ParagraphFormat.KeepWithNext = true;
            styleH2.ParagraphFormat.WidowControl = true;
            styleH2.ParagraphFormat.Alignment = ParagraphAlignment.Left;
            styleH2.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(2);
            styleH2.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(2);

            Style styleH3 = styles["Heading3"];
            styleH3.Font.Size = 11;
            styleH3.Font.Bold = true;
            styleH3.ParagraphFormat.KeepWithNext = true;
            styleH3.ParagraphFormat.WidowControl = true;
            styleH3.ParagraphFormat.Alignment = ParagraphAlignment.Left;
            styleH3.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(1);
            styleH3.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(1);

            Style styleFooter = styles["Footer"];
            // Tabs here follow the default page setup. A section with other margins gets matching
            // tabs only through the header and footer methods, which set the tabs per section.
            styleFooter.ParagraphFormat.SetStandardTabulators(styleFooter.Document.DefaultPageSetup, true);
            styleFooter.ParagraphFormat.Font.Size = 9;

            Style styleHeader = styles["Header"];
            styleHeader.ParagraphFormat.SetStandardTabulators(styleHeader.Document.DefaultPageSetup, true);
            styleHeader.ParagraphFormat.Font.Size = 9;
        }

        /// <summary>
        /// Measures with a clone of the Normal font with the given font applied on top, so
        /// attributes the given font leaves unset come from Normal. A null font measures in plain
        /// Normal.
        /// </summary>
        public static Unit GetTextWidth(this Document doc, Font font, string text)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            Font fontTemp = doc.Styles["Normal"].Font.Clone();

            if (font is not null)
            {
                fontTemp.ApplyFont(font);
            }

            return GetTextWidth(fontTemp, text);
        }

        /// <summary>
        /// Returns the width of the widest line. The text is split on CR and LF with empty pieces
        /// removed, so "ab\r\ncdef" measures "ab" and "cdef" separately. Null or empty text gives
        /// zero.
        /// </summary>
        public static Unit GetTextWidth(this Font font, string text)
        {
            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            if (text == null)
            {
                text = string.Empty;
            }

            // A measuring-only context with points as unit is created for each call; nothing is
            // drawn.
            TextMeasurement measurement = new(XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards), font);

            Unit width = Unit.FromMillimeter(0);

            foreach (var line in text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line?.Length > 0)
                {

                    float w = (float)measurement.MeasureString(line).Width;
                    Unit wxy = (Math.Abs(w) < EPSILON) ? Unit.Zero : Unit.FromPoint(w);
                    if ((float)wxy > (float)width)
                        width = wxy;
                }

            }

            return width;
        }

        /// <summary>
        /// Width, Height.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static ImmutablePair<Unit, Unit> GetTextSize(Document doc, Font font, string text)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }


            // Same font resolution as GetTextWidth: a clone of Normal with the given font applied
            // on top.
            Font fontTemp = doc.Styles["Normal"].Font.Clone();

            if (font is not null)
            {
                fontTemp.ApplyFont(font);
            }


            return GetTextSize(fontTemp, text);
        }

        /// <summary>
        /// Width is the widest line and height is the sum of the line heights; blank lines are
        /// dropped and add no height. Example: two lines, each 12 pt high, give a height of 24 pt.
        /// </summary>
        public static ImmutablePair<Unit, Unit> GetTextSize(Font font, string text)
        {
            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            if (text == null)
            {
                text = string.Empty;
            }

            TextMeasurement measurement = new(XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards), font);

            Unit width = Unit.Zero,
                height = Unit.Zero;

            foreach (var line in text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var size = measurement.MeasureString(line);
                var wxy = (Math.Abs(size.Width) < EPSILON) ? Unit.Zero : Unit.FromPoint(size.Width);
                var hxy = (Math.Abs(size.Height) < EPSILON) ? Unit.Zero : Unit.FromPoint(size.Height);


                if ((float)width < (float)wxy)
                    width = wxy;
                height += hxy;
            }

            return new ImmutablePair<Unit, Unit>(width, height);
        }

        /// <summary>
        /// Applies the flags in this order: trim start, trim end, space to non-breaking space, then
        /// hyphen-minus to non-breaking minus. The last step runs only with HyphenMinusToMinus set
        /// and HyphenMinusToNBHyphen not set. Null becomes empty. Example: " -5 " with TrimStart,
        /// TrimEnd and HyphenMinusToMinus gives "−5".
        /// </summary>
        public static string SubstituteCharacters(string text, SubstituteCharactersFlags flags)
        {
            if (text == null)
            {
                text = string.Empty;
            }

            if (flags.HasFlag(SubstituteCharactersFlags.TrimStart))
            {
                text = text.TrimStart();
            }

            if (flags.HasFlag(SubstituteCharactersFlags.TrimEnd))
            {
                text = text.TrimEnd();
            }

            if (flags.HasFlag(SubstituteCharactersFlags.SpaceToNonNBSpace))
            {
                text = text.Replace(SPACE, NON_BREAKING_SPACE);
            }

            if (!flags.HasFlag(SubstituteCharactersFlags.HyphenMinusToNBHyphen) && flags.HasFlag(SubstituteCharactersFlags.HyphenMinusToMinus))
            {
                text = text.Replace(HYPHEN_MINUS, NON_BREAKING_MINUS);
            }

            return text;
        }

        /// <summary>
        /// Adds formatted text under the style's name; both paragraph and style are required.
        /// </summary>
        public static FormattedText AddFormattedText(this Paragraph par, Style style, string text)
        {
            if (par == null)
            {
                throw new ArgumentNullException(nameof(par));
            }

            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }

            return par.AddFormattedText(text, style.Name);
        }

        /// <summary>
        /// Adds the text, then raises the ref width to the widest measured line plus padding
        /// whenever that is larger; the width never shrinks. Example: a 30 mm line with 2 mm
        /// padding raises 25 mm to 32 mm and leaves 40 mm unchanged. With a style name, the font is
        /// used only for measuring.
        /// </summary>
        public static FormattedText AddFormattedText(this Paragraph par, string text, ref Unit width, Font font, bool isFinalFont, string styleName, SubstituteCharactersFlags flags, OptionalValueStruct<Unit> cellPadding = default)
        {
            if (par == null)
            {
                throw new ArgumentNullException(nameof(par));
            }

            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            Font fontTemp = font;
            // A font that is not final is merged over Normal, so the measurement accounts for
            // every attribute Normal supplies.
            if (!isFinalFont)
            {
                fontTemp = par.Document.Styles["Normal"].Font.Clone();    //ensure all parameters regarding the normal font are considered

                fontTemp.ApplyFont(font);
            }

            // Substitution comes before both adding and measuring, so the measured characters are
            // the printed ones.
            text = SubstituteCharacters(text, flags);

            var res = string.IsNullOrEmpty(styleName) ? par.AddFormattedText(text, fontTemp) : par.AddFormattedText(text, styleName);


            Unit textWidth = Unit.Zero;
            foreach (var line in EnumerableUtils.WhereNotNullOrEmpty(text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries), false))
            {
                Unit curLineWidth = GetTextWidth(fontTemp, line);
                if ((float)textWidth < (float)curLineWidth)
                {
                    textWidth = curLineWidth;
                }
            }

            // The padding comes from cellPadding, with 2 mm as the argument to Reduce; the cell
            // overload passes the sum of its two minimum indents.
            textWidth = (float)textWidth + (float)cellPadding.Reduce(Unit.FromMillimeter(2.0));


            if ((float)width < (float)textWidth)
                width = textWidth;

            return res;
        }

        /// <summary>
        /// Resolves the font against Normal and measures starting from the current column width.
        /// With autoSize the result is written back to the column; the column can only grow,
        /// because the measured width starts at the current one.
        /// </summary>
        public static Paragraph AddFormattedText(this Cell cell, string text, Font font, bool autoSize, SubstituteCharactersFlags flags)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            Font fontTemp = GetFinalFont(cell.Document.Styles, font);

            Paragraph par = cell.AddParagraph();

            Unit width = cell.Column.Width;
            par.AddFormattedText(text, ref width, fontTemp, true, string.Empty, flags);

            if (autoSize)
            {
                cell.Column.Width = width;
            }

            return par;
        }

        /// <summary>
        /// Starts from a clone of Normal and applies the named style's font on top; an empty name
        /// or "Normal" returns the plain clone.
        /// </summary>
        public static Font GetFinalFont(Styles styles, string styleName)
        {
            if (styles == null)
            {
                throw new ArgumentNullException(nameof(styles));
            }

            if (string.IsNullOrEmpty(styleName))
            {
                styleName = "Normal";
            }

            Font final = styles["Normal"].Font.Clone();
            if (styleName != "Normal")
            {
                final.ApplyFont(styles[styleName].Font);
            }
            return final;
        }

        /// <summary>
        /// Same merge for an explicit font, which is required here.
        /// </summary>
        public static Font GetFinalFont(Styles styles, Font font)
        {
            if (styles == null)
            {
                throw new ArgumentNullException(nameof(styles));
            }

            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            Font final = styles["Normal"].Font.Clone();
            final.ApplyFont(font);
            return final;
        }

        /// <summary>
        /// Fügt einer Zelle einen Text hinzu.
        /// </summary>
        /// <param name="cell">Die Zelle, die den Text enthaten soll.</param>
        /// <param name="text">Der Text.</param>
        /// <param name="style">Der Name des Stils, der verwendet werden soll.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static ImmutablePair<Cell, TextFrame> AddHorizontalText(this Cell cell, string text, string style)
        {
            // Adds the text in a text frame rotated upward inside the cell and widens the column
            // to fit. It returns the cell and the frame, which CenterHorizontalText then uses.
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            Document doc = cell.Document;
            Column col = cell.Column;

            // Both column paddings are set to the larger of the two. Example: left 1 mm and right
            // 2 mm become 2 mm each.
            if ((float)col.LeftPadding < (float)col.RightPadding)
            {
                col.LeftPadding = col.RightPadding;
            }

            if ((float)col.RightPadding < (float)col.LeftPadding)
            {
                col.RightPadding = col.LeftPadding;
            }

            TextFrame textFrame = cell.AddTextFrame();

            // The text is measured horizontally, then the dimensions are swapped for the rotated
            // frame: frame width = text height and frame height = text width + 1 mm.
            ImmutablePair<Unit, Unit> size = GetTextSize(doc, GetFinalFont(doc.Styles, style), text);

            textFrame.Width = size.Second + Unit.FromMillimeter(0);
            textFrame.Height = size.First + Unit.FromMillimeter(1);
            textFrame.Orientation = TextOrientation.Upward;
            _ = textFrame.AddParagraph().AddFormattedText(
                text,
                style
            );

            // The column grows to the frame width plus both paddings when narrower; a wider column
            // is kept.
            Unit width = textFrame.Width + cell.Column.LeftPadding + cell.Column.RightPadding;

            if ((float)cell.Column.Width < (float)width)
            {
                cell.Column.Width = width;
            }

            // Zero indents and center alignment let the frame's left margin alone control its
            // position.
            cell.Format.LeftIndent = 0;
            cell.Format.RightIndent = 0;
            cell.Format.Alignment = ParagraphAlignment.Center;
            return new(cell, textFrame);
        }

        /// <summary>
        /// Zentriert den horizontalen Text in einer Zelle.
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void CenterHorizontalText(this IPair<Cell, TextFrame> item) => CenterHorizontalText(item, Unit.FromMillimeter(1.5));

        /// <summary>
        /// Zentriert den horizontalen Text in einer Zelle.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="rightPadding"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void CenterHorizontalText(this IPair<Cell, TextFrame> item, Unit rightPadding)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            Cell cell = item.First;
            TextFrame textFrame = item.Second;

            // Adds the widths of any columns merged to the right, so centering uses the full
            // merged cell width.
            Unit width = cell.Column.Width;

            if (cell.MergeRight > 0)
            {
                int i = cell.Column.Index;
                for (int j = 1; j <= cell.MergeRight; j++)
                {
                    width += cell.Table.Columns[i + j].Width;
                }
            }

            Unit txtWidth = textFrame.Width;

            // Left margin = (cell width − frame width) / 2 − rightPadding. Example: a 20 mm cell
            // and a 6 mm frame with the default 1.5 mm give 5.5 mm.
            textFrame.MarginLeft = (width - txtWidth) / 2 - rightPadding;
        }

        /// <summary>
        /// Searches cell format, cell style, column format, column style, table format and table
        /// style in that order. Left counts as not set at every level, so an explicit Left does not
        /// stop the search. Failing style lookups are ignored, and Left is the result when nothing
        /// else is found.
        /// </summary>
        private static ParagraphAlignment GetAlignment(Cell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            if (cell.Format.Alignment != ParagraphAlignment.Left)
            {
                return cell.Format.Alignment;
            }
            else if (!string.IsNullOrEmpty(cell.Style))
            {
                try
                {
                    if (cell.Document.Styles[cell.Style].ParagraphFormat.Alignment != ParagraphAlignment.Left)
                    {
                        return cell.Document.Styles[cell.Style].ParagraphFormat.Alignment;
                    }

                }
                catch
                {
                }
            }

            if (cell.Column.Format.Alignment != ParagraphAlignment.Left)
            {
                return cell.Column.Format.Alignment;
            }
            else if (!string.IsNullOrEmpty(cell.Column.Style))
            {
                try
                {
                    if (cell.Document.Styles[cell.Column.Style].ParagraphFormat.Alignment != ParagraphAlignment.Left)
                    {
                        return cell.Document.Styles[cell.Column.Style].ParagraphFormat.Alignment;
                    }

                }
                catch
                {
                }
            }

            if (cell.Table.Format.Alignment != ParagraphAlignment.Left)
            {
                return cell.Table.Format.Alignment;
            }
            else if (!string.IsNullOrEmpty(cell.Table.Style))
            {
                try
                {
                    if (cell.Document.Styles[cell.Table.Style].ParagraphFormat.Alignment != ParagraphAlignment.Left)
                    {
                        return cell.Document.Styles[cell.Table.Style].ParagraphFormat.Alignment;
                    }
                }
                catch
                {
                }
            }

            return ParagraphAlignment.Left;
        }

        /// <summary>
        /// Same search order as GetAlignment. Here an empty Unit means not set, so an explicit 0 at
        /// a closer level stops the search; the result is Unit.Zero when no level sets an indent.
        /// </summary>
        private static Unit GetRightIndent(Cell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            Unit result = cell.Format.RightIndent;
            if (!result.IsEmpty)
            {
                return cell.Format.RightIndent;
            }
            else if (!string.IsNullOrEmpty(cell.Style))
            {
                try
                {
                    result = cell.Document.Styles[cell.Style].ParagraphFormat.RightIndent;
                    if (!result.IsEmpty)
                    {
                        result = cell.Document.Styles[cell.Style].ParagraphFormat.RightIndent;
                        return result;
                    }
                }
                catch
                {
                }
            }

            if (!cell.Column.Format.RightIndent.IsEmpty)
            {
                return cell.Column.Format.RightIndent;
            }
            else if (!string.IsNullOrEmpty(cell.Column.Style))
            {
                try
                {
                    if (!cell.Document.Styles[cell.Column.Style].ParagraphFormat.RightIndent.IsEmpty)
                    {
                        result = cell.Document.Styles[cell.Column.Style].ParagraphFormat.RightIndent;
                        return result;
                    }
                }
                catch
                {
                }
            }

            if (!cell.Table.Format.RightIndent.IsEmpty)
            {
                return cell.Table.Format.RightIndent;
            }
            else if (!string.IsNullOrEmpty(cell.Table.Style))
            {
                try
                {
                    if (!cell.Document.Styles[cell.Table.Style].ParagraphFormat.RightIndent.IsEmpty)
                    {
                        result = cell.Document.Styles[cell.Table.Style].ParagraphFormat.RightIndent;
                        return result;
                    }
                }
                catch
                {
                }
            }

            return Unit.Zero;
        }

        /// <summary>
        /// Number variant: it defaults to HyphenMinusToMinus and Right alignment, and the alignment
        /// is always passed as a value, so it is written into the cell's format.
        /// </summary>
        public static Paragraph AddFormattedNumber(this Cell cell, string text, string styleName, bool autoSize, SubstituteCharactersFlags flags = SubstituteCharactersFlags.HyphenMinusToMinus, ParagraphAlignment alignment = ParagraphAlignment.Right, OptionalValueStruct<Color> color = default, OptionalValueStruct<Unit> minimumLeftIndent = default, OptionalValueStruct<Unit> minimumRightIndent = default, OptionalValueStruct<Unit> padAutosize = default(OptionalValueStruct<Unit>))
        {
            return AddFormattedText(
                    cell: cell,
                    text: text,
                    styleName: styleName,
                    autoSize: autoSize,
                    flags: flags,
                    alignment: (OptionalValueStruct<ParagraphAlignment>)alignment,
                    color: color,
                    minimumLeftIndent: minimumLeftIndent,
                    minimumRightIndent: minimumRightIndent,
                    padAutosize: padAutosize);
        }

        /// <summary>
        /// Same as the number variant above, with the style given as an object.
        /// </summary>
        public static Paragraph AddFormattedNumber(this Cell cell, string text, Style style, bool autoSize, SubstituteCharactersFlags flags = SubstituteCharactersFlags.HyphenMinusToMinus, ParagraphAlignment alignment = ParagraphAlignment.Right, OptionalValueStruct<Color> color = default, OptionalValueStruct<Unit> minimumLeftIndent = default, OptionalValueStruct<Unit> minimumRightIndent = default, OptionalValueStruct<Unit> padAutosize = default(OptionalValueStruct<Unit>))
        {
            return AddFormattedText(
                    cell: cell,
                    text: text,
                    styleName: style.Name,
                    autoSize: autoSize,
                    flags: flags,
                    alignment: (OptionalValueStruct<ParagraphAlignment>)alignment,
                    color: color,
                    minimumLeftIndent: minimumLeftIndent,
                    minimumRightIndent: minimumRightIndent,
                    padAutosize: padAutosize);
        }

        /// <summary>
        /// Text variant with a style object; passes the style's name on.
        /// </summary>
        public static Paragraph AddFormattedText(this Cell cell, string text, Style style, bool autoSize, SubstituteCharactersFlags flags = SubstituteCharactersFlags.None, OptionalValueStruct<ParagraphAlignment> alignment = default, OptionalValueStruct<Color> color = default, OptionalValueStruct<Unit> minimumLeftIndent = default, OptionalValueStruct<Unit> minimumRightIndent = default, OptionalValueStruct<Unit> padAutosize = default(OptionalValueStruct<Unit>))
        {
            return AddFormattedText(
                    cell,
                    text,
                    style.Name,
                    autoSize,
                    flags,
                    alignment,
                    color,
                    minimumLeftIndent,
                    minimumRightIndent,
                    padAutosize);
        }

        /// <summary>
        /// Sets alignment, makes sure the aligned side has at least the minimum indent, then adds
        /// the text in the style's final font. With autoSize it writes the measured width back to
        /// the column. Null text and style name become empty strings, and an empty style name
        /// formats with the resolved Normal font.
        /// </summary>
        public static Paragraph AddFormattedText(this Cell cell, string text, string styleName, bool autoSize, SubstituteCharactersFlags flags = SubstituteCharactersFlags.None, OptionalValueStruct<ParagraphAlignment> alignment = default, OptionalValueStruct<Color> color = default, OptionalValueStruct<Unit> minimumLeftIndent = default, OptionalValueStruct<Unit> minimumRightIndent = default, OptionalValueStruct<Unit> padAutosize = default(OptionalValueStruct<Unit>))
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            text ??= string.Empty;

            styleName ??= string.Empty;
            ParagraphAlignment a;

            // A given alignment is written into the cell format. Otherwise the inherited one is
            // looked up through GetAlignment and the cell is left unchanged.
            if (alignment.HasValue)
            {
                cell.Format.Alignment = alignment.Value;
                a = alignment.Value;
            }
            else
            {
                a = GetAlignment(cell);
            }

            Unit minLeftIndentRes = minimumLeftIndent.HasValue ? minimumLeftIndent.Value : defaultMinimumLeftIndent,
                minRightIndentRes = minimumRightIndent.HasValue ? minimumRightIndent.Value : defaultMinimumRightIndent;

            // The minimum is applied only when both the cell's and the column's indent on that
            // side are below it. Right affects the right indent, Left the left one, and Center and
            // Justify both. Example: right alignment, cell 0, column 0.5 mm and minimum 1 mm set
            // the cell's right indent to 1 mm.
            switch (a)
            {
                case ParagraphAlignment.Right:
                    if ((float)cell.Format.RightIndent < (float)minRightIndentRes
                        && (float)cell.Column.Format.RightIndent < (float)minRightIndentRes)
                    {
                        cell.Format.RightIndent = minRightIndentRes;
                    }

                    break;

                case ParagraphAlignment.Left:
                    if ((float)cell.Format.LeftIndent < (float)minLeftIndentRes
                        && (float)cell.Column.Format.LeftIndent < (float)minLeftIndentRes)
                    {
                        cell.Format.LeftIndent = minLeftIndentRes;
                    }

                    break;

                case ParagraphAlignment.Center:
                case ParagraphAlignment.Justify:
                    if ((float)cell.Format.RightIndent < (float)minRightIndentRes
                        && (float)cell.Column.Format.RightIndent < (float)minRightIndentRes)
                    {
                        cell.Format.RightIndent = minRightIndentRes;
                    }

                    if ((float)cell.Format.LeftIndent < (float)minLeftIndentRes
                        && (float)cell.Column.Format.LeftIndent < (float)minLeftIndentRes)
                    {
                        cell.Format.LeftIndent = minLeftIndentRes;
                    }

                    break;
            }

            Font styleFont = GetFinalFont(cell.Document.Styles, styleName);
            Paragraph par = cell.AddParagraph();
            Unit width = cell.Column.Width;
            // Both minimum indents are added to the measured text width, 2 mm by default, so an
            // autosized column holds the text plus its indents.
            Unit pad = minLeftIndentRes + minRightIndentRes;

            // The font is already final, so no second merge with Normal happens; the style name
            // decides whether the text carries the style or the font directly.
            FormattedText ftxt = par.AddFormattedText(text, ref width, styleFont, true, styleName, flags, (OptionalValueStruct<Unit>)pad);

            if (color.HasValue)
            {
                ftxt.Color = color.Value;
            }

            // The measured width starts at the current column width, so repeated calls leave the
            // column as wide as its widest cell.
            if (autoSize)
            {

                cell.Column.Width = width;   //adjust the width of the current column
            }

            return par;
        }
        #endregion

        #region Table filling

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="fmt">Das Text-Format (Schriftart, ...)</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, TextFormat fmt)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            // No resizing: grow and shrink are both false.
            return AddParagraph(cell, text, alignment, fmt, false, false);
        }

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu
        /// und kann (falls nötig) die Breite der Spalte dementsprechend anpassen.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="fmt">Das Text-Format (Schriftart, ...)</param>
        /// <param name="grow">true, wenn die Spalte breiter werden kann</param>
        /// <param name="shrink">true, wenn die Spalte schmaler werden kann</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, TextFormat fmt, bool grow, bool shrink)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            // Adds 2 mm to the measured width when the column is adjusted.
            return AddParagraph(cell, text, alignment, fmt, grow, shrink, Unit.FromMillimeter(2));
        }

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu
        /// und kann (falls nötig) die Breite der Spalte dementsprechend anpassen.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="fmt">Das Text-Format (Schriftart, ...)</param>
        /// <param name="grow">true, wenn die Spalte breiter werden kann</param>
        /// <param name="shrink">true, wenn die Spalte schmaler werden kann</param>
        /// <param name="additionalSpacing"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, TextFormat fmt, bool grow, bool shrink, Unit additionalSpacing)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            Paragraph par = cell.AddParagraph();
            FormattedText fmtTxt = par.AddFormattedText(text, fmt);
            par.Format.Alignment = alignment;

            if (grow || shrink)
            {
                // Measures with the font of the FormattedText just created, merged over Normal by
                // GetTextWidth.
                Unit txtWidth = GetTextWidth(cell.Document, fmtTxt.Font, text);
                cell.AdjustColumnSize(txtWidth + additionalSpacing, grow, shrink);
            }

            return par;
        }

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="font">Die Schriftart</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, Font font)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            return AddParagraph(cell, text, alignment, font, false, false);
        }

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu
        /// und kann (falls nötig) die Breite der Spalte dementsprechend anpassen.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="font">Die Schriftart</param>
        /// <param name="grow">true, wenn die Spalte breiter werden kann</param>
        /// <param name="shrink">true, wenn die Spalte schmaler werden kann</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, Font font, bool grow, bool shrink)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            return AddParagraph(cell, text, alignment, font, grow, shrink, Unit.FromMillimeter(2));
        }

        /// <summary>
        /// Fügt einer Zelle einen Text mit bestimmtem Stil und Ausrichtung zu
        /// und kann (falls nötig) die Breite der Spalte dementsprechend anpassen.
        /// </summary>
        /// <param name="cell">Ziel-Zelle</param>
        /// <param name="text">Der Text</param>
        /// <param name="alignment">Die Ausrichtung</param>
        /// <param name="font">Die Schriftart</param>
        /// <param name="grow">true, wenn die Spalte breiter werden kann</param>
        /// <param name="shrink">true, wenn die Spalte schmaler werden kann</param>
        /// <param name="additionalSpacing"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static Paragraph AddParagraph(this Cell cell, string text, ParagraphAlignment alignment, Font font, bool grow, bool shrink, Unit additionalSpacing)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            // Measures before adding. A null font is measured as Normal and the text is then added
            // without a font.
            if (grow || shrink)
            {
                Unit txtWidth = GetTextWidth(cell.Document, font, text);
                cell.AdjustColumnSize(txtWidth + additionalSpacing, grow, shrink);
            }

            Paragraph par = cell.AddParagraph();
            if (font is not null)
            {
                _ = par.AddFormattedText(text, font);
            }
            else
            {
                _ = par.AddText(text);
            }

            par.Format.Alignment = alignment;
            return par;
        }

        /// <summary>
        /// Adjusts the column of the given cell. The column width mustn't be smaller than the given minimal width (if grow is true)
        /// or mustn't be wider than the given minimal width (if shrink is true).
        /// </summary>
        /// <param name="cell">The cell of the column to adjust. This cell need not be the first cell of the column.</param>
        /// <param name="minWidth">The minimal column width.</param>
        /// <param name="grow">Indicates whether the column mustn't be smaller than the given minimal width.</param>
        /// <param name="shrink">Indicates whether the column mustn't be wider than the given minimal width.</param>
        /// <returns>The new column width.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Unit AdjustColumnSize(this Cell cell, Unit minWidth, bool grow, bool shrink)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            // Grow runs before shrink, so with both set the column ends at exactly minWidth.
            // Example: a 20 mm column with minWidth 25 mm becomes 25 mm, and with 15 mm and shrink
            // set it becomes 15 mm.
            if (grow && (float)minWidth > (float)cell.Column.Width)
            {
                cell.Column.Width = minWidth;
            }

            if (shrink && (float)minWidth < (float)cell.Column.Width)
            {
                cell.Column.Width = minWidth;
            }

            return cell.Column.Width;
        }

        /// <summary>
        /// Fügt einer Spalte einen Dezimaltabulator hinzu.
        /// </summary>
        /// <param name="col">Spalte</param>
        /// <param name="pos">Position des Tabulators</param>
        /// <returns>Die Position des Tabulators</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Unit AddDecimalTab(this Column col, Unit pos)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }

            // A negative position counts back from the column's right edge. Example: a 30 mm
            // column with −9 mm gives a stop at 21 mm.
            if ((float)pos < (float)Unit.Zero)
            {
                pos = col.Width + pos;
            }

            col.Format.AddTabStop(pos, global::MigraDocCore.DocumentObjectModel.TabAlignment.Decimal);
            return pos;
        }

        /// <summary>
        /// Legt fest, dass die angegebenen Anzahl an Zeilen vom Anfang bzw. Ende der Tabelle
        /// jeweils auf demselben Blatt ausgegeben werden.
        /// </summary>
        /// <param name="table">Tabelle</param>
        /// <param name="firstRows">Anzahl der Zeilen am Anfang</param>
        /// <param name="lastRows">Anzahl der Zeilen am Ende</param>
        public static bool SetKeepWith(this Table table, int firstRows, int lastRows)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            // KeepWith = n on a row keeps the next n rows on its page. An empty table returns
            // false and changes nothing.
            Rows rows = table.Rows;

            if (rows.Count == 0)
            {
                return false;
            }

            if (firstRows > rows.Count)
            {
                firstRows = rows.Count;
            }

            //find last row of table header (if existing)
            int hdrRow = -1;
            // Records the last heading row within the first firstRows rows.
            for (int i = 0; i < firstRows; i++)
            {
                if (rows[i].HeadingFormat)
                {
                    hdrRow = i;
                }
            }
            // When heading rows lie within the first rows, firstRows becomes that row's index.
            // Example: headings at rows 0 and 1 with firstRows 3 give 1, so no KeepWith is set.
            // Without headings, 3 gives rows[0].KeepWith = 2.
            if (hdrRow >= 0)
            {
                firstRows = hdrRow;        //don't KeepWith rows of a header
            }

            if (firstRows > 1)
            {
                rows[0].KeepWith = firstRows - 1;
            }

            if (lastRows > rows.Count)
            {
                lastRows = rows.Count;
            }

            // Example: 10 rows and lastRows 3 set rows[7].KeepWith = 2, which keeps rows 7 to 9
            // together.
            if (lastRows > 1)
            {
                rows[rows.Count - lastRows].KeepWith = lastRows - 1;
            }

            return true;
        }

        /// <summary>
        /// Adds count columns of the same width and returns them in order; a count of 0 returns an
        /// empty array.
        /// </summary>
        public static Column[] AddColumns(this Table table, int count, Unit width)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            Column[] cols = new Column[count];
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i] = table.AddColumn(width);
            }
            return cols;
        }

        /// <summary>
        /// Fügt eine Spalte zu einer Tabelle hinzu, die Ausführung kann eventuell optimiert werden.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="width"></param>
        /// <param name="fpn"></param>
        /// <param name="alignment"></param>
        /// <param name="initializer"></param>
        /// <returns>Die hinzugefügte Spalte.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Column AddColumn(this Table table, Unit width, ForceParameterNames fpn = 0, OptionalValueStruct<ParagraphAlignment> alignment = default(OptionalValueStruct<ParagraphAlignment>), Action<Column> initializer = null)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            // The alignment is written to the column format only when supplied, and the
            // initializer runs last so it can override it.
            Column col = table.AddColumn(width);

            //Properties
            if (alignment.HasValue)
            {
                col.Format.Alignment = alignment.Value;
            }

            //Initialisierung
            initializer?.Invoke(col);

            return col;
        }

        /// <summary>
        /// Fügt eine Zeile zu einer Tabelle hinzu, die Ausführung kann eventuell optimiert werden.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="fpn"></param>
        /// <param name="alignment"></param>
        /// <param name="headingFormat"></param>
        /// <param name="padding"></param>
        /// <param name="showBorders"></param>
        /// <param name="initializer"></param>
        /// <returns>Die hinzugefügte Zeile.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Row AddRow(this Table table, ForceParameterNames fpn = 0, OptionalValueStruct<ParagraphAlignment> alignment = default, OptionalValueStruct<bool> headingFormat = default, OptionalValueStruct<IRectangleSidesAttribute<Unit>> padding = default, OptionalValueStruct<IRectangleSidesAttribute<bool>> showBorders = default, Action<Row> initializer = null)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            // Heading format and alignment are set only when supplied. Padding is set only for
            // positive values. Borders are only made visible for true sides; false sides are left
            // as they are, not hidden.
            Row row = table.AddRow();

            //Properties
            if (headingFormat.HasValue)
            {
                row.HeadingFormat = headingFormat.Value;
            }
            if (alignment.HasValue)
            {
                row.Format.Alignment = alignment.Value;
            }
            if (padding.HasValue && (float)padding.Value.Top > 0)
            {
                row.TopPadding = padding.Value.Top;
            }
            if (padding.HasValue && (float)padding.Value.Bottom > 0)
            {
                row.BottomPadding = padding.Value.Bottom;
            }
            if (showBorders.HasValue)
            {
                if (showBorders.Value.Top)
                {
                    row.Borders.Top.Visible = showBorders.Value.Top;
                }

                if (showBorders.Value.Bottom)
                {
                    row.Borders.Bottom.Visible = showBorders.Value.Bottom;
                }

                if (showBorders.Value.Left)
                {
                    row.Borders.Left.Visible = showBorders.Value.Left;
                }

                if (showBorders.Value.Right)
                {
                    row.Borders.Right.Visible = showBorders.Value.Right;
                }
            }

            //Initialisierung
            initializer?.Invoke(row);

            return row;
        }

        /// <summary>
        /// Adds nothing when the source has no column headers. Without merged groups it adds one
        /// heading row with top and bottom borders. With groups it adds two heading rows: group
        /// captions above and the columns' own captions below. Ungrouped columns span both rows.
        /// Hidden columns get no caption text.
        /// </summary>
        public static void InsertHeader(Table table, ITabularExportSource data, ColumnSetAttributesList attributes)
        {
            static void setBorder(Border border)
            {
                border.Visible = true;
                border.Style = BorderStyle.Single;
                border.Width = Unit.FromMillimeter(0.2);
                border.Color = Colors.Black;
            }

            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (attributes == null)
            {
                throw new ArgumentNullException(nameof(attributes));
            }

            if (!data.HasColumnHeaders)
            {
                return;
            }

            // Padding in millimetres applied above and below the header rows.
            const float vPadding = 1;   //vertical padding of 1 mm

            Unit topBottomPadding = Unit.FromMillimeter(vPadding);

            // Single-row header: autosize columns measure their caption with the
            // HyphenMinusToMinus and MaskAutosizedText flags, so the caption can widen the column.
            if (data.MergedColHeadersCount == 0)
            {
                Row rowh = table.AddRow();
                rowh.BottomPadding = topBottomPadding;
                rowh.TopPadding = topBottomPadding;
                setBorder(rowh.Borders.Top);
                setBorder(rowh.Borders.Bottom);
                rowh.HeadingFormat = true;

                for (int j = 0; j < data.ColCount; j++)
                {
                    bool doAutosize = attributes[j].SizeType == SizeType.AutoSize;
                    if (!attributes[j].HiddenColumn)
                    {
                        _ = rowh[j].AddFormattedText(data.GetColHeaderText(j), attributes[j].HeaderStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToMinus | SubstituteCharactersFlags.MaskAutosizedText) : 0);
                    }
                }
            }
            else
            {
                //adding merged headers

                System.Collections.Generic.Dictionary<int, IMergedHeadersInfo> dMerged = new();
                // Maps every column index in each group's inclusive range to that group; where
                // groups overlap, the later group wins.
                for (int i = 0; i < data.MergedColHeadersCount; i++)
                {
                    IMergedHeadersInfo info = data.GetMergedColHeadersInfo(i);

                    for (int j = info.ColumnStartIndex; j <= info.ColumnEndIndex; j++)
                    {
                        dMerged[j] = info;
                    }
                }

                Row rowhm = table.AddRow();
                rowhm.HeadingFormat = true;
                rowhm.TopPadding = topBottomPadding;
                setBorder(rowhm.Borders.Top);

                Row rowh = table.AddRow();
                rowh.HeadingFormat = true;
                rowh.BottomPadding = topBottomPadding;
                setBorder(rowh.Borders.Bottom);

                for (int j = 0; j < data.ColCount; j++)
                {
                    if (dMerged.TryGetValue(j, out IMergedHeadersInfo info))     //header group?
                    {
                        bool doAutosize = attributes[j].SizeType == SizeType.AutoSize;
                        // The group caption is written only at the group's start column. It merges
                        // right across ColumnSpan − 1 cells, so a span of 3 covers the start
                        // column and the next two.
                        if (info.ColumnStartIndex == j)
                        {
                            // Group captions never autosize, so a long caption does not widen the
                            // group's first column.
                            _ = rowhm[j].AddFormattedText(info.Text, attributes[j].HeaderStyle, false, SubstituteCharactersFlags.None);

                            if (DgvMergeUtils.IsCenter(info.Alignment))
                            {
                                rowhm[j].Format.Alignment = ParagraphAlignment.Center;
                            }
                            else if (DgvMergeUtils.IsRight(info.Alignment))
                            {
                                rowhm[j].Format.Alignment = ParagraphAlignment.Right;
                            }
                            else
                            {
                                rowhm[j].Format.Alignment = ParagraphAlignment.Left;
                            }

                            rowhm[j].MergeRight = info.ColumnSpan - 1;
                        }

                        if (!attributes[j].HiddenColumn)
                        {
                            _ = rowh[j].AddFormattedText(data.GetColHeaderText(j), attributes[j].HeaderStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToMinus | SubstituteCharactersFlags.MaskAutosizedText) : 0);
                        }
                    }
                    else
                    {

                        bool doAutosize = attributes[j].SizeType == SizeType.AutoSize;
                        if (!attributes[j].HiddenColumn)
                        {
                            _ = rowhm[j].AddFormattedText(data.GetColHeaderText(j), attributes[j].HeaderStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToMinus | SubstituteCharactersFlags.MaskAutosizedText) : 0);
                        }
                        // Ungrouped columns put their caption in the upper row and merge down over
                        // the lower cell, which gets its own bottom border.
                        rowhm[j].MergeDown = 1;
                        rowhm[j].VerticalAlignment = VerticalAlignment.Center;

                        setBorder(rowh[j].Borders.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// The title goes into the first cell, which merges right across all columns; the style is
        /// set on the cell and on the text.
        /// </summary>
        public static Row AddTitleRow(this Table table, string text, string style)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            Row rowTitle = table.AddRow();

            rowTitle[0].Style = style;
            _ = rowTitle[0].AddFormattedText(text, style, false, SubstituteCharactersFlags.None);
            rowTitle[0].MergeRight = rowTitle.Table.Columns.Count - 1;

            return rowTitle;
        }

        /// <summary>
        /// With merge, one empty cell spans the row. Otherwise each cell gets the style and an
        /// empty paragraph in it.
        /// </summary>
        public static Row AddEmptyRow(this Table table, string style, bool merge = false)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            Row row = table.AddRow();

            if (merge)
            {
                row[0].Style = style;
                _ = row[0].AddFormattedText(string.Empty, style, false, SubstituteCharactersFlags.None);
                row[0].MergeRight = row.Table.Columns.Count - 1;
            }
            else
            {
                int cnt = table.Columns.Count;
                for (int i = 0; i < cnt; i++)
                {
                    row[i].Style = style;
                    _ = row[i].AddFormattedText(string.Empty, style, false, SubstituteCharactersFlags.None);
                }
            }

            return row;
        }

        /// <summary>
        /// Inserts a table which reuses style sheets.
        /// </summary>
        /// <returns>An immutable array of the generated tables.</returns>
        public static ImmutableArray<Table> InsertTable(this Section sec, ITabularExportSource data, ColumnSetAttributesList attributes, InsertTableOptions options)
        {
            // Thin black single border drawn above sum cells.
            static void setSumLineBorder(Border border)
            {
                border.Visible = true;
                border.Style = BorderStyle.Single;
                border.Width = Unit.FromMillimeter(0.2);
                border.Color = Colors.Black;
            }

            if (sec == null)
            {
                throw new ArgumentNullException(nameof(sec));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (attributes == null)
            {
                throw new ArgumentNullException(nameof(attributes));
            }

            // Null options fall back to the defaults.
            options ??= new InsertTableOptions();

            // Holds each grouping level's key for the current row, starting with the keys of row
            // 0.
            object[] gbValues = new object[options.GroupBy.Count];

            for (int i = 0; i < gbValues.Length; i++)
            {
                gbValues[i] = options.GroupBy[i].GetValue(0);
            }

            int rowCnt = 0,
                currTableRow = 0;

            CultureInfo culture = CultureInfo.CurrentCulture;
            // Index of the smallest column with a sum function. The columns left of it form the
            // label area on sum rows, and 0 means no label cell is written.
            int firstTableSumCol = 0;
            if (options.SumFunctions != null && options.SumFunctions.Any())
            {
                firstTableSumCol = options.SumFunctions.Keys.Min(i => i);
            }

            //initializing an array to remember last sums
            int[] sumStartRows = new int[options.GroupBy.Count];
            for (int i = 0; i < sumStartRows.Length; i++)
            {
                sumStartRows[i] = 0;
            }

            List<Table> createdTables = new();

            // Each pass creates one table and fills it until a group change that ends the table or
            // until the data runs out. The loop runs at least once, so an empty source still
            // yields a table with its header.
            do
            {
                int changedGrouping = -1;
                options.AddBeforeTable?.Invoke(sec, rowCnt);

                Table table = sec.AddTable();

                // Columns start at zero width; autosized cells widen them as text is added.
                Column[] columns = AddColumns(table, data.ColCount, Unit.Zero);

                options.SetTableDefaults?.Invoke(table);

                createdTables.Add(table);

                //Tabelle mit Kopfzeile

                InsertHeader(table, data, attributes);

                while (rowCnt < data.RowCount)
                {
                    Row row = table.AddRow();    //füge der aktuellen Tabelle eine Zeile hinzu

                    if (options.MinimumRowHeight != Unit.Zero)
                    {
                        //Zeilen glätten
                        row.HeightRule = RowHeightRule.AtLeast;

                        row.Height = options.MinimumRowHeight;
                    }

                    // This row's converted values, kept because the sum label format uses them as
                    // {1} onward.
                    object[] vals = new object[data.ColCount];

                    for (int i = 0; i < columns.Length; i++)
                    {
                        vals[i] = options.ConvertValue(i, data.GetCellValue(i, rowCnt));
                    }

                    for (int i = 0; i < columns.Length; i++)
                    {
                        //Zeilenattribute von links nach rechts abarbeiten.
                        bool doAutosize = attributes[i].SizeType == SizeType.AutoSize;

                        string v = options.FormatValue(vals[i], data.GetFormat(i, rowCnt));

                        // The style is set on every cell, hidden columns included, but only
                        // visible columns get text.
                        row[i].Style = attributes[i].CellStyle;

                        if (!attributes[i].HiddenColumn)
                        {
                            _ = row[i].AddFormattedText(v, attributes[i].CellStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToMinus | SubstituteCharactersFlags.MaskAutosizedText) : 0);
                        }
                    }

                    bool[] isGrouping = new bool[options.GroupBy.Count];
                    for (int i = 0; i < isGrouping.Length; i++)
                    {
                        isGrouping[i] = false;
                    }

                    // On the last data row every level counts as closing. Otherwise the levels are
                    // compared with the next row, and the first one that differs becomes
                    // changedGrouping. Example: levels country and city, with DE/Berlin followed
                    // by DE/Munich, give changedGrouping 1.
                    if (options.GroupBy.Count > 0)
                    {
                        for (int i = 0; i < isGrouping.Length; i++)
                        {
                            isGrouping[i] = rowCnt == data.RowCount - 1;
                        }

                        changedGrouping = -1;
                        if (!isGrouping.Any(b => b) && rowCnt + 1 < data.RowCount)
                        {
                            for (int i = 0; i < gbValues.Length; i++)
                            {
                                object gbValueNew = options.GroupBy[i].GetValue(rowCnt + 1);

                                if (!object.Equals(gbValues[i], gbValueNew))
                                {
                                    isGrouping[i] = true;
                                    changedGrouping = i;
                                    break;
                                }
                            }
                        }

                        // On a group change, sums are written only if the changed level shows
                        // sums. On the last row (changedGrouping −1) they are written if any level
                        // shows sums.
                        bool addSumLines = isGrouping.Any(b => b) && changedGrouping != -1 && options.GroupBy[changedGrouping].ShowSum;

                        if (isGrouping.Any(b => b) && changedGrouping == -1)
                        {
                            addSumLines = options.GroupBy.Any(i => i.ShowSum);
                        }

                        if (addSumLines && options.SumFunctions != null && options.SumFunctions.Count > 0)
                        {
                            //add sums
                            bool firstSumRow = true;

                            // Runs from the innermost level out to the changed level, or to level
                            // 0 on the last row, so inner sums come before outer ones.
                            for (int i = options.GroupBy.Count - 1; i >= Math.Max(0, changedGrouping); i--)
                            {
                                if (options.GroupBy[i].ShowSum)
                                {
                                    // A level's sum is skipped when the next outer level started
                                    // on the same row, shows sums and closes now. Both would cover
                                    // the same rows, and the outer level's sum row is written
                                    // instead.
                                    if (i <= 0 || sumStartRows[i] != sumStartRows[i - 1] || !options.GroupBy[i - 1].ShowSum || !isGrouping[i - 1])
                                    {
                                        //add group sums
                                        if (options.GroupBy[i].SpaceBefore || (!firstSumRow && options.GroupBy[i].SumLine))
                                        {
                                            _ = table.AddRow();
                                        }

                                        Row group = table.AddRow();

                                        // A label is written only when there are columns before
                                        // the first sum column.
                                        if (firstTableSumCol > 0)
                                        {
                                            //add Intermediate Sum Label
                                            var gbValuesList = new List<object>(vals);
                                            // The format arguments are the group key at the
                                            // current row as {0} and the converted row values
                                            // after it. Example: "Total {0}" with the key "Berlin"
                                            // gives "Total Berlin".
                                            gbValuesList.Insert(0, options.GroupBy[i].GetValue(rowCnt));

                                            string sumFmt = string.Format(culture, options.GroupBy[i].SumFormatString, gbValuesList.ToArray());
                                            group[0].Style = attributes[0].IntermediateSumTextStyle;
                                            _ = group[0].AddFormattedText(sumFmt, attributes[0].IntermediateSumTextStyle, false, SubstituteCharactersFlags.None);

                                            // The label merges across every column left of the
                                            // first sum column. Example: first sum column 3 gives
                                            // MergeRight 2, covering columns 0 to 2.
                                            if (firstTableSumCol > 1)
                                            {
                                                group[0].MergeRight = firstTableSumCol - 1;
                                                group[0].Format.Alignment = ParagraphAlignment.Left;
                                            }
                                        }

                                        for (int j = 0; j < columns.Length; j++)
                                        {
                                            bool hasSumFunction = options.SumFunctions.TryGetValue(j, out Func<int, int, object> sumFunc);
                                            // Cells are written for columns that have a sum
                                            // function or lie at or right of the first sum column.
                                            // Columns there without a function get empty text with
                                            // the sum style.
                                            if (hasSumFunction || j >= firstTableSumCol)
                                            {
                                                bool doAutosize = attributes[j].SizeType == SizeType.AutoSize;
                                                // The sum covers the inclusive range from the
                                                // group's start row to the current row, formatted
                                                // with the source's format for this column and row.
                                                string v = hasSumFunction && sumFunc != null ? options.FormatValue(sumFunc(sumStartRows[i], rowCnt), data.GetFormat(j, rowCnt)) : string.Empty;

                                                group[j].Style = attributes[j].IntermediateSumValueStyle;
                                                _ = group[j].AddFormattedText(v, attributes[j].IntermediateSumValueStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToEmpty | SubstituteCharactersFlags.MaskAutosizedText) : 0);

                                                // A border goes above a sum value on the first sum
                                                // row of this block, or on any sum row of a level
                                                // with SumLine.
                                                if ((firstSumRow || options.GroupBy[i].SumLine) && hasSumFunction)
                                                {
                                                    setSumLineBorder(group[j].Borders.Top);
                                                }
                                            }
                                        }
                                        firstSumRow = false;
                                    }
                                }
                            }
                        }

                        // After a group closes, the changed level and all inner levels restart at
                        // the next row; outer levels keep their start row.
                        if (isGrouping.Any(b => b))
                        {
                            for (int i = Math.Max(0, changedGrouping); i < options.GroupBy.Count; i++)
                            {
                                sumStartRows[i] = rowCnt + 1;
                            }
                        }
                    }

                    // Moves to the next row and loads its keys for the next comparison; after the
                    // last row the keys are left as they are.
                    rowCnt++;
                    if (rowCnt < data.RowCount)
                    {
                        for (int i = 0; i < gbValues.Length; i++)
                        {
                            gbValues[i] = options.GroupBy[i].GetValue(rowCnt);
                        }
                    }

                    // A closing group ends the table unless its level's BreakKind is None. The end
                    // of data (changedGrouping −1) also ends the table. With None, an empty merged
                    // row separates the groups instead.
                    if (isGrouping.Any(b => b))
                    {
                        if (changedGrouping == -1 || options.GroupBy[changedGrouping].BreakKind != Utils.TableGroupingBreak.None)
                        {
                            break;    //end the current table
                        }

                        AddEmptyRow(table, attributes[0].IntermediateSumTextStyle, true);

                    }
                }

                // rowCnt was already advanced, so rowCnt − 1 is the last data row in this table.
                options.AddAfterTable?.Invoke(sec, rowCnt - 1);

                attributes.AddColumns(columns, 0);
                // Keeps the first three and the last three rows of the table on one page, subject
                // to SetKeepWith's heading rule.
                _ = table.SetKeepWith(3, 3);

                // The separator is chosen from the level that ended the table: a new section, a
                // page break, or a paragraph holding only a non-breaking space.
                if (changedGrouping != -1 && options.GroupBy[changedGrouping].BreakKind == TableGroupingBreak.NewSection)
                {
                    sec = sec.Document.AddSection();
                }
                else if (changedGrouping != -1 && options.GroupBy[changedGrouping].BreakKind == TableGroupingBreak.Pagebreak)
                {
                    sec.AddPageBreak();
                }
                else if (changedGrouping != -1 && options.GroupBy[changedGrouping].BreakKind == TableGroupingBreak.NewTable)
                {
                    _ = sec.AddParagraph().AddChar(NON_BREAKING_SPACE);
                }
            }
            while (rowCnt < data.RowCount);

            //Print sums on last
            if (options.ShowTotalSums && options.SumFunctions != null && options.SumFunctions.Count > 0)
            {
                // Total sums go into a new table unless TotalSumBreakKind is None. In that case
                // they are appended to the last created table after an empty merged row, and
                // columns stays null.
                Table totalSumTable = null;
                Column[] columns = null;

                if (options.TotalSumBreakKind == TableGroupingBreak.NewTable)
                {
                    _ = sec.AddParagraph();
                }
                else if (options.TotalSumBreakKind == TableGroupingBreak.Pagebreak)
                {
                    sec.AddPageBreak();
                }
                else if (options.TotalSumBreakKind == TableGroupingBreak.NewSection)
                {
                    sec = sec.Document.AddSection();
                }
                else if (createdTables.Count > 0)
                {
                    totalSumTable = createdTables[createdTables.Count - 1];

                    _ = totalSumTable.AddEmptyRow(attributes[0].TotalSumTextStyle, true);
                }

                if (totalSumTable == null)
                {
                    // A new total table gets its own zero-width columns and the caller's table
                    // defaults.
                    totalSumTable = sec.AddTable();

                    columns = totalSumTable.AddColumns(data.ColCount, Unit.Zero);

                    options.SetTableDefaults?.Invoke(totalSumTable);

                    createdTables.Add(totalSumTable);
                }

                Row totalSum = totalSumTable.AddRow();

                // The sum label goes into the first cell and merges across the columns before the
                // first sum column; the label is autosized.
                if (firstTableSumCol > 0)
                {
                    totalSum[0].Style = attributes[0].TotalSumTextStyle;
                    _ = totalSum[0].AddFormattedText(
                        StrUtils.AsLabel(Labels.sum),
                        attributes[0].TotalSumTextStyle,
                        true,
                        SubstituteCharactersFlags.MaskAutosizedText);

                    if (firstTableSumCol > 1)
                    {
                        totalSum[0].MergeRight = firstTableSumCol - 1;
                    }
                }
                for (int j = 0; j < totalSumTable.Columns.Count; j++)
                {
                    bool hasSumFunction = options.SumFunctions.TryGetValue(j, out Func<int, int, object> sumFunc);
                    if (hasSumFunction || j >= firstTableSumCol)
                    {
                        bool doAutosize = attributes[j].SizeType == SizeType.AutoSize;
                        // Totals cover all rows from 0 to RowCount − 1, formatted with the
                        // source's format from the last row.
                        string v = hasSumFunction && sumFunc != null ? options.FormatValue(sumFunc(0, data.RowCount - 1), data.GetFormat(j, data.RowCount - 1)) : string.Empty;

                        totalSum[j].Style = attributes[j].TotalSumValueStyle;
                        _ = totalSum[j].AddFormattedText(v, attributes[j].TotalSumValueStyle, doAutosize, doAutosize ? (SubstituteCharactersFlags.HyphenMinusToEmpty | SubstituteCharactersFlags.MaskAutosizedText) : 0);

                        // A border goes above a total only when the column has a non-null sum
                        // function.
                        if (sumFunc != null)
                        {
                            setSumLineBorder(totalSum[j].Borders.Top);
                        }
                    }
                }

                // Columns of a new total table are handed to the attributes. An appended total row
                // instead keeps the table's last five rows together, the spacer and total rows
                // included.
                if (columns != null)
                {
                    attributes.AddColumns(columns, 0);
                }
                else
                {
                    _ = totalSumTable.SetKeepWith(3, 5);
                }
            }

            // Sizes the columns against the print width of the current section, which may be a new
            // section after a NewSection break.
            attributes.AutoSizeColumns(GetPrintAreaWidth(sec.PageSetup));   //break default size
            // The tables are returned in creation order, with any separate total table last.
            return createdTables.ToImmutableArray();
        }
        #endregion

        #region Verkaufsstatistik
        /// <summary>
        /// Writes a three-column summary: a group name column at 30 % of the print width, then
        /// count and amount columns. The amounts are aligned on a decimal tab. Two heading rows
        /// come first, then one row per dictionary entry in enumeration order, then a totals row
        /// with border lines above and below the amounts.
        /// </summary>
        public static void InsertTableGroupingAnzahlSummen(Section section, string groupName, Dictionary<string, IPair<int, decimal>> summenProGrouping)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            if (groupName == null)
            {
                throw new ArgumentNullException(nameof(groupName));
            }

            if (summenProGrouping == null)
            {
                throw new ArgumentNullException(nameof(summenProGrouping));
            }

            Table table = section.AddTable();
            Unit w = section.PageSetup.GetPrintAreaWidth();

            // Example: a 180 mm print area gives a 54 mm first column.
            _ = table.AddColumn(w * 3 / 10);
            _ = table.AddColumn();
            _ = table.AddColumn();

            Row row1 = table.AddRow();
            row1.HeadingFormat = true;
            row1.Cells[0].MergeRight = 2;
            row1.Borders.Top.Visible = true;
            row1.Borders.Bottom.Visible = true;
            _ = row1.Cells[0].AddParagraph($"Summen pro {groupName}", ParagraphAlignment.Center, TextFormat.Bold);

            Row row2 = table.AddRow();
            row2.HeadingFormat = true;
            row2.Borders.Top.Visible = true;
            row2.Borders.Bottom.Visible = true;
            _ = row2.Cells[0].AddParagraph(groupName, ParagraphAlignment.Center, TextFormat.Bold);
            // Grow and shrink are both set for these headers, so the count and sum columns start
            // at exactly their caption width plus 2 mm; the data rows only grow them.
            _ = row2.Cells[1].AddParagraph(Labels.count, ParagraphAlignment.Center, TextFormat.Bold, true, true);
            _ = row2.Cells[2].AddParagraph(Labels.sum, ParagraphAlignment.Center, TextFormat.Bold, true, true);

            int cnt = 0;
            decimal sum = 0;

            CultureInfo culture = CultureInfo.CurrentCulture;

            foreach (var item in summenProGrouping)
            {
                Row row = table.AddRow();
                _ = row.Cells[0].AddParagraph(item.Key, ParagraphAlignment.Left, (Font)null);
                _ = row.Cells[1].AddParagraph(item.Value.First.ToString(culture), ParagraphAlignment.Center, null, true, false);
                // The leading tab moves the amount to the decimal tab, and 4 mm is added to the
                // measured width when growing the column.
                _ = row.Cells[2].AddParagraph("\t" + item.Value.Second.ToString(Formats.amountOfMoney, culture), ParagraphAlignment.Left, null, true, false, Unit.FromMillimeter(4));
                cnt += item.Value.First;
                sum += item.Value.Second;
            }

            // With an empty dictionary the last row is the column heading row, so these borders
            // land on the heading cells.
            table.Rows[table.Rows.Count - 1].Cells[1].Borders.Bottom.Visible = true;
            table.Rows[table.Rows.Count - 1].Cells[2].Borders.Bottom.Visible = true;

            Row rowSum = table.AddRow();
            _ = rowSum.Cells[1].AddParagraph(cnt.ToString(culture), ParagraphAlignment.Center, null, true, false);
            _ = rowSum.Cells[2].AddParagraph("\t" + sum.ToString(Formats.amountOfMoney, culture), ParagraphAlignment.Left, null, true, false, Unit.FromMillimeter(4));

            rowSum.Cells[1].Borders.Top.Visible = true;
            rowSum.Cells[2].Borders.Top.Visible = true;

            // Placed last so the stop is 9 mm left of the right edge of the column's final,
            // autosized width.
            _ = table.Columns[2].AddDecimalTab(Unit.FromMillimeter(-9));
        }
        #endregion


        #region Druck- und Speicherfunktion
        /// <summary>
        /// Final save to disk.
        /// </summary>
        /// <param name="doc">The Document Object.</param>
        /// <param name="pdfRend">The PdfDocumentRenderer. If null, a temp doc is rendered and writing is raised from there.</param>
        /// <param name="fileName">Standard filename if save dialog shows.</param>
        /// <param name="stream">Memory stream if output is required to memory.</param>
        /// <param name="closeStream">True, if memory stream should be closed by final writer.</param>
        /// <returns>True if successful.</returns>
        public static bool Save(this Document doc, PdfDocumentRenderer pdfRend, string fileName, Stream stream, bool closeStream = true, Action<string> onSave = null)
        {
            // Without a renderer the document is rendered here in Unicode mode; the written file
            // depends only on the extension of fileName.
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // Without a renderer the document is rendered here.
            if (pdfRend == null)
            {
                DocumentRenderer docRenderer = new(doc);

                pdfRend = new PdfDocumentRenderer(true)
                {
                    Document = doc,
                    DocumentRenderer = docRenderer,
                };

                docRenderer.PrepareDocument();

                pdfRend.RenderDocument();
            }

            // An .mdddl name, in any letter case, writes the document object model as DDL text to
            // the stream or file; the rendered PDF is not written in this case.
            if (fileName.EndsWith(".mdddl", StringComparison.OrdinalIgnoreCase))
            {
                // Write the docRenderer content in MigraDoc DDL textual format
                DdlWriter writer = stream != null ? new DdlWriter(stream) : new DdlWriter(fileName);
                writer.WriteDocument(doc);
                // The writer is disposed first; closeStream decides only whether the caller's
                // stream is closed as well.
                writer.Dispose();
                if (stream != null && closeStream)
                {
                    stream.Close();
                }

                // onSave gets the file name, or an empty string when the output went to a stream.
                onSave?.Invoke(stream != null ? string.Empty : fileName);
            }
            else
            {
                // The PDF goes to the stream, closed according to closeStream, or to the named
                // file.
                if (stream != null)
                {
                    pdfRend.Save(stream, closeStream);
                    onSave?.Invoke(string.Empty);
                }
                else
                {
                    pdfRend.Save(fileName);
                    onSave?.Invoke(fileName);
                }
            }
            // Every path that finishes returns true; exceptions reach the caller, and PrintOrSave
            // catches them.
            return true;   // signal all was fine
        }

        //--------------------------------------------------------------------

        /// <summary>
        /// Finally create the document / pdf and print or save it as directed.
        /// </summary>
        /// <param name="doc">The document object model.</param>
        /// <returns>True after successful processing, false on cancellation.</returns>
#pragma warning disable CA2000 // Dispose objects before losing scope
        public static bool PrintOrSave(this Document doc, PrintMode mode, string stdFileName, Action<string> onSave = null, Action<string> onPrint = null)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            // No owner window and no progress handler; dialogs therefore get no parent.
            return PrintOrSave(doc, mode, stdFileName, null, null, onSave, onPrint);
        }

        /// <summary>
        /// Finally create the document / pdf and print or save it as directed.
        /// </summary>
        /// <param name="doc">The document object model.</param>
        /// <param name="dlgParent">Owner window of the dialogs.</param>
        /// <param name="progressHandler">An optional progress indicator.</param>
        /// <returns>True after successful processing, false on cancellation.</returns>
        public static bool PrintOrSave(this Document doc, PrintMode mode, string stdFileName, IWin32Window dlgParent, DocumentRenderer.PrepareDocumentProgressEventHandler progressHandler = null, Action<string> onSave = null, Action<string> onPrint = null)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            // PrintMode.None returns false before anything is cloned or rendered.
            if (mode == PrintMode.None)       //nothing to do
            {
                return false;
            }
            try
            {

                // Renders a copy, so the caller's document is not changed by rendering and can
                // still be edited afterwards.
                doc = doc.Clone();

                DocumentRenderer docRend = new(doc);

                PdfDocumentRenderer pdfRend = new PdfDocumentRenderer(true);

#pragma warning restore CA2000 // Dispose objects before losing scope
                if (progressHandler is not null)
                {
                    docRend.PrepareDocumentProgress += progressHandler;   //connect the progress handler
                }

                pdfRend.Document = doc;
                pdfRend.DocumentRenderer = docRend;

                if (progressHandler is not null)
                {
                    // With a progress handler the pages are rendered one by one here. Progress
                    // runs on a 0 to 2 × page count scale: page n reports 2n before drawing and 2n
                    // + 1 after. Example: 3 pages give a total of 6, and page 1 reports 2 and then
                    // 3.
                    pdfRend.PrepareRenderPages();   //differs from PrepareDocument! (Reset Page!)

                    int count = pdfRend.DocumentRenderer.FormattedDocument.PageCount;    //--> callback progressHandler
                    progressHandler(null, new DocumentRenderer.PrepareDocumentProgressEventArgs(0, count * 2));

                    for (int pageNr = 1; pageNr <= count; pageNr++)
                    {
                        PdfPage page = pdfRend.PdfDocument.AddPage();

                        progressHandler(null, new DocumentRenderer.PrepareDocumentProgressEventArgs(pageNr * 2, count * 2));
                        PageInfo pageInfo = pdfRend.DocumentRenderer.FormattedDocument.GetPageInfo(pageNr);
                        // Each PDF page takes its size and orientation from the formatted page, so
                        // mixed page setups are kept.
                        page.Width = pageInfo.Width;
                        page.Height = pageInfo.Height;
                        page.Orientation = pageInfo.Orientation;

                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            // MUH gets the font encoding that matches the renderer's Unicode
                            // setting, which is true here, so Unicode.
                            gfx.MUH = pdfRend.Unicode ? PdfFontEncoding.Unicode : PdfFontEncoding.WinAnsi;
                            pdfRend.DocumentRenderer.RenderPage(gfx, pageNr);
                        }
                        progressHandler(null, new DocumentRenderer.PrepareDocumentProgressEventArgs(pageNr * 2 + 1, count * 2));
                    }
                    progressHandler(null, new DocumentRenderer.PrepareDocumentProgressEventArgs(count * 2, count * 2));
                }
                else
                {
                    // Without a handler, the whole document is prepared and rendered in one go.
                    docRend.PrepareDocument();
                    pdfRend.RenderDocument();
                }

                // Dialogs go through Invoke when the parent is a Form whose InvokeRequired is
                // true; other parents and same-thread calls show them directly.
                Form frm = dlgParent as Form;
                switch (mode)
                {
                    case PrintMode.Save:    //fileName equals PDF standard filename
                        // Saves under the standard file name without asking.
                        return doc.Save(pdfRend, stdFileName, null, true, onSave);

                    case PrintMode.SaveDlg:     //ask for filename
                        DialogResult dlgRes = DialogResult.None;
                        string fileName = string.Empty;

                        if (frm != null && frm.InvokeRequired)
                        {
                            dlgRes = (DialogResult)frm.Invoke(new Func<DialogResult>(() => ShowSaveAs(dlgParent, stdFileName, out fileName)));
                        }
                        else
                        {
                            dlgRes = ShowSaveAs(dlgParent, stdFileName, out fileName);
                        }

                        // Any result other than Cancel counts as accepted and saves under the
                        // chosen name.
                        if (dlgRes != DialogResult.Cancel)
                        {
                            return doc.Save(pdfRend, fileName, null, true, onSave);
                        }
                        else
                        {
                            return false;
                        }

                    case PrintMode.Print:
                        // Prints once with default PrinterSettings, so the job goes to the default
                        // printer; onPrint gets the printer name.
                        MigraDocPrintDocument printDoc = new()
                        {
                            Renderer = docRend,
                            PrinterSettings = new PrinterSettings()
                        };

                        using (MigraDocPrintDocument migraDocPrintDoc = printDoc)
                        {
                            migraDocPrintDoc.Print();
                            onPrint?.Invoke(migraDocPrintDoc.PrinterSettings.PrinterName ?? string.Empty);
                        }
                        return true;

                    case PrintMode.PrintDlg:
                        // The dialog offers pages 1 to the rendered page count. Cancelling yields
                        // None, and the method then returns false.
                        Option<PrinterSettings> optWithDialog = None.Value;

                        if (frm != null && frm.InvokeRequired)
                        {
                            optWithDialog = (Option<PrinterSettings>)frm.Invoke(new Func<Option<PrinterSettings>>(() => ShowPrintDialog(dlgParent, pdfRend.PageCount)));
                        }
                        else
                        {
                            optWithDialog = ShowPrintDialog(dlgParent, pdfRend.PageCount);
                        }

                        return optWithDialog.MapAndReduce(settings =>
                        {
                            MigraDocPrintDocument printDocDlg = new()
                            {
                                Renderer = docRend,
                                PrinterSettings = settings
                            };

                            // Copies are printed as separate jobs: Copies is set to 1 and Print is
                            // called once per requested copy, calling onPrint each time. Example:
                            // 3 copies give three one-copy jobs.
                            short copies = settings.Copies;
                            settings.Copies = 1;

                            using (MigraDocPrintDocument migraDocPrintDoc = printDocDlg)
                            {
                                for (int i = 0; i < copies; i++)
                                {
                                    migraDocPrintDoc.Print();
                                    onPrint?.Invoke(migraDocPrintDoc.PrinterSettings.PrinterName ?? string.Empty);
                                }
                            }
                            return true;
                        },
                        () => false);

                    case PrintMode.Preview:
                        // Shows the cloned document in the modal preview form and returns true
                        // whatever the user does there.
                        if (frm != null && frm.InvokeRequired)
                        {
                            _ = frm.Invoke(new Action(() => ShowPreview(dlgParent, doc, stdFileName, onSave, onPrint)));
                        }
                        else
                        {
                            ShowPreview(dlgParent, doc, stdFileName, onSave, onPrint);
                        }

                        return true;

                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged, then shown with its stack trace in a message box. The
                // method returns false, so false means either cancellation or failure.
                log.Error(e.Message, e);
                _ = MessageBox.Show(e.Message + Environment.NewLine + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Displays the standard print dialog.
        /// </summary>
        private static Option<PrinterSettings> ShowPrintDialog(IWin32Window parent, int maxPages)
        {
            using PrintDialog dlg = new()
            {
                AllowCurrentPage = false,
                AllowSelection = false,
                AllowSomePages = true,
                AllowPrintToFile = false
            };

            // The range covers the whole document; AllowSomePages lets the user narrow it in the
            // dialog.
            dlg.PrinterSettings.MinimumPage = 1;
            dlg.PrinterSettings.MaximumPage = maxPages;
            dlg.PrinterSettings.FromPage = dlg.PrinterSettings.MinimumPage;
            dlg.PrinterSettings.ToPage = dlg.PrinterSettings.MaximumPage;

            // OK returns the dialog's settings; any other result gives None.
            if (dlg.ShowDialog(parent) == DialogResult.OK)
            {
                return dlg.PrinterSettings;
            }
            else
            {
                return None.Value;
            }
        }

        /// <summary>
        /// Displays the standard save file dialog.
        /// </summary>
        private static DialogResult ShowSaveAs(IWin32Window parent, string stdFileName, out string fileName)
        {
            // Preset to the standard name, so a cancelled dialog leaves fileName at stdFileName.
            fileName = stdFileName;
            SaveFileDialog saveFileDialog = new()
            {
                FileName = stdFileName,
                Filter = FileDialogFilters.PdfMdddl,
                RestoreDirectory = true
            };

            using (saveFileDialog)
            {
                DialogResult res = saveFileDialog.ShowDialog(parent);
                if (res != DialogResult.Cancel)
                {
                    // Only a non-cancelled dialog replaces the preset name with the chosen one.
                    fileName = saveFileDialog.FileName;
                }
                return res;
            }
        }

        /// <summary>
        /// Shows the preview modally, owned by the parent when the parent is a Form and unowned
        /// otherwise; the form is disposed on return.
        /// </summary>
        private static void ShowPreview(IWin32Window parent, Document doc, string stdFileName, Action<string> onSave, Action<string> onPrint)
        {
            using FormPdfPrintPreview frmPrPv = new(onSave, onPrint);
            frmPrPv.Document = doc;
            frmPrPv.DefaultFileName = stdFileName;

            if (parent is not null)
            {
                if (parent is Form frm)
                {
                    _ = frmPrPv.ShowDialog(frm);
                    return;
                }
            }

            _ = frmPrPv.ShowDialog();
        }

        /// <summary>
        /// Runs the preview on a thread-pool task; with wait set, the call blocks until the preview
        /// closes, and the task is returned either way.
        /// </summary>
        private static Task ShowPreviewInNewThread(Document doc, string stdFileName, bool wait, Action<string> onSave, Action<string> onPrint)
        {
            Task task = Task.Run(() =>
            {
                using FormPdfPrintPreview frmPrPv = new(onSave, onPrint);
                frmPrPv.Document = doc;
                frmPrPv.DefaultFileName = stdFileName;
                _ = frmPrPv.ShowDialog();
            });

            if (wait)
            {
                task.Wait();
            }

            return task;
        }
        #endregion

    }
}
