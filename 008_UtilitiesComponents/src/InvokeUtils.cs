using System;
using System.ComponentModel;

namespace Utilities.Components
{
	/// <summary>
	/// Runs a delegate on the thread that owns the target, marshalling only when the caller is on
	/// another thread.
	/// </summary>
	public static class InvokeUtils
	{
		/// <summary>Target of the action has to be the first argument (like a "this" pointer)</summary>
		public static TResult InvokeIfRequired<TObject, TResult>(this TObject ctrl, Func<TObject, TResult> action)
			   where TObject : ISynchronizeInvoke
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));

			// Invoke blocks until the owning thread has run the action and returns its result,
			// which is cast back to TResult.
			if (ctrl.InvokeRequired)
				return (TResult)ctrl.Invoke(action, new object[] { ctrl });

			return action(ctrl);
		}

		/// <summary>Target of the action has to be the first argument (like a "this" pointer)</summary>
		public static void InvokeIfRequired<TControl>(this TControl ctrl, Action<TControl> action)
			   where TControl : ISynchronizeInvoke
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));

			if (ctrl.InvokeRequired)
			{
				ctrl.Invoke(action, new object[] { ctrl }); return;
			}
			else
			{
				action(ctrl); return;
			}
		}
	}
}
