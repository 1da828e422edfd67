/*
 * Appends two rent passages of a contract to the last section of the document held by
 * PrintVertrag. AppendMietzinsBefristet adds a five-column calculation table, but only for a
 * fixed-term contract: the base rent without a term limit, a deduction, a ruled line, the
 * resulting rent, then closing text. AppendMietzinsRichtwert adds a numbered explanatory table,
 * one small table per location surcharge, and a closing table. Both methods return the same
 * instance so calls can be chained, and the order of calls decides where the tables appear. Each
 * table sizes its columns last, against the print area width of the last section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Utilities.MigraDoc;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Throws when befristeterMietzins is null, even if the contract is not fixed-term, because
        /// that check runs before IstBefristet is read.
        /// </summary>
        public PrintVertrag AppendMietzinsBefristet(IReadOnlyBefristeterMietzins befristeterMietzins, IReadOnlyVertragsdauer vertragsdauer)
        {
            if (befristeterMietzins == null)
            {
                throw new ArgumentNullException(nameof(befristeterMietzins));
            }
            // An open-ended contract leaves the document unchanged and still returns this, so a
            // chain of calls continues.
            if (!vertragsdauer.IstBefristet)
            {
                return this;
            }

            // Every table here is added to whatever section is currently last, so sections added
            // later are not affected.
            var lastSection = Document.LastSection;

            // Columns as used below: 0 numbering, 1 label text, 2 the currency label, 3 the
            // amount, 4 a spacer.
            var table = MigraDocHelperFunctions.CreateTable(lastSection, 5, 0,
                borders: Unit.FromMillimeter(1.5),
                physicalAttributes: null)
                .WithColumn(0, (Column col) => { col.Width = NumberingColumnWidth; })
                .WithColumn(1, (Column col) => { col.Width = Unit.FromMillimeter(10); })
                ;
            Action<Paragraph> getNumbering;
            // Category D gets plain numbering from AddNumbering(…, 1, 1). Every other type gets
            // AddNumbering(…, 1, 0) plus a non-breaking-space "a)" suffix, and column 0 is widened
            // by 3 mm to make room for that suffix.
            if (MietvertragArt == MV_KategorieD)
            {
                getNumbering = (Paragraph parNr) => { AddNumbering(parNr, 1, 1); };
            }
            else
            {
                table.Columns[0].Width += Unit.FromMillimeter(3);
                getNumbering = (Paragraph parNr) => { AddNumbering(parNr, 1, 0); parNr.AddText("\u00A0a)"); };
            }
            table.AddRow((row) =>
            {
                // The numbering delegate chosen above fills the paragraph in the first cell, so
                // only this first row carries a number.
                row.Cells[0].AddParagraph(string.Empty, getNumbering);
                // Merging three cells to the right makes the intro text span columns 1 to 4
                // instead of sharing the row with the amount columns.
                row.Cells[1].MergeRight = 3;
                row.Cells[1].AddParagraph(Styles.Text,
                (par) => { par.AddFormattedText(Styles.Text, MigraDocPrintTexte.BefristungText1); }
                );
            }
            );
            table.AddRow((row) =>
            {
                // A 3 mm tab stop followed by a tab indents each calculation label against the
                // intro text above it.
                row.Cells[1].AddParagraph(Styles.Text,
                (par) => { par.Format.AddTabStop(Unit.FromMillimeter(3)); par.AddTab(); par.AddFormattedText(Styles.Text, "Hauptmietzins ohne Befristung"); }
                );
                var value = befristeterMietzins.HauptmietzinsUnbefristet;
                row.SetCellText(2, "Euro", true, false, ParagraphAlignment.Right);
                // The "#,##0.00" pattern prints two decimals with digit grouping, so 1234.5
                // appears as 1,234.50 with the separators of the formatting culture.
                row.SetCellText(3, ToString(value, "#,##0.00"), false, true, ParagraphAlignment.Right);
            }
            );
            table.AddRow((row) =>
            {
                row.Cells[1].AddParagraph(Styles.Text,
                (par) => { par.Format.AddTabStop(Unit.FromMillimeter(3)); par.AddTab(); par.AddFormattedText(Styles.Text, $"{Utilities.MigraDoc.Utils.NON_BREAKING_MINUS} 25% Befristungsabschlag"); }
                );
                // The label names 25%, but the printed amount is HauptmietzinsAbschlag taken from
                // the object as given; nothing is calculated in this method.
                var value = befristeterMietzins.HauptmietzinsAbschlag;
                row.SetCellText(2, $"{Utilities.MigraDoc.Utils.NON_BREAKING_MINUS} Euro", true, false, ParagraphAlignment.Right);
                row.SetCellText(3, ToString(value, "#,##0.00"), false, true, ParagraphAlignment.Right);
            }
            );
            table.AddRow((row) =>
            {
                // This row holds no text. Its bottom borders under columns 2 and 3, with an exact
                // 1 mm height, draw the sum line beneath the deduction.
                row.Cells[2].Borders.Bottom.Visible = true;
                row.Cells[2].Borders.Bottom.Style = MigraDocCore.DocumentObjectModel.BorderStyle.Single;
                row.Cells[3].Borders.Bottom.Visible = true;
                row.Cells[3].Borders.Bottom.Style = MigraDocCore.DocumentObjectModel.BorderStyle.Single;

                row.Height = Unit.FromMillimeter(1);
                row.HeightRule = RowHeightRule.Exactly;
            }
            );

            table.AddRow((row) =>
            {
                row.Cells[1].AddParagraph(Styles.Text,
                (par) => { par.Format.AddTabStop(Unit.FromMillimeter(3)); par.AddTab(); par.AddFormattedText(Styles.Text, "Hauptmietzins im Befristungszeitraum"); }
                );
                var value = befristeterMietzins.HauptmietzinsBefristet;
                row.SetCellText(2, "Euro", true, false, ParagraphAlignment.Right);
                row.SetCellText(3, ToString(value, "#,##0.00"), false, true, ParagraphAlignment.Right);

                // The extra top padding keeps the result row from touching the sum line just above
                // it.
                row.TopPadding = Unit.FromMillimeter(1);
            }
            );

            // An empty row adds vertical space before the closing text.
            table.AddRow();
            // As in the first row, the closing text merges across columns 1 to 4.
            table.AddRow((row) =>
            {
                row.Cells[1].MergeRight = 3;
                row.Cells[1].AddParagraph(Styles.Text,
                (par) => { par.AddFormattedText(Styles.Text, MigraDocPrintTexte.BefristungText2); }
                );
            }
            );

            // The amount and spacer columns get their widths here, before auto-sizing. Column 1 is
            // the only column marked Relative in the list that follows.
            table.Columns[3].Width = MietzinsInputWidth;
            table.Columns[4].Width = MietzinsSpacerWidth;
            (new ColumnAttributesList())
                .Append(table.Columns[0], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                .Append(table.Columns[1], 0.0f, 0.0f, SizeType.Relative)
                .Append(table.Columns[2], 0.0f, 0.0f, SizeType.Base)
                .Append(table.Columns[3], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                .Append(table.Columns[4], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                .AutoSizeColumns(lastSection.PageSetup.GetPrintAreaWidth());

            return this;
        }
        /// <summary>
        /// Unlike the fixed-term method, this one always adds its tables and has no condition that
        /// would skip them.
        /// </summary>
        public PrintVertrag AppendMietzinsRichtwert(IReadOnlyLage lage)
        {
            if (lage == null)
            {
                throw new ArgumentNullException(nameof(lage));
            }
            var lastSection = Document.LastSection;

            var table = MigraDocHelperFunctions.CreateTable(lastSection, 2, 0,
                borders: Unit.FromMillimeter(1.5),
                physicalAttributes: null)
                .WithColumn(0, (Column col) => { col.Width = NumberingColumnWidth; })
                ;
            // The first row is numbered and joins three text parts into one justified paragraph,
            // with only the middle part in bold.
            table
                .AddRow((row) => {
                    AddNumbering(row.Cells[0].AddParagraph(), 1, 1);
                    row.Cells[1].AddParagraph(Styles.Text,
                        (par) =>
                        {
                            par.Format.Alignment = ParagraphAlignment.Justify;
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.MietzinsRichtwertText1a);
                            par.AddFormattedText(Styles.BoldText, MigraDocPrintTexte.MietzinsRichtwertText1b);
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.MietzinsRichtwertText1c);
                        }
                    );
                }
                );
            // The second row leaves the numbering cell empty and puts two justified paragraphs in
            // the text column, so they line up under the numbered text.
            table.AddRow((row) =>
            {
                row.Cells[1].AddParagraph(Styles.Text,
                (par) =>
                {
                    par.Format.Alignment = ParagraphAlignment.Justify;
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.MietzinsRichtwertText2a);
                    par.AddFormattedText(Styles.BoldText, MigraDocPrintTexte.MietzinsRichtwertText2b);
                }
                );
                row.Cells[1].AddParagraph(Styles.Text,
                (par) =>
                {
                    par.Format.Alignment = ParagraphAlignment.Justify;
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.MietzinsRichtwertText3);
                }
                );
            }
            );
            (new ColumnAttributesList())
                .Append(table.Columns[0], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                .Append(table.Columns[1], 0.0f, 0.0f, SizeType.Relative)
                .AutoSizeColumns(lastSection.PageSetup.GetPrintAreaWidth());

            // There are eight label/value pairs. The key is the printed heading and the value is
            // the matching lage field, and they print in this array order.
            var zuschlaege = new[]
            {
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag1, lage.LageUndWohnumgebung),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag2, lage.AnbindungOeffentlicheVerkehrmittel),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag3, lage.VerkehrsguenstigeLage),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag4, lage.NaeheErholungsgebiet),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag5, lage.GuteInfrastruktur),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag6, lage.Bildungseinrichtungen),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag7, lage.MedizinischeVersorgungseinrichtungen),
                new KeyValuePair<string, string>(MigraDocPrintTexte.MietzinsRichtwertZuschlag8, lage.Weitere),
            };
            // Each surcharge gets its own three-column table with narrower 1 mm borders. Column 0
            // is widened by 2 mm beyond the numbering width, so the surcharge lines sit indented
            // from the body text.
            foreach (var zuschlag in zuschlaege)
            {
                var tableZuschlag = MigraDocHelperFunctions.CreateTable(lastSection, 3, 0,
                    borders: Unit.FromMillimeter(1),
                    physicalAttributes: null)
                    .WithColumn(0, (Column col) => { col.Width = NumberingColumnWidth + Unit.FromMillimeter(2); })
                    ;
                tableZuschlag.AddRow(
                    (row) =>
                    {
                        // The label goes in column 1 in bold and the lage value in column 2 in
                        // italics, while column 0 stays empty as an indent.
                        row.SetCellText(1, zuschlag.Key, true, bold: true);
                        row.SetCellText(2, zuschlag.Value, italic: true);
                    }
                    );
                (new ColumnAttributesList())
                    .Append(tableZuschlag.Columns[0], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                    .Append(tableZuschlag.Columns[1], 0.0f, 0.0f, SizeType.Base)
                    .Append(tableZuschlag.Columns[2], 0.0f, 0.0f, SizeType.Relative)
                    .AutoSizeColumns(lastSection.PageSetup.GetPrintAreaWidth());
            }
            // The closing table repeats the two-column layout of the first table, with an empty
            // numbering cell, so its text lines up with the numbered text above the surcharges.
            var tableSchluss = MigraDocHelperFunctions.CreateTable(lastSection, 2, 0,
                borders: Unit.FromMillimeter(1.5),
                physicalAttributes: null)
                .WithColumn(0, (Column col) => { col.Width = NumberingColumnWidth; })
                ;
            tableSchluss.AddRow(
                (row) =>
                {
                    row.Cells[1].AddParagraph(Styles.Text,
                    (par) =>
                    {
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.MietzinsRichtwertText4);
                    }
                    );
                }
                );
            (new ColumnAttributesList())
                .Append(tableSchluss.Columns[0], 0.0f, 0.0f, SizeType.AutomaticallyAdjusted)
                .Append(tableSchluss.Columns[1], 0.0f, 0.0f, SizeType.Relative)
                .AutoSizeColumns(lastSection.PageSetup.GetPrintAreaWidth());

            // Returns the same instance so further sections can be chained after the closing text.
            return this;
        }
    }
}
