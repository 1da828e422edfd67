/*
 * A named text slot inside an area. Its name selects the value to print, and it carries a
 * position, box size, font name and text flags. These are read from and written to XML attributes,
 * with numbers in the invariant culture.
 */
using System.Xml;

using Utilities.Xml.XmlElements;
using System.Globalization;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Field : StringElement
	{
		#region Properties
		public string Name { get; set; }
		public float PosX { get; set; }
		public float PosY { get; set; }
		/// <summary>
		/// If Width or Height is 0, PrintFields treats PosX and PosY as an anchor point; if both
		/// are non-zero, they are the top left of a box.
		/// </summary>
		public float Width { get; set; }
		public float Height { get; set; }
		public string Font { get; set; }
		/// <summary>
		/// Comma- or pipe-separated flags such as center, right, middle, bottom and bar, matched
		/// without regard to case.
		/// </summary>
		public string TextFlags { get; set; }
		#endregion

		#region Constructors
		public Field(IElement parent)
			: base(parent, "Field", string.Empty)
		{
			this.Name = string.Empty;
			this.PosX = 0;
			this.PosY = 0;
			this.Width = 0;
			this.Height = 0;
			this.Font = "atb064";
			this.TextFlags = "left";
		}
		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			XmlElement node = (XmlElement)base.ToXml(parent, append);

			node.SetAttribute("name", this.Name);
			node.SetAttribute("posX", this.PosX.ToString(CultureInfo.InvariantCulture));
			node.SetAttribute("posY", this.PosY.ToString(CultureInfo.InvariantCulture));
			node.SetAttribute("width", this.Width.ToString(CultureInfo.InvariantCulture));
			node.SetAttribute("height", this.Height.ToString(CultureInfo.InvariantCulture));
			node.SetAttribute("font", this.Font);
			node.SetAttribute("TextFlags", this.TextFlags);
			return node;
		}

		public override void FromXml(XmlNode root)
		{
			base.FromXml(root);

			XmlElement node = root as XmlElement;
			
			// Every attribute replaces the constructor default, so a missing font or TextFlags
			// attribute becomes an empty string rather than the default.
			this.Name = node.GetAttribute("name");
			this.Font = node.GetAttribute("font");
			this.TextFlags = node.GetAttribute("TextFlags");
			this.PosX = ToFloat(node.GetAttribute("posX"));
			this.PosY = ToFloat(node.GetAttribute("posY"));
			this.Width = ToFloat(node.GetAttribute("width"));
			this.Height = ToFloat(node.GetAttribute("height"));
		}

		private float ToFloat(string s)
		{
			float result;
			// With the invariant culture, "12.5" parses the same under any system locale;
			// unparsable or missing values become 0.
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return 0;
		}
		private int ToInt(string s)
		{
			int result;
			if (int.TryParse(s, out result))
			{
				return result;
			}
			return 0;
		}
		#endregion
	}
}
