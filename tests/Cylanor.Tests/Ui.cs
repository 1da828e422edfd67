using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Cylanor.Tests
{
    /// <summary>What the tests of the main window share: dialogs, buttons, the servers' stand-ins.</summary>
    internal static class Ui
    {
        /// <summary>Runs act on the form of type T once it shows, also inside a modal loop; after 20 s the top form is closed so that no test hangs.</summary>
        public static IDisposable OnOpen<T>(Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            var deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible); // the newest: a dialog opens after the forms it belongs to
                if (form == null && DateTime.Now < deadline)
                    return;
                timer.Dispose();
                if (form != null)
                    act(form);
                else
                    Application.OpenForms.Cast<Form>().LastOrDefault()?.Close();
            };
            timer.Start();
            return timer;
        }

        public static T Find<T>(Control parent, Func<T, bool> where) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                var found = control is T t && where(t) ? t : Find(control, where);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void Click(Control parent, string textOrName)
            => Find<Button>(parent, b => b.Text == textOrName || b.Name == textOrName).PerformClick();
    }

    /// <summary>A stand-in server of stubs/, started on a free port of this machine.</summary>
    internal sealed class Stub : IDisposable
    {
        private readonly Process process;
        public int Port { get; }

        public Stub(string exe, string args = "")
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Stub).Assembly.CodeBase).LocalPath), exe);
            process = Process.Start(new ProcessStartInfo("mono", $"\"{path}\" {Port} {args}") { UseShellExecute = false, RedirectStandardOutput = true });
            process.StandardOutput.ReadLine(); // "listening on …" once it accepts connections
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }

    /// <summary>The main window with the servers' addresses, which the program takes from its .config, pointed at a stand-in.</summary>
    internal sealed class MainFormAt : MainForm
    {
        public string Download;

        public MainFormAt(int port)
        {
            RegisterUrl = new Uri($"http://127.0.0.1:{port}/register");
            UpdateUrl = new Uri($"http://127.0.0.1:{port}/update");
            UpdateDirectory = "cylanor";
        }

        protected override void OpenDownload(string url) => Download = url;
    }
}
