/*
 * Stores a long as the text of one XML element, parsed and written with the invariant culture so
 * the text reads the same under any locale; CompareTo orders only elements sharing a tag name.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
  public class IntegerElement : ElementBase<long>, IComparable<IntegerElement>
  {
    public IntegerElement(IElement parent, string name, long value)
      : base(parent, name, value)
    { }

    public override void FromXml(XmlNode root)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      CheckTagName(root);

      try
      {
        // The default integer style accepts surrounding whitespace and a leading sign, so " -42 "
        // reads as -42, but group separators and decimals are rejected.
        Value = long.Parse(root.InnerText, CultureInfo.InvariantCulture);
      }
      catch
      {
        // Overflow past the long range, e.g. 9223372036854775808, also ends up here as
        // FormatException.
        throw new FormatException("wrong integer format");
      }
    }

    public override XmlNode ToXml(XmlNode parent, bool append)
    {
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }

      XmlNode child = parent.OwnerDocument.CreateElement(TagName);
      // The invariant culture writes -42 as "-42" with no separators, which the parse above
      // accepts.
      child.InnerText = Value.ToString(CultureInfo.InvariantCulture);
      if (append)
      {
        parent.AppendChild(child);
      }
      return child;
    }

    public virtual int CompareTo(IntegerElement other)
    {
      if (other == null)
      {
        throw new ArgumentNullException(nameof(other));
      }

      if (!string.Equals(this.TagName, other.TagName, StringComparison.Ordinal))
      {
        throw new ArgumentException("wrong type of IntegerElement: " + this.TagName + " != " + other.TagName, nameof(other));
      }

      return Value.CompareTo(other.Value);
    }
  }
}
