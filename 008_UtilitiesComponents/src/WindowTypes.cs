using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Components.Menus;
using Utilities.Components.TeamDeveloper.Obsolete;

namespace Utilities.Components
{
    /// <summary>
    /// A native window known only by its handle (and maybe the process that owns it).
    /// </summary>
    public class Win32Window : IWin32Window
    {
        public Win32Window(IntPtr handle, Process? process = null)
        {
            Handle = handle;
            Process = process;
        }

        public IntPtr Handle { get; }

        public Process? Process { get; }

        public string Text
        {
            get
            {
                var text = new StringBuilder(NativeMethods.GetWindowTextLength(Handle) + 1);
                NativeMethods.GetWindowText(Handle, text, text.Capacity);
                return text.ToString();
            }
            set => NativeMethods.SetWindowText(Handle, value);
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int GetWindowTextLength(IntPtr hWnd);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern bool SetWindowText(IntPtr hWnd, string text);
        }
    }

    public static class IWin32WindowFunctions
    {
        /// <summary>
        /// Brings the window to the front, restoring it first when it is minimized.
        /// </summary>
        public static bool SetAsForegroundWindow(IWin32Window window)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));
            if (NativeMethods.IsIconic(window.Handle))
                NativeMethods.ShowWindow(window.Handle, SW_RESTORE);
            return NativeMethods.SetForegroundWindow(window.Handle);
        }

        private const int SW_RESTORE = 9;

        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern bool SetForegroundWindow(IntPtr hWnd);

            [DllImport("user32.dll")]
            public static extern bool IsIconic(IntPtr hWnd);

            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        }
    }

    public static class SendKeysEx
    {
        /// <summary>
        /// Moves the focus on as if the user pressed Tab.
        /// </summary>
        public static void SendTabulator()
        {
            SendKeys.Send("{TAB}");
        }
    }

    public static class ComboBoxUtils
    {
        /// <summary>
        /// The handle of the edit box inside a combo box (zero for a drop-down list).
        /// </summary>
        public static IntPtr GetEditHandle(ComboBox comboBox)
        {
            if (comboBox == null) throw new ArgumentNullException(nameof(comboBox));
            if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList || !comboBox.IsHandleCreated)
                return IntPtr.Zero;
            var info = new COMBOBOXINFO();
            info.cbSize = Marshal.SizeOf(info);
            try
            {
                return NativeMethods.GetComboBoxInfo(comboBox.Handle, ref info) ? info.hwndItem : IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                // Mono's user32 has no GetComboBoxInfo: no edit box known, the grid gets the arrow keys.
                return IntPtr.Zero;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT { public int Left, Top, Right, Bottom; }

        [StructLayout(LayoutKind.Sequential)]
        private struct COMBOBOXINFO
        {
            public int cbSize;
            public RECT rcItem;
            public RECT rcButton;
            public int stateButton;
            public IntPtr hwndCombo;
            public IntPtr hwndItem;
            public IntPtr hwndList;
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern bool GetComboBoxInfo(IntPtr hWnd, ref COMBOBOXINFO info);
        }
    }

    /// <summary>
    /// uCmd of user32 GetWindow.
    /// </summary>
    public enum GetWindowType : uint
    {
        GW_HWNDFIRST = 0,
        GW_HWNDLAST = 1,
        GW_HWNDNEXT = 2,
        GW_HWNDPREV = 3,
        GW_OWNER = 4,
        GW_CHILD = 5,
        GW_ENABLEDPOPUP = 6,
    }

    /// <summary>
    /// A box that shows a title and a message next to a control.
    /// </summary>
    public interface IInfoBox
    {
        string Title { get; }
        string Message { get; }
        Control CurrentControl { get; }
        ContentAlignment Alignment { get; set; }
        void ShowInfoBox(Control ctrl, string title, string message);
        void HideInfoBox();
    }

    /// <summary>
    /// Caption and row range of a group frame drawn on a table layout.
    /// </summary>
    public interface ITlpGroupBoxInfos
    {
        string Text { get; }
        IRange<int> RowSpan { get; }
    }
}

namespace Utilities.Components.Menus
{
    public delegate void OpenWindowsChangedEventHandler(object sender, OpenWindowsChangedEventArgs e);
}

namespace Utilities.Components.TeamDeveloper.Obsolete
{
    public delegate void CreateWindowEventHandler(object sender, CreateWindowEventArgs args);

    public delegate System.Windows.Forms.Form CreateWindowDelegate();
}
