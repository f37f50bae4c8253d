using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Elvirix;
using Microsoft.AspNetCore.Builder;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elvirix.Tests
{
    /// <summary>
    /// One run of the app as a user has it: the server stand-in in-process on a free loopback port, the app's
    /// server setting pointed at it, fresh settings, the headless phone, and <c>new App()</c> as the launcher starts it.
    /// What the phone shows besides the page (alerts, toasts, opened addresses, crashes) is in <see cref="Output"/>.
    /// </summary>
    public sealed class PhoneSession : IAsyncDisposable
    {
        public const string AliceEmail = "alice.tan@example.com", AlicePassword = "Alice#2024";
        static readonly StringWriter _output = new StringWriter();
        static readonly string _settingsHome = Path.Combine(Path.GetTempPath(), "elvirix-tests-" + Environment.ProcessId);

        WebApplication _server;
        int _outputStart;

        static PhoneSession()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _settingsHome);
            var output = TextWriter.Synchronized(_output);
            Console.SetOut(output);
            Console.SetError(output);
            HeadlessPlatform.Init();
        }

        public static async Task<PhoneSession> StartAsync()
        {
            if (Directory.Exists(_settingsHome))
                Directory.Delete(_settingsHome, true);
            var session = new PhoneSession { _server = Server.ServerHost.Build(new[] { "--urls", "http://127.0.0.1:0" }) };
            await session._server.StartAsync();
            GlobalSettings.ServerBaseUrl = session._server.Urls.First();
            GlobalSettings.DeviceToken = "test-push-token";
            session.Launch();
            return session;
        }

        /// <summary>Starts the app again, as the phone's launcher does after the app was closed.</summary>
        public void Launch()
        {
            HeadlessPlatform.Invoke(() => new App().SendStart());
            HeadlessPlatform.WaitIdle();
        }

        public string Screen => Phone.Screen.Text;

        /// <summary>Alerts, toasts, opened addresses and "[crash]" lines since the session started.</summary>
        public string Output => _output.ToString().Substring(_outputStart);

        /// <summary>Performs the commands one by one, as typed on the phone stand-in; fails on one it cannot match.</summary>
        public string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                var problem = Phone.Screen.Do(command);
                Assert.True(problem == null, command + ": " + problem + "\n" + Screen);
            }
            return Screen;
        }

        /// <summary>Waits until the screen shows the text (the app loads in the background).</summary>
        public string WaitFor(string text, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            string screen;
            while (!(screen = Screen).Contains(text) && DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
                HeadlessPlatform.WaitIdle();
            }
            Assert.Contains(text, screen);
            return screen;
        }

        public void SignIn(string email = AliceEmail, string password = AlicePassword)
        {
            Do("type Your email " + email, "type Password " + password, "tap Sign In");
            WaitFor("tabs:");
        }

        public async ValueTask DisposeAsync()
        {
            HeadlessPlatform.WaitIdle();
            await _server.StopAsync();
            await _server.DisposeAsync();
        }

        PhoneSession()
        {
            _outputStart = _output.ToString().Length;
        }
    }
}
