/*
 * Defines the logging contract and a console logger in which every level funnels into one Write
 * that prefixes the local time, to the millisecond, and the level name. Program creates a
 * ConsoleLogger and registers it as the server's ILogger.
 */
using System;

namespace Elmebex.Wacs.Common.Logger
{
    public interface ILogger
    {
        void Debug(string message);
        void Debug(string format, params object[] args);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Fatal(string message);
    }

    /// <summary>
    /// Writes each line to the console with its time and level.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public void Debug(string message) { Write("DEBUG", message); }
        /// <summary>
        /// string.Format throws on a malformed format or a placeholder past the end of args.
        /// </summary>
        public void Debug(string format, params object[] args) { Write("DEBUG", string.Format(format, args)); }
        public void Info(string message) { Write("INFO", message); }
        public void Warn(string message) { Write("WARN", message); }
        public void Error(string message) { Write("ERROR", message); }
        public void Fatal(string message) { Write("FATAL", message); }

        private static void Write(string level, string message)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
        }
    }
}
