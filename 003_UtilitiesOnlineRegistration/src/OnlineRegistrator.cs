/*
 * Manages an installed program's registration data in the Windows registry and checks the stored
 * license. SendRegistration posts Data's fields to a server and returns its XML reply.
 * SaveRegistration or SaveUnregistration then copies reply values into Data and persists all
 * fields through SaveToRegistry, under value names taken from Names. LoadFromRegistry fills Data
 * back from those same values. ValidateLizenz decrypts the stored validation code with an embedded
 * RSA public key and compares its contents with the registry and drive C:. Most failures come back
 * as false plus German message text rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace Utilities.OnlineRegistration
{
  public class OnlineRegistrator
  {
    #region Public Properties

    public Uri RegisterUrl { get; set; }
    public Uri UnregisterUrl { get; set; }
    /// <summary>
    /// This is the full key path passed to Registry.SetValue/GetValue, so it must begin with a root
    /// key name such as HKEY_CURRENT_USER. The constructor leaves it empty, so it must be assigned
    /// before any registry method runs.
    /// </summary>
    public string RegistryKeyName { get; set; }
    /// <summary>
    /// When this is set, SendRegistration sends its request through this proxy. ProxyUser and
    /// ProxyPassword become credentials only if at least one of them is non-empty.
    /// </summary>
    public Uri ProxyUrl { get; set; }
    public string ProxyUser { get; set; }
    public string ProxyPassword { get; set; }
    /// <summary>
    /// Holds the fields that are sent, saved and loaded. The reference is fixed by the constructor,
    /// while its contents are changed by the Save and Load methods.
    /// </summary>
    public IOnlineRegistrationData Data { get; }

    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Data is stored as given with no null check, and every later method dereferences it.
    /// </summary>
    public OnlineRegistrator(IOnlineRegistrationData data)
    {
      Data = data;
      ProxyUrl = null;
      ProxyUser = string.Empty;
      ProxyPassword = string.Empty;
      RegistryKeyName = string.Empty;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Writes each Data field as a named value under RegistryKeyName, so that LoadFromRegistry can
    /// read the same names back. Argument, access and security failures return false instead of
    /// throwing. Values already written before a failure stay in the registry.
    /// </summary>
    public virtual bool SaveToRegistry()
    {
      var invariantCulture = CultureInfo.InvariantCulture;
      try
      {
        // The serial number is trimmed, just as SendRegistration trims the value it posts.
        Registry.SetValue(RegistryKeyName, Names.seriennummer.ToString(), Data.Seriennummer.Trim(), RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.firma.ToString(), Data.Firma, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.vorname.ToString(), Data.Vorname, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.name1.ToString(), Data.Name1, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.name2.ToString(), Data.Name2, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.strasse.ToString(), Data.Strasse, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.nation.ToString(), Data.Nation, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.bundesland.ToString(), Data.Bundesland, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.plz.ToString(), Data.PLZ, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.ort.ToString(), Data.Ort, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.telefon.ToString(), Data.Telefon, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.email.ToString(), Data.Email, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.validationcode.ToString(), Data.ValidationCode, RegistryValueKind.String);
        Registry.SetValue(RegistryKeyName, Names.last_install.ToString(), Data.LastInstall, RegistryValueKind.String);
        // The consent flags are stored as DWord values from "1"/"0". LoadFromRegistry reads them
        // as int and treats any value above 0 as true.
        Registry.SetValue(RegistryKeyName, Names.zusendungen.ToString(), Data.AllowSendingOfUpdateNotifications ? "1" : "0", RegistryValueKind.DWord);
        Registry.SetValue(RegistryKeyName, Names.newsletters.ToString(), Data.AllowSendingOfNewsletters ? "1" : "0", RegistryValueKind.DWord);
        // A date is stored in invariant yyyy-MM-dd form. A null date is written as an empty
        // string, so an older date is overwritten, and LoadFromRegistry turns that empty string
        // back into null.
        if (Data.LastInstallDate != null)
        {
          Registry.SetValue(RegistryKeyName, Names.last_install_date.ToString(), Data.LastInstallDate.Value.ToString("yyyy-MM-dd", invariantCulture), RegistryValueKind.String);
        }
        else
        {
          Registry.SetValue(RegistryKeyName, Names.last_install_date.ToString(), string.Empty, RegistryValueKind.String);
        }

        return true;
      }
      catch (ArgumentNullException)
      {
        return false;
      }
      catch (ArgumentException)
      {
        return false;
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
      catch (SecurityException)
      {
        return false;
      }
    }

    /// <summary>
    /// Expects the reply from SendRegistration to contain reply/operation and reply/validationcode.
    /// It copies both texts into Data, stamps the current time and persists everything. A bad
    /// format or a registry failure gives false with msg/msgTitle set; only a null doc throws.
    /// </summary>
    public virtual bool SaveRegistration(XmlDocument doc, out string msg, out string msgTitle)
    {
      if (doc == null)
      {
        throw new ArgumentNullException("doc");
      }

      try
      {
        var operationNode = doc.SelectSingleNode("reply/operation");
        var validationCodeNode = doc.SelectSingleNode("reply/validationcode");

        if (operationNode == null || validationCodeNode == null)
        {
          // This is thrown only to reach the catch below, which turns it into the returned
          // message.
          throw new ArgumentException("Antwort hat falsches Format");
        }

        Data.ValidationCode = validationCodeNode.InnerText;
        Data.LastInstall = operationNode.InnerText;
        // DateTime.Now is local time, and only its date part survives, because SaveToRegistry
        // writes yyyy-MM-dd.
        Data.LastInstallDate = DateTime.Now;

        if (!SaveToRegistry())
        {
          throw new ArgumentException("Fehler beim Speichern der Informationen in der Registry");
        }

        msg = operationNode.InnerText;
        msgTitle = "Registrierung beendet";
      }
      catch (ArgumentException ex)
      {
        msg = $"{ex.GetType()} {ex.Message}";
        msgTitle = "Fehler beim Registrieren";
        return false;
      }

      return true;
    }

    public virtual bool SaveUnregistration(XmlDocument doc, out string msg, out string msgTitle)
    {
      if (doc == null)
      {
        throw new ArgumentNullException("doc");
      }

      try
      {
        var operationNode = doc.SelectSingleNode("reply/operation");
        var validationCodeNode = doc.SelectSingleNode("reply/validationcode");

        if (operationNode == null || validationCodeNode == null)
        {
          throw new ArgumentException("Antwort hat falsches Format");
        }

        // The reply's validation code is checked to exist but not used. Clearing Data's code makes
        // a later LoadFromRegistry report "not registered" and makes ValidateLizenz fail.
        Data.ValidationCode = string.Empty;
        Data.LastInstall = "UNREGISTER";
        Data.LastInstallDate = DateTime.Now;

        if (!SaveToRegistry())
        {
          throw new ArgumentException("Fehler beim Speichern der Informationen in der Registry");
        }

        msg = operationNode.InnerText;
        msgTitle = "Deregistrierung beendet";
      }
      catch (ArgumentException ex)
      {
        msg = $"{ex.GetType()} {ex.Message}";
        msgTitle = "Fehler beim Deregistrieren";
        return false;
      }

      return true;
    }

    /// <summary>
    /// Fills Data from the registry only when a non-empty validation code is stored. Otherwise it
    /// returns false with a not-registered message and leaves Data unchanged.
    /// </summary>
    public virtual bool LoadFromRegistry(out string msg, out string msgTitle)
    {
      msg = string.Empty;
      msgTitle = string.Empty;

      try
      {
        DateTime lastInstallDateValue;

        // GetValue returns null for a missing key or value. The "as string" cast also turns a
        // non-string value into null, so every such case counts as not registered.
        if (string.IsNullOrEmpty((Registry.GetValue(RegistryKeyName, Names.validationcode.ToString(), null) as string)))
        {
          msg = "Keine Registrierungsinformationen in der Registry vorhanden";
          msgTitle = "Nicht registriert";
          return false;
        }

        // Missing values default to empty strings. The casts expect the string values that
        // SaveToRegistry writes.
        Data.Seriennummer = (string)Registry.GetValue(RegistryKeyName, Names.seriennummer.ToString(), string.Empty);
        Data.Firma = (string)Registry.GetValue(RegistryKeyName, Names.firma.ToString(), string.Empty);
        Data.Vorname = (string)Registry.GetValue(RegistryKeyName, Names.vorname.ToString(), string.Empty);
        Data.Name1 = (string)Registry.GetValue(RegistryKeyName, Names.name1.ToString(), string.Empty);
        Data.Name2 = (string)Registry.GetValue(RegistryKeyName, Names.name2.ToString(), string.Empty);
        Data.Strasse = (string)Registry.GetValue(RegistryKeyName, Names.strasse.ToString(), string.Empty);
        Data.Nation = (string)Registry.GetValue(RegistryKeyName, Names.nation.ToString(), string.Empty);
        Data.Bundesland = (string)Registry.GetValue(RegistryKeyName, Names.bundesland.ToString(), string.Empty);
        Data.PLZ = (string)Registry.GetValue(RegistryKeyName, Names.plz.ToString(), string.Empty);
        Data.Ort = (string)Registry.GetValue(RegistryKeyName, Names.ort.ToString(), string.Empty);
        Data.Telefon = (string)Registry.GetValue(RegistryKeyName, Names.telefon.ToString(), string.Empty);
        Data.Email = (string)Registry.GetValue(RegistryKeyName, Names.email.ToString(), string.Empty);
        Data.ValidationCode = (string)Registry.GetValue(RegistryKeyName, Names.validationcode.ToString(), string.Empty);
        Data.LastInstall = (string)Registry.GetValue(RegistryKeyName, Names.last_install.ToString(), string.Empty);
        // The default of 0 keeps the int cast valid when the value is absent.
        Data.AllowSendingOfUpdateNotifications = (int)Registry.GetValue(RegistryKeyName, Names.zusendungen.ToString(), 0) > 0;
        Data.AllowSendingOfNewsletters = (int)Registry.GetValue(RegistryKeyName, Names.newsletters.ToString(), 0) > 0;
        // Any text not exactly in yyyy-MM-dd form, including the empty string stored for a null
        // date, becomes null.
        if (DateTime.TryParseExact((string)Registry.GetValue(RegistryKeyName, Names.last_install_date.ToString(), string.Empty), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out lastInstallDateValue))
        {
          Data.LastInstallDate = lastInstallDateValue;
        }
        else
        {
          Data.LastInstallDate = null;
        }
      }
      catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is SecurityException)
      {
        // Only argument, IO and security exceptions are turned into a message; other exceptions
        // propagate to the caller.
        msg = $"{ex.GetType()} {ex.Message}";
        msgTitle = "Fehler beim Laden der Registrierungs-Informationen";
        return false;
      }

      return true;
    }

    /// <summary>
    /// Posts Data's fields as a form to url and parses the response as XML. Transport and parse
    /// failures are added to errors and return null. A parsed reply is returned even when it lists
    /// problems under reply/errors, and each child's text is added to errors, so callers must check
    /// errors as well as the result.
    /// </summary>
    public virtual XmlDocument SendRegistration(Uri url, List<string> errors)
    {
      if (url == null)
      {
        throw new ArgumentNullException("url");
      }
      if (errors == null)
      {
        throw new ArgumentNullException("errors");
      }

      using (WebClient client = new WebClient())
      {
        if (ProxyUrl != null)
        {
          client.Proxy = new WebProxy(ProxyUrl);
          if (!string.IsNullOrEmpty(ProxyUser) || !string.IsNullOrEmpty(ProxyPassword))
          {
            client.Proxy.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
          }
        }

        // Field names match the registry value names from Names. The consent flags are sent as J/N
        // here but stored as 1/0. MachineCode is sent but never stored.
        var postData = new NameValueCollection
        {
          { Names.seriennummer.ToString(), Data.Seriennummer.Trim() },
          { Names.machinecode.ToString(), Data.MachineCode.Trim() },
          { Names.firma.ToString(), Data.Firma },
          { Names.vorname.ToString(), Data.Vorname },
          { Names.name1.ToString(), Data.Name1 },
          { Names.name2.ToString(), Data.Name2 },
          { Names.strasse.ToString(), Data.Strasse },
          { Names.nation.ToString(), Data.Nation },
          { Names.bundesland.ToString(), Data.Bundesland },
          { Names.plz.ToString(), Data.PLZ },
          { Names.ort.ToString(), Data.Ort },
          { Names.telefon.ToString(), Data.Telefon },
          { Names.email.ToString(), Data.Email },
          { Names.zusendungen.ToString(), Data.AllowSendingOfUpdateNotifications ? "J" : "N" },
          { Names.newsletters.ToString(), Data.AllowSendingOfNewsletters ? "J" : "N" }
        };

        try
        {
          // UploadValues returns the whole response body. Wrapping it in a MemoryStream lets the
          // error path read the raw bytes again.
          using (var stream = new MemoryStream(client.UploadValues(url, "POST", postData)))
          {
            // With no XmlResolver and DTDs ignored, the parser does not fetch external resources
            // that the reply names.
            XmlDocument ret = new XmlDocument() {XmlResolver = null};
            try
            {
              using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore }))
              {
                ret.Load(reader);
              }
            }
            catch (XmlException ex)
            {
              // The raw body is added after the parse message and decoded as UTF-8, whatever
              // encoding the server used.
              errors.Add("Ungültige Antwort vom Server: " + ex.Message + Environment.NewLine + Environment.NewLine + Encoding.UTF8.GetString(stream.ToArray()));
              return null;
            }

            var errorsNode = ret.SelectSingleNode("reply/errors");

            if (errorsNode != null)
            {
              foreach (XmlNode error in errorsNode.ChildNodes)
              {
                errors.Add(error.InnerText);
              }
            }

            return ret;
          }
        }
        catch (WebException ex)
        {
          // A WebException covers both unreachable servers and HTTP error statuses.
          errors.Add("Keine Antwort vom Server: " + ex.Message);
          return null;
        }
        catch (ArgumentException ex)
        {
          errors.Add("Ungültige Antwort vom Server: " + ex.Message);
          return null;
        }
      }
    }

    /// <summary>
    /// Reads one registry value by name under RegistryKeyName. It returns null when the value is
    /// missing, is not a string, or cannot be read.
    /// </summary>
    public virtual string GetLizenzData(string id)
    {
      try
      {
        return Registry.GetValue(RegistryKeyName, id, null) as string;
      }
      catch (ArgumentException)
      {
        return null;
      }
      catch (IOException)
      {
        return null;
      }
      catch (SecurityException)
      {
        return null;
      }
    }

    public virtual string GetSeriennummer()
    {
      return GetLizenzData(Names.seriennummer.ToString());
    }

    public virtual string GetValidationCode()
    {
      return GetLizenzData(Names.validationcode.ToString());
    }

    /// <summary>
    /// Runs three checks in order, each only after the previous one passes. The serial number
    /// inside the decrypted validation code must equal the registry's serial number, and the drive
    /// serial inside it must equal drive C:'s current one. Then
    /// OnlineRegistrationUtils.ValidateVersion must accept that serial for the given version. It
    /// returns true only when all three pass; otherwise invalidStmt describes the first check that
    /// failed.
    /// </summary>
    public bool ValidateLizenz(int versionsNummer, int subVersionsNummer, int buildNummer, out string invalidStmt)
    {
      invalidStmt = string.Empty;
      var currentCulture = CultureInfo.CurrentCulture;

      // The key is PEM text with line breaks so that PemReader in OpenSsl can parse it. It must be
      // the public half of the key that produced the stored validation codes.
      string publicKey = "-----BEGIN PUBLIC KEY-----" + Environment.NewLine +
                          "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC1jXAlLG+mHeOVtAU3gIDS6TeI" + Environment.NewLine +
                          "OJ8XGFuOTpqHSq+JPKMCFmBTuRRtG10k8/MwDa65azvMi/m+vSKhRkWBy0WaiV/X" + Environment.NewLine +
                          "u+Ei3/9ZaYAzKlyZuyAWWa1cVJU7rvbsHIeHwH+E0raItYlPiuVUIKMeOOp+b+Sd" + Environment.NewLine +
                          "5Za7w1/K/zlf+e80fQIDAQAB" + Environment.NewLine +
                          "-----END PUBLIC KEY-----";
      byte[] bytes = Encoding.ASCII.GetBytes(publicKey);
      var validationCode = GetValidationCode();

      if (!string.IsNullOrWhiteSpace(validationCode))
      {
        // The decrypted text is split at its first dot into serial and drive serial: for example,
        // "ab.cd" gives lizenzNummer "ab" and driveSerial "cd".
        var decrypted = OpenSsl.OpenSslPublicDecrypt(bytes, validationCode);
        var lizenzNummer = decrypted.Substring(0, decrypted.IndexOf(".", StringComparison.Ordinal));
        var driveSerial = decrypted.Substring(decrypted.IndexOf(".", StringComparison.Ordinal) + 1);

        // Everything from the first null character onward is dropped before comparing.
        if (driveSerial.IndexOf('\0') != -1)
        {
          driveSerial = driveSerial.Substring(0, driveSerial.IndexOf('\0'));
        }

        // Both comparisons below are exact, case-sensitive string equality, so formats must match
        // character for character.
        var actualDriverSerial = OnlineRegistrationUtils.GetDriveSerialNumber(@"C:\");
        var actualSeriennummer = GetSeriennummer();

        if (actualSeriennummer == lizenzNummer)
        {
          if (actualDriverSerial == driveSerial)
          {
            if (OnlineRegistrationUtils.ValidateVersion(lizenzNummer, versionsNummer, subVersionsNummer, buildNummer))
            {
              return true;
            }
            else
            {
              // The {1:00} format pads each version part to two digits, so 3, 1, 7 is shown as
              // 03.01.07.
              invalidStmt = string.Format(currentCulture, "Die auf diesem gerät hinterlegte Lizenz ist für eine ältere Programmversion ({0}). \nBitte (re-)aktivieren Sie die Lizenz mit einer für die Version {1:00}.{2:00}.{3:00} gültigen Seriennummer (Lizenzcode).", lizenzNummer, versionsNummer, subVersionsNummer, buildNummer);
            }
          }
          else
          {
            invalidStmt = string.Format(currentCulture, "Die Maschinen-ID aus dem Validierungscode und die vom System bereitgestellt Maschinen-ID stimmen nicht überein. \nBitte (re-)aktivieren Sie die Lizenz. \n|{0}| =/= \n|{1}|", actualDriverSerial, driveSerial);
          }
        }
        else
        {
          invalidStmt = "Die Seriennummer aus dem Validierungscode und die Seriennummer aus der Registry stimmen nicht überein. \nBitte (re-)aktivieren Sie die Lizenz.";
        }
      }
      else
      {
        invalidStmt = "In der Registry ist kein Validierungscode hinterlegt. Entweder wurde die Lizenz noch nicht aktiviert oder der Registry-Eintrag wurde gelöscht. Bitte (re)aktivieren Sie die Lizenz.";
      }
      return false;
    }

    #endregion Public Methods

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private delegate bool ErrorDelegate(Exception ex, out string _msg, out string _msgTitle);
  }
}
