/*
 * Shows info text as a balloon tooltip with an error icon under a control.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Utilities.Components
{
    public class InfoBoxToolTip : ToolTip, IInfoBox
    {
        #region Properties
        public string Title { get => ToolTipTitle; protected set => ToolTipTitle = value; }
        public Control CurrentControl { get; protected set; }
        public ContentAlignment Alignment { get; set; }
        public string Message { get; protected set; } = string.Empty;
        #endregion

        public void ShowInfoBox(Control ctrl, string title, string message)
        {
            this.IsBalloon = true;
            this.ToolTipIcon = ToolTipIcon.Error;
            this.ShowAlways = true;
            this.CurrentControl = ctrl;
            this.Title = title;
            this.Message = message;
            // Both branches give the same point, so the balloon is placed at the control's
            // lower-left whatever Alignment holds.
            Point p =  this.Alignment == ContentAlignment.BottomLeft ? new Point(0, CurrentControl.Height) : new Point(0, CurrentControl.Height);
            // The text is shown twice: first for 1 ms, then for int.MaxValue ms.
            Show(Message, CurrentControl, p, 1);
            Show(Message, CurrentControl, p, int.MaxValue);
        }

        public void HideInfoBox()
        {
            // RemoveAll clears the tooltip text of every control on this instance.
            this.RemoveAll();
        }
    }
}
