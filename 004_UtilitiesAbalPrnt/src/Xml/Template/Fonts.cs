/*
 * The template's font list, with lookups by name and by index that never fail: unknown names and
 * indexes past the end return the shared StandardFont.
 */
using System;
using System.Drawing;

using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Fonts : ListElement<Font>
	{
		#region Properties

		/// <summary>
		/// A single instance shared by every Fonts collection, built once in the static constructor
		/// with no parent.
		/// </summary>
		public static Font StandardFont { get; protected set; }

		#endregion

		#region Constructors

		static Fonts()
		{
			Fonts.StandardFont = new Font(null);
			Fonts.StandardFont.Name = string.Empty;
			Fonts.StandardFont.FontName = "Courier New";
			Fonts.StandardFont.FontSize = 10;
		}

		#endregion

		#region Indexer
		public Font this[string name]
		{
			get
			{
				Font font = this.Value.Find(delegate(Font f) { return f.Name == name; });
				if (font == null)
				{
					return Fonts.StandardFont;
				}
				return font;
				
			}
		}
  
		public Font this[int index]
		{
			get
			{
				// Unlike Pages and Areas, an index past the end does not grow the list.
				if (index < this.Value.Count)
				{
					return this.Value[index];
				}
				return Fonts.StandardFont;
			}
		}
		#endregion

		#region Constructors
		public Fonts(IElement parent) : base(parent)
		{
		}
		public Fonts(IElement parent, string name) : base(parent, name)
		{
		}
		#endregion
	}
}
