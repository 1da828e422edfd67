/*
 * Builds the tables of a rental contract's "Mietgegenstand" section and adds them to the last
 * section of the shared `Document`. Each method creates tables with a narrow fixed numbering
 * column followed by text columns, fills them from a read-only description object, then sizes the
 * columns to the page's print width. Some methods change their output according to the
 * `Anwendungsbereich` and `MietvertragArt` state of the partial class. Every method returns
 * `this`, so calls can be chained; the order of the calls sets the order of the tables in the
 * document.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDoc.RtfRendering;
using Utilities;
using Utilities.MigraDoc;

namespace Cylanor
{
   public sealed partial class PrintVertrag
   {
      /// <summary>
      /// Adds a heading row and four checkbox rows showing which special case applies to the flat.
      /// Nothing is added for `Vollanwendungsbereich` or `NormalerMietvertrag`.
      /// </summary>
      PrintVertrag AppendMietgegenstandIst(IReadOnlyWohnungIst topbeschreibung)
      {
         if (Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich
            || Anwendungsbereich == Anwendungsbereich.NormalerMietvertrag)
            return this;
          
         // Tables always go into the last section, so the document needs at least one section
         // before this call.
         Section section = Document.LastSection;

         Table table =  section.CreateTable( 0, 0, Unit.FromMillimeter( 3 ) )
            .AppendColumn( width: NumberingColumnWidth ).AppendColumn();

         table.AddRow( row =>
         {
            row.SetCellText( 1, GetText( "MietgegenstandIst1" ));

         } );
         // Column 0 keeps `NumberingColumnWidth`; column 1 takes the rest of the print area width.
         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( section.PageSetup.GetPrintAreaWidth() );

         // Column 1 is set to 10 mm here, but the `AutoSizeColumns` call after the loop recomputes
         // both widths.
         table = section.CreateTable( 2, 0, Unit.FromMillimeter( 1 ) ).WithColumn( 0, col => col.Width = NumberingColumnWidth )
            .WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         // The checkbox glyphs are written in this font, while the label text next to them uses
         // `Styles.Text`.
         var checkBoxFont = new Font( "Arial Unicode MS", 10 );

         const char checkChar = '☒';
         const char emptyChar = '☐';

         // checkbox 
         string checkbox = new string( Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3 ) + checkChar.ToString( CultureInfo.CurrentCulture );
         string emptybox = new string( Utilities.MigraDoc.Utils.NON_BREAKING_SPACE, 3 ) + emptyChar.ToString( CultureInfo.CurrentCulture );

         // The four flags are in the same order as texts 2a to 2d below, so entry i of `check`
         // belongs to `rowText[i]`. `Teilanwendungsbereich` uses the new-build, attic, extension
         // and condominium flags; any other area uses the service-flat, six-month, holiday-flat
         // and one-or-two-unit-house flags.
         string[] check = Anwendungsbereich == Anwendungsbereich.Teilanwendungsbereich
            ? new[] { topbeschreibung.NichtGefoerderterNeubau ? checkbox : emptybox,
               topbeschreibung.Dachausbau ? checkbox : emptybox,
               topbeschreibung.Zubau ? checkbox : emptybox,
               topbeschreibung.Wohnungseigentum ? checkbox : emptybox }
            : new[] { topbeschreibung.Dienstwohnung ? checkbox : emptybox,
               topbeschreibung.Sechsmonatsvertrag ? checkbox : emptybox,
               topbeschreibung.Ferienwohnung ? checkbox : emptybox,
               topbeschreibung.EinOderZweiObjekthaus ? checkbox : emptybox };
         
         string[] rowText = new[]{
            "\t" + GetText( "MietgegenstandIst2a" ),
            "\t" + GetText( "MietgegenstandIst2b" ),
            "\t" + GetText( "MietgegenstandIst2c" ),
            "\t" + GetText( "MietgegenstandIst2d" ) };

         // Looping to the shorter length means arrays of unequal length never cause an index
         // overflow. Both arrays have four entries, so four rows are written.
         for (int i = 0; i < check.Length && i < rowText.Length; i++)
         {
            table.AddRow( row =>
            {
               row[1].AddParagraph( Styles.Text, par =>
               {
                  par.AddFormattedText( check[i], checkBoxFont );
                  par.AddFormattedText( Styles.Text, rowText[i] );
                  par.SetIndent( Unit.FromMillimeter( 7 ), Unit.FromMillimeter( 7 ) );
               } );
            } );
         }
         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( section.PageSetup.GetPrintAreaWidth() );


         return this;
      }


      PrintVertrag AppendMietgegenstandBestehendAus1_3( IReadOnlyTopBestehtAus topbeschreibung, bool zeile3 )
      {
         Section section = Document.LastSection;
         CultureInfo cc = CultureInfo.CurrentCulture;

         Table table = section.CreateTable( 7, 0, Unit.FromMillimeter( 1.5 ) ).WithColumn( 0, col => col.Width = NumberingColumnWidth )
            .WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         table.AddRow( row =>
         {
            // Only the `MV_Angemessen` contract in `Vollausnahmebereich` gets the full sentence
            // start; all other cases use the shorter phrase.
            if (MietvertragArt == MV_Angemessen && Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
               row.SetCellText( 1, "Der Mietgegenstand besteht aus", true );
            else
               row.SetCellText( 1, "bestehend aus", true );

            // The format "0.##" prints at most two decimals, so 3 becomes "3" and 2.5 becomes
            // "2.5", with the decimal separator of the current culture. The last argument gives an
            // empty string as the text when there is no value.
            row.SetCellText( 2, NullableUtils.ToString( topbeschreibung.AnzahlZimmer, "0.##", cc, "" ), false, true, ParagraphAlignment.Center );
            row.SetCellText( 3, "Zimmer(n),", true );
            row.SetCellText( 4, NullableUtils.ToString( topbeschreibung.AnzahlKabinette, "0.##", cc, "" ), false, true, ParagraphAlignment.Center );

            // A null count and a count of 0 are treated the same, so "Kabinett(en)" is struck
            // through in both cases.
            bool nullKabinett = topbeschreibung.AnzahlKabinette.GetValueOrDefault() == 0;

            // base zeile1: "Kabinett(en)"
            var punkte = new List<string> { "Kabinett(en)", ", Küche", ", (", "Kochnische", "), ", "Baderaum", ", (", "Badegelegenheit", "), ", "Vorraum", ", " };

            // missing kabinett
            var format = new List<Style>() { nullKabinett ? Styles.StrikeThroughText : Styles.Text,
               topbeschreibung.Kueche ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
               topbeschreibung.Kochnische ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
               topbeschreibung.Baderaum ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
               topbeschreibung.Badegelegenheit ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
               topbeschreibung.Vorraum ? Styles.Text : Styles.StrikeThroughText, Styles.Text };

            // "Klosett" goes on this first line unless the contract is `MV_Angemessen` in
            // `Vollausnahmebereich`. In that case it moves to the start of the second line (see
            // below), so it appears exactly once either way.
            if (!( MietvertragArt == MV_Angemessen && Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich ))
            {
               punkte.AddRange( new[] { "Klosett", ", " } );
               format.AddRange( new[] { topbeschreibung.Klosett ? Styles.Text : Styles.StrikeThroughText, Styles.Text } );
            }

            MigraDocHelperFunctions.SetText( row[5], format, punkte, true, false, ParagraphAlignment.Left, Styles.Text );

         } );

         // Columns 1, 3 and 5 (label and items) fit their content. The two count columns 2 and 4
         // share the remaining width as equal relative parts.
         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Auto, 1 )
            .Append( table.Columns[2], 0, 0, SizeType.Relative, 1 )
            .Append( table.Columns[3], 0, 0, SizeType.Auto, 1 )
            .Append( table.Columns[4], 0, 0, SizeType.Relative, 1 )
            .Append( table.Columns[5], 0, 0, SizeType.Auto, 1 )
            .AutoSizeColumns( section.PageSetup.GetPrintAreaWidth() );


         table = section.CreateTable( 3, 0, Unit.FromMillimeter( 1.5 ) ).WithColumn( 0, col => col.Width = NumberingColumnWidth )
            .WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         var punkteZ2 = new List<string> { "Abstellraum", ", ", "Kellerabteil", ", " };
         var formateZ2 = new List<Style>() { topbeschreibung.Abstellraum ? Styles.Text : Styles.StrikeThroughText, Styles.Text, topbeschreibung.Kellerabteil ? Styles.Text : Styles.StrikeThroughText, Styles.Text };
         // This is the counterpart of the condition on the first line: "Klosett" is inserted
         // before "Abstellraum" here.
         if (MietvertragArt == MV_Angemessen && Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
         {
            punkteZ2.InsertRange( 0, new[] { "Klosett", ", " } );
            formateZ2.InsertRange( 0, new[] { topbeschreibung.Klosett ? Styles.Text : Styles.StrikeThroughText, Styles.Text } );
         }
         // Garage and garden are listed only in the `MV_Angemessen`/`Vollausnahmebereich` case.
         if (MietvertragArt == MV_Angemessen && Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
         {
            punkteZ2.AddRange( new[] { "Garage", ", ", "Garten zur Alleinbenutzung", ", " } );
            formateZ2.AddRange( new[] { topbeschreibung.Garage ? Styles.Text : Styles.StrikeThroughText, Styles.Text,
               topbeschreibung.Garten ? Styles.Text : Styles.StrikeThroughText, Styles.Text } );
         }

         table.AppendRow( row =>
         {
            MigraDocHelperFunctions.SetText( row[1], formateZ2, punkteZ2, true, false, ParagraphAlignment.Left, Styles.Text );
            row.SetCellText( 2, topbeschreibung.BestehendAus2, false, true );
         } );
         if (zeile3)
         {
            table.AddRow( row =>
            {
               row.SetCellText( 1, topbeschreibung.BestehendAus3, false, true );
               row.Cells[1].MergeRight = 1;
            } );
         }
         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Auto, 1 )
            .Append( table.Columns[2], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( section.PageSetup.GetPrintAreaWidth() );

         return this;
      }


      PrintVertrag AppendMietgegenstandBestehendAus2_3( IReadOnlyTopBestehtAus topbeschreibung, bool zeile3 )
      {
         Section section = Document.LastSection;

         Table table = section.CreateTable( 3, 0, Unit.FromMillimeter( 1.5 ) ).WithColumn( 0, col => col.Width = NumberingColumnWidth )
            .WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         table.AddRow( row =>
         {
            row.SetCellText( 1, "bestehend  aus", true );
            row.SetCellText( 2, topbeschreibung.BestehendAus2, false, true );
         } );

         if (zeile3)
         {
            table.AddRow( row =>
            {
               row.SetCellText( 1, topbeschreibung.BestehendAus3, false, true );
               row.Cells[1].MergeRight = 1;
            } );
         }

         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Auto, 1 )
            .Append( table.Columns[2], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( section.PageSetup.GetPrintAreaWidth() );

         return this;
      }


      /// <summary>
      /// Adds one row with a fixed label and the free text describing furnishings rented along with
      /// the flat.
      /// </summary>
      PrintVertrag AppendMietgegenstandWeitersMitvermietet( IReadOnlyTopAusstattung topAusstattung )
      {
         Table table = Document.LastSection.CreateTable( 3, 0, Unit.FromMillimeter( 3 ) ).WithColumn( 0, col => col.Width = NumberingColumnWidth )
            .WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         table.AppendRow( row =>
         {
            row.SetCellText( 1, "Mitvermietete Einrichtungsgegenstände:", true );
 
            row.SetCellText( 2, topAusstattung.Mitvermietet, false, true );
         } );

         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Auto, 1 )
            .Append( table.Columns[2], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( Document.LastSection.PageSetup.GetPrintAreaWidth() );

         return this;
      }


      /// <summary>
      /// Adds the closing paragraph saying that property parts not listed can only be included by
      /// separate agreement.
      /// </summary>
      PrintVertrag AppendMietgegenstandNichtAngefuehrteLiegenschaftsteile()
      {
         Table table = Document.LastSection.CreateTable( 2, 0, Unit.FromMillimeter( 1.5 ))
            .WithColumn( 0, col => col.Width = NumberingColumnWidth ).WithColumn( 1, col => col.Width = Unit.FromMillimeter( 10 ) );

         table.AppendRow( row =>
         {
            // Only business leases (`MV_Geschaeft`) get a number in column 0 and a text that
            // refers to §1. Other contract types leave the numbering cell empty.
            if (MietvertragArt == MV_Geschaeft)
            {
               row.SetCellText( 0, IncNumbering( 1, 1 ).ToString( CultureInfo.CurrentCulture ) + "." );

               row.SetCellText( 1, "Nicht in §1 angeführte Liegenschaftsteile können nur durch gesonderte Vereinbarung Gegenstand des Mietvertrages werden. Es wird empfohlen, diese Vereinbarung schriftlich zu treffen.",
               alignment: ParagraphAlignment.Justify );
            }
            else
            {
               row.SetCellText( 1, "Liegenschaftsteile, die hier nicht angeführt sind, können nur durch gesonderte Vereinbarung Gegenstand des Mietvertrages werden. Es wird empfohlen, diese Vereinbarung schriftlich zu treffen.",
               alignment: ParagraphAlignment.Justify );
            }
         } );
         new ColumnAttributesList().Append( table.Columns[0], 0, 0, SizeType.Fixed, 1 )
            .Append( table.Columns[1], 0, 0, SizeType.Relative, 1 )
            .AutoSizeColumns( Document.LastSection.PageSetup.GetPrintAreaWidth() );


         return this;
      }

   }
}
