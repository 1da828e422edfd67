using System;

using Utilities.Xml.XmlElements;

namespace Utilities.AbalPrnt.Xml.Template
{
	/// <summary>
	/// One page of the template: a list of areas plus the minimum width and height their placement
	/// needs.
	/// </summary>
	public class Page : ParentElement
	{
		private Areas mAreas = null;

		public Areas Areas
		{
			get { return this.mAreas; }
		}

		public int MinSizeX
		{
			get
			{
				// Centered areas count with their width only, others with PosX + Width. One area
				// at PosX 20 with Width 100 and one centered area 150 wide give 150 mm; AbalPrnt
				// turns the page to landscape when this is over 210.
				int size = 0;
				foreach (var area in Areas.Value)
				{
					if (area.Center)
					{
						size = Math.Max(size, area.Width);
					}
					else
					{
						size = Math.Max(size, area.PosX + area.Width);
					}
				}
				return size;
			}
		}

		public int MinSizeY
		{
			get
			{
				int size = 0;
				foreach (var area in Areas.Value)
				{
					if (area.Center)
					{
						size = Math.Max(size, area.Height);
					}
					else
					{
						size = Math.Max(size, area.PosY + area.Height);
					}
				}
				return size;
			}
		}

		public Page(IElement parent)
			: base(parent, "Page")
		{
			this.SetValue(ref this.mAreas, new Areas(this));
		}
	}
}
