/*
 * Runs one child form on its own thread and reports it to a native parent window by messages. The
 * constructor builds an unstarted thread and can register the instance in the shared OpenForms
 * list. ThreadFunction raises CreateWindow to get the form and shows it from an invisible modal
 * host. Once the child has a handle, it sends the start message and signals WaitHandle. When the
 * child is closing, it sends the close message and removes the entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;


namespace Utilities.Components.TeamDeveloper.Obsolete {
	public class ParentInfos {
		private static class NativeMethods {
			[DllImport("user32.dll")]
			public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
		}

		public static List<ParentInfos> OpenForms { get; } = new List<ParentInfos>();

		public event CreateWindowEventHandler CreateWindow;
		protected void OnCreateWindow(object sender, CreateWindowEventArgs args) {
			CreateWindow?.Invoke(sender, args);
		}

		#region Properties
		public uint OnStartMsg { get; }
		public IntPtr OnCloseMsgWindow { get; }
		public uint OnCloseMsg { get; }
		public IntPtr OnCloseMsgWParam { get; set; }
		public IntPtr OnCloseMsgLParam { get; set; }
		public IntPtr ParentHandle { get; }
		public IntPtr ChildHandle { get; set; }
		public Form ChildForm { get; set; }
		public Thread Thread { get; }
		public EventWaitHandle WaitHandle { get; }
		#endregion
		public ParentInfos(IntPtr hWndParent, uint startMsg, uint closeMsg, IntPtr wParam, IntPtr lParam, bool addToList) {
			this.OnStartMsg = startMsg;
			this.OnCloseMsgWindow = hWndParent;
			this.OnCloseMsg = closeMsg;
			this.OnCloseMsgWParam = wParam;
			this.OnCloseMsgLParam = lParam;

			this.ParentHandle = hWndParent;
			this.ChildHandle = IntPtr.Zero;

			this.ChildForm = null;

			this.Thread = new Thread(new ParameterizedThreadStart(this.ThreadFunction));
			this.WaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

			if (addToList) {
				ParentInfos.OpenForms.Add(this);
			}
		}

		/// <summary>
		/// Schließt das neu erzeugte Fenster in seinem Thread.
		/// </summary>
		public void CloseChild() {
			// Invoke runs Close on the thread that owns the form. Nothing happens while ChildForm
			// is null.
			this.ChildForm?.Invoke(new Action(() => {
				this.ChildForm.Close();
			}));
		}

		public void ThreadFunction(object o) {
			try {
				if (!(o is ParentInfos p)) {
					return;
				}

				CreateWindowEventArgs c = new CreateWindowEventArgs();
				this.OnCreateWindow(this, c);
				if (c.CreatedForm == null)
					return; //Nothing Created

				p.ChildForm = c.CreatedForm;

				// At (-100,-100) with size 50x50 the host lies wholly off screen. Its ShowDialog
				// loop pumps the child's messages on this thread until the child's Closed handler
				// closes it.
				using (Form modalForm = new Form()) {
					modalForm.ShowInTaskbar = false;
					modalForm.ShowIcon = false;
					modalForm.Size = new Size(50, 50);
					modalForm.StartPosition = FormStartPosition.Manual;
					modalForm.Location = new Point(-100, -100);

					modalForm.Load += (sender, e) => p.ChildForm.Show();
					p.ChildForm.HandleCreated += (sender, e) => {
						// The child handle also becomes the close message's lParam. ChildHandle is
						// set before WaitHandle.Set so the released caller can read it.
						p.OnCloseMsgLParam = p.ChildForm.Handle;
						NativeMethods.SendMessage(p.ParentHandle, p.OnStartMsg, IntPtr.Zero, p.ChildForm.Handle);
						p.ChildHandle = p.ChildForm.Handle;
						WaitHandle.Set();
					};
					p.ChildForm.Closing += (object sender, System.ComponentModel.CancelEventArgs e) => {
						// Sent only when both a target window and a nonzero message number are
						// set.
						if (p.OnCloseMsgWindow != IntPtr.Zero && p.OnCloseMsg != 0) {
							NativeMethods.SendMessage(p.OnCloseMsgWindow, p.OnCloseMsg, p.OnCloseMsgWParam, p.OnCloseMsgLParam);
						}

						int i = ParentInfos.OpenForms.FindIndex(x => p.ChildForm == x.ChildForm);
						if (i != -1) {
							ParentInfos.OpenForms.RemoveAt(i);
						}
					};
					p.ChildForm.Closed += (sender, e) => {
						modalForm.Close();
					};

					modalForm.ShowDialog();
				}
			} catch (Exception e) {
				MessageBox.Show(e.Message);
			}
		}
	}
}
