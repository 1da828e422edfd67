/*
 * Tests OnlineRegistrator against a registry key under HKEY_CURRENT_USER whose name ends in a
 * fresh Guid. Each test instance gets its own key, and Dispose deletes that key with everything
 * under it. The tests cover a save-and-load round trip and sending the registration to a
 * RegistrationServer.exe process started under mono on a free local port. They also cover two ways
 * ValidateLizenz rejects a validation code. TestData implements the registration data interface
 * and gives it value equality, so Assert.Equal can compare whole records.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

namespace Utilities.OnlineRegistration.Tests
{
  public sealed class OnlineRegistratorTests : IDisposable
  {
    /// <summary>
    /// The Guid suffix keeps the keys of separate test instances, and of interrupted runs, apart
    /// from each other.
    /// </summary>
    private readonly string subKey = @"Software\Utilities.OnlineRegistration.Tests-" + Guid.NewGuid().ToString("N");
    private readonly OnlineRegistrator registrator;

    public OnlineRegistratorTests()
    {
      // RegistryKeyName carries the hive prefix, while Dispose names the same key relative to
      // Registry.CurrentUser; the two strings must stay in step.
      registrator = new OnlineRegistrator(NewData()) { RegistryKeyName = @"HKEY_CURRENT_USER\" + subKey };
    }

    /// <summary>
    /// Passing false makes the delete silent when a test never saved and the key was never created.
    /// </summary>
    public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(subKey, false);

    /// <summary>
    /// The serial number has leading and trailing spaces so the round trip can show that they are
    /// trimmed.
    /// </summary>
    private static TestData NewData() => new TestData
    {
      Seriennummer = " 010000DRAVOTIX ", Firma = "Muster GmbH", Vorname = "Maria", Name1 = "Muster", Name2 = "", Strasse = "Gasse 1",
      Nation = "AT", Bundesland = "Wien", PLZ = "1010", Ort = "Wien", Telefon = "01 234", Email = "m@example.at",
      ValidationCode = "ABCD", LastInstall = "REGISTER", LastInstallDate = new DateTime(2024, 3, 5), AllowSendingOfNewsletters = true
    };

    [Fact]
    public void RegistrationDataRoundTripsThroughTheRegistry()
    {
      Assert.True(registrator.SaveToRegistry());
      // A second registrator starts from empty data and reads the same key, so everything it ends
      // up with comes from the registry.
      var loaded = new OnlineRegistrator(new TestData()) { RegistryKeyName = registrator.RegistryKeyName };
      Assert.True(loaded.LoadFromRegistry(out _, out _));

      var expected = NewData();
      // Trimming the serial is the only difference expected; every other field, including the date
      // and the flags, comes back as written.
      expected.Seriennummer = "010000DRAVOTIX";
      Assert.Equal(expected, loaded.Data);

      // A cleared date overwrites the stored one instead of leaving it behind.
      registrator.Data.LastInstallDate = null;
      Assert.True(registrator.SaveToRegistry());
      Assert.True(loaded.LoadFromRegistry(out _, out _));
      Assert.Null(loaded.Data.LastInstallDate);
    }

    [Fact]
    public void SendRegistrationReturnsTheServersRefusal()
    {
      // Binding to port 0 lets the system pick a free port. Stopping the listener releases the
      // port so the server process can bind it.
      var free = new TcpListener(IPAddress.Loopback, 0);
      free.Start();
      var port = ((IPEndPoint)free.LocalEndpoint).Port;
      free.Stop();

      // The server executable is expected next to the test assembly, found through the assembly's
      // CodeBase path.
      var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OnlineRegistratorTests).Assembly.CodeBase).LocalPath), "RegistrationServer.exe");
      using (var server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true }))
      {
        try
        {
          // Reading one line blocks until the server has printed it, so the request is not sent
          // before the server is ready.
          server.StandardOutput.ReadLine(); // "listening on …" once it accepts connections
          var errors = new List<string>();
          var reply = registrator.SendRegistration(new Uri($"http://127.0.0.1:{port}/register"), errors);

          Assert.NotNull(reply.SelectSingleNode("reply/operation"));
          // The refusal arrives through errors while the reply document is still returned. The
          // serial in the message has no spaces, so it was sent trimmed.
          Assert.Equal(new[] { "Die Seriennummer 010000DRAVOTIX ist nicht bekannt." }, errors);
        }
        finally
        {
          // Kill runs in finally so the server process does not outlive a failed assertion. Its
          // exit also sets up the no-answer case below.
          server.Kill();
        }
      }

      // With the server gone there is no answer: null and the reason in errors.
      var noAnswer = new List<string>();
      Assert.Null(registrator.SendRegistration(new Uri($"http://127.0.0.1:{port}/register"), noAnswer));
      Assert.StartsWith("Keine Antwort vom Server", Assert.Single(noAnswer));
    }

    [Fact]
    public void ValidateLizenzRejectsAnEmptyValidationCode()
    {
      registrator.Data.ValidationCode = string.Empty;
      Assert.True(registrator.SaveToRegistry());

      // The code is saved empty first because validation reads the stored data; the expected
      // failure comes with a message, not an exception.
      Assert.False(registrator.ValidateLizenz(1, 0, 0, out var msg));
      Assert.Contains("kein Validierungscode", msg);
    }

    [Fact]
    public void ValidateLizenzRejectsACodeMadeWithAnotherKey()
    {
      // A code that fits serial and drive exactly, but signed with a key other than the product's.
      var generator = new RsaKeyPairGenerator();
      // A fresh 1024-bit RSA key pair is written as PEM. The code is encrypted with its private
      // key over the serial, a dot and the serial of drive C.
      generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
      var pem = new StringWriter();
      new PemWriter(pem).WriteObject(generator.GenerateKeyPair());
      registrator.Data.ValidationCode = OpenSsl.OpenSslPrivateEncrypt(Encoding.ASCII.GetBytes(pem.ToString()), "010000DRAVOTIX." + OnlineRegistrationUtils.GetDriveSerialNumber(@"C:\"));
      Assert.True(registrator.SaveToRegistry());

      // The expectation is a CryptoException thrown from inside ValidateLizenz, not a false
      // result.
      Assert.ThrowsAny<CryptoException>(() => registrator.ValidateLizenz(1, 0, 0, out _));
    }

    private sealed class TestData : IOnlineRegistrationData
    {
      public string Seriennummer { get; set; }
      /// <summary>
      /// MachineCode is fixed and read-only, and Equals leaves it out.
      /// </summary>
      public string MachineCode => "1A2B3C4D";
      public string Firma { get; set; }
      public string Vorname { get; set; }
      public string Name1 { get; set; }
      public string Name2 { get; set; }
      public string Strasse { get; set; }
      public string Nation { get; set; }
      public string Bundesland { get; set; }
      public string PLZ { get; set; }
      public string Ort { get; set; }
      public string Telefon { get; set; }
      public string Email { get; set; }
      public string ValidationCode { get; set; }
      public string LastInstall { get; set; }
      public DateTime? LastInstallDate { get; set; }
      public bool AllowSendingOfUpdateNotifications { get; set; }
      public bool AllowSendingOfNewsletters { get; set; }

      /// <summary>
      /// Every settable property takes part in the comparison, so one differing field fails the
      /// whole-record assertion.
      /// </summary>
      public override bool Equals(object obj) => obj is TestData o && Seriennummer == o.Seriennummer && Firma == o.Firma && Vorname == o.Vorname
        && Name1 == o.Name1 && Name2 == o.Name2 && Strasse == o.Strasse && Nation == o.Nation && Bundesland == o.Bundesland && PLZ == o.PLZ
        && Ort == o.Ort && Telefon == o.Telefon && Email == o.Email && ValidationCode == o.ValidationCode && LastInstall == o.LastInstall
        && LastInstallDate == o.LastInstallDate && AllowSendingOfUpdateNotifications == o.AllowSendingOfUpdateNotifications
        && AllowSendingOfNewsletters == o.AllowSendingOfNewsletters;

      /// <summary>
      /// A constant hash code stays consistent with Equals however the mutable properties change.
      /// </summary>
      public override int GetHashCode() => 0;
    }
  }
}
