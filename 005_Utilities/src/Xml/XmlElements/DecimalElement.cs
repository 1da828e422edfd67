/*
 * Holds a decimal that ToXml writes with a configurable custom format and FromXml reads back with
 * decimal.Parse in invariant culture. With the default '#0.00', 3.14159 is written as 3.14 and 0.5
 * as 0.50, so digits beyond the format are lost on a round trip. CompareTo orders by value among
 * elements with the same tag name.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Utilities.Xml.XmlElements
{
	public class DecimalElement : ElementBase<decimal>, IComparable<DecimalElement>
	{
		public string Format
		{
			get { return mFormat; }
			set { mFormat = value; }
		}
		private string mFormat = "#0.00";

		public DecimalElement(IElement parent, string name, decimal value)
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
				// Invariant culture needs '.' as the decimal point; the default number style also
				// accepts a group separator, so '1,000.5' reads as 1000.5, but it rejects exponent
				// notation.
				Value = decimal.Parse(root.InnerText, CultureInfo.InvariantCulture);
			}
			catch
			{
				throw new FormatException("wrong decimal format");
			}
		}

		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			XmlNode node = parent.OwnerDocument.CreateElement(TagName);
			node.InnerText = Value.ToString(Format, CultureInfo.InvariantCulture);
			if (append)
				parent.AppendChild(node);

			return node;
		}

		public virtual int CompareTo(DecimalElement other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			if (!string.Equals(TagName, other.TagName, StringComparison.Ordinal))
				throw new ArgumentException(
					$"wrong type of DecimalElement: {TagName} != {other.TagName}",
					nameof(other));
			return Value.CompareTo(other.Value);
		}
	}
}
