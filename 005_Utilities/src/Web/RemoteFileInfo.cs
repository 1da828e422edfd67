using System;
using System.IO;

namespace Utilities.Web;

/// <summary>
///     Eine (recht) primitive Klasse um einen Eintrag aus der Liste der verfügbaren Files runter laden zu können
/// </summary>
public class RemoteFileInfo
{
    #region Properties

    /// <summary>
    ///     der remote Dateiname, das letzte Segment im URI
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    ///     die remote URL als String
    /// </summary>
    public string Url { get; set; }

    /// <summary>
    ///     die remote Dateilänge
    /// </summary>
    public long Size { get; set; }

    /// <summary>
    ///     letzte Änderung
    /// </summary>
    public DateTime LastModification { get; set; }

    /// <summary>
    ///     letzter Zugriff
    /// </summary>
    public DateTime LastAccess { get; set; }

    /// <summary>
    ///     der temporäre lokale Dateiname zwischendurch während des Downloads
    /// </summary>
    public string LocalTempFile { get; set; }

    /// <summary>
    ///     der lokale Dateiname, optional kann der Name der Remote Datei ersetzt werden
    /// </summary>
    public string LocalName
    {
        // Falls back to the remote name when no local name is set, so an empty value means "use
        // Name".
        get => string.IsNullOrEmpty(mLocalName) ? Name : mLocalName;
        set => mLocalName = value;
    }

    /// <summary>
    ///     der relative Pfad zum shared Folder
    /// </summary>
    public string LocalPath { get; set; }

    /// <summary>
    ///     der lokale Dateiname samt relativem Pfad
    /// </summary>
    public string LocalFileName => Path.Combine(LocalPath, LocalName);

    #endregion

    #region Privates

    /// <summary>
    /// Starts empty so LocalName returns Name until it is set.
    /// </summary>
    private string mLocalName = string.Empty;

    #endregion

    #region Init

    /// <summary>
    ///     Nur vorbesetzen
    /// </summary>
    public RemoteFileInfo()
    {
        Name = string.Empty;
        Url = string.Empty;
        // -1 means unknown size, which turns off the length check after the download.
        Size = -1;
        // MinValue means unknown, so the download control does not set a file time.
        LastModification = DateTime.MinValue;
        LastAccess = DateTime.MinValue;
        LocalTempFile = string.Empty;

        // Empty so LocalFileName via Path.Combine does not throw on null; the file name is then
        // taken relative to the current directory.
        LocalPath = string.Empty;
        LocalName = string.Empty;
    }

    #endregion
}
