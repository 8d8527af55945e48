using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager.Model;

namespace Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager
{
    /// <summary>
    /// Manages configuration for the Wacs TransactionServer application.
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Relative path, so the file is read and written in the process's current directory.
        /// </summary>
        private const string filepath = "Configuration.xml";
        private WAVETransactionServerSettings settings;

        /// <summary>
        /// Initializes the ConfigurationManager. Creates a default configuration if none exists.
        /// </summary>
        public void Initialize()
        {
            if (!File.Exists(filepath))
            {
                CreateDefaultSettings();
                return;
            }
            // An existing file is used as is; missing elements keep their type defaults (null
            // strings, zero ports and interval), not the values from CreateDefaultSettings.
            settings = XmlSerializerUtility.Deserialize<WAVETransactionServerSettings>(filepath);
        }

        /// <summary>
        /// Creates and saves a default configuration.
        /// </summary>
        private void CreateDefaultSettings()
        {
            settings = new WAVETransactionServerSettings();
            settings.NetworkRecoveryRetryIntervalInMilliSeconds = 5000;
            settings.GatewayServerAddress = "127.0.0.1";
            settings.GatewayServerPort = 8080;
            settings.WaveTSAddress = GetLocalIPAddress(); // Set local address by default
            settings.WaveTSPort = 8088;

            XmlSerializerUtility.Serialize(settings, filepath);
        }

        /// <summary>
        /// Retrieves the current transaction server configuration settings.
        /// </summary>
        /// <returns>The current <see cref="WAVETransactionServerSettings"/>.</returns>
        public WAVETransactionServerSettings GetSettings()
        {
            // A file written by hand or by an earlier save may leave WaveTSAddress empty; the
            // local address is filled in memory here but not written back to the file. Throws if
            // Initialize was not called first, since settings is still null.
            if (string.IsNullOrWhiteSpace(settings.WaveTSAddress))
            {
                settings.WaveTSAddress = GetLocalIPAddress(); // Fallback
            }
            return settings;
        }

        /// <summary>
        /// Updates and saves new transaction server configuration settings.
        /// </summary>
        /// <param name="newSettings">The new <see cref="WAVETransactionServerSettings"/> to apply and save.</param>
        public void SaveSettings(WAVETransactionServerSettings newSettings)
        {
            // Replaces the held instance before writing, so a failed write still leaves the new
            // settings in use.
            settings = newSettings;
            XmlSerializerUtility.Serialize(newSettings, filepath);
        }

        /// <summary>
        /// Dynamically retrieves the local machine's IPv4 address to act as the TS Address.
        /// </summary>
        /// <returns>The IPv4 address of this machine, or "127.0.0.1" if not found.</returns>
        public static string GetLocalIPAddress()
        {
            try
            {
                // Takes the first IPv4 entry in the host's resolved address list; IPv6 entries are
                // skipped, and on a machine with several adapters the result depends on resolver
                // order.
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Fallback if resolution fails
            }
            // Reached both when resolution throws and when the host has no IPv4 address, so
            // callers always get a non-null address string.
            return "127.0.0.1";
        }
    }
}
