/*
 * Thin wrappers around the Windows Forms open-file, save-file and folder-browser dialogs. Each
 * takes the current path by ref and shows the dialog modally over the given owner. On OK it writes
 * the chosen path back and returns true; otherwise it returns false and leaves the ref argument
 * unchanged. The IntPtr overloads wrap a raw window handle in a Win32Window and pass it to the
 * IWin32Window versions.
 */
using System;
using System.Windows.Forms;
using IO = System.IO;

namespace Utilities.Components.Searching {
	public class Suchdialoge {
		public Suchdialoge() {
		}

		public bool DlgOpenFile(IntPtr parentHandle, string title, string filter, int filterIndex, string dir, ref string filename) {
			Win32Window window = new Win32Window(parentHandle);
			return DlgOpenFile(window, title, filter, filterIndex, dir, ref filename);
		}
		/// <summary>
		/// When dir is null or empty, the dialog starts in the folder of the current filename, so
		/// C:\data\a.txt opens in C:\data. RestoreDirectory puts the process's current directory
		/// back after the dialog closes.
		/// </summary>
		public bool DlgOpenFile(IWin32Window parent, string title, string filter, int filterIndex, string dir, ref string filename) {
			// Use a C# Open File Dialog.
			using (OpenFileDialog ofd = new OpenFileDialog {
				Title = title,
				Filter = filter,
				FilterIndex = filterIndex,

				InitialDirectory = string.IsNullOrEmpty(dir) ? System.IO.Path.GetDirectoryName(filename) : dir,
				FileName = filename,
				RestoreDirectory = true,
				Multiselect = false
			}) {
				if (ofd.ShowDialog(parent) == DialogResult.OK) {
					filename = ofd.FileName;
					return true;
				}
			}
			return false;
		}

		public bool DlgSaveFile(IntPtr parentHandle, string title, string filter, int filterIndex, string dir, ref string filename) {
			Win32Window window = new Win32Window(parentHandle);
			return DlgSaveFile(window, title, filter, filterIndex, dir, ref filename);
		}
		/// <summary>
		/// Set up the same way as the open dialog, except that OverwritePrompt asks the user to
		/// confirm before an existing file is chosen.
		/// </summary>
		public bool DlgSaveFile(IWin32Window parent, string title, string filter, int filterIndex, string dir, ref string filename) {
			// Use a C# Save Dialog.
			using (SaveFileDialog sfd = new SaveFileDialog {
				Title = title,
				Filter = filter,
				FilterIndex = filterIndex,

				InitialDirectory = string.IsNullOrEmpty(dir) ? System.IO.Path.GetDirectoryName(filename) : dir,
				FileName = filename,
				RestoreDirectory = true,
				OverwritePrompt = true
			}) {
				if (sfd.ShowDialog(parent) == DialogResult.OK) {
					filename = sfd.FileName;
					return true;
				}
			}
			return false;
		}

		public bool DlgFolderBrowser(IntPtr parentHandle, string desc, ref string dir, Boolean showNewFolderButton) {
			Win32Window window = new Win32Window(parentHandle);
			return DlgFolderBrowser(window, desc, ref dir, showNewFolderButton);
		}
		public bool DlgFolderBrowser(IWin32Window parent, string desc, ref string dir, bool showNewFolderButton) {
			using (FolderBrowserDialog fbd = new FolderBrowserDialog()) {

				fbd.Description = desc;
				fbd.RootFolder = Environment.SpecialFolder.MyComputer;
				fbd.ShowNewFolderButton = showNewFolderButton;
				// An empty dir leaves SelectedPath at its default, so browsing starts at the
				// MyComputer root.
				if (!string.IsNullOrEmpty(dir)) {
					fbd.SelectedPath = dir;
				}

				if (fbd.ShowDialog(parent) == DialogResult.OK) {
					dir = fbd.SelectedPath;
					return true;
				}
			}
			return false;
		}

	}
}
