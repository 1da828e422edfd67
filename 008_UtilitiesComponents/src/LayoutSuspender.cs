/*
 * Suspends layout of a WinForms control for as long as a disposable object lives. A per-thread
 * reference count per control means nested suspenders on the same control suspend it once and
 * resume it only when the last one is disposed. The first suspender can also call BeginInit, and
 * on final release EndInit, if the control implements ISupportInitialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Utilities.Components
{
	public class LayoutSuspender : IDisposable
	{
		public Control  Control			{ get; }
		public bool		PerformLayout	{ get; }
		public bool		CallEndInit		{ get; }

		static readonly ThreadLocal<Dictionary<Control, int>> mRefCount =
								new ThreadLocal<Dictionary<Control, int>>(() => new Dictionary<Control, int>(32));

		static Dictionary<Control, int> RefCount => mRefCount.Value;

		public LayoutSuspender(Control control, bool performLayout, bool callBeginAndEndInit)
		{
			if(control ==null)
				throw new ArgumentNullException(nameof(control));

			Control = control;
			PerformLayout = performLayout;

			// Only the first suspender for a control calls SuspendLayout and BeginInit; later ones
			// only raise the count and leave CallEndInit false.
			if (!RefCount.TryGetValue(Control, out int refCount))
			{
				refCount = 0;

				Control.SuspendLayout();
				if (callBeginAndEndInit)
				{
					if (!(Control is ISupportInitialize ctrl))
						callBeginAndEndInit = false;
					else
						ctrl.BeginInit();
				}

				CallEndInit = callBeginAndEndInit;
			}

			refCount++;

			RefCount[Control] = refCount;
		}

		bool isDisposed = false;

		protected virtual void Dispose(bool disposing)
		{
			if (isDisposed || !disposing)
				return;


			if (!RefCount.TryGetValue(Control, out int refCount))
				refCount = 0;
			
			refCount--;

			// Example: two nested suspenders take the count 2 → 1, which is stored, then → 0,
			// which removes the entry and resumes layout.
			if (refCount <= 0)
			{
				RefCount.Remove(Control);

				if (CallEndInit)
					((ISupportInitialize)Control).EndInit();

				Control.ResumeLayout(false);

				if (PerformLayout)
					Control.PerformLayout();
			}
			else
				RefCount[Control] = refCount;
				

			isDisposed = true;
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
