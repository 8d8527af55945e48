/*
 * Wraps the RabbitMQ client in a small topology layer: a Connection opens one broker connection
 * and hands out an ExchangeFactory, which declares an exchange on a new channel and gives it a
 * QueueFactory tied to that exchange's name. Each queue is declared and bound on a further channel
 * of its own. Publishing copies the correlation id, reply-to queue and expiration from
 * MessageProperties onto the AMQP properties, and consuming copies them back, so a reply can be
 * matched to its request. Consumption starts with the first OnMessageReceived handler and is
 * cancelled when the last is removed.
 */
using System;
using System.Collections.Generic;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace Elmebex.Wacs.Common.Rabbitry.Topology
{
    /// <summary>
    /// Lower-cased, these names give the AMQP exchange types direct, topic and fanout.
    /// </summary>
    public enum ExchangeType
    {
        Direct,
        Topic,
        Fanout
    }

    /// <summary>
    /// The AMQP properties that travel with a message and come back with its reply.
    /// </summary>
    public class MessageProperties
    {
        public string CorrelationId { get; set; }
        public string ReplyToQueue { get; set; }
        /// <summary>
        /// The AMQP per-message time to live, in milliseconds, written as a string.
        /// </summary>
        public string Expiration { get; set; }
    }

    public interface IConnection
    {
        bool IsOpen { get; }
        ExchangeFactory ExchangeFactory { get; }
    }

    public interface IExchange
    {
        string Name { get; }
        QueueFactory QueueFactory { get; }
        void PublishMessage(byte[] message, string routingKey, MessageProperties properties);
    }

    public interface IQueue
    {
        string Name { get; }
        /// <summary>
        /// The queue is consumed from the moment the first handler is added until the last one is
        /// removed.
        /// </summary>
        event Action<byte[], MessageProperties> OnMessageReceived;
    }

    /// <summary>
    /// One broker connection, opened by the constructor.
    /// </summary>
    public class Connection : IConnection, IDisposable
    {
        private readonly RabbitMQ.Client.IConnection _connection;

        public Connection(string host, int port, string userName, string password)
        {
            var factory = new ConnectionFactory
            {
                HostName = host,
                Port = port,
                UserName = userName,
                Password = password,
                AutomaticRecoveryEnabled = true
            };
            // Throws when the broker cannot be reached, so the constructor either ends with an
            // open connection or fails.
            _connection = factory.CreateConnection();
            ExchangeFactory = new ExchangeFactory(_connection);
        }

        public bool IsOpen => _connection.IsOpen;

        public ExchangeFactory ExchangeFactory { get; }

        public void Dispose()
        {
            // Close is skipped when the connection is already closed; the client object is
            // disposed either way.
            if (_connection.IsOpen) _connection.Close();
            _connection.Dispose();
        }
    }

    public class ExchangeFactory
    {
        private readonly RabbitMQ.Client.IConnection _connection;

        internal ExchangeFactory(RabbitMQ.Client.IConnection connection)
        {
            _connection = connection;
        }

        public IExchange CreateExchange(string name, ExchangeType type, bool durable, bool autoDelete)
        {
            // A new channel for each exchange; the Exchange keeps it for all its publishing.
            var channel = _connection.CreateModel();
            // Direct becomes "direct"; the broker refuses the declare if an exchange of that name
            // exists with other settings.
            channel.ExchangeDeclare(name, type.ToString().ToLowerInvariant(), durable, autoDelete, null);
            // The QueueFactory binds its queues to this exchange by name.
            return new Exchange(name, channel, new QueueFactory(_connection, name));
        }
    }

    public class QueueFactory
    {
        private readonly RabbitMQ.Client.IConnection _connection;
        private readonly string _exchangeName;

        internal QueueFactory(RabbitMQ.Client.IConnection connection, string exchangeName)
        {
            _connection = connection;
            _exchangeName = exchangeName;
        }

        /// <summary>
        /// Declares the queue and binds it to this factory's exchange with each routing key.
        /// </summary>
        public IQueue CreateQueue(string name, bool durable, bool exclusive, bool autoDelete, List<string> routingKeys)
        {
            // The queue's own channel, which later carries its consumer.
            var channel = _connection.CreateModel();
            channel.QueueDeclare(name, durable, exclusive, autoDelete, null);
            // An empty list leaves the queue declared but unbound; binding the same key twice has
            // no further effect in AMQP.
            foreach (var routingKey in routingKeys)
            {
                channel.QueueBind(name, _exchangeName, routingKey, null);
            }
            return new Queue(name, channel);
        }

        public void DeleteQueue(string name)
        {
            // A short-lived channel, disposed right after the delete.
            using (var channel = _connection.CreateModel())
            {
                channel.QueueDelete(name);
            }
        }
    }

    internal class Exchange : IExchange
    {
        private readonly IModel _channel;

        internal Exchange(string name, IModel channel, QueueFactory queueFactory)
        {
            Name = name;
            _channel = channel;
            QueueFactory = queueFactory;
        }

        public string Name { get; }

        public QueueFactory QueueFactory { get; }

        public void PublishMessage(byte[] message, string routingKey, MessageProperties properties)
        {
            // A channel is not safe for concurrent publishing.
            lock (_channel)
            {
                var basicProperties = _channel.CreateBasicProperties();
                // With null properties the message goes out with empty basic properties, so it
                // carries no reply queue or correlation id.
                if (properties != null)
                {
                    basicProperties.CorrelationId = properties.CorrelationId;
                    basicProperties.ReplyTo = properties.ReplyToQueue;
                    basicProperties.Expiration = properties.Expiration;
                }
                // Publishes to this exchange by name; the routing key picks which bound queues get
                // the message.
                _channel.BasicPublish(Name, routingKey, basicProperties, message);
            }
        }
    }

    internal class Queue : IQueue
    {
        private readonly IModel _channel;
        /// <summary>
        /// One multicast delegate for all subscribers; the single consumer invokes it, so every
        /// handler gets each message.
        /// </summary>
        private Action<byte[], MessageProperties> _handlers;
        private bool _consuming;
        private string _consumerTag;

        internal Queue(string name, IModel channel)
        {
            Name = name;
            _channel = channel;
        }

        public string Name { get; }

        public event Action<byte[], MessageProperties> OnMessageReceived
        {
            add
            {
                lock (_channel)
                {
                    _handlers += value;
                    // Later handlers only join the delegate; the consumer started by the first one
                    // serves them all.
                    if (_consuming) return;
                    _consuming = true;
                    var consumer = new EventingBasicConsumer(_channel);
                    // _handlers is read at delivery time, so handlers added or removed later are
                    // seen; the body is copied to an array before the handlers get it.
                    consumer.Received += (sender, delivery) => _handlers?.Invoke(delivery.Body.ToArray(), new MessageProperties
                    {
                        CorrelationId = delivery.BasicProperties.CorrelationId,
                        ReplyToQueue = delivery.BasicProperties.ReplyTo,
                        Expiration = delivery.BasicProperties.Expiration
                    });
                    // autoAck is true: the broker counts a message as delivered once sent, so a
                    // handler that throws does not get it again.
                    _consumerTag = _channel.BasicConsume(Name, true, consumer);
                }
            }
            remove
            {
                lock (_channel)
                {
                    _handlers -= value;
                    // Cancels only when the last handler is gone, a consumer is running and the
                    // channel is still open; on a closed channel nothing is cancelled.
                    if (_handlers != null || !_consuming || !_channel.IsOpen) return;
                    _consuming = false;
                    _channel.BasicCancel(_consumerTag);
                }
            }
        }
    }
}
