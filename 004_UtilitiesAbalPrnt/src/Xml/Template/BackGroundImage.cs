/*
 * Holds the file name of an area's background image as a FileName attribute; AbalPrnt looks the
 * file up in the images folder under the template path.
 */
using Utilities.Xml.XmlElements;
using System.Xml;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class BackGroundImage : StringElement
	{
		#region Properties
		public string FileName { get; set; }
		#endregion

		#region Constructors
		public BackGroundImage(IElement parent)
			: base(parent, "BackGroundImage", string.Empty)
		{
			this.FileName = string.Empty;
		}
		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			XmlElement node = (XmlElement)base.ToXml(parent, append);

			node.SetAttribute("FileName", this.FileName);

			return node;
		}

		public override void FromXml(XmlNode root)
		{
			base.FromXml(root);

			XmlElement node = root as XmlElement;
			// GetAttribute returns an empty string for a missing attribute, so FileName is never
			// null after loading.
			this.FileName = node.GetAttribute("FileName");
		}
		#endregion
	}
}
