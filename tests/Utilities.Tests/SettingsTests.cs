/*
 * Checks the settings stores: typed values written to an ini file through one SettingsIniFile and
 * read through a second; a command line store that reads back a value set without a dash; and the
 * AssemblyValues pair applied to this test assembly. The ini test writes to a uniquely named
 * temporary file and deletes it in finally, even when an assertion fails.
 */
using System;
using System.IO;
using Utilities.Settings;
using Xunit;

[assembly: AssemblyValues("ini", "${startdir}app.ini")]

namespace Utilities.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void IniFile_StoresAndReadsTypedValues()
        {
            // A new GUID in the name keeps repeated runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "utilities-tests-settings-" + Guid.NewGuid() + ".ini");
            try
            {
                ISettings written = new SettingsIniFile(file);
                Assert.True(written.SetString("Proxy", "Address", "http://127.0.0.1:3128"));
                Assert.True(written.SetBoolean("Proxy", "UseProxy", true));
                Assert.True(written.SetTimeSpan("Sync", "Interval", new TimeSpan(1, 2, 5, 3)));

                // A second instance on the same path shows that the values reached the file and
                // were not held only by the writer.
                ISettings read = new SettingsIniFile(file);
                Assert.True(read.GetString("Proxy", "Address", out string address));
                Assert.Equal("http://127.0.0.1:3128", address);
                Assert.True(read.GetBoolean("Proxy", "UseProxy", out bool useProxy));
                Assert.True(useProxy);
                Assert.True(read.GetTimeSpan("Sync", "Interval", out TimeSpan interval, TimeSpan.Zero));
                Assert.Equal(new TimeSpan(1, 2, 5, 3), interval);

                // A missing key returns false but still sets the out value to the given default.
                Assert.False(read.GetInteger("Proxy", "Port", out int port, 8080));
                Assert.Equal(8080, port);
                // The overload without a default reports a missing key as None.
                Assert.True(read.GetTimeSpan("Sync", "Missing").IsNone);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Commandline_ReadsBackAPersistentValueSetWithoutDash()
        {
            // Built from a program name alone, with true as the last argument. The value is set
            // and then read back under the same empty section and the name out.
            var commandline = new SettingsCommandline(new[] { "app.exe" }, CommandlineFormat.Auto, true);
            Assert.True(commandline.SetString("", "out", "a.txt"));
            Assert.True(commandline.GetString("", "out", out string value, string.Empty));
            Assert.Equal("a.txt", value);
        }

        [Fact]
        public void AssemblyValues_AppliedToAnAssemblyGiveTheirPairs()
        {
            Assert.Equal("${startdir}app.ini", AssemblyValuesAttribute.GetFirst(typeof(SettingsTests).Assembly).Data["ini"]);
        }
    }
}
