/*
 * Wraps common file-system calls so that expected failures turn into a false result and a message
 * instead of an exception, and gives starting documents and folders through the Windows shell the
 * same shape. Each Safe operation has three overloads. The one taking an Action<string, Exception>
 * does the work. The out-string one routes that callback into the log at a chosen severity and
 * hands the message back, and the shortest one discards the message. The Is...Exception extension
 * methods list the exception types treated as expected for one kind of call and serve as catch
 * filters, so any other exception still propagates. String helpers at the end normalize names,
 * quotes and trailing separators, and blank input gives an empty string.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using LumenWorks.Framework.IO.Csv;
using Newtonsoft.Json;
using Utilities.Collections;
using Utilities.IO.Logging;

namespace Utilities.IO;

public static class FileUtils
{
    /// <summary>
    /// Argument, path-length, access and unsupported-path errors count whatever operations holds.
    /// DirectoryNotFoundException and IOException count only when HasAnyFlags matches the file or
    /// directory groups, and SecurityException only with WriteFile. For example, an IOException
    /// with operations outside those groups returns false.
    /// </summary>
    public static bool IsIOExeption(this Exception e, FileSystemOperations operations)
    {
        if (e is ArgumentNullException or ArgumentException) {
            return true;
        }

        if (e is PathTooLongException) {
            return true;
        }

        if (e is UnauthorizedAccessException) {
            return true;
        }

        if (e is NotSupportedException) {
            return true;
        }

        if (operations.HasAnyFlags(FileSystemOperations.AllFileOperations) ||
            operations.HasAnyFlags(FileSystemOperations.AllDirectoryOperations)) {
            if (e is DirectoryNotFoundException) {
                return true;
            }

            if (e is IOException) {
                return true;
            }
        }

        if (operations.HasAnyFlags(FileSystemOperations.AllFileOperations) && e is FileNotFoundException) {
            return true;
        }

        if (operations.HasAnyFlags(FileSystemOperations.WriteFile) && e is SecurityException) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A null directoryName throws before any shell call, and failures are shown through
    /// UserQueryUtils.StdDisplayMessage.
    /// </summary>
    public static bool OpenDirectoryInExplorer(string directoryName)
    {
        if (directoryName == null) {
            throw new ArgumentNullException(nameof(directoryName));
        }

        return OpenDirectoryInExplorer(directoryName, (DisplayMessageCallback)UserQueryUtils.StdDisplayMessage);
    }

    /// <summary>
    /// Starting a directory path with UseShellExecute and the "open" verb lets the shell open the
    /// folder itself. Only start failures matched by IsStartProcessException are reported, through
    /// a showMsg that may be null, and become false; other exceptions propagate.
    /// </summary>
    public static bool OpenDirectoryInExplorer(string directoryName, DisplayMessageCallback showMsg)
    {
        if (directoryName == null) {
            throw new ArgumentNullException(nameof(directoryName));
        }

        try {
            using Process p = new();
            p.StartInfo.FileName = directoryName;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Verb = "open";
            p.Start();
        }
        catch (Exception e) when (e.IsStartProcessException()) {
            showMsg?.Invoke(new UserQueryInfos(string.Format(CultureInfo.CurrentCulture, "Fehler beim Öffnen des Ausgabeverzeichnisses:\n\n{0}\n\n{1}", directoryName, e.Message),
                ForceParameterNames.Value, "Verzeichnis anzeigen", UserQueryKind.Error));
            return false;
        }

        return true;
    }

    /// <summary>
    /// The verb is passed through unchanged, so "print" asks the file's default program to print it
    /// instead of showing it.
    /// </summary>
    public static bool OpenDocument(string fileName, string verb = "open")
    {
        if (fileName == null) {
            throw new ArgumentNullException(nameof(fileName));
        }

        return OpenDocument(fileName, (DisplayMessageCallback)UserQueryUtils.StdDisplayMessage, verb);
    }

    public static bool OpenDocument(string fileName, DisplayMessageCallback showMsg, string verb = "open")
    {
        if (fileName == null) {
            throw new ArgumentNullException(nameof(fileName));
        }

        // A null verb falls back to "open", both for starting the file and for choosing the error
        // title.
        verb ??= "open";

        try {
            using Process p = new();
            p.StartInfo.FileName = fileName;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Verb = verb;
            p.Start();
        }
        catch (Exception e) when (e.IsStartProcessException()) {
            // The title checks the lowercased verb, so "Print" or "PRINT" gets the print title and
            // every other verb gets the display title.
            showMsg?.Invoke(new UserQueryInfos(string.Format(CultureInfo.CurrentCulture,
                "Fehler beim Öffnen der Datei mit dem Standardprogramm:\n\n{0}\n\n{1}", fileName, e.Message), icon: UserQueryKind.Error) {
                Title = verb.ToLower() == "print" ? "Datei mit dem Standardprogramm drucken" : "Datei mit dem Standardprogramm anzeigen"
            });
            return false;
        }

        return true;
    }

    /// <summary>
    /// InvalidOperationException, PlatformNotSupportedException and Win32Exception always count.
    /// Win32Exception is what Process.Start raises when the shell cannot run the target.
    /// ObjectDisposedException counts only when the caller asks for it.
    /// </summary>
    public static bool IsStartProcessException(this Exception e, bool includeObjectDisposedException = false)
    {
        if (e is InvalidOperationException or PlatformNotSupportedException or Win32Exception) {
            return true;
        }

        return includeObjectDisposedException && e is ObjectDisposedException;
    }

    /// <summary>
    /// One logger, named after the declaring type, is shared by all the logging overloads below.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

    /// <summary>
    /// Returns only the created folder's name, not the full path, so callers must combine it with
    /// BasePath again. Any failure is logged with both arguments and then rethrown unchanged.
    /// </summary>
    public static string CreateUniqueDirectory(string BasePath, string FolderName)
    {
        try {
            string sCounter = "";

            // check directory until its not exists
            int iCounter = 0;
            // Probes FolderName, then FolderName-1, FolderName-2 and so on. With "Out" and "Out-1"
            // present, the loop stops at iCounter 2 and creates "Out-2".
            while (Directory.Exists(Path.Combine(BasePath, FolderName + sCounter))) {
                iCounter++;
                sCounter = "-" + iCounter.ToString(CultureInfo.InvariantCulture);
            }

            // create directory
            Directory.CreateDirectory(Path.Combine(BasePath, FolderName + sCounter));

            // return created directory
            return FolderName + sCounter;
        }
        catch (Exception e) {
            log.Error(string.Format(CultureInfo.InvariantCulture, "CreateUniqueDirectory('{0}', '{1}')", BasePath, FolderName));
            log.Error(e.Message, e);
            throw;
        }
    }

    /// <summary>
    /// Lists the exception types expected from File.Copy. SafeCopy and SafeMove use it as their
    /// catch filter.
    /// </summary>
    public static bool IsCopyFileException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or FileNotFoundException or NotSupportedException or UnauthorizedAccessException or IOException;
    }

    /// <summary>
    /// The shortest overloads drop the message and log copy and move failures at Error by default.
    /// </summary>
    public static bool SafeCopy(string source, string dest, bool overwrite, LogSeverity severity = LogSeverity.Error)
    {
        return SafeCopy(source, dest, overwrite, out _, severity);
    }

    /// <summary>
    /// A lambda cannot capture an out parameter, so the callback writes to the local innerErrorMsg
    /// and the finally block copies it into errorMsg. On success errorMsg stays empty and nothing
    /// is logged.
    /// </summary>
    public static bool SafeCopy(string source, string dest, bool overwrite, out string errorMsg, LogSeverity severity = LogSeverity.Error)
    {
        errorMsg = string.Empty;
        string innerErrorMsg = string.Empty;
        try {
            return SafeCopy(source, dest, overwrite, (msg, e) => {
                                                           innerErrorMsg = msg;
                                                           LogSeverityUtils.WriteLog(log, msg, severity, e);
                                                       });
        }
        finally {
            errorMsg = innerErrorMsg;
        }
    }

    /// <summary>
    /// Blank paths are reported with an ArgumentNullException that is created, not thrown. With
    /// overwrite false, an existing destination makes File.Copy throw an IOException, which yields
    /// false. Copy failures outside IsCopyFileException still propagate.
    /// </summary>
    public static bool SafeCopy(string sourceFileName, string destFileName, bool overwrite, Action<string, Exception> onError)
    {
        // A null callback becomes a no-op, so the checks below can invoke it without testing it.
        onError ??= (_, _) => { };

        if (string.IsNullOrWhiteSpace(sourceFileName)) {
            onError.Invoke("could not copy file: no source file provided", new ArgumentNullException(nameof(sourceFileName)));
            return false;
        }

        if (string.IsNullOrWhiteSpace(destFileName)) {
            onError.Invoke("could not copy file: no destination file provided", new ArgumentNullException(nameof(destFileName)));
            return false;
        }

        try {
            File.Copy(sourceFileName, destFileName, overwrite);
            return true;
        }
        catch (Exception e) when (e.IsCopyFileException()) {
            onError.Invoke(string.Format(CultureInfo.CurrentCulture, "could not copy file {0} to {1}: {2}", sourceFileName, destFileName, e.Message), e);
            return false;
        }
    }

    /// <summary>
    /// Lists the exception types expected from Directory.CreateDirectory. SafeCreateDirectory uses
    /// it as its catch filter.
    /// </summary>
    public static bool IsCreateDirectoryException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or IOException or NotSupportedException or UnauthorizedAccessException;
    }

    public static bool SafeCreateDirectory(string path, LogSeverity severity = LogSeverity.Error)
    {
        return SafeCreateDirectory(path, out _, severity);
    }

    /// <summary>
    /// Captures the message through a local for the same reason as the SafeCopy overload, and logs
    /// each reported failure at the given severity.
    /// </summary>
    public static bool SafeCreateDirectory(string path, out string errorMsg, LogSeverity severity = LogSeverity.Error)
    {
        errorMsg = string.Empty;
        string innerErrorMsg = string.Empty;
        try {
            return SafeCreateDirectory(path, (msg, e) => {
                                                 innerErrorMsg = msg;
                                                 LogSeverityUtils.WriteLog(log, msg, severity, e);
                                             });
        }
        finally {
            errorMsg = innerErrorMsg;
        }
    }

    /// <summary>
    /// An existing directory returns true at once without calling onError. Otherwise
    /// Directory.CreateDirectory decides, and only failures matched by IsCreateDirectoryException
    /// become false.
    /// </summary>
    public static bool SafeCreateDirectory(string path, Action<string, Exception> onError)
    {
        onError ??= (_, _) => { };

        if (string.IsNullOrWhiteSpace(path)) {
            onError.Invoke("could not create directory: no path provided", new ArgumentNullException(nameof(path)));
            return false;
        }

        if (Directory.Exists(path)) {
            return true;
        }

        try {
            Directory.CreateDirectory(path);
            return true;
        }
        catch (Exception e) when (e.IsCreateDirectoryException()) {
            onError.Invoke(string.Format(CultureInfo.CurrentCulture, "could not create directory: {0}: {1}", path, e.Message), e);
            return false;
        }
    }

    public static bool IsDeleteFileException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or IOException or UnauthorizedAccessException or NotSupportedException;
    }

    public static bool SafeDelete(string fileName, LogSeverity severity = LogSeverity.Warning)
    {
        return SafeDelete(fileName, out _, severity);
    }

    /// <summary>
    /// Unlike the callback overload, a missing file is a failure here: it returns false with a
    /// message but no exception object. The default severity is Warning, lower than the Error used
    /// for copy and move.
    /// </summary>
    public static bool SafeDelete(string fileName, out string errorMsg, LogSeverity severity = LogSeverity.Warning)
    {
        errorMsg = string.Empty;
        Exception? exception = null;
        try {
            if (string.IsNullOrWhiteSpace(fileName)) {
                errorMsg = "could not delete file: file name is null or empty";
                exception = new ArgumentException(errorMsg);
                return false;
            }

            try {
                if (File.Exists(fileName) == false) {
                    errorMsg = "could not delete " + fileName + ": file does not exist";
                    return false;
                }

                File.Delete(fileName);
                return true;
            }
            catch (Exception e) when (e.IsDeleteFileException()) {
                errorMsg = "could not delete " + fileName + ": " + e.Message;
                exception = e;
                return false;
            }
        }
        finally {
            // Every failure path sets errorMsg and a successful delete leaves it empty, so the
            // finally block logs exactly once after any failed return and never on success.
            if (!string.IsNullOrWhiteSpace(errorMsg)) {
                LogSeverityUtils.WriteLog(log, errorMsg, severity, exception);
            }
        }
    }

    /// <summary>
    /// No existence check happens here, and File.Delete does not throw for a file that is missing,
    /// so a nonexistent path returns true.
    /// </summary>
    public static bool SafeDelete(string path, Action<string, Exception> onError)
    {
        onError ??= (_, _) => { };

        if (string.IsNullOrWhiteSpace(path)) {
            onError.Invoke("could not create delete file: no path provided", new ArgumentNullException(nameof(path)));
            return false;
        }

        try {
            File.Delete(path);
            return true;
        }
        catch (Exception e) when (e.IsDeleteFileException()) {
            onError.Invoke(string.Format(CultureInfo.CurrentCulture, "could not create delete file {0}: {1}", path, e.Message), e);
            return false;
        }
    }

    public static bool IsMoveFileException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or FileNotFoundException or DirectoryNotFoundException
            or IOException or UnauthorizedAccessException or NotSupportedException;
    }

    public static bool SafeMove(string source, string dest, bool overwrite, LogSeverity severity = LogSeverity.Error)
    {
        return SafeMove(source, dest, overwrite, out _, severity);
    }

    /// <summary>
    /// Same capture-and-log pattern as the SafeCopy overload with an out message.
    /// </summary>
    public static bool SafeMove(string source, string dest, bool overwrite, out string errorMsg, LogSeverity severity = LogSeverity.Error)
    {
        errorMsg = string.Empty;
        string innerErrorMsg = string.Empty;
        try {
            return SafeMove(source, dest, overwrite, (msg, e) => {
                                                         innerErrorMsg = msg;
                                                         LogSeverityUtils.WriteLog(log, msg, severity, e);
                                                     });
        }
        finally {
            errorMsg = innerErrorMsg;
        }
    }

    /// <summary>
    /// The move is a copy followed by deleting the source, not File.Move. If the copy succeeds but
    /// the delete fails, both files remain and the method returns false with a delete message.
    /// </summary>
    public static bool SafeMove(string sourceFileName, string destFileName, bool overwrite, Action<string, Exception> onError)
    {
        onError ??= (_, _) => { };

        if (string.IsNullOrWhiteSpace(sourceFileName)) {
            onError.Invoke("could not move file: no source file provided", new ArgumentNullException(nameof(sourceFileName)));
            return false;
        }

        if (string.IsNullOrWhiteSpace(destFileName)) {
            onError.Invoke("could not move file: no destination file provided", new ArgumentNullException(nameof(destFileName)));
            return false;
        }

        try {
            // Copy failures are reported with copy wording and leave the source untouched.
            File.Copy(sourceFileName, destFileName, overwrite);
        }
        catch (Exception e) when (e.IsCopyFileException()) {
            onError.Invoke(string.Format(CultureInfo.CurrentCulture, "could not copy file {0} to {1}: {2}", sourceFileName, destFileName, e.Message), e);
            return false;
        }

        try {
            File.Delete(sourceFileName);
            return true;
        }
        catch (Exception e) when (e.IsDeleteFileException()) {
            onError.Invoke(string.Format(CultureInfo.CurrentCulture, "could not delete source file {0}: {1}", sourceFileName, e.Message), e);
            return false;
        }
    }

    public static string GetValidFileName(string name)
    {
        return GetValidFileName(name, '_');
    }

    /// <summary>
    /// Trims first, then replaces each invalid file-name character and each space. With the default
    /// '_', " my file?.txt " becomes "my_file_.txt". Separators count as invalid, so a whole path
    /// collapses into one name.
    /// </summary>
    public static string GetValidFileName(string name, char replaceWith)
    {
        if (string.IsNullOrWhiteSpace(name)) {
            return string.Empty;
        }

        name = name.Trim();
        foreach (char invalidChar in Path.GetInvalidFileNameChars()) {
            name = name.Replace(invalidChar, replaceWith);
        }

        name = name.Replace(' ', replaceWith);
        return name;
    }

    public static string GetValidDirectoryName(string name)
    {
        return GetValidDirectoryName(name, '_');
    }

    /// <summary>
    /// Uses the invalid path characters instead, so separators, colons and inner spaces are kept;
    /// only the ends are trimmed.
    /// </summary>
    public static string GetValidDirectoryName(string name, char replaceWith)
    {
        if (string.IsNullOrWhiteSpace(name)) {
            return string.Empty;
        }

        name = name.Trim();
        foreach (char invalidChar in Path.GetInvalidPathChars()) {
            name = name.Replace(invalidChar, replaceWith);
        }

        return name;
    }

    /// <summary>
    /// Only the first line is read for a value: it is trimmed and its first run of digits parsed.
    /// "Version 12 of 30" gives 12, and "-5" gives 5 because the sign is not matched. A run beyond
    /// int range, such as "99999999999", fails TryParse and gives None, as do a missing file, an
    /// empty file, a line without digits and the read errors listed in IsReadAllLinesException.
    /// </summary>
    public static Optional.Option<int> ReadFirstInteger(string fileName, Encoding encoding)
    {
        try {
            if (!File.Exists(fileName)) {
                return Optional.None.Value;
            }

            string[] lines = File.ReadAllLines(fileName, encoding);
            if (lines == null || lines.Length == 0) {
                return Optional.None.Value;
            }

            Match m = Regex.Match(lines[0].Trim(), @"\d+");
            if (!m.Success) {
                return Optional.None.Value;
            }

            if (int.TryParse(m.Value, out int i)) {
                return i;
            }

            return Optional.None.Value;
        }
        catch (Exception e) when (e.IsReadAllLinesException() || e is RegexMatchTimeoutException) {
            return Optional.None.Value;
        }
    }

    /// <summary>
    /// This list and the next three are identical. They cover File.ReadAllLines, ReadAllText,
    /// WriteAllLines and WriteAllText for use as catch filters.
    /// </summary>
    public static bool IsReadAllLinesException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or FileNotFoundException or IOException or UnauthorizedAccessException or NotSupportedException or SecurityException;
    }

    public static bool IsReadAllTextException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or FileNotFoundException or IOException or UnauthorizedAccessException or NotSupportedException or SecurityException;
    }

    public static bool IsWriteAllLinesException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or FileNotFoundException or IOException or UnauthorizedAccessException or NotSupportedException or SecurityException;
    }

    public static bool IsWriteAllTextException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or PathTooLongException or DirectoryNotFoundException
            or FileNotFoundException or IOException or UnauthorizedAccessException or NotSupportedException or SecurityException;
    }

    /// <summary>
    /// Holds only argument, access, length and format errors, because File.GetLastWriteTime reports
    /// a missing file through its return value rather than an exception.
    /// </summary>
    public static bool IsGetLastWriteTimeException(this Exception e)
    {
        return e is ArgumentNullException or ArgumentException or UnauthorizedAccessException or PathTooLongException or NotSupportedException;
    }

    /// <summary>
    /// Strips every leading and trailing space or quote character in any mix, then any other
    /// surrounding whitespace, so ` "C:\a b" ` becomes `C:\a b`.
    /// </summary>
    public static string RemoveQuotes(this string filename, char quoteCharacter = '"')
    {
        return string.IsNullOrWhiteSpace(filename) ? string.Empty : filename.Trim(' ', quoteCharacter).Trim();
    }

    /// <summary>
    /// Removing quotes first keeps an already quoted name from being doubled: both x and "x" become
    /// "x".
    /// </summary>
    public static string AddQuotes(this string filename, char quoteCharacter = '"')
    {
        return string.IsNullOrWhiteSpace(filename) ? string.Empty : string.Format(CultureInfo.InvariantCulture, "{0}{1}{0}", quoteCharacter, filename.RemoveQuotes(quoteCharacter));
    }

    /// <summary>
    /// Trims, then appends a backslash only when the last character is not one. Blank input gives
    /// an empty string rather than a lone backslash.
    /// </summary>
    public static string AddTrailingBackslash(this string path)
    {
        if (string.IsNullOrWhiteSpace(path)) {
            return string.Empty;
        }

        path = path.Trim();
        return path[path.Length - 1] != '\\' ? path + "\\" : path;
    }

    /// <summary>
    /// Removes a single trailing backslash, so "C:\dir\\" becomes "C:\dir\" and "C:\" becomes "C:".
    /// </summary>
    public static string RemoveTrailingBackslash(this string path)
    {
        if (string.IsNullOrWhiteSpace(path)) {
            return string.Empty;
        }

        path = path.Trim();
        return path[path.Length - 1] == '\\' ? path.Substring(0, path.Length - 1) : path;
    }

    /// <summary>
    /// Follows the same rules as the backslash pair, with forward slashes.
    /// </summary>
    public static string AddTrailingSlash(this string path)
    {
        if (string.IsNullOrWhiteSpace(path)) {
            return string.Empty;
        }

        path = path.Trim();
        return path[path.Length - 1] != '/' ? path + "/" : path;
    }

    public static string RemoveTrailingSlash(this string path)
    {
        if (string.IsNullOrWhiteSpace(path)) {
            return string.Empty;
        }

        path = path.Trim();
        return path[path.Length - 1] == '/' ? path.Substring(0, path.Length - 1) : path;
    }
}
