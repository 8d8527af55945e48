/*
 * Tests WacsControlProvider against a broker running on this machine. Broker connects, declares
 * the command exchange, binds a temporary queue under one routing key, decodes the JSON commands
 * that arrive, and polls until a condition holds. In the first test, a listener answers each
 * command on the reply queue named in its properties. The test checks the user name and 60000 ms
 * expiration of the sent command, and that the reply is raised with the correlation id that
 * SendCommand returned. The second test shows that once the connection is disposed, SendCommand
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// The broker that the tests use: the local rabbitmq-server.
    /// </summary>
    public static class Broker
    {
        /// <summary>
        /// The broker on this machine at the standard port 5672.
        /// </summary>
        public static Connection Connect() => new Connection("localhost", 5672, "guest", "guest");

        /// <summary>
        /// The provider publishes commands to this exchange; the listeners below bind their queues
        /// to it.
        /// </summary>
        public static IExchange Commands(IConnection connection) =>
            connection.ExchangeFactory.CreateExchange("command_control_exchange", ExchangeType.Direct, true, false);

        /// <summary>
        /// A queue bound to the command exchange under the routing key, collecting what arrives.
        /// </summary>
        public static List<(ExWacsControlCommand Command, MessageProperties Properties)> Listen(IExchange exchange, string routingKey, Action<ExWacsControlCommand, MessageProperties> onCommand = null)
        {
            var received = new List<(ExWacsControlCommand, MessageProperties)>();
            // The Guid in the queue name keeps each listener's queue separate, and the queue is
            // bound only to the given routing key.
            var queue = exchange.QueueFactory.CreateQueue("test-" + Guid.NewGuid(), false, true, true, new List<string> { routingKey });
            queue.OnMessageReceived += (body, properties) =>
            {
                var command = JsonSerializerUtility.Deserialize<ExWacsControlCommand>(Encoding.UTF8.GetString(body));
                // Messages are added from the delivery callback while the test thread polls the
                // list, so the add is locked.
                lock (received) received.Add((command, properties));
                // The optional callback runs after the command is recorded, so a reply sent from
                // it already has the command counted.
                onCommand?.Invoke(command, properties);
            };
            return received;
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            // Polls every 50 ms until the condition holds or time runs out (10 s by default); a
            // timeout returns quietly, so the assertion after it is what reports failure.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end) Thread.Sleep(50);
        }
    }

    internal class LoggedInClient : WacsRestClient
    {
        /// <summary>
        /// UserName is set directly, with no login call; the test below checks that the provider
        /// stamps this name on the commands it sends.
        /// </summary>
        public LoggedInClient(string userName) : base("localhost", 1)
        {
            UserName = userName;
        }
    }

    public class WacsControlProviderTests
    {
        [Fact]
        public void ACommandReachesTheSiteAndItsReplyComesBackCorrelated()
        {
            using (var connection = Broker.Connect())
            {
                var siteExchange = Broker.Commands(connection);
                var received = Broker.Listen(siteExchange, "WacsCommand.SiteManager.42", (command, properties) =>
                {
                    // Answer as a site manager would: on the same exchange, to the reply queue.
                    var reply = new ExWacsControlCommandResponse();
                    reply.ConvertFrom(new RestartServerCommandResponse { SiteId = 42, Result = WacsCommandResult.Success });
                    // Sends the reply to properties.ReplyToQueue and passes the incoming
                    // properties back, so the reply keeps the correlation data of the request.
                    siteExchange.PublishMessage(Encoding.UTF8.GetBytes(JsonSerializerUtility.Serialize(reply)), properties.ReplyToQueue, properties);
                });

                var provider = new WacsControlProvider(connection, new LoggedInClient("operator"));
                var responses = new List<WacsControlCommandResponse>();
                // The event is raised off the test thread, so adds are locked.
                provider.ResponseReceived += response => { lock (responses) responses.Add(response); };

                // SendCommand returns the correlation id; the reply is expected to carry this same
                // id.
                var correlationId = provider.SendCommand(42, new RestartServerCommand());
                Broker.WaitFor(() => responses.Count > 0);

                var sent = Assert.Single(received);
                Assert.Equal("operator", sent.Command.ConvertTo().UserName);
                // Expiration is a per-message time-to-live in milliseconds, as a string: 60000 is
                // one minute.
                Assert.Equal("60000", sent.Properties.Expiration);
                var response = Assert.IsType<RestartServerCommandResponse>(Assert.Single(responses));
                Assert.Equal(correlationId, response.CorrelationId);
                Assert.Equal(42, response.SiteId);

                // The third argument replaces the client's user name, so the second command
                // carries override.
                Assert.NotNull(provider.SendCommand(42, new RestartServerCommand(), "override"));
                Broker.WaitFor(() => received.Count > 1);
                Assert.Equal("override", received[1].Command.ConvertTo().UserName);
                provider.Dispose();
            }
        }

        [Fact]
        public void AClosedConnectionSendsNothing()
        {
            var connection = Broker.Connect();
            var provider = new WacsControlProvider(connection, new LoggedInClient("operator"));
            // The connection is disposed after the provider has been built on it.
            connection.Dispose();

            Assert.Null(provider.SendCommand(42, new RestartServerCommand()));
        }
    }
}
