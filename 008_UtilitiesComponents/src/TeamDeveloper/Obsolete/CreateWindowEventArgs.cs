/*
 * Event data through which a handler hands back the form it created. If CreatedForm stays null, no
 * window is made.
 */
using System;
using System.Windows.Forms;

namespace Utilities.Components.TeamDeveloper.Obsolete {
	public class CreateWindowEventArgs: EventArgs {
		public CreateWindowEventArgs() {
			this.CreatedForm = null;
		}

		public Form CreatedForm { get; set; }
	}
}
