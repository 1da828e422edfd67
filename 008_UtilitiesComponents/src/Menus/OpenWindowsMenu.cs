/*
 * Keeps the drop-down list of a menu item in step with the application's open forms and with the
 * main windows of external processes. Each registered window gets one sub-item; clicking it brings
 * that window forward. The sub-item is removed and disposed when the form closes or the process
 * exits. Titles are made unique within each kind by adding " (n)". Every registration and removal
 * raises OpenWindowsChanged with the current counts. Find and FindOrCreate reuse a registered form
 * of the requested type instead of opening another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Utilities.Components.Menus
{
	public class OpenWindowsMenu
	{
		public event OpenWindowsChangedEventHandler OpenWindowsChanged;

		protected virtual void OnOpenWindowsChanged(object sender, OpenWindowsChangedEventArgs e)
		{
			OpenWindowsChanged?.Invoke(sender, e);
		}

		private readonly Func<Form> FindForm;

		private Control ParentControl { get; }
		public ToolStripMenuItem MenuItem { get; }

		public virtual int OpenFormsCount => OpenForms.Count;
		public virtual int OpenProcessWindowsCount => OpenProcessWindows.Count;
		public virtual int TotalOpenCount => OpenFormsCount + OpenProcessWindowsCount;

		public virtual bool HasOpenForms => OpenForms.Count > 0;

		public virtual bool HasOpenProcessWindows => OpenProcessWindows.Count > 0;

		protected Dictionary<Form, ToolStripMenuItem> OpenForms { get; } = new Dictionary<Form, ToolStripMenuItem>();

		protected Dictionary<Win32Window, ToolStripMenuItem> OpenProcessWindows { get; } = new Dictionary<Win32Window, ToolStripMenuItem>();

		public OpenWindowsMenu(Control parent, ToolStripMenuItem menuItem, Func<Form> findForm)
		{
			if (parent == null) throw new ArgumentNullException("parent");

			this.ParentControl = parent;
			this.MenuItem = menuItem;
			// Without findForm, the form that holds the parent control becomes the default owner
			// of shown forms.
			FindForm = findForm ?? parent.FindForm;
		}

		/// <summary>
		/// doWithForm runs on the form that was found before it is brought to front. For a new
		/// form, it runs before the form is shown.
		/// </summary>
		public virtual TForm? FindOrCreate<TForm>
		(
			Func<TForm> createForm,
			Action<TForm>? doWithForm = null,
			Image? image = null,
			Func<Form>? getOwner = null,
			Func<TForm, bool>? additionalFilter = null
		)
			where TForm : Form
		{
			if (createForm is null)
				throw new ArgumentNullException(nameof(createForm));

			var form = Find(true, doWithForm, additionalFilter);

			if (form is null)
			{
				form = Add(createForm(), true, image, doWithForm, getOwner);
			}

			return form;
		}

		public virtual TForm Create<TForm>
		(
			Func<TForm> createForm,
			Image? image = null,
			Action<TForm>? onBeforeShown = null,
			Func<Form>? getOwner = null
		)
			where TForm : Form
		{
			if (createForm is null)
				throw new ArgumentNullException(nameof(createForm));

			return Add(createForm(), true, image, onBeforeShown, getOwner)!;
		}

		public virtual TForm Add<TForm>
		(
			TForm form,
			bool show,
			Image? image = null,
			Action<TForm>? onBeforeShown = null,
			Func<Form>? getOwner = null
		)
			where TForm : Form
		{
			// A form that is already registered is returned as it is: it is not shown again and
			// onBeforeShown is not called.
			if (OpenForms.ContainsKey(form))
				return form;

			// The owner is resolved only now, when the form is shown, not when the menu was built.
			getOwner ??= () => FindForm();

			onBeforeShown?.Invoke(form);

			if (show)
				form.Show(getOwner());

			// The check is repeated because onBeforeShown and Show run caller code between the
			// first check and this point.
			if (!OpenForms.ContainsKey(form))
			{
				var text = form.Text;

				var existingFormText = OpenForms.Keys.Select(i => i.Text).ToList();
				var n = 0;

				// Compares against the current titles of registered forms. For example, with
				// "Report" and "Report (1)" open, a new "Report" becomes "Report (2)".
				while (existingFormText.Contains(text))
				{
					n++;
					text = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", form.Text, n);
				}

				form.Text = text;

				var tsmi =
					new ToolStripMenuItem
						(
							form.Text,
							image ?? form.Icon.ToBitmap(),
							(sender, args) =>
							{
								// Makes a hidden or minimised form visible in normal size before
								// bringing it forward.
								form.Visible = true;
								form.WindowState = FormWindowState.Normal;
								form.BringToFront();
							}
						)
						{
							Tag = form,
						};



				// When the form closes, its entry and sub-item are removed and the changed counts
				// are reported.
				form.Closed +=
					(sender, e) =>
					{
						OpenForms.Remove(form);
						MenuItem.DropDownItems.Remove(tsmi);
						OnOpenWindowsChanged(this, new OpenWindowsChangedEventArgs(OpenForms.Count, OpenProcessWindows.Count));
						tsmi.Dispose();
					};

				MenuItem.DropDownItems.Add(tsmi);
				OpenForms.Add(form, tsmi);
				OnOpenWindowsChanged(this, new OpenWindowsChangedEventArgs(OpenForms.Count, OpenProcessWindows.Count));
			}

			return form;
		}

		public virtual TForm? Find<TForm>(bool bringToFront, Action<TForm>? onBeforeBringToFront = null, Func<TForm, bool>? additionalFilter = null)
			where TForm : Form
		{
			// Only forms registered through Add are searched. The first one of type TForm that
			// passes the filter is taken.
			var items = OpenForms.Keys.OfType<TForm>();

			if (additionalFilter is not null)
			{
				items = items.Where(f => additionalFilter(f));
			}

			var form = items.FirstOrDefault();

			if (form is not null)
			{
				// onBeforeBringToFront runs on a form that is found even when bringToFront is
				// false.
				onBeforeBringToFront?.Invoke(form);
			}

			if (form is not null && bringToFront)
			{
				form.BringToFront();
			}

			return form;
		}

		public virtual Win32Window? Add(Func<Win32Window> createMainWindow, Image? image = null)
		{
			if (createMainWindow is null)
				throw new ArgumentNullException(nameof(createMainWindow));

			return Add(createMainWindow(), image);
		}

		public virtual Win32Window? Add(Win32Window? mainWindow, Image? image = null)
		{
			if (mainWindow is null)
				throw new ArgumentNullException(nameof(mainWindow));

			var mainWindowText = mainWindow.Text;

			var mainWindowTextBase = mainWindowText;

			var existingFormText = OpenProcessWindows.Keys.Select(i => i.Text).ToList();

			var n = 0;

			// The number is added to the untouched base title, so the candidates are "App (1)",
			// "App (2)", and so on, never "App (1) (2)".
			while (existingFormText.Contains(mainWindowText))
			{
				n++;
				mainWindowText = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", mainWindowTextBase, n);
			}

			mainWindow.Text = mainWindowText;

			var tsmi =
				new ToolStripMenuItem
				(
					mainWindowText,
					image,
					(sender, args) => IWin32WindowFunctions.SetAsForegroundWindow(mainWindow)
				)
				{
					Tag = mainWindow,
				};

			MenuItem.DropDownItems.Add(tsmi);
			OpenProcessWindows.Add(mainWindow, tsmi);

			// A window without a Process stays in the menu, because nothing removes its sub-item.
			if (mainWindow.Process is not null)
			{
				// Process.Exited is raised only when EnableRaisingEvents is true.
				mainWindow.Process.EnableRaisingEvents = true;

				mainWindow.Process.Exited +=
					(sender, e) =>
					{
						Action removeTsmi = () =>
						{
							OpenProcessWindows.Remove(mainWindow);
							MenuItem.DropDownItems.Remove(tsmi);
							OnOpenWindowsChanged(this, new OpenWindowsChangedEventArgs(OpenForms.Count, OpenProcessWindows.Count));
							tsmi.Dispose();
						};
						// Exited may come on a thread other than the UI thread, so the menu change
						// is marshalled through ParentControl.Invoke.
						ParentControl.Invoke(removeTsmi);
					};
			}

			OnOpenWindowsChanged(this, new OpenWindowsChangedEventArgs(OpenForms.Count, OpenProcessWindows.Count));

			return mainWindow;
		}
	}
}
