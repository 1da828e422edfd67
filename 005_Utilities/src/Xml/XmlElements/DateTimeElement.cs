/*
 * Writes a DateTime as yyyy-MM-ddTHH:mm:ss text and reads the same layout back with ParseExact in
 * invariant culture. Fractions of a second are not written, so a round trip truncates to whole
 * seconds, and the parsed value's Kind is Unspecified. CompareTo only accepts an element with the
 * same tag name.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
	public class DateTimeElement : ElementBase<DateTime>, IComparable<DateTimeElement>
	{
		public DateTimeElement(IElement parent, string name, DateTime value)
			: base(parent, name, value)
		{
		}

		public override void FromXml(XmlNode root)
		{
			if (root == null)
				throw new ArgumentNullException(nameof(root));

			CheckTagName(root);

			try
			{
				Value = DateTime.ParseExact(root.InnerText,
					"yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
			}
			catch
			{
				throw new FormatException("wrong date format");
			}
		}

		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			XmlNode node = parent.OwnerDocument.CreateElement(TagName);
			// Formatting the two halves separately and joining them with a literal T yields
			// exactly the layout that FromXml parses.
			node.InnerText = Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
				+ "T" + Value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			if (append)
				parent.AppendChild(node);

			return node;
		}

		public virtual int CompareTo(DateTimeElement other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			if (!string.Equals(TagName, other.TagName, StringComparison.Ordinal))
				throw new ArgumentException(
					$"wrong type of DateTimeElement: {TagName} != {other.TagName}",
					nameof(other));
			return Value.CompareTo(other.Value);
		}
	}
}
