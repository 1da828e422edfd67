using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

using log4net;

using Utilities.IO.Logging;

namespace Utilities.Web;

/// <summary>
///     Diverse Funktionen um Remote Files im PHP Update Format zu bearbeiten
/// </summary>
public static class WebUpdateUtils
{
    /// <summary>
    ///     holt die remote Daten von einer gegebenen URL in einen ByteStream
    /// </summary>
    /// <param name="url"></param>
    /// <param name="nvc"></param>
    /// <param name="method"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">wenn wichtige Eingaben fehlen</exception>
    /// <exception cref="WebException">bei Verbindungslosigkeit</exception>
    public static MemoryStream GetRemoteData(Uri url, NameValueCollection nvc, string method)
    {
        if (url == null)
        {
            throw new ArgumentNullException(nameof(url));
        }

        byte[] responseArray;
        try
        {
            // The callback is global for the process; it is removed again in finally so other
            // requests are no longer affected.
            ServicePointManager.ServerCertificateValidationCallback +=
                SimpleServerCertificateValidationCallback;
            // With no form values a plain GET is made, and method is then ignored.
            if (nvc == null || nvc.Count == 0)
            {
                using var webClient = new WebClient();
                responseArray = webClient.DownloadData(url);
            }
            else
            {
                using var webClient = new WebClient();
                responseArray = webClient.UploadValues(url, method, nvc);
            }
        }
        catch (Exception e)
        {
            // Every failure, including certificate rejection, is wrapped as a WebException that
            // carries the URL.
            throw new WebException("Server nicht erreichbar oder inkorrekte URL " + url.AbsoluteUri, e);
        }
        finally
        {
            ServicePointManager.ServerCertificateValidationCallback -=
                SimpleServerCertificateValidationCallback;
        }

        return new MemoryStream(responseArray);
    }

    /// <summary>
    ///     prüft das Serverzertifikat und lässt nur fehlerfreie Zertifikate zu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="certificate"></param>
    /// <param name="chain"></param>
    /// <param name="sslPolicyErrors"></param>
    /// <returns></returns>
    private static bool SimpleServerCertificateValidationCallback(object sender, X509Certificate certificate,
                                                                  X509Chain chain,
                                                                  SslPolicyErrors sslPolicyErrors)
        => sslPolicyErrors == SslPolicyErrors.None;

    /// <summary>
    ///     ruft eine Remote XML Datei ab
    /// </summary>
    /// <param name="url"></param>
    /// <param name="nvc"></param>
    /// <param name="method"></param>
    /// <exception cref="FormatException">das ist nicht wohlgeformt und wir kriegen keine Rückmeldung</exception>
    /// <exception cref="WebException">bei Verbindungslosigkeit</exception>
    /// <returns></returns>
    public static XmlDocument GetRemoteXml(Uri url, NameValueCollection nvc, string method)
    {
        using var ms = GetRemoteData(url, nvc, method);
        // No resolver and ignored DTDs, so the reply cannot cause external entities or files to be
        // loaded.
        var doc = new XmlDocument { XmlResolver = null };
        try
        {
            using var reader = new XmlTextReader(ms) { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore };
            doc.Load(reader);
            return doc;
        }
        catch
        {
            // Any parse error becomes a FormatException; the inner exception is not kept.
            throw new FormatException("Rückmeldung ist keine gültige XML-Datei");
        }
    }

    /// <summary>
    ///     ruft eine Remote XML Datei ab
    /// </summary>
    /// <param name="url"></param>
    /// <param name="remoteDirectory"></param>
    /// <param name="msg"></param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <returns></returns>
    public static XmlDocument GetRemoteXml(Uri url, string remoteDirectory, out string msg)
    {
        if (url == null)
        {
            throw new ArgumentNullException(nameof(url));
        }

        msg = string.Empty;
        try
        {
            var nvc = new NameValueCollection { { "directory", remoteDirectory } };
            // The server gets the folder as the POST field "directory".
            return GetRemoteXml(url, nvc, "POST");
        }
        catch (Exception e) when (e is FormatException or WebException)
        {
            // Failures are returned in msg together with null, so callers must check for null.
            msg = e.Message;
            return null;
        }
    }

    /// <summary>
    ///     holt die Daten des angeforderten Verzeichnisses vom Server
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="remoteSubDirectory"></param>
    /// <param name="msg">eventuell gab es hier Probleme, die aufgelaufen sind</param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <returns></returns>
    public static List<RemoteFileInfo> GetRemoteFiles(XmlDocument doc, string remoteSubDirectory, out string msg)
    {
        if (doc == null)
        {
            throw new ArgumentNullException(nameof(doc));
        }

        msg = string.Empty;

        // Errors from the server reply win: the messages are joined in msg and null is returned.
        var errors = doc.SelectSingleNode("reply/errors");
        if (errors != null && errors.HasChildNodes)
        {
            foreach (XmlNode error in errors.ChildNodes)
            {
                msg = msg + error.InnerText + "\n";
            }

            return null;
        }

        // Remarks are only collected; the file list is still built.
        var remarks = doc.SelectSingleNode("reply/remarks");
        if (remarks != null && remarks.HasChildNodes)
        {
            foreach (XmlNode remark in remarks.ChildNodes)
            {
                msg = msg + remark.InnerText + "\n";
            }
        }

        var fileInfos = new List<RemoteFileInfo>();
        // The folder name is used as an XPath step, so it must be a valid element name.
        var directoryNode = doc.SelectSingleNode("reply/result/" + remoteSubDirectory);
        if (directoryNode is { HasChildNodes: true })
        {
            foreach (XmlNode n in directoryNode.ChildNodes)
            {
                // A missing child element causes a NullReferenceException, and a bad number or
                // date a FormatException; the expected time format is e.g. "2020-01-31 13:05:00".
                var rd = new RemoteFileInfo
                         {
                             Name = n.SelectSingleNode("name").InnerText,
                             Url = n.SelectSingleNode("url").InnerText,
                             Size = long.Parse(n.SelectSingleNode("size").InnerText, CultureInfo.InvariantCulture),
                             LastModification =
                                 DateTime.ParseExact(n.SelectSingleNode("modified").InnerText, "yyyy-MM-dd HH:mm:ss",
                                                     CultureInfo.InvariantCulture),
                             LastAccess = DateTime.ParseExact(n.SelectSingleNode("accessed").InnerText,
                                                              "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                         };

                // The directory entries "." and ".." of the server listing are skipped.
                if (rd.Name != "." && rd.Name != "..")
                {
                    fileInfos.Add(rd);
                }
            }
        }

        return fileInfos;
    }

    /// <summary>
    ///     ruft die Remote Daten der angeforderten Files als Liste von RemoteFileInfos ab.
    /// </summary>
    /// <param name="liste"></param>
    /// <param name="localDir"></param>
    /// <returns></returns>
    public static List<RemoteFileInfo> GetDownloadList(IEnumerable<RemoteFileInfo> liste, string localDir)
    {
        var downloadList = new List<RemoteFileInfo>();

        if (liste == null)
        {
            return downloadList;
        }

        foreach (var rd in liste)
        {
            // Changes the given objects in place, including those that are later skipped.
            rd.LocalPath = localDir;
            rd.LocalName = rd.Name;

            // nur Dateien, die auch wirklich im lokalen Verzeichnis landen
            if (!IsInsideFolder(localDir, rd.LocalFileName))
            {
                continue;
            }

            if (!File.Exists(rd.LocalFileName))
            {
                downloadList.Add(rd);
                continue;
            }

            // Datei existiert schon, nur laden, wenn die entfernte Datei neuer ist
            var fi = new FileInfo(rd.LocalFileName);
            // Local time is compared with the remote time; files that are equally new or newer are
            // left alone.
            if (fi.LastWriteTime < rd.LastModification)
            {
                downloadList.Add(rd);
            }
        }

        return downloadList;
    }

    /// <summary>
    ///     prüft, ob der Dateipfad innerhalb des angegebenen Verzeichnisses liegt
    /// </summary>
    /// <param name="folder"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private static bool IsInsideFolder(string folder, string fileName)
    {
        // An empty folder means the current directory.
        var baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        // The separator at the end stops "C:\data" from also matching "C:\database\x".
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
        {
            baseDir += Path.DirectorySeparatorChar;
        }

        var fullPath = Path.GetFullPath(fileName);
        // Case is ignored, in line with Windows paths.
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }
}
