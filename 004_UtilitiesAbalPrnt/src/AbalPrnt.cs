/*
 * Prints a page template loaded from XML, filling named text fields from a key/value dictionary,
 * through the standard .NET PrintDocument events. The constructor wires BeginPrint,
 * QueryPageSettings, PrintPage and EndPrint to this object's handlers. Print sets the page range,
 * can show a printer dialog, and then starts the job. The handlers share the CurrentPage index:
 * BeginPrint sets it from the first chosen page, QueryPageSettings and PrintPage read it, and
 * PrintPage moves it on after each page. Each page draws its areas' background images and, unless
 * a blank form is requested, the field texts looked up by field name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Utilities.AbalPrnt.Xml.Template;

using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Utilities.AbalPrnt
{
    public class AbalPrnt
    {
        #region Properties 
        public virtual AbalDocument Template { get; protected set; }
        public virtual Dictionary<string, string> Values { get; protected set; }
        public virtual PrintDocument PrintDocument { get; protected set; }
		public virtual bool PrintBlankoFormular { get; set; }
		public virtual string TemplatePath { get; set; }

		/// <summary>
		/// Page count of the loaded template, or 0 when there is no template; Print uses it as the
		/// upper bound of the print range.
		/// </summary>
		public virtual int Pages
		{
			get
			{
				int num = 0;
				if (Template != null)
				{
					num += Template.Pages.Value.Count;
				}
				return num;
			}
		}

		#endregion

		///<summary> Sets the value to print on the labels Page </summary>
		public virtual void SetValue(string key, string value)
		{
			// Inserts the key or overwrites its value, so setting the same key twice keeps only
			// the last value.
			if (Values.ContainsKey(key))
			{
				Values[key] = value;
				return;
			}
			Values.Add(key, value);
		}

        public AbalPrnt()
        {
            // An exception while building the template or the print document is shown in a message
            // box instead of being thrown; properties set before the failing step keep their
            // values and the rest stay null.
            try
            {
                this.Template = new AbalDocument(null);
                this.Values = new Dictionary<string, string>();
                this.PrintBlankoFormular = false;

                this.PrintDocument = new PrintDocument();
                // PrintDocument.Print raises these in order: BeginPrint once, then
                // QueryPageSettings and PrintPage for each page, then EndPrint.
                this.PrintDocument.BeginPrint += new PrintEventHandler(BeginPrint);
                this.PrintDocument.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPageSettings);
                this.PrintDocument.PrintPage += new PrintPageEventHandler(PrintPage);
                this.PrintDocument.EndPrint += new PrintEventHandler(EndPrint);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + " " + exp.StackTrace);
            }
		}

        public AbalPrnt(XmlDocument doc) : this()
        {
			// Only the first AbalDocument element in the XML document is read.
			Template.FromXml(doc.GetElementsByTagName("AbalDocument")[0]);
        }

        public AbalPrnt(string xmlStream) : this()
        {
            Template.FromXml(xmlStream);
        }

        public AbalPrnt(string xmlStream, Dictionary<string, string> values) : this(xmlStream)
        {
            // The caller's dictionary object replaces the empty one, so later changes made through
            // SetValue or by the caller are seen by both.
            Values = values;
        }

        public virtual void Print(bool selectPrinter)
        {
            Print(selectPrinter, null);
        }
        
        public virtual void Print(bool selectPrinter, IWin32Window parent)
        {
            // The range is 1-based; for a 3-page template, FromPage 1 and ToPage 3 print every
            // page when no dialog is shown.
            PrintDocument.PrinterSettings.MinimumPage = 1;
			PrintDocument.PrinterSettings.MaximumPage = Pages;
            PrintDocument.PrinterSettings.FromPage = 1;
			PrintDocument.PrinterSettings.ToPage = Pages;

            if( selectPrinter )
            {

                // With AllowSomePages the user can narrow FromPage and ToPage; cancelling returns
                // without printing anything.
                using( PrintDialog dlgPrint = new PrintDialog() )
                {
                    dlgPrint.AllowSomePages = true;
                    dlgPrint.Document = PrintDocument;

                    DialogResult dlgResult = (parent != null ? dlgPrint.ShowDialog(parent) : dlgPrint.ShowDialog());

                    if (dlgResult == DialogResult.Cancel)
                    {
						  return;
                    }

                    // Takes the printer, copies and page range chosen in the dialog.
                    PrintDocument.PrinterSettings = dlgPrint.PrinterSettings;
                }
            }

            // Runs the print job, which calls the event handlers below.
            PrintDocument.Print();
        }
			
        #region Printing stuff

        protected virtual void EndPrint(object sender, PrintEventArgs e)
        {
        }

        protected virtual void BeginPrint(object sender, PrintEventArgs e)
        {
            // Turns the 1-based FromPage into the 0-based CurrentPage, so pages 2 to 3 give
            // CurrentPage 1. FromPage 0 starts at the first page.
            if (this.PrintDocument.PrinterSettings.FromPage == 0)
            {
                this.CurrentPage = 0;
            }
            else
            {
                this.CurrentPage = this.PrintDocument.PrinterSettings.FromPage - 1;
            }
        }

        protected virtual void QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            //check if we are within range
            if (this.CurrentPage >= this.PrintDocument.PrinterSettings.ToPage)
            {
                return;
            }

            // Runs before each PrintPage with the same CurrentPage, so it sets up the page that is
            // about to be drawn. Past ToPage it leaves the settings unchanged.
            Page page = this.GetPage(this.CurrentPage);

            if (page == null)
            {
                return;
            }

            e.PageSettings.Landscape = false;

            // A page whose areas need more than 210 mm is turned to landscape. For example, an
            // area at PosX 20 with Width 200 gives MinSizeX 220.
            if (page.MinSizeX > 210) //wider than A4 portrait
            {
                e.PageSettings.Landscape = true;
            }

            //Margins setzen
            e.PageSettings.Margins = new System.Drawing.Printing.Margins((int)e.PageSettings.HardMarginX, (int)e.PageSettings.HardMarginY,
                                                                         (int)e.PageSettings.HardMarginX, (int)e.PageSettings.HardMarginY);
        }

        protected virtual Page GetPage(int page)
        {
            // Indexes the page list directly, so an index outside 0..Pages-1 throws rather than
            // adding a page the way the Pages indexer does.
            return this.Template.Pages.Value[page];
        }

        protected virtual System.Drawing.Font GetFont(int page, string name)
        {
            // Every page index maps to the same template Fonts collection, so the result depends
            // only on the name; page must lie in 0..Pages-1 or the list index throws.
            List<Fonts> fonts = new List<Fonts>();
            for (int i = 0; i < this.Pages; i++)
            {
                fonts.Add(this.Template.Fonts);
            }
            return fonts[page][name].RealFont;
        }

        protected virtual string GetValue(int page, string name)
        {
            // Every page shares the single Values dictionary. A missing key returns an empty
            // string, and PrintFields skips the field.
            List<Dictionary<string, string>> values = new List<Dictionary<string, string>>();
            for (int i=0; i < this.Pages; i++)
            {
                values.Add(this.Values);
            }
            string value = null;
            if (values[page].TryGetValue(name, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Zero-based index of the page being printed, shared by BeginPrint, QueryPageSettings,
        /// PrintPage and PrintFields.
        /// </summary>
        protected int CurrentPage;

        protected virtual void PrintPage(object sender, PrintPageEventArgs e)
        {
            //check if we are within range
            if (this.CurrentPage >= this.PrintDocument.PrinterSettings.ToPage)
            {
                e.HasMorePages = false;
                return;
            }

            Page page = this.GetPage(this.CurrentPage);

            // From here on, area and field positions are taken as millimetres.
            e.Graphics.PageUnit = GraphicsUnit.Millimeter;

            foreach (var area in page.Areas.Value)
            {
                // center?
                if (area.Center)
                {
                    // PrintableArea is in hundredths of an inch, so ×25.4/100 gives millimetres:
                    // 827 becomes 210 after truncation, and a 100 mm wide area then gets PosX (210
                    // - 100) / 2 = 55. In landscape the height and width are swapped. The result
                    // is written into the template's Area, replacing the loaded posX and posY for
                    // later pages and prints.
                    int w = (int) (e.PageSettings.PrintableArea.Width  * 25.4 / 100);
                    int h = (int) (e.PageSettings.PrintableArea.Height * 25.4 / 100);
                    if (e.PageSettings.Landscape)
                    {
                        area.PosX = (h - area.Width) / 2;
                        area.PosY = (w - area.Height) / 2;
                    }
                    else
                    {
                        area.PosX = (w - area.Width) / 2;
                        area.PosY = (h - area.Height) / 2;
                    }
                }

                // A missing or unreadable background image yields null, and the area prints
                // without it; the bitmap is disposed after drawing.
                using (Bitmap surface = this.GetBackgroundImage(area))
                {
                    if (surface != null)
                    {
                        e.Graphics.DrawImage(surface, new Rectangle(area.PosX, area.PosY, area.Width, area.Height));
                    }
                }
                    
                // When PrintBlankoFormular is set, only the backgrounds print, giving an empty
                // form.
                if (!this.PrintBlankoFormular)
                {
                    this.PrintFields(e.Graphics, area);
                }
            }

            // Advancing before the check leaves HasMorePages false after the last page in range;
            // with ToPage 3, printing stops after index 2.
            this.CurrentPage++;
            if (this.CurrentPage < this.PrintDocument.PrinterSettings.ToPage)
            {
                e.HasMorePages = true;
            }
        }

        protected virtual Bitmap GetBackgroundImage(Area area)
        {
            try
            {
                // Images are read from an images folder under TemplatePath. Any failure, including
                // an unset TemplatePath, is caught and returns null.
                string path = Path.Combine(TemplatePath, "images");
                path = Path.Combine(path, area.BackGroundImage.FileName);
                return new Bitmap(path);
            }
            catch
            {
                return null;
            }
        }

        public virtual bool HasTextFlag(string sFlags, string flag)
        {
            // Lower-cases the list and splits it on ',' or '|', then requires an exact match.
            // "Center|Bottom" matches "center", but "center, bottom" does not match "bottom"
            // because of the space; the flag argument must be lower-case.
            string[] flags = sFlags.ToLower().Split(',', '|');
            return (Array.IndexOf(flags, flag) >= 0);
        }

        public virtual void PrintFields(System.Drawing.Graphics g, Area a)
        {
			  // Field positions are relative to the area, so a field at PosX 5 in an area at PosX
			  // 55 lands at 60 mm.
			  foreach( var field in a.Fields.Value )
			  {
					string fieldContent = GetValue(CurrentPage, field.Name);

					if( string.IsNullOrEmpty(fieldContent) )
					{
						 continue;
					}
                
					var labelfont = GetFont(CurrentPage, field.Font);
					StringFormat textformat = new StringFormat();

					try
					{
						textformat.Alignment = StringAlignment.Near;
						textformat.Trimming = StringTrimming.None;
						textformat.LineAlignment = StringAlignment.Near;

						Brush textBrush = Brushes.Black;

						if (field.Width == 0 || field.Height == 0)
						{
							// no width/height given - we treat the PosX/PosY values
							// as upper-left corner of the text to print, ignoring TextFlags which apply
							// only when there is a width & height
							float x = field.PosX + a.PosX;
							float y = field.PosY + a.PosY;
						
							// calc text size so we can align...
							SizeF size = g.MeasureString(fieldContent, labelfont, new PointF(0,0), textformat);
						
							// The TextFlags which are in effect here are
							// just center, middle, right and bottom - combinations
							// are possible, but left is meaningless
							if( HasTextFlag(field.TextFlags, "center") )
							{
								// With the anchor at x 50 and text 20 mm wide, center gives 40 and
								// right gives 30.
								x -= size.Width / 2;
							}
							else if ( HasTextFlag(field.TextFlags, "right") )
							{
								x -= size.Width;
							}
							if( HasTextFlag(field.TextFlags, "middle") )
							{
								y -= size.Height / 2;
							}
							else if ( HasTextFlag(field.TextFlags, "bottom") )
							{
								y -= size.Height;
							}

							// "bar" paints a black rectangle the size of the measured text in
							// place of the text.
							if (HasTextFlag(field.TextFlags, "bar"))
								g.FillRectangle(textBrush, x, y, size.Width, size.Height);
							else
								g.DrawString(fieldContent, labelfont, textBrush, x, y, textformat);
						}
						else
						{
							// width & height given - we are printing in a box, so we
							// also have to apply TextFlags for left/right/top/bottom
							RectangleF rect = new RectangleF(field.PosX + a.PosX, field.PosY + a.PosY, field.Width, field.Height);
						
							// In box mode the flags set the StringFormat alignment inside the
							// rectangle; with no flags the text stays at the top left.
							if( HasTextFlag(field.TextFlags, "center") )
							{
								textformat.Alignment = StringAlignment.Center;
							}
							else if ( HasTextFlag(field.TextFlags, "right") )
							{
								textformat.Alignment = StringAlignment.Far;
							}

							if( HasTextFlag(field.TextFlags, "middle") )
							{
								textformat.LineAlignment = StringAlignment.Center;
							}
							else if ( HasTextFlag(field.TextFlags, "bottom") )
							{
								textformat.LineAlignment = StringAlignment.Far;
							}

							// Text that does not fit the box is cut at a character boundary.
							textformat.Trimming = StringTrimming.Character;
							
							// Here "bar" fills the whole field rectangle.
							if (HasTextFlag(field.TextFlags, "bar"))
								g.FillRectangle(textBrush, rect);
							else
								g.DrawString(fieldContent, labelfont, textBrush, rect, textformat);
						}
					}
					finally
					{
						// The StringFormat is disposed for every field, even when drawing throws.
						if( textformat != null)
						{
							textformat.Dispose();
						}
					}
			  }
        }
        #endregion
    }
}
