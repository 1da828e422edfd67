/*
 * Builds the tables for the rental-object part of a contract document: usable floor area, the
 * address of the object, and the heating and hot-water equipment. Each method appends one or more
 * tables to a section, fills their rows, and then sizes the columns with
 * ColumnAttributesList.AutoSizeColumns against the section's print-area width. Column 0 of every
 * table is the numbering column with width NumberingColumnWidth. The address methods write the
 * value of IncNumbering(1) there, so they share the class's numbering counter with other numbered
 * paragraphs. Tables go to the end of the section, so the order of calls sets their order on the
 * page, and each method returns this so calls can be chained.
 */
using System;
using System.Globalization;

using Utilities;
using Utilities.MigraDoc;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

using PdfSharpCore.Fonts;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Adds one to three area rows. The usable-area row is always written, the total-area row
        /// only when Gesamtnutzflaeche has a value, and the garden-area row only for a
        /// MV_Angemessen contract in the Vollausnahmebereich.
        /// </summary>
        private PrintVertrag AppendMietgegenstandNutzflaeche(IReadOnlyTopFlaechen topbeschreibung)
        {
            if (topbeschreibung == null)
                throw new ArgumentNullException(nameof(topbeschreibung));

            Section sec = Document.LastSection;
            // The second argument is the column count, matching the highest cell index used below.
            // Each row leaves column 0 empty, so these lines sit under the numbered paragraph
            // instead of taking a number.
            Table tbl = MigraDocHelperFunctions.CreateTable(sec, 5, 0, Unit.FromMillimeter(1.5))
                .WithColumn(0, (col) => col.Width = NumberingColumnWidth)
                .WithColumn(1, (col) => col.Width = Unit.FromMillimeter(10d));

            tbl.AddRow((Row row) =>
            {
                row.SetCellText(1, MigraDocPrintTexte.NutzflaecheText1);
                // The "#,##0.00" pattern groups thousands and keeps two decimals, so 1234.5
                // becomes "1.234,50" under a German culture or "1,234.50" under an English one.
                row.SetCellText(2, ToString(topbeschreibung.Nutzflaeche, "#,##0.00"), false, true, alignment: ParagraphAlignment.Center);
                row.SetCellText(3, "m²", true);
            });

            if (topbeschreibung.Gesamtnutzflaeche.HasValue)
                tbl.AddRow((Row row) =>
                {
                    row.SetCellText(1, MigraDocPrintTexte.NutzflaecheText2);
                    // Reading .Value is guarded by the HasValue check above, so a missing total
                    // area drops the whole row instead of throwing.
                    row.SetCellText(2, topbeschreibung.Gesamtnutzflaeche.Value.ToString("#,##0.00", CultureInfo.CurrentCulture), false, true, alignment: ParagraphAlignment.Center);
                    row.SetCellText(3, "m²", true);
                });

            if (MietvertragArt == MV_Angemessen && Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
                tbl.AddRow((Row row) =>
                {
                    row.SetCellText(1, MigraDocPrintTexte.GartenflacheText);
                    // Unlike the total area, the garden row is added whether or not Gartenflaeche
                    // has a value. A null value is printed through the fallback argument "", which
                    // leaves the cell blank.
                    row.SetCellText(2, NullableUtils.ToString(topbeschreibung.Gartenflaeche, "#,##0.00", CultureInfo.CurrentCulture, ""), false, true, alignment: ParagraphAlignment.Center);
                    row.SetCellText(3, "m²", true);
                });

            // The value column gets a starting width of 25 mm before the auto-sizing below runs
            // over all four columns.
            tbl.Columns[2].Width = Unit.FromMillimeter(25d);

            // Column 3 holds only the unit "m²" and is sized absolutely to its text. Column 1
            // holds the label and takes the rest of the print width.
            new ColumnAttributesList()
                .Append(tbl.Columns[0], SizeType.Auto)
                .Append(tbl.Columns[1], SizeType.Fill)
                .Append(tbl.Columns[2], SizeType.Auto, approxCharPerLine: 1)
                .Append(tbl.Columns[3], SizeType.Absolute)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());
               
            return this;
        }

        /// <summary>
        /// Variant used for a single-family house. The address arrives as one preformatted string
        /// and fills a single numbered row.
        /// </summary>
        private PrintVertrag AppendMietgegenstandAdresse(Section sec, string einfamilienhausAdresse)
        {
            Table tbl = MigraDocHelperFunctions.CreateTable(sec, 3, 0).WithColumn(0, (col) => col.Width = NumberingColumnWidth);
            tbl.AddRow((Row row) =>
            {
                row.SetCellText(0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".");
                string txt = string.Format(CultureInfo.CurrentCulture, "Vermietet wird das Einfamilienhaus mit der Adresse");
                row.SetCellText(1, txt, doAppendSpace: true);
                row.SetCellText(2, einfamilienhausAdresse, false, true);
            });

            // The label column is sized absolutely to the fixed sentence, and the address column
            // takes the remaining width.
            new ColumnAttributesList()
                .Append(tbl.Columns[0], SizeType.Auto)
                .Append(tbl.Columns[1], SizeType.Absolute)
                .Append(tbl.Columns[2], SizeType.Fill, approxCharPerLine: 1)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

            return this;
        }

        /// <summary>
        /// Variant used for a flat or business premises. It writes a numbered first line ending
        /// with Strasse1, then a second table that continues the address with Strasse2, house
        /// number, staircase, floor and door number. objektAdresse must not be null, because its
        /// members are read without a check.
        /// </summary>
        private PrintVertrag AppendMietgegenstandAdresse(Section sec, IReadOnlyObjektadresse objektAdresse)
        {
            Table tbl = MigraDocHelperFunctions.CreateTable(sec, 3, 0).WithColumn(0, (col) => col.Width = NumberingColumnWidth);
            tbl.AddRow((Row row) =>
            {
                row.SetCellText(0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".");
                // Only MV_Geschaeft names the object "der Mietgegenstand". Every other contract
                // type inserts "die Wohnung" into the format text.
                string txt = string.Format(CultureInfo.CurrentCulture, MigraDocPrintTexte.MietgegenstandText1, MietvertragArt == MV_Geschaeft ? "der Mietgegenstand" : "die Wohnung");
                row.SetCellText(1, txt, doAppendSpace: true);
                row.SetCellText(2, objektAdresse.Strasse1, false, true);
            });

            new ColumnAttributesList()
                .Append(tbl.Columns[0], SizeType.Auto)
                .Append(tbl.Columns[1], SizeType.Absolute)
                .Append(tbl.Columns[2], SizeType.Fill, approxCharPerLine: 1)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());


            // Ten columns alternate between values and labels. Column 1 holds Strasse2, the even
            // columns 2 to 8 hold the label texts, and the odd columns 3 to 9 hold the house
            // number, staircase, floor and door number.
            Table tbl2 = MigraDocHelperFunctions.CreateTable(sec, 10, 0, Unit.FromMillimeter(1.5))
                .WithColumn(0, (col) => col.Width = NumberingColumnWidth)
                .WithColumn(1, (col) => col.Width = Unit.FromMillimeter(10d));

            tbl2.AppendRow((Row row) =>
            {
                row.SetCellText(1, objektAdresse.Strasse2, false, true);
                row.SetCellText(2, MigraDocPrintTexte.MietgegenstandText2a, doAppendSpace: true);
                row.SetCellText(3, objektAdresse.Hausnummer, false, true, alignment: ParagraphAlignment.Left);
                // Each short value column gets a 10 mm starting width as soon as its cell is
                // filled, and the auto-sizing below treats it as Auto.
                tbl2.Columns[3].Width = Unit.FromMillimeter(10d);
                row.SetCellText(4, MigraDocPrintTexte.MietgegenstandText2b, doAppendSpace: true);
                row.SetCellText(5, objektAdresse.Stiege, false, true, alignment: ParagraphAlignment.Left);
                tbl2.Columns[5].Width = Unit.FromMillimeter(10d);
                row.SetCellText(6, MigraDocPrintTexte.MietgegenstandText2c, doAppendSpace: true);
                row.SetCellText(7, objektAdresse.Stock, false, true, alignment: ParagraphAlignment.Left);
                tbl2.Columns[7].Width = Unit.FromMillimeter(10d);
                row.SetCellText(8, MigraDocPrintTexte.MietgegenstandText2d, doAppendSpace: true);
                row.SetCellText(9, objektAdresse.Tuernummer, false, true, alignment: ParagraphAlignment.Left);
                tbl2.Columns[9].Width = Unit.FromMillimeter(10d);
            });

            // Labels are sized absolutely to their text, and Strasse2 in column 1 absorbs whatever
            // print width is left.
            new ColumnAttributesList()
                .Append(tbl2.Columns[0], SizeType.Auto)
                .Append(tbl2.Columns[1], SizeType.Fill, approxCharPerLine: 1)
                .Append(tbl2.Columns[2], SizeType.Absolute)
                .Append(tbl2.Columns[3], SizeType.Auto)
                .Append(tbl2.Columns[4], SizeType.Absolute)
                .Append(tbl2.Columns[5], SizeType.Auto)
                .Append(tbl2.Columns[6], SizeType.Absolute)
                .Append(tbl2.Columns[7], SizeType.Auto)
                .Append(tbl2.Columns[8], SizeType.Absolute)
                .Append(tbl2.Columns[9], SizeType.Auto)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

            return this;
        }

        /// <summary>
        /// Builds a header row and one heating row. topbeschreibung is dereferenced without a null
        /// check, so it must not be null.
        /// </summary>
        private PrintVertrag AppendMietgegenstandHeizung(IReadOnlyTopHeizungUndWarmwasser topbeschreibung)
        {
            Section sec = Document.LastSection;
            Table tbl = MigraDocHelperFunctions.CreateTable(sec, 4, 2, Unit.FromMillimeter(3))
                .WithColumn(0, (col) => col.Width = NumberingColumnWidth)
                .WithColumn(1, (col) => col.Width = Unit.FromMillimeter(10d));

            tbl.WithRow(0, (row) =>
            {
                row.SetCellText(1, "Weitere Ausstattung:");
                // MergeRight = 2 joins cell 1 with the two cells to its right, so the header spans
                // columns 1 to 3.
                row.Cells[1].MergeRight = 2;
            });

            // Table indexing is [row, column], so this targets row 1, column 1. A heating type
            // that does not apply is printed struck through rather than left out. With
            // Zentralheizung true and Etagenheizung false, the cell reads "Zentralheizung /
            // Etagenheizung / " with only the second word crossed out. The trailing " / " leads
            // into the third option, which columns 2 and 3 then form from the free-text Heizung
            // value followed by "heizung;".
            MigraDocHelperFunctions.SetText(tbl[1, 1],
                new Style[]
                {
                    topbeschreibung.Zentralheizung ? Styles.Text : Styles.StrikeThroughText,
                    Styles.Text,
                    topbeschreibung.Etagenheizung ? Styles.Text : Styles.StrikeThroughText,
                    Styles.Text,
                },
                new string[] { "Zentralheizung", " / ", "Etagenheizung", " / " },
                true, false, ParagraphAlignment.Left, Styles.Text);

            tbl.Rows[1].SetCellText(2, topbeschreibung.Heizung, false, true);
            tbl.Rows[1].SetCellText(3, "heizung;", doAppendSpace: true);
            
            new ColumnAttributesList()
                .Append(tbl.Columns[0], SizeType.Auto)
                .Append(tbl.Columns[1], SizeType.Absolute)
                .Append(tbl.Columns[2], SizeType.Fill, approxCharPerLine: 1)
                .Append(tbl.Columns[3], SizeType.Absolute)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

            return this;
        }

        /// <summary>
        /// Writes a hot-water line, then a checklist of co-rented heating devices with a checked or
        /// unchecked box per device.
        /// </summary>
        private PrintVertrag AppendMietgegenstandWarmwasser(IReadOnlyTopHeizungUndWarmwasser topbeschreibung)
        {
            Section sec = Document.LastSection;
            // The table starts with no columns, and these calls append them one by one. The
            // zero-width third column receives its real width from the Fill sizing below.
            Table tbl = MigraDocHelperFunctions.CreateTable(sec, 0, 0, Unit.FromMillimeter(3))
                .AppendColumn(NumberingColumnWidth)
                .AppendColumn(Unit.FromMillimeter(10d))
                .AppendColumn(Unit.Zero);

            tbl.AddRow((Row row) =>
            {
                row.SetCellText(1, "Warmwasseraufbereitung mit Anschlüssen in", true);
                row.SetCellText(2, topbeschreibung.Warmwasser, false, true);
            });

            new ColumnAttributesList()
                .Append(tbl.Columns[0], SizeType.Auto)
                .Append(tbl.Columns[1], SizeType.Absolute)
                .Append(tbl.Columns[2], SizeType.Fill, approxCharPerLine: 1)
                .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

            {
                var tbl2 = MigraDocHelperFunctions.CreateTable(sec, 3, 0, Unit.FromMillimeter(1))
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

                Font checkBoxFont = new Font("Arial Unicode MS", 10);
                // Three non-breaking spaces indent each box glyph. The box glyphs are drawn with
                // checkBoxFont instead of the text style's font.
                string cbChecked = new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3) + '☒'.ToString(CultureInfo.CurrentCulture);
                string cbUnchecked = new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3) + '☐'.ToString(CultureInfo.CurrentCulture);
                // check and rowText are parallel arrays, where index i pairs a box state with its
                // label. The loop stops at the shorter of the two lengths.
                var check = new string[]
                {
                    topbeschreibung.MitvermieteteHeiztherme ? cbChecked : cbUnchecked,
                    topbeschreibung.MitvermieteterWarmwasserboiler ? cbChecked : cbUnchecked,
                    topbeschreibung.MitvermietetesSonstigesWaermebereitungsgeraet ? cbChecked : cbUnchecked
                };

                var rowText = new string[]
                {
                    " mitvermietete Heiztherme",    
                    " mitvermieteter Warmwasserboiler",    
                    " sonstiges mitvermietetes Wärmebereitungsgerät:"
                };

                tbl2.AddRow((Row row) => row.SetCellText(1, "Bitte zutreffendes ankreuzen:", doAppendSpace: true));
                Unit minW = Unit.Zero;
                for (int i = 0; i < check.Length && i < rowText.Length; ++i)
                {
                    // The lambda reads the shared loop variable i and updates minW, which is used
                    // right after the loop. It therefore has to run during AddRow, not later.
                    tbl2.AddRow((Row row) =>
                    {
                        row[1].AddParagraph(Styles.Text, (Paragraph par) =>
                        {
                            par.AddFormattedText(check[i], checkBoxFont);
                            par.AddFormattedText(Styles.Text, rowText[i]);
                        });
                        // The row width is the box width plus a 5 mm gap plus the label width, and
                        // minW keeps the largest value. For example, rows measuring 40, 55 and 70
                        // mm give column 1 a width of 70 mm.
                        Unit w = Utilities.MigraDoc.Utils.GetTextWidth(checkBoxFont, check[i])
                            + Unit.FromMillimeter(5)
                            + sec.Document.GetTextWidth(Styles.Text.Font, rowText[i]);
                        if (minW < w)
                            minW = w;
                    });
                }
                // Setting column 1 to the widest checklist row keeps every label on one line. The
                // Absolute sizing below then holds that width.
                tbl2.Columns[1].Width = minW;
          
                // Only the last row, the "sonstiges" option, gets the free-text device description
                // in column 2.
                tbl2.WithLastRow((row) => row.SetCellText(2, topbeschreibung.MitvermietetesSonstigesWaermebereitungsgeraetText, false, true));

                new ColumnAttributesList()
                  .Append(tbl2.Columns[0], SizeType.Auto)
                  .Append(tbl2.Columns[1], SizeType.Absolute)
                  .Append(tbl2.Columns[2], SizeType.Fill, approxCharPerLine: 1)
                  .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());
            }

            return this;
        }
    }
}
