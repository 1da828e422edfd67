using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Utilities;

namespace Cylanor
{
    /// <summary>
    /// Zusammenfassung für Bitmaps.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Bitmaps
    {
    
        private static global::System.Resources.ResourceManager resourceMan;
    
        private static global::System.Globalization.CultureInfo resourceCulture;
    
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Bitmaps() {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cylanor.Bitmaps", typeof(Bitmaps).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap About {
            get {
                object obj = ResourceManager.GetObject("About", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap About_del {
            get {
                object obj = ResourceManager.GetObject("About_del", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap About_del2 {
            get {
                object obj = ResourceManager.GetObject("About_del2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonAngemessen {
            get {
                object obj = ResourceManager.GetObject("ButtonAngemessen", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonCancel {
            get {
                object obj = ResourceManager.GetObject("ButtonCancel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonClose {
            get {
                object obj = ResourceManager.GetObject("ButtonClose", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonGeschaeftsraum {
            get {
                object obj = ResourceManager.GetObject("ButtonGeschaeftsraum", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonKategorie_D {
            get {
                object obj = ResourceManager.GetObject("ButtonKategorie_D", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonLoad {
            get {
                object obj = ResourceManager.GetObject("ButtonLoad", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonOk {
            get {
                object obj = ResourceManager.GetObject("ButtonOk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonPrint {
            get {
                object obj = ResourceManager.GetObject("ButtonPrint", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonRichtwert {
            get {
                object obj = ResourceManager.GetObject("ButtonRichtwert", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ButtonSave {
            get {
                object obj = ResourceManager.GetObject("ButtonSave", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon IconHouse {
            get {
                object obj = ResourceManager.GetObject("IconHouse", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine angepasste Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap LogoHaus {
            get {
                object obj = ResourceManager.GetObject("LogoHaus", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }

    /// <summary>
    /// Base class for user controls with various extra functions.
    /// </summary>
    public class CtrlBase : System.Windows.Forms.UserControl
	{
		#region Construction
		public CtrlBase()
		{
		}
		#endregion

		/// <summary>
		/// Gets the value of a text box as date time if possible
		/// </summary>
		/// <param name="textBox">the text box to request the value from</param>
		/// <returns>the date time instance if parseable, otherwise null</returns>
		 protected static DateTime? GetValueAsDateTime(TextBox textBox)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			if (DateTime.TryParse(textBox.Text, out var dateTime))
				return dateTime;
			else
				return null;
		}

		/// <summary>
		/// Sets the value of a text box as date
		/// </summary>
		/// <param name="textBox">the text box where to set the value</param>
		/// <param name="value">the value or null to set an empty string</param>
		 protected static void SetValue(TextBox textBox, DateTime? value)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			textBox.Text = NullableUtils.ToString(value, "dd.MM.yyyy", CultureInfo.CurrentCulture, "");
		}

		/// <summary>
		/// Gets the value of a text box as decimal if possible
		/// </summary>
		/// <param name="textBox">the text box to request the value from</param>
		/// <returns>the decimal instance if parseable, otherwise null</returns>
		 protected static decimal? GetValueAsDecimal(TextBox textBox)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			if (decimal.TryParse(textBox.Text, out var value))
				return value;
			else
				return null;
		}

		/// <summary>
		/// Sets the value of a text box as decimal
		/// </summary>
		/// <param name="textBox">the text box where to set the value</param>
		/// <param name="value">the value or null to set an empty string</param>
		/// <param name="fmt">optional parameter for the display format</param>
		 protected static void SetValue(TextBox textBox, decimal? value, string fmt = null)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			textBox.Text = NullableUtils.ToString(value, fmt ?? "0.00", CultureInfo.CurrentCulture, "");
		}

		/// <summary>
		/// Gets the value of a text box as integer if possible
		/// </summary>
		/// <param name="textBox">the text box to request the value from</param>
		/// <returns>the integer instance if parseable, otherwise null</returns>
		 protected static int? GetValueAsInteger(TextBox textBox)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			if (int.TryParse(textBox.Text, out var value))
				return value;
			else
				return null;
		}

		/// <summary>
		/// Sets the value of a text box as integer
		/// </summary>
		/// <param name="textBox">the text box where to set the value</param>
		/// <param name="value">the value or null to set an empty string</param>
		/// <param name="fmt">optional parameter for the display format</param>
		 protected static void SetValue(TextBox textBox, int? value, string fmt = null)
		{
			if (textBox == null)
				throw new ArgumentNullException(nameof(textBox));
			textBox.Text = NullableUtils.ToString(value, fmt ?? "0", CultureInfo.CurrentCulture, "");
		}

		/// <summary>
		/// Event handler for a YearMonth text box on event Validating
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="args">the cancel event arguments</param>
		 protected virtual void OnYearMonthValidating(object sender, CancelEventArgs args)
		{
			if (args == null)
				throw new ArgumentNullException(nameof(args));
			Control control = sender as Control;
			if (control != null)
			{
				if (!String.IsNullOrWhiteSpace(control.Text))
				{
					if (YearMonth.TryParse(control.Text, out var ym))
						control.Text = ym.ToString("MM.yyyy", CultureInfo.CurrentCulture);
					else
					{
						MessageBox.Show("Bitte geben Sie einen gültigen Monat ein", "Ungültige Eingabe");
						args.Cancel = true;
					}
				}
				else
					control.Text = String.Empty;
			}
		}

		/// <summary>
		/// Event handler for a YearMonth text box on event Validated
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="args">the event arguments</param>
		 protected virtual void OnYearMonthValidated(object sender, EventArgs args)
		{
			TextBox textbox = sender as TextBox;

			if (textbox != null)
				textbox.Modified = false;
		}

		/// <summary>
		/// Installs a decimal validator to the specified control
		/// </summary>
		/// <param name="ctrl">the text box control to validate</param>
		/// <param name="errorMsg">the message to show in case of validation errors</param>
		/// <param name="format">optional display format</param>
		/// <param name="onValidating">optional on validating event handler</param>
		/// <param name="onValidated">optional on validated event handler</param>
		 protected static void SetDecimalValidator(Control ctrl, string errorMsg, string format = "0.00", CancelEventHandler onValidating = null, EventHandler onValidated = null)
		{
			if (ctrl == null)
				throw new ArgumentNullException(nameof(ctrl));

			ctrl.Validating += (sender, args) =>
			{
				if (!String.IsNullOrWhiteSpace(ctrl.Text))
				{
					if (decimal.TryParse(ctrl.Text, out var value))
						ctrl.Text = value.ToString(format, CultureInfo.CurrentCulture);
					else
					{
						MessageBox.Show("Bitte geben Sie " + errorMsg + " ein", "Ungültige Eingabe");
						args.Cancel = true;
					}
				}
				else
					ctrl.Text = String.Empty;
				onValidating?.Invoke(sender, args);
			};

			ctrl.Validated += (sender, args) =>
			{
				TextBox textbox = sender as TextBox;

				if (textbox != null)
					textbox.Modified = false;
				onValidated?.Invoke(sender, args);
			};
		}

		/// <summary>
		/// Installs an integer validator to the specified control
		/// </summary>
		/// <param name="ctrl">the text box control to validate</param>
		/// <param name="errorMsg">the message to show in case of validation errors</param>
		/// <param name="format">optional display format</param>
		/// <param name="onValidating">optional on validating event handler</param>
		/// <param name="onValidated">optional on validated event handler</param>
		 protected static void SetIntegerValidator(Control ctrl, string errorMsg, string format = "0", CancelEventHandler onValidating = null, EventHandler onValidated = null)
		{
			if (ctrl == null)
				throw new ArgumentNullException(nameof(ctrl));

			ctrl.Validating += (sender, args) =>
			{
				if (!String.IsNullOrWhiteSpace(ctrl.Text))
				{
					if (int.TryParse(ctrl.Text, out var value))
						ctrl.Text = value.ToString(format, CultureInfo.CurrentCulture);
					else
					{
						MessageBox.Show("Bitte geben Sie " + errorMsg + " ein", "Ungültige Eingabe");
						args.Cancel = true;
					}
				}
				else
					ctrl.Text = String.Empty;
				onValidating?.Invoke(sender, args);
			};

			ctrl.Validated += (sender, args) =>
			{
				TextBox textbox = sender as TextBox;

				if (textbox != null)
					textbox.Modified = false;
				onValidated?.Invoke(sender, args);
			};
		}

		/// <summary>
		/// Installs a date validator to the specified control
		/// </summary>
		/// <param name="ctrl">the text box control to validate</param>
		/// <param name="errorMsg">the message to show in case of validation errors</param>
		/// <param name="onValidating">optional on validating event handler</param>
		/// <param name="onValidated">optional on validated event handler</param>
		 protected static void SetDateValidator(Control ctrl, string errorMsg, CancelEventHandler onValidating = null, EventHandler onValidated = null)
		{
			if (ctrl == null)
				throw new ArgumentNullException(nameof(ctrl));

			ctrl.Validating += (sender, args) =>
			{
				if (!String.IsNullOrWhiteSpace(ctrl.Text))
				{
					if (DateTime.TryParse(ctrl.Text, out var value))
						ctrl.Text = value.ToString("dd.MM.yyyy", CultureInfo.CurrentCulture);
					else
					{
						MessageBox.Show("Bitte geben Sie " + errorMsg + " ein", "Ungültige Eingabe");
						args.Cancel = true;
					}
				}
				else
					ctrl.Text = String.Empty;
				onValidating?.Invoke(sender, args);
			};

			ctrl.Validated += (sender, args) =>
			{
				TextBox textbox = sender as TextBox;

				if (textbox != null)
					textbox.Modified = false;
				onValidated?.Invoke(sender, args);
			};
		}
	}

	/// <summary>
	/// Summary description for CtrlBefristeterMietzins.
	/// </summary>
	public class CtrlBefristeterMietzins : UserControl, IReadOnlyBefristeterMietzins
	{
		private IContainer components;
		private GroupBox gbBefristet;
		private Panel horizontalLine;
		private TextBox edHauptmietzinsBefristet;
		private TextBox edHauptmietzinsAbschlag;
		private TextBox edHauptmietzinsUnbefristet;
		private Label label33;
		private Label label32;
		private Label label31;
		private TableLayoutPanel tableLayoutPanel17;

		[Browsable(false)]
		public decimal? HauptmietzinsUnbefristet
		{
			get
			{
				if (decimal.TryParse(edHauptmietzinsUnbefristet.Text, out var value))
					return value;
				else
					return null;
			}
			set
			{
				edHauptmietzinsUnbefristet.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture, "");
			}
		}

		[Browsable(false)]
		public decimal? HauptmietzinsAbschlag
		{
			get
			{
				if (decimal.TryParse(edHauptmietzinsAbschlag.Text, out var value))
					return value;
				else
					return null;
			}
			set
			{
				edHauptmietzinsAbschlag.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture, "");
			}
		}

		[Browsable(false)]
		public decimal? HauptmietzinsBefristet
		{
			get
			{
				if (decimal.TryParse(edHauptmietzinsBefristet.Text, out var value))
					return value;
				else
					return null;
			}
			set
			{
				edHauptmietzinsBefristet.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture, "");
			}
		}

		public CtrlBefristeterMietzins()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void XmlSyncFields(XmlNode part, XmlDirection direction)
			=> Utils.XmlSyncFields(part, direction, edHauptmietzinsUnbefristet, edHauptmietzinsAbschlag, edHauptmietzinsBefristet);

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			tableLayoutPanel17 = new TableLayoutPanel();
			label31 = new Label();
			label32 = new Label();
			horizontalLine = new Panel();
			label33 = new Label();
			edHauptmietzinsUnbefristet = new TextBox();
			edHauptmietzinsAbschlag = new TextBox();
			edHauptmietzinsBefristet = new TextBox();
			gbBefristet = new GroupBox();
			tableLayoutPanel17.SuspendLayout();
			gbBefristet.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel17
			// 
			tableLayoutPanel17.AutoSize = true;
			tableLayoutPanel17.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel17.ColumnCount = 2;
			tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.Controls.Add(label31, 0, 0);
			tableLayoutPanel17.Controls.Add(label32, 0, 1);
			tableLayoutPanel17.Controls.Add(horizontalLine, 1, 2);
			tableLayoutPanel17.Controls.Add(label33, 0, 3);
			tableLayoutPanel17.Controls.Add(edHauptmietzinsUnbefristet, 1, 0);
			tableLayoutPanel17.Controls.Add(edHauptmietzinsAbschlag, 1, 1);
			tableLayoutPanel17.Controls.Add(edHauptmietzinsBefristet, 1, 3);
			tableLayoutPanel17.Dock = DockStyle.Fill;
			tableLayoutPanel17.Location = new System.Drawing.Point(3, 16);
			tableLayoutPanel17.Name = "tableLayoutPanel17";
			tableLayoutPanel17.RowCount = 4;
			tableLayoutPanel17.RowStyles.Add(new RowStyle());
			tableLayoutPanel17.RowStyles.Add(new RowStyle());
			tableLayoutPanel17.RowStyles.Add(new RowStyle());
			tableLayoutPanel17.RowStyles.Add(new RowStyle());
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel17.Size = new System.Drawing.Size(295, 86);
			tableLayoutPanel17.TabIndex = 0;
			// 
			// label31
			// 
			label31.Anchor = AnchorStyles.Left;
			label31.AutoSize = true;
			label31.Location = new System.Drawing.Point(3, 6);
			label31.Name = "label31";
			label31.Size = new System.Drawing.Size(76, 13);
			label31.TabIndex = 0;
			label31.Text = "Hauptmietzins:";
			// 
			// label32
			// 
			label32.Anchor = AnchorStyles.Left;
			label32.AutoSize = true;
			label32.Location = new System.Drawing.Point(3, 32);
			label32.Name = "label32";
			label32.Size = new System.Drawing.Size(131, 13);
			label32.TabIndex = 2;
			label32.Text = "-25% Befristungsabschlag:";
			// 
			// horizontalLine
			// 
			horizontalLine.AutoSize = true;
			horizontalLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			horizontalLine.BackColor = Color.Black;
			horizontalLine.Dock = DockStyle.Fill;
			horizontalLine.Location = new System.Drawing.Point(192, 55);
			horizontalLine.Margin = new Padding(3, 3, 3, 5);
			horizontalLine.Name = "horizontalLine";
			horizontalLine.Size = new System.Drawing.Size(100, 1);
			horizontalLine.TabIndex = 3;
			// 
			// label33
			// 
			label33.Anchor = AnchorStyles.Left;
			label33.AutoSize = true;
			label33.Location = new System.Drawing.Point(3, 66);
			label33.Name = "label33";
			label33.Size = new System.Drawing.Size(183, 13);
			label33.TabIndex = 4;
			label33.Text = "Hauptmietzins im Befristungszeitraum:";
			// 
			// edHauptmietzinsUnbefristet
			// 
			edHauptmietzinsUnbefristet.Location = new System.Drawing.Point(192, 3);
			edHauptmietzinsUnbefristet.Name = "edHauptmietzinsUnbefristet";
			edHauptmietzinsUnbefristet.ReadOnly = true;
			edHauptmietzinsUnbefristet.Size = new System.Drawing.Size(100, 20);
			edHauptmietzinsUnbefristet.TabIndex = 1;
			edHauptmietzinsUnbefristet.TextAlign = HorizontalAlignment.Right;
			// 
			// edHauptmietzinsAbschlag
			// 
			edHauptmietzinsAbschlag.Location = new System.Drawing.Point(192, 29);
			edHauptmietzinsAbschlag.Name = "edHauptmietzinsAbschlag";
			edHauptmietzinsAbschlag.ReadOnly = true;
			edHauptmietzinsAbschlag.Size = new System.Drawing.Size(100, 20);
			edHauptmietzinsAbschlag.TabIndex = 3;
			edHauptmietzinsAbschlag.TextAlign = HorizontalAlignment.Right;
			// 
			// edHauptmietzinsBefristet
			// 
			edHauptmietzinsBefristet.Location = new System.Drawing.Point(192, 63);
			edHauptmietzinsBefristet.Name = "edHauptmietzinsBefristet";
			edHauptmietzinsBefristet.ReadOnly = true;
			edHauptmietzinsBefristet.Size = new System.Drawing.Size(100, 20);
			edHauptmietzinsBefristet.TabIndex = 5;
			edHauptmietzinsBefristet.TextAlign = HorizontalAlignment.Right;
			// 
			// gbBefristet
			// 
			gbBefristet.AutoSize = true;
			gbBefristet.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			gbBefristet.Controls.Add(tableLayoutPanel17);
			gbBefristet.Dock = DockStyle.Fill;
			gbBefristet.Location = new System.Drawing.Point(0, 0);
			gbBefristet.Name = "gbBefristet";
			gbBefristet.Size = new System.Drawing.Size(301, 105);
			gbBefristet.TabIndex = 0;
			gbBefristet.TabStop = false;
			// 
			// CtrlBefristeterMietzins
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(gbBefristet);
			Name = "CtrlBefristeterMietzins";
			Size = new System.Drawing.Size(301, 105);
			tableLayoutPanel17.ResumeLayout(false);
			tableLayoutPanel17.PerformLayout();
			gbBefristet.ResumeLayout(false);
			gbBefristet.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
