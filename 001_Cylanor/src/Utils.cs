/*
 * Gathers helpers shared by the contract forms. The readers walk a string array with an index the
 * caller holds, one value per line, and turn missing or unparsable lines into defaults. An XML
 * store keeps values as Parts, Part, Fields and Field elements found by their Name attribute and
 * created on first use, and XmlSyncFields copies WinForms control values into or out of it, keyed
 * by each control's Name. The rest sizes and splits text boxes by wrapped line, escapes text to
 * one line and back, parses numbers, and makes a button image transparent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
// ReSharper disable ArgumentsStyleNamedExpression
// ReSharper disable ArgumentsStyleOther
// ReSharper disable ArgumentsStyleLiteral
// ReSharper disable ArgumentsStyleStringLiteral

namespace Cylanor
{
	public static class Utils
	{
		/// <summary>
		/// Past the end of the array this returns empty, but the index always moves on by one. That
		/// way a caller reads fields in a fixed order, and a short input yields defaults instead of
		/// throwing.
		/// </summary>
		public static string GetLineText(string[] lines, ref int index)
		{
			if (lines == null) throw new ArgumentNullException(nameof(lines));
			string s = index < lines.Length ? lines[index] : string.Empty;
			index += 1;
			return s;
		}
		public static bool GetLineBoolean(string[] lines, ref int index)
		{
			if (lines == null) throw new ArgumentNullException(nameof(lines));
			// Only exactly "J" counts as true; any other text and a missing line give false.
			bool bln = index < lines.Length ? lines[index] == "J" : false;
			index += 1;
			return bln;
		}
		public static decimal GetLineDecimal(string[] lines, ref int index)
		{
			if (lines == null) throw new ArgumentNullException(nameof(lines));
			string s = index < lines.Length ? lines[index] : string.Empty;
			index += 1;
			// With the de-DE culture, "1.234,56" parses as 1234.56. NumberStyles.Any also accepts
			// signs, currency symbols and group separators. A missing or unparsable line returns
			// 0, which looks the same as a real zero.
			return decimal.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("de-DE"), out decimal d) ? d : decimal.Zero;
		}
		public static DateTime? GetLineDate(string[] lines, ref int index)
		{
			if (lines == null) throw new ArgumentNullException(nameof(lines));
			string s = index < lines.Length ? lines[index] : string.Empty;
			index += 1;
			// Only the exact form of a four-digit year, two-digit month and two-digit day joined
			// by dashes parses. Any other text gives null.
			return DateTime.TryParseExact(s, format: "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? (DateTime?)d : null;
		}
		public static string GetLineDateAsString(string[] lines, ref int index)
		{
			if (lines == null) throw new ArgumentNullException(nameof(lines));
			var dt = GetLineDate(lines, ref index);
			// ToShortDateString uses the current culture, so the text depends on the machine's
			// settings. A missing date gives empty.
			return dt.HasValue ? dt.Value.ToShortDateString() : string.Empty;
		}
		/// <summary>
		/// Fills the box with a wide glyph and widens it three pixels at a time until the last
		/// character still sits on the first wrapped line. The text is then cleared, so this
		/// overwrites any existing content and must run before the box is filled.
		/// </summary>
		public static void SetTextBoxWidthInCharacters(TextBox tb, int widthInCharacters)
		{
			if (tb == null) throw new ArgumentNullException(nameof(tb));
			tb.Text = new string('W', widthInCharacters);
			while (tb.GetLineFromCharIndex(widthInCharacters - 1) > 0)
			{
				tb.Width += 3;
			}
			tb.Text = string.Empty;
		}
		/// <summary>
		/// Gathers every character whose wrapped display line equals the given line, so line breaks
		/// are kept in the line they end. Each character costs a GetLineFromCharIndex call.
		/// </summary>
		public static string GetVisibleLine(TextBox tb, int line)
		{
			if (tb == null) throw new ArgumentNullException(nameof(tb));
			string s = string.Empty;
			for (int i = 0; i < tb.Text.Length; i += 1)
			{
				if (tb.GetLineFromCharIndex(i) == line)
				{
					s += tb.Text[i];
				}
			}
			return s;
		}
		/// <summary>
		/// Each character is appended to the last entry, and a new entry starts when a character's
		/// display line reaches the list count. Empty text gives an empty list.
		/// </summary>
		public static List<string> GetLinesAsShown(TextBox tb)
		{
			if (tb == null) throw new ArgumentNullException(nameof(tb));
			var l = new List<string>();
			for (int i = 0; i < tb.Text.Length; i += 1)
			{
				if (tb.GetLineFromCharIndex(i) >= l.Count)
				{
					l.Add(string.Empty);
				}
				l[l.Count - 1] += tb.Text[i];
			}
			return l;
		}
		/// <summary>
		/// A backslash escapes the next character: "n" becomes Environment.NewLine, and any other
		/// character is kept as is, so "a\nb\\c" turns into a, a line break, b, a backslash and c.
		/// A lone trailing backslash is dropped.
		/// </summary>
		public static string cvUnescapeText(string s)
		{
			if (s == null) throw new ArgumentNullException(nameof(s));
			string r = string.Empty;
			for (int i = 0; i < s.Length; i += 1)
			{
				if (s[i] == '\\')
				{
					if ((i + 1) < s.Length)
					{
						if (s[i + 1] == 'n')
						{
							r += Environment.NewLine;
						}
						else r += s[i + 1];
					}
					i += 1;
					continue;
				}
				r += s[i];
			}
			return r;
		}
		public static string cvEscapeText(string s)
		{
			// Backslashes are doubled first so that the "\n" added for a line break is not doubled
			// again. Only whole Environment.NewLine sequences are turned into escapes.
			return s is null ? throw new ArgumentNullException(nameof(s)) : s.Replace(@"\", @"\\").Replace(Environment.NewLine, @"\n");
		}
		/// <summary>
		/// Looks only at direct children with that element name and returns the first whose Name
		/// attribute matches. GetAttribute gives empty for a missing attribute, so a null name
		/// matches an element without one.
		/// </summary>
		private static XmlElement SelectChildByName(XmlNode parent, string elementName, string name)
		{
			string wanted = name ?? string.Empty;
			foreach (XmlNode node in parent.SelectNodes("./" + elementName))
			{
				if (node is XmlElement element && element.GetAttribute("Name") == wanted)
				{
					return element;
				}
			}
			return null;
		}
		/// <summary>
		/// Get-or-create: the new element comes from the parent's OwnerDocument, so the parent must
		/// be a node inside a document.
		/// </summary>
		public static XmlElement XmlGetParts(XmlNode parent)
		{
			if (parent == null) throw new ArgumentNullException(nameof(parent));
			var parts = parent.SelectSingleNode("./Parts") as XmlElement;
			if (parts != null) return parts;
			parts = parent.OwnerDocument.CreateElement("Parts");
			parent.AppendChild(parts);
			return parts;
		}
		public static XmlElement XmlGetPart(XmlNode parent, string name)
		{
			if (parent == null) throw new ArgumentNullException(nameof(parent));
			var part = SelectChildByName(parent, "Part", name);
			if (part != null) return part;
			part = parent.OwnerDocument.CreateElement("Part");
			part.SetAttribute("Name", name);
			parent.AppendChild(part);
			return part;
		}
		public static XmlElement XmlGetFields(XmlNode parent)
		{
			if (parent == null) throw new ArgumentNullException(nameof(parent));
			var fields = parent.SelectSingleNode("./Fields") as XmlElement;
			if (fields != null) return fields;
			fields = parent.OwnerDocument.CreateElement("Fields");
			parent.AppendChild(fields);
			return fields;
		}
		/// <summary>
		/// Creates the Fields container and the named field when absent, and otherwise overwrites
		/// the text, so saving twice leaves a single field.
		/// </summary>
		public static void SaveField(XmlNode part, string name, string value)
		{
			var fields = XmlGetFields(part);
			var field = SelectChildByName(fields, "Field", name);
			if (field == null)
			{
				field = fields.OwnerDocument.CreateElement("Field");
				field.SetAttribute("Name", name);
				fields.AppendChild(field);
			}
			field.InnerText = value;
		}
		/// <summary>
		/// A missing field gives empty. Because XmlGetFields creates an absent Fields element,
		/// loading can add an element to the document.
		/// </summary>
		public static void LoadField(XmlNode part, string name, out string value)
		{
			value = string.Empty;
			var field = SelectChildByName(XmlGetFields(part), "Field", name);
			if (field == null)
			{
				return;
			}
			value = field.InnerText;
		}
		/// <summary>
		/// Dispatches each control to the overload for its runtime type. Controls of any other type
		/// are skipped without notice. Values are keyed by control Name, so renaming a control
		/// leaves its saved value unread.
		/// </summary>
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params Control[] ctrls)
		{
			foreach (var ctrl in ctrls)
			{
				if (ctrl is NumericUpDown nud)
				{
					XmlSyncFields(part, direction, nud);
					continue;
				}
				if (ctrl is TextBox tb)
				{
					XmlSyncFields(part, direction, tb);
					continue;
				}
				if (ctrl is ComboBox cb)
				{
					XmlSyncFields(part, direction, cb);
					continue;
				}
				if (ctrl is CheckBox chk)
				{
					XmlSyncFields(part, direction, new CheckBox[] { chk });
					continue;
				}
				if (ctrl is RadioButton rb)
				{
					XmlSyncFields(part, direction, rb);
					continue;
				}
			}
		}
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params NumericUpDown[] nuds)
		{
			if (direction == XmlDirection.LoadFromXml)
			{
				foreach (var nud in nuds)
				{
					LoadField(part, nud.Name, out string s);
					// Read with the current culture, as written; a missing value loads as zero kept
					// within range, and an out of range saved value throws.
					nud.Value = decimal.TryParse(s, out decimal d) ? d : Math.Max(nud.Minimum, Math.Min(nud.Maximum, decimal.Zero));
				}
			}
			else if (direction == XmlDirection.SaveToXml)
			{
				foreach (var nud in nuds)
				{
					// ToString uses the current culture, matching the parse on load; a file
					// written under another culture may not parse back. Any direction other than
					// load or save does nothing.
					SaveField(part, nud.Name, nud.Value.ToString());
				}
			}
		}
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params TextBox[] tbs)
		{
			if (direction == XmlDirection.LoadFromXml)
			{
				foreach (var tb in tbs)
				{
					LoadField(part, tb.Name, out string s);
					tb.Text = s;
				}
			}
			else if (direction == XmlDirection.SaveToXml)
			{
				foreach (var tb in tbs)
				{
					SaveField(part, tb.Name, tb.Text);
				}
			}
		}
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params ComboBox[] cbs)
		{
			if (direction == XmlDirection.LoadFromXml)
			{
				foreach (var cb in cbs)
				{
					LoadField(part, cb.Name, out string s);
					cb.Text = s;
				}
			}
			else if (direction == XmlDirection.SaveToXml)
			{
				foreach (var cb in cbs)
				{
					SaveField(part, cb.Name, cb.Text);
				}
			}
		}
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params CheckBox[] cbs)
		{
			if (direction == XmlDirection.LoadFromXml)
			{
				foreach (var cb in cbs)
				{
					LoadField(part, cb.Name, out string s);
					// Only the exact lowercase "true", as the save branch writes it, checks the
					// box. A missing field leaves it unchecked.
					cb.Checked = s == "true";
				}
			}
			else if (direction == XmlDirection.SaveToXml)
			{
				foreach (var cb in cbs)
				{
					SaveField(part, cb.Name, cb.Checked ? "true" : "false");
				}
			}
		}
		public static void XmlSyncFields(XmlNode part, XmlDirection direction, params RadioButton[] rbs)
		{
			if (direction == XmlDirection.LoadFromXml)
			{
				foreach (var rb in rbs)
				{
					LoadField(part, rb.Name, out string s);
					// With AutoCheck, checking one radio button clears the others in its
					// container, so if saved data marks several, the last one loaded stays
					// checked.
					rb.Checked = s == "true";
				}
			}
			else if (direction == XmlDirection.SaveToXml)
			{
				foreach (var rb in rbs)
				{
					SaveField(part, rb.Name, rb.Checked ? "true" : "false");
				}
			}
		}
		/// <summary>
		/// These parse with the current culture. The plain forms turn failure into 0, while the
		/// nullable forms return null, so empty input can be told apart from zero.
		/// </summary>
		public static int ToInt(string s) { return int.TryParse(s, out int d) ? d : 0; }
		public static int? ToNullableInt(string s) { return int.TryParse(s, out int d) ? (int?)d : null; }
		public static decimal ToDecimal(string s) { return decimal.TryParse(s, out decimal d) ? d : decimal.Zero; }
		public static decimal? ToNullableDecimal(string s) { return decimal.TryParse(s, out decimal d) ? (decimal?)d : null; }
		public static void ButtonImageMakeTransparent(Button button)
		{
			if (button == null) throw new ArgumentNullException(nameof(button));
			if (!(button.Image is Bitmap bmp)) return;
			// Every pixel with the colour of the top-left pixel becomes transparent in the
			// button's own bitmap. Images that are not a Bitmap are left as they are.
			bmp.MakeTransparent(bmp.GetPixel(0, 0));
		}
	}
}
