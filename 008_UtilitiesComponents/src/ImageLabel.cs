using System;
using System.Windows.Forms;
using System.Drawing;

namespace Utilities.Components
{
	/// <summary>Dieses Label ist eine Gutverträgliche Lösung, falls man ein Bild mit einem Label anzeigen will</summary>
	/// <remarks>
	/// Falls jemand schonmal versucht hat ein Bild zu einem Label hinzuzufügen, wird er festgestellt haben, dass das Label im Designer mit mit der Bildgröße auseinander gezerrt wird.
	/// Das liegt daran das Label eine Automatische Größe ermittlung haben, die Label.Text nutzen, was ein Bild natürlich nicht tut. Dadurch wird ein Leeres Label zurückgegeben
	/// </remarks>
	public class ImageLabel : Label
	{
		public ImageLabel()
		{
			Text = String.Empty;
		}

		/// <summary>
		/// Sizes the label by its image instead of its text, so AutoSize does not stretch it;
		/// without an image the normal text sizing applies.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			if (Image == null)
				return base.GetPreferredSize(proposedSize);

			return Image.Size;
		}
	}
}
