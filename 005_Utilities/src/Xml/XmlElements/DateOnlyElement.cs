/*
 * Holds a DateOnly as yyyy-MM-dd element text, using invariant culture for both writing and
 * parsing. A second constructor takes a DateTime and converts it through DateTimeUtils.ToDateOnly
 * before the main constructor stores it. CompareTo refuses an element with a different tag name
 * and otherwise orders by date.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
	public class DateOnlyElement
		: ElementBase<DateOnly>, IComparable<DateOnlyElement>
	{
		public DateOnlyElement(IElement parent, string name, DateOnly value)
			: base(parent, name, value)
		{
		}

		public DateOnlyElement(IElement parent, string name, DateTime value)
			: this(parent, name, DateTimeUtils.ToDateOnly(value))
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
				// DateTimeStyles.None permits no leading or trailing whitespace, so padded text
				// ends in the FormatException below.
				Value = DateOnly.ParseExact(root.InnerText,
					"yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None);
			}
			catch
			{
				throw new FormatException("wrong date format");
			}
		}

		public virtual int CompareTo(DateOnlyElement other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			if (!string.Equals(TagName, other.TagName, StringComparison.Ordinal))
				throw new ArgumentException(
					$"wrong type of DateOnlyElement: {TagName} != {other.TagName}",
					nameof(other));
			return Value.CompareTo(other.Value);
		}
	}
}
