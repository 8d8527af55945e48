/*
 * Listens on a direct, durable exchange for control commands and runs them one by one on a
 * queue-processor thread. It sends each result back as JSON when the sender named a reply queue.
 * Call StartReceiving after construction, and only with an open connection. The broker callback
 * only enqueues the raw bytes and properties. The processor thread decodes the UTF-8 JSON, calls
 * the executor and publishes the reply through the same exchange. Dispose detaches the handler and
 * disposes the processor, so later deliveries are dropped.
 */
using System;
using System.Text;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Common.Threading;
using Elmebex.Wacs.Common.Utilities.Serializers;

namespace Elmebex.Wacs.Wave.TransactionServer
{
    class WaveTSCommandReceiver : IDisposable
    {
        private readonly IWaveTSControlCommandExecutor _waveTSCommandExecutor;
        private readonly IConnection _mqConnection;
        private IExchange _exchange;
        private IQueue _queue;
        private GenericQueueProcessorThread<WaveTSControlCommandMessage> _waveTSCommandProcessor;
        private readonly ILogger _logger;
        private bool _started;
        private bool _disposed;

        public WaveTSCommandReceiver(IConnection connection, IWaveTSControlCommandExecutor commandExecutor, ILogger logger)
        {
            _mqConnection = connection;
            _waveTSCommandExecutor = commandExecutor;
            _logger = logger;

            // The processor thread is created here but does not run until StartReceiving starts
            // it, and ProcessReceivedCommand runs on that thread.
            _waveTSCommandProcessor = new GenericQueueProcessorThread<WaveTSControlCommandMessage>(ProcessReceivedCommand, "WaveTSControlCommandProcessorThread");
        }

        ~WaveTSCommandReceiver()
        {
            InternalDispose(false);
        }

        public void StartReceiving()
        {
            // With a closed connection nothing is declared and Started stays false.
            if (!_mqConnection.IsOpen)
            {
                _logger.Warn("Failed to receive message from queue: Not connected");
                return;
            }

            IQueue queue = null;
            try
            {
                // Get Exchange & Queue From RabbitMQ
                _exchange = _mqConnection.ExchangeFactory.CreateExchange("command_control_exchange", ExchangeType.Direct, true, false);

                // The same string is the queue name and its only routing key, so the queue gets
                // just messages published with this key.
                const string waveTsCommandKey = "WaveTSCommand.TransactionServerServiceManager";
                var routingKeys = new System.Collections.Generic.List<string>() { waveTsCommandKey };

                queue = _exchange.QueueFactory.CreateQueue(waveTsCommandKey, false, false ,false ,routingKeys);
            }
            catch (Exception ex)
            {
                _logger.Warn("Failed to make message queue: " + ex.Message);
                return;
            }

            // The thread is started before the handler is attached, so it is already running when
            // the first delivery is enqueued.
            if (null != queue)
            {
                // Initialize Flow for Command Processor
                _waveTSCommandProcessor.StartThread();

                queue.OnMessageReceived += OnMessageReceived;
                _queue = queue;
            }

            _started = true;
        }

        public bool Started { get { return _started; } }

        public bool Disposed { get { return _disposed; } }

        private void ProcessReceivedCommand(WaveTSControlCommandMessage commandMessage)
        {
            // Commands still queued when disposal begins are skipped rather than executed.
            if (_disposed)
                return;

            var messageJson = Encoding.UTF8.GetString(commandMessage.Message);
            _logger.Debug(string.Format("Received command for processing: {0}", messageJson));

            var command = JsonSerializerUtility.Deserialize<ExWacsControlCommand>(messageJson);

            var response = _waveTSCommandExecutor.Execute(command.ConvertTo());

            // If the executor returns null, nothing is logged and no reply is sent.
            if (response == null) return;

            _logger.Debug(string.Format("Executed the received command and publishing the result {0}", response.Result));

            // A reply is sent only when the sender gave a non-blank reply queue, and the request's
            // own properties are passed along with it.
            if (!string.IsNullOrWhiteSpace(commandMessage.Properties.ReplyToQueue))
            {
                var responseEx = new ExWacsControlCommandResponse();
                responseEx.ConvertFrom(response);

                var jsonText = JsonSerializerUtility.Serialize(responseEx);
                var messageData = Encoding.UTF8.GetBytes(jsonText);
                // The reply queue name is used as the routing key on the command exchange.
                _exchange.PublishMessage(messageData, commandMessage.Properties.ReplyToQueue, commandMessage.Properties);
            }
        }

        private void OnMessageReceived(byte[] message, MessageProperties messageProperties)
        {
            _logger.Debug("Received a command and adding to Queue for processing");

            // Read once: after Dispose a late delivery finds no processor and is dropped.
            _waveTSCommandProcessor?.AddToQueueForProcessing(new WaveTSControlCommandMessage
            {
                Message = message,
                Properties = messageProperties
            });
        }

        public void Dispose()
        {
            InternalDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path passes false and only sets the flag. Managed cleanup happens only
        /// through Dispose.
        /// </summary>
        protected virtual void InternalDispose(bool isDisposing)
        {
            if (_disposed)
                return;

            if (isDisposing)
            {
                if (null != _queue)
                {
                    // The handler is detached before the processor is disposed, so a new delivery
                    // cannot call into a processor that is being torn down.
                    _queue.OnMessageReceived -= OnMessageReceived;
                }

                if (null != _waveTSCommandProcessor)
                {
                    _waveTSCommandProcessor.Dispose();
                    _waveTSCommandProcessor = null;
                }
            }

            // This is set on both paths, so a second call to Dispose, or the finalizer after it,
            // does nothing.
            _disposed = true;
        }
    }
}
