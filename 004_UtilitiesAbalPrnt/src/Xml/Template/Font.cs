/*
 * Describes a named font of the template. When loaded from XML, it builds the System.Drawing.Font
 * used for printing from its face name, size and style flags.
 */
using System.Drawing;
using System.Globalization;
using System.Xml;

using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Font : StringElement
	{
		#region Properties
		public string Name { get; set; }
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public string FontFlags { get; set; }

		/// <summary>
		/// Assigned only in FromXml, so a Font created only through the constructor has no
		/// RealFont.
		/// </summary>
		public System.Drawing.Font RealFont { get; protected set; }
		#endregion

		#region Constructors
		public Font(IElement parent) : base(parent, "Font", string.Empty)
		{
			this.Name = "atb064";
			this.FontName = "Courier New";
			this.FontSize = 10;
			this.FontFlags = string.Empty;
		}
		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			XmlElement node = (XmlElement)base.ToXml(parent, append);

			node.SetAttribute("name", this.Name);
			node.SetAttribute("FontName", this.FontName);
			node.SetAttribute("FontSize", this.FontSize.ToString(CultureInfo.InvariantCulture));
			node.SetAttribute("FontFlags", this.FontFlags);

			return node;
		}

		public override void FromXml(XmlNode root)
		{
			base.FromXml(root);

			XmlElement node = root as XmlElement;
			this.Name = node.GetAttribute("name");
			this.FontName = node.GetAttribute("FontName");
			this.FontFlags = node.GetAttribute("FontFlags");
			
			string sFontSize = node.GetAttribute("FontSize");
			float fFontSize = 0;
			// The size is parsed in the invariant culture and is in points for the Font
			// constructor below; a missing or unparsable size gives 0.
			float.TryParse(sFontSize, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out fFontSize);
			this.FontSize = fFontSize;
			// Flags ignore case and can be combined: "Bold|Italic" gives Bold | Italic, and
			// unknown flags are ignored.
			FontStyle style = FontStyle.Regular;
			if (HasFontFlag(this.FontFlags, "bold"))
			{
				style |= FontStyle.Bold;
			}
			if (HasFontFlag(this.FontFlags, "underline"))
			{
				style |= FontStyle.Underline;
			}
			if (HasFontFlag(this.FontFlags, "italic"))
			{
				style |= FontStyle.Italic;
			}
			if (HasFontFlag(this.FontFlags, "strikeout"))
			{
				style |= FontStyle.Strikeout;
			}
			this.RealFont = new System.Drawing.Font(this.FontName, this.FontSize, style);
		}

		public virtual bool HasFontFlag(string sFlags, string flag)
		{
			// Splits and matches the same way AbalPrnt.HasTextFlag does: exact matches after
			// lower-casing, with no trimming of spaces.
			string[]flags = sFlags.ToLower().Split(',','|');
			return (System.Array.IndexOf(flags, flag) >= 0);
		}
		#endregion
	}
}
