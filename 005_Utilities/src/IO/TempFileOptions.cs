/*
 * Produces file paths for temporary files from a directory, base name, extension and a naming
 * mode, and can have the file created at the chosen path. TempFile.Create passes its createFile
 * action and options into GetNextFileName. When no options are given, it uses a fresh instance.
 * The counter is per instance, so reusing one options object keeps numbering on across calls.
 */
using System;
using System.Globalization;
using System.IO;

namespace Utilities.IO
{
    public record TempFileOptions
    {
        private int counter;

        public TempFileOptions(string Directory = "", string BaseFileName = "", string Extension = "", bool UseRandomFileName = false)
        {
            this.Directory = Directory;
            this.BaseFileName = BaseFileName;
            this.Extension = Extension;
            this.UseRandomFileName = UseRandomFileName;
        }

        public string Directory { get; init; }

        public string BaseFileName { get; init; }

        public string Extension { get; init; }

        public bool UseRandomFileName { get; init; }

        /// <summary>
        /// Gets the next file name according to this options
        /// </summary>
        /// <param name="createFile">action that creates the file at the chosen path; may be null</param>
        /// <returns>full path</returns>
        public string GetNextFileName(Action<string> createFile)
        {
            // With no directory, base name, extension or create action, Path.GetTempFileName picks
            // the path. That call also creates an empty file there.
            if (string.IsNullOrEmpty(Directory) && string.IsNullOrEmpty(BaseFileName) && string.IsNullOrEmpty(Extension) && createFile is null)
                return Path.GetTempFileName();

            var directory = (Directory ?? string.Empty).Trim();
            // A blank or whitespace directory falls back to the system temp path, and a blank base
            // name falls back to "tmp".
            directory = string.IsNullOrEmpty(directory) ? Path.GetTempPath() : directory;
            var baseName = (BaseFileName ?? string.Empty).Trim();
            baseName = string.IsNullOrEmpty(baseName) ? "tmp" : baseName;
            string extension = (Extension ?? string.Empty).Trim();
            // A missing leading dot is added, so "txt" becomes ".txt"; an empty extension stays
            // empty.
            if (!string.IsNullOrEmpty(extension) && !extension.StartsWith(".", StringComparison.Ordinal))
                extension = "." + extension;

            return GetNextFileName(directory, baseName, extension, createFile);
        }

        private string GetNextFileName(string directory, string baseName, string extension, Action<string> createFile)
        {
            string fileName;
            // The loop draws candidate names until one does not exist on disk. The chosen name is
            // only created when createFile is given; otherwise just the path is returned.
            do
            {
                if (UseRandomFileName)
                {
                    // The random name's own extension is dropped, so only the configured extension
                    // follows the base name.
                    fileName = Path.Combine(directory, baseName + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + extension);
                }
                else
                {
                    // The counter is incremented before use, so the first name of a fresh instance
                    // is e.g. tmp1.txt. If that exists, tmp2.txt is tried next.
                    counter++;
                    fileName = Path.Combine(directory, baseName + counter.ToString(CultureInfo.InvariantCulture) + extension);
                }
            } while (File.Exists(fileName)); // find not already existing

            if (createFile != null)
                createFile(fileName);

            return fileName;
        }
    }
}
