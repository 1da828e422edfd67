/*
 * Extension methods for WinForms tab controls: size a tab control to fit the children of its pages
 * and center those children, set a minimum tab width through a Win32 message, swap a TabControl
 * for a CustomTabControl in the same place in its parent, and add add/close tab buttons.
 * InitAutoSizing runs GetPreferredSize and CenterControls once, then again whenever a child moves
 * or resizes. AddButtons and InitAdderAndRemoveButtons both append an extra last "adder" page and
 * hook events so that using it asks a callback for a new page, which is inserted just before the
 * adder. SetMinWidth and AddButtons share the SendMessage import and the message id below.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utilities.Components
{
	public static class TabControlUtils
	{
		// https://stackoverflow.com/questions/28278614/change-tab-width-for-all-tabs-in-winforms-taborientation-vertical
		const int TCM_SETMINTABWIDTH = 0x1300 + 49;
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		/// <param name="vCenter">center vertically</param>
		/// <param name="hCenter">center horizontally</param>
		public static void InitAutoSizing(this TabControl tabControl, bool hCenter, bool vCenter)
		{
			// Unlike the other methods here, a null control is ignored instead of raising
			// ArgumentNullException.
			if (tabControl == null)
				return;

			tabControl.Size = tabControl.GetPreferredSize();
			tabControl.CenterControls(hCenter, vCenter);

			// Handlers go only on children present right now, so controls added to a page later do
			// not trigger resizing.
			foreach (TabPage page in tabControl.TabPages)
			{
				foreach (Control control in page.Controls)
				{
					control.SizeChanged += (sender, e) =>
					{
						tabControl.Size = tabControl.GetPreferredSize();
						tabControl.CenterControls(hCenter, vCenter);
					};
					control.LocationChanged += (sender, e) =>
					{
						tabControl.Size = tabControl.GetPreferredSize();
						tabControl.CenterControls(hCenter, vCenter);
					};
				}
			}
		}

		/// <summary>
		/// Takes the furthest right and bottom edge, margins included, over every child of every
		/// page, then adds the frame the tab control draws around its display rectangle. Example: a
		/// child with Right 200 and right margin 3, in a 200-wide control whose display rectangle
		/// is 192 wide, gives 203 + 8 = 211.
		/// </summary>
		public static Size GetPreferredSize(this TabControl tabControl)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			// With no pages or no children, the result is only the frame size.
			Size retVal = new Size(0, 0);

			foreach (TabPage page in tabControl.TabPages)
			{
				foreach (Control control in page.Controls)
				{
					int right = control.Right + control.Margin.Right;
					int bottom = control.Bottom + control.Margin.Bottom;

					if (retVal.Width < right)
						retVal.Width = right;

					if (retVal.Height < bottom)
						retVal.Height = bottom;
				}
			}

			retVal.Width += (tabControl.Width - tabControl.DisplayRectangle.Width);
			retVal.Height += (tabControl.Height - tabControl.DisplayRectangle.Height);

			return retVal;
		}

		public static void CenterControls(this TabControl tabControl, bool hCenter, bool vCenter)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			// Nothing moves unless at least one axis is requested.
			if (!(hCenter || vCenter))
				return;

			foreach (TabPage page in tabControl.TabPages)
			{
				foreach (Control control in page.Controls)
				{
					// Each child is centered on its own within its page, so several children on
					// one page share the same center on that axis. Example: page 300 wide, control
					// 100 wide gives X = 100; a child wider than the page gets a negative X.
					control.Location = new Point(
						hCenter ? (page.Width - control.Width) / 2 : control.Left,
						vCenter ? (page.Height - control.Height) / 2 : control.Top
					);
				}
			}
		}

		public static void SetMinWidth(this TabControl tabControl, int width)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			// The message needs a window handle. If none exists yet, it is sent from
			// HandleCreated, which stays subscribed and so also runs if the handle is recreated.
			if (tabControl.IsHandleCreated)
			{
				SendMessage(tabControl.Handle, TCM_SETMINTABWIDTH, IntPtr.Zero, (IntPtr) width);
				return;
			}

			tabControl.HandleCreated +=
				(sender, e) => SendMessage(tabControl.Handle, TCM_SETMINTABWIDTH, IntPtr.Zero, (IntPtr) width);
		}

		public static CustomTabControl ExchangeWithCustomTabControl(this TabControl tabControl, bool twoLineHeadings = false, bool dispose = true)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			// A control that is already a CustomTabControl is returned as is, without moving
			// anything or disposing it.
			if (tabControl is CustomTabControl tabControlCustom)
				return tabControlCustom;

			// The pages are copied into a list first because the source collection changes while
			// they are moved.
			List<TabPage> tabPages = new List<TabPage>(tabControl.Controls.OfType<TabPage>());

			// The pages are detached from the old control before being added to the new one.
			tabControl.Controls.Clear();
			tabControlCustom = new CustomTabControl();

			foreach (TabPage page in tabPages)
			{
				tabControlCustom.Controls.Add(page);
			}

			tabControlCustom.Name = tabControl.Name;
			tabControlCustom.Anchor = tabControl.Anchor;
			tabControlCustom.Location = tabControl.Location;
			tabControlCustom.Size = tabControl.Size;
			tabControlCustom.Margin = tabControl.Margin;
			tabControlCustom.Dock = tabControl.Dock;
			tabControlCustom.HotTrack = tabControl.HotTrack;
			// Copied after the pages are added so that the index refers to an existing page.
			tabControlCustom.SelectedIndex = tabControl.SelectedIndex;
			tabControlCustom.TabIndex = tabControl.TabIndex;
			if (tabControl.ContextMenuStrip != null)
			{
				var menu = tabControl.ContextMenuStrip;
				// The menu is moved off the old control, not shared between the two controls.
				tabControl.ContextMenuStrip = null;
				tabControlCustom.ContextMenuStrip = menu;
			}
			if (tabControl.ContextMenu != null)
			{
				var menu = tabControl.ContextMenu;
				tabControl.ContextMenu = null;
				tabControlCustom.ContextMenu = menu;
			}

			tabControlCustom.AllowDrop = tabControl.AllowDrop;
			tabControlCustom.Enabled = tabControl.Enabled;

			Control parent = tabControl.Parent;

			if (parent != null)
			{
				// A TableLayoutPanel keeps the same cell. Other parents keep the same child index,
				// which sets z-order and docking order.
				if (parent is TableLayoutPanel panel)
				{
					var pos = panel.GetPositionFromControl(tabControl);
					panel.Controls.Remove(tabControl);
					panel.Controls.Add(tabControlCustom, pos.Column, pos.Row);
				}
				else
				{
					int idx = parent.Controls.IndexOf(tabControl);
					parent.Controls.Remove(tabControl);
					parent.Controls.Add(tabControlCustom);
					parent.Controls.SetChildIndex(tabControlCustom, idx);
				}
			}

			// With dispose false, the caller gets back a detached, empty original to manage.
			if (dispose)
				tabControl.Dispose();

			if (twoLineHeadings)
			{
				// Two-line headings come from extra vertical padding: Y becomes 10 and X grows by
				// 2.
				tabControlCustom.DisplayStyleProvider.Padding = new Point(tabControlCustom.DisplayStyleProvider.Padding.X + 2, 10);
			}
			return tabControlCustom;
		}

		public static void AddButtons(this TabControl tabControl, Func<TabPage> onAddTab, Func<int, bool> onRemoveTab, Func<int, bool> showRemoveButton, int spaceBeforeButtons = 2, Image closeImage = null, Image addImage = null)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			TabPage adderPage = new TabPage();
			tabControl.TabPages.Add(adderPage);
			// The horizontal padding is widened to leave room for the close image drawn at the
			// tab's right edge.
			tabControl.Padding = new Point(12 + spaceBeforeButtons /* space for buttons*/, 3);
			tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;

			if (closeImage == null)
				closeImage = Resources.Bitmaps.cross;

			if (addImage == null)
				addImage = Resources.Bitmaps.add;

			tabControl.DrawItem += (sender, e) =>
			{
				TabPage page = tabControl.TabPages[e.Index];
				Rectangle rect = tabControl.GetTabRect(e.Index);
				Rectangle backgroundRect = rect;
				rect.Inflate(-2, -2);

				// The last tab is treated as the adder page and only shows the add image,
				// centered.
				if (e.Index == (tabControl.TabCount - 1))
				{
					e.Graphics.DrawImage(addImage, rect.Left + (rect.Width - addImage.Width) / 2, rect.Top + (rect.Height - addImage.Height) / 2);
					return;
				}

				TabPage tabPage = tabControl.TabPages[e.Index];

				if ((e.State & DrawItemState.Selected) != 0)
				{
					// The selected tab's background is grown 2 px up and down and filled, in white
					// when the page uses the visual-style back color.
					backgroundRect.Inflate(0, 2);
					using (SolidBrush backgroundBrush = new SolidBrush(tabPage.UseVisualStyleBackColor ? Color.White : tabPage.BackColor))
					{
						e.Graphics.FillRectangle(backgroundBrush, backgroundRect);
					}
				}

				TextRenderer.DrawText(e.Graphics, page.Text, page.Font, rect, page.ForeColor, TextFormatFlags.Default);

				if (showRemoveButton.Invoke(e.Index))
				{
					Rectangle imageRect = GetImageRect(backgroundRect, closeImage);
					e.Graphics.DrawRectangle(Pens.DarkGray, imageRect);
					// The image is inset 2 px inside the drawn frame.
					imageRect.X += 2;
					imageRect.Y += 2;
					imageRect.Width -= 4;
					imageRect.Height -= 4;

					e.Graphics.DrawImage(closeImage, imageRect);
				}
			};

			tabControl.MouseDown += (sender, e) =>
			{
				int lastIndex = tabControl.TabCount - 1;
				if (tabControl.GetTabRect(lastIndex).Contains(e.Location))
				{
					TabPage newPage = onAddTab();
					if (newPage != null)
					{
						// Inserting at the adder's index moves the adder one place right and puts
						// the new page just before it.
						tabControl.TabPages.Insert(lastIndex, newPage);
						tabControl.SelectedIndex = lastIndex;
						tabControl.TabPages[lastIndex].UseVisualStyleBackColor = true;
					}
				}
			};

			// Holds the selection as it was before the last click. A page can therefore only be
			// closed if it was already selected before the click that hits its close image, not by
			// the click that selects it.
			int previousIndex = tabControl.SelectedIndex;
			tabControl.MouseClick += (sender, e) =>
			{
				int lastIndex = tabControl.TabCount - 1;
				try
				{
					// Clicks on the adder tab are handled by MouseDown, not here.
					if (tabControl.GetTabRect(lastIndex).Contains(e.Location))
						return;

					for (int i = 0; i < tabControl.TabPages.Count; i++)
					{
						// Hit testing uses the same GetImageRect geometry as the drawing code.
						if (GetImageRect(tabControl.GetTabRect(i), closeImage).Contains(e.Location))
						{
							if (!showRemoveButton.Invoke(i) || previousIndex != i || !onRemoveTab.Invoke(i))
								break;

							tabControl.TabPages.RemoveAt(i);
							return;
						}
					}
				}
				finally
				{
					// Runs on every exit path, including the early return and the break, so the
					// next click compares against the current selection.
					previousIndex = tabControl.SelectedIndex;
				}
			};

			tabControl.Selecting += (sender, e) =>
			{
				// Cancelling keeps the adder page from being selected, whether by mouse or
				// keyboard.
				if (e.TabPage == adderPage)
				{
					e.Cancel = true;
				}
			};

			tabControl.HandleCreated += (sender, e) => SendMessage(tabControl.Handle, TCM_SETMINTABWIDTH, IntPtr.Zero, (IntPtr) 16);
		}

		private static Rectangle GetImageRect(Rectangle tabRect, Image image)
		{
			// The image is scaled to two thirds, placed 4 px from the tab's right edge and 2 px
			// below its top. Example: a 16x16 image in a tab with Right 120 and Top 0 gives a
			// 10x10 rectangle at (106, 2).
			return new Rectangle(tabRect.Right - (image.Width * 2 / 3) - 4, tabRect.Top + 2, image.Width * 2 / 3, image.Height * 2 / 3);
		}

		/// <summary>
		/// CustomTabControl variant. The adder page shows an image through the ImageList, has a
		/// fixed width of 25 and has no close button. Closing a tab asks onRemoveTab, and selecting
		/// the adder inserts the page returned by onAddTab.
		/// </summary>
		public static void InitAdderAndRemoveButtons(this CustomTabControl tabControl, Func<TabPage> onAddTab, Func<TabPage, bool> onRemoveTab, Image adderImage = null)
		{
			if (tabControl == null)
				throw new ArgumentNullException("tabControl");

			TabPage adderPage = new TabPage();
			tabControl.TabPages.Add(adderPage);

			if (adderImage == null)
				adderImage = Resources.Bitmaps.add;
			var imageKey = tabControl.Name + ".Adder";
			(tabControl.ImageList ??= new ImageList()).Images.Add(imageKey, adderImage);
			adderPage.ImageKey = imageKey;
			adderPage.Text = String.Empty;
			tabControl.FixedWidthFor[adderPage] = 25;
			tabControl.SuppressCloserFor.Add(adderPage);

			tabControl.TabClosing += (sender, e) =>
			{
				// With a null onRemoveTab, every close goes ahead.
				if (onRemoveTab != null)
					e.Cancel = !onRemoveTab(e.TabPage);
			};

			tabControl.Selecting += (sender, e) =>
			{
				if (e.TabPage == adderPage)
				{
					var newPage = onAddTab();
					if (newPage == null)
						return;

					// The new page takes the adder's index, which moves the adder right, and the
					// new page is then selected.
					tabControl.TabPages.Insert(e.TabPageIndex, newPage);
					tabControl.SelectedIndex = e.TabPageIndex;
				}
			};
		}
	}
}
