/*
 * List of a page's areas whose index accessor grows the list on demand.
 */
using System;

using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class Areas : ListElement<Area>
	{
		#region Indexer
 
		public Area this[int index]
		{
			get
			{
				// An index past the end appends empty areas up to it and returns the last one;
				// with 2 areas, index 4 adds 3 and returns the one at index 4.
				if (index < this.Value.Count)
				{
					return this.Value[index];
				}
				Area areaResult = null;
				for (int i = this.Value.Count; i <= index; i++)
				{
					areaResult = this.Add(new Area(this));
				}
				return areaResult;
			}
		}
		#endregion

		#region Constructors

		public Areas(IElement parent) : base(parent)
		{
		}
		public Areas(IElement parent, string name) : base(parent, name)
		{
		}
		#endregion
	}
}
