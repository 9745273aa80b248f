/*
 * Starts the phone app as a dotnet child process over a given data folder, feeds it commands on
 * standard input and collects its standard output into a shared buffer. Do writes the commands
 * plus a numbered marker, polls the buffer until the marker's prompt line appears, then clears the
 * buffer and splits what came before into one screen per command. Dispose sends quit and waits for
 * the process to exit, so a later phone on the same folder starts only after this one has stopped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ralsaza.Tests.Server;
using Xunit;

namespace Ralsaza.Tests.App
{
    /// <summary>
    /// The stand-in phone program, run as a child process with its own data folder, driven by typed commands.
    /// </summary>
    sealed class Phone : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();
        /// <summary>
        /// Counts calls to Do so each marker is unique, and a marker left from an earlier call
        /// cannot end a later wait.
        /// </summary>
        private int _marks;

        public Phone(string data)
        {
            var dir = AppContext.BaseDirectory;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(dir, "AndroidDevice.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(data);
            // Points the child's certificate lookup at the localhost certificate copied beside the
            // tests, for its HTTPS calls to the test server.
            start.Environment["SSL_CERT_FILE"] = Path.Combine(dir, "localhost.crt");
            _process = Process.Start(start);
            // Output arrives on another thread, so the buffer is only touched under its own lock,
            // here and in Do.
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
        }

        /// <summary>
        /// Runs the commands and gives the screens they printed, one per command (the starting screen when none).
        /// </summary>
        public string[] Do(params string[] commands)
        {
            var mark = "# " + ++_marks;
            foreach (var command in commands.Append(mark))
            {
                _process.StandardInput.WriteLine(command);
            }
            var text = "";
            for (var waited = 0; !text.Contains("> " + mark + "\n"); waited += 50)
            {
                // Gives up after 60000 ms of 50 ms polls, or at once if the process has exited,
                // and shows the output gathered so far.
                Assert.True(waited < 60000 && !_process.HasExited, "The phone stopped:\n" + text);
                Thread.Sleep(50);
                lock (_output) text = _output.ToString();
            }
            lock (_output) _output.Clear();
            Assert.DoesNotContain("FATAL EXCEPTION", text);
            // Screens are split at each new prompt line; with five commands and a starting screen
            // in the output there are six pieces, and the Skip below keeps the last five.
            var screens = text.Substring(0, text.IndexOf("> " + mark + "\n")).Split("\n> ");
            return commands.Length == 0 ? screens : screens.Skip(screens.Length - commands.Length).ToArray();
        }

        /// <summary>
        /// The screen after the last command.
        /// </summary>
        public string Last(params string[] commands)
        {
            return Do(commands).Last();
        }

        public void Dispose()
        {
            _process.StandardInput.WriteLine("quit");
            _process.WaitForExit();
            _process.Dispose();
        }

        public static string[] SignIn(ServerFixture server, string user, string password, string pincode = "1234")
        {
            return new[]
            {
                "type txtServer localhost:" + new Uri(server.Url).Port, "type txtUsername " + user, "type txtPassword " + password,
                "type viewPincode " + pincode, "click btnLogin"
            };
        }
    }
}
