/*
 * Holds a list of disposables and, when the list itself is disposed, disposes every element in
 * list order. Null elements are skipped with a logged warning giving their index. The list is
 * emptied afterwards only if ClearOnDispose was set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Utilities.Components
{
	public class DisposablesList<TDisposable> : List<TDisposable>, IDisposable
		where TDisposable : IDisposable
	{
		public bool ClearOnDispose { get; }
		public DisposablesList(	bool clearOnDispose)
						:base()
		{
			ClearOnDispose = clearOnDispose;
		}
		bool isDisposed = false;

		protected virtual void Dispose(bool disposing)
		{
			// A second Dispose call does nothing, so no element is disposed twice.
			if (isDisposed || !disposing)
				return;

			int i = 0;
			foreach (var item in this)
			{
				if (item != null)
					item.Dispose();
				else
					log.Warn("disposable item at pos = " + i + " was null");
				i++;
			}

			if (ClearOnDispose)
				Clear();

			isDisposed = true;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
