/*
 * Runs an HTTPS listener that turns authorized requests into event-rule lookups. Start launches
 * one accept thread, which queues each incoming context on a BlockingCollection, and a number of
 * processor threads equal to half the core count, rounded up, which take from that queue. Each
 * processor checks the Basic credentials and the param query value, fetches the matching rules
 * from IWacsDataProvider, raises RequestReceived with them as JSON and then closes the response.
 * Start blocks until listening has begun or failed; Stop tears everything down so that Start can
 * run again.
 */
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.Api.Model;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace Elmebex.Wacs.Wave.Api
{
    public class WaveTSHttpListener : IWaveTSHttpListener, IDisposable
    {
        //cores in /2 
        private readonly Thread[] _processors;
        private HttpListener _listener;
        private Thread _listenerThread;
        /// <summary>
        /// Hand-off queue between the accept thread and the processors; it is rebuilt on each Start
        /// because Stop disposes it.
        /// </summary>
        private BlockingCollection<HttpListenerContext> _listenerContextCollection;

        private readonly object _lock = new object();
        /// <summary>
        /// Guarded by _lock, since processor threads read it while Start and Stop write it.
        /// </summary>
        private bool _processorIsRunning = true;

        private readonly IUnityContainer _container;
        private IWacsDataProvider _wacsDataProvider;

        /// <summary>
        /// Raised on processor threads, so with more than one processor a handler can run on
        /// several threads at once.
        /// </summary>
        public event Action<WaveHttpRequest> RequestReceived;

        private readonly string _tsUser;
        private readonly SecureString _tsPassword;

        private readonly ILogger _logger;

        public bool IsRunning => _isRunning;

        private bool _isRunning = false;

        private readonly uint _port;

        public WaveTSHttpListener(IUnityContainer container,uint port, string tsUser, SecureString tsPassword)
        {
            // For example, 8 logical processors give 4 processor threads, 3 give 2, and 1 gives 1.
            int processorCount = (int)Math.Ceiling((double)System.Environment.ProcessorCount / 2);

            _tsUser = tsUser;
            _tsPassword = tsPassword;
            _port = port;

            _processors = new Thread[processorCount];
            _container = container;
            _logger = container.Resolve<ILogger>();
            _wacsDataProvider = container.Resolve<IWacsDataProvider>();
        }

        private ManualResetEvent _manualResetEvent;

        public void Dispose()
        {
            Stop();
        }

        public void Start()
        {
            // The * host accepts any host name on this port; for HTTPS, HttpListener also needs a
            // certificate bound to the port.
            var listenerUrl = $"https://*:{_port}/";
            string[] prefixes = { listenerUrl };
            _listener = new HttpListener();
            foreach (var s in prefixes)
            {
                _listener.Prefixes.Add(s);
            }

            _logger.Info($"Start to liseten HTTPS request: {string.Join(", ", _listener.Prefixes)}");

            if (_manualResetEvent == null)
            {
                _manualResetEvent = new ManualResetEvent(false);
            }
            _manualResetEvent.Reset();

            _listenerContextCollection = new BlockingCollection<HttpListenerContext>();

            // A listener stopped before runs its processors again.
            lock (_lock)
            {
                _processorIsRunning = true;
            }

            _listenerThread = new Thread(ScanRequest);
            _listenerThread.Start();

            for (int i = 0; i < _processors.Length; i++)
            {
                _processors[i] = StartScanRequest(i, _listenerContextCollection);
            }

            // Blocks the caller until ScanRequest signals; IsRunning then tells whether listening
            // actually began.
            _manualResetEvent.WaitOne();
        }

        /// <summary>
        /// Runs on the accept thread; it only queues contexts and never handles them.
        /// </summary>
        private void ScanRequest()
        {
            try
            {
                _listener.Start();

                _isRunning = true;
                // Signalled only after _listener.Start has succeeded, so a successful Start
                // returns only once the port is listening.
                _manualResetEvent.Set();
                while (_listener.IsListening)
                {
                    _logger.Info("Start listening");
                    _listenerContextCollection.Add(_listener.GetContext());
                    _logger.Info("The linstener has added a message!");
                }
            }
            catch (Exception e)
            {
                // Reached both when starting fails and when Stop's Abort makes the blocked
                // GetContext throw; setting the event here keeps Start from waiting forever.
                _isRunning = false;
                _logger.Error(e.Message);
                _manualResetEvent.Set();
            }
        }

        private Thread StartScanRequest(int number, BlockingCollection<HttpListenerContext> messages)
        {
            Thread scanThread = new Thread(() => Processor(number, messages));
            scanThread.Start();
            return scanThread;
        }

        private void Processor(int number, BlockingCollection<HttpListenerContext> messages)
        {
            _logger.Info(string.Format("Processor {0} started.", number));

            try
            {
                while (true)
                {
                    lock (_lock)
                    {
                        if (!_processorIsRunning)
                        {
                            break;
                        }
                    }

                    _logger.Info(string.Format("Processor {0} awoken.", number));

                    // Blocks while the queue is empty. Once Stop has called CompleteAdding and the
                    // queue is drained, Take throws InvalidOperationException, and the catch below
                    // ends this worker.
                    HttpListenerContext context = messages.Take();

                    HandleRequestContent(context.Request);
                    // Closed after HandleRequestContent returns, whether the request was accepted
                    // or rejected, and no body is written.
                    context.Response.Close();


                    _logger.Info(string.Format("Processor {0} dequeued message.", number));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Processor error {0} - StackTrace: {1} ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Re-resolves the provider from the container after Stop has cleared it; returns false if
        /// neither is available.
        /// </summary>
        private bool EnsureDataProvider()
        {
            if (_wacsDataProvider == null && _container != null)
            {
                _wacsDataProvider = _container.Resolve<IWacsDataProvider>();
            }

            return _wacsDataProvider != null;
        }


        /// <summary>
        /// The checks run in this order: Authorization header present, Base64 decodable, both parts
        /// non-blank, credentials matching, param present, provider available, at least one rule
        /// found. Any failure logs and returns without raising the event.
        /// </summary>
        private void HandleRequestContent(HttpListenerRequest request)
        {
            _logger.Info(string.Format("Get request (url: {0})", request.Url));

            string param = request.Headers["Authorization"];

            if (string.IsNullOrEmpty(param))
            {
                _logger.Error("Invalid request (No Authorization Header)");
                return;
            }

            string username = string.Empty;
            string password = string.Empty;


            byte[] credbytes;
            try
            {
                credbytes = Convert.FromBase64String(param.Replace("Basic ", "").Trim());
            }
            catch (FormatException)
            {
                _logger.Error("Invalid request (Authorization Header is not Base64)");
                return;
            }
            // For example, decoded text user:pass gives [user, pass]; user: gives only [user]
            // because empty entries are dropped, so the blank check below rejects it.
            string[] credentials = Encoding.UTF8.GetString(credbytes).Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (credentials != null && credentials.Length > 1)
            {
                username = credentials[0];
                password = credentials[1];
            }


            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            {
                _logger.Error("Invalid request (Empty credential)");
                return;
            }

            // The SecureString is copied into a plain string through NetworkCredential for this
            // comparison.
            if (username != this._tsUser || password != new NetworkCredential(string.Empty, this._tsPassword).Password)
            {
                _logger.Error("Invalid request (Wrong credential[ID:" + username + "])");
                return;
            }

            string reqParam = request.QueryString["param"];
            if (string.IsNullOrEmpty(reqParam))
            {
                _logger.Error("Invalid request (No param)");
                return;
            }

            if (!EnsureDataProvider())
            {
                _logger.Error("No data provider");
                return;
            }

            var eventRule = _wacsDataProvider.GetEventRuleByParam(reqParam);
            if (eventRule == null || !eventRule.Any())
            {
                _logger.Debug("Failed to find event rule.");
                return;
            }

            string eventRuleJsonString = JsonConvert.SerializeObject(eventRule);

            _logger.Info("Succeed to handle request: " + eventRuleJsonString);
            if (RequestReceived != null)
                RequestReceived(new WaveHttpRequest() { param = reqParam, JsonString = eventRuleJsonString });

        }

        /// <summary>
        /// The order matters. Abort comes first so the accept thread leaves GetContext, and that
        /// thread is joined. Then the queue is completed so that workers blocked in Take wake up,
        /// the workers are joined, and only then is the queue they were reading disposed.
        /// </summary>
        public void Stop()
        {
            // Never started, or stopped already: there is nothing to stop.
            if (_listener == null)
            {
                return;
            }

            _listener.Abort();

            lock (_lock)
            {
                _processorIsRunning = false;
            }

            _listenerThread.Join();
            _isRunning = false;

            _listenerContextCollection.CompleteAdding();

            foreach (Thread processor in _processors)
            {
                processor.Join();
            }

            _listenerContextCollection.Dispose();
            _listenerContextCollection = null;
            _listener = null;
            // Cleared so a later Start picks up a freshly resolved provider through
            // EnsureDataProvider.
            _wacsDataProvider = null;

            if (_manualResetEvent != null)
            {
                _manualResetEvent.Close();
                _manualResetEvent.Dispose();
                _manualResetEvent = null;
            }

            _logger.Info("Stop HttpListener");
        }
    }
}
