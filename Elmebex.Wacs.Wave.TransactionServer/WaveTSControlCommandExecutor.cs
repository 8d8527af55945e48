/*
 * Runs the transaction server's control commands: connecting to WAVE, listing its cameras,
 * restarting, and pushing the gateway's event rules into WAVE. Connect stores the configuration,
 * builds a fresh WAVE client and starts the HTTP listener; Restart reuses that stored
 * configuration, and Synchronize needs a live connection. Two flows then run on their own. WACS
 * events arrive on a topic queue, are turned into WAVE events by the current processor and are
 * posted to WAVE. Soft triggers pressed in WAVE reach the listener and become door or relay
 * commands for the controller's site.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.EventRule.WaveTransfer;
using Elmebex.Wacs.Api.Model.Events;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Elmebex.Wacs.Wave.Api;
using Elmebex.Wacs.Wave.Api.Model;
using Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager.Model;
using Elmebex.Wacs.Wave.TransactionServer.Util;
using Newtonsoft.Json;
using Unity;

namespace Elmebex.Wacs.Wave.TransactionServer
{
    /// <summary>
    /// Carries out the TS commands: it holds the WAVE connection and the soft-trigger listener
    /// that ConnectWaveTS sets up.
    /// </summary>
    class WaveTSControlCommandExecutor : IWaveTSControlCommandExecutor, IDisposable
    {
        /// <summary>
        /// The topic exchange on which WACS events, as WacsEvent JSON, reach the TS under the
        /// routing keys of EventCodeRoutingKeyMap.
        /// </summary>
        public const string WacsEventExchangeName = "wacs_event_exchange";
        /// <summary>
        /// Deleted and recreated on every subscribe, so its bindings come from the latest code
        /// list.
        /// </summary>
        private const string WacsEventQueueName = "WaveTSCommand.WacsEvents";

        private readonly IUnityContainer _container;
        private readonly WAVETransactionServerSettings _settings;
        private readonly ILogger _logger;
        private readonly IWacsDataProvider _wacsDataProvider;

        /// <summary>
        /// Set only by Connect; until then Restart cannot reconnect.
        /// </summary>
        private WaveTSConfiguration _configuration;
        private IWaveConnection _wave;
        /// <summary>
        /// Result of the last Connect on the current client; GetCameras and Synchronize check it
        /// before calling WAVE.
        /// </summary>
        private bool _waveIsConnected;
        private WaveTSHttpListener _listener;
        /// <summary>
        /// Replaced whenever a code list is loaded; OnWacsEvent uses whichever processor is current
        /// when a message arrives.
        /// </summary>
        private WacsEventProcessor _eventProcessor;
        /// <summary>
        /// Created on the first subscribe and then reused for the life of the executor.
        /// </summary>
        private IExchange _wacsEventExchange;

        public WaveTSControlCommandExecutor(IUnityContainer container, WAVETransactionServerSettings settings)
        {
            _container = container;
            _settings = settings;
            _logger = container.Resolve<ILogger>();
            _wacsDataProvider = container.Resolve<IWacsDataProvider>();
        }

        public WacsControlCommandResponse Execute(WacsControlCommand command)
        {
            WacsControlCommandResponse response = null;
            // Command types are tested in this order; any other command is logged and answered
            // with null.
            if (command is ConnectWaveTSCommand connect)
            {
                response = Connect(connect.Configuration);
            }
            else if (command is GetWaveCamerasTSCommand)
            {
                response = GetCameras();
            }
            else if (command is RestartWaveTSCommand)
            {
                response = Restart();
            }
            else if (command is SynchronizeTSCommand synchronize)
            {
                response = Synchronize(synchronize.SyncType);
            }
            else
            {
                _logger.Warn("Not a TS command: " + command?.GetType().Name);
            }
            return response;
        }

        private ConnectWaveTSCommandResponse Connect(WaveTSConfiguration configuration)
        {
            _configuration = configuration;
            ConnectWaveAndListen();
            // The gateway gets a single status that is true only when WAVE answered and the
            // listener runs.
            _wacsDataProvider.UpdateWAVETSConnectionStatus(_waveIsConnected && ListenerIsRunning);

            return new ConnectWaveTSCommandResponse
            {
                WaveIsConnected = _waveIsConnected,
                WaveTSIsConnected = ListenerIsRunning,
                WaveTSServerIP = _settings.WaveTSAddress,
                WaveTSServerPort = (int)_settings.WaveTSPort,
                Result = _waveIsConnected && ListenerIsRunning ? WacsCommandResult.Success : WacsCommandResult.Failed
            };
        }

        private GetWaveCamerasTSCommandResponse GetCameras()
        {
            var response = new GetWaveCamerasTSCommandResponse();
            // Without a connection nothing is asked of WAVE, so Success keeps its default of false
            // and the result is Failed.
            if (_waveIsConnected)
            {
                response.Server = ThisWaveServer();
                response.Cameras = _wave.Execute<List<WaveDevice>>(WaveRestAPIConstant.Resource.GetCameras, null, WaveRestAPIConstant.Method.GET);
                // Success needs both a server with an id and a camera list, so a failed server
                // lookup fails the call even when cameras came back.
                response.Success = response.Server?.id != null && response.Cameras != null;
            }
            response.Result = response.Success ? WacsCommandResult.Success : WacsCommandResult.Failed;
            return response;
        }

        private RestartWaveTSCommandResponse Restart()
        {
            // The listener is stopped even when no configuration exists, so a Restart before any
            // Connect leaves no listener and reports failure.
            StopListener();
            if (_configuration != null)
            {
                ConnectWaveAndListen();
            }
            var response = new RestartWaveTSCommandResponse { WaveStatus = _waveIsConnected, TSStatus = ListenerIsRunning };
            response.Success = response.WaveStatus && response.TSStatus;
            response.Result = response.Success ? WacsCommandResult.Success : WacsCommandResult.Failed;
            return response;
        }

        /// <summary>
        /// Brings the gateway's rules of the given kinds to WAVE; nothing changes while WAVE is not
        /// connected.
        /// </summary>
        private SynchronizeTSCommandResponse Synchronize(SynchWaveDataType syncType)
        {
            var response = new SynchronizeTSCommandResponse { IsWaveConnected = _waveIsConnected, SyncResults = new List<SynchronizeWaveCommandResult>() };
            // WAVE's rule list is read once and shared by both sync kinds; with no connection or
            // no list, the server is not looked up.
            var waveRules = _waveIsConnected ? _wave.Execute<List<WaveEventRule>>(WaveRestAPIConstant.Resource.GetEventRule, null, WaveRestAPIConstant.Method.GET) : null;
            var server = waveRules == null ? null : ThisWaveServer();
            if (server?.id != null)
            {
                var listenerUrl = $"https://{Uri.EscapeDataString(_configuration.TSUser ?? string.Empty)}:{Uri.EscapeDataString(_configuration.TSPassword ?? string.Empty)}@{_settings.WaveTSAddress}:{_settings.WaveTSPort}/";
                var synchronizer = new WaveRuleSynchronizer(_wave, _wacsDataProvider, listenerUrl);
                // GenericEvent runs only the generic sync and SoftTrigger only the soft-trigger
                // sync; any other value runs both, soft triggers first.
                if (syncType != SynchWaveDataType.GenericEvent)
                {
                    synchronizer.SynchronizeSoftTriggers(waveRules);
                }
                if (syncType != SynchWaveDataType.SoftTrigger)
                {
                    synchronizer.SynchronizeGenericEvents(waveRules, server.id);
                    // Rebinding after the generic sync makes the event queue follow the gateway's
                    // code list as it stands after the sync.
                    SubscribeWacsEvents(server.id);
                }
                response.SyncResults = synchronizer.Results;
                // TrueForAll on an empty list is true, so a sync that found nothing to change
                // succeeds. When the server lookup failed, Success keeps its default and the
                // result is Failed.
                response.Success = synchronizer.Results.TrueForAll(r => r.IsSuccess);
            }
            response.Result = response.Success ? WacsCommandResult.Success : WacsCommandResult.Failed;
            return response;
        }

        /// <summary>
        /// WAVE's server resource is read as a single server; its id keys both the generic-event
        /// filter and the synced code list.
        /// </summary>
        private WaveServer ThisWaveServer() => _wave.Execute<WaveServer>(WaveRestAPIConstant.Resource.GetServers, null, WaveRestAPIConstant.Method.GET);

        private bool ListenerIsRunning => _listener != null && _listener.IsRunning;

        private void ConnectWaveAndListen()
        {
            // A new client is built on every connect and replaces the previous one.
            _wave = new WaveRestClient(_configuration.WaveAddress, _configuration.WavePort, _configuration.WaveUser, _configuration.WavePassword, _logger);
            _waveIsConnected = _wave.Connect();
            _logger.Info($"WAVE {_configuration.WaveAddress}:{_configuration.WavePort} connected: {_waveIsConnected}");
            // Events are subscribed only when WAVE is reachable, but the listener below is started
            // either way.
            if (_waveIsConnected)
            {
                SubscribeWacsEvents(ThisWaveServer()?.id);
            }

            // Stopping first means no earlier listener is left running on the configured port when
            // the new one starts.
            StopListener();
            // NetworkCredential serves only to turn the plain password into a SecureString; a null
            // password becomes empty.
            _listener = new WaveTSHttpListener(_container, _settings.WaveTSPort, _configuration.TSUser, new NetworkCredential(string.Empty, _configuration.TSPassword ?? string.Empty).SecurePassword);
            _listener.RequestReceived += OnSoftTrigger;
            _listener.Start();
        }

        /// <summary>
        /// (Re)binds the TS's event queue to the codes that the gateway lists as synced for this
        /// WAVE server; their names are the processor's event name map.
        /// </summary>
        private void SubscribeWacsEvents(string serverId)
        {
            // With no server id or no code list, the method returns before touching the processor
            // or the queue, so the previous binding stays in force.
            var codes = serverId == null ? null : _wacsDataProvider.GetGenericEventCodeSynced(serverId);
            if (codes == null)
            {
                _logger.Warn("No synced event codes for this WAVE server");
                return;
            }

            var eventNameMap = new Dictionary<WacsEventCode, string>();
            var routingKeys = new List<string>();
            foreach (var code in codes)
            {
                // A code listed twice keeps the last name given.
                eventNameMap[code.eventCode] = code.name;
                try
                {
                    // A code without a routing key throws KeyNotFoundException and is left out of
                    // the binding, but it keeps its entry in the name map.
                    routingKeys.Add(EventCodeRoutingKeyMap.GetRoutingKeyForGivenEvent(code.eventCode));
                }
                catch (KeyNotFoundException)
                {
                    _logger.Warn("No routing key for event code " + code.eventCode);
                }
            }
            _eventProcessor = new WacsEventProcessor(_container, eventNameMap);

            // The exchange is declared once as a topic exchange; later calls reuse it.
            if (_wacsEventExchange == null)
            {
                _wacsEventExchange = _container.Resolve<IConnection>().ExchangeFactory.CreateExchange(WacsEventExchangeName, ExchangeType.Topic, true, false);
            }
            // Deleting before creating drops the previous bindings, so codes that are no longer
            // synced stop arriving.
            _wacsEventExchange.QueueFactory.DeleteQueue(WacsEventQueueName);
            var queue = _wacsEventExchange.QueueFactory.CreateQueue(WacsEventQueueName, false, false, false, routingKeys);
            // The handler is attached to each new queue object.
            queue.OnMessageReceived += OnWacsEvent;
            _logger.Info($"Receiving {routingKeys.Count} WACS event codes for WAVE server {serverId}");
        }

        private void OnWacsEvent(byte[] message, MessageProperties properties)
        {
            try
            {
                // The message body is UTF-8 JSON of a WacsEvent; a null result from the processor
                // means nothing is sent to WAVE.
                var data = _eventProcessor.GetData(JsonSerializerUtility.Deserialize<WacsEvent>(Encoding.UTF8.GetString(message)));
                if (data != null)
                {
                    _wave.Execute<CreateEventResponse>(WaveRestAPIConstant.Resource.CreateEventResource, data, WaveRestAPIConstant.Method.POST);
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing, mapping or the WAVE call is logged and not rethrown.
                _logger.Error("WACS event not sent to WAVE: " + ex.Message);
            }
        }

        /// <summary>
        /// A soft trigger pressed in WAVE: each source of the rule becomes one door or relay command
        /// for the site of the controller with the rule's MAC.
        /// </summary>
        private void OnSoftTrigger(WaveHttpRequest request)
        {
            // Controllers are loaded once per request; if the gateway returns null, every source
            // controller is skipped with a warning.
            var controllers = _wacsDataProvider.GetAll<Controller>();
            // The request body is a JSON list of controllers, each with a MAC and its sources.
            foreach (var ruleController in JsonConvert.DeserializeObject<List<WAVESourceController>>(request.JsonString))
            {
                var controller = controllers?.Find(c => string.Equals(c.MAC, ruleController.MAC, StringComparison.OrdinalIgnoreCase));
                if (controller == null)
                {
                    _logger.Warn($"Soft trigger {request.param}: no controller with MAC {ruleController.MAC}");
                    continue;
                }
                foreach (var source in ruleController.sourceList)
                {
                    // Unsupported command modes give null and are skipped without a log entry.
                    var command = CreateSourceCommand(controller.id, source);
                    if (command != null)
                    {
                        _logger.Info($"Soft trigger {request.param}: {command.GetType().Name} to site {controller.siteId}");
                        // Each source becomes its own SendCommand to the controller's site.
                        _container.Resolve<IWacsControlProvider>().SendCommand(controller.siteId, command);
                    }
                }
            }
        }

        /// <summary>
        /// The source number is the door number for door commands and the output number for relay
        /// commands. For example, mode On with board 2 and source 3 gives a relay command for
        /// output 3 on board 2 with relayOnOrOff true, and Off gives the same with false.
        /// </summary>
        private static WacsControlCommand CreateSourceCommand(int controllerId, WAVESource source)
        {
            var door = new ControllerBoardDoorSet { controllerId = controllerId, boardNumber = source.boardNumber, doorNumber = source.sourceNumber };
            switch ((ActionTypeConstant)source.commandMode)
            {
                case ActionTypeConstant.UnLock:
                    return new LockUnlockDoorsCommand { doors = new List<ControllerBoardDoorSet> { door }, commandMode = DoorCommandMode.UnLock };
                case ActionTypeConstant.Lock:
                    return new LockUnlockDoorsCommand { doors = new List<ControllerBoardDoorSet> { door }, commandMode = DoorCommandMode.Lock };
                case ActionTypeConstant.AutoLockAfterUnlock:
                    return new LockUnlockDoorsCommand { doors = new List<ControllerBoardDoorSet> { door }, commandMode = DoorCommandMode.AutoLockAfterUnlock };
                case ActionTypeConstant.ClearForcedDoorAlarm:
                    return new ClearForcedDoorAlarmCommand { controllerBoardDoorSet = door };
                case ActionTypeConstant.On:
                case ActionTypeConstant.Off:
                    return new SetRelayOnOrOffCommand
                    {
                        controllerId = controllerId,
                        boardNumber = source.boardNumber,
                        outputNumber = source.sourceNumber,
                        relayOnOrOff = (ActionTypeConstant)source.commandMode == ActionTypeConstant.On
                    };
            }
            return null;
        }

        /// <summary>
        /// Can be called when there is no listener; the reference is dropped even if the listener
        /// had already stopped.
        /// </summary>
        private void StopListener()
        {
            if (_listener != null)
            {
                if (_listener.IsRunning) _listener.Stop();
                _listener = null;
            }
        }

        public void Dispose()
        {
            StopListener();
        }
    }
}
