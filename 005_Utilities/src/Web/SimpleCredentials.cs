using System;
using System.Net;

using log4net;

using Utilities.IO.Logging;

namespace Utilities.Web;

/// <summary>
///     Eine einfache Implementierung um statische Credentials per
///     <see cref="NetworkCredential" />
///     zu implementieren
/// </summary>
public class SimpleCredentials : ICredentials
{
    #region Fields

    /// <summary>
    /// The same credential is used for every URI and auth type.
    /// </summary>
    private readonly NetworkCredential mCredential;

    #endregion

    #region Properties

    /// <summary>
    ///     der User
    /// </summary>
    public string User => mCredential.UserName;

    /// <summary>
    ///     das Passwort
    /// </summary>
    public string Password => mCredential.Password;

    #endregion

    #region Init

    /// <summary>
    ///     einfacher Konstruktor mit Benutzernamen und Passwort als Klartext
    /// </summary>
    /// <param name="user"></param>
    /// <param name="password"></param>
    public SimpleCredentials(string user, string password) => mCredential = new NetworkCredential(user, password);

    /// <summary>
    ///     gibt halt erst mal Bubu und Passwort her
    /// </summary>
    public SimpleCredentials() : this(string.Empty, string.Empty)
    {
        // nothing to add
    }

    #endregion

    /// <summary>
    ///     liefert die Credential Struktur und ignoriert alles andere.
    /// </summary>
    /// <param name="uri"></param>
    /// <param name="authType"></param>
    /// <returns></returns>
    public NetworkCredential GetCredential(Uri uri, string authType) => mCredential;
}
