/*
 * Starts the WAVE transaction server: it reads the settings and logs in to the gateway with the
 * login id and password given on the command line, retrying only while the gateway times out.
 * After login it opens the message broker connection with details taken from the gateway client,
 * registers the shared services in a Unity container and starts receiving commands. It then blocks
 * until SIGINT or SIGTERM, and the nested using blocks dispose the receiver, executor, container,
 * control provider and connection in reverse order.
 */
using System;
using System.Threading;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Common.Rabbitry.Topology;
using Elmebex.Wacs.Wave.TransactionServer.Util;
using Mono.Unix;
using Mono.Unix.Native;
using Unity;

namespace Elmebex.Wacs.Wave.TransactionServer
{
    /// <summary>
    /// mono Elmebex.Wacs.Wave.TransactionServer.exe loginId password, in the folder that holds
    /// Configuration.xml. Runs until Ctrl+C or SIGTERM.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            ILogger logger = new ConsoleLogger();
            if (args.Length != 2)
            {
                logger.Fatal("Usage: Elmebex.Wacs.Wave.TransactionServer.exe <login id> <password>");
                // Exit code 2 marks wrong usage.
                return 2;
            }

            var configurationManager = new ConfigurationManager.ConfigurationManager();
            configurationManager.Initialize();
            var settings = configurationManager.GetSettings();

            var wacsClient = new WacsRestClient(settings.GatewayServerAddress, (int)settings.GatewayServerPort);
            AuthResponseCode code;
            // Loops for as long as the answer is RequestTimedOut, sleeping the configured interval
            // between tries; any other code ends the loop.
            while ((code = wacsClient.Login(args[0], args[1])) == AuthResponseCode.RequestTimedOut)
            {
                logger.Warn($"Gateway {settings.GatewayServerAddress}:{settings.GatewayServerPort} does not answer; trying again");
                Thread.Sleep(settings.NetworkRecoveryRetryIntervalInMilliSeconds);
            }
            if (code != AuthResponseCode.Success)
            {
                logger.Fatal("Login refused: " + code);
                // The refusal code's numeric value becomes the exit code.
                return (int)code;
            }
            logger.Info("Logged in to the gateway as " + wacsClient.UserName);

            // The broker host, port and account are read from the gateway client only after a
            // successful login.
            using (var connection = new Connection(wacsClient.MessagingServerHost, wacsClient.MessagingServerPort, wacsClient.MessagingServerUsername, wacsClient.MessagingServerPassword))
            using (var controlProvider = new WacsControlProvider(connection, wacsClient))
            using (var container = new UnityContainer())
            {
                container.RegisterInstance<ILogger>(logger);
                container.RegisterInstance<IWacsDataProvider>(wacsClient);
                container.RegisterInstance<IConnection>(connection);
                container.RegisterInstance<IWacsControlProvider>(controlProvider);
                // One cache instance for every resolver of IWacsCacheManager, reading through the
                // same gateway client.
                container.RegisterInstance<IWacsCacheManager>(new WacsCacheManager(wacsClient));

                using (var executor = new WaveTSControlCommandExecutor(container, settings))
                using (var receiver = new WaveTSCommandReceiver(connection, executor, logger))
                {
                    receiver.StartReceiving();
                    logger.Info("Receiving commands");
                    // Blocks the main thread until either signal arrives.
                    UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
                    logger.Info("Stopping");
                }
            }
            return 0;
        }
    }
}
