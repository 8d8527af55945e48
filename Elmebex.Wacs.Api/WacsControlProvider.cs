/*
 * Sends control commands over a message broker and raises replies as events. The constructor
 * declares a durable direct exchange and creates a reply queue named by a fresh Guid, bound under
 * that same name. SendCommand sets the user name, converts the command, serializes it to JSON and
 * publishes it as UTF-8. Each message gets a new correlation Guid, the reply queue name and a
 * per-message expiry, and that Guid is returned. Arriving replies are deserialized, tagged with
 * the correlation id from the message properties and passed to ResponseReceived, where callers
 * match them against the Guid they got back. Disposing detaches the handler and deletes the reply
 * queue.
 */
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Common.Utilities.Serializers;
using System;
using System.Collections.Generic;
using System.Text;

namespace Elmebex.Wacs.Api
{
    internal class WacsControlProvider : IWacsControlProvider, IDisposable
    {
        private IConnection _mqConnection;
        private IWacsDataProvider _dataProvider;
        private IExchange _exchange;
        private IQueue _responseQueue;
        protected bool m_bIsDisposed;
        /// <summary>
        /// Sent as the message Expiration, so a command that the broker has not delivered within
        /// 60000 ms may be discarded.
        /// </summary>
        private int _commandExpiryInMilliSeconds = 60000; // 60 seconds
        private string _responseQueueName = string.Empty;
        private List<string> _routingPatterns = new List<string>();



        public event Action<WacsControlCommandResponse> ResponseReceived;

        public WacsControlProvider(IConnection mqConnection, IWacsDataProvider dataProvider)
        {
            this._dataProvider = dataProvider;
            this._mqConnection = mqConnection;
            this._exchange = this._mqConnection.ExchangeFactory.CreateExchange("command_control_exchange", ExchangeType.Direct, true, false);
            // A new Guid per instance gives each provider its own reply queue, so replies to one
            // instance's commands land only there.
            this._responseQueueName = System.Guid.NewGuid().ToString();
            _routingPatterns.Add(this._responseQueueName);
            _responseQueue = this._exchange.QueueFactory.CreateQueue(this._responseQueueName, false, false, false, _routingPatterns);
            this._responseQueue.OnMessageReceived += _responseQueue_OnMessageReceived;


        }

        private void _responseQueue_OnMessageReceived(byte[] message, MessageProperties messageProperties)
        {
            string strJSON = System.Text.Encoding.UTF8.GetString(message);
            // ConvertTo may yield null; listeners are then still raised, with null and no
            // correlation id.
            WacsControlCommandResponse wacsCommandResponse = JsonSerializerUtility.Deserialize<ExWacsControlCommandResponse>(strJSON).ConvertTo();
            if (wacsCommandResponse != null)
            {
                // Guid.Parse throws if the reply lacks a correlation id or holds one that is not a
                // Guid, and in that case no listener is raised.
                wacsCommandResponse.CorrelationId = Guid.Parse(messageProperties.CorrelationId);
            }
            
            // Read once and called, so a listener removed on another thread meanwhile leaves no null
            // to call.
            ResponseReceived?.Invoke(wacsCommandResponse);
        }

        /// <summary>
        /// This where commands are published (sent) to the WACS Command and Control Service.
        /// AddOrModifyCardHolderCommand, DeleteCardCommand, and GetControllerStatusCommand are serialized and published to this method.
        /// 
        /// Service consumers can call this directory or call the overload which takes the siteId as a parameter.
        /// </summary>
        public Guid? SendCommand(int siteId, WacsControlCommand command, string overrideUserName = "")
        {
            // For example, siteId 42 gives the routing key "WacsCommand.SiteManager.42".
            var routingKey = string.Format("{0}.{1}", "WacsCommand.SiteManager", siteId);

            return this.SendCommand(routingKey, command, overrideUserName);
        }

        public Guid? SendCommand(string routingKey, WacsControlCommand command, string overrideUserName = "")
        {
            
            // With the connection closed nothing is published, the command is left unchanged and
            // the caller gets null instead of a Guid.
            if (this._mqConnection.IsOpen)
            {
                // This changes the caller's command object itself, so the chosen name stays on it
                // after the call.
                command.UserName = string.IsNullOrWhiteSpace(overrideUserName) ? _dataProvider.UserName : overrideUserName;
                ExWacsControlCommand exCommand = new ExWacsControlCommand();
                exCommand.ConvertFrom(command);
                var jsonCommandStr = JsonSerializerUtility.Serialize<ExWacsControlCommand>(exCommand);

                var msg = System.Text.Encoding.UTF8.GetBytes(jsonCommandStr);

                // The caller keeps this Guid to match the reply that ResponseReceived later
                // delivers.
                Guid correlationId = System.Guid.NewGuid();

                this._exchange.PublishMessage(msg,
                    routingKey,
                    new MessageProperties()
                    {
                        CorrelationId = correlationId.ToString(),
                        ReplyToQueue = this._responseQueueName,
                        Expiration = _commandExpiryInMilliSeconds.ToString()
                    });

                return correlationId;
            }

            return null;
}

        /// <summary>
        /// The finalizer passes false, so it leaves the queue and event subscription alone and only
        /// marks the instance disposed.
        /// </summary>
        ~WacsControlProvider()
        {
            InternalDispose(false);
        }

        public void Dispose()
        {
            InternalDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The m_bIsDisposed flag makes repeat calls do nothing; managed cleanup runs only when
        /// bdisposing is true.
        /// </summary>
        protected virtual void InternalDispose(bool bdisposing)
        {
            if (!m_bIsDisposed)
            {
                if (bdisposing)
                {
                    if (this._responseQueue != null)
                    {
                        this._responseQueue.OnMessageReceived -= _responseQueue_OnMessageReceived;
                        this._responseQueue = null;
                    }

                    if (this._exchange != null)
                    {
                        // The queue is deleted by its stored name. This runs only while _exchange
                        // is set, and _exchange itself is never cleared.
                        this._exchange.QueueFactory.DeleteQueue(this._responseQueueName);
                    }
                }

                m_bIsDisposed = true;
            }
        }

    }
}
