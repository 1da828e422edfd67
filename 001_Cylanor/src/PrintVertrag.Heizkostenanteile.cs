/*
 * Appends the heating and cooling cost clause of a rental contract to the document's last section
 * as a run of separate tables. Each table has a fixed-width first column, which holds the clause
 * number only in the first table, and a second column for the text. Each table is then sized
 * against the section's print area width. Values come from the IReadOnlyMietzinsanteile argument,
 * and a missing nullable number renders as an empty input field. The method returns the same
 * instance so calls can be chained.
 */
#region

using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDoc.RtfRendering;
using Utilities;
using Utilities.MigraDoc;

#endregion

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Fügt dem Vertrag die Regelungen zu den Heiz- und Kühlkostenanteilen hinzu.
        /// </summary>
        /// <returns>Gibt diese Instanz zurück.</returns>
        public PrintVertrag AppendHeizkostenanteile(IReadOnlyMietzinsanteile mietzinsanteile)
        {
            // The check runs before anything is added, so a null argument leaves the document
            // unchanged instead of holding a half-written clause.
            if (mietzinsanteile == null)
                throw new ArgumentNullException(nameof(mietzinsanteile));

            // Every table below is appended to this same section in order, so the clause follows
            // whatever was added before it. The section's page setup also supplies the width used
            // by each sizing pass.
            var section = Document.LastSection;

            // Heizkosten ausweisen
            var table = MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            table.AddRow(row =>
            {
                // The numbering counter is advanced once for the whole clause; the returned value
                // is formatted with the current culture and followed by a period. Later tables
                // leave column 0 empty so their text lines up under this number.
                row.SetCellText(0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".");
                // The text is looked up through GetText by the property name, whereas most later
                // rows read MigraDocPrintTexte properties directly.
                row.SetCellText(1, Tab(GetText(nameof(MigraDocPrintTexte.HeizkostenanteileText1))),
                    false, false, ParagraphAlignment.Justify);
            });
            // Column 0 is marked Fixed and column 1 Total, and the pass sizes both against the
            // print area width. The same pattern follows every two-column table in this method.
            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Heizkostenanteile angeben
            table = MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            // AddRows is given a single row builder here; column 0 is never filled, so the
            // paragraph continues the numbered clause without a new number.
            table.AddRows(row =>
                {
                    row.SetCellText(1, Tab(GetText(nameof(MigraDocPrintTexte.HeizkostenanteileText2))),
                       false, false, ParagraphAlignment.Justify,
                       par =>
                       {
                           par.SetIndent();
                       }
                    );
                })
                ;
            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // This table's two rows mix fixed text with input fields for the heating and cooling
            // shares, each given both as a percentage and as a euro amount.
            table = MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            table.AddRow(row =>
                {
                    row[1].AddParagraph(Styles.Text, par =>
                        {
                            par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText2_1));
                            // The "0.00##" format gives two to four decimals: 12.5 becomes "12.50"
                            // and 3.14159 becomes "3.1416", with the current culture's decimal
                            // separator. A null value yields "", so the input field is printed
                            // blank.
                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.HeizkostenanteilProzent, "0.00##", CultureInfo.CurrentCulture, ""), 5);
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.HeizkostenanteileText2_2);
                            // The "#,##0.00" format adds group separators and exactly two
                            // decimals: 1234.5 becomes "1,234.50" in an English culture and
                            // "1.234,50" in German.
                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.HeizkostenanteilEuro, "#,##0.00", CultureInfo.CurrentCulture, ""), 10);
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.HeizkostenanteileText2_3);
                            par.SetIndent();
                            par.Format.Alignment = ParagraphAlignment.Justify;
                        });
                });
            table.AddRow(row =>
                {
                    row[1].AddParagraph(Styles.Text, par =>
                        {
                            par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText3_1));
                            // Cooling repeats the heating row's layout and formats so both lines
                            // read the same way.
                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.KuehlkostenanteilProzent, "0.00##", CultureInfo.CurrentCulture, ""), 5);
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.HeizkostenanteileText3_2);
                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.KuehlkostenanteilEuro, "#,##0.00", CultureInfo.CurrentCulture, ""), 10);
                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.HeizkostenanteileText3_3);
                            par.SetIndent();
                            par.Format.Alignment = ParagraphAlignment.Justify;
                        });
                });
            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Nebenkostenregelungen über den Heizkostenanteil hinausgehend
            if (MietvertragArt == MV_Angemessen && (Anwendungsbereich != Anwendungsbereich.Vollanwendungsbereich))
            {
                // This block is written only when the contract kind equals MV_Angemessen and the
                // application area is anything other than Vollanwendungsbereich.
                table = MigraDocHelperFunctions.CreateTable(section, 2)
                    .WithColumn(0, col => col.Width = NumberingColumnWidth)
                    .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
                table.AddRow(row =>
                {
                    // The key here is a string literal rather than nameof, so renaming the
                    // matching text property would not update this lookup.
                    row.SetCellText(1, Tab(GetText("HeizkostenanteileText2a")),
                       false, false, ParagraphAlignment.Justify,
                       par => par.SetIndent()
                    );
                });
                table.AddRow(row =>
                {
                    // The special-rule text is prefixed with a raw tab character instead of going
                    // through Tab. If the value is null, the concatenation still yields the tab
                    // alone, so an empty row is printed.
                    row.SetCellText(1, "\t" + mietzinsanteile.HeizkostenanteilSonderregelung, false, true, ParagraphAlignment.Left,
                       par => par.SetIndent()
                    );
                })
                ;
                new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                    .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());
            }

            table = MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            table.AddRow(row =>
            {
                // This paragraph comes between the conditional block and the table of percentages,
                // so it appears in both branches.
                row.SetCellText(1, Tab(MigraDocPrintTexte.HeizkostenanteileText3),
                    false, false, ParagraphAlignment.Justify,
                    par => par.SetIndent())
                    ;
            });
            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Six columns: the number, the text, the heating percentage, a "% /" label, the hot
            // water percentage and a "%." label. Only the first two get starting widths here; the
            // others are left to the sizing pass below.
            table = MigraDocHelperFunctions.CreateTable(section, 6)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            table.AddRow(row =>
                {
                    // Heizkostenanteile
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        // These rows pass explicit indent values instead of the parameterless
                        // SetIndent used elsewhere.
                        par.SetIndent(Unit.FromMillimeter(7), Unit.FromMillimeter(3.5));
                        par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText4));
                    });
                    row.SetCellText(2, NullableUtils.ToString(mietzinsanteile.Heizkosten, "0.00##", CultureInfo.CurrentCulture, ""), true, true, ParagraphAlignment.Right);
                    row.SetCellText(3, "% /", true, false);
                    row.SetCellText(4, NullableUtils.ToString(mietzinsanteile.Warmwasserkosten, "0.00##", CultureInfo.CurrentCulture, ""), true, true, ParagraphAlignment.Right);
                    row.SetCellText(5, "%.", true, false);
                    // Bottom alignment keeps the numbers and their labels level with the last line
                    // of the text in column 1 when that text wraps.
                    row.WithCell(2, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                    row.WithCell(3, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                    row.WithCell(4, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                    row.WithCell(5, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                });
            // Columns 2 and 3 stay empty in these rows, so each single value sits in column 4
            // under the hot water percentage of the first row.
            table.AddRows(
                    row =>
                    {
                        // Heizung und Warmwasser verbrauchsabhängig
                        row.Cells[1].AddParagraph(Styles.Text, par =>
                        {
                            par.Format.Alignment = ParagraphAlignment.Justify;
                            par.SetIndent(Unit.FromMillimeter(7), Unit.FromMillimeter(3.5));
                            par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText5a));
                        });
                        row.SetCellText(4, NullableUtils.ToString(mietzinsanteile.HeizungUndWarmwasserVerbrauchsabhaengig, "0.00##", CultureInfo.CurrentCulture, ""), true, true, ParagraphAlignment.Right);
                        row.SetCellText(5, "%.", true, false);
                        row.WithCell(4, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                        row.WithCell(5, cell => cell.VerticalAlignment = VerticalAlignment.Bottom);
                    },
                    row =>
                    {
                        // This row repeats the layout of the previous one but sets each cell
                        // through chained WithCell calls.
                        row
                            .WithCell(1, cell => cell.AddParagraph(Styles.Text, par =>
                            {
                                par.Format.Alignment = ParagraphAlignment.Justify;
                                par.SetIndent(Unit.FromMillimeter(7), Unit.FromMillimeter(3.5));
                                par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText5b));
                            }))
                            .WithCell(4, cell =>
                            {
                                cell.SetCellText(NullableUtils.ToString(mietzinsanteile.KuehlungVerbrauchsabhaengig, "0.00##", CultureInfo.CurrentCulture, ""), true, true, ParagraphAlignment.Right);
                                cell.VerticalAlignment = VerticalAlignment.Bottom;
                            })
                            .WithCell(5, cell =>
                            {
                                cell.SetCellText("%.", true, false);
                                cell.VerticalAlignment = VerticalAlignment.Bottom;
                            })
                            ;
                    }
                );

            // Column 1 is the only Total column, and columns 2 to 5 use SizeType.Auto. The two
            // value columns are the only ones given 1.5 cm in the first unit argument.
            new ColumnAttributesList()
                    .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                    .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                    .Append(table.Columns[2], Unit.FromCentimeter(1.5), Unit.FromCentimeter(0), SizeType.Auto, 1)
                    .Append(table.Columns[3], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Auto, 1)
                    .Append(table.Columns[4], Unit.FromCentimeter(1.5), Unit.FromCentimeter(0), SizeType.Auto, 1)
                    .Append(table.Columns[5], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Auto, 1)
                    .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            table = MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
            table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.SetIndent(Unit.FromMillimeter(7), Unit.FromMillimeter(3.5));
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText6a));
                        // The 6b segment is always printed, but in strike-through style when
                        // NachNutzflaeche is false. The floor-area basis is therefore crossed out
                        // rather than left out of the contract.
                        par.AddFormattedText(mietzinsanteile.NachNutzflaeche ? Styles.Text : Styles.StrikeThroughText,
                            Tab(MigraDocPrintTexte.HeizkostenanteileText6b));
                        par.AddFormattedText(Styles.Text, Tab(MigraDocPrintTexte.HeizkostenanteileText6c));
                        // This value is passed to the input field as it is, without the numeric
                        // formatting used for the percentages above.
                        par.AddFormattedTextInput(Styles.InputText, mietzinsanteile.NichtVerbrauchsabhaengigerAnteil, 20);
                    });
                });
            table.AddRow(row =>
                {
                    // Texts 7 and 8 are joined with a space into one justified paragraph.
                    row.SetCellText(1, Tab(MigraDocPrintTexte.HeizkostenanteileText7 + " " + MigraDocPrintTexte.HeizkostenanteileText8),
                       false, false, ParagraphAlignment.Justify,
                       par => par.SetIndent())
                       ;
                });

            new ColumnAttributesList()
                .Append(table.Columns[0], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Fixed, 1)
                .Append(table.Columns[1], Unit.FromCentimeter(0), Unit.FromCentimeter(0), SizeType.Total, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Returning the instance lets callers chain further Append calls on the same contract.
            return this;
        }
    }
}
