/*
 * List of the template's pages with an index accessor that grows the list on demand.
 */
using System;

using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Pages : ListElement<Page>
	{
		#region Indexer
 
		public Page this[int index]
		{
			get
			{
				// Past the end, empty pages are appended up to the index and the last one is
				// returned. AbalPrnt.GetPage skips this growth by indexing Value directly.
				if (index < this.Value.Count)
				{
					return this.Value[index];
				}
				Page pageResult = null;
				for (int i = this.Value.Count; i <= index; i++)
				{
					pageResult = this.Add(new Page(this));
				}
				return pageResult;
			}
		}
		#endregion

		#region Constructors
		public Pages(IElement parent) : base(parent)
		{
		}
		public Pages(IElement parent, string name) : base(parent, name)
		{
		}
		#endregion
	}
}
