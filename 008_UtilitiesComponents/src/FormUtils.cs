namespace Utilities.Components
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>Provides extension methods for the Form class.</summary>
    public static class FormUtils
    {
        /// <summary>
        /// Character capacity of the buffer passed to GetClassName; a longer class name comes back
        /// cut to fit.
        /// </summary>
        private const int SIZE_OF_CHARBUFFER = 256;

        /// <summary>Gets containing Form from handle.</summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <param name="uCmd">Relationship between the specified window and the first window.</param>
        /// <returns>Returns IntPtr.Zero if error. Otherwise, return the first window with specified relationship.</returns>
        public static IntPtr GetWindow(IntPtr hWnd, GetWindowType uCmd) => NativeMethods.GetWindow(hWnd, uCmd);

        /// <summary>Gets the form window at the top of the z-order.</summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <returns>Returns IntPtr.Zero if there's no form at the top of the z-order.</returns>
        public static IntPtr GetFirstWindow(IntPtr hWnd) => NativeMethods.GetWindow(hWnd, GetWindowType.GW_HWNDFIRST);

        /// <summary>Gets the owner form of a form.</summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <returns>Returns IntPtr.Zero if there's no owner form.</returns>
        public static IntPtr GetOwner(IntPtr hWnd) => NativeMethods.GetWindow(hWnd, GetWindowType.GW_OWNER);

        /// <summary>Sets the owner form of a form.</summary>
        /// <param name="hWndOwned">Handle of the owned window.</param>
        /// <param name="hWndOwner">Handle of the owner window.</param>
        /// <returns>Returns IntPtr.Zero if there's no owner form.</returns>
        public static IntPtr SetOwner(IntPtr hWndOwned, IntPtr hWndOwner) => NativeMethods.SetWindowLongPtr(hWndOwned, (int)WindowLongFlags.GWLP_HWNDPARENT, hWndOwner);

        /// <summary>Gets the child form window of a form.</summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <returns>Returns IntPtr.Zero if there's no child form window.</returns>
        public static IntPtr GetFirstChildWindow(IntPtr hWnd) => NativeMethods.GetWindow(hWnd, GetWindowType.GW_CHILD);

        /// <summary>
        /// Gets next form window in z-order.
        /// </summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <returns>Returns IntPtr.Zero if there's no form window in z-order.</returns>
        public static IntPtr GetNextWindow(IntPtr hWnd) => NativeMethods.GetWindow(hWnd, GetWindowType.GW_HWNDNEXT);

        /// <summary>
        /// Gets previous form window in z-order.
        /// </summary>
        /// <param name="hWnd">Handle of the window inside the form.</param>
        /// <returns>Returns IntPtr.Zero if there's no form window in z-order.</returns>
        public static IntPtr GetPrevWindow(IntPtr hWnd) => NativeMethods.GetWindow(hWnd, GetWindowType.GW_HWNDPREV);

        /// <summary>
        /// WAnstellig zum Not-Beenden ...
        /// </summary>
        public static void DisableCloseButton(this Form form)
        {
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }

            const uint SC_CLOSE = 0xF060; // X
            const uint MF_DISABLED = 1;

            // Passing false returns the window's own system menu, so the change applies to this
            // form and not to a fresh copy.
            var hMenu = NativeMethods.GetSystemMenu(form.Handle, false);
            // Greys out the Close entry of the system menu, which also greys out the X in the
            // title bar. The return value is not checked.
            var result = NativeMethods.EnableMenuItem(hMenu, SC_CLOSE, MF_DISABLED);
        }

        public static void EnableCloseButton(this Form form)
        {
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }

            const uint SC_CLOSE = 0xF060; // X
            const uint MF_ENABLED = 0;

            // The same system menu as in DisableCloseButton, so this call undoes it.
            var hMenu = NativeMethods.GetSystemMenu(form.Handle, false);
            var result = NativeMethods.EnableMenuItem(hMenu, SC_CLOSE, MF_ENABLED);
        }

        /// <summary>
        /// Zeigt ein Fenster modal an, in dem alle Controls bis auf die auf dem modalen 
        /// Fenster angezeigt wird, nicht aktiv sind. 
        /// </summary>
        /// <param name="childForm">Das modale Fenster, das angezeigt werden soll.</param>
        /// <param name="parentForm">Das Formular, das anschließend nicht mehr bedient werden kann.</param>
        /// <param name="onClosed">Methode, von der das Parent-Formular informiert wird, dass das modale Form geschlossen wurde</param>
        public static void ShowPseudoModal(this Form childForm, Form parentForm, Action<Form, FormClosedEventArgs> onClosed)
        {
            if (childForm == null)
            {
                throw new ArgumentNullException(nameof(childForm));
            }

            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }

            // Records only the controls this method disabled, so controls that were already
            // disabled stay disabled when the child closes.
            var controlList = new HashSet<Control>();
            parentForm.DisableCloseButton();

            // Only direct children of the form are visited; disabling a container also blocks the
            // controls inside it.
            foreach (Control control in parentForm.Controls)
            {
                if (control.Enabled)
                {
                    controlList.Add(control);
                    control.Enabled = false;
                }
            }

            // Restores the parent when the child closes. The order is: controls first, then the
            // close button, then the caller's callback, so the callback sees a usable parent.
            childForm.FormClosed += (sender, e) =>
            {
                foreach (var control in controlList)
                {
                    control.Enabled = true;
                }

                parentForm.EnableCloseButton();
                onClosed?.Invoke(childForm, e);
            };

            // Show returns at once. The caller keeps running while the child is open, and only the
            // FormClosed handler reports the end.
            childForm.Show(parentForm);
        }

        /// <summary>
        /// Zeigt ein Fenster modal an, in dem alle Controls bis auf die auf dem modalen Fenster angezeigt wird, nicht aktiv sind.
        /// In diesem Modus wird auch z. B. das Schließen-Symbol im aktuellen Fenster ausgegraut. Der Nachteil ist, dass 
        /// bestimme Sachen, wie z.B. ComboBox nicht mehr funktionieren.
        /// </summary>
        public static void ShowPseudoModal2(this Form childForm, Form parentForm, Action<Form, FormClosedEventArgs> onClosed)
        {
            if (childForm == null)
            {
                throw new ArgumentNullException(nameof(childForm));
            }

            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }


            //https://stackoverflow.com/questions/2216936/how-do-you-create-a-pseudo-modal-form

            const int WS_DISABLED = 0x8000000, GWL_STYLE = -16;
            // Sets WS_DISABLED straight in the native style, which blocks all input to the parent
            // window, its title bar included, without changing Form.Enabled.
            int parentStyle = NativeMethods.GetWindowLong(parentForm.Handle, GWL_STYLE) | WS_DISABLED;
            NativeMethods.SetWindowLong(parentForm.Handle, GWL_STYLE, parentStyle);

            childForm.FormClosed += (sender, e) =>
            {
                const int invWS_DISABLED = ~WS_DISABLED;
                // Reads the current style again instead of reusing the earlier value, so style
                // changes made while the child was open are kept; only WS_DISABLED is cleared.
                parentStyle = NativeMethods.GetWindowLong(parentForm.Handle, GWL_STYLE) & invWS_DISABLED;
                NativeMethods.SetWindowLong(parentForm.Handle, GWL_STYLE, parentStyle);
                onClosed?.Invoke(childForm, e);
            };

            childForm.Show(parentForm);
        }


        /// <summary>
        /// Zeigt ein Fenster modal an, in dem alle Controls bis auf die auf dem modalen Fenster angezeigt wird, nicht aktiv sind.
        /// In diesem Modus wird auch z. B. das Schließen-Symbol im aktuellen Fenster ausgegraut. 
        /// </summary>
        public static void ShowPseudoModal3(this Form childForm, Form parentForm, Action<Form, FormClosedEventArgs> onClosed)
        {
            if (childForm == null)
            {
                throw new ArgumentNullException(nameof(childForm));
            }

            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }

            // Form.Enabled disables the form and everything in it through Windows Forms, with no
            // native style calls.
            parentForm.Enabled = false;


            childForm.FormClosed += (sender, e) =>
            {
                parentForm.Enabled = true;
                onClosed?.Invoke(childForm, e);
            };

            childForm.Show(parentForm);
        }



        /// <summary>
        /// Setzt die Größe eines Formulars anhand der Bildschirmgröße.
        /// </summary>
        /// <param name="form">Das Formualar das skaliert werden soll.</param>
        /// <param name="wMul">Der Skalierungsfaktor für die Breite. Ist der Wert 0 bzw. kleiner, so 
        /// wird die die ursprüngliche Breite genommen.</param>
        /// <param name="hMul">Der Skalierungsfaktor für die Höhe. Ist der Wert 0 bzw. kleiner, so 
        /// wird die die ursprüngliche Höhe genommen.</param>
        public static void SetSizeRelativeToScreen(this Form form, float wMul, float hMul)
        {
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }

            // Uses the working area of the screen that shows the form, which leaves out the
            // taskbar.
            var wa = Screen.FromControl(form).WorkingArea.Size;
            var size = new SizeF(wa.Width, wa.Height);

            // Example: a 1920-wide working area with wMul 0.5 gives a width of 960; with wMul 0 or
            // below, the form's current width is kept.
            size.Width = wMul > 0 ? size.Width * wMul : form.Width;
            size.Height = hMul > 0 ? size.Height * hMul : form.Height;

            // ToSize rounds each fractional dimension to the nearest whole pixel.
            form.Size = size.ToSize();
        }

        /// <summary>
        /// Ermitteln des Klassenname von einem Window-Handle
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            var nameBuilder = new StringBuilder(SIZE_OF_CHARBUFFER);
            NativeMethods.GetClassName(hWnd, nameBuilder, nameBuilder.Capacity);
            return nameBuilder.ToString();
        }

        /// <summary>
        /// Ermitteln des Fenstertexts von einem Window-Handle
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            // The +1 leaves room for the terminating null, so a title of n characters fits in
            // full.
            var nameBuilder = new StringBuilder(NativeMethods.GetWindowTextLength(hWnd) + 1);
            NativeMethods.GetWindowText(hWnd, nameBuilder, nameBuilder.Capacity);
            return nameBuilder.ToString();
        }

        /// <summary>
        /// Fenstertext setzen
        /// </summary>
        public static Boolean SetWindowText(IntPtr hWnd, string text)
        {
            return NativeMethods.SetWindowText(hWnd, text);
        }

        /// <summary>
        /// Bringt das angegebene Fenster an den Anfang des Z-Ordners
        /// </summary>
        public static Boolean BringWindowToTop(IntPtr hWnd)
        {
            return NativeMethods.BringWindowToTop(hWnd);
        }

        /// <summary>
        /// Stellt den Eingabefokus auf das Fenster, das der angegebene HWND zugewiesen ist.
        /// </summary>
        public static IntPtr SetFocus(IntPtr hWnd)
        {
            return NativeMethods.SetFocus(hWnd);
        }

        /// <summary>
        /// Sendet eine Nachricht an ein bestimmtes Fenster
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return NativeMethods.SendMessage(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Sendet eine Nachricht an ein bestimmtes Fenster
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return NativeMethods.PostMessage(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Sendet eine Nachricht an ein bestimmtes Fenster
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return NativeMethods.SendMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
        }

        /// <summary>
        /// Erzeugt den Texte für den Filter beim Laden von Dateien.
        /// </summary>
        public static string GetFileTypeFilter(params (String, string)[] filters)
        {
            // Each (description, pattern) pair fills two slots in a row. Example: ("Text",
            // "*.txt"), ("All", "*.*") gives "Text|*.txt|All|*.*". With no pairs the result is an
            // empty string.
            var filter = new string[filters.Length * 2];

            for (var i = 0; i < filters.Length; i++)
            {
                filter[i * 2] = filters[i].Item1;
                filter[(i * 2) + 1] = filters[i].Item2;
            }

            return string.Join("|", filter);
        }

        /// <summary>
        /// Macht aus ENTER-Taste einen TAB-Taste für Eingabefelder im Formular.
        /// </summary>
        /// <param name="form">Das aktuelle Formular.</param>
        /// <param name="e">Das HandleKeyDown Ereignis.</param>
        /// <param name="getActiveControl">Delegierte zum erfragen des aktuell aktiven Controls.</param>
        /// <param name="supportsEnterToTab">Delegierte zum Anfragen ob eine ENTER-Taste vom Control unterstüzt wird.</param>
        /// <returns>true wenn das Ereignis abgearbeitet wurde; ansonsten false.</returns>
        public static bool HandleKeyDownEnterToTab(
            this Form form,
            KeyEventArgs e,
            Func<Form, Control> getActiveControl = null,
            Func<Control, bool> supportsEnterToTab = null
            )
        {
            // Only Return is handled; all other keys return false and leave e as it was.
            if (e.KeyCode == Keys.Return)
            {
                if (getActiveControl == null)
                {
                    getActiveControl = ControlUtils.GetActiveControlRecursive;
                }

                if (supportsEnterToTab == null)
                {
                    supportsEnterToTab = ControlUtils.SupportsEnterToTab;
                }

                Control control = getActiveControl(form);
                if (supportsEnterToTab(control))
                {
                    // SuppressKeyPress stops the matching KeyPress, so the control never also
                    // receives the Enter character.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    // Focus moves by sending a Tab keystroke, so normal tab order and the tab
                    // logic of each control decide the target.
                    SendKeysEx.SendTabulator();
                    return true;
                }
            }

            return false;
        }


        #region interne Hilfsattribute

        private static class NativeMethods
        {
            // Using GetWindow to Enumerate Forms
            // https://docs.microsoft.com/en-us/windows/win32/winmsg/using-windows#creating
            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern IntPtr GetWindow(IntPtr hWnd, GetWindowType uCmd);

            [DllImport("user32")]
            public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

            [DllImport("user32")]
            public static extern bool EnableMenuItem(IntPtr hMenu, uint itemId, uint uEnable);

            /// <summary>SetWindowLong (32bit)</summary>
            [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
            private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);
            /// <summary>SetWindowLong (64bit)</summary>
            [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
            private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
            /// <summary>GetWindowLong (32bit)</summary>
            [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
            public static extern IntPtr GetWindowLongPtr32(IntPtr hWnd, int nIndex);
            /// <summary>GetWindowLong (64bit)</summary>
            [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
            public static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

            [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern int GetWindowTextLength(IntPtr hWnd);

            [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

            [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern Boolean SetWindowText(IntPtr hwnd, string lpString);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern Boolean BringWindowToTop(IntPtr hWnd);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr SetFocus(IntPtr hWnd);

            [DllImport("User32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

            [DllImport("user32.dll")]
            public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// On a 64-bit process the full pointer is written. On 32-bit the value is cut to 32
            /// bits, which is the whole pointer there.
            /// </summary>
            public static IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
            {
                if (IntPtr.Size == 8)
                {
                    return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
                }

                return new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
            }

            public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
            {
                if (IntPtr.Size == 8)
                {
                    // SetWindowLong and GetWindowLong deal in 32-bit style values, so the 64-bit
                    // result is cut back to int.
                    return SetWindowLongPtr64(hWnd, nIndex, new IntPtr(dwNewLong)).ToInt32();
                }

                return SetWindowLong32(hWnd, nIndex, dwNewLong);
            }

            public static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex)
            {
                if (IntPtr.Size == 8)
                {
                    return GetWindowLongPtr64(hWnd, nIndex);
                }

                return GetWindowLongPtr32(hWnd, nIndex);
            }

            public static int GetWindowLong(IntPtr hWnd, int nIndex)
            {
                if (IntPtr.Size == 8)
                {
                    return GetWindowLongPtr64(hWnd, nIndex).ToInt32();
                }

                return GetWindowLongPtr32(hWnd, nIndex).ToInt32();
            }
        }

        /// <summary>
        /// Index values for GetWindowLong and SetWindowLong; GWLP_HWNDPARENT is the one SetOwner
        /// uses to change the owner.
        /// </summary>
        private enum WindowLongFlags : int
        {
            GWL_EXSTYLE = -20,
            GWLP_HINSTANCE = -6,
            GWLP_HWNDPARENT = -8,
            GWL_ID = -12,
            GWL_STYLE = -16,
            GWL_USERDATA = -21,
            GWL_WNDPROC = -4,
            DWLP_USER = 0x8,
            DWLP_MSGRESULT = 0x0,
            DWLP_DLGPROC = 0x4
        }

        #endregion

    }
}
