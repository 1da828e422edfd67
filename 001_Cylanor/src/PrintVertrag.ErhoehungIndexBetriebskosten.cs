/*
 * Appends contract clauses to whichever section of Document is last at call time: a rent increase
 * based on a Paragraph18 and a Paragraph16 amount, an index clause, and operating-cost share
 * clauses. Each method builds its own table with a numbering column 0 and a wider text column 1,
 * fills rows through row-builder lambdas, and then recomputes the column widths against the page's
 * print area with ColumnAttributesList. MietvertragArt and Anwendungsbereich decide which rows,
 * bullets and numbers appear. AddNumbering and IncNumbering advance the shared clause numbering,
 * so the order of calls decides the printed numbers. Every method returns this so calls can be
 * chained.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Utilities;
using Utilities.MigraDoc;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Builds a five-column table. Column 0 holds the number, columns 1–4 are merged for prose
        /// rows, and amount rows put "Euro" in column 2 and the value in column 3, with column 4 as
        /// a spacer. Each amount that is present adds a block of rows below a shared header row.
        /// </summary>
        public PrintVertrag AppendMietzinsErhoehungLtPar18Und16(IReadOnlyErhoehungLtPar18Und16 erhoehungLtPar18Und16, string subNr)
        {
            if (erhoehungLtPar18Und16 == null)
            {
                throw new ArgumentNullException(nameof(erhoehungLtPar18Und16));
            }

            // With neither amount present, no table is created and getNumbering never runs, so no
            // clause number is used up.
            if (erhoehungLtPar18Und16.Paragraph16 == null
             && erhoehungLtPar18Und16.Paragraph18 == null)
            {
                return this;
            }

            var section = Document.LastSection;
            
            // The widths given here for columns 0 and 1 are starting values. The final widths come
            // from AutoSizeColumns at the end of the method.
            var t = Utilities.MigraDoc.Utils.WithColumn(Utilities.MigraDoc.Utils.WithColumn(MigraDocHelperFunctions.CreateTable(section, 5, 0, Unit.FromMillimeter(1.5)), 0, col => { col.Width = NumberingColumnWidth; }), 1, col => { col.Width = Unit.FromMillimeter(10); });
            // getNumbering fills the number cell of the header row. KategorieD and Richtwert
            // contracts get no number. All other types get the clause number followed by subNr,
            // and column 0 is widened by 3 mm to fit the longer label.
            Action<Paragraph> getNumbering;
            if (MietvertragArt == MV_KategorieD
             || MietvertragArt == MV_Richtwert)
            {
                getNumbering = parNr => { };
            } else
            {
                t.Columns[0].Width += Unit.FromMillimeter(3);
                getNumbering = parNr =>
                               {
                                   AddNumbering(parNr, 1, 0);
                                   // The non-breaking space keeps the number and subNr on one
                                   // line.
                                   parNr.AddText("\u00A0" + subNr);
                               };
            }

            // indent
            var tabPos = Unit.FromMillimeter(3);
            // Geschaeft contracts get ErhoehungText2a appended to the header text. For that reason
            // the separate ErhoehungText2a row in the Paragraph18 block is skipped for them, so
            // the text never prints twice.
            var erhoehungText = MigraDocPrintTexte.ErhoehungText1;
            if (MietvertragArt == MV_Geschaeft)
            {
                erhoehungText += " " + MigraDocPrintTexte.ErhoehungText2a;
            }

            t.AddRow(
                     row =>
                     {
                         row[0]
                            .AddParagraph(
                                        Styles.Text, par =>
                                                     {
                                                         getNumbering(par);
                                                     });

                         // Merging three cells to the right lets the prose span columns 1 through
                         // 4.
                         row.Cells[1].MergeRight = 3;

                         row[1]
                            .AddParagraph(
                                        Styles.Text, par =>
                                                     {
                                                         par.AddFormattedText(Styles.Text, erhoehungText);
                                                     });
                     });

            // Paragraph18 block: an optional intro row, the amount row, then the ErhoehungText2b
            // row.
            if (erhoehungLtPar18Und16.Paragraph18 != null)
            {
                if (MietvertragArt != MV_Geschaeft)
                {
                    t.AddRow(
                             row =>
                             {
                                 row.Cells[1].MergeRight = 3;

                                 row.Cells[1]
                                    .AddParagraph(
                                                Styles.Text, par =>
                                                             {
                                                                 if (MietvertragArt == MV_KategorieD
                                                                  || MietvertragArt == MV_Richtwert)
                                                                 {
                                                                     // KategorieD and Richtwert contracts show the intro
                                                                     // as a bullet item, with the text pushed to the next
                                                                     // tab position.
                                                                     par.SetIndent();
                                                                     par.AddCharacter(SymbolName.Bullet);
                                                                     par.AddTab();
                                                                 }
                                                                 
                                                                 par.AddFormattedText(Styles.Text, MigraDocPrintTexte.ErhoehungText2a);
                                                             });
                             });
                }

                t.AddRow(
                         row =>
                         {
                             // The amount row leaves columns 0 and 1 empty. "#,##0.00" uses the
                             // current culture, so 1234.5 prints as "1,234.50" under en-US and
                             // "1.234,50" under de-AT.
                             row.SetCellText(2, "Euro", true, false, ParagraphAlignment.Right);
                             row.SetCellText(3, erhoehungLtPar18Und16.Paragraph18.Value.ToString("#,##0.00", CultureInfo.CurrentCulture), bold: true, alignment: ParagraphAlignment.Right);
                         });

                t.AddRow(
                         row =>
                         {
                             row.Cells[1].MergeRight = 3;
                             row.Cells[1].AddParagraph(
                                                     Styles.Text, par =>
                                                                  {
                                                                      if (MietvertragArt == MV_KategorieD
                                                                       || MietvertragArt == MV_Richtwert)
                                                                      {
                                                                          // The tab stop at tabPos plus a leading tab indents
                                                                          // the follow-up text to the bullet text's position.
                                                                          // SetIndent is then called with tabPos for both
                                                                          // arguments so wrapped lines stay aligned.
                                                                          par.Format.AddTabStop(tabPos);
                                                                          par.AddTab();
                                                                      }

                                                                      par.AddFormattedText(Styles.Text, MigraDocPrintTexte.ErhoehungText2b);
                                                                      par.SetIndent(tabPos, tabPos);
                                                                  });
                         });
            } if (erhoehungLtPar18Und16.Paragraph16 != null)
            {
                // The Paragraph16 block runs independently of the Paragraph18 block, so both print
                // in turn when both amounts are present. Its intro row is added for every contract
                // type, including Geschaeft.
                t.AddRow(
                         row =>
                         {
                             row.Cells[1].MergeRight = 3;

                             row.Cells[1]
                                .AddParagraph(
                                            Styles.Text, par =>
                                                         {
                                                             if (MietvertragArt == MV_KategorieD
                                                              || MietvertragArt == MV_Richtwert)
                                                             {
                                                                 par.Format.AddTabStop(tabPos);
                                                                 // As in the Paragraph18 intro, KategorieD and
                                                                 // Richtwert contracts get a bullet and a tab before
                                                                 // the text.
                                                                 par.AddCharacter(SymbolName.Bullet);
                                                                 par.AddTab();
                                                             }

                                                             par.AddFormattedText(Styles.Text, MigraDocPrintTexte.ErhoehungText3a);
                                                             par.SetIndent(tabPos, tabPos);
                                                         });
                         });

                t.AddRow(
                         row =>
                         {
                             row.SetCellText(2, "Euro", true, false, ParagraphAlignment.Right);
                             // Uses the same culture-dependent "#,##0.00" formatting as the
                             // Paragraph18 amount.
                             row.SetCellText(3, erhoehungLtPar18Und16.Paragraph16.Value.ToString("#,##0.00", CultureInfo.CurrentCulture), bold: true, alignment: ParagraphAlignment.Right);
                         });

                t.AddRow(
                         row =>
                         {
                             row.Cells[1].MergeRight = 3;
                             row.Cells[1].AddParagraph(
                                                     Styles.Text, par =>
                                                                  {
                                                                      
                                                                      if (MietvertragArt == MV_KategorieD
                                                                       || MietvertragArt == MV_Richtwert)
                                                                      {
                                                                          par.Format.AddTabStop(tabPos);
                                                                          par.AddTab();
                                                                      }

                                                                      par.AddFormattedText(Styles.Text, MigraDocPrintTexte.ErhoehungText3b);
                                                                      // Zeitraum prints as dd.MM.yyyy in an input field of
                                                                      // width 12, centred. When Zeitraum is null the field
                                                                      // stays empty but is still drawn between
                                                                      // ErhoehungText3b and ErhoehungText3c.
                                                                      par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(erhoehungLtPar18Und16.Zeitraum, "dd.MM.yyyy", CultureInfo.CurrentCulture, ""), 12,
                                                                                                ParagraphAlignment.Center);
                                                                      par.AddFormattedText(Styles.Text, MigraDocPrintTexte.ErhoehungText3c);
                                                                      par.SetIndent(tabPos, tabPos);
                                                                  });
                         });
            }

            // Columns 3 and 4 get their fixed widths before auto-sizing. Only columns 0, 1, 3 and
            // 4 are given a SizeType; column 2 ("Euro") is appended with the defaults.
            t.Columns[3].Width = MietzinsInputWidth;
            t.Columns[4].Width = MietzinsSpacerWidth;

            new ColumnAttributesList()
               .Append(t.Columns[0], unit: SizeType.FmtWidth)
               .Append(t.Columns[1], unit: SizeType.FmtWwWidth)
               .Append(t.Columns[2]) // Euro
               .Append(t.Columns[3], unit: SizeType.FmtWidth)
               .Append(t.Columns[4], unit: SizeType.FmtWidth)
               .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup));

            return this;
        }

        /// <summary>
        /// Builds the index clause from three configurable texts. Each non-blank line becomes a row
        /// in column 1, and "___" markers in a line are replaced by input fields holding values
        /// from indexierung. A null indexierung still prints the text with empty fields.
        /// </summary>
        public PrintVertrag AppendIndex(IReadOnlyIndexierung indexierung)
        {
            var section = Document.LastSection;
            // Each missing text falls back to "" before Tab is applied. The null check below
            // covers any null that Tab returns.
            var indexText = new string[]
                            {
                                Tab(GetText("Index2026Text1", "")),
                                Tab(GetText("Index2026Text2", "")),
                                Tab(GetText("Index2026Text3", ""))
                            };
            var lines = new System.Collections.Generic.List<string>();
            foreach (var it in indexText)
            {
                if (it != null)
                {
                    // The pattern is Environment.NewLine, for example "\r\n", which contains no
                    // regex metacharacters and so splits literally. A text with several lines
                    // yields one row per line.
                    lines.AddRange(Regex.Split(it, Environment.NewLine));
                }
            }
            var t = Utilities.MigraDoc.Utils.WithColumn(Utilities.MigraDoc.Utils.WithColumn(MigraDocHelperFunctions.CreateTable(section, 2, 0, Unit.FromMillimeter(1.5)), 0, col => { col.Width = NumberingColumnWidth; }), 1, col => { col.Width = Unit.FromMillimeter(10); });

            // Empty and whitespace-only lines, including those produced by a trailing newline, are
            // skipped, so they create no rows.
            foreach (var line in lines.Where(text => !string.IsNullOrWhiteSpace(text)))
            {
                var indexParagraph = t.AddRow().Cells[1].AddParagraph();

                indexParagraph.Format.Alignment = ParagraphAlignment.Justify;
                // Lines containing a tab get SetIndent, which indents them as sub-items.
                if (line.Contains("\t"))
                {
                    indexParagraph.SetIndent();
                }

                // The reference month is recomputed for every line but does not change between
                // lines. It stays empty when indexierung or Bezugsmonat is null.
                var indexBezugsmonat = string.Empty;
                if (indexierung != null)
                {
                    if (indexierung.Bezugsmonat.HasValue)
                    {

                        indexBezugsmonat = indexierung.Bezugsmonat.Value.ToString("MM/yyyy", CultureInfo.CurrentCulture);
                    }
                }

                // Splitting on "___" gives the literal pieces. Field k is inserted before piece k,
                // for k from 1 to 3. For "Index ___, Zahl ___, Monat ___." the pieces are "Index
                // ", ", Zahl ", ", Monat " and ".", and the fields are Indexbezeichnung, Indexzahl
                // and Bezugsmonat in that order. A fourth marker adds no field, so the surrounding
                // pieces run together.
                var p = Regex.Split(line, @"___");
                for (var i = 0; i < p.Length; i++)
                {
                    switch (i)
                    {
                        case 1: indexParagraph.AddFormattedTextInput(Styles.InputText, indexierung?.Indexbezeichnung ?? string.Empty, 6, ParagraphAlignment.Left); break;
                        // "0.00##" keeps two to four decimals: 101.5 prints as "101.50", and
                        // 101.23456 rounds to "101.2346". A null Indexzahl prints as an empty
                        // field.
                        case 2: indexParagraph.AddFormattedTextInput(Styles.InputText, (indexierung != null ? NullableUtils.ToString(indexierung.Indexzahl, "0.00##", CultureInfo.CurrentCulture, "") : null) ?? string.Empty, 8, ParagraphAlignment.Left); break;
                        case 3: indexParagraph.AddFormattedTextInput(Styles.InputText, indexBezugsmonat, 10, ParagraphAlignment.Left); break;
                    }
                    indexParagraph.AddFormattedText(Styles.Text, p[i]);
                }
            }
            // The number goes only into the first row's column 0. When every text is empty there
            // are no rows, so no number is used and the columns are not sized.
            if (t.Rows.Count > 0)
            {
                AddNumbering(t.Rows[0].Cells[0].AddParagraph(), 1, 1);

                new ColumnAttributesList()
                   .Append(t.Columns[0], unit: SizeType.FmtWidth)
                   .Append(t.Columns[1], unit: SizeType.FmtWwWidth)
                   .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup));
            }

            return this;
        }

        /// <summary>
        /// Runs only for MV_Angemessen contracts outside the Vollanwendungsbereich; any other case
        /// returns unchanged. It then stores both arguments in instance fields and prints a fixed
        /// list of money rows.
        /// </summary>
        public PrintVertrag AppendBetriebskostenAngemessen(IReadOnlyVersicherungen versicherungen, IReadOnlyMietzinsanteile mietzinsanteile)
        {
            if (MietvertragArt != MV_Angemessen)
            {
                return this;
            }
            if (Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
            {
                return this;
            }

            this.versicherungen = versicherungen;
            this.mietzinsanteile = mietzinsanteile;

            (string typ, string unit, string[] words, bool[] bold, SymbolName? symbol) Geldwert(ETyp tag) => (Mietzinsanteile.TYP[tag], "Euro", new[] {"von", "netto"}, new[] {false, false}, null);

            var section = Document.LastSection;
            var t = Utilities.MigraDoc.Utils.WithColumn(Utilities.MigraDoc.Utils.WithColumn(MigraDocHelperFunctions.CreateTable(section, 2, 0, Unit.FromMillimeter(1.5)), 0, col => { col.Width = NumberingColumnWidth; }), 1, col => { col.Width = Unit.FromMillimeter(10); });

            t.AddRow(
                     row =>
                     {
                         // The header number "3." is a literal, not taken from the numbering
                         // counter, so this clause does not advance the shared numbering.
                         row.SetCellText(0, "3.", false, false, ParagraphAlignment.Right, p => p.Style = Styles.Text.Name, 0, PrintMethods.Ptext(Styles.Text, "Mitverpflichtung zu Betriebskostenanteilen (gemäß § 3 Pkt. 5. oder 6.):"));
                     });

            var indent = Unit.FromMillimeter(4);

            t.AddRow(
                     row =>
                     {
                         // The sentence is assembled from text pieces, a Zähler, and the unit's
                         // and building's Nutzflaeche values. The area values use their default
                         // ToString output with no unit or number format.
                         row.SetCellText(
                                         1,
                                         new PrintMethods.Zähler(), ".", " ", "Mieter ist nach den Mietvertragsbedingungen verpflichtet, Betriebskostenanteile für Betriebs-Kosten anzumieten. Die vermietete Fläche beträgt ", mietzinsanteile.TopFlaechen.Nutzflaeche.ToString(),
                                         ", im gesamten Gebäude ", mietzinsanteile.TopFlaechen.Gesamtnutzflaeche.ToString(),
                                         " Diese Mitverpflichtung bezüglich der Betriebskosten liegt damit an der Untergrenze der Angemessenheit.");
                         row.Cells[1].AddParagraph(Styles.Text, p => p.SetIndent());
                     });

            // The rows print in this fixed order: three GU rows, their sum, three deductions, the
            // net amount under the law, and the monthly amount.
            t.AddRowBits(Geldwert(ETyp.GU1));
            t.AddRowBits(Geldwert(ETyp.GU2));
            t.AddRowBits(Geldwert(ETyp.GU3));

            t.AddRowBits(Geldwert(ETyp.Summe));
            t.AddRowBits(Geldwert(ETyp.AbschlagPersonal));
            t.AddRowBits(Geldwert(ETyp.AbschlagVerteilerAnlage));
            t.AddRowBits(Geldwert(ETyp.AbschlagAllgemeineStromkosten));

            t.AddRowBits(Geldwert(ETyp.NettoNachGesetz));
            t.AddRowBits(Geldwert(ETyp.NachGesetzMonatlich));

            // The point reference is substituted for the {0} placeholder in the configured
            // BetriebskostenanteilText1. An empty configured text formats to an empty string.
            var s = "§ 3 Pkt. 5. oder 6.";
            if (MietvertragArt == MV_KategorieD)
            {
                s = "§ 3 Pkt. 6. oder 7.";
            }

            var btAntText1 = GetText("BetriebskostenanteilText1", "");
            // The raw text, the reference and the formatted result are written to the trace
            // listeners as diagnostics only and do not affect the document.
            Trace.WriteLine(btAntText1);
            Trace.WriteLine(s);
            btAntText1 = string.Format(btAntText1, s);
            Trace.WriteLine(btAntText1);


            t.AddRow(
                     row =>
                     {
                         // The formatted text becomes the header row above the three share rows
                         // that follow.
                         row.Cells[0].SetBetriebskostenAntGeldwertHeader(new PrintMethods.Str(btAntText1));
                     });
            t.AddRowBits(Geldwert(ETyp.AntBetr));
            t.AddRowBits(Geldwert(ETyp.AntVerteilanlage));
            t.AddRowBits(Geldwert(ETyp.AntStromallgemein));


            new ColumnAttributesList()
               .Append(t.Columns[0], unit: SizeType.FmtWidth)
               .Append(t.Columns[1], unit: SizeType.FmtWwWidth)
               .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup));

            return this;
        }

        /// <summary>
        /// Prints the operating-cost share clause. Outside the Angemessen/non-Vollanwendungsbereich
        /// case it is numbered and gets an intro sentence; in that case only the share sentence is
        /// printed, without a number.
        /// </summary>
        public PrintVertrag AppendBetriebskostenanteil(IReadOnlyTopFlaechen topBeschreibung, IReadOnlyMietzinsanteile mietzinsanteile)
        {
            if (topBeschreibung == null)
            {
                throw new ArgumentNullException(nameof(topBeschreibung));
            }
            if (mietzinsanteile == null)
            {
                throw new ArgumentNullException(nameof(mietzinsanteile));
            }
            // This condition matches the one below, so a number is used up only when the numbered
            // intro row is actually printed.
            if (MietvertragArt != MV_Angemessen
             || Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
            {
                // The result of IncNumbering is kept in BetriebskostenanteilNummer. The intro row
                // reads it inside the row lambda that follows.
                BetriebskostenanteilNummer = IncNumbering(1, 1);
            }

            var section = Document.LastSection;
            var t = Utilities.MigraDoc.Utils.WithColumn(Utilities.MigraDoc.Utils.WithColumn(MigraDocHelperFunctions.CreateTable(section, 2, 0, Unit.FromMillimeter(1.5)), 0, col => { col.Width = NumberingColumnWidth; }), 1, col => { col.Width = Unit.FromMillimeter(10); });

            if (MietvertragArt != MV_Angemessen
             || Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
            {
                t.AddRow(
                         row =>
                         {
                             // The referenced points are the clause number plus 2 and plus 3. With
                             // number 3 this gives "§ 3 Pkt. 5 oder 6", which is inserted at {0}
                             // of BetriebskostenanteilText1.
                             var d = (BetriebskostenanteilNummer + 2).ToString(CultureInfo.CurrentCulture);
                             d += " oder " + (BetriebskostenanteilNummer + 3).ToString(CultureInfo.CurrentCulture);
                             d = "§ 3 Pkt. " + d;
                             var s = string.Format(CultureInfo.CurrentCulture, MigraDocPrintTexte.BetriebskostenanteilText1, d);
                             // Column 0 shows the same number followed by a dot, for example "3.".
                             row.SetCellText(0, BetriebskostenanteilNummer.ToString(CultureInfo.CurrentCulture) + ".");
                             row.SetCellText(1, s, false, false, ParagraphAlignment.Justify);
                         });
            }

            // This row is added in every case, whether or not the numbered intro row was printed.
            t.AddRow(
                     row =>
                     {
                         row[1].AddParagraph(Styles.Text, par =>
                                                        {
                                                            par.Format.Alignment = ParagraphAlignment.Justify;
                                                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.BetriebskostenanteilText2a);
                                                            // The area comparison prints only when both areas
                                                            // are present. For example, 85.5 and 1200 print as
                                                            // "85.50 m² von 1,200.00 m², das sind " under en-US.
                                                            // When either area is null, the sentence goes
                                                            // straight from ErhoehungText2a to the percentage.
                                                            if (topBeschreibung.Nutzflaeche != null)
                                                            {
                                                                if (topBeschreibung.Gesamtnutzflaeche != null)
                                                                {
                                                                    par.AddFormattedTextInput(Styles.InputText, topBeschreibung.Nutzflaeche.Value.ToString("#,##0.00", CultureInfo.CurrentCulture), 5, ParagraphAlignment.Right);
                                                                    par.AddFormattedText(Styles.Text, " m² von ");
                                                                    par.AddFormattedTextInput(Styles.InputText, topBeschreibung.Gesamtnutzflaeche.Value.ToString("#,##0.00", CultureInfo.CurrentCulture), 5, ParagraphAlignment.Right);
                                                                    par.AddFormattedText(Styles.Text, " m², das sind ");
                                                                }
                                                            }

                                                            // The percentage and the euro amount use "0.00##",
                                                            // giving two to four decimals. A null value prints
                                                            // as an empty input field so the sentence stays
                                                            // complete.
                                                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.BetriebskostenanteilProzent, "0.00##", CultureInfo.CurrentCulture, ""), 5, ParagraphAlignment.Right);
                                                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.BetriebskostenanteilText2b);
                                                            par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(mietzinsanteile.BetriebskostenanteilEUR, "0.00##", CultureInfo.CurrentCulture, ""), 5, ParagraphAlignment.Right);
                                                            par.AddFormattedText(Styles.Text, MigraDocPrintTexte.BetriebskostenanteilText2c);
                                                        });
                     });

            // Columns 0 and 1 are passed with their SizeTypes to AutoSizeColumns against the
            // print-area width of the section's page setup.
            new ColumnAttributesList()
               .Append(t.Columns[0], unit: SizeType.FmtWidth)
               .Append(t.Columns[1], unit: SizeType.FmtWwWidth)
               .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(section.PageSetup));

            return this;
        }
    }
}
