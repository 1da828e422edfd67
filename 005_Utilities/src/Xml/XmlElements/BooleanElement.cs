/*
 * Converts a bool to and from an XML element named by TagName. FromXml rejects a node whose name
 * differs from TagName, then reads 'true' or 'false' in any letter case as well as '1' or '0';
 * ToXml writes either words or digits depending on UseNumbers. CompareTo only orders elements with
 * the same tag name, placing false before true.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
	public class BooleanElement : ElementBase<bool>, IComparable<BooleanElement>
	{
		/// <summary>
		/// Affects only ToXml; FromXml accepts both spellings whatever this is set to.
		/// </summary>
		public bool UseNumbers { get; set; }

		public BooleanElement(IElement parent, string name, bool value)
			: base(parent, name, value)
		{
		}

		public override void FromXml(XmlNode root)
		{
			if (root == null)
				throw new ArgumentNullException(nameof(root));

			CheckTagName(root);

			// Trimming lets ' TRUE ' parse as true; empty text matches no branch and ends in the
			// FormatException below.
			var text = (root.InnerText ?? string.Empty).Trim();

			if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
				Value = true;

			else if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
				Value = false;

			// Accept 1/0 boolean values 
			else if (string.Equals(text, "1", StringComparison.Ordinal))
				Value = true;

			else if (string.Equals(text, "0", StringComparison.Ordinal))
				Value = false;

			else
				throw new FormatException("wrong boolean format");
		}

		public override XmlNode ToXml(XmlNode parent, bool append)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			XmlNode node = parent.OwnerDocument.CreateElement(TagName);
			node.InnerText = UseNumbers
				? (Value ? 1 : 0).ToString(CultureInfo.InvariantCulture)
				: Value ? "true" : "false";
			if (append)
				parent.AppendChild(node);

			return node;
		}

		public virtual int CompareTo(BooleanElement other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			if (!string.Equals(TagName, other.TagName, StringComparison.Ordinal))
				throw new ArgumentException(
					$"wrong type of BooleanElement: {TagName} != {other.TagName}",
					nameof(other));
			return Value.CompareTo(other.Value);
		}
	}
}
