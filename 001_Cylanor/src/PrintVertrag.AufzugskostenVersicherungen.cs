/*
 * Appends two clauses to the last section of Document: an elevator cost share clause and a block
 * of insurance clauses. Each method builds borderless MigraDoc tables, numbers its first row's
 * clause with IncNumbering, fills cells with fixed texts mixed with values from the read-only data
 * object, and then sizes the columns to the print area width through ColumnAttributesList. Both
 * methods return this so calls can be chained, and because both advance the shared numbering, the
 * order of the calls decides the clause numbers. The insurance clauses are left out entirely for
 * MV_Angemessen contracts outside the Vollanwendungsbereich.
 */
using LumenWorks.Framework.IO.Csv;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDoc.RtfRendering;
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using Utilities;
using Utilities.MigraDoc;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        #region Public Methods

        /// <summary>
        /// Writes the elevator cost clause as one table row: the clause number, then one justified
        /// paragraph that alternates fixed texts with three input fields for the distribution key,
        /// the percentage and the euro amount. Throws ArgumentNullException when the data is null,
        /// before anything is added to the document.
        /// </summary>
        public PrintVertrag AppendAufzugskostenanteil(IReadOnlyMietzinsanteile mietzinsanteile)
        {
            if (mietzinsanteile is null)
            {
                throw new ArgumentNullException(nameof(mietzinsanteile));
            }
            Section section = Document.LastSection;
            #region Table Aufzugskostenanteile
            Table table = MigraDocHelperFunctions.CreateTable(section, columnCount: 2, borders: 0, borderWidth: Unit.FromMillimeter(1.5d))

                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

            table
                .AddRow(row =>
                {
                    // The number from IncNumbering gets a trailing period, so 7 becomes "7.".
                    row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture) + ".");
                    row[1].AddParagraph(Styles.Text, par =>
                     {
                         par.AddFormattedText(Styles.Text, GetText("AufzugskostenanteilText1"));
                         par.AddFormattedTextInput(Styles.InputText, mietzinsanteile.AufzugskostenanteilVerteilungNach, width: 10);
                         par.AddFormattedText(Styles.Text, GetText("AufzugskostenanteilText2"));
                         // "0.00##" keeps two to four decimals, so 12.5 prints as "12.50" and
                         // 3.14159 as "3.1416", with the decimal separator taken from the current
                         // culture.
                         par.AddFormattedTextInput(Styles.InputText, mietzinsanteile.AufzugskostenanteilProzent.ToString("0.00##", CultureInfo.CurrentCulture), width: 6, alignment: ParagraphAlignment.Right);
                         par.AddFormattedText(Styles.Text, MigraDocPrintTexte.AufzugskostenanteilText3);
                         // "#,##0.00" groups thousands and fixes two decimals, so 1234.5 prints as
                         // "1,234.50" under en-US and "1.234,50" under de-DE.
                         par.AddFormattedTextInput(Styles.InputText, mietzinsanteile.AufzugskostenanteilEUR.ToString("#,##0.00", CultureInfo.CurrentCulture), width: 6, alignment: ParagraphAlignment.Right);
                         par.AddFormattedText(Styles.Text, GetText("AufzugskostenanteilText4"));
                         par.Format.Alignment = ParagraphAlignment.Justify;
                     });
                });

            // The number column is sized Auto and the text column takes whatever print width
            // remains.
            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                .Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());
            #endregion Table Aufzugskostenanteile
            return this;
        }

        /// <summary>
        /// Writes four tables: a numbered introduction with the covered risks and other insurances,
        /// the existing insurances with their annual premium, the tenant's consent checkboxes, and
        /// a closing text. Throws ArgumentNullException on null data.
        /// </summary>
        public PrintVertrag AppendVersicherungen(IReadOnlyVersicherungen versicherungen)
        {
            if (versicherungen is null)
            {
                throw new ArgumentNullException(nameof(versicherungen));
            }
            // Returning before IncNumbering is called leaves the clause counter unchanged, so the
            // next clause takes the number this one would have had.
            if ((MietvertragArt == MV_Angemessen) && (Anwendungsbereich != Anwendungsbereich.Vollanwendungsbereich))
            {
                return this;
            }
            Section section = Document.LastSection;

            #region Table Versicherungen1
            {
                Table table = MigraDocHelperFunctions.CreateTable(section, columnCount: 3, borders: 0, borderWidth: Unit.FromMillimeter(1.5d))

                    .WithColumn(0, col => col.Width = NumberingColumnWidth)
                    .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

                // BetriebskostenanteilNummer fills the {0} placeholder, and the text is then split
                // at Environment.NewLine so that each line becomes its own justified paragraph.
                string[] parTexts = Regex.Split(string.Format(CultureInfo.CurrentCulture, MigraDocPrintTexte.VersicherungText1, BetriebskostenanteilNummer), Environment.NewLine);

                table
                    .AddRow(row =>
                    {
                        row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture) + ".");

                        foreach (string text in parTexts)
                        {
                            row.Cells[1].AddParagraph(Styles.Text, par =>
                             {
                                 par.Format.Alignment = ParagraphAlignment.Justify;
                                 par.AddFormattedText(Styles.Text, text);
                             });
                        }

                        // The text cell spans column 2 as well, so the introduction uses the full
                        // width beside the number.
                        row.Cells[1].MergeRight = 1;
                    });
                // This row has no number. The styles array pairs one to one with the texts, so
                // Glasbruch and Sturmschäden are struck through when their flags are false, while
                // each separating ", " stays plain. Column 2 takes the free text for other
                // insurances.
                _ = table.AddRow(row =>
                {
                    MigraDocHelperFunctions.SetText(row[1], new[]
                    {
                        versicherungen.Glasbruch ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
                        versicherungen.Sturmschaeden ? Styles.Text : Styles.StrikeThroughText, Styles.Text
                    }, new[] { "Glasbruch", ", ", "Sturmschäden", ", " }, true, false, ParagraphAlignment.Left, Styles.Text);

                    row.SetCellText(2, versicherungen.SonstigeVersicherungen, alignLRJ: true);
                });

                // Here column 1 is Fixed and column 2 fills the remaining width, because the wide
                // free text sits in column 2.
                new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                    .Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.Fixed, 1d)
                    .Append(table.Columns[2], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());
            }
            #endregion Table Versicherungen1

            #region Table Versicherungen2
            {
                // An unnumbered table: a full-width text row, then a row with the existing
                // insurances, a label and the annual premium.
                Table table = MigraDocHelperFunctions.CreateTable(section, columnCount: 4, borders: 0, borderWidth: Unit.FromMillimeter(1.5d))
                    .WithColumn(0, col => col.Width = NumberingColumnWidth)
                    .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

                string parText = MigraDocPrintTexte.VersicherungText2;

                // For MV_Geschaeft and MV_Angemessen, every literal "Pkt. 4." in the text is
                // replaced by "Pkt. 3." before formatting. A text without that string passes
                // through unchanged.
                if ((MietvertragArt == MV_Geschaeft) || (MietvertragArt == MV_Angemessen))
                    parText = parText.Replace("Pkt. 4.", "Pkt. 3.");

                string[] parTexts = Regex.Split(string.Format(CultureInfo.CurrentCulture, parText, BetriebskostenanteilNummer), Environment.NewLine);

                _ = table.AddRow(row =>
                {
                    foreach (string text in parTexts)
                    {
                        _ = row.Cells[1].AddParagraph(Styles.Text, par =>
                        {
                            par.Format.Alignment = ParagraphAlignment.Justify;
                            _ = par.AddFormattedText(Styles.Text, text);
                        });
                    }
                    // Spans columns 1 through 3 so the paragraphs run across the whole row beside
                    // the empty number column.
                    row.Cells[1].MergeRight = 2;
                });
                _ = table.AddRow(row =>
                {
                    _ = row.SetCellText(1, versicherungen.BestehendeVersicherungen, alignLRJ: true);
                    _ = row.SetCellText(2, "Jahresprämie: EUR", true, alignLJ: true);
                    // The premium uses the same grouped two-decimal format as the elevator amount,
                    // so 850 prints as "850.00" under en-US.
                    _ = row.SetCellText(3, versicherungen.Jahrespraemie.ToString("#,##0.00", CultureInfo.CurrentCulture), alignLRJ: true);
                });
                // The premium column starts at 20 mm before the column sizing below runs.
                _ = (table.Columns[3].Width = Unit.FromMillimeter(20d));
                new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                    .Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                    .Append(table.Columns[2], Unit.Zero, Unit.Zero, SizeType.Fixed, 1d)
                    .Append(table.Columns[3], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            }
            #endregion Table Versicherungen2

            #region Table Versicherungen3
            {
                Table table = MigraDocHelperFunctions.CreateTable(section, columnCount: 3, borders: 0, borderWidth: Unit.FromMillimeter(1.5d))
                   .WithColumn(0, col => col.Width = NumberingColumnWidth)
                   .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

                // The checkbox glyphs get their own 14 pt font. Each is prefixed with a
                // non-breaking space so no line break falls between the box and the text before
                // it.
                Font font = new Font("Arial Unicode MS", size: Unit.FromPoint(14));
                string boxChecked = Utilities.MigraDoc.Utils.NON_BREAKING_SPACE + '☒'.ToString(CultureInfo.CurrentCulture);
                string boxUnchecked = Utilities.MigraDoc.Utils.NON_BREAKING_SPACE + '☐'.ToString(CultureInfo.CurrentCulture);

                // Column 0 stays empty. The refusal text sits left-aligned in column 1, the
                // consent text right-aligned in column 2, and both columns share the remaining
                // width.
                _ = table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.VersicherungText4a);
                        // Each box reads its own flag, so both boxes or neither can appear
                        // checked.
                        par.AddFormattedText(versicherungen.MieterStimmtNichtZu ? boxChecked : boxUnchecked, font);
                        par.Format.Alignment = ParagraphAlignment.Left;
                    });
                    row.Cells[1].Format.Alignment = ParagraphAlignment.Left;

                    row.Cells[2].AddParagraph(Styles.Text, par =>
                    {
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.VersicherungText4b);
                        par.AddFormattedText(versicherungen.MieterStimmtZu ? boxChecked : boxUnchecked, font);
                        par.Format.Alignment = ParagraphAlignment.Right;
                    });
                    row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                });

                new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                    .Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                    .Append(table.Columns[2], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());
            }
            #endregion Table Versicherungen3

            #region Table Versicherungen4
            {
                // Closing text: one row of justified paragraphs from VersicherungText5, with the
                // same "Pkt." rewrite and placeholder fill as the second table. No merge is set
                // because the table has only two columns.
                Table table = MigraDocHelperFunctions.CreateTable(section, columnCount: 2, borders: 0, borderWidth: Unit.FromMillimeter(1.5d))
                    .WithColumn(0, col => col.Width = NumberingColumnWidth)
                    .WithColumn(1, col => col.Width = Unit.FromMillimeter(10d));

                string parText = MigraDocPrintTexte.VersicherungText5;

                if ((MietvertragArt == MV_Geschaeft) || (MietvertragArt == MV_Angemessen))
                    parText = parText.Replace("Pkt. 4.", "Pkt. 3.");

                string[] parTexts = Regex.Split(string.Format(CultureInfo.CurrentCulture, parText, BetriebskostenanteilNummer), Environment.NewLine);

                _ = table.AddRow(row =>
                {
                    foreach (string text in parTexts)
                    {
                        _ = row.Cells[1].AddParagraph(Styles.Text, par =>
                        {
                            _ = par.Format.Alignment = ParagraphAlignment.Justify;
                            _ = par.AddFormattedText(Styles.Text, text);
                        });
                    }
                });

                new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Auto, 1d)
                    .Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.FillRemaining, 1d)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());
            }
            #endregion Table Versicherungen4

            return this;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Turns each literal two-character backslash-t sequence into a real tab character and maps
        /// null to an empty string, so "A\\tB" becomes "A", a tab, "B".
        /// </summary>
        private static string Tab(string text) => text?.Replace("\\t", "\t") ?? string.Empty;

        #endregion Private Methods
    }
}
