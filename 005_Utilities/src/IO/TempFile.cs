using log4net;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Utilities.IO
{
    /// <summary>
    /// Provides a temporary file which will be deleted automatically after this object's disposal
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public class TempFile : IDisposable
    {
        /// <summary>
        /// Holds a file path and deletes that file on Dispose unless KeepFile is set; failures to
        /// delete are only logged.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private bool isDisposed;

        /// <summary>
        /// Gets the temporary file name
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [keep the temporary file]. False will cause deletion of file on Disposed.
        /// </summary>
        public bool KeepFile { get; set; }

        /// <summary>
        /// Prevents a default instance of the <see cref="TempFile"/> class from being created.
        /// </summary>
        /// <param name="fileName">the temporary file's name</param>
        /// <param name="keepFile">if set to <c>true</c> the <paramref name="fileName"/> will not be deleted on <see cref="Dispose"/></param>
        private TempFile(string fileName, bool keepFile)
        {
            FileName = fileName;
            KeepFile = keepFile;
        }

        /// <summary>
        /// Creates a temporary file with the specified <paramref name="fileName"/> using the create file action
        /// </summary>
        /// <param name="fileName">the new file's name</param>
        /// <param name="createFile">the create file action</param>
        /// <param name="keepFile">if set to <c>true</c> the temporary file won't be deleted in the end</param>
        /// <returns>a temporary file</returns>
        public static TempFile Create(string fileName, Action<string> createFile, bool keepFile = false)
        {
            // The action runs before the object exists, so if it throws, no TempFile is returned
            // and nothing will delete the file.
            if (string.IsNullOrWhiteSpace(fileName)) throw new ArgumentException("fileName is null or whitespace", nameof(fileName));
            if (createFile is null) throw new ArgumentNullException(nameof(createFile));

            createFile(fileName);

            return new TempFile(fileName, keepFile);
        }

        /// <summary>
        /// Creates an empty temporary file with the specified <paramref name="fileName"/>
        /// </summary>
        /// <param name="fileName">the new file's name</param>
        /// <param name="keepFile">if set to <c>true</c> the temporary file won't be deleted in the end</param>
        /// <returns>a temporary file</returns>
        public static TempFile Create(string fileName, bool keepFile = false) => Create(fileName, _fileName => File.WriteAllBytes(_fileName, new byte[0]), keepFile);

        /// <summary>
        /// Creates a temporary text file with the specified <paramref name="fileName"/>
        /// </summary>
        public static TempFile CreateText(string fileName, string text, Encoding encoding, bool keepFile = false)
            => Create(fileName, _fileName => File.WriteAllText(_fileName, text, encoding), keepFile);

        /// <summary>
        /// The name comes from the options; the createFile action may be null and then no file is
        /// made, except through the GetTempFileName path.
        /// </summary>
        public static TempFile Create(Action<string> createFile, bool keepFile = false, TempFileOptions options = null)
        {
            if (options is null)
                options = new TempFileOptions();
            var fileName = options.GetNextFileName(createFile);

            return new TempFile(fileName, keepFile);
        }

        /// <summary>
        /// Creates an empty file of zero bytes.
        /// </summary>
        public static TempFile Create(bool keepFile = false, TempFileOptions options = null)
            => Create(fileName => File.WriteAllBytes(fileName, new byte[0]), keepFile, options);

        public static TempFile CreateText(string text, Encoding encoding, bool keepFile = false, TempFileOptions options = null)
            => Create(fileName => File.WriteAllText(fileName, text, encoding), keepFile, options);

        /// <summary>
        /// Takes ownership of an existing file without creating it, so Dispose will delete it
        /// unless keepFile is true.
        /// </summary>
        public static TempFile Register(string fileName, bool keepFile = false) => new TempFile(fileName, keepFile);

        protected virtual void Dispose(bool disposing)
        {
            // No finalizer is declared, so cleanup happens only through an explicit Dispose call,
            // and at most once.
            if (isDisposed || !disposing)
                return;

            if (!KeepFile)
            {
                // Deletion errors are logged and swallowed so that Dispose never throws.
                try
                {
                    if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
                    {
                        FileUtils.SafeDelete(FileName, (msg, e) => log.Warn(string.Format(CultureInfo.InvariantCulture, "could not delete temp file {0}: {1}", FileName, msg), e));
                    }
                }
                catch (Exception ex)
                {
                    log.Warn(string.Format(CultureInfo.InvariantCulture, "could not delete temp file {0}: {1}", FileName, ex.Message), ex);
                }
            }

            // Set even when deletion failed, so the delete is not tried again.
            isDisposed = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
