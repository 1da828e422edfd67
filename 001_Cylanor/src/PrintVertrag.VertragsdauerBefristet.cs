/*
 * Adds the fixed-term contract section and the additional termination reason section to the
 * document's last section, each as a two-column table with the section number on the left and the
 * text on the right. Both methods throw on a null duration and return this, so calls can be
 * chained. They read the shared MietvertragArt and Anwendungsbereich values to choose what
 * appears. The second method also calls IncNumbering only when it prints, so a skipped section
 * uses up no number. Each table ends by sizing its columns to the page's print area width.
 */
using System;
using System.Linq;
using Utilities;
using Utilities.MigraDoc;
using Utilities.Strings;

namespace Cylanor
{
    public sealed partial class PrintVertrag
    {
        /// <summary>
        /// Rows are added top to bottom: the numbered bold heading, an optional intro text, the
        /// sentence with start date and duration, and then a closing block that depends on the
        /// contract kind. The table goes into Document.LastSection, so the order in which the
        /// Append methods are called sets the order of the sections on the page.
        /// </summary>
        private PrintVertrag AppendVertragsdauerBefristet(
            IReadOnlyVertragsdauer vertragsdauer)
        {
            if (vertragsdauer == null)
            {
                throw new ArgumentNullException(nameof(vertragsdauer));
            }

            MigraDocCore.DocumentObjectModel.Section section =
                Document.LastSection;
            // Column 0 uses NumberingColumnWidth, the same width the other method uses, so its
            // numbers line up with the other numbered sections that use it.
            MigraDocCore.DocumentObjectModel.Tables.Table table =
                MigraDocHelperFunctions.CreateTable(section, 2)
                .WithColumn(0, col =>
                {
                    col.Width = NumberingColumnWidth;
                })
                .WithColumn(1, col =>
                {
                    col.Width = MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(10);
                });

            // The heading row is the only row that writes column 0. The callback makes the heading
            // paragraph left-aligned and bold.
            table.AddRow(row =>
            {
                row.SetCellText(0,
                    $"{IncNumbering(1, 1)}.");
                row.SetCellText(1, "Befristeter Mietvertrag",
                    alignment: MigraDocCore.DocumentObjectModel.ParagraphAlignment.Justify,
                    formatParagraph: par =>
                    {
                        par.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                        par.Format.Font.Bold = true;
                    });
            });
            // The default of "" means a missing text yields no intro row. Text made only of
            // whitespace is skipped the same way.
            string befristetText1 = GetText("BefristetText1", "");
            if (!String.IsNullOrWhiteSpace(befristetText1))
            {
                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        // With 1 mm line spacing, the trailing line break and single space add
                        // only a very short extra line below the intro text.
                        par.Format.LineSpacing =
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(1.0);

                        par.AddFormattedText(Styles.Text, befristetText1);
                        par.AddLineBreak();
                        par.AddSpace(1);
                    });
                });
            }

            // Each duration part is kept only when its count is above zero, and the kept parts are
            // joined with ", " and a final " und ", so a term of 2 years, 0 months and 15 days
            // prints as the year part and the day part joined by " und ". If all three counts are
            // zero the input field gets an empty string. The month label carries a leading space
            // while the others do not, and the exact wording comes from AnzahlText.
            string dauer = new[]
            {
                AnzahlText(vertragsdauer.BefristetDauerJahre, "Jahr"),
                AnzahlText(vertragsdauer.BefristetDauerMonate, " Monat"),
                AnzahlText(vertragsdauer.BefristetDauerTage, "Tag"),
            }.Where(d => (d.Key > 0))
                .Select(d => d.Value)
                .JoinAsString(Tuple.Create(", ", " und "));

            // The sentence is built from fixed text pieces with two input fields between them. The
            // start date uses the fixed day.month.year pattern. The duration field receives the
            // joined string built above, which may be empty.
            table.AddRow(row =>
            {
                row.Cells[1].AddParagraph(Styles.Text, par =>
                {
                    par.AddFormattedText(Styles.Text,
                        MigraDocPrintTexte.BefristetText2a);

                    MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText,
                        vertragsdauer.BefristetBeginntAm.ToString(
                            "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture));

                    par.AddFormattedText(Styles.Text,
                        MigraDocPrintTexte.BefristetText2b);

                    MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText, dauer);

                    par.AddFormattedText(Styles.Text,
                        MigraDocPrintTexte.BefristetText2c);
                });
            });

            // There are three outcomes. MV_Geschaeft adds no closing row. MV_Angemessen in the
            // Vollausnahmebereich gets the early-termination block with one checkbox line for each
            // party. Every other combination gets the single BefristetText3 row.
            if (MietvertragArt == MV_Geschaeft)
            {
                // no text
            }
            else if (MietvertragArt == MV_Angemessen &&
                     Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
            {
                // The checkbox characters are drawn in this separate 10-point Unicode font, not in
                // a document style. Each box is preceded by three non-breaking spaces, which keep
                // that leading gap from being collapsed.
                MigraDocCore.DocumentObjectModel.Font checkBoxFont =
                    new MigraDocCore.DocumentObjectModel.Font(
                        "Arial Unicode MS",
                        10);
                string checkBoxJa =
                    $"{new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3)}" +
                    $"{'☒'}";
                string checkBoxNein =
                    $"{new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3)}" +
                    $"{'☐'}";

                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungText1);
                    });
                });
                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.Format.LineSpacing =
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(1.0);

                        // A true VorzeitigeKuendigungVermieter prints the checked box and false
                        // prints the empty one. The date and period fields are filled either way,
                        // so the values always appear next to the box.
                        par.AddFormattedText(
                            (vertragsdauer.VorzeitigeKuendigungVermieter ?
                                 checkBoxJa : checkBoxNein),
                            checkBoxFont);
                        par.AddFormattedText(Styles.Text,
                            "\t" + MigraDocPrintTexte.VorzeitigeKuendigungVermieterText2a);

                        MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText,
                            vertragsdauer.VorzeitigeKuendigungAbVermieter
                            .ToString("dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture),
                            chars: 12);

                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungVermieterText2b);

                        // The period is formatted with "0", so no decimal places are printed. This
                        // field has chars set to 3 and the date field has chars set to 12.
                        MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText,
                            vertragsdauer.VorzeitigeKuendigungFristVermieter
                            .ToString("0", System.Globalization.CultureInfo.CurrentCulture),
                            chars: 3);

                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungVermieterText2c);

                        // Both indent values are 7 mm. The tenant line below uses the same values,
                        // so the two checkbox lines align.
                        MigraDocHelperFunctions.SetIndent(par,
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(7),
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(7));
                    });
                });

                // This row mirrors the landlord row, using the tenant flag, date and period.
                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.Format.LineSpacing =
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(1.0);

                        par.AddFormattedText(
                            (vertragsdauer.VorzeitigeKuendigungMieter ?
                                 checkBoxJa : checkBoxNein),
                            checkBoxFont);
                        par.AddFormattedText(Styles.Text,
                            "\t" + MigraDocPrintTexte.VorzeitigeKuendigungMieterText2a);

                        MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText,
                            vertragsdauer.VorzeitigeKuendigungAbMieter
                            .ToString("dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture),
                            chars: 12);

                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungMieterText2b);

                        MigraDocHelperFunctions.AddFormattedTextInput(par, Styles.InputText,
                            vertragsdauer.VorzeitigeKuendigungFristMieter
                            .ToString("0", System.Globalization.CultureInfo.CurrentCulture),
                            chars: 3);

                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungMieterText2c);

                        MigraDocHelperFunctions.SetIndent(par,
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(7),
                            MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(7));
                    });
                });

                // VorzeitigeKuendigungText3 closes the block and is printed only in this branch.
                // It takes the place of BefristetText3.
                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.VorzeitigeKuendigungText3);
                    });
                });
            }
            else
            {
                table.AddRow(row =>
                {
                    row.Cells[1].AddParagraph(Styles.Text, par =>
                    {
                        par.AddFormattedText(Styles.Text,
                            MigraDocPrintTexte.BefristetText3);
                    });
                });
            }

            // Column 0 is sized as NoWrap so the number stays on one line. Column 1 is sized as
            // MaximumWidth30. Both are fitted to the print area width of the section's page setup.
            new ColumnAttributesList()
                .Append(table.Columns[0], 0, 0, SizeType.NoWrap, 1d)
                .Append(table.Columns[1], 0, 0, SizeType.MaximumWidth30, 1d)
                .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(
                        section.PageSetup));

            return this;
        }


        /// <summary>
        /// The section is printed only when the combination is not MV_Angemessen in the
        /// Vollausnahmebereich and ShowKuendigungsgrund is set. It gets a numbered heading followed
        /// by two input-style rows holding the reason texts.
        /// </summary>
        private PrintVertrag AppendVertragsdauerWichtigerKuendigungsgrund(
            IReadOnlyVertragsdauer vertragsdauer)
        {
            if (vertragsdauer == null)
            {
                throw new ArgumentNullException(nameof(vertragsdauer));
            }

            // This is exactly the combination for which the fixed-term method prints the
            // early-termination block, so the two sections never both appear. The return comes
            // before IncNumbering, so no number is used up.
            if ((MietvertragArt == MV_Angemessen) &&
                (Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich))
            {
                return this;
            }

            // Wichtiger Kuendigungsgrund
            if (!vertragsdauer.ShowKuendigungsgrund)
            {
                return this;
            }

            MigraDocCore.DocumentObjectModel.Section section =
                Document.LastSection;
            // Unlike the method above, this table is created with three rows up front, which is
            // what makes Rows[0] to Rows[2] available below without AddRow.
            MigraDocCore.DocumentObjectModel.Tables.Table table =
                MigraDocHelperFunctions.CreateTable(section, 2, 3)
                .WithColumn(0, col =>
                {
                    col.Width = NumberingColumnWidth;
                })
                .WithColumn(1, col =>
                {
                    col.Width = MigraDocCore.DocumentObjectModel.Unit.FromMillimeter(10);
                });

            // Only row 0 receives a number. Rows 1 and 2 leave column 0 empty, so the reasons sit
            // under the heading text.
            table.Rows[0].SetCellText(0,
                $"{IncNumbering(1, 1)}.");
            table.Rows[0].SetCellText(1, MigraDocPrintTexte.ZusaetzlicherKuendigungsgrund,
                alignment: MigraDocCore.DocumentObjectModel.ParagraphAlignment.Justify);
            // Both reason rows are written even when a reason is empty. They use inputTextMode, so
            // they are set as input text like the fields in the fixed-term sentence.
            table.Rows[1].SetCellText(1, vertragsdauer.Kuendigungsgrund1,
                alignment: MigraDocCore.DocumentObjectModel.ParagraphAlignment.Justify,
                inputTextMode: true);
            table.Rows[2].SetCellText(1, vertragsdauer.Kuendigungsgrund2,
                alignment: MigraDocCore.DocumentObjectModel.ParagraphAlignment.Justify,
                inputTextMode: true);

            // The columns use the same sizing as the fixed-term table, so both sections share the
            // same column widths on a page.
            new ColumnAttributesList()
                .Append(table.Columns[0], 0, 0, SizeType.NoWrap, 1d)
                .Append(table.Columns[1], 0, 0, SizeType.MaximumWidth30, 1d)
                .AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(
                        section.PageSetup));

            return this;
        }

    }
}
