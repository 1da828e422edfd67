/*
 * Joins path parts while skipping empty pieces and treating a bare drive letter as a root, and
 * finds the first unused numbered file name in a directory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Utilities.Collections;

namespace Utilities.IO;

public static class PathUtils
{
    public static string ApplicationDirectory => System.Windows.Forms.Application.StartupPath;

    public static string Combine(params string[] parts)
    {
        if (parts == null) {
            return string.Empty;
        }

        // Null and empty parts are filtered out before counting, so parts that are all empty give
        // an empty string.
        parts = parts.WhereNotNullOrEmpty(true).ToArray();

        switch (parts.Length) {
            case 0: return string.Empty;
            default: {
                string acc = parts[0];
                // Path.Combine("C:", "dir") yields the drive-relative "C:dir", so a backslash is
                // appended first to get "C:\dir".
                if (acc.EndsWith(":", StringComparison.Ordinal)) {
                    acc += "\\";
                }
                if (parts.Length == 1) {
                    return acc;
                }
                for (int i = 1; i < parts.Length; i++) {
                    acc = Path.Combine(acc, parts[i]);
                }
                return acc;
            }
        }
    }

    /// <summary>
    /// Numbering starts at 1 and the extension must carry its dot: "log" and ".txt" try log1.txt,
    /// log2.txt and so on, taking the first that does not exist. createFile always receives the
    /// full path, whatever returnFullFileName says.
    /// </summary>
    public static string GetNextFileName(string directory, string baseName, string extension, bool returnFullFileName = true, Action<string>? createFile = null)
    {
        int i = 0;
        string filename;
        string shortName;
        do {
            i++;
            shortName = baseName + i.ToString(CultureInfo.InvariantCulture) + extension;
            filename = Path.Combine(directory, shortName);
        } while (File.Exists(filename));
        if (createFile != null) {
            createFile(filename);
        }
        return returnFullFileName ? filename : shortName;
    }
}
