/*
 * Shows a MigraDoc document in a print-preview window with page and zoom controls, and can print
 * it or save it as PDF. The page and zoom fields set the preview, and the preview's ZoomChanged
 * and PageChanged events write its values back into those fields. Saving renders a clone of the
 * document to a PDF file, while both print buttons hand the preview's renderer to a
 * MigraDocPrintDocument. The optional callbacks then receive the file path or the printer name.
 * The form adds itself as an application-wide message filter in the constructor and removes itself
 * in Dispose. That filter makes the mouse wheel scroll across page boundaries over the preview,
 * and forwards wheel messages elsewhere to the window under the cursor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MigraDoc.Rendering.Printing;
using MigraDoc.Rendering.Forms;
using PdfSharpCore.Pdf;
using System.Runtime.InteropServices;
using System.Linq;
using System.Reflection;
using log4net;
using MigraDocCore.Rendering;
using Utilities.Resources;
using Utilities.Components;
using System.Drawing.Printing;
using Document = MigraDocCore.DocumentObjectModel.Document;
using Utilities.Optional;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

namespace Utilities.MigraDoc
{
	/// <summary>
	/// eigene Druckvorschau-Form
	/// </summary>
	public class FormPdfPrintPreview : Form, IMessageFilter
	{
		/// <summary>
		/// Used only by the two static finders, which log any exception they catch as a warning and
		/// then return None.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Called with the chosen path after a save completes; it may be null, as with the designer
		/// constructor, and is then skipped.
		/// </summary>
		private readonly Action<string> OnLogSave;
		/// <summary>
		/// Called with the printer name after printing, or with an empty string when the name is
		/// null; it may be null.
		/// </summary>
		private readonly Action<string> OnLogPrint;
		/// <summary>
		/// Win32 imports used by PreFilterMessage; 0x20A is the Win32 message id for WM_MOUSEWHEEL.
		/// </summary>
		private static class NativeMethods
		{
			public const int WM_MOUSEWHEEL = 0x20A;

			[DllImport("user32.dll")]
			public static extern IntPtr WindowFromPoint(Point pt);

			[DllImport("user32.dll")]
			public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
		}

		/// <summary>
		/// returns <c>Document</c> of InnerPreview
		/// </summary>
		public Document Document
		{
			get => documentPreview.Document;

			// The setter refreshes the page field's range and the "von N" label from the new page
			// count, so it must be used after construction for the page field to accept page
			// numbers.
			set
			{
				this.documentPreview.Document = value;
				this.edPage.Minimum = 1;
				this.edPage.Maximum = this.documentPreview.PageCount;
				this.labelSeiten.Text = string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
					"von {0}",
					this.documentPreview.PageCount);
			}
		}
		/// <summary>
		/// Dateiname für Dialog <c>SaveFileDialog</c>
		/// </summary>
		public string DefaultFileName { get; set; }

		/// <summary>
		/// Id-Eintrag für Log-Nachricht
		/// </summary>
		/// <returns><c>string</c></returns>
		public string LogId { get; set; }

		#region FormPdfPrintPreview Constructor
		/// <summary>
		/// Chains to the main constructor with two nulls, so no save or print callbacks are raised.
		/// </summary>
		[Obsolete("use constructor with parameters; parameterless constructor is only needed for the form designer")]
#pragma warning disable RCS1163 // Unused parameter.
		public FormPdfPrintPreview() : this(null, null)
#pragma warning restore RCS1163 // Unused parameter.
		{ }

		/// <summary>
		/// InitializeComponent must run first because the handlers and images below use the
		/// controls it creates; the message filter added at the end stays registered until Dispose
		/// removes it.
		/// </summary>
		public FormPdfPrintPreview(Action<string> onLogSave, Action<string> onLogPrint)
		{
			InitializeComponent();
			LogId = string.Empty;
			DefaultFileName = "Document.pdf";
			OnLogSave = onLogSave;
			OnLogPrint = onLogPrint;
			// handlers for Zoom & Page

			documentPreview.ZoomChanged += (sender, e) =>
			{
				// Comparing before assigning ends the round trip edZoom → EdZoomValueChanged →
				// preview → ZoomChanged once both hold the same number; edZoom only accepts 10 to
				// 800.
				if (this.edZoom.Value != this.documentPreview.ZoomPercent)
					this.edZoom.Value = this.documentPreview.ZoomPercent;
			};
			documentPreview.PageChanged += (sender, e) =>
			{
				if (this.edPage.Value != this.documentPreview.Page)
					this.edPage.Value = this.documentPreview.Page;
			};

			// Bilders Setzen für Zoom- und Pagingbuttons
			btFirstPage.SetTextAndImage(string.Empty, Bitmaps.resultset_first);
			btNextPage.SetTextAndImage(string.Empty, Bitmaps.resultset_next);
			btPrevPage.SetTextAndImage(string.Empty, Bitmaps.resultset_previous);
			btLastPage.SetTextAndImage(string.Empty, Bitmaps.resultset_last);
			// The three action buttons get resource labels and a printer or disk image, which
			// replace the designer texts.
			btPrint.SetTextAndImage(Labels.printWithPrinterSelection, Bitmaps.printer);
			btPrintStd.SetTextAndImage(Labels.printOnStdPrinter, Bitmaps.printer);
			btSave.SetTextAndImage(Labels.saveAs, Bitmaps.tv_disk_save);

			// register this form to preprocess mouse
			// messages
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// finds control at certain point, typically current mouse position
		///</summary>
		/// <param name="container">query control</param>
		/// <param name="pos">check this point</param>
		/// <param name="stopHere">option to abort search at this control</param>
		/// <returns>
		/// <see cref="Option{Control}" />
		/// </returns>
		public static Option<Control> FindControlAtPoint(Control container, Point pos, Control stopHere)
		{
			// Searches depth-first for the deepest visible control under pos, which is in the
			// container's client coordinates. Only the first child whose Bounds contain the point
			// is followed. The search stops without descending when that child is stopHere. It
			// returns None when no child matches, and never returns the container itself.
			if (container == null)
				throw new ArgumentNullException("container");
			try
			{
				Option<Control> result = None.Value;

				foreach (Control c in container.Controls)
				{
					if (c.Visible)
						if (c.Bounds.Contains(pos))
						{
							if (c == stopHere)
								return c;

							// Converts the point into the child's coordinates, e.g. (50,70) inside
							// a child at Left 3, Top 64 becomes (47,6); Reduce(c) returns the
							// child itself when nothing deeper matches.
							var p = new Point(pos.X - c.Left, pos.Y - c.Top);

							return FindControlAtPoint(c, p, stopHere).Reduce(c);
						}
				}
				;
				return result;
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message, ex);
				return None.Value;
			}
		}

		/// <summary>
		/// findet Control an Mausposition
		/// </summary>
		/// <param name="form">zu prüfende Form</param>
		/// <param name="stopHere">finde Control <c>Option{Control}</c></param>
		/// <returns><c>Option{Control}</c></returns>
		public static Option<Control> FindControlAtCursor(Form form, Control stopHere)
		{
			// Cursor.Position is in screen coordinates and is checked against the form's Bounds,
			// which include the title bar. A cursor on the title bar therefore passes, but gets
			// negative client coordinates, matches no child and yields None.
			if (form == null)
				throw new ArgumentNullException("form");
			try
			{
				var pos = Cursor.Position;

				if (form.Bounds.Contains(pos))
					return FindControlAtPoint(form, form.PointToClient(pos), stopHere);
				else
					return None.Value;
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message, ex);
				return None.Value;
			}
		}
		#endregion FormPdfPrintPreview Constructor
		#region implements IMessageFilter Members

		/// <summary>
		/// implementiert Wheel-Zoom-Funktion in der Vorschau
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("", "CA2158", Justification = "seems to fail")]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public bool PreFilterMessage(ref Message m)
		{
			// check only WM_MOUSEWHEEL messages
			if (m.Msg == NativeMethods.WM_MOUSEWHEEL)
			{
				// redirect message to current control under the mouse

				var pos =
					new Point(m.LParam.ToInt32() & 0xffff,
							   m.LParam.ToInt32() >> 16);

				// The search stops at documentPreview, so the preview's inner controls, such as
				// its scroll bar, also count as the preview; pos holds the screen X in the low
				// word and Y in the high word of LParam.
				var c = FindControlAtCursor(this, documentPreview);
				if (c.IsSome && c.UnsafeContent == documentPreview)
				{
					// scroll aktuelle Seite
					var delta = m.WParam.ToInt32() >> 16;
					// The signed high word of WParam is the wheel distance; a negative value means
					// the wheel turned toward the user, which scrolls down.
					var vScrollbar = GetVScrollBar(documentPreview);
					if (vScrollbar != null)
					{
						// This is the highest value a user can scroll to, e.g. Maximum 1000 and
						// LargeChange 300 give 701.
						var max = 1 + vScrollbar.Maximum - vScrollbar.LargeChange;
						if (delta < 0)
						{
							// next line
							if (vScrollbar.Value == max)
							{
								// At the bottom of a page, the next page is shown from its top; on
								// the last page nothing changes.
								if (documentPreview.Page < documentPreview.PageCount)
								{
									documentPreview.Page++;
									vScrollbar.Value = vScrollbar.Minimum;
								}
							}
							else
								vScrollbar.Value = Math.Min(vScrollbar.Value + vScrollbar.SmallChange, max);
						}
						else
						{
							// prev line
							if (vScrollbar.Value == vScrollbar.Minimum)
							{
								// At the top of a page, the previous page is shown from its
								// bottom; on page 1 nothing changes.
								if (documentPreview.Page > 1)
								{
									documentPreview.Page--;
									vScrollbar.Value = max;
								}
							}
							else
								vScrollbar.Value = Math.Max(vScrollbar.Value - vScrollbar.SmallChange, vScrollbar.Minimum);
						}
					}

					// The wheel message is consumed over the preview even when no scroll bar was
					// found.
					return true;
				}
				var hWnd = Type.GetType("Mono.Runtime") == null ? NativeMethods.WindowFromPoint(pos)
					// Mono has no WindowFromPoint: the window is looked up among this form's controls.
					: FindControlAtCursor(this, null).MapAndReduce(ctl => ctl.Handle, IntPtr.Zero);
				// Forwarding happens only to a WinForms control of this process, and never to the
				// window the message already targets, which then receives it normally.
				if (hWnd != IntPtr.Zero && hWnd != m.HWnd && Control.FromHandle(hWnd) != null)
				{
					// The message is sent directly, so it does not come back through this filter.
					// Returning true keeps the original target from seeing it as well.
					NativeMethods.SendMessage(hWnd, m.Msg, m.WParam, m.LParam);

					// filter this message and stop routing
					return true;
				}
			}

			// forward this message unchanged
			return false;
		}
		#endregion implements IMessageFilter Members

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtFirstPageClick(object sender, EventArgs e)
		{
			this.documentPreview.FirstPage();
		}
		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtPrevPageClick(object sender, EventArgs e)
		{
			this.documentPreview.PrevPage();
		}
		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtNextPageClick(object sender, EventArgs e)
		{
			this.documentPreview.NextPage();
		}
		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtLastPageClick(object sender, EventArgs e)
		{
			this.documentPreview.LastPage();
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void EdPageValueChanged(object sender, EventArgs e)
		{
			// The Document setter limits the value to 1 through PageCount.
			this.documentPreview.Page = (int)edPage.Value;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void EdZoomValueChanged(object sender, EventArgs e)
		{
			this.documentPreview.ZoomPercent = (int)this.edZoom.Value;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtZomm100ProzentClick(object sender, EventArgs e)
		{
			this.documentPreview.Zoom = Zoom.Percent100;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtZoomSeitenbreiteClick(object sender, EventArgs e)
		{
			this.documentPreview.Zoom = Zoom.TextFit;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtZoomGanzeSeiteClick(object sender, EventArgs e)
		{
			this.documentPreview.Zoom = Zoom.FullPage;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtSaveClick(object sender, EventArgs e)
		{
			using(var saveDialog = new SaveFileDialog { Filter = FileDialogFilters.Pdf})
			{
				saveDialog.FileName = DefaultFileName ?? "unbenannt.pdf";
				saveDialog.RestoreDirectory = true;
				
				// Any result other than Cancel proceeds to saving.
				if (saveDialog.ShowDialog() != DialogResult.Cancel)
				{
					// Unbinds the document from its renderer before cloning. The
					// PdfDocumentRenderer, created with Unicode encoding (true), gets the clone,
					// while the preview's renderer is passed as its DocumentRenderer.
					documentPreview.Document.BindToRenderer(null);
					var renderer = new PdfDocumentRenderer(true)
					{
						DocumentRenderer = this.documentPreview.Renderer,
						Document = documentPreview.Document.Clone()
					};
					renderer.RenderDocument();
					renderer.Save(saveDialog.FileName);
					OnLogSave?.Invoke(saveDialog.FileName);
				}
			}
		}
		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtPrintStdClick(object sender, EventArgs e)
		{
			// A fresh PrinterSettings uses the system default printer and prints every page,
			// without showing a dialog.
			using(var printDoc = new MigraDocPrintDocument()
			{
				Renderer = this.documentPreview.Renderer,
				// this is no problem: PrinterSettings are not protected anymore...
				PrinterSettings = new PrinterSettings()
			})
			{
				printDoc.Print();
				OnLogPrint?.Invoke(printDoc.PrinterSettings.PrinterName ?? string.Empty);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The form takes 90% of the height of the screen it is on, and is zoomed to page width
			// before it is centered.
			Height = (int)(Screen.FromControl(this).WorkingArea.Height * 0.9);
			this.BtZoomSeitenbreiteClick(this, EventArgs.Empty);
			CenterToScreen();
			// Every control inside the preview at load time gets a handler that focuses it when
			// clicked; controls added later get none.
			ClickHandlerForAll(documentPreview, (sender, ea) => 
			{
				if (sender is Control c)
					c.Focus();
			});
		}

		/// <summary>
		/// Attaches the handler to c and then recursively to all of its descendants; calling this
		/// twice attaches the handler twice.
		/// </summary>
		private void ClickHandlerForAll(Control c, EventHandler handler)
		{
			c.Click += handler;
			foreach (Control d in c.Controls)
				ClickHandlerForAll(d, handler);
		}

		/// <summary>
		/// Returns ctrl itself if it is a VScrollBar, otherwise the first one found depth-first, or
		/// null when there is none.
		/// </summary>
		private VScrollBar GetVScrollBar(Control ctrl)
		{
			if (ctrl is VScrollBar)
				return (VScrollBar)ctrl;
			foreach (Control child in ctrl.Controls)
			{
				var vScrollbar = GetVScrollBar(child);
				if (vScrollbar != null)
					return vScrollbar;
			}
			return null;
		}

		/// <summary>
		/// Builds an indented tree of names and types with four spaces per level, e.g. a grandchild
		/// line reads "    name / Button".
		/// </summary>
		private string GetAllControls(Control ctrl, int depth)
		{
			string result = string.Empty;
			foreach (Control child in ctrl.Controls)
			{
				result += new String(' ', depth * 4) + child.Name + " / " + child.GetType().Name + Environment.NewLine;
				result += GetAllControls(child, depth + 1);
			}
			return result;
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "external requirement")]
		void BtPrintClick(object sender, EventArgs e)
		{
			using(var printDialog = new PrintDialog
			{
				AllowCurrentPage = false,
				AllowSelection = false,
				AllowSomePages = true,
				AllowPrintToFile = false
			}) 
			{
				// The page range defaults to the whole document, 1 through PageCount, and
				// AllowSomePages lets the user narrow it.
				printDialog.PrinterSettings.MinimumPage = 1;
				printDialog.PrinterSettings.MaximumPage = documentPreview.PageCount;
				printDialog.PrinterSettings.FromPage = printDialog.PrinterSettings.MinimumPage;
				printDialog.PrinterSettings.ToPage = printDialog.PrinterSettings.MaximumPage;

				// Cancelling returns without printing and without calling OnLogPrint.
				if (printDialog.ShowDialog() == DialogResult.Cancel)
					return;

				// The dialog's settings carry the chosen printer and page range into the print
				// job.
				using(var printer = new MigraDocPrintDocument
				{
					Renderer = this.documentPreview.Renderer,
					// this is no problem: PrinterSettings are not protected anymore...
					PrinterSettings = printDialog.PrinterSettings
				})
				{
					printer.Print();
					OnLogPrint?.Invoke(printer.PrinterSettings.PrinterName ?? string.Empty);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removing the filter here stops the application from routing messages to a
				// disposed form.
				Application.RemoveMessageFilter(this);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private Button btPrint;
		private Button btPrintStd;
		private Button btSave;
		private Button btZoomGanzeSeite;
		private Button btZoomSeitenbreite;
		private Button btZomm100Prozent;
		private Label labelZoom;
		private NumericUpDown edZoom;
		private TableLayoutPanel tableLayoutPanel4;
		private Label labelSeiten;
		private Label labelSeite;
		private FlowLayoutPanel flowLayoutPanel1;
		private NumericUpDown edPage;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel2;
		private TableLayoutPanel tableLayoutPanel1;
		private Button btLastPage;
		private Button btNextPage;
		private Button btPrevPage;
		private Button btFirstPage;
		/// <summary>
		/// All navigation, zoom, printing and saving read from or write to this control.
		/// </summary>
		private DocumentPreview documentPreview;

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			documentPreview = new DocumentPreview();
			btFirstPage = new Button();
			btPrevPage = new Button();
			btNextPage = new Button();
			btLastPage = new Button();
			edPage = new NumericUpDown();
			tableLayoutPanel1 = new TableLayoutPanel();
			flowLayoutPanel1 = new FlowLayoutPanel();
			labelSeite = new Label();
			labelSeiten = new Label();
			tableLayoutPanel4 = new TableLayoutPanel();
			btZoomGanzeSeite = new Button();
			btZoomSeitenbreite = new Button();
			btZomm100Prozent = new Button();
			edZoom = new NumericUpDown();
			labelZoom = new Label();
			btPrint = new Button();
			btPrintStd = new Button();
			btSave = new Button();
			tableLayoutPanel2 = new TableLayoutPanel();
			tableLayoutPanel3 = new TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)edPage).BeginInit();
			tableLayoutPanel1.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			tableLayoutPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)edZoom).BeginInit();
			tableLayoutPanel2.SuspendLayout();
			tableLayoutPanel3.SuspendLayout();
			SuspendLayout();
			// 
			// documentPreview
			// 
			documentPreview.AutoValidate = AutoValidate.EnableAllowFocusChange;
			documentPreview.BorderStyle = BorderStyle.Fixed3D;
			documentPreview.Ddl = null;
			documentPreview.DesktopColor = SystemColors.ControlDark;
			documentPreview.Dock = DockStyle.Fill;
			documentPreview.Document = null;
			documentPreview.Location = new Point(3, 64);
			documentPreview.Name = "documentPreview";
			documentPreview.Page = 0;
			documentPreview.PageColor = Color.GhostWhite;
			documentPreview.PageSize = new Size(595, 842);
			documentPreview.PrivateFonts = null;
			documentPreview.Size = new Size(539, 297);
			documentPreview.TabIndex = 0;
			documentPreview.Zoom = Zoom.BestFit;
			documentPreview.ZoomPercent = 64;
			// 
			// btFirstPage
			// 
			btFirstPage.AutoSize = true;
			btFirstPage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btFirstPage.Dock = DockStyle.Fill;
			btFirstPage.Location = new Point(17, 3);
			btFirstPage.MinimumSize = new Size(40, 0);
			btFirstPage.Name = "btFirstPage";
			tableLayoutPanel1.SetRowSpan(btFirstPage, 2);
			btFirstPage.Size = new Size(40, 49);
			btFirstPage.TabIndex = 1;
			btFirstPage.Text = "<<";
			btFirstPage.UseVisualStyleBackColor = true;
			btFirstPage.Click += new EventHandler(BtFirstPageClick);
			// 
			// btPrevPage
			// 
			btPrevPage.AutoSize = true;
			btPrevPage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btPrevPage.Dock = DockStyle.Fill;
			btPrevPage.Location = new Point(63, 3);
			btPrevPage.MinimumSize = new Size(40, 0);
			btPrevPage.Name = "btPrevPage";
			tableLayoutPanel1.SetRowSpan(btPrevPage, 2);
			btPrevPage.Size = new Size(40, 49);
			btPrevPage.TabIndex = 2;
			btPrevPage.Text = "<";
			btPrevPage.UseVisualStyleBackColor = true;
			btPrevPage.Click += new EventHandler(BtPrevPageClick);
			// 
			// btNextPage
			// 
			btNextPage.AutoSize = true;
			btNextPage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btNextPage.Dock = DockStyle.Fill;
			btNextPage.Location = new Point(435, 3);
			btNextPage.MinimumSize = new Size(40, 0);
			btNextPage.Name = "btNextPage";
			tableLayoutPanel1.SetRowSpan(btNextPage, 2);
			btNextPage.Size = new Size(40, 49);
			btNextPage.TabIndex = 3;
			btNextPage.Text = ">";
			btNextPage.UseVisualStyleBackColor = true;
			btNextPage.Click += new EventHandler(BtNextPageClick);
			// 
			// btLastPage
			// 
			btLastPage.AutoSize = true;
			btLastPage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btLastPage.Dock = DockStyle.Fill;
			btLastPage.Location = new Point(481, 3);
			btLastPage.MinimumSize = new Size(40, 0);
			btLastPage.Name = "btLastPage";
			tableLayoutPanel1.SetRowSpan(btLastPage, 2);
			btLastPage.Size = new Size(40, 49);
			btLastPage.TabIndex = 4;
			btLastPage.Text = ">>";
			btLastPage.UseVisualStyleBackColor = true;
			btLastPage.Click += new EventHandler(BtLastPageClick);
			// 
			// edPage
			// 
			edPage.Anchor = AnchorStyles.None;
			edPage.Location = new Point(40, 3);
			edPage.Name = "edPage";
			edPage.Size = new Size(50, 20);
			edPage.TabIndex = 5;
			edPage.ValueChanged += new EventHandler(EdPageValueChanged);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 7;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel1.Controls.Add(btFirstPage, 1, 0);
			tableLayoutPanel1.Controls.Add(btLastPage, 5, 0);
			tableLayoutPanel1.Controls.Add(btNextPage, 4, 0);
			tableLayoutPanel1.Controls.Add(btPrevPage, 2, 0);
			tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 3, 0);
			tableLayoutPanel1.Controls.Add(tableLayoutPanel4, 3, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(3, 3);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(539, 55);
			tableLayoutPanel1.TabIndex = 6;
			// 
			// flowLayoutPanel1
			// 
			flowLayoutPanel1.Anchor = AnchorStyles.Top;
			flowLayoutPanel1.AutoSize = true;
			flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			flowLayoutPanel1.Controls.Add(labelSeite);
			flowLayoutPanel1.Controls.Add(edPage);
			flowLayoutPanel1.Controls.Add(labelSeiten);
			flowLayoutPanel1.Location = new Point(202, 0);
			flowLayoutPanel1.Margin = new Padding(0);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(133, 26);
			flowLayoutPanel1.TabIndex = 6;
			// 
			// labelSeite
			// 
			labelSeite.Anchor = AnchorStyles.Left;
			labelSeite.AutoSize = true;
			labelSeite.Location = new Point(3, 6);
			labelSeite.Name = "labelSeite";
			labelSeite.Size = new Size(31, 13);
			labelSeite.TabIndex = 0;
			labelSeite.Text = "Seite";
			// 
			// labelSeiten
			// 
			labelSeiten.Anchor = AnchorStyles.Left;
			labelSeiten.AutoSize = true;
			labelSeiten.Location = new Point(96, 6);
			labelSeiten.Name = "labelSeiten";
			labelSeiten.Size = new Size(34, 13);
			labelSeiten.TabIndex = 6;
			labelSeiten.Text = "von _";
			// 
			// tableLayoutPanel4
			// 
			tableLayoutPanel4.Anchor = AnchorStyles.Top;
			tableLayoutPanel4.AutoSize = true;
			tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel4.ColumnCount = 5;
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel4.Controls.Add(btZoomGanzeSeite, 4, 0);
			tableLayoutPanel4.Controls.Add(btZoomSeitenbreite, 3, 0);
			tableLayoutPanel4.Controls.Add(btZomm100Prozent, 2, 0);
			tableLayoutPanel4.Controls.Add(edZoom, 1, 0);
			tableLayoutPanel4.Controls.Add(labelZoom, 0, 0);
			tableLayoutPanel4.Location = new Point(106, 26);
			tableLayoutPanel4.Margin = new Padding(0);
			tableLayoutPanel4.Name = "tableLayoutPanel4";
			tableLayoutPanel4.RowCount = 1;
			tableLayoutPanel4.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel4.Size = new Size(326, 29);
			tableLayoutPanel4.TabIndex = 7;
			// 
			// btZoomGanzeSeite
			// 
			btZoomGanzeSeite.AutoSize = true;
			btZoomGanzeSeite.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btZoomGanzeSeite.Dock = DockStyle.Fill;
			btZoomGanzeSeite.Location = new Point(250, 3);
			btZoomGanzeSeite.Name = "btZoomGanzeSeite";
			btZoomGanzeSeite.Size = new Size(73, 23);
			btZoomGanzeSeite.TabIndex = 3;
			btZoomGanzeSeite.Text = "ganze Seite";
			btZoomGanzeSeite.UseVisualStyleBackColor = true;
			btZoomGanzeSeite.Click += new EventHandler(BtZoomGanzeSeiteClick);
			// 
			// btZoomSeitenbreite
			// 
			btZoomSeitenbreite.AutoSize = true;
			btZoomSeitenbreite.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btZoomSeitenbreite.Dock = DockStyle.Fill;
			btZoomSeitenbreite.Location = new Point(171, 3);
			btZoomSeitenbreite.Name = "btZoomSeitenbreite";
			btZoomSeitenbreite.Size = new Size(73, 23);
			btZoomSeitenbreite.TabIndex = 2;
			btZoomSeitenbreite.Text = "Seitenbreite";
			btZoomSeitenbreite.UseVisualStyleBackColor = true;
			btZoomSeitenbreite.Click += new EventHandler(BtZoomSeitenbreiteClick);
			// 
			// btZomm100Prozent
			// 
			btZomm100Prozent.AutoSize = true;
			btZomm100Prozent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btZomm100Prozent.Dock = DockStyle.Fill;
			btZomm100Prozent.Location = new Point(92, 3);
			btZomm100Prozent.Name = "btZomm100Prozent";
			btZomm100Prozent.Size = new Size(73, 23);
			btZomm100Prozent.TabIndex = 1;
			btZomm100Prozent.Text = "100%";
			btZomm100Prozent.UseVisualStyleBackColor = true;
			btZomm100Prozent.Click += new EventHandler(BtZomm100ProzentClick);
			// 
			// edZoom
			// 
			edZoom.Anchor = AnchorStyles.None;
			edZoom.Increment = new decimal(new int[] { 5, 0, 0, 0 });
			edZoom.Location = new Point(43, 4);
			edZoom.Maximum = new decimal(new int[] { 800, 0, 0, 0 });
			edZoom.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
			edZoom.Name = "edZoom";
			edZoom.Size = new Size(43, 20);
			edZoom.TabIndex = 0;
			edZoom.Value = new decimal(new int[] { 25, 0, 0, 0 });
			edZoom.ValueChanged += new EventHandler(EdZoomValueChanged);
			// 
			// labelZoom
			// 
			labelZoom.Anchor = AnchorStyles.None;
			labelZoom.AutoSize = true;
			labelZoom.Location = new Point(3, 8);
			labelZoom.Name = "labelZoom";
			labelZoom.Size = new Size(34, 13);
			labelZoom.TabIndex = 4;
			labelZoom.Text = "Zoom";
			// 
			// btPrint
			// 
			btPrint.AutoSize = true;
			btPrint.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btPrint.Dock = DockStyle.Fill;
			btPrint.Location = new Point(3, 3);
			btPrint.Name = "btPrint";
			btPrint.Size = new Size(101, 23);
			btPrint.TabIndex = 7;
			btPrint.Text = "Drucken...";
			btPrint.TextImageRelation = TextImageRelation.ImageBeforeText;
			btPrint.UseVisualStyleBackColor = true;
			btPrint.Click += new EventHandler(BtPrintClick);
			// 
			// btPrintStd
			// 
			btPrintStd.AutoSize = true;
			btPrintStd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btPrintStd.Dock = DockStyle.Fill;
			btPrintStd.Location = new Point(110, 3);
			btPrintStd.Name = "btPrintStd";
			btPrintStd.Size = new Size(101, 23);
			btPrintStd.TabIndex = 8;
			btPrintStd.Text = "Schnelldruck";
			btPrintStd.TextImageRelation = TextImageRelation.ImageBeforeText;
			btPrintStd.UseVisualStyleBackColor = true;
			btPrintStd.Click += new EventHandler(BtPrintStdClick);
			// 
			// btSave
			// 
			btSave.AutoSize = true;
			btSave.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btSave.Dock = DockStyle.Fill;
			btSave.Location = new Point(217, 3);
			btSave.Name = "btSave";
			btSave.Size = new Size(101, 23);
			btSave.TabIndex = 9;
			btSave.Text = "Speichern unter...";
			btSave.TextImageRelation = TextImageRelation.ImageBeforeText;
			btSave.UseVisualStyleBackColor = true;
			btSave.Click += new EventHandler(BtSaveClick);
			// 
			// tableLayoutPanel2
			// 
			tableLayoutPanel2.Anchor = AnchorStyles.Top;
			tableLayoutPanel2.AutoSize = true;
			tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel2.ColumnCount = 3;
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel2.Controls.Add(btPrint, 0, 0);
			tableLayoutPanel2.Controls.Add(btSave, 2, 0);
			tableLayoutPanel2.Controls.Add(btPrintStd, 1, 0);
			tableLayoutPanel2.Location = new Point(112, 367);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 1;
			tableLayoutPanel2.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel2.Size = new Size(321, 29);
			tableLayoutPanel2.TabIndex = 10;
			// 
			// tableLayoutPanel3
			// 
			tableLayoutPanel3.AutoSize = true;
			tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel3.ColumnCount = 1;
			tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel3.Controls.Add(tableLayoutPanel1, 0, 0);
			tableLayoutPanel3.Controls.Add(documentPreview, 0, 1);
			tableLayoutPanel3.Controls.Add(tableLayoutPanel2, 0, 2);
			tableLayoutPanel3.Dock = DockStyle.Fill;
			tableLayoutPanel3.Location = new Point(0, 0);
			tableLayoutPanel3.Name = "tableLayoutPanel3";
			tableLayoutPanel3.RowCount = 3;
			tableLayoutPanel3.RowStyles.Add(new RowStyle());
			tableLayoutPanel3.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel3.RowStyles.Add(new RowStyle());
			tableLayoutPanel3.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tableLayoutPanel3.Size = new Size(545, 399);
			tableLayoutPanel3.TabIndex = 11;
			// 
			// FormPdfPrintPreview
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoValidate = AutoValidate.EnablePreventFocusChange;
			ClientSize = new Size(545, 399);
			Controls.Add(tableLayoutPanel3);
			Name = "FormPdfPrintPreview";
			Text = "Druckvorschau";
			((System.ComponentModel.ISupportInitialize)edPage).EndInit();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			flowLayoutPanel1.ResumeLayout(false);
			flowLayoutPanel1.PerformLayout();
			tableLayoutPanel4.ResumeLayout(false);
			tableLayoutPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)edZoom).EndInit();
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			tableLayoutPanel3.ResumeLayout(false);
			tableLayoutPanel3.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
	}
}
