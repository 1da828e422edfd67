/*
 * Base for exporters that write an export source to a stream in a fixed sequence. Export calls
 * ExportStart, then one ExportHeader per column, then ExportCell for each column of each row, then
 * ExportEnd. Subclasses supply those steps and may override the header and row loops. Disposing
 * flushes the stream but does not close it.
 */
using System;
using System.IO;
using System.Text;

using log4net;

namespace Utilities.Data
{
	public abstract class TabularExportBase : IDisposable
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private bool isDisposed;
		public ITabularExportSource Data { get; }

		public Encoding Encoding { get; }

		public Stream OutputStream { get; }

		protected TabularExportBase(ITabularExportSource data, Stream outputStream, Encoding encoding = null) {
			Data = data;
			OutputStream = outputStream;
			// Falls back to UTF-8 when no encoding is given.
			Encoding = encoding ?? Encoding.UTF8;
		}

		protected abstract void ExportStart();

		protected virtual void ExportHeaders() {
			for (int i = 0; i < Data.ColCount; i++) {
				ExportHeader(i);
			}
		}

		protected abstract void ExportHeader(int col);

		protected virtual void ExportRows() {
			for (int i = 0; i < Data.RowCount; i++) {
				ExportRow(i);
			}
		}

		protected virtual void ExportRow(int row) {
			for (int i = 0; i < Data.ColCount; i++) {
				ExportCell(i, row);
			}
		}

		protected abstract void ExportCell(int col, int row);

		protected abstract void ExportEnd();

		public virtual void Export() {
			ExportStart();
			ExportHeaders();
			ExportRows();
			ExportEnd();
		}

		protected virtual void Dispose(bool disposing) {
			// Does nothing when called with false or after a completed run. A flush IOException is
			// logged and swallowed so that disposal completes, while other exceptions propagate
			// and leave isDisposed unset.
			if (isDisposed || !disposing) {
				return;
			}
			if (OutputStream != null) {
				try {
					OutputStream.Flush();
				}
				catch (IOException ex) {
					log.Error(ex.Message, ex);
				}
			}
			isDisposed = true;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
