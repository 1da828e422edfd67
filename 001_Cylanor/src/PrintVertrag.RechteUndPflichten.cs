/*
 * Appends the clauses of a rental contract to the last section of a MigraDoc document: rent
 * paragraphs, maintenance and notice duties, use and tolerance duties, alterations and
 * restoration, subletting, and business-lease notification duties. Each method except the last
 * builds a two-column table, with a number in column 0 and justified text in column 1. The numbers
 * come from IncNumbering(1), which is called once per numbered row. The printed numbers therefore
 * depend on the order in which the caller chains these methods. Which clauses appear depends on
 * MietvertragArt and Anwendungsbereich. Every method returns this, so the calls can be chained
 * fluently.
 */
using System.Globalization;
using System.Linq;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

using Utilities;

using Utilities.MigraDoc;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Adds the numbered rent paragraphs without a heading row, so they continue whatever
        /// heading the caller placed before. printCovid19 adds one extra lettered paragraph that
        /// takes no number of its own.
        /// </summary>
        public PrintVertrag AppendMietzinsabsaetze (bool printCovid19)
        {
            // Rows go into the last section, so the caller must have created the section that
            // should hold these paragraphs before calling.
            var section = this.Document.LastSection;

            // Column 1 starts at only 10 mm. Its real width is set by the auto-sizing step at the
            // end of the method.
            var table =
                MigraDocHelperFunctions.CreateTable(section, 2, 0, Unit.FromMillimeter(1.5))
                .WithColumn(0, col => col.Width = PrintVertrag.NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10)
                );

            // Uses the text style's space-after as row padding, so numbered rows are spaced like
            // ordinary body paragraphs.
            table.BottomPadding = this.Styles.Text.ParagraphFormat.SpaceAfter;

            // The introductory paragraph is printed only for MV_Angemessen contracts whose
            // Anwendungsbereich is anything other than Vollanwendungsbereich. In every other case
            // the first numbered row is MietzinsAbsatz1.
            if (
                this.MietvertragArt == PrintVertrag.MV_Angemessen
                &&
                (this.Anwendungsbereich != global::Cylanor.Anwendungsbereich.Vollanwendungsbereich)
               )
            {
                // The looked-up text gets a fixed sentence appended, joined by a leading space. If
                // the lookup yields an empty string, the row shows only that sentence, starting
                // with a space.
                var mietzinsAbsatz0 = this.GetText("MietzinsAbsatz0", "");

                mietzinsAbsatz0 += " Liegen zwischen dem Eintritt der Fälligkeit eines etwaigen Fehlbetrages zu Lasten des Mieters un dem Abschluss des Mietvertrages nicht mehr als zwei Monate, so wird der Vermieter den Fehlbetrag nicht einheben.";

                Utilities.MigraDoc.Utils.AppendRows(
                    table,
                    row =>
                    {
                        // This row consumes a number, which shifts all following rent paragraphs
                        // up by one.
                        PrintVertragExtensions.SetCellText(row, 0, $"{ IncNumbering(1).ToString(CultureInfo.CurrentCulture) }.", isBold: false);
                        PrintVertragExtensions.SetCellText(row, 1, mietzinsAbsatz0, isBold: false, alignment: ParagraphAlignment.Justify);
                    }
                );
            }

            // Holds the number given to MietzinsAbsatz1 so the Covid paragraph can reuse it with a
            // letter suffix.
            var nrVorCovid = string.Empty;
            Utilities.MigraDoc.Utils.AppendRows(
                table,
                row =>
                {
                    // The Covid row reads nrVorCovid, so this delegate must run before that one.
                    // Otherwise the label would be just "a.".
                    nrVorCovid = IncNumbering(1).ToString(CultureInfo.CurrentCulture);
                    PrintVertragExtensions.SetCellText(row, 0, $"{ nrVorCovid }.", isBold: false);
                    PrintVertragExtensions.SetCellText(row, 1, MigraDocPrintTexte.MietzinsAbsatz1, isBold: false, alignment: ParagraphAlignment.Justify);
                }
            );

            // The Covid row calls no IncNumbering. Example: if MietzinsAbsatz1 is numbered 3, the
            // Covid row reads "3a." and MietzinsAbsatz2 becomes 4.
            if (printCovid19)
            {
                Utilities.MigraDoc.Utils.AppendRows(
                    table,
                    row =>
                    {
                        PrintVertragExtensions.SetCellText(row, 0, $"{ nrVorCovid }a.", isBold: false);
                        PrintVertragExtensions.SetCellText(row, 1, MigraDocPrintTexte.MietzinsAbsatzCovid, isBold: false, alignment: ParagraphAlignment.Justify);
                    }
                );
            }

            // MietzinsAbsatz2 and MietzinsAbsatz3 get consecutive numbers in delegate order.
            Utilities.MigraDoc.Utils.AppendRows(
                table,
                row =>
                {
                    PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                    PrintVertragExtensions.SetCellText(row, 1, MigraDocPrintTexte.MietzinsAbsatz2, isBold: false, alignment: ParagraphAlignment.Justify);
                },
                row =>
                {
                    PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                    PrintVertragExtensions.SetCellText(row, 1, MigraDocPrintTexte.MietzinsAbsatz3, isBold: false, alignment: ParagraphAlignment.Justify);
                }
            );

            // Column 0 is sized as Minimum and column 1 as ProportionalToRemainingSpace with
            // weight 1.0. Both are fitted against the print area width from the section's page
            // setup, which replaces the provisional widths set at creation.
            new ColumnAttributesList()
                .Append(table.Columns[0],                            width: Unit.Zero,                      sizeType: SizeType.Minimum,   sizeValue : 1.0)
                .Append(table.Columns[1],                            width: Unit.Zero,                      sizeType: SizeType.ProportionalToRemainingSpace,   sizeValue : 1.0)
                .AutoSizeColumns(                                    width: Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup)
                );

            // Returning the same instance lets the next Append call follow in one chain.
            return this;

        }

        /// <summary>
        /// Adds the maintenance heading and its numbered paragraphs. The wording depends on whether
        /// the contract is a business lease, an MV_Angemessen contract outside the full application
        /// range, or anything else.
        /// </summary>
        public PrintVertrag AppendWartung()
        {
            var isGeschaeft = this.MietvertragArt == PrintVertrag.MV_Geschaeft;
            // This is the same condition that gates the extra rent paragraph in
            // AppendMietzinsabsaetze. Here it switches to the reduced notice-duty wording.
            var isAngemessen= (this.MietvertragArt == PrintVertrag.MV_Angemessen) && !(this.Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich);

            var section = this.Document.LastSection;

            var table =
                MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn( 0, col => col.Width = PrintVertrag.NumberingColumnWidth )
                .WithColumn( 1, col => col.Width = Unit.FromMillimeter(10) )
            ;

            table.BottomPadding = this.Styles.Text.ParagraphFormat.SpaceAfter;

            // The literal title keeps an unformatted {0} placeholder and is passed to AddHeading
            // exactly as written.
            string title =                  isAngemessen 
                                          ? "§ {0} (Anzeigepflicht des Mieters)"
                                          : MigraDocPrintTexte.WartungUeberschrift;

            // The heading cell is merged one cell to the right so it spans both columns. KeepWith
            // = 1 keeps the heading on the same page as the first numbered row below it.
            Utilities.MigraDoc.Utils.AddRow
            (
                 table
               ,  row =>{ AddHeading( row[0].AddParagraph(), title, 1);     row[0].MergeRight = 1;      row.KeepWith = 1; }
            );
                                                                                    

            // Business leases list employees and customers as well. This phrase is inserted into
            // each of the five standard templates.
            var WartungText3persons =   isGeschaeft ? "insbesondere Mitbewohner, gebetene Gäste, Gehilfen, Angestellte, Kunden" : "insbesondere Mitbewohner, gebetene Gäste und Gehilfen";

            // In the isAngemessen case there is one fixed sentence and one numbered row. Otherwise
            // there are five templates, each formatted with the persons phrase. A template
            // containing a placeholder index above {0} would make string.Format throw a
            // FormatException.
            var WartungTexts =            isAngemessen

                                        ? new string[] 
                                          { 
                                              "Wird die Behebung von ernsten Schäden des Hauses nötig, so ist der Mieter verpflichtet, dem Vermieter ohne Verzug Anzeige zu machen." 
                                          }
                                        
                                        : new string[] 
                                          { 
                                              string.Format(CultureInfo.CurrentCulture, this.GetText("WartungText1", ""), WartungText3persons),
                                              string.Format(CultureInfo.CurrentCulture, this.GetText("WartungText2", ""), WartungText3persons),
                                              string.Format(CultureInfo.CurrentCulture, this.GetText("WartungText3", ""), WartungText3persons),
                                              string.Format(CultureInfo.CurrentCulture, this.GetText("WartungText4", ""), WartungText3persons),
                                              string.Format(CultureInfo.CurrentCulture, this.GetText("WartungText5", ""), WartungText3persons) 
                                          };

            // Each text becomes its own numbered row, so the maintenance clause uses one number or
            // five.
            for (var i = 0; i < WartungTexts.Length; i++)
            {
                // text is declared inside the loop body, so each row delegate captures its own
                // string even if it runs after the loop moves on.
                var text = WartungTexts[i];

                Utilities.MigraDoc.Utils.AddRow(table, row =>
                {
                    PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                    // Cell 1 gets a paragraph in the text style, justified, holding the clause
                    // text.
                    Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                    {
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, text);
                    });
                });
            }

            // Uses the same column fitting as the rent table: a minimal number column and a text
            // column filling the rest of the print area.
            new ColumnAttributesList()
                .Append(table.Columns[0],                            width: Unit.Zero,                      sizeType: SizeType.Minimum,   sizeValue : 1.0)
                .Append(table.Columns[1],                            width: Unit.Zero,                      sizeType: SizeType.ProportionalToRemainingSpace,   sizeValue : 1.0)
                .AutoSizeColumns(                                    width: Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup)
                );

            return this;
        }

        /// <summary>
        /// Adds the heading for use and tolerance duties, then one numbered row per selected
        /// GebrauchText.
        /// </summary>
        public PrintVertrag AppendGebrauchUndDuldungspflichen()
        {
            var section = this.Document.LastSection;

            var table =
                MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col => col.Width = PrintVertrag.NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10) )
            ;

            table.BottomPadding = this.Styles.Text.ParagraphFormat.SpaceAfter;

            Utilities.MigraDoc.Utils.AddRow
            (
                 table
               ,  row=>{ AddHeading(row[0].AddParagraph(), MigraDocPrintTexte.GebrauchUeberschrift, 1);     row[0].MergeRight = 1;  row.KeepWith = 1; }
            );

            // The tuple switch picks the list. MV_Geschaeft with any range gives texts 1, 2, 3, 4,
            // 6 and 7, so six rows. MV_Angemessen with Teilanwendungsbereich or
            // Vollausnahmebereich gives 1, 2, 4 and 6, so four rows. Every other combination, for
            // example MV_Angemessen with Vollanwendungsbereich, falls to the discard arm with 1,
            // 2, 3, 4 and 6, so five rows. Constant patterns require MV_Geschaeft and
            // MV_Angemessen to be compile-time constants.
            var GebrauchTexts = 
                  (this.MietvertragArt,            this.Anwendungsbereich) switch
               {   ( PrintVertrag.MV_Geschaeft,    _                                      )  => new[] { MigraDocPrintTexte.GebrauchText1, MigraDocPrintTexte.GebrauchText2, MigraDocPrintTexte.GebrauchText3, MigraDocPrintTexte.GebrauchText4,                                                          MigraDocPrintTexte.GebrauchText6, MigraDocPrintTexte.GebrauchText7 }
               ,   ( PrintVertrag.MV_Angemessen,   Anwendungsbereich.Teilanwendungsbereich   )   => new[] { MigraDocPrintTexte.GebrauchText1, MigraDocPrintTexte.GebrauchText2,                          MigraDocPrintTexte.GebrauchText4,                                                          MigraDocPrintTexte.GebrauchText6 }
               ,   ( PrintVertrag.MV_Angemessen,   Anwendungsbereich.Vollausnahmebereich      )   => new[] { MigraDocPrintTexte.GebrauchText1, MigraDocPrintTexte.GebrauchText2,                          MigraDocPrintTexte.GebrauchText4,                                                          MigraDocPrintTexte.GebrauchText6 }

               ,  _                                                                               => new[] { MigraDocPrintTexte.GebrauchText1, MigraDocPrintTexte.GebrauchText2, MigraDocPrintTexte.GebrauchText3, MigraDocPrintTexte.GebrauchText4,                                                          MigraDocPrintTexte.GebrauchText6 }
               };

            // Numbering continues from the previous clause, so each row here takes the next value.
            foreach (var text in GebrauchTexts)
            {

                Utilities.MigraDoc.Utils.AddRow(table, row =>
                {
                    PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                    Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                    {
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, text);
                    });
                });
            }

            new ColumnAttributesList()
                .Append(table.Columns[0],                            width: Unit.Zero,                      sizeType: SizeType.Minimum,   sizeValue : 1.0)
                .Append(table.Columns[1],                            width: Unit.Zero,                      sizeType: SizeType.ProportionalToRemainingSpace,   sizeValue : 1.0)
                .AutoSizeColumns(                                    width: Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup)
                );

            return this;
        }

        /// <summary>
        /// Adds the heading for alterations and restoration, then two or four numbered rows
        /// depending on contract type and application range.
        /// </summary>
        public PrintVertrag AppendVeraenderungUndRueckstellung()
        {
            var isGeschaeft     =  this.MietvertragArt == PrintVertrag.MV_Geschaeft;

            var section = this.Document.LastSection;

            var table = MigraDocHelperFunctions.CreateTable(section, 2)
                       .WithColumn(0, col => col.Width = PrintVertrag.NumberingColumnWidth )
                       .WithColumn(1, col => col.Width = Unit.FromMillimeter(10) )
            ;

            table.BottomPadding = this.Styles.Text.ParagraphFormat.SpaceAfter;

            Utilities.MigraDoc.Utils.AddRow
            (
                 table
               ,  row=>{ AddHeading(row[0].AddParagraph(), MigraDocPrintTexte.VeraenderungUeberschrift, 1);     row[0].MergeRight = 1;  row.KeepWith = 1; }
            );

            // True only for MV_Angemessen within Teilanwendungsbereich.
            var onlyMRG =    this.MietvertragArt == PrintVertrag.MV_Angemessen 
                          && this.Anwendungsbereich == global::Cylanor.Anwendungsbereich.Teilanwendungsbereich;

            // True only for MV_Angemessen within Vollausnahmebereich. It shares wording with
            // business leases.
            var onlyBGB =    this.MietvertragArt == PrintVertrag.MV_Angemessen 
                          && this.Anwendungsbereich == global::Cylanor.Anwendungsbereich.Vollausnahmebereich;

            // onlyMRG gives texts 1 and 4, so two rows. Business leases and onlyBGB fill
            // VeraenderungText2 with a general term for claims. All remaining cases, for example
            // MV_Angemessen with Vollanwendungsbereich, fill it with the phrase naming § 10 MRG.
            // Both of those branches give four rows.
            var VeraenderungUndRueckstellungTexte =
                                 onlyMRG  ? new string[] {    MigraDocPrintTexte.VeraenderungText1                                                                                , MigraDocPrintTexte.VeraenderungText4 }
                              :  isGeschaeft || onlyBGB ? new string[] {    MigraDocPrintTexte.VeraenderungText1, string.Format(CultureInfo.CurrentCulture, MigraDocPrintTexte.VeraenderungText2, "Ersatzansprüche"                                ), MigraDocPrintTexte.VeraenderungText3, MigraDocPrintTexte.VeraenderungText4 }
                              :                           new string[] {    MigraDocPrintTexte.VeraenderungText1, string.Format(CultureInfo.CurrentCulture, MigraDocPrintTexte.VeraenderungText2, "jeden über § 10 MRG hinausgehenden Ersatzanspruch"), MigraDocPrintTexte.VeraenderungText3, MigraDocPrintTexte.VeraenderungText4 };

            // The loop has no braces; the whole AddRow call is its body, producing one numbered
            // row per text.
            foreach(var text in VeraenderungUndRueckstellungTexte)
                Utilities.MigraDoc.Utils.AddRow(table, row =>
                {
                    PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                    Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                    {
                        par.Format.Alignment = ParagraphAlignment.Justify;
                        Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, text);
                    });
                });

            new ColumnAttributesList()
                .Append(table.Columns[0],                            width: Unit.Zero,                      sizeType: SizeType.Minimum,   sizeValue : 1.0)
                .Append(table.Columns[1],                            width: Unit.Zero,                      sizeType: SizeType.ProportionalToRemainingSpace,   sizeValue : 1.0)
                .AutoSizeColumns(                                    width: Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup)
                );

            return this;
        }

        /// <summary>
        /// Adds the subletting clause: a numbered paragraph, optional unnumbered bullet rows, then
        /// a second numbered paragraph.
        /// </summary>
        public PrintVertrag AppendUntervermietung()
        {
            // Business leases leave the document unchanged here and consume no numbers.
            if (this.MietvertragArt == PrintVertrag.MV_Geschaeft)
                return this;

            var section = this.Document.LastSection;

            var table = MigraDocHelperFunctions.CreateTable(section, 2)
                       .WithColumn(0, col => col.Width = PrintVertrag.NumberingColumnWidth)
                       .WithColumn(1, col => col.Width = Unit.FromMillimeter(10) )
            ;

            table.BottomPadding = this.Styles.Text.ParagraphFormat.SpaceAfter;

            Utilities.MigraDoc.Utils.AddRow
            (
                 table
               ,  row =>{ AddHeading(row[0].AddParagraph(), MigraDocPrintTexte.UntervermietungUeberschrift, 1);     row[0].MergeRight = 1;       row.KeepWith = 1; }
            );

            // The first subletting paragraph takes the next number.
            Utilities.MigraDoc.Utils.AddRow(table, row =>
            {
                PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);

                Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                {
                    par.Format.Alignment = ParagraphAlignment.Justify;
                    Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, this.GetText("UntervermietungText1", ""));
                });
            });

            // True for any type other than MV_Angemessen, or for MV_Angemessen within
            // Vollanwendungsbereich. Business leases never reach this point.
            var fullMRG =       (this.MietvertragArt != PrintVertrag.MV_Angemessen) 
                             || (this.Anwendungsbereich == global::Cylanor.Anwendungsbereich.Vollanwendungsbereich);

            if (fullMRG)
            {
                // Three non-breaking spaces are placed before each bullet.
                var indentSpaces      =  new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3);
                   // The same 5 mm is used as the tab stop after the bullet and for both indent
                   // arguments of SetIndent.
                   var indent = Unit.FromMillimeter(5);

                // Adds four bullet rows with cell 0 left empty and no IncNumbering call. The
                // bullets belong visually to the paragraph above. Example: if that paragraph is 7,
                // the closing paragraph is 8.
                Utilities.MigraDoc.Utils.AddRows(table,
                      row => Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                              {
                                 par.Format.Alignment = ParagraphAlignment.Justify;
                                 par.Format.AddTabStop(indent);
                                 par.AddText(indentSpaces);
                                 par.AddCharacter(SymbolName.Bullet);
                                 par.AddTab();
                                 Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, MigraDocPrintTexte.UntervermietungText1a);

                                 // The indent is applied after the text has been added to the
                                 // paragraph.
                                 MigraDocHelperFunctions.SetIndent(par, indent, indent);
                              }
                            )
                    , row => Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                                  {
                                     par.Format.Alignment = ParagraphAlignment.Justify;
                                     par.Format.AddTabStop(indent);
                                     par.AddText(indentSpaces);
                                     par.AddCharacter(SymbolName.Bullet);
                                     par.AddTab();
                                     Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, MigraDocPrintTexte.UntervermietungText1b);

                                     MigraDocHelperFunctions.SetIndent(par, indent, indent);

                                  }
                                )
                   ,     row => Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                          {
                             par.Format.Alignment = ParagraphAlignment.Justify;
                             par.Format.AddTabStop(indent);
                             par.AddText(indentSpaces);
                             par.AddCharacter(SymbolName.Bullet);
                             par.AddTab();
                             Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, MigraDocPrintTexte.UntervermietungText1c);

                              MigraDocHelperFunctions.SetIndent(par, indent, indent);
                          }
                        )
                   ,     row => Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1],  this.Styles.Text, par =>
                          {
                             par.Format.Alignment = ParagraphAlignment.Justify;
                             par.Format.AddTabStop(indent);
                             par.AddText(indentSpaces);
                             par.AddCharacter(SymbolName.Bullet);
                             par.AddTab();
                             Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, MigraDocPrintTexte.UntervermietungText1d);

                              MigraDocHelperFunctions.SetIndent(par, indent, indent);
                          }
                        )
                );
            }

            // The closing subletting paragraph is always numbered, whether or not the bullet rows
            // were added.
            Utilities.MigraDoc.Utils.AddRow(table, row =>
            {
                PrintVertragExtensions.SetCellText(row, 0, IncNumbering(1).ToString(CultureInfo.CurrentCulture) + ".", isBold: false);
                Utilities.MigraDoc.Utils.AddParagraph(row.Cells[1], this.Styles.Text, par =>
                {
                    par.Format.Alignment = ParagraphAlignment.Justify;
                    Utilities.MigraDoc.Utils.AddFormattedText(par, this.Styles.Text, this.GetText("UntervermietungText2", ""));
                });
            });

            // Uses the same column fitting as the other tables, so the bullet rows share the text
            // column's width.
            new ColumnAttributesList()
                .Append(table.Columns[0],                            width: Unit.Zero,                      sizeType: SizeType.Minimum,   sizeValue : 1.0)
                .Append(table.Columns[1],                            width: Unit.Zero,                      sizeType: SizeType.ProportionalToRemainingSpace,   sizeValue : 1.0)
                .AutoSizeColumns(                                    width: Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup)
                );

            return this;
        }

        /// <summary>
        /// Adds the notification-duties clause, but only for business leases. Any other type
        /// returns without changing the document.
        /// </summary>
        public PrintVertrag AppendAnzeigepflichten()
        {
            if (this.MietvertragArt != PrintVertrag.MV_Geschaeft)
                return this;

            var section = this.Document.LastSection;

            // Unlike the other clauses, the heading and text go straight into the section rather
            // than a table. IncNumbering is not called, so the clause adds no numbered rows.
            AddHeading(section, MigraDocPrintTexte.AnzeigepflichtenUeberschrift, /* level */ 1);

            Utilities.MigraDoc.Utils.AddParagraph(section, this.Styles.Text, MigraDocPrintTexte.AnzeigepflichtenText);

            return this;
        }
    }
}
