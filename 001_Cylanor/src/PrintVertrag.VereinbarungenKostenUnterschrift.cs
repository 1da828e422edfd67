/*
 * Appends the closing parts of a contract to the last section of the MigraDoc `Document`: a
 * numbered block of further agreements, a cost block with monthly and yearly rent, and a signature
 * frame. Each method writes into `Document.LastSection` and returns `this`, so calls can be
 * chained, and the blocks appear in the order the caller invokes them. Fixed wording comes from
 * the `MigraDocPrintTexte` resources, while user-entered values are styled with
 * `Styles.InputText`. Column widths are settled through `ColumnAttributesList.AutoSizeColumns`
 * against the print area width of the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using Utilities;
using Utilities.MigraDoc;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace Cylanor
{
	public sealed partial class PrintVertrag
	{
		/// <summary>
		/// Builds a two-column table with numbers on the left and text on the right. A null
		/// `weitereVereinbarungen` or a null `Vereinbarungen` counts as empty, and empty or
		/// whitespace notes are later replaced by a standard sentence.
		/// </summary>
		public PrintVertrag AppendSonstigeVereinbarungen(IReadOnlyWeitereVereinbarungen weitereVereinbarungen)
		{
			var last_sec = Document.LastSection;
			var resource_man = MigraDocPrintTexte.ResourceManager;
			var sonstige_vereinbarungen = weitereVereinbarungen?.Vereinbarungen ?? String.Empty;

			var numbering_table = Document.LastSection.CreateTable(2)
				.WithColumn(0, col => col.Width = NumberingColumnWidth)
				.WithColumn(1, col => col.Width = Unit.FromMillimeter(10));
			numbering_table.BottomPadding = Styles.Text.ParagraphFormat.SpaceAfter;
				
			numbering_table.AddRow(row =>
			{
				AddHeading(row[0].AddParagraph(), MigraDocPrintTexte.SonstigeVereinbarungenUeberschrift, 1);
				// The heading cell spans both columns, and `KeepWith = 1` keeps it on the same
				// page as the first paragraph row.
				row[0].MergeRight = 1;
				row.KeepWith = 1;
			});
			
			// Absaetze aus .resx entnehmen
			var index = 1;
			Row last_row = null;
            // Reads resources `SonstigeVereinbarungenAbsatz1`, `2`, … until the first key that
            // returns null, so a gap in the numbering ends the loop and later paragraphs are not
            // printed.
            while (true)
			{
				// The key suffix uses the invariant culture so the digits stay plain, while the
				// text itself is looked up for the current UI culture.
				var absatz = resource_man.GetString("SonstigeVereinbarungenAbsatz" + index.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);				
				if (absatz == null)
                    break;
				else
					last_row = numbering_table.AddRow(row =>
					{
						// Each resource paragraph gets the next number from `IncNumbering(1, 1)`,
						// and each piece split at `Environment.NewLine` becomes its own justified
						// paragraph in the same cell.
						row.SetCellText(0, IncNumbering(1, 1) + ".");
						foreach (var text in Regex.Split(absatz, Environment.NewLine))
							row.Cells[1].AddParagraph(Styles.Text, par =>
							{
								par.Format.Alignment = ParagraphAlignment.Justify;
								par.AddFormattedText(Styles.Text, text);
							});
					});
                index++;
            }

			var text_to_print = sonstige_vereinbarungen;
			
			// if the notes are empty take the standard text
			if (String.IsNullOrWhiteSpace(sonstige_vereinbarungen))
				text_to_print = "keine sonstigen Vereinbarungen";
			
			var user_defined_rows = new List<Row>();
			// User text gets one unnumbered row per line, and those rows are collected so
			// page-break hints can be set on them afterwards.
			foreach (var text in Regex.Split(text_to_print, Environment.NewLine))
				user_defined_rows.Add( numbering_table.AddRow(row =>
					row.Cells[1].AddParagraph(Styles.Text, par =>
					{
						par.Format.Alignment = ParagraphAlignment.Justify;
						par.AddFormattedText(Styles.InputText, text);
					})));

			// try to avoid page split in the section
			if( user_defined_rows.Count >= 5 )
			{
				// With at least five user rows, the last resource row is kept with the next two
				// rows and the first user row with the second.
				if (last_row != null)
					last_row.KeepWith = 2;
				user_defined_rows[0].KeepWith = 1;
                for(int row_index = 1; row_index <= 2; row_index++)
				{
					// The loop ties the tail together. With five rows, `row_index` 1 sets
					// rows[3].KeepWith = 1 and `row_index` 2 sets rows[2].KeepWith = 2, so the
					// last three lines stay on one page.
					var row_number = user_defined_rows.Count - 1 - row_index;
					user_defined_rows[row_number].KeepWith = row_index;
				}
			}
			else if (last_row != null && user_defined_rows.Count >= 1)
				last_row.KeepWith = 1;

			// The number column keeps its absolute width, and the text column takes the rest of
			// the print area.
			new ColumnAttributesList()
				.Append(numbering_table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(numbering_table.Columns[1], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.AutoSizeColumns(last_sec.PageSetup.GetPrintAreaWidth());

			return this;
		}
		
		public PrintVertrag AppendKosten(IReadOnlyKosten kosten)
		{
			// `kosten` is required and a null value throws.
			if (kosten == null)
				throw new ArgumentNullException(nameof(kosten));
			
			var sec = Document.LastSection;
			var heading = MigraDocPrintTexte.KostenUeberschrift;
			if (MietvertragArt == MV_Geschaeft)
				heading = "{0} (Rechtsgeschäftsgebühr)";
			// Non-breaking spaces join the fixed text to the fee input so a line break cannot
			// separate them.
			var text1 = MigraDocPrintTexte.KostenText1 + Utilities.MigraDoc.Utils.NON_BREAKING_SPACE.ToString();
			var text2 = Utilities.MigraDoc.Utils.NON_BREAKING_SPACE.ToString() + MigraDocPrintTexte.KostenText2;

			string kosten_text = kosten.Gebuehren.ToString() + " ";

			AddHeading(sec, heading, 1);
			sec.AddParagraph(Styles.Text, par =>
			{
				par.Format.Alignment = ParagraphAlignment.Justify;
				par.AddFormattedText(Styles.Text, text1);
				// The fee is shown as an input field eight units wide with centred text.
				par.AddFormattedTextInput(Styles.InputText, kosten_text, 8, ParagraphAlignment.Center);
				par.AddFormattedText(Styles.Text, text2);
			});
			// The empty paragraph adds space before the rent table.
			sec.AddParagraph();
			// The middle column is fixed at 40 mm for the amounts, and `AppendRow(null)` inserts a
			// blank row between the monthly and yearly lines. The "inkl. USt" note appears only
			// when `MietzinsInklUSt` is set.
			var table = Document.LastSection.CreateTable(3)
				.WithColumn(1, column => column.Width = Unit.FromMillimeter(40))
				.AppendRow(row =>
				{
					row.SetCellText(0, "monatlich Euro", alignment: ParagraphAlignment.Right);
					row.SetCellText(1, ToString(kosten.MietzinsProMonat, "#,##0.00"), false, true, ParagraphAlignment.Right);
					if (kosten.MietzinsInklUSt)
						row.SetCellText(2, "inkl. USt", true, true, ParagraphAlignment.Left);
				})
				.AppendRow(null)
				.AppendRow(row =>
				{
					row.SetCellText(0, "somit für das Jahr Euro", alignment: ParagraphAlignment.Right);
					row.SetCellText(1, ToString(kosten.MietzinsProJahr, "#,##0.00"), false, true, ParagraphAlignment.Right);
					if (kosten.MietzinsInklUSt)
						row.SetCellText(2, "inkl. USt", true, true, ParagraphAlignment.Left);
				});
			// The label column fills the remaining width and the note column sizes itself to its
			// content.
			new ColumnAttributesList()
				.Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(table.Columns[2], Unit.Zero, Unit.Zero, SizeType.Auto, 1)
				.AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());
			return this;
		}

		/// <summary>
		/// Attachments are always printed by this overload.
		/// </summary>
		public PrintVertrag AppendUnterschrift(IReadOnlyUnterschrift unterschrift)
		{
			if (unterschrift == null)
				throw new ArgumentNullException(nameof(unterschrift));
			// This overload always passes `printBeilagen` as true.
			return AppendUnterschrift(unterschrift.Ort, unterschrift.Datum, true, unterschrift.Beilagen);
		}

		/// <param name="printBeilagen">Drucke 1.5 cm weniger, da der Abschnitt "Beilagen: [Anzahl] aufzunehmen ist.</param>
		public PrintVertrag AppendUnterschrift(string ort, DateTime? datum, bool printBeilagen, int? beilagen)
		{
			// `KeepWithNext` on the preceding paragraph keeps it on the same page as the signature
			// frame that follows.
			Document.LastSection.LastParagraph.Format.KeepWithNext = true;
			
			var height = UnterschriftHeight;
			// Without the Beilagen line the frame is 1.5 cm shorter than `UnterschriftHeight`.
			if (!printBeilagen)
				height -= Unit.FromCentimeter(1.5);

			var text_frame = Document.LastSection.AddTextFrame(textFrame =>
			{
				textFrame.Width = Document.LastSection.PageSetup.GetPrintAreaWidth();
				textFrame.Height = height;
				// Undefined positions together with margin- and paragraph-relative anchoring place
				// the frame inline in the text flow, at full print width.
				textFrame.Left = ShapePosition.Undefined;
				textFrame.Top = ShapePosition.Undefined;
				textFrame.RelativeHorizontal = RelativeHorizontal.Margin;
				textFrame.RelativeVertical = RelativeVertical.Paragraph;
				// remove the visibility of the border around the textframe
				textFrame.LineFormat.Visible = false;
			});
			text_frame.AddParagraph();
			text_frame.AddParagraph();

			// The five columns centre the place, "am" and date between two flexible outer columns.
			var table = text_frame.CreateTable(5);
			table.Columns[1].Width = Unit.FromMillimeter(40d);
			table.Columns[3].Width = Unit.FromMillimeter(40d);
			table.AddRow(row =>
			{
				row.SetCellText(1, ort, false, true, ParagraphAlignment.Center);
				row.SetCellText(2, "am", bold: true, alignment: ParagraphAlignment.Right);
				// A null date prints as an empty string; otherwise it prints as dd.MM.yyyy.
				row.SetCellText(3, NullableUtils.ToString(datum, "dd.MM.yyyy", CultureInfo.CurrentCulture, String.Empty), false, true, ParagraphAlignment.Center);
			});
			new ColumnAttributesList()
				.Append(table.Columns[0], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.Append(table.Columns[1], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(table.Columns[2], Unit.Zero, Unit.Zero, SizeType.Auto, 1)
				.Append(table.Columns[3], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(table.Columns[4], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());

			// Five empty paragraphs leave vertical room for the handwritten signatures.
			for (var i = 1; i <= 5; i++)
				text_frame.AddParagraph();

			// Two 60 mm signature columns are separated by an 8 mm gap; the first row holds empty
			// cells and the second row holds the Vermieter and Mieter labels.
			var table2 = text_frame.CreateTable(5);
			table2.Columns[1].Width = Unit.FromMillimeter(60d);
			table2.Columns[2].Width = Unit.FromMillimeter(8d);
			table2.Columns[3].Width = Unit.FromMillimeter(60d);

			table2.AddRow(row =>
			{
				row.SetCellText(1, String.Empty, false, true, ParagraphAlignment.Center);
				row.SetCellText(3, String.Empty, false, true, ParagraphAlignment.Center);
			});
			table2.AddRow(row =>
			{
				row.SetCellText(1, "Vermieter", alignment: ParagraphAlignment.Center);
				row.SetCellText(3, "Mieter", alignment: ParagraphAlignment.Center);
			});
			new ColumnAttributesList()
				.Append(table2.Columns[0], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.Append(table2.Columns[1], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(table2.Columns[2], Unit.Zero, Unit.Zero, SizeType.Auto, 1)
				.Append(table2.Columns[3], Unit.Zero, Unit.Zero, SizeType.Absolute, 1)
				.Append(table2.Columns[4], Unit.Zero, Unit.Zero, SizeType.Fraction, 1)
				.AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());

			if (printBeilagen)
			{
				text_frame.AddParagraph();
				// The count is printed when present, otherwise "keine". The field width is its
				// length plus 2, so "3" gets width 3 and "keine" gets width 7.
				var beilagen_anzahl = beilagen.HasValue
					? beilagen.Value.ToString(CultureInfo.CurrentCulture)
					: "keine";
				text_frame.AddParagraph(Styles.Text, par =>
				{
					par.AddFormattedText(Styles.Text, "Beilagen:");
					par.AddFormattedTextInput(Styles.InputText, beilagen_anzahl, beilagen_anzahl.Length + 2, ParagraphAlignment.Center);
				});
			}

			return this;
		}
	}
}
