/*
 * Event data carrying separate counts of open forms and native windows. Count is their sum, so 2
 * forms and 1 native window give 3.
 */
using System;

namespace Utilities.Components.Menus {

	public class OpenWindowsChangedEventArgs: EventArgs {

		public int Count => this.FormsCount + this.NativeWindowsCount;
		public int FormsCount { get; }
		public int NativeWindowsCount { get; }

		public OpenWindowsChangedEventArgs(int formsCount, int nativeWindowsCount) {
			this.FormsCount = formsCount;
			this.NativeWindowsCount = nativeWindowsCount;
		}
	}
}
