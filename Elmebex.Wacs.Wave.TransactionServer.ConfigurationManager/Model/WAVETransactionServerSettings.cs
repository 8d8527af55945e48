using System;

namespace Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager.Model
{
    /// <summary>
    /// Represents the configuration settings for the Transaction Server.
    /// </summary>
    [Serializable]
    public class WAVETransactionServerSettings
    {
        /// <summary>
        /// Gets or sets the address (IP or hostname) of the Gateway Server.
        /// </summary>
        public string GatewayServerAddress { get; set; }

        /// <summary>
        /// Gets or sets the port of the Gateway Server.
        /// </summary>
        public uint GatewayServerPort { get; set; }

        /// <summary>
        /// Gets or sets the port of this Transaction Server.
        /// </summary>
        public uint WaveTSPort { get; set; }

        /// <summary>
        /// Gets or sets the IP address of this Transaction Server.
        /// </summary>
        public string WaveTSAddress { get; set; }

        /// <summary>
        /// Gets or sets the interval in milliseconds to wait before retrying a network operation.
        /// </summary>
        public int NetworkRecoveryRetryIntervalInMilliSeconds { get; set; }
    }
}
