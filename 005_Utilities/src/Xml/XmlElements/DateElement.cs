/*
 * Stores a DateTime but writes and reads only its date, as yyyy-MM-dd text in invariant culture.
 * ToXml drops any time of day, so a value read back by FromXml is at midnight. CompareTo compares
 * the whole DateTime, so two elements can be unequal before a round trip and equal after it.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
	public class DateElement : ElementBase<DateTime>, IComparable<DateElement>
	{
		public DateElement(IElement parent, string name, DateTime value)
			: base(parent, name, value)
		{
		}

		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			XmlNode node = parent.OwnerDocument.CreateElement(TagName);
			node.InnerText = Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			if (append)
				parent.AppendChild(node);

			return node;
		}

		public override void FromXml(XmlNode root)
		{
			if (root == null)
				throw new ArgumentNullException(nameof(root));

			CheckTagName(root);

			try
			{
				Value = DateTime.ParseExact(root.InnerText,
					"yyyy-MM-dd", CultureInfo.InvariantCulture);
			}
			catch
			{
				// Any parse failure becomes this one FormatException, including text with a time
				// part or surrounding spaces.
				throw new FormatException("wrong date format");
			}
		}

		public virtual int CompareTo(DateElement other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			if (!string.Equals(TagName, other.TagName, StringComparison.Ordinal))
				throw new ArgumentException(
					$"wrong type of DateElement: {TagName} != {other.TagName}",
					nameof(other));
			return Value.CompareTo(other.Value);
		}
	}
}
