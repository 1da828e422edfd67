/*
 * Wraps one XmlDocument with a movable cursor. CurrentNode is where most operations act,
 * InsertedNode is the last element created by an insert method, and a Context value picks which
 * node an operation starts from, or that node's parent, first child or last child. The factory
 * methods create or load the document and put the cursor on its root element. When the requested
 * node does not exist, methods return false and leave the cursor unchanged, so each step in a
 * chain of moves should be checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Utilities.Xml
{
	/// <summary>
	/// A XML navigator class to simplify XML writing and reading operations in C#.
	/// </summary>
	public sealed class XmlNavigator
	{
		/// <summary>
		/// GetContextNode resolves each member at call time, so InsertedNode and InsertedNodeParent
		/// follow the latest insert, and the parent members give null at the root element.
		/// </summary>
		public enum Context
		{
			CurrentNode = 0,
			RootNode = 1,
			InsertedNode = 2,
			CurrentNodeParent = 3,
			InsertedNodeParent = 4,
			CurrentNodeFirstChild = 5,
			CurrentNodeLastChild = 6,
		};

		XmlDocument Document { get; set; }
		public XmlNode CurrentNode { get; private set; }
		public XmlNode InsertedNode { get; private set; }
		readonly Dictionary<int, XmlNode> Bookmarks = new Dictionary<int, XmlNode>();

		/// <summary>
		/// Private so that instances come only from the factories, which always set Document and
		/// CurrentNode.
		/// </summary>
		private XmlNavigator()
		{
			Document = null;
			CurrentNode = null;
			InsertedNode = null;
		}

		public static XmlNavigator CreateNavigator(string rootName)
		{
			XmlNavigator navigator = new XmlNavigator()
			{
				Document = new XmlDocument { XmlResolver = null },
			};
			navigator.CurrentNode = navigator.Document.CreateElement(rootName);
			// Encoding is UTF-8 here to avoid inconsistency between .NET's XML objects,
			// which operate in UTF-16, and MSXML's, which operate in UTF-8.
			// See: https://github.com/dotnet/runtime/issues/43504
			navigator.Document.PrependChild(navigator.Document.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
			navigator.Document.AppendChild(navigator.CurrentNode);
			return navigator;
		}

		public static XmlNavigator LoadNavigatorFromFile(string fileName)
		{
			// Setting XmlResolver to null on both the document and the reader stops external
			// resources from being resolved, and DtdProcessing.Ignore skips a DTD instead of
			// failing on it.
			XmlNavigator navigator = new XmlNavigator()
			{
				Document = new XmlDocument { XmlResolver = null },
			};
			// https://docs.microsoft.com/en-us/dotnet/standard/security/vulnerabilities-xml-processing
			using (FileStream fs = File.OpenRead(fileName))
			using (XmlTextReader xtr = new XmlTextReader(fs) { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore })
				navigator.Document.Load(xtr);
			// The cursor starts on the root element; a file without a root element makes Load
			// throw XmlException.
			navigator.CurrentNode = navigator.Document.DocumentElement;
			return navigator;
		}

		public static XmlNavigator LoadNavigatorFromString(string xmlStream)
		{
			XmlNavigator navigator = new XmlNavigator()
			{
				Document = new XmlDocument { XmlResolver = null },
			};
			// https://docs.microsoft.com/en-us/dotnet/standard/security/vulnerabilities-xml-processing
			using (StringReader sr = new StringReader(xmlStream))
			using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore }))
				navigator.Document.Load(xr);
			navigator.CurrentNode = navigator.Document.DocumentElement;
			return navigator;
		}

		/// <summary>
		/// Only XmlException is turned into false; I/O errors such as a missing directory still
		/// propagate.
		/// </summary>
		public bool SaveToFile(string filename)
		{
			if(Document == null)
				return false;
			try
			{
				Document.Save(filename);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
		}

		public bool SaveToString(out string xmlStream)
		{
			xmlStream = string.Empty;
			if (Document == null)
				return false;
			// OuterXml includes the XML declaration and has no indentation.
			xmlStream = Document.OuterXml;
			return true;
		}

		public XmlNode GetContextNode(Context context)
		{
			switch (context)
			{
				case Context.RootNode: return Document?.DocumentElement;
				case Context.CurrentNode: return CurrentNode;
				case Context.InsertedNode: return InsertedNode;
				// The root element's parent is the XmlDocument itself; it is reported as null so
				// that no operation can move to the document node or insert beside it.
				case Context.CurrentNodeParent: return CurrentNode?.ParentNode is XmlDocument ? null : CurrentNode?.ParentNode;
				case Context.InsertedNodeParent: return InsertedNode?.ParentNode is XmlDocument ? null : InsertedNode?.ParentNode;
				case Context.CurrentNodeFirstChild: return CurrentNode?.FirstChild;
				case Context.CurrentNodeLastChild: return CurrentNode?.LastChild;
				default: return null;
			}
		}

		public bool SelectNextSibbling(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			if (node.NextSibling != null)
			{
				// Only CurrentNode moves, even when the context is InsertedNode; InsertedNode
				// stays where it was.
				CurrentNode = node.NextSibling;
				return true;
			}
			return false;
		}

		public bool SelectPrevSibbling(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			if (node.PreviousSibling != null)
			{
				CurrentNode = node.PreviousSibling;
				return true;
			}
			return false;
		}

		public bool SelectFirstChild(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			// Text and comment children count too, so the cursor can land on a non-element node,
			// where the attribute methods then return false.
			if (node.HasChildNodes)
			{
				CurrentNode = node.FirstChild;
				return true;
			}
			return false;
		}

		public bool SelectLastChild(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			if (node.HasChildNodes)
			{
				CurrentNode = node.LastChild;
				return true;
			}
			return false;
		}

		public bool SelectParent(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			// At the root element this fails rather than selecting the document.
			if (node.ParentNode is XmlDocument)
				return false;
			if (node.ParentNode != null)
			{
				CurrentNode = node.ParentNode;
				return true;
			}
			return false;
		}

		public bool Select(Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			CurrentNode = node;
			return true;
		}

		public bool SelectXPath(string path, Context context)
		{
			XmlNode node = GetContextNode(context);
			if(node == null)
				return false;
			// The XPath is evaluated relative to the context node, and the first match in document
			// order wins; an invalid expression throws XPathException.
			node = node.SelectSingleNode(path);
			if (node == null)
				return false;
			CurrentNode = node;
			return true;
		}

		public bool GetNodeName(out string name, Context context)
		{
			name = string.Empty;
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			name = node.Name;
			return true;
		}

		public bool GetAttribute(string key, out string value, Context context)
		{
			value = string.Empty;
			XmlElement element = GetContextNode(context) as XmlElement;
			if (element == null)
				return false;
			// XmlElement.GetAttribute gives an empty string for a missing attribute, so a true
			// result with an empty value does not distinguish an absent attribute from an empty
			// one.
			value = element.GetAttribute(key);
			return true;
		}

		public bool SetAttribute(string key, string value, Context context)
		{
			XmlElement element = GetContextNode(context) as XmlElement;
			if (element == null)
				return false;
			element.SetAttribute(key, value);
			return true;
		}

		public bool RemoveAttribute(string key, Context context)
		{
			XmlElement element = GetContextNode(context) as XmlElement;
			if (element == null)
				return false;
			// Removing an attribute that does not exist changes nothing and still returns true.
			element.RemoveAttribute(key);
			return true;
		}

		public bool GetText(out string text, Context context)
		{
			text = string.Empty;
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			text = node.InnerText;
			return true;
		}

		public bool SetText(string text, Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			// Setting InnerText replaces all of the node's children with a single text node.
			node.InnerText = text;
			return true;
		}

		/// <summary>
		/// The new element goes to the end of the context node's parent, not right after the node:
		/// with children A, B, C and the context on A, the result is A, B, C, new.
		/// </summary>
		public bool AppendSibbling(string name, bool selectSibbling, Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			if (node.ParentNode is XmlDocument)
				return false;
			// InsertedNode is updated even when the cursor stays put, so the InsertedNode context
			// can reach the new element.
			InsertedNode = node.OwnerDocument.CreateElement(name);
			node.ParentNode.AppendChild(InsertedNode);
			if (selectSibbling)
				CurrentNode = InsertedNode;
			return true;
		}

		/// <summary>
		/// Likewise, the new element becomes the parent's first child, not the child just before
		/// the node.
		/// </summary>
		public bool PrependSibbling(string name, bool selectSibbling, Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			if (node.ParentNode is XmlDocument)
				return false;
			InsertedNode = node.OwnerDocument.CreateElement(name);
			node.ParentNode.PrependChild(InsertedNode);
			if (selectSibbling)
				CurrentNode = InsertedNode;
			return true;
		}

		public bool AppendChild(string name, bool selectChild, Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			InsertedNode = node.OwnerDocument.CreateElement(name);
			node.AppendChild(InsertedNode);
			if (selectChild)
				CurrentNode = InsertedNode;
			return true;
		}

		public bool PrependChild(string name, bool selectChild, Context context)
		{
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			InsertedNode = node.OwnerDocument.CreateElement(name);
			node.PrependChild(InsertedNode);
			if (selectChild)
				CurrentNode = InsertedNode;
			return true;
		}

		public bool AddBookmark(out int index, Context context)
		{
			index = 0;
			XmlNode node = GetContextNode(context);
			if (node == null)
				return false;
			// Finds the lowest free index starting from 1: with bookmarks 1, 2 and 3 and bookmark
			// 2 removed, the next bookmark gets 2.
			for (index = 1; Bookmarks.ContainsKey(index); index++)
				;
			// The same node may be bookmarked under several indices.
			Bookmarks.Add(index, node);
			return true;
		}

		public bool RemoveBookmark(int index)
		{
			if (!Bookmarks.ContainsKey(index))
				return false;
			Bookmarks.Remove(index);
			return true;
		}

		public bool SelectBookmark(int index)
		{
			if (!Bookmarks.ContainsKey(index))
				return false;
			CurrentNode = Bookmarks[index];
			return true;
		}
	}
}
