/*
 * Builds the operating-cost part of the contract PDF with MigraDoc. After the shared styles are
 * set, one new section gets a heading and an intro, then a seven-item dash list whose last item
 * has bullet sub-items, then a run of rows added through AddTabledRows with item texts and values
 * from the rent-share and insurance fields. Every row writes only into cell 1, and its text comes
 * from GetText lookups with fixed keys or keys built from the loop number. Indents and tab stops
 * are all multiples of one indent unit, so changing that unit moves the whole layout together.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Collections.Immutable;
using Utilities;
using Utilities.MigraDoc;
using Paragraph = MigraDocCore.DocumentObjectModel.Paragraph;

namespace Cylanor
{
    /// <summary>
    /// Stellt die Schnittstelle zu MigraDoc und PdfSharp bereit
    /// </summary>
    public sealed partial class PrintVertrag
    {
        #region Major Creation Methods

        /// <summary>
        /// Erzeugt ein PDF-Dokument aus dem Vertrag
        /// </summary>
        private void createDocument2(bool drucken)
        {
            // Runs first so that the styles named below (Styles.Header, Styles.Text,
            // Styles.InputText) are set up before any paragraph uses them; the two row heights
            // come from sizeData.
            DocumentStyles.SetStyles(Styles, sizeData.ZeilenHöhe, sizeData.ZeilenHöheStaffelmietzins);

            // Cloned so that widening the margin affects only this section and leaves the
            // document's default page setup unchanged.
            PageSetup ps = Document.DefaultPageSetup.Clone();
            Unit indent = GetSizePicaLike("11mm");
            // Moves the left margin right by half the indent unit, for example by 5.5 mm if
            // GetSizePicaLike gives back 11 mm as is; the Unit values go through float for the
            // arithmetic.
            ps.LeftMargin = (Unit)((float)ps.LeftMargin + (float)indent / 2);

            Section s = Document.AddSection();
            s.PageSetup = ps;

            s.AddParagraph(GetText("Betriebskostenanteil2", ""), Styles.Header.Name);
            s.AddParagraph(GetText("Betriebskostenanteil2Wobei", ""));

            // The row lambdas below capture these local copies of the fields.
            var versicherungen = this.versicherungen;
            var mietzinsanteile = this.mietzinsanteile;
            s.AddParagraph();

            // Each of items 1 to 7 gets its own row, with text keys Betriebskosten2_1_1 through
            // Betriebskosten2_1_7.
            for (int i = 1; i <= 7; i++)
            {
                s.AddTabledRows(row => {
                    row[1].AddParagraph(Styles.Text, par => {
                        // The first tab, the dash and the second tab put the dash in front of the
                        // item text, which lines up on the tab stop at one indent unit set below.
                        par.AddFormattedText(Styles.Text, "\t-\t" + GetText("Betriebskosten2_1_" + i, ""));
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        par.Format.AddTabStop(indent);
                        par.SetIndent((Unit)((float)indent * 2), (Unit)((float)indent * 2));
                    });
                    // Only item 7 has nested bullet lines, one level deeper: tab stop at two
                    // indent units and both indents at three units.
                    if (i == 7)
                    {
                        row[1].AddParagraph(Styles.Text, par => {
                            par.AddFormattedText(Styles.Text, "\t");
                            par.AddCharacter(SymbolName.Bullet);
                            par.AddFormattedText(Styles.Text, "\t" + GetText("Betriebskosten2_1_7_1", ""));
                            par.Format.Alignment = ParagraphAlignment.Justify;
                            par.Format.AddTabStop((Unit)((float)indent * 2));
                            par.SetIndent((Unit)((float)indent * 3), (Unit)((float)indent * 3));
                        });
                        row[1].AddParagraph(Styles.Text, par => {
                            par.AddFormattedText(Styles.Text, "\t");
                            par.AddCharacter(SymbolName.Bullet);
                            par.AddFormattedText(Styles.Text, "\t" + GetText("Betriebskosten2_1_7_2", ""));
                            par.Format.Alignment = ParagraphAlignment.Justify;
                            par.Format.AddTabStop((Unit)((float)indent * 2));
                            par.SetIndent((Unit)((float)indent * 3), (Unit)((float)indent * 3));
                        });
                        // The third bullet, which adds the other-insurance text as an input field,
                        // appears only when that text is not null, empty or whitespace; otherwise
                        // item 7 has just two bullets.
                        if (!string.IsNullOrWhiteSpace(versicherungen.SonstigeVersicherungen))
                        {
                            row[1].AddParagraph(Styles.Text, par => {
                                par.AddFormattedText(Styles.Text, "\t");
                                par.AddCharacter(SymbolName.Bullet);
                                par.AddFormattedText(Styles.Text, "\t" + GetText("Betriebskosten2_1_7_3", ""));
                                par.AddFormattedTextInput(Styles.InputText, versicherungen.SonstigeVersicherungen, 60, ParagraphAlignment.Left);
                                par.Format.Alignment = ParagraphAlignment.Justify;
                                par.Format.AddTabStop((Unit)((float)indent * 2));
                                par.SetIndent((Unit)((float)indent * 3), (Unit)((float)indent * 3));
                            });
                        }
                    }
                });
            }
            // From here on, text rows pass one indent unit for both indent arguments, and value
            // rows set LeftIndent to the same unit, so the values line up under their text.
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, "\t" + GetText("Betriebskosten2_2", ""));
                par.Format.Alignment = ParagraphAlignment.Justify;
                par.SetIndent(indent, indent);
            }));
            s.AddTabledRows(row => row.WithCell(1, cell => {
                cell.SetCellText(mietzinsanteile.Verwaltungskosten1);
                cell.Format.LeftIndent = indent;
            }));
            s.AddTabledRows(row => row.WithCell(1, cell => {
                cell.SetCellText(mietzinsanteile.Verwaltungskosten2);
                cell.Format.LeftIndent = indent;
            }));
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, "\t" + GetText("Betriebskosten2_3", ""));
                par.Format.Alignment = ParagraphAlignment.Justify;
                par.SetIndent(indent, indent);
            }));
            s.AddTabledRows(row => row.WithCell(1, cell => {
                cell.SetCellText(mietzinsanteile.Aufwendungen1);
                cell.Format.LeftIndent = indent;
            }));
            s.AddTabledRows(row => row.WithCell(1, cell => {
                cell.SetCellText(mietzinsanteile.Aufwendungen2);
                cell.Format.LeftIndent = indent;
            }));
            s.AddTabledRows(row => row.WithCell(1, cell => {
                cell.SetCellText(mietzinsanteile.Aufwendungen3);
                cell.Format.LeftIndent = indent;
            }));
            // The b) and c) labels are written into the text itself rather than taken from the
            // loop numbering.
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, "b)\t" + GetText("Betriebskosten2_4", ""));
                par.Format.Alignment = ParagraphAlignment.Justify;
                par.SetIndent(indent, indent);
            }));
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, "c)\t" + GetText("Betriebskosten2_5", ""));
                par.Format.Alignment = ParagraphAlignment.Justify;
                par.SetIndent(indent, indent);
            }));
            // The text rows from here on set no indent or tab, so they start at the left edge of
            // the cell.
            var btAntText1 = GetText("BetriebskostenantTeil2Text1", "");
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, btAntText1);
                par.Format.Alignment = ParagraphAlignment.Justify;
            }));
            s.AddTabledRows(row => row[1].AddParagraph(Styles.Text, par => {
                par.AddFormattedText(Styles.Text, GetText("BetriebskostenanteilText2", ""));
                par.Format.Alignment = ParagraphAlignment.Justify;
            }));
            // The two split values end the section and are written with SetCellText without any
            // indent setting.
            s.AddTabledRows(row => row.SetCellText(1, mietzinsanteile.Aufteilung1));
            s.AddTabledRows(row => row.SetCellText(1, mietzinsanteile.Aufteilung2));
        }
        #endregion
    }
}
