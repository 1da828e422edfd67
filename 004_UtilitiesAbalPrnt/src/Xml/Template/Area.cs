/*
 * A rectangular region of a page with a position, size, centering and border settings, a
 * background image and a list of fields, all stored as XML attributes and child elements.
 */
using Utilities.Xml.XmlElements;
using System.Xml;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Area : ParentElement
	{
		#region Properties
		private BackGroundImage mBackGroundImage = null;
		private Fields mFields = null;

		/// <summary>
		/// Printed as whole millimetres; field positions are relative to PosX and PosY.
		/// </summary>
		public int PosX { get; set; }
		public int PosY { get; set; }
		/// <summary>
		/// When set, PrintPage recomputes PosX and PosY to center the area in the printable area,
		/// and MinSizeX counts only the area's width.
		/// </summary>
		public bool Center { get; set; }
		public bool Border { get; set; }
		public int Height { get; set; }
		public int Width { get; set; }

		public BackGroundImage BackGroundImage
		{
			get { return this.mBackGroundImage; }
		}
		public Fields Fields
		{
			get { return this.mFields; }
		}
		#endregion

		#region Constructors
		public Area(IElement parent)
			: base(parent, "Area")
		{
			this.SetValue(ref this.mBackGroundImage, new BackGroundImage(this));
			this.SetValue(ref this.mFields, new Fields(this));
		}
		#endregion

		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			// Booleans are written as "True" or "False", which bool.TryParse in FromXml reads back
			// regardless of case.
			XmlElement node = (XmlElement)base.ToXml(parent, append);

			node.SetAttribute("center", this.Center.ToString(System.Globalization.CultureInfo.InvariantCulture));
			node.SetAttribute("border", this.Border.ToString(System.Globalization.CultureInfo.InvariantCulture));
			node.SetAttribute("posX", this.PosX.ToString());
			node.SetAttribute("posY", this.PosY.ToString());
			node.SetAttribute("height", this.Height.ToString());
			node.SetAttribute("width", this.Width.ToString());

			return node;
		}

		public override void FromXml(XmlNode root)
		{
			base.FromXml(root);

			XmlElement node = root as XmlElement;

			string sCenter = node.GetAttribute("center");
			string sBorder = node.GetAttribute("border");
			string sPosX = node.GetAttribute("posX");
			string sPosY = node.GetAttribute("posY");
			string sHeight = node.GetAttribute("height");
			string sWidth = node.GetAttribute("width");
			bool bCenter = true;
			bool bBorder = false;
			int iPosX = 0;
			int iPosY = 0;
			int iHeight = 0;
			int iWidth = 0;
			// When parsing fails, TryParse writes false or 0 into the out variable, so the initial
			// true for bCenter does not survive. A missing center attribute gives false, and
			// missing numbers give 0.
			bool.TryParse(sCenter, out bCenter);
			bool.TryParse(sBorder, out bBorder);
			int.TryParse(sPosX, out iPosX );
			int.TryParse(sPosY, out iPosY );
			int.TryParse(sHeight, out iHeight);
			int.TryParse(sWidth, out iWidth);
			this.Center = bCenter;
			this.Border = bBorder;
			this.PosX = iPosX;
			this.PosY = iPosY;
			this.Height = iHeight;
			this.Width = iWidth;
		}
	}
}
