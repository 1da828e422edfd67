using System;

namespace Utilities.OnlineRegistration
{
  /// <summary>
  /// The customer's registration data that OnlineRegistrator stores in the registry and posts to
  /// the registration server. The program supplies the implementation; MachineCode is read only,
  /// as it comes from this machine, not from the customer.
  /// </summary>
  public interface IOnlineRegistrationData
  {
    string Seriennummer { get; set; }
    string MachineCode { get; }
    string Firma { get; set; }
    string Vorname { get; set; }
    string Name1 { get; set; }
    string Name2 { get; set; }
    string Strasse { get; set; }
    string Nation { get; set; }
    string Bundesland { get; set; }
    string PLZ { get; set; }
    string Ort { get; set; }
    string Telefon { get; set; }
    string Email { get; set; }
    string ValidationCode { get; set; }
    string LastInstall { get; set; }
    DateTime? LastInstallDate { get; set; }
    bool AllowSendingOfUpdateNotifications { get; set; }
    bool AllowSendingOfNewsletters { get; set; }
  }
}
