/*
 * Builds the "Mietgegenstand" and "Vertragsdauer" sections of a rental contract as MigraDoc tables
 * appended to the document's last section, choosing rows and their order from MietvertragArt and
 * Anwendungsbereich. AppendMietgegenstand is the public entry: it writes the heading and address,
 * then calls the private builders in a sequence that depends on the contract type. Every builder
 * returns this so calls can be chained. Numbered rows draw their number from IncNumbering, so the
 * call order fixes the printed numbering.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDoc.RtfRendering;
using Utilities;
using Utilities.MigraDoc;

namespace Cylanor
{
	public sealed partial class PrintVertrag
	{
		/// <summary>
		/// Adds the category table for a Kategorie D contract, or a four-column category row. When
		/// MietvertragArt is MV_Angemessen outside the Vollanwendungsbereich, neither branch runs
		/// and nothing is appended.
		/// </summary>
		PrintVertrag AppendMietgegenstandKategorie(IReadOnlyTopKategorie topKategorie)
		{
			// Only read inside the Kategorie D branch, where it supplies the document used to
			// measure the row text.
			var sec = Document.LastSection;

			if (MietvertragArt==MV_KategorieD)
			{
				// Die Tabelle für Kategorie D ist an die Formular-Vorlage angelehnt.

				var table=Document.LastSection.CreateTable(2).WithColumn(0,col=> col.Width=NumberingColumnWidth);

				// The check-box glyphs are written in this font rather than the text style, and
				// the same font is used to measure their width below.
				var checkBoxFont=new Font("Arial Unicode MS", 10);

				var SPACE=new string(Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3);
				// Exactly one box is ticked: if Brauchbar is true, row 0 gets three non-breaking
				// spaces plus ☒ and row 1 gets ☐; if it is false, the marks swap.
				var check=new string[] { topKategorie.Brauchbar ? SPACE+'☒' : SPACE+'☐',
										 !topKategorie.Brauchbar ? SPACE+'☒' : SPACE+'☐' };
				// The leading space keeps the word apart from the box glyph.
				var rowText=new string[] { " brauchbarem", " nicht brauchbarem" };

				/// Header.
				table.AddRow(row => row.SetCellText(1, "Die Wohnung ist in (Zutreffendes ankreuzen):", true, false, ParagraphAlignment.Left));

				// Tracks the widest option row so column 1 can be set to at least that width.
				var minW=Unit.FromCentimeter(0);
				// Bounded by both arrays, so a length mismatch cannot index past either one; both
				// hold two entries here.
				for (int i=0; i<check.Length && i<rowText.Length; ++i)
				{
					table.AddRow(row => { row[1].AddParagraph(Styles.Text, par => {
														par.AddFormattedText(check[i], checkBoxFont);
														par.AddFormattedText(Styles.Text, rowText[i]);
													});
										  // Row width is the glyph width, plus a 0.5 cm gap, plus
										  // the word's width in the text style font. For example,
										  // 0.6 cm + 0.5 cm + 2.4 cm gives 3.5 cm.
										  var w=(Unit)(checkBoxFont.GetTextWidth(check[i]) +
										               Unit.FromCentimeter(0.5) +
										               sec.Document.GetTextWidth(Styles.Text.Font, rowText[i]));
										  if (minW<w) minW=w;
					});
				}
				// Assigned before the autosize step below, which treats column 1 as the fill
				// column.
				table.Columns[1].Width=minW;

				// The "Zustand" label comes after both option rows, matching the form layout.
				table.AddRow(row => row.SetCellText(1, "Zustand", true, false, ParagraphAlignment.Left));

				/// Apply column width and autosize.
				new ColumnAttributesList().Append(table.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
										  .Append(table.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
										  .AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());
			}
			else if (MietvertragArt!=MV_Angemessen || Anwendungsbereich==Anwendungsbereich.Vollanwendungsbereich)
			{
				// Tabelle Kategorie angelehnt an Formular-Vorlage.

				var table=Document.LastSection.CreateTable(4).WithColumn(0,col=> col.Width=NumberingColumnWidth)
															   .WithColumn(3,col=> col.Width=Unit.FromCentimeter(1.0));

				/// Kategorie.
				table.AddRow(row => { row.SetCellText(1, MigraDocPrintTexte.KategorieText2, false, false, ParagraphAlignment.Justify);
									  // Column 2 is an AutoSize label column and column 3 a fixed
									  // 1 cm value column, so the category value stays narrow
									  // while the justified text fills the rest.
									  row.SetCellText(2, "Kat.", true, false, ParagraphAlignment.Left);
									  row.SetCellText(3, topKategorie.Kategorie, false, true, ParagraphAlignment.Justify);
				});

				/// Apply column width and autosize.
				new ColumnAttributesList().Append(table.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
										  .Append(table.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
										  .Append(table.Columns[2], 0, 0, Utilities.MigraDoc.SizeType.AutoSize, 1)
										  .Append(table.Columns[3], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
										  .AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());

			}

			return this;
		}

		/// <summary>
		/// Writes the intended-use text for the current contract type into a two-column table whose
		/// first column holds numbering.
		/// </summary>
		PrintVertrag AppendMietgegenstandVerwendungszweck(IReadOnlyTopVerwendungszweck topVerwendungszweck)
		{
			Table t = Document.LastSection.CreateTable(2).WithColumn(0,col=> col.Width=NumberingColumnWidth);

			// Only the business contract consumes numbers here: two, on its first and fifth rows.
			// The fourth row is left empty as a spacer.
			if (MietvertragArt==MV_Geschaeft)
			{
				t.AddRows(row => {
									row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture)+".", false, false, ParagraphAlignment.Left);
									row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckGeschaeftText1a, false, false, ParagraphAlignment.Justify);
								}, row => row.SetCellText(1, topVerwendungszweck.Geschaeftszweck, false, true, ParagraphAlignment.Justify),
								   row => row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckGeschaeftText1b, false, false, ParagraphAlignment.Justify),
								   row => {},
								   row => { row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture)+".", false, false, ParagraphAlignment.Left);
											row.SetCellText(1, MigraDocPrintTexte.VerwendungszwecksGeschaeftText2, false, false, ParagraphAlignment.Justify);});
			}
			else if (MietvertragArt==MV_Angemessen && Anwendungsbereich!=Anwendungsbereich.Vollanwendungsbereich)
			{
				// Only Teilanwendungsbereich and Vollausnahmebereich add rows. Any other value
				// leaves the table without rows, although the columns are still sized.
				if (Anwendungsbereich==Anwendungsbereich.Teilanwendungsbereich)
				{
					t.AddRow(row => row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckAngemessen_TeilanawendungText1, false, false, ParagraphAlignment.Justify));
				}
				else /// Ausnahmebereiche:
				if (Anwendungsbereich==Anwendungsbereich.Vollausnahmebereich)
				{
					t.AddRows(row => row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckAngemessen_VollausnahnmeText1, false, false, ParagraphAlignment.Justify),
							  row => row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckAngemessen_VollausnahnmeText2, false, false, ParagraphAlignment.Justify));
				}
			}
			else
			{
				// Used for every contract type not handled above, including MV_Angemessen in the
				// Vollanwendungsbereich.
				t.AddRow(row => row.SetCellText(1, MigraDocPrintTexte.VerwendungszweckText1, false, false, ParagraphAlignment.Justify));
			}

			new ColumnAttributesList().Append(t.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
									  .Append(t.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
									  .AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());

			return this;
		}

		/// <summary>
		/// Lists shared facilities. The first row's text spans columns 1 and 2 through mergeRight,
		/// and the second row pairs the elevator word with a free-text list.
		/// </summary>
		PrintVertrag AppendMietgegenstandGemeinschaftsanlagen(IReadOnlyTopGemeinschaftsanlagen topGemeinschaftsanlagen)
		{
			Table t = Document.LastSection.CreateTable(3).WithColumn(0,col=> col.Width=NumberingColumnWidth);

			t.AddRow(row => { row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture)+".", false, false, ParagraphAlignment.Left);
							  row.SetCellText(1, "Der Mieter ist berechtigt, folgende Gemeinschaftseinrichtungen und -anlagen mitzubenutzen:", false, false, ParagraphAlignment.Justify, spaceAfter: 1, mergeRight: 1);
			});
			// "Aufzug" is printed in strike-through style when the Aufzug flag is false. The comma
			// always uses the normal text style.
			t.AddRow(row => { row[1].SetText(new List<Style>() { topGemeinschaftsanlagen.Aufzug ? Styles.Text : Styles.StrikeThroughText, Styles.Text }, new List<string>() { "Aufzug", "," }, true, false, ParagraphAlignment.Left, Styles.Text);
			          		  row.SetCellText(2, topGemeinschaftsanlagen.Gemeinschaftsanlagen, false, true, ParagraphAlignment.Left);
			});

  		  	new ColumnAttributesList().Append(t.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
								   	  .Append(t.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.AutoSize, 1)
									  .Append(t.Columns[2], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
			  						  .AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());

			return this;
		}

		PrintVertrag AppendMietgegenstandSchluessel(IReadOnlyTopSchluessel topSchluessel)
		{
			// One numbered row with a sentence that embeds the key count as an input-styled field
			// between two fixed phrases.
			Table t = Document.LastSection.CreateTable(2).WithColumn(0,col=> col.Width=NumberingColumnWidth);

			t.AddRow(row =>
			{
				row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture)+".", false, false, ParagraphAlignment.Left);

				/// "Dem Mieter werden für die Vertragsdauer [ ] Schlüssel ausgehändigt."
				row.Cells[1].AddParagraph(Styles.Text,par=>
				{
					par.AddFormattedText(Styles.Text, "Dem Mieter werden für die Vertragsdauer");
					// The count is formatted with "G" in the current culture and written in the
					// InputText style, not the surrounding text style.
					par.AddFormattedTextInput(Styles.InputText, topSchluessel.Schluesselanzahl.ToString("G", CultureInfo.CurrentCulture, ""), 4, ParagraphAlignment.Center);
					par.AddFormattedText(Styles.Text, "Schlüssel ausgehändigt.");
				});
			});

			new ColumnAttributesList().Append(t.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
									  .Append(t.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
									  .AutoSizeColumns(Document.LastSection.PageSetup.GetPrintAreaWidth());
				 
			return this;
		}

		/// <summary>
		/// Both arguments are required; a null argument throws before anything is added to the
		/// document.
		/// </summary>
		public PrintVertrag AppendMietgegenstand(IReadOnlyVertragsparteien adresse, CtrlTopBeschreibung topbeschreibung)
		{
			if (adresse==null) throw new ArgumentNullException(nameof(adresse));
			if (topbeschreibung==null) throw new ArgumentNullException(nameof(topbeschreibung));

			var sec=Document.LastSection;

			AddHeading(sec, MigraDocPrintTexte.MietgegenstandUeberschrift, 1);

			// The single-family house address is used only when all three conditions hold:
			// MV_Angemessen, Vollausnahmebereich and IstEinfamilienhaus. Every other case prints
			// Objektadresse.
			if (MietvertragArt==MV_Angemessen &&
				Anwendungsbereich==Anwendungsbereich.Vollausnahmebereich && adresse.IstEinfamilienhaus)
			{
				AppendMietgegenstandAdresse(sec, adresse.Einfamilienhausadresse);
			}
			else
				AppendMietgegenstandAdresse(sec, adresse.Objektadresse);
			
			// The same CtrlTopBeschreibung instance is passed to every builder, each of which
			// reads its own part of it. Only MV_Angemessen adds AppendMietgegenstandIst.
			if (MietvertragArt==MV_Angemessen)
			{
				AppendMietgegenstandBestehendAus1_3(topbeschreibung, false);
				AppendMietgegenstandHeizung(topbeschreibung);
				AppendMietgegenstandWarmwasser(topbeschreibung);
				AppendMietgegenstandIst(topbeschreibung);
				AppendMietgegenstandWeitersMitvermietet(topbeschreibung);
				AppendMietgegenstandKategorie(topbeschreibung);
				AppendMietgegenstandNutzflaeche(topbeschreibung);
				AppendMietgegenstandVerwendungszweck(topbeschreibung);
			}
			else
			if (MietvertragArt==MV_Richtwert)
			{
				// Same sequence as the MV_Angemessen branch, minus the "Ist" section.
				AppendMietgegenstandBestehendAus1_3(topbeschreibung, false);
				AppendMietgegenstandHeizung(topbeschreibung);
				AppendMietgegenstandWarmwasser(topbeschreibung);

				AppendMietgegenstandWeitersMitvermietet(topbeschreibung);

				AppendMietgegenstandKategorie(topbeschreibung);
				AppendMietgegenstandNutzflaeche(topbeschreibung);

				AppendMietgegenstandVerwendungszweck(topbeschreibung);
			}
			else
			if (MietvertragArt==MV_KategorieD)
			{
				// Kategorie D passes true to BestehendAus1_3 and places the category table right
				// after heating, before hot water, so the numbering order differs from the other
				// types.
				AppendMietgegenstandBestehendAus1_3(topbeschreibung, true);
				AppendMietgegenstandHeizung(topbeschreibung);
				AppendMietgegenstandKategorie(topbeschreibung);
				AppendMietgegenstandWarmwasser(topbeschreibung);
				AppendMietgegenstandWeitersMitvermietet(topbeschreibung);

				AppendMietgegenstandNutzflaeche(topbeschreibung);
				AppendMietgegenstandVerwendungszweck(topbeschreibung);
			}
			else
			/// MietvertragArt==MV_Geschaeft
			if (MietvertragArt==MV_Geschaeft)
			{
				// Business contracts have no category section. The BestehendAus3 bit of
				// VisibleControls decides the flag: a nonzero AND result passes true.
				AppendMietgegenstandBestehendAus2_3(topbeschreibung, (topbeschreibung.VisibleControls & CtrlTopBeschreibung.ControlFlags.BestehendAus3)!=0);
				AppendMietgegenstandHeizung(topbeschreibung);
				AppendMietgegenstandWarmwasser(topbeschreibung);
				AppendMietgegenstandWeitersMitvermietet(topbeschreibung);

				AppendMietgegenstandNutzflaeche(topbeschreibung);
				AppendMietgegenstandVerwendungszweck(topbeschreibung);
			}

			// Runs for every contract type. An unlisted MietvertragArt therefore gets only the
			// heading, address, facilities and keys.
			AppendMietgegenstandGemeinschaftsanlagen(topbeschreibung);
			AppendMietgegenstandSchluessel(topbeschreibung);

			return this;
		}

		/// <summary>
		/// Writes the duration heading, then either the fixed-term or open-ended text, then the
		/// optional termination-reason block and the optional Covid-19 paragraph, in that order.
		/// </summary>
		public PrintVertrag AppendVertragsdauer(IReadOnlyVertragsdauer vertragsdauer, bool printCovid19)
		{
			if (vertragsdauer==null) throw new ArgumentNullException(nameof(vertragsdauer));

			AddHeading(Document.LastSection, MigraDocPrintTexte.VertragsdauerUeberschrift, 1);

			if (!vertragsdauer.IstBefristet)
			{
				AppendVertragsdauerUnbefristet(vertragsdauer);
			}
			else
			{
				AppendVertragsdauerBefristet(vertragsdauer);
			}

			// The termination-reason block depends only on ShowKuendigungsgrund, independent of
			// whether the contract is fixed-term.
			if (vertragsdauer.ShowKuendigungsgrund)
				AppendVertragsdauerWichtigerKuendigungsgrund(vertragsdauer);

			if (printCovid19)
			{
				var sec=Document.LastSection;

				// Column 1 starts at 1 cm, but the autosize step below marks it as Fill, so it is
				// stretched across the print area.
				var table=sec.CreateTable(2).WithColumn(0,col=> col.Width=NumberingColumnWidth)
											.WithColumn(1,col=> col.Width=Unit.FromCentimeter(1.0d));

				table.AppendRow(row => { row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture)+".", false, false, ParagraphAlignment.Left);
										 // The paragraph text comes from GetText under the key
										 // "VertragsdauerCovid19", and this row takes the next
										 // number from IncNumbering.
										 row.SetCellText(1, GetText("VertragsdauerCovid19", ""), false, false, ParagraphAlignment.Justify);
				});

				new ColumnAttributesList().Append(table.Columns[0], 0, 0, Utilities.MigraDoc.SizeType.Sized, 1)
					   			  		  .Append(table.Columns[1], 0, 0, Utilities.MigraDoc.SizeType.Fill, 1)
				                          .AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());
			}

			return this;
		}
	}
}
