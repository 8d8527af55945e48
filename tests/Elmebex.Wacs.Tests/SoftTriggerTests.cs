/*
 * Tests the transaction server's HTTP listener for soft triggers. Call sends an empty HTTPS POST
 * to port 8088 on loopback. It adds an Authorization header made of a scheme and the base64 of an
 * account string, then closes the response. Two tests start a TransactionServer and a
 * CommandSender, connect with ConnectWaveTS and listen for the commands published to sites 3 and
 * 4. They check what each known param publishes, and that bad or missing credentials, a missing or
 * unknown param, or another scheme publish nothing while a later valid call still works. The last
 * test builds a WaveTSHttpListener directly and shows it still raises RequestReceived after being
 * stopped and started again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.Api;
using Unity;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// WAVE calling the TS's soft-trigger listener, after ConnectWaveTS, with the site managers of
    /// the gateway stand-in's sites 3 and 4 listening on the broker.
    /// </summary>
    public class SoftTriggerTests
    {
        private static void Call(string query, string account = "wave-caller:caller-secret", string scheme = "Basic ")
        {
            // The query string carries the param that picks the soft trigger.
            var request = (HttpWebRequest)WebRequest.Create("https://127.0.0.1:8088/" + query);
            request.Method = "POST";
            request.ContentLength = 0;
            request.Timeout = 10000;
            // A null account sends no Authorization header at all.
            if (account != null)
            {
                request.Headers["Authorization"] = scheme + Convert.ToBase64String(Encoding.UTF8.GetBytes(account));
            }
            // GetResponse throws on an error status, so every call below, the rejected ones
            // included, must get a success reply for the test to go on.
            request.GetResponse().Close();
        }

        [Fact]
        public void KnownParamsPublishTheirDoorAndRelayCommands()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            using (var connection = Broker.Connect())
            {
                var site3 = Broker.Listen(Broker.Commands(connection), "WacsCommand.SiteManager.3");
                var site4 = Broker.Listen(Broker.Commands(connection), "WacsCommand.SiteManager.4");
                // The connection is made first; the calls below then expect the listener to
                // publish commands.
                Assert.True(sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect()).WaveTSIsConnected);

                // open-front unlocks door 1 on board 1 of controller 11 at site 3, with the
                // command sent as user ts-service.
                Call("?param=open-front");
                Broker.WaitFor(() => site3.Count == 1);
                var unlock = Assert.IsType<LockUnlockDoorsCommand>(site3[0].Command.ConvertTo());
                Assert.Equal(DoorCommandMode.UnLock, unlock.commandMode);
                var door = Assert.Single(unlock.doors);
                Assert.Equal((11, 1, 1), (door.controllerId, door.boardNumber, door.doorNumber));
                Assert.Equal("ts-service", unlock.UserName);

                Call("?param=siren-on");
                Broker.WaitFor(() => site3.Count == 2);
                var relay = Assert.IsType<SetRelayOnOrOffCommand>(site3[1].Command.ConvertTo());
                // siren-on turns on output 3 of board 2 on controller 11.
                Assert.Equal((11, 2, 3, true), (relay.controllerId, relay.boardNumber, relay.outputNumber, relay.relayOnOrOff));

                // lock-warehouse publishes two commands to site 4, in order: a lock, then clearing
                // the forced-door alarm on door 2. Site 3 staying at 2 shows nothing was sent
                // there.
                Call("?param=lock-warehouse");
                Broker.WaitFor(() => site4.Count == 2);
                var commands = site4.Select(c => c.Command.ConvertTo()).ToList();
                Assert.Equal(DoorCommandMode.Lock, Assert.IsType<LockUnlockDoorsCommand>(commands[0]).commandMode);
                Assert.Equal(2, Assert.IsType<ClearForcedDoorAlarmCommand>(commands[1]).controllerBoardDoorSet.doorNumber);
                Assert.Equal(2, site3.Count);
            }
        }

        [Fact]
        public void BadRequestsPublishNothingAndTheListenerServesOn()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            using (var connection = Broker.Connect())
            {
                var site3 = Broker.Listen(Broker.Commands(connection), "WacsCommand.SiteManager.3");
                sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect());

                Call("?param=open-front", "wave-caller:wrong");
                Call("?param=open-front", null);
                Call("");
                Call("?param=unknown");
                Call("?param=open-front", "x", "Bearer ");
                // A fixed wait, because there is no condition to poll for when nothing should
                // arrive; 1.5 s gives any wrongly published command time to show up.
                System.Threading.Thread.Sleep(1500);
                Assert.Empty(site3);

                // After all the rejected calls, the same listener still serves a valid one.
                Call("?param=open-front");
                Broker.WaitFor(() => site3.Count == 1);
                Assert.Single(site3);
            }
        }

        [Fact]
        public void AListenerCanBeStoppedAndStartedAgain()
        {
            var gateway = new WacsRestClient("127.0.0.1", 8080);
            gateway.Login(TransactionServer.LoginId, TransactionServer.Password);
            var container = new UnityContainer();
            container.RegisterInstance<ILogger>(new ConsoleLogger());
            container.RegisterInstance<IWacsDataProvider>(gateway);
            // NetworkCredential converts the plain text into the SecureString that the listener
            // takes.
            var listener = new WaveTSHttpListener(container, 8088, "wave-caller", new NetworkCredential(string.Empty, "caller-secret").SecurePassword);
            var requests = new List<WaveHttpRequest>();
            listener.RequestReceived += request => { lock (requests) requests.Add(request); };

            // A Stop followed by two Start/Stop rounds must still end with a running listener.
            listener.Stop();
            listener.Start();
            listener.Stop();
            listener.Start();
            Assert.True(listener.IsRunning);
            Call("?param=open-front");
            Broker.WaitFor(() => requests.Count == 1);
            // The param is read from the query string into the request raised by the event.
            Assert.Equal("open-front", Assert.Single(requests).param);
            listener.Stop();
            listener.Dispose();
        }
    }
}
