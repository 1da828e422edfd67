/*
 * Keeps the inner markup of one XML element as a string, read and written through InnerXml so
 * nested elements survive as text; an unnamed instance writes into the given parent, and CompareTo
 * orders it against a StringElement of the same tag.
 */
using System;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
  public class RawXmlElement : ElementBase<string>, IComparable<StringElement>
  {
    public RawXmlElement(IElement parent)
      : this(parent, string.Empty, string.Empty) { }

    public RawXmlElement(IElement parent, string name, string value)
      : base(parent, name, value) { }

    public override void FromXml(XmlNode root)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      CheckTagName(root);
      Value = root.InnerXml;
    }

    public override XmlNode ToXml(XmlNode parent, bool append)
    {
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }

      XmlNode child = parent;
      if (!string.IsNullOrEmpty(TagName))
      {
        child = parent.OwnerDocument.CreateElement(TagName);
        if (child == null)
          throw new XmlException("could not create child element");
      }

      // Setting InnerXml parses Value and replaces every existing child of the target, so an
      // unnamed element overwrites parent's content; malformed markup throws XmlException.
      child.InnerXml = Value;
      if (!string.IsNullOrEmpty(TagName) & append)
      {
        parent.AppendChild(child);
      }

      return child;
    }

    public virtual int CompareTo(StringElement other)
    {
      if (other == null)
      {
        throw new ArgumentNullException(nameof(other));
      }

      if (!string.Equals(this.TagName, other.TagName, StringComparison.Ordinal))
      {
        throw new ArgumentException("wrong type of StringElement");
      }

      // Ordinal comparison goes by UTF-16 code units, so B sorts before a.
      return string.Compare(Value, other.Value, StringComparison.Ordinal);
    }
  }
}
