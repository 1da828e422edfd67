using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utilities.Components {
	/// <summary>
	/// Tooltip whose text comes from a callback that is evaluated each time the tip is about to
	/// show.
	/// </summary>
	public class ToolTipEx: ToolTip {

		private readonly Dictionary<Control, Func<string>> GetToolTipTexts;
		private bool OnPopupIsRunning;
		private bool isDisposed;

		public ToolTipEx(): base() {
			Popup += new PopupEventHandler(OnPopup);
			GetToolTipTexts = new Dictionary<Control, Func<string>>();
		}

		public void SetToolTip(Control control, Func<string> getToolTipText) {
			if (getToolTipText != null) {
				GetToolTipTexts[control] = getToolTipText;
				// A non-empty placeholder makes the base class register the control and raise
				// Popup. The real text replaces it there.
				SetToolTip(control, "DUMMY TEXT");
			} else {
				GetToolTipTexts.Remove(control);
				SetToolTip(control, string.Empty);
			}
		}

		protected virtual void OnPopup(object sender, PopupEventArgs e) {
			// SetToolTip inside this handler can raise Popup again, and the flag stops that
			// re-entry.
			if (OnPopupIsRunning) {
				return;
			}
			if (GetToolTipTexts.TryGetValue(e.AssociatedControl, out Func<string> func)) {
				// Compute the text to use for the tooltip.
				string text = func();
				// Is there any text?
				if (String.IsNullOrEmpty(text)) {
					// Don't show the tooltip.
					e.Cancel = true;
				}
				// Is it different from the text already assigned to the tooltip?
				else if (text != GetToolTip(e.AssociatedControl)) {
					// Ensure we don't end up in this event handler recursively.
					OnPopupIsRunning = true;
					// Assign the text to the tooltip.
					SetToolTip(e.AssociatedControl, text);
					OnPopupIsRunning = false;
					// Wee will show the tooltip and it will be the assigned text.
				}
			}
		}

		protected override void Dispose(bool disposing) {
			try {
				// Only the first disposing call detaches the handler and clears the map. Base
				// disposal always runs.
				if (isDisposed || !disposing) {
					return;
				}
				Popup -= new PopupEventHandler(OnPopup);
				GetToolTipTexts.Clear();
				isDisposed = true;
			} finally {
				base.Dispose(disposing);
			}
		}

	}
}
