using System.Windows.Forms;

namespace Utilities.Components
{
    /// <summary>
    /// Button der den Focus durch den User nicht annehmen kann
    /// </summary>
    public class NonFocusableButton : Button
    {
        /// <summary>
        /// The button cannot take focus by Tab or click, so a click leaves focus on the current
        /// control.
        /// </summary>
        public NonFocusableButton()
            : base()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
