/*
 * Renders the open-ended-tenancy clause of a printed contract into the document's last section as
 * a two-column table, with running numbers on the left and text in the right column. Values come
 * from the passed contract-duration object, and every option is printed as a ☒ or ☐ glyph before
 * its label, so chosen and unchosen choices both appear. The contract type and application area,
 * held elsewhere in the partial class, decide which rows appear. Column widths are set only after
 * every row exists, and the method returns the same instance so calls can be chained.
 */
using System;
using System.Globalization;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Utilities;
using Utilities.MigraDoc;
using Utilities.OnlineRegistration;
using Unit = MigraDocCore.DocumentObjectModel.Unit;
#pragma warning disable CA1305

namespace Cylanor {
    public sealed partial class PrintVertrag {
        #region: MigraDoc
        /// <summary>
        /// Rejects a null argument before anything is added to the document, so a failed call
        /// leaves no partial table behind.
        /// </summary>
        private PrintVertrag AppendVertragsdauerUnbefristet(IReadOnlyVertragsdauer vertragsdauer) {
            if (vertragsdauer == null)
                throw new ArgumentNullException(nameof(vertragsdauer));

            // Rows go into whatever section is currently last, so the caller must create or select
            // the target section before calling this.
            Section section = Document.LastSection;
            // Column 0 gets the shared numbering width here, and column 1 takes its width from the
            // sizing step at the end of the method.
            Table table = MigraDocHelperFunctions.CreateTable(section, 2, 0, Unit.FromMillimeter(1.5), null).WithColumn(0, col => col.Width = NumberingColumnWidth);

            // Computed once because four separate places depend on it: the extra caption row, the
            // line break after the heading, whether the second text row appears, and whether the
            // landlord waiver block is printed.
            var angemessenVollausnahme = (MietvertragArt == MV_Angemessen) && (Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich);

            table.AppendRow(row => {
                // Each IncNumbering call yields the printed number, so the number used here
                // depends on the calls made before this method.
                row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture) + ".");
                row.SetCellText(1, "Unbefristeter Mietvertrag", false, false, ParagraphAlignment.Justify, par => {
                    par.Format.Alignment = ParagraphAlignment.Left;
                    par.Format.Font.Bold = true;
                    // Without the second caption row, the heading itself needs the trailing break
                    // and space; otherwise the caption row supplies that spacing instead.
                    if (!angemessenVollausnahme) {
                        par.AddLineBreak();
                        par.AddSpace(1);
                    }
                }, 0);
            });
            if (angemessenVollausnahme) {
                table.AppendRow(row => {
                    // This second numbered row is only emitted in the combined case, so that path
                    // takes two numbers from IncNumbering instead of one.
                    row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture) + ".");
                    row.SetCellText(1, "(kein Kündigungsschutz)", false, false, ParagraphAlignment.Justify, par => {
                        par.Format.Alignment = ParagraphAlignment.Left;
                        par.AddLineBreak();
                        par.AddSpace(1);
                    }, 0);
                });
            }

            // Both glyphs are written in this font rather than the text style.
            Font checkBoxFont = new Font("Arial Unicode MS", 10);
            // The non-breaking spaces pad the glyph from the left edge without letting a line wrap
            // separate them from it.
            string checkBoxJa = new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3) + '☒'.ToString(CultureInfo.CurrentCulture);
            string checkBoxNein = new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3) + '☐'.ToString(CultureInfo.CurrentCulture);

            table.AppendRow(row => {
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText1a);
                    // A missing start date is passed with an empty fallback, so the input field is
                    // still added between the two fixed text parts.
                    par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(vertragsdauer.UnbefristetBeginntAm, "dd.MM.yyyy", CultureInfo.CurrentCulture, ""), 16, ParagraphAlignment.Center);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText1b);
                });
            });
            // This text row is printed only when the combined case from above does not hold.
            if (!angemessenVollausnahme) {
                table.AppendRow(row => {
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText2);
                    });
                });
            }

            // All notice period and termination date options share this one row, so the number
            // column stays empty for them.
            table.AppendRow(row => {
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText3a);
                });

                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    // Each box reads its own flag, so the printout can show several notice periods
                    // ticked, or none; nothing here makes them exclusive.
                    par.AddFormattedText((vertragsdauer.KuendigungsfristIst1Monatig) ? checkBoxJa : checkBoxNein, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\teinmonatigen Kündigungsfrist");
                    // Every checkbox paragraph uses the same 7 mm indent pair, which keeps the
                    // labels after the tab aligned across all option lists.
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText((vertragsdauer.KuendigungsfristIst3Monatig) ? checkBoxJa : checkBoxNein, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\tdreimonatigen Kündigungsfrist");
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
                // The one-month and three-month options always print, while the six-month and
                // custom options appear only when their Show flags are set.
                if (vertragsdauer.ShowKuendigungsfrist6Monatig) {
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText((vertragsdauer.KuendigungsfristIst6Monatig) ? checkBoxJa : checkBoxNein, checkBoxFont);
                        par.AddFormattedText(Styles.Text, "\tsechsmonatigen Kündigungsfrist");
                        MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                    });
                }
                if (vertragsdauer.ShowKuendigungsfristBenutzerdefiniert) {
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText((vertragsdauer.KuendigungsfristIstBenutzerdefiniert) ? checkBoxJa : checkBoxNein, checkBoxFont);
                        par.AddFormattedText(Styles.Text, "\t");
                        // The custom value is placed right-aligned in an input field directly
                        // before the suffix, so a value of 2 reads as "2-monatigen
                        // Kündigungsfrist".
                        par.AddFormattedTextInput(Styles.InputText, vertragsdauer.KuendigungsfristBenutzerdefiniert, 4, ParagraphAlignment.Right);
                        par.AddFormattedText(Styles.Text, "-monatigen Kündigungsfrist");
                        MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                    });
                }

                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText3b);
                });
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    // The termination date choices follow the same pattern as the notice periods,
                    // one independent flag per box.
                    par.AddFormattedText((vertragsdauer.KuendigungPerMonatsende) ? checkBoxJa : checkBoxNein, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\tjedem Monatsletzten");
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText((vertragsdauer.KuendigungPerQuartalsende) ? checkBoxJa : checkBoxNein, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\tdem Ende jedes Quartals (31.03.; 30.06.; 30.09.; 31.12.)");
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
                // The half-year date option is added only when the contract type equals
                // MV_Geschaeft; other types show month end and quarter end only.
                if (MV_Geschaeft == MietvertragArt) {
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText((vertragsdauer.KuendigungPerHalbjahresende) ? checkBoxJa : checkBoxNein, checkBoxFont);
                        par.AddFormattedText(Styles.Text, "\tjedem 30.6. oder 31.12. des Kalenderjahres");
                        MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                    });
                }
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetText3c);
                });
            });

            // The landlord waiver block exists only in the combined case; the tenant waiver block
            // below is printed for every contract.
            if (angemessenVollausnahme) {
                table.AppendRow(row => {
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetKuendigungsverzichtVermieter);
                    });
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        // The "no waiver" box is ticked when the flag is false, which is why the
                        // ternary is inverted here. With KuendigungsverzichtVermieter true, this
                        // line shows ☐ and the next shows ☒ together with the date.
                        par.AddFormattedText((vertragsdauer.KuendigungsverzichtVermieter) ? checkBoxNein : checkBoxJa, checkBoxFont);
                        par.AddFormattedText(Styles.Text, "\t" + MigraDocPrintTexte.UnbefristetKuendigungsverzichtVermieterNein);
                        MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                    });
                    row[1].AddParagraph(Styles.Text, par => {
                        par.Format.LineSpacing = Unit.FromMillimeter(1);
                        par.AddFormattedText((vertragsdauer.KuendigungsverzichtVermieter) ? checkBoxJa : checkBoxNein, checkBoxFont);
                        par.AddFormattedText(Styles.Text, "\t" + MigraDocPrintTexte.UnbefristetKuendigungsverzichtVermieterJa1);
                        // The waiver date uses the same formatting and empty fallback as the start
                        // date, so an unset date still leaves the field in place.
                        par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(vertragsdauer.KuendigungsverzichtVermieterDatum, "dd.MM.yyyy", CultureInfo.CurrentCulture, ""), 12, ParagraphAlignment.Center);
                        par.AddLineBreak();
                        par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetKuendigungsverzichtVermieterJa2);
                        MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                    });
                });
            }

            table.AppendRow(row => {
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetKuendigungsverzichtMieter);
                });
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    // Same inversion as the landlord block: a false KuendigungsverzichtMieter
                    // ticks the "no" line and leaves the dated "yes" line unticked.
                    par.AddFormattedText((vertragsdauer.KuendigungsverzichtMieter) ? checkBoxNein : checkBoxJa, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\t" + MigraDocPrintTexte.UnbefristetKuendigungsverzichtMieterNein);
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
                row[1].AddParagraph(Styles.Text, par => {
                    par.Format.LineSpacing = Unit.FromMillimeter(1);
                    par.AddFormattedText((vertragsdauer.KuendigungsverzichtMieter) ? checkBoxJa : checkBoxNein, checkBoxFont);
                    par.AddFormattedText(Styles.Text, "\t" + MigraDocPrintTexte.UnbefristetKuendigungsverzichtMieterJa1);
                    par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(vertragsdauer.KuendigungsverzichtMieterDatum, "dd.MM.yyyy", CultureInfo.CurrentCulture, ""), 12, ParagraphAlignment.Center);
                    par.AddLineBreak();
                    // The tenant's "yes" text has an extra middle part, so this paragraph has two
                    // line breaks instead of the landlord version's one.
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetKuendigungsverzichtMieterJa1b);
                    par.AddLineBreak();
                    par.AddFormattedText(Styles.Text, MigraDocPrintTexte.UnbefristetKuendigungsverzichtMieterJa2);
                    MigraDocHelperFunctions.SetIndent(par, Unit.FromMillimeter(7), Unit.FromMillimeter(7));
                });
            });

            // Widths are assigned after all rows are added. Column 0 is declared absolute and
            // column 1 percent, and AutoSizeColumns receives the section's printable width.
            new ColumnAttributesList()
                .Append(table.Columns[0], 0, 0, SizeType.Absolute, 1)
                .Append(table.Columns[1], 0, 0, SizeType.Percent, 1)
                .AutoSizeColumns(section.PageSetup.GetPrintAreaWidth());

            // Returning the instance lets the caller chain the next Append step onto the same
            // document.
            return this;
        }
        #endregion: MigraDoc

    }
}
