using System;
using System.IO;
using System.Net;
using System.Security;

namespace Utilities.Web;

/// <summary>
///     einige Funktionen um bei einem FTP Server Directories anzulegen und Dateien hoch zu laden
/// </summary>
public static class FtpUtils
{
    #region Public Members

    /// <summary>
    ///     legt ein neues Verzeichnis (directory) ggf auch recursive auf einem FTP Server an
    /// </summary>
    /// <exception cref="ArgumentNullException">wenn wichtige Angaben fehlen</exception>
    /// <exception cref="ArgumentOutOfRangeException">was eigentlich nicht soll ... Syntax Error</exception>
    /// <exception cref="ProtocolViolationException">
    ///     da kann auch geraten werden, dass das Verzeichnis schon existiert daher
    ///     sollte der Exception nur dann weiter geworfen werden, wenn unsicher ist, ob das Verzeichnis schon existiert
    /// </exception>
    /// <exception cref="NotSupportedException">Möglicherweise wird keine Verbindung mehr beibehalten?</exception>
    /// <exception cref="WebException">Alles andere Misslingen im Zuge der FTP Anfrage</exception>
    /// <param name="folder">ein neues Directory bzw wenn recurse enabled ist ggf auch mehrere anzulegen</param>
    /// <param name="credentials">die FTP Credentials wie Username und Passwort</param>
    public static void CreateFtpDirectory(string folder, ICredentials credentials)
    {
        // Whitespace is rejected too, since it cannot form a valid FTP URI.
        if (string.IsNullOrWhiteSpace(folder))
        {
            throw new ArgumentNullException("folder");
        }

        // A non-FTP URI is silently ignored instead of throwing.
        if (WebRequest.Create(new Uri(folder)) is not FtpWebRequest request)
        {
            return;
        }

        // MKD creates just one level; the parent must exist, which is why the recursive variant
        // walks the path from the top.
        request.Method = "MKD";
        request.Credentials = credentials;

        // The response is only needed to send the request and surface server errors as exceptions.
        using (request.GetResponse())
            // ich nehm den Response ned her, addio
        {
        }
    }

    /// <summary>
    ///     legt rekursiv alle nicht existierenden Verzeichnisse im Pfad des Uri an
    /// </summary>
    /// <exception cref="ArgumentNullException">wenn wichtige Angaben fehlen</exception>
    /// <exception cref="WebException">Alles andere Misslingen im Zuge der FTP Anfrage</exception>
    /// <param name="uri">ein Pfad in dem Directories angelegt werden sollen</param>
    /// <param name="credentials">Die FTP Credentials</param>
    /// <param name="uriContainsFilename">
    ///     wenn das der Fall ist, so wird auch der "Letzte" Pfad des URLs angelegt
    /// </param>
    public static void CreateFtpDirectoryRecursive(Uri uri, ICredentials credentials, bool uriContainsFilename)
    {
        if (uri == null)
        {
            throw new ArgumentNullException("uri");
        }

        // https://stackoverflow.com/questions/14922173/uri-localpath-ignores-last-folder-in-path-without-trailing-slash
        // https://stackoverflow.com/questions/188892/what-is-the-correct-way-to-represent-a-directory-on-a-url
        // warum verdammt hört Uri beim letzten / auf und definiert gleich eine Datei
        var path = uri.AbsolutePath;
        // Cuts off the last segment, e.g. "/a/b/file.txt" becomes "/a/b" so only a and b are
        // created.
        if (uriContainsFilename)
        {
            var index = path.LastIndexOf("/", StringComparison.Ordinal);
            if (index != -1)
            {
                path = path.Substring(0, index);
            }
        }

        // The path starts with "/", so element 0 is empty and the loop starts at 1.
        var folders = path.Split('/');
        // The user info of the uri is dropped; only the host and port are kept.
        path = "ftp://" + uri.Authority;
        for (int i = 1; i < folders.Length; i++)
        {
            path = path + "/" + folders[i];
            try
            {
                CreateFtpDirectory(path, credentials);
            }
            catch (WebException e) when (i < folders.Length - 1 &&
                                         e.Response is FtpWebResponse { StatusCode: FtpStatusCode.ActionNotTakenFileUnavailable })
            {
                // parent folder exists already, continue with the next level
            }
        }
    }

    /// <summary>
    ///     prüft ob ein Pfad auf einem Ftp Server existiert und liefert ggf die letzte Modifikation desselben
    /// </summary>
    /// <exception cref="ArgumentNullException">wenn wichtige Angaben fehlen</exception>
    /// <exception cref="SecurityException">wenn wir keine Rechte haben</exception>
    /// <exception cref="NotSupportedException"><see cref="WebRequest" /></exception>
    /// <exception cref="WebException">Alles andere Misslingen der FTP Anfrage</exception>
    /// <param name="uri"></param>
    /// <param name="lastModified">wenn der Pfad existiert, so ist hier das Datum der letzten Modifikation wenn das unterstützt wird</param>
    /// <param name="credentials">die FTP Credentials</param>
    /// <returns>ob man die Datei erreichen konnte...</returns>
    public static bool FtpFileExists(Uri uri, out DateTime lastModified, ICredentials credentials)
    {
        // Stays at DateTime's default value when the path cannot be reached.
        lastModified = new DateTime();
        try
        {
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = credentials;
            // MDTM only reports a modification time for files, so for a folder this usually
            // returns false.
            request.Method = "MDTM";
            using (var resp = (FtpWebResponse)request.GetResponse())
            {
                lastModified = resp.LastModified;
            }

            return true;
        }
        catch (Exception e) when (e is NotSupportedException or ArgumentNullException or SecurityException
                                      or InvalidOperationException or WebException)
        {
            // Every listed failure, including lack of rights or a wrong URI, reads as "not found".
            return false;
        }
    }

    /// <summary>
    ///     läd eine Datei auf den Server per STOR Methode hoch
    /// </summary>
    /// <exception cref="ArgumentNullException">wenn wichtige Angaben fehlen</exception>
    /// <exception cref="SecurityException">wenn wir keine Rechte haben</exception>
    /// <exception cref="NotSupportedException"><see cref="WebRequest" /></exception>
    /// <exception cref="WebException">Normales Misslingen aller FTP Operationen</exception>
    /// <exception cref="IOException">kein Zugriff auf Remote Path</exception>
    /// <param name="remotePath">ein Uri im /User/Default Format</param>
    /// <param name="localPath">der lokale Pfad</param>
    /// <param name="credentials">die FTP Credentials</param>
    public static void FileUpload(Uri remotePath, string localPath, ICredentials credentials)
    {
        var request = (FtpWebRequest)WebRequest.Create(remotePath);
        request.Credentials = credentials;
        request.Method = "STOR";
        // Binary mode so the bytes arrive unchanged, without line ending conversion.
        request.UseBinary = true;

        using (var localFile = new FileStream(localPath, FileMode.Open, FileAccess.Read))
        {
            using (var requestStream = request.GetRequestStream())
            {
                var bytesReadCount = 0;
                var byteBuffer = new byte[1024];
                // Copies in 1 KB blocks until Read returns 0 at the end of the file.
                while ((bytesReadCount = localFile.Read(byteBuffer, 0, byteBuffer.Length)) > 0)
                {
                    requestStream.Write(byteBuffer, 0, bytesReadCount);
                }
            }
        }

        // The upload only takes effect with this response; errors from the server appear here as a
        // WebException.
        using (request.GetResponse())
            // nothing to fancy?
        {
        }
    }

    #endregion
}
