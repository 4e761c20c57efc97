/*
 * Sends messages and exceptions to one NLog logger at Info level, but only when
 * LogsHelper.LogsNeeded reports logging on, which rereads the config file on each call.
 */
using System;
using NLog;

namespace Welnolin.Common
{
    public static class NLogDebug
    {
        /// <summary>
        /// Named after this class, so every entry carries the same logger name whatever the caller.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static void WriteLine(string message, params object[] args)
        {
            if (LogsHelper.LogsNeeded())
            {
                Logger.Info(message, args);
            }
        }

        public static void Write(string message, params object[] args)
        {
            if (LogsHelper.LogsNeeded())
            {
                Logger.Info(message, args);
            }
        }

        public static void WriteLine(Exception e)
        {
            if (LogsHelper.LogsNeeded())
            {
                Logger.Info(e);
            }
        }

        public static void WriteException(Exception e, string message)
        {
            if (LogsHelper.LogsNeeded())
            {
                Logger.Info(e, message);
            }
        }
    }
}
