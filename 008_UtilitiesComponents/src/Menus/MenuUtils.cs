/*
 * Fluent extension methods that add items to a ToolStrip's Items or to a drop-down item's
 * DropDownItems and return the same object, so calls can be chained. Each params overload casts
 * its array to IEnumerable so that overload resolution picks the enumerable version instead of
 * calling itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utilities.Components.Menus {
	public static class MenuUtils {

		public static T AppendItems<T>(this T strip, IEnumerable<ToolStripItem> items) where T : ToolStrip {
			if (strip == null) {
				throw new ArgumentNullException(nameof(strip));
			}
			// A null item sequence adds nothing and still returns the strip, while a null strip
			// throws above.
			if (items == null) {
				return strip;
			}
			foreach (ToolStripItem item in items) {
				strip.Items.Add(item);
			}
			return strip;
		}

		public static T AppendDropDownItems<T>(this T strip, IEnumerable<ToolStripItem> items) where T : ToolStripDropDownItem {
			if (strip == null) {
				throw new ArgumentNullException(nameof(strip));
			}
			if (items == null) {
				return strip;
			}
			foreach (ToolStripItem item in items) {
				strip.DropDownItems.Add(item);
			}
			return strip;
		}

		public static T AppendItems<T>(this T strip, params ToolStripItem[] items) where T : ToolStrip
			=> strip.AppendItems((IEnumerable<ToolStripItem>)items);

		public static T AppendDropDownItems<T>(this T strip, params ToolStripItem[] items) where T : ToolStripDropDownItem
			=> strip.AppendDropDownItems((IEnumerable<ToolStripItem>)items);
	}
}
