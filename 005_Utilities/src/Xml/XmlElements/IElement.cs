using System.Xml;

namespace Utilities.Xml.XmlElements
{
	/// <summary>
	/// An element of an XML document model that reads itself from and writes itself to XML.
	/// </summary>
	public interface IElement
	{
		string TagName { get; }

		IElement Parent { get; set; }

		IElement Root { get; }

		int Version { get; set; }

		int Position { get; set; }

		void FromXml(XmlNode root);

		XmlNode ToXml(XmlNode parent, bool append);
	}
}
