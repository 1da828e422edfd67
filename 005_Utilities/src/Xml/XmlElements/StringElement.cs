/*
 * Stores plain text as the content of one XML element, with null turned into empty; when the tag
 * name is empty the text goes directly into the given parent, and CompareTo orders elements of one
 * tag by ordinal comparison.
 */
using System;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
  public class StringElement : ElementBase<string>, IComparable<StringElement>
  {
    public StringElement(IElement parent)
      : this(parent, string.Empty, string.Empty) { }

    public StringElement(IElement parent, string name, string value)
      : base(parent, name, value ?? string.Empty) { }

    public override void FromXml(XmlNode root)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      CheckTagName(root);
      // InnerText flattens any nested markup into its concatenated text.
      Value = root.InnerText;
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

      // InnerText escapes markup, so a<b is stored as text, and on an unnamed element it replaces
      // all of parent's children.
      child.InnerText = Value;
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
        throw new ArgumentException("wrong type of StringElement: " + this.TagName + " != " + other.TagName, nameof(other));
      }

      // Ordinal comparison goes by UTF-16 code units, so B sorts before a.
      return string.Compare(Value, other.Value, StringComparison.Ordinal);
    }
  }
}
