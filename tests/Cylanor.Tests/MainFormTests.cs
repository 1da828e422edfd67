using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Utilities.OnlineRegistration;
using TestSupport;
using Xunit;
using static Cylanor.Tests.Ui;

namespace Cylanor.Tests
{
    /// <summary>The main window's registration, fees and update notice; they share the program's registry key, which each test leaves empty.</summary>
    public sealed class MainFormTests : IDisposable
    {
        private const string SubKey = @"Software\VALRODEX-EDV AG\CYLANOR";

        public MainFormTests() => Registry.CurrentUser.DeleteSubKeyTree(SubKey, false);

        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(SubKey, false);

        [UiFact]
        public void MainFormShowsAsProgramStartsIt()
        {
            Application.EnableVisualStyles();
            using (var form = new MainForm())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                form.Close();
            }
        }

        [UiFact]
        public void ACodeMadeWithAnotherKeyLeavesTheCopyUnregistered()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var pem = new StringWriter();
            new PemWriter(pem).WriteObject(generator.GenerateKeyPair());
            var data = new RegistrationData { Seriennummer = "010000MUSTERXX", Firma = "", Vorname = "", Name1 = "", Name2 = "", Strasse = "", Nation = "", Bundesland = "", PLZ = "", Ort = "", Telefon = "", Email = "", LastInstall = "" };
            data.ValidationCode = OpenSsl.OpenSslPrivateEncrypt(Encoding.ASCII.GetBytes(pem.ToString()), data.Seriennummer + "." + data.MachineCode);
            Assert.True(new OnlineRegistrator(data) { RegistryKeyName = MainForm.RegistryKeyName }.SaveToRegistry());

            using (var form = new MainForm())
            {
                Assert.False(form.IstRegistriert);
                Assert.Null(form.Registration.Seriennummer);
                Assert.Contains("nicht registriert", form.Text);
            }
        }

        [UiFact]
        public void TheLicenceServersRefusalIsShownAndTheCopyStaysUnregistered()
        {
            using (var server = new Stub("RegistrationServer.exe"))
            using (var form = new MainFormAt(server.Port))
            {
                string shown = null;
                using (OnOpen<FormRegistrierung>(dlg =>
                {
                    Find<TextBox>(dlg, t => true).Text = "010000MUSTERXX";
                    Click(dlg, "btRegistrieren");
                    shown = Find<Label>(dlg, l => l.Name == "labelMeldung").Text;
                    dlg.Close();
                }))
                {
                    form.Show();
                    Click(form, "Registrierung");
                }
                Assert.Contains("Die Seriennummer 010000MUSTERXX ist nicht bekannt.", shown);
                Assert.False(form.IstRegistriert);
                Assert.Null(form.Registration.Seriennummer);
            }
        }

        [UiFact]
        public void FeesNeedTheGeschaeftsraumAndTheFeeCalculationSwitch()
        {
            Assert.False(MainForm.HatGebuehren(false));
            Assert.False(MainForm.HatGebuehren(true)); // no --showGebuehren here
        }

        [UiTheory]
        [InlineData(false)]
        [InlineData(true)]
        public void ANewerVersionIsOfferedAtStartUnlessTurnedOffForIt(bool turnedOff)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "cylanor"));
            File.WriteAllText(Path.Combine(folder.FullName, "Cylanor-1.1.0.txt"), "release");
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheck", turnedOff ? 1 : 0);
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheckMajor", 1);
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheckMinor", 1);
            try
            {
                using (var server = new Stub("UpdateServer.exe", $"\"{folder.Parent.FullName}\""))
                using (var form = new MainFormAt(server.Port))
                {
                    var offered = false;
                    using (OnOpen<FormUpdateInfo>(dlg =>
                    {
                        offered = true;
                        Click(dlg, "btYes");
                    }))
                    {
                        form.Show();
                        Application.DoEvents();
                    }
                    Assert.Equal(!turnedOff, offered);
                    Assert.Equal(turnedOff ? null : $"http://127.0.0.1:{server.Port}/files/cylanor/Cylanor-1.1.0.txt", form.Download);
                }
            }
            finally
            {
                folder.Parent.Delete(true);
            }
        }
    }
}
