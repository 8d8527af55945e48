/*
 * Defines the commands and replies for WaveTS operations, which are connecting, restarting,
 * synchronizing and listing cameras. They derive from WacsControlCommand and
 * WacsControlCommandResponse and are sent like any other command. Supporting types describe the
 * Wave server, its cameras and the per-rule synchronization outcomes.
 */
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.EventRule.WaveTransfer;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Elmebex.Wacs.Api
{
    [Serializable]
    public class WaveServer
    {
        public string id { get; set; }
        public string url { get; set; }
    }
    [Serializable]
    public class WaveDevice
    {
        public string id { get; set; }
        public string name { get; set; }
        public string url { get; set; }

        /// <summary>
        /// Computed on every read. It parses url into a Uri, which throws if url is null or
        /// malformed, then does a blocking DNS lookup on the host. A host given as an IP literal
        /// comes back as that same address.
        /// </summary>
        public string ipAddress
        {
            get
            {
                Uri u = new Uri(url);
                // When the host resolves to several addresses, only the first one returned is
                // used.
                return System.Net.Dns.GetHostAddresses(u.Host)[0].ToString();
            }
        }
    }

    [Serializable]
    public class ConnectWaveTSCommand : WacsControlCommand
    {
        /// <summary>
        /// The whole WaveTS configuration travels with the command; the reply reports the
        /// connection state of both WaveTS and Wave.
        /// </summary>
        public WaveTSConfiguration Configuration { get; set; }
    }
    [Serializable]
    public class ConnectWaveTSCommandResponse : WacsControlCommandResponse
    {
        public bool WaveTSIsConnected { get; set; }
        public bool WaveIsConnected { get; set; }
        public string WaveTSServerIP { get; set; }
        public int WaveTSServerPort { get; set; }
    }

    [Serializable]
    public class RestartWaveTSCommand : WacsControlCommand
    {

    }
    [Serializable]
    public class RestartWaveTSCommandResponse : WacsControlCommandResponse
    {
        public bool Success { get; set; }
        public bool WaveStatus { get; set; }
        public bool TSStatus{ get; set; }
    }


    [Serializable]
    public class SynchronizeTSCommand : WacsControlCommand
    {
        /// <summary>
        /// The sync type selects what is synchronized; the reply lists one
        /// SynchronizeWaveCommandResult per rule operation.
        /// </summary>
        public SynchWaveDataType SyncType { get; set; }
    }

    [Serializable]
    public class SynchronizeTSCommandResponse : WacsControlCommandResponse
    {
        public bool Success { get; set; }
        public bool IsWaveConnected { get; set; }
        /// <summary>
        /// Each entry describes one rule's operation, with its type, subtype and whether it
        /// succeeded.
        /// </summary>
        public List<SynchronizeWaveCommandResult> SyncResults { get; set; }

    }

    [Serializable]
    public class GetWaveCamerasTSCommand : WacsControlCommand
    {
        
    }

    [Serializable]
    public class GetWaveCamerasTSCommandResponse : WacsControlCommandResponse
    {
        public bool Success { get; set; }
        public WaveServer Server { get; set; }
        /// <summary>
        /// Cameras listed by the server named in Server; each one's ipAddress resolves from its own
        /// url.
        /// </summary>
        public List<WaveDevice> Cameras { get; set; }

    }

    [Serializable]
    public class SynchronizeWaveCommandResult
    {
        public string RuleName { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public string Operation { get; set; }
        public bool IsSuccess { get; set; }
        public bool ExistSaveIdWave { get; set; }
    }
    
}
