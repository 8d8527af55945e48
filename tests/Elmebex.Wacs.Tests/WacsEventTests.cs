/*
 * Publishes WacsEvent messages to the WACS topic exchange and reads back, over HTTPS from the WAVE
 * service on port 7001, the generic events it recorded, then checks their source, caption,
 * timestamp and description lines. Each test starts a transaction server, connects it to WAVE
 * through a CommandSender, and only then publishes. Publish counts the recorded events before
 * sending, so it returns only the events that its own messages produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model.Events;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// WACS events published on the event exchange, as a site manager does, reach the WAVE
    /// stand-in as generic events once the TS is connected to WAVE.
    /// </summary>
    public class WacsEventTests
    {
        private static List<JObject> WaveEvents()
        {
            using (var client = new WebClient())
            {
                // DateParseHandling.None keeps the timestamp as its raw text, so the tests can
                // compare the exact string including milliseconds and the Z suffix.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<JObject>>(client.DownloadString("https://127.0.0.1:7001/standin/events"),
                    new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None });
            }
        }

        /// <summary>
        /// Publishes the events and gives back what WAVE recorded after the last of them.
        /// </summary>
        private static List<JObject> Publish(int expected, params WacsEvent[] events)
        {
            // This baseline assumes the recorded list only grows, so skipping this many entries
            // later leaves only the new events.
            int before = WaveEvents().Count;
            using (var connection = Broker.Connect())
            {
                var exchange = connection.ExchangeFactory.CreateExchange("wacs_event_exchange", ExchangeType.Topic, true, false);
                foreach (var wacsEvent in events)
                {
                    // Each event is routed by the key mapped from its event code, so consumers
                    // bound to particular codes receive it.
                    var routingKey = EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(wacsEvent.eventCode);
                    exchange.PublishMessage(Encoding.UTF8.GetBytes(JsonSerializerUtility.Serialize(wacsEvent)), routingKey, new MessageProperties());
                }
            }
            // Waits until at least the expected number of new events are recorded, using WaitFor's
            // default timeout.
            Broker.WaitFor(() => WaveEvents().Count >= before + expected);
            // An extra half second lets unexpected additional events arrive too, so count checks
            // such as Assert.Single can catch them.
            System.Threading.Thread.Sleep(500);
            return WaveEvents().Skip(before).ToList();
        }

        /// <summary>
        /// Every event gets the same UTC time, which is why the timestamp assertion can be exact;
        /// card is left null for events that carry no card.
        /// </summary>
        private static WacsEvent Event(WacsEventCode code, int siteId, int board, int index, string card = null) => new WacsEvent
        {
            eventCode = code,
            source = new WacsEventSource { id = siteId, boardNumber = board, ioIndex = index },
            occuredDateTime = new DateTime(2026, 3, 4, 5, 6, 7, 890, DateTimeKind.Utc),
            cardNumber = card
        };

        /// <summary>
        /// Joins the type letter, the device string and the event code's integer value with
        /// underscores.
        /// </summary>
        private static string Source(char type, string device, WacsEventCode code) => $"{type}_{device}_{(int)code}";

        [Fact]
        public void CardEventsNameDoorHolderCardAndCompany()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                // The WAVE connection has to be up before publishing, so it is asserted here.
                Assert.True(sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect()).WaveIsConnected);
                var recorded = Publish(2,
                    Event(WacsEventCode.GrantAccessNormal, 3, 1, 0, "1001"),
                    Event(WacsEventCode.GrantAccessNormal, 3, 1, 0, "2002"));

                Assert.Equal(2, recorded.Count);
                var employee = recorded[0];
                Assert.Equal(Source('D', "3_11_21_0", WacsEventCode.GrantAccessNormal), (string)employee["source"]);
                Assert.Equal("Access granted", (string)employee["caption"]);
                Assert.Equal("2026-03-04T05:06:07.890Z", (string)employee["timestamp"]);
                var description = (string)employee["description"];
                // The trailing \n ends the match at the end of the line, so a longer value on the
                // same line would not pass.
                Assert.Contains("Type: Normal\n", description);
                Assert.Contains("Location: HQ Ground floor\n", description);
                Assert.Contains("Door Or Lift: Front door\n", description);
                Assert.Contains("Name: John Smith\n", description);
                Assert.Contains("Card Number: 1001\n", description);
                Assert.Contains("Company: Elmebex\n", description);
                Assert.Contains("Device: Main building( Door board )\n", description);

                var visitor = (string)recorded[1]["description"];
                Assert.Contains("Name: [VISITOR] Jane Roe\n", visitor);
                Assert.Contains("Company: Acme Visitors\n", visitor);
            }
        }

        [Fact]
        public void DoorInputAndOutputEventsHaveTheirSources()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect());
                var recorded = Publish(3,
                    Event(WacsEventCode.DoorForcedAlarmOccured, 3, 1, 1),
                    Event(WacsEventCode.InputPointAlarmOccured, 3, 2, 2),
                    Event(WacsEventCode.RelayOn, 3, 2, 3));

                Assert.Equal(new[]
                {
                    Source('D', "3_11_21_1", WacsEventCode.DoorForcedAlarmOccured),
                    Source('I', "3_11_22_2", WacsEventCode.InputPointAlarmOccured),
                    Source('O', "3_11_22_3", WacsEventCode.RelayOn)
                }, recorded.Select(e => (string)e["source"]));
                Assert.Contains("Type: Emergency\n", (string)recorded[0]["description"]);
                Assert.Contains("Door Or Lift: Back door\n", (string)recorded[0]["description"]);
                Assert.Contains("Device: Smoke detector ( IO board )\n", (string)recorded[1]["description"]);
                Assert.Contains("Device: Siren ( IO board )\n", (string)recorded[2]["description"]);
            }
        }

        [Fact]
        public void UnknownDoorsGoOnAsLiftsWhileUnknownBoardsAndUnsyncedCodesSendNothing()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect());
                // Three events are published but only one is expected back: the first (board 9)
                // and the second (door-held alarm) must record nothing.
                var recorded = Publish(1,
                    Event(WacsEventCode.DoorForcedAlarmOccured, 3, 9, 0),
                    Event(WacsEventCode.DoorHeldAlarmOccured, 3, 1, 0),
                    Event(WacsEventCode.GrantAccessNormal, 3, 1, 3, "1001"));

                var lift = Assert.Single(recorded);
                // The expected device string differs from the published index 3, and the Door Or
                // Lift line names a lift.
                Assert.Equal(Source('D', "3_11_21_1", WacsEventCode.GrantAccessNormal), (string)lift["source"]);
                Assert.Contains("Door Or Lift: Lift A\n", (string)lift["description"]);
                // The trailing \n means the location line holds only this value.
                Assert.Contains("Location: HQ\n", (string)lift["description"]);
            }
        }
    }
}
