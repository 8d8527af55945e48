/*
 * Starts the transaction server executable under mono in its own temporary folder and drives it
 * over the broker the way the gateway does, checking login, command replies, the WAVE connection
 * and restart; the WAVE REST client is also tested directly. TransactionServer owns the child
 * process, its captured standard output and the folder, and removes the folder only after the
 * process has stopped. CommandSender owns one broker connection and a control provider, and
 * matches each reply to its command by correlation id. Tests create the server before the sender,
 * so `using` disposes the sender first and closes its connection before the server gets SIGTERM.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.EventRule.WaveTransfer;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.Api;
using Elmebex.Wacs.Wave.Api.Model;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// The TS program started as README says, in a fresh folder, against the stand-ins that
    /// run-tests.sh starts (gateway on 8080, WAVE on 7001); Dispose stops it with SIGTERM.
    /// </summary>
    public sealed class TransactionServer : IDisposable
    {
        public const string LoginId = "ts-service";
        public const string Password = "ts-secret";
        private readonly Process _process;
        private readonly List<string> _output = new List<string>();
        /// <summary>
        /// A new Guid per instance gives each server its own working folder, so servers running at
        /// the same time never share a Configuration.xml.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ts-" + Guid.NewGuid());

        public TransactionServer(string password = Password, bool waitUntilReceiving = true)
        {
            Directory.CreateDirectory(Folder);
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elmebex.Wacs.Wave.TransactionServer.exe");
            // The exe path is quoted so that a base directory containing spaces stays one
            // argument; the login id and password follow it, and the password parameter lets a
            // test pass a wrong one.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {LoginId} {password}")
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _process = Process.Start(start);
            // The handler is attached before BeginOutputReadLine so no line is missed. Lines
            // arrive on another thread while Output reads them, hence the lock. A null Data marks
            // the end of the stream and is skipped.
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            _process.BeginOutputReadLine();
            if (waitUntilReceiving)
            {
                // Also stops waiting once the process exits, so a refused login fails quickly
                // instead of using the full 30 seconds; the Assert then fails with the output
                // captured so far.
                Broker.WaitFor(() => Output.Contains("Receiving commands") || _process.HasExited, 30000);
                Assert.Contains("Receiving commands", Output);
            }
        }

        /// <summary>
        /// Copies the lines under the lock into one new string per call, so each check sees a
        /// snapshot of the output at that moment.
        /// </summary>
        public string Output { get { lock (_output) return string.Join("\n", _output); } }

        public int WaitForExit()
        {
            // The Assert fails if the process is still running after 30 seconds, and ExitCode is
            // read only after the process has exited.
            Assert.True(_process.WaitForExit(30000));
            return _process.ExitCode;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                // SIGTERM is sent with the kill command so the program can shut down on its own;
                // if it is still running 15 seconds later it is killed. The folder is deleted only
                // after this, because the running process uses it as its working directory.
                Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
                if (!_process.WaitForExit(15000)) _process.Kill();
            }
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Sends TS commands over the broker as the gateway does, and waits for the correlated reply.
    /// </summary>
    public sealed class CommandSender : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the connection already exists
        /// when the provider is built on it.
        /// </summary>
        private readonly Common.Rabbitry.Topology.Connection _connection = Broker.Connect();
        private readonly WacsControlProvider _provider;
        private readonly List<WacsControlCommandResponse> _responses = new List<WacsControlCommandResponse>();

        public CommandSender()
        {
            _provider = new WacsControlProvider(_connection, new LoggedInClient("gateway"));
            // Every response is collected whatever its id; Send picks its own reply out of this
            // list, and earlier replies stay in it.
            _provider.ResponseReceived += r => { lock (_responses) _responses.Add(r); };
        }

        public T Send<T>(WacsControlCommand command) where T : WacsControlCommandResponse
        {
            var id = _provider.SendCommand("WaveTSCommand.TransactionServerServiceManager", command);
            Func<WacsControlCommandResponse> reply = () => { lock (_responses) return _responses.FirstOrDefault(r => r?.CorrelationId == id); };
            // The result of WaitFor is ignored: after a timeout reply() is still null and
            // Assert.IsType fails, so no separate check is needed.
            Broker.WaitFor(() => reply() != null, 30000);
            return Assert.IsType<T>(reply());
        }

        /// <summary>
        /// Every field is fixed except the WAVE password, which the failing-connection test sets to
        /// "wrong".
        /// </summary>
        public static ConnectWaveTSCommand Connect(string wavePassword = "wave-secret") => new ConnectWaveTSCommand
        {
            Configuration = new WaveTSConfiguration
            {
                WaveAddress = "127.0.0.1", WavePort = 7001, WaveUser = "admin", WavePassword = wavePassword,
                TSUser = "wave-caller", TSPassword = "caller-secret"
            }
        };

        public void Dispose()
        {
            // The provider is disposed before the connection it was built on.
            _provider.Dispose();
            _connection.Dispose();
        }
    }

    public class TransactionServerStartTests
    {
        [Fact]
        public void ItLogsInAndAnswersACommand()
        {
            using (var server = new TransactionServer())
            using (var sender = new CommandSender())
            {
                Assert.Contains("Logged in to the gateway as ts-service", server.Output);
                // With no Connect command sent first, the camera request fails, but a reply still
                // comes back, which shows the server answers commands.
                var cameras = sender.Send<GetWaveCamerasTSCommandResponse>(new GetWaveCamerasTSCommand());
                Assert.False(cameras.Success);
                Assert.Equal(WacsCommandResult.Failed, cameras.Result);
                Assert.True(File.Exists(Path.Combine(server.Folder, "Configuration.xml")));
            }
        }

        [Fact]
        public void AWrongPasswordEndsIt()
        {
            // Passing false skips the wait for "Receiving commands", which a refused login never
            // prints.
            using (var server = new TransactionServer("wrong", false))
            {
                // The exit code is expected to equal the numeric value of
                // AuthResponseCode.UnAuthorized.
                Assert.Equal((int)AuthResponseCode.UnAuthorized, server.WaitForExit());
                Assert.Contains("Login refused: UnAuthorized", server.Output);
            }
        }
    }

    public class TransactionServerCommandTests
    {
        [Fact]
        public void ConnectThenGetCamerasThenRestart()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                var connected = sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect());
                Assert.True(connected.WaveIsConnected);
                Assert.True(connected.WaveTSIsConnected);
                Assert.Equal(8088, connected.WaveTSServerPort);
                Assert.False(string.IsNullOrEmpty(connected.WaveTSServerIP));
                Assert.Equal(WacsCommandResult.Success, connected.Result);

                var cameras = sender.Send<GetWaveCamerasTSCommandResponse>(new GetWaveCamerasTSCommand());
                Assert.True(cameras.Success);
                Assert.Equal("{5f0c6a8e-0001-4000-8000-000000000001}", cameras.Server.id);
                // The sequence comparison checks the camera order as well as the names.
                Assert.Equal(new[] { "Lobby", "Car park" }, cameras.Cameras.Select(c => c.name));

                var restarted = sender.Send<RestartWaveTSCommandResponse>(new RestartWaveTSCommand());
                Assert.True(restarted.Success);
                Assert.True(restarted.WaveStatus);
                Assert.True(restarted.TSStatus);
                Assert.Equal(WacsCommandResult.Success, restarted.Result);
            }
        }

        [Fact]
        public void AWrongWavePasswordAnswersWaveNotConnected()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                var connected = sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect("wrong"));
                Assert.False(connected.WaveIsConnected);
                Assert.Equal(WacsCommandResult.Failed, connected.Result);
                // After a failed connect, a camera request sent on the same server still fails.
                Assert.False(sender.Send<GetWaveCamerasTSCommandResponse>(new GetWaveCamerasTSCommand()).Success);
            }
        }
    }

    public class WaveRestClientTests
    {
        [Fact]
        public void ExecuteRenewsAnExpiredSession()
        {
            var wave = new WaveRestClient("127.0.0.1", 7001, "short-session", "wave-secret", new ConsoleLogger());
            Assert.True(wave.Connect());
            // The pause of 2.5 seconds is meant to outlast this account's session, so Execute has
            // to succeed after the session has lapsed.
            System.Threading.Thread.Sleep(2500);

            var server = wave.Execute<WaveServer>(WaveRestAPIConstant.Resource.GetServers, null, WaveRestAPIConstant.Method.GET);
            Assert.Equal("{5f0c6a8e-0001-4000-8000-000000000001}", server.id);
        }

        [Fact]
        public void AWrongAccountDoesNotConnect()
        {
            // A refused login makes Connect return false rather than throw.
            Assert.False(new WaveRestClient("127.0.0.1", 7001, "admin", "wrong", new ConsoleLogger()).Connect());
        }
    }
}
