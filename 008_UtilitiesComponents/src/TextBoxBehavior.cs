namespace Utilities.Components
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Klasse die das Verhalten von Eingabefedern (TextBox) im Formular beschreibt.
    /// </summary>
    public class TextBoxBehavior
    {
        #region Properties

        /// <summary>
        /// Pfeiltaste (links) kann Controlwechsel auslösen
        /// </summary>
        public bool LeftChangesControl { get; set; }

        /// <summary>
        /// Pfeiltaste (unterhalb) kann Controlwechsel auslösen
        /// </summary>
        public bool DownChangesControl { get; set; }

        /// <summary>
        /// Pfeiltaste (darüber) kann Controlwechsel auslösen
        /// </summary>
        public bool UpChangesControl { get; set; }

        /// <summary>
        /// Pfeiltaste (rechts) kann Controlwechsel auslösen
        /// </summary>
        public bool RightChangesControl { get; set; }

        /// <summary>
        /// Das zugeordnete Control, für das das gewünschte Verhalten beschrieben wird.
        /// </summary>
        public Control AssociatedControl { get; set; }

        /// <summary>
        /// Die Enter-Taste kann den Control Wechsel auslösen
        /// </summary>
        public bool EnterChangesControl { get; set; }

        /// <summary>
        /// Beim Wechsel auf dieses Eingabefeld wird die gewünschte Cursor 
        /// Position eingestellt.
        /// </summary>
        public CursorPosition CursorPositionOnEnter { get; set; }

        public enum CursorPosition { Start, End, SelectAll }
        #endregion

        /// <summary>
        /// The constructor stores the control and attaches the handlers through
        /// SetAssociatedControl.
        /// </summary>
        public TextBoxBehavior(Control associatedControl) : base()
        {
            this.SetAssociatedControl(associatedControl);
            this.EnterChangesControl = true;
            this.CursorPositionOnEnter = CursorPosition.End;
            this.LeftChangesControl = false;
            this.RightChangesControl = false;
            this.DownChangesControl = false;
            this.UpChangesControl = false;
        }

        /// <summary>
        /// Methode die das Steurelement wechselt.
        /// </summary>
        protected virtual void SetAssociatedControl(Control c)
        {
            // Handlers move only when the control really changes, which avoids doubled or lost
            // event subscriptions.
            if (!object.ReferenceEquals(this.AssociatedControl, c))
            {
                if (this.AssociatedControl != null)
                {
                    this.AssociatedControl.Validating -= OnValidating;
                    this.AssociatedControl.Enter -= OnEnter;
                    this.AssociatedControl.KeyPress -= OnKeyPress;
                    this.AssociatedControl.KeyDown -= OnKeyDown;
                }

                this.AssociatedControl = c;

                if (this.AssociatedControl != null)
                {
                    this.AssociatedControl.Validating += OnValidating;
                    this.AssociatedControl.Enter += OnEnter;
                    this.AssociatedControl.KeyPress += OnKeyPress;
                    this.AssociatedControl.KeyDown += OnKeyDown;
                }
            }
        }

        /// <summary>
        /// Methode die das Validating Ereginis des zugeordneten Controls abarbeitet.
        /// </summary>
        public virtual void OnValidating(object sender, CancelEventArgs e)
        {
            if (!(this.AssociatedControl is TextBoxBase tb))
            {
                return;
            }

            // Modified is true only for edits made by the user, not for text set in code. It marks
            // the form as changed only when the form implements IHasChanged.
            if (tb.Modified)
            {
                if (tb.FindForm() is IHasChanged hc)
                {
                    hc.HasChanged = true;
                }
            }
        }

        /// <summary>
        /// Methode die das Enter Ereginis des zugeordneten Controls abarbeitet.
        /// </summary>
        public virtual void OnEnter(object sender, EventArgs e)
        {
            if (!(this.AssociatedControl is TextBoxBase tb))
            {
                return;
            }

            // SelectAll changes nothing, so the selection Windows Forms makes on focus stays as it
            // is.
            if (this.CursorPositionOnEnter == CursorPosition.End)
            {
                tb.SelectionStart = tb.Text.Length;
                tb.SelectionLength = 0;
            }
            else if (CursorPositionOnEnter == CursorPosition.Start)
            {
                tb.SelectionStart = 0;
                tb.SelectionLength = 0;
            }
            else
            {
                // CursorPosition.SelectAll:
                // macht nichts
            }
        }

        /// <summary>
        /// Methode die das KeyDown Ereginis des zugeordneten Controls abarbeitet.
        /// </summary>
        public virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (!(this.AssociatedControl is TextBoxBase tb))
            {
                return;
            }

            // Pfeiltaste LINKS
            if (e.KeyCode == Keys.Left)
            {
                // Focus moves to the previous control only when the caret is at the very start
                // with nothing selected, so the arrow still moves the caret inside the text first.
                if (tb.SelectionLength == 0 && tb.SelectionStart == 0)
                {
                    if (this.LeftChangesControl)
                    {
                        e.Handled = true;
                        // The arguments mean: backward, tab stops only, nested containers
                        // included, and wrap at the end.
                        tb.FindForm().SelectNextControl(this.AssociatedControl, false, true, true, true);
                    }
                }
            }

            // Pfeiltaste RECHTS
            if (e.KeyCode == Keys.Right)
            {
                // The mirror of Left: focus moves forward only when the caret is after the last
                // character with nothing selected.
                if (tb.SelectionLength == 0 && tb.SelectionStart == tb.Text.Length)
                {
                    if (this.RightChangesControl)
                    {
                        e.Handled = true;
                        tb.FindForm().SelectNextControl(this.AssociatedControl, true, true, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Methode die das KeyPress Ereginis des zugeordneten Controls abarbeitet.
        /// </summary>
        public virtual void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (!(this.AssociatedControl is Control c))
            {
                return;
            }

            // Enter is caught in KeyPress as a carriage return. Setting Handled keeps the
            // character out of the text, which matters for multiline boxes.
            if (e.KeyChar == '\r')
            {
                if (this.EnterChangesControl)
                {
                    e.Handled = true;
                    // Moves forward in tab order and wraps, in the same way as the Right arrow.
                    c.FindForm().SelectNextControl(this.AssociatedControl, true, true, true, true);
                }
            }
        }
    }
}
