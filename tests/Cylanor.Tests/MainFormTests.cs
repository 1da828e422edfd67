/*
 * Tests the main window's start against the per-user registry key: an unregistered title and
 * serial when nothing is stored, a licence server's refusal shown in the registration dialog, the
 * fee switch read from a process's command line, and the update offer at start. The constructor
 * and Dispose both delete the key tree, so each test starts and ends without it. Tests that need a
 * server start a stub executable and build the window with the stub's port. Dialogs opened during
 * Show or a click are answered by handlers registered with OnOpen for their form type.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Win32;
using TestSupport;
using Xunit;
using static Cylanor.Tests.Ui;

namespace Cylanor.Tests
{
    /// <summary>The main window's registration, fees and update notice; they share the program's registry key, which each test leaves empty.</summary>
    public sealed class MainFormTests : IDisposable
    {
        private const string SubKey = @"Software\VALRODEX-EDV AG\CYLANOR";

        /// <summary>
        /// With false as its second argument, DeleteSubKeyTree throws nothing when the key is
        /// absent, so a first run on a clean machine passes.
        /// </summary>
        public MainFormTests() => Registry.CurrentUser.DeleteSubKeyTree(SubKey, false);

        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(SubKey, false);

        [UiFact]
        public void MainFormShowsAsProgramStartsIt()
        {
            Application.EnableVisualStyles();
            using (var form = new MainForm())
            {
                form.Show();
                // DoEvents runs the messages queued by Show before the title and serial are read.
                Application.DoEvents();
                Assert.True(form.Visible);
                // With no registration stored, the check at start leaves the copy unregistered, as the basic licence.
                Assert.Equal("CYLANOR (nicht registriert)", form.Text);
                Assert.Equal("______DRAVOTIX", form.Registration.Seriennummer);
                form.Close();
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
                    // The message is read before Close, while the dialog still holds it.
                    shown = Find<Label>(dlg, l => l.Name == "labelMeldung").Text;
                    dlg.Close();
                }))
                {
                    form.Show();
                    Click(form, "Registrierung");
                }
                Assert.Equal("Fehler beim Registrieren: Die Seriennummer 010000MUSTERXX ist nicht bekannt.", shown);
                // After the refusal the registration still has the serial it had before the
                // attempt.
                Assert.False(form.IstRegistriert);
                Assert.Equal("______DRAVOTIX", form.Registration.Seriennummer);
            }
        }

        [UiFact]
        public void FeesNeedTheGeschaeftsraumAndTheFeeCalculationSwitch()
        {
            Assert.False(MainForm.HatGebuehren(false));
            Assert.False(MainForm.HatGebuehren(true)); // no --showGebuehren here

            // The program reads the switch from its process's command line: a program beside it, started with the switch, answers.
            var program = new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath;
            // The helper exe is written beside the program's assembly, which it references, so the
            // process started under mono finds that assembly next to it.
            var exe = Path.Combine(Path.GetDirectoryName(program), "FeeSwitch.exe");
            // The tiny program prints HatGebuehren(false) and HatGebuehren(true) separated by one
            // space.
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { program, "System.dll", "System.Windows.Forms.dll" }, exe) { GenerateExecutable = true },
                "static class P { static void Main() { System.Console.Write(Cylanor.MainForm.HatGebuehren(false) + \" \" + Cylanor.MainForm.HatGebuehren(true)); } }");
            Assert.Empty(compiled.Errors);
            try
            {
                // Started with --showGebuehren, only the Geschäftsraum call answers true, which
                // gives "False True".
                using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" --showGebuehren") { UseShellExecute = false, RedirectStandardOutput = true }))
                    Assert.Equal("False True", process.StandardOutput.ReadToEnd());
            }
            finally
            {
                // The helper is deleted in finally, so a failed assert leaves no exe behind.
                File.Delete(exe);
            }
        }

        [UiTheory]
        [InlineData(false)]
        [InlineData(true)]
        public void ANewerVersionIsOfferedAtStartUnlessTurnedOffForIt(bool turnedOff)
        {
            // The tree is temp/<guid>/cylanor: UpdateServer lists <folder>/<directory>, so the
            // parent is its folder and "cylanor" the directory asked for.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "cylanor"));
            // Only the name matters, since it carries the version 1.1.0; the content is never
            // checked.
            File.WriteAllText(Path.Combine(folder.FullName, "Cylanor-1.1.0.txt"), "release");
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheck", turnedOff ? 1 : 0);
            // Major and minor are both set to 1, matching the 1.1 in the release file's name.
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheckMajor", 1);
            Registry.SetValue(MainForm.RegistryKeyName, "SuppressVersionCheckMinor", 1);
            try
            {
                // The folder path is quoted because the temp path may hold spaces.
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
                        // DoEvents lets the check at start run and open the offer while the
                        // handler is still registered.
                        Application.DoEvents();
                    }
                    Assert.Equal(!turnedOff, offered);
                    Assert.Equal(turnedOff ? null : $"http://127.0.0.1:{server.Port}/files/cylanor/Cylanor-1.1.0.txt", form.Download);
                }
            }
            finally
            {
                // Deleting the parent removes the whole guid folder with its subfolder and file.
                folder.Parent.Delete(true);
            }
        }
    }
}
