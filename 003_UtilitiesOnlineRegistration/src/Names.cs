using System.Diagnostics.CodeAnalysis;

namespace Utilities.OnlineRegistration
{
  /// <summary>
  /// The registry value names and the form field names posted to the registration server; the
  /// member names are the names used, so their spelling matters.
  /// </summary>
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public enum Names
  {
    seriennummer,
    machinecode,
    firma,
    vorname,
    name1,
    name2,
    strasse,
    nation,
    bundesland,
    plz,
    ort,
    telefon,
    email,
    validationcode,
    last_install,
    last_install_date,
    zusendungen,
    newsletters
  }
}
