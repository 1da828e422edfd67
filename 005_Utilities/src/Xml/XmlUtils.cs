/*
 * Helpers around System.Xml for building documents with a declaration and root element, appending
 * and importing nodes, reading element text and attributes, selecting by XPath, reversibly
 * escaping comment text, and filtering strings to the characters a pattern allows. Some helpers
 * answer a null node with null or an empty sequence, while others throw ArgumentNullException.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Utilities.Collections;
using Utilities.Strings;

namespace Utilities.Xml
{
	public static class XmlUtils
	{
		public static XmlElement AppendElement(this XmlElement parent,
			string name, string? text, Action<XmlElement>? initialize = null)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			// initialize runs after the node is attached, so the node already sees its parent and
			// document.
			var node = parent.OwnerDocument.CreateElement(name);
			if (text != null)
				node.InnerText = text;
			parent.AppendChild(node);
			initialize?.Invoke(node);
			return node;
		}

		/// <summary>
		/// Returns the value of a node, or the default value, if the node does not exists.
		/// </summary>
		public static string? GetXMLValue(this XmlElement parent, string name, string? defaultValue)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			// Searches all descendants, not only direct children, so the first match in document
			// order may lie deeper in the tree.
			var list = parent.GetElementsByTagName(name);
			if (list.Count > 0)
				return list[0]!.InnerText;
			return defaultValue;
		}

		public static XmlDocument CreateDocument(string rootName, out XmlDocument? doc, out XmlElement? root, Encoding encoding)
		{
			XmlDocument ret = new XmlDocument()
			{
				XmlResolver = null,
			};
			// A null encoding leaves the declaration without an encoding attribute; otherwise the
			// web name is upper-cased, so utf-8 becomes UTF-8.
			ret.AppendChild(ret.CreateXmlDeclaration("1.0", encoding?.WebName?.ToUpperInvariant(), null));
			ret.AppendChild(ret.CreateElement(rootName));
			doc = ret;
			root = ret.DocumentElement;
			return ret;
		}

		public static XmlDocument CreateDocument(string rootElementName)
		{
			// https://learn.microsoft.com/en-us/security-updates/securitybulletins/2006/ms06-013
			// https://learn.microsoft.com/en-us/dotnet/standard/security/xml-resolver-security
			XmlDocument doc = new XmlDocument { XmlResolver = null };
			// always write XML declaration without encoding, to avoid inconsistency between
			// .NET's XML objects, which operate in UTF-16, and MSXML's, which operate in UTF-8.
			// See: https://github.com/dotnet/runtime/issues/43504
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
			doc.AppendChild(doc.CreateElement(rootElementName));
			return doc;
		}

		public static TNode Append<TNode>(this XmlNode parent, TNode node, Action<TNode> initialize)
			where TNode : XmlNode
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			if (initialize == null)
				throw new ArgumentNullException(nameof(initialize));

			parent.AppendChild(node);
			initialize(node);
			return node;
		}

		public static XmlNode? ImportNode(XmlNode targetParent,
			XmlNode sourceChild, bool includeChildren)
		{
			if (targetParent == null)
				return null;
			if (sourceChild == null)
				return null;

			// ImportNode copies the source into the target's document; the source node stays in
			// its own tree.
			return targetParent.AppendChild(
				targetParent.OwnerDocument.ImportNode(sourceChild, includeChildren));
		}

		public static XmlNode? ImportChildNodes(XmlNode targetParent,
			XmlNode sourceParent, bool includeChildren)
		{
			if (targetParent == null)
				return null;
			if (sourceParent == null)
				return null;

			// The copies land after the target's existing children, in source order.
			foreach (XmlNode child in sourceParent)
				ImportNode(targetParent, child, includeChildren);

			return targetParent;
		}

		public static string? GetAttributeValue(this XmlNode node, string name)
		{
			if (node == null)
				return null;
			if (node.Attributes[name] == null)
				return null;
			return node.Attributes[name]!.Value;
		}

		public static XmlElement? SelectSingleElement(this XmlNode node, string xmlPath)
		{
			if (node == null)
				return null;
			// A match that is not an element, such as an attribute or text node, gives null just
			// as no match does.
			return node.SelectSingleNode(xmlPath) as XmlElement;
		}

		public static IEnumerable<XmlElement> SelectElements(this XmlNode node, string xmlPath)
		{
			if (node == null)
				return EnumerableUtils.AsEmpty<XmlElement>();
			return node.SelectNodes(xmlPath)!.OfType<XmlElement>();
		}

		public static void SetText(this XmlComment comment, string? text)
		{
			if (comment == null)
				throw new ArgumentNullException(nameof(comment));
			if (text == null)
				text = string.Empty;
			// encode text
			text = text.Replace("\\", @"\\").Replace("-", @"\=");
			// The text now holds no hyphen, so it can never contain -- or end in -, which XML
			// comments forbid. For example, a--b\c is stored as a\=\=b\\c; doubling backslashes
			// first keeps the backslashes added for hyphens from being doubled too.
			comment.InnerText = text;
		}

		public static string GetText(this XmlComment comment)
		{
			if (comment == null)
				throw new ArgumentNullException(nameof(comment));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < comment.InnerText.Length; i++)
			{
				// Reverses SetText: \\ gives \ and \= gives -. A backslash followed by anything
				// else, or at the very end, is dropped, while the next character is kept.
				if (comment.InnerText[i] == '\\')
				{
					if (i + 1 < comment.InnerText.Length && comment.InnerText[i + 1] == '\\')
					{
						sb.Append('\\');
						i++;
					}
					else if (i + 1 < comment.InnerText.Length && comment.InnerText[i + 1] == '=')
					{
						sb.Append(@"-");
						i++;
					}
				}
				else
					sb.Append(comment.InnerText[i]);
			}
			return sb.ToString();
		}

		public static string StripSpecialCharacters(string pattern, string value, int maxLength)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;
			var chars = new StringBuilder();
			// The pattern is tested against one character at a time, so a pattern such as
			// [A-Za-z0-9 ] decides for each character separately.
			Regex regex = new Regex(pattern);
			string normValue = value;
			for (int i = 0; i < normValue.Length; i++)
			{
				char c = normValue[i];
				// no replacement needed
				if (regex.IsMatch(c.ToString()))
				{
					chars.Append(c);
				}
				else // Try to find a similar character
				{
					// FormD splits a character into its base and combining marks, so é gives e
					// plus an accent that the switch skips. A character with no allowed base, such
					// as ß, becomes a space, and a lone combining mark disappears entirely.
					string normalizedChar = c.ToString().Normalize(NormalizationForm.FormD);
					for (int j = 0; j < normalizedChar.Length; j++)
					{
						char ch = normalizedChar[j];
						switch (char.GetUnicodeCategory(ch))
						{
							case System.Globalization.UnicodeCategory.NonSpacingMark:
							case System.Globalization.UnicodeCategory.SpacingCombiningMark:
							case System.Globalization.UnicodeCategory.EnclosingMark:
								continue;
						}
						if (regex.IsMatch(ch.ToString()))
							chars.Append(ch);
						else
							chars.Append(' ');
					}
				}
			}
			return chars.ToString().SafeSubstring(0, maxLength);
		}
	}
}
