/*
 * List of an area's fields with a lookup by name.
 */
using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Fields : ListElement<Field>
	{
		#region Indexer
		public Field this[string name]
		{
			get
			{
				// The lookup uses the exact, case-sensitive name. A missing name creates and
				// appends a new field, so reading through the indexer can grow the list.
				Field fld = this.Value.Find(delegate(Field f) { return f.Name == name; });
				if (fld == null)
				{
					fld = this.Add(name);
				}
				return fld;
			}
		}
  
		#endregion

		#region Constructors
		public Fields(IElement parent) : base(parent)
		{
		}
		public Fields(IElement parent, string name) : base(parent, name)
		{
		}
		#endregion

		/// <summary>
		/// Unlike the Field constructor, this resets the font name to empty, so the field's font
		/// comes from the Fonts name lookup with an empty name.
		/// </summary>
		public Field Add(string name)
		{
			Field fld = this.Add(new Field(this));
			fld.Name = name;
			fld.PosX = 0;
			fld.PosY = 0;
			fld.Font = string.Empty;
			fld.Width = 0;
			fld.Height = 0;
			fld.Value = string.Empty;
			return fld;
		}
	}
}
