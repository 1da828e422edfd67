/*
 * Appends the rent-components section of a printed lease to the last section of the MigraDoc
 * document as a heading followed by a five-column table. Column 0 holds the numbering, column 1
 * the wording, column 2 a "Euro" label, column 3 the amount and column 4 a spacer. One flag picks
 * the layout: either an itemised list of amounts ending in a total, or a single paragraph with a
 * flat-rent input field. Optional rows can be missing and items can be printed struck through,
 * both driven by the flags and values of the input object. The table's columns are sized only
 * after every row exists, and the method returns the same instance so calls can be chained.
 */
using System;
using System.Globalization;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Utilities;
using Utilities.MigraDoc;

namespace Cylanor
{

    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Formats an optional amount for a table cell, giving an empty string when there is no
        /// value so the cell stays blank. For example, 1234.5m with "#,##0.00" under en-US gives
        /// "1,234.50"; the current culture decides the separators.
        /// </summary>
        private static string ToString(decimal? value, string format)
        {
            return value.HasValue ? value.Value.ToString(format, CultureInfo.CurrentCulture) : string.Empty;
        }
        /// <summary>
        /// Builds the whole section in one pass, and the row order here is the order printed. Only
        /// the first argument is null-checked; vertragsdauer is read only in the itemised layout.
        /// </summary>
        public PrintVertrag AppendMietzinsBestandteile(IReadOnlyMietzinsZahlungUndBestandteile mietzinsZahlungUndBestandteile,
                                                       IReadOnlyVertragsdauer vertragsdauer)
        {
            if (mietzinsZahlungUndBestandteile == null)
            {
                throw new ArgumentNullException(nameof(mietzinsZahlungUndBestandteile));
            }

            // Writes into the document's last section, so the section that should hold this part
            // must already be the last one when this is called.
            var section = this.Document.LastSection;
            AddHeading(section, MigraDocPrintTexte.MietzinsUeberschrift, 1);
            // Column 0 takes the numbering width. Column 1 gets 10 mm here, but the
            // ColumnAttributesList call at the end marks it as Fill.
            var table = section.CreateTable(5, 0, Unit.FromMillimeter(1.5))
                .WithColumn(0, col => col.Width = NumberingColumnWidth)
                .WithColumn(1, col => col.Width = Unit.FromMillimeter(10));

            // Flat-rent layout needs all three conditions: contract type MV_Angemessen, a scope
            // other than Vollanwendungsbereich, and a Pauschalmietzins value. If any one is
            // missing, the itemised layout is used instead, even for MV_Angemessen contracts.
            var pauschalmiete = this.MietvertragArt == MV_Angemessen
                                && this.Anwendungsbereich != Anwendungsbereich.Vollanwendungsbereich
                                && mietzinsZahlungUndBestandteile.Pauschalmietzins.HasValue;
            // This first numbered row appears in both layouts; only its closing words depend on
            // the layout.
            table.AddRow(row =>
                         {
                             AddNumbering(row.Cells[0].AddParagraph(), 1, 1);
                             // Merging three cells to the right lets cell 1 span columns 1 to 4,
                             // so the sentence uses the full row width.
                             row.Cells[1].MergeRight = 3;
                             row.Cells[1].AddParagraph(this.Styles.Text,
                                                     par =>
                                                     {
                                                         par.AddFormattedText(this.Styles.Text,
                                                                              MigraDocPrintTexte.BestandteileText1a);
                                                         // Puts the payment-period value in an input-styled
                                                         // field with a width argument of 20, so the period
                                                         // reads as a filled-in blank inside the sentence.
                                                         par.AddFormattedTextInput(this.Styles.InputText,
                                                                                    mietzinsZahlungUndBestandteile.Zahlungsperiode, 20,
                                                                                   ParagraphAlignment.Left);
                                                         // The flat-rent sentence ends here with a fixed
                                                         // phrase. The itemised layout goes on with
                                                         // BestandteileText1b, which leads into the list
                                                         // below.
                                                         if (pauschalmiete)
                                                         {
                                                             par.AddFormattedText(this.Styles.Text, "zu entrichten.");
                                                         }
                                                         else
                                                         {
                                                             par.AddFormattedText(this.Styles.Text,
                                                                                  MigraDocPrintTexte.BestandteileText1b);
                                                         }
                                                     });
                         });

            // Itemised layout: one row per component, each with "Euro" in column 2 and the
            // formatted amount in column 3.
            if (!pauschalmiete)
            {
                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par =>
                                                           {
                                                               // The 3 mm tab stop puts the text after the bullet
                                                               // at a fixed indent; the other bullet rows reuse the
                                                               // same indent so their text lines up.
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               par.AddCharacter(SymbolName.Bullet);
                                                               par.AddTab();
                                                               par.AddFormattedText(this.Styles.Text,
                                                                                    MigraDocPrintTexte.BestandteileText2);
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 // A missing Hauptmietzins leaves the amount cell empty instead of
                                 // printing zero.
                                 row.SetCellText(3, ToString(mietzinsZahlungUndBestandteile.Hauptmietzins,
                                                             "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                // Reference text put into BestandteileText3. MV_KategorieD contracts use the
                // shorter reference; every other contract type keeps this default.
                var verweis = "Pkt. § 3 Pkt. 1a";
                if (this.MietvertragArt == MV_KategorieD)
                {
                    verweis = "Pkt. § 3 Pkt. 1";
                }

                if (vertragsdauer.IstBefristet)
                {
                    // This test is the negation of the first two parts of the flat-rent test.
                    // Inside this branch it is false only for MV_Angemessen contracts outside
                    // Vollanwendungsbereich that have no Pauschalmietzins, so those fixed-term
                    // contracts get no reference row.
                    if (this.MietvertragArt != MV_Angemessen ||
                        this.Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
                    {
                        // The leading tab, together with the 3 mm tab stop, indents this text to
                        // the bullet-text column without printing a bullet.
                        table.AddRow(row => row.SetCellText(1,
                                                            "\t" + string.Format(CultureInfo.CurrentCulture,
                                                                                    MigraDocPrintTexte.BestandteileText3, verweis),
                                                            doc: par =>
                                                            {
                                                                par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                            }));
                    }
                }

                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par =>
                                                           {
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               par.AddCharacter(SymbolName.Bullet);
                                                               par.AddTab();
                                                               // When HatSonstigeLeistungen is false the item is
                                                               // still printed, but struck through, so the reader
                                                               // sees it was not agreed. The amount cell is filled
                                                               // either way.
                                                               par.AddFormattedText(mietzinsZahlungUndBestandteile.HatSonstigeLeistungen ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                     GetText("BestandteileText4", string.Empty));
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 // Uses NullableUtils.ToString with an explicit culture and an
                                 // empty fallback, so a missing value gives an empty cell, the
                                 // same result as the local helper.
                                 row.SetCellText(3,
                                                 Utilities.NullableUtils.ToString(mietzinsZahlungUndBestandteile.SonstigeLeistungen,
                                                                                  "#,##0.00", CultureInfo.CurrentCulture, string.Empty),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                table.AddRow(row => row
                                     .SetCellText(1, MigraDocPrintTexte.BestandteileText5));
                // Bullet row that introduces the three dash sub-items below it.
                table.AddRow(row => row.Cells[1].AddParagraph(this.Styles.Text,
                                                              par =>
                                                              {
                                                                  par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                                  par.AddCharacter(SymbolName.Bullet);
                                                                  par.AddTab();
                                                                  par.AddFormattedText(this.Styles.Text,
                                                                                       MigraDocPrintTexte.BestandteileText6);
                                                              }));

                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par =>
                                                           {
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               // Two tab stops place the em dash at 3 mm and its
                                                               // text at 6 mm, one level deeper than the bullet
                                                               // items. The first AddTab moves to 3 mm and the
                                                               // second to 6 mm.
                                                               par.Format.AddTabStop(Unit.FromMillimeter(6));
                                                               par.AddTab();
                                                               par.AddCharacter(SymbolName.EmDash);
                                                               par.AddTab();
                                                               par.AddFormattedText(this.Styles.Text,
                                                                                    GetText("BestandteileText7", string.Empty));
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 // An empty Betriebskosten value leaves the cell blank; this row
                                 // has no strike-through flag.
                                 row.SetCellText(3, ToString(mietzinsZahlungUndBestandteile.Betriebskosten,
                                                             "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });
                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par =>
                                                           {
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               par.Format.AddTabStop(Unit.FromMillimeter(6));
                                                               par.AddTab();
                                                               par.AddCharacter(SymbolName.EmDash);
                                                               par.AddTab();
                                                               par.AddFormattedText(mietzinsZahlungUndBestandteile.HatBesondereAufwendungen ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                     GetText("BestandteileText8", string.Empty));
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 row.SetCellText(3,
                                                 ToString(mietzinsZahlungUndBestandteile.BesondereAufwendungen,
                                                          "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par =>
                                                           {
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               par.Format.AddTabStop(Unit.FromMillimeter(6));
                                                               par.AddTab();
                                                               par.AddCharacter(SymbolName.EmDash);
                                                               par.AddTab();
                                                               // Heating, warm water and cooling are each struck
                                                               // through on their own flag, but all three share the
                                                               // single amount HeizWarmwasserKuehlkosten in column
                                                               // 3.
                                                               par.AddFormattedText(mietzinsZahlungUndBestandteile.HatHeizkosten ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                    MigraDocPrintTexte.BestandteileText9a);
                                                               par.AddFormattedText(this.Styles.Text, ", ");
                                                               par.AddFormattedText(mietzinsZahlungUndBestandteile.HatWarmwasser ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                    MigraDocPrintTexte.BestandteileText9b);
                                                               par.AddFormattedText(this.Styles.Text, ", ");
                                                               par.AddFormattedText(mietzinsZahlungUndBestandteile.HatKuehlkosten ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                    MigraDocPrintTexte.BestandteileText9c);
                                                               par.AddFormattedText(this.Styles.Text,
                                                                                    " iHv monatlich");
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 row.SetCellText(3,
                                                 ToString(mietzinsZahlungUndBestandteile.HeizWarmwasserKuehlkosten,
                                                          "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                table.AddRow(row =>
                             {
                                 // This paragraph gets an empty style name, unlike the other rows,
                                 // which pass this.Styles.Text.
                                 row.Cells[1].AddParagraph(string.Empty,
                                                           par =>
                                                           {
                                                               par.Format.AddTabStop(Unit.FromMillimeter(3));
                                                               par.AddCharacter(SymbolName.Bullet);
                                                               par.AddTab();
                                                               // The flag is inverted here: the VAT item is struck
                                                               // through when KeineUSt is true, and printed
                                                               // normally otherwise.
                                                               par.AddFormattedText(!mietzinsZahlungUndBestandteile.KeineUSt ? this.Styles.Text : this.Styles.StrikeThroughText,
                                                                                    MigraDocPrintTexte.BestandteileText10);
                                                           });
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 row.SetCellText(3, ToString(mietzinsZahlungUndBestandteile.Umsatzsteuer, "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                // When no VAT is charged, a statement is added under the struck-through VAT row
                // giving the small-business status as the reason.
                if (mietzinsZahlungUndBestandteile.KeineUSt)
                {
                    table.AddRow(row => row[1].AddParagraph(this.Styles.Text,
                                                           par => par.AddFormattedText(this.Styles.Text,
                                                                                       @"Der Vermieter ist Umsatzsteuerrechtlich als Kleinunternehmer iSd § 6 Abs 1 Z 27 UStG anzusehen und optiert nicht in die Umsatzsteuerpflicht, sodass keine Umsatzsteuer zu entrichten ist.")));
                }

                // The total row prints Mietzins as given; it is not added up here from the amounts
                // above.
                table.AddRow(row =>
                             {
                                 row.Cells[1].AddParagraph(this.Styles.Text,
                                                           par => par.AddFormattedText(this.Styles.Text,
                                                                                        "Der vereinbarte Mietzins beträgt daher insgesamt monatlich"));
                                 row.SetCellText(2, "Euro",
                                                 markFormattingCodes: true, alignment: ParagraphAlignment.Right);
                                 row.SetCellText(3, ToString(mietzinsZahlungUndBestandteile.Mietzins, "#,##0.00"),
                                                 formatNumber: true, alignment: ParagraphAlignment.Right);
                             });

                // Only the itemised layout sets the amount and spacer widths. These columns are
                // then marked Fixed in the sizing call below.
                table.Columns[3].Width = this.MietzinsInputWidth;
                table.Columns[4].Width = this.MietzinsSpacerWidth;
            }

            // Flat-rent layout: one merged paragraph with the flat amount set into the sentence,
            // and no per-item amounts.
            if (pauschalmiete)
            {
                table.AddRow(row =>
                             {
					row[1].AddParagraph(this.Styles.Text, par =>
						{
						par.AddFormattedText(this.Styles.Text, MigraDocPrintTexte.BestandteilePauschalmietzins1a);
                // The flat amount goes in an input field with a width argument of 6, centred. A
                // missing value cannot reach this point, because the flag requires
                // Pauschalmietzins to have a value.
                par.AddFormattedTextInput(this.Styles.InputText, Utilities.NullableUtils.ToString(mietzinsZahlungUndBestandteile.Pauschalmietzins,
                    @"#,##0.00", CultureInfo.CurrentCulture, string.Empty), 6, ParagraphAlignment.Center);
                par.AddFormattedText(this.Styles.Text, MigraDocPrintTexte.BestandteilePauschalmietzins1b);
                            // Justified alignment is set on the paragraph, so the sentence fills
                            // the merged width of columns 1 to 4.
                            par.Format.Alignment = ParagraphAlignment.Justify;
					});
                        	// As in the first row, cell 1 spans columns 1 to 4, leaving columns 2
                        	// to 4 free for this paragraph's text.
                        	row[1].MergeRight = 3;
                             });

                // The flat-rent layout uses its own flag, KeineUStPauschalmietzins, for the same
                // no-VAT statement; KeineUSt is ignored here.
                if (mietzinsZahlungUndBestandteile.KeineUStPauschalmietzins)
                {
                    table.AddRow(row => row[1].AddParagraph(this.Styles.Text,
                                                           par => par.AddFormattedText(this.Styles.Text,
                                                                                       @"Der Vermieter ist Umsatzsteuerrechtlich als Kleinunternehmer iSd § 6 Abs 1 Z 27 UStG anzusehen und optiert nicht in die Umsatzsteuerpflicht, sodass keine Umsatzsteuer zu entrichten ist.")));
                }
            }

            // Column 0 is fixed to the numbering width and column 1 is Fill, so it absorbs
            // whatever print-area width the fixed and absolute columns leave. This must run after
            // every row is added, for both the itemised and the flat-rent layouts.
            new ColumnAttributesList()
                .Append(table.Columns[0], sizeType: SizeType.Fixed, width: 1)
                .Append(table.Columns[1], sizeType: SizeType.Fill)
                .Append(table.Columns[2], sizeType: SizeType.Absolute)
                .Append(table.Columns[3], sizeType: SizeType.Fixed)
                .Append(table.Columns[4], sizeType: SizeType.Fixed)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Returns the same instance so further Append calls can follow.
            return this;
        }
    }
}
