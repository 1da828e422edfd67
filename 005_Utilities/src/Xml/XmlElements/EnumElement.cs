/*
 * Stores an enum value as the text of one XML element, converted by name through Json.NET with
 * StringEnumConverter; FromXml adds the JSON quotes that ToXml strips, so the two round-trip, and
 * CompareTo orders only elements that share a tag name.
 */
using Newtonsoft.Json;
using System;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
  public class EnumElement<TEnum> : ElementBase<TEnum>, IComparable<EnumElement<TEnum>> where TEnum : struct, IComparable
  {
    public EnumElement(IElement parent, string name, TEnum value)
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
        // Quoting turns the text into a JSON string literal, e.g. Red becomes "Red", so the
        // converter reads it by name.
        string text = "\"" + root.InnerText + "\"";
        Value = JsonConvert.DeserializeObject<TEnum>(text, StringEnumConverter);
      }
      catch
      {
        // Any failure, such as an unknown name, surfaces as FormatException.
        throw new FormatException("invalid enum value " + root.InnerText + " for type " + typeof(TEnum).Name);
      }
    }

    public override XmlNode ToXml(XmlNode parent, bool append)
    {
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }

      XmlNode child = parent.OwnerDocument.CreateElement(TagName);
      // Serializing yields a quoted string such as "Red"; trimming the quotes leaves Red, the form
      // FromXml expects.
      child.InnerText = JsonConvert.SerializeObject(Value, StringEnumConverter).Trim('\"');
      if (append)
      {
        parent.AppendChild(child);
      }
      return child;
    }

    public virtual int CompareTo(EnumElement<TEnum> other)
    {
      if (other == null)
      {
        throw new ArgumentNullException(nameof(other));
      }

      if (!string.Equals(this.TagName, other.TagName, StringComparison.Ordinal))
      {
        throw new ArgumentException("wrong type of EnumElement: " + this.TagName + " != " + other.TagName, nameof(other));
      }

      // Enum comparison follows the underlying numeric values, not the names.
      return Value.CompareTo(other.Value);
    }
  }
}
