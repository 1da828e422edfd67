/*
 * Label that sets the WS_EX_TRANSPARENT extended style and turns on ControlStyles.Opaque, so it
 * paints no background of its own. Double buffering is turned off, so drawing goes straight to the
 * window.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Utilities.Components {
	public class TransparentLabel: Label {

		protected override CreateParams CreateParams {
			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
			get {
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}
		public TransparentLabel(): base() {
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
		}

	}
}
