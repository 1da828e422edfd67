using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Utilities.Components.TeamDeveloper.Obsolete {
	/// <summary>
	/// Wenn Access ein "Modal"-Formular öffnet, so blockiert es den Herzschlag von Access.
	/// Das Zeitgeber-Ereignis von Datasheets und die Maklerrückfrageereignisse finden nicht mehr statt.
	/// Eine Lösung für dieses Problem besteht in dem Öffnen von anderen Formularen in einem eigenen Thread.
	/// Der Herzschlag ist dann nicht betroffen.
	/// </summary>
	public class OpenFormInDifferentThread {

		/// <summary>
		/// A close message of 0 means no close notice is sent to the parent.
		/// </summary>
		public OpenFormInDifferentThread() {
			StdStartMsg = 0u;
			StdCloseMsg = 0u;
		}

		#region Properties
		/// <summary>
		/// StdStartMsg goes to the parent with the new form's handle as lParam once that handle
		/// exists. StdCloseMsg is sent while the form is closing.
		/// </summary>
		public uint StdStartMsg { get; set; }
		public uint StdCloseMsg { get; set; }
		/// <summary>
		/// When true, the new window is given hParent as its owner through GWLP_HWNDPARENT.
		/// </summary>
		public bool SetParent { get; set; }
		#endregion

		/// <summary>
		/// Fenster schließen
		/// </summary>
		public static void CloseAll() {
			// Iterates a copy, because closing a form removes its entry from OpenForms.
			List<ParentInfos> infosList = new List<ParentInfos>(ParentInfos.OpenForms);

			for (int i = 0; i < infosList.Count; i++) {
				infosList[i].CloseChild();
			}
		}

		/// <summary>
		/// Starts a new thread with a new form inside.
		/// </summary>
		/// <param name="hParent">Handle of the parent window.</param>
		/// <param name="cwe">Methode for creating a new <see cref="System.Windows.Forms.Form"/>.</param>
		/// <returns>Window handle of the new form.</returns>
		public IntPtr OpenWindow(IntPtr hParent, CreateWindowEventHandler cwe) {
			// The form is created, shown and pumped on a fresh thread, and this call waits at most
			// 5 seconds for its handle. If the wait runs out, IntPtr.Zero may be returned even
			// though the form still appears later.
			try {
				ParentInfos parentInfos = new ParentInfos(
					hParent,
					this.StdStartMsg,
					this.StdCloseMsg,
					IntPtr.Zero,
					IntPtr.Zero,
					true);

				parentInfos.CreateWindow += cwe;

				// Windows Forms needs a single-threaded apartment, and the state must be set
				// before Start.
				parentInfos.Thread.TrySetApartmentState(ApartmentState.STA);
				parentInfos.Thread.Start(parentInfos); // the variable "parentInfos" keeps valid also when this method returns thanks to the argument of "Thread.Start"
				parentInfos.WaitHandle.WaitOne(5000);

				if (this.SetParent && parentInfos.ChildHandle != IntPtr.Zero && hParent != IntPtr.Zero) {
					NativeMethods.SetWindowLong(parentInfos.ChildHandle, (int)NativeMethods.WindowLongFlags.GWLP_HWNDPARENT, hParent.ToInt32());
				}

				return parentInfos.ChildHandle;
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Starts a new thread with a new form inside.
		/// </summary>
		/// <param name="hParent">Handle of the parent window.</param>
		/// <param name="cwd">Methode for creating a new <see cref="System.Windows.Forms.Form"/>.</param>
		/// <returns>Window handle of the new form.</returns>
		public IntPtr OpenWindow(IntPtr hParent, CreateWindowDelegate cwd) {
			try {
				ParentInfos parentInfos = new ParentInfos(
					hParent,
					this.StdStartMsg,
					this.StdCloseMsg,
					IntPtr.Zero,
					IntPtr.Zero,
					true);

				// Adapts a parameterless factory to the event-based path.
				parentInfos.CreateWindow += (sender, args) => args.CreatedForm = cwd();

				parentInfos.Thread.TrySetApartmentState(ApartmentState.STA);
				parentInfos.Thread.Start(parentInfos); // the variable "parentInfos" keeps valid also when this method returns thanks to the argument of "Thread.Start"
				parentInfos.WaitHandle.WaitOne(5000);

				if (this.SetParent && parentInfos.ChildHandle != IntPtr.Zero && hParent != IntPtr.Zero) {
					NativeMethods.SetWindowLong(parentInfos.ChildHandle, (int)NativeMethods.WindowLongFlags.GWLP_HWNDPARENT, hParent.ToInt32());
				}

				return parentInfos.ChildHandle;
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				return IntPtr.Zero;
			}
		}

		#region Nested Types
		/// <summary>
		/// SetWindowLongPtr picks the 64-bit entry point when pointers are 8 bytes wide.
		/// </summary>
		static class NativeMethods {
			[DllImport("User32.dll")]
			public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
			[DllImport("User32.dll", EntryPoint = "SetWindowLong")]
			static extern int SetWindowLong32(HandleRef hWnd, int nIndex, int dwNewLong);
			[DllImport("User32.dll", EntryPoint = "SetWindowLongPtr")]
			static extern IntPtr SetWindowLongPtr64(HandleRef hWnd, int nIndex, IntPtr dwNewLong);
			public static IntPtr SetWindowLongPtr(HandleRef hWnd, int nIndex, IntPtr dwNewLong) {
				if (IntPtr.Size == 8)
					return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
				else
					return new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));
			}
			public enum WindowLongFlags: int {
				GWL_EXSTYLE = -20,
				GWLP_HINSTANCE = -6,
				GWLP_HWNDPARENT = -8,
				GWL_ID = -12,
				GWL_STYLE = -16,
				GWL_USERDATA = -21,
				GWL_WNDPROC = -4,
				DWLP_USER = 0x8,
				DWLP_MSGRESULT = 0x0,
				DWLP_DLGPROC = 0x4,
			}
		}
		#endregion
	}
}
