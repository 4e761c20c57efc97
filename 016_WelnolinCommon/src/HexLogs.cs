/*
 * Appends a readable trace of port traffic to a text file in the application's base directory:
 * timestamped hex dumps of request and response bytes, and markers when a port opens or closes.
 * Every method returns at once when LogsHelper says logging is off. Each builds the file path on
 * first use and sends write failures to NLogDebug instead of throwing. The file name combines the
 * user, machine, processor count and OS major.minor version.
 */
using System;
using System.IO;

namespace Welnolin.Common
{
    public static class HexLogs
    {
        private static readonly string _format = "dd.MM.yyyy HH:mm:ss:fff";
        private static readonly string _newLine = Environment.NewLine;
        /// <summary>
        /// Empty until Init runs; each logging method checks it and builds the path on its first
        /// call.
        /// </summary>
        private static string _fullHexLogPath = string.Empty;

        private static void Init()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var fileName =
                $"hexLog-{Environment.UserName}-{Environment.MachineName}-{Environment.ProcessorCount}-{Environment.OSVersion.Version.Major}.{Environment.OSVersion.Version.Minor}.txt";
            _fullHexLogPath = Path.Combine(baseDirectory, fileName);
        }

        public static void LogRequest(byte[] bytes, string message, bool hideMessageInLog = false)
        {
            if (!LogsHelper.LogsNeeded())
                return;
            if (_fullHexLogPath == string.Empty) Init();
            var time = DateTime.Now.ToString(_format);
            // The leading line break leaves a blank line before each request, separating one
            // exchange from the next.
            var requestFirstRow = $"{_newLine}{time} >> ЗАПРОС: {message}";
            // With hideMessageInLog the bytes are replaced by "***" while the caption still
            // appears. Otherwise {0x01, 0xAB} is written as "01 AB".
            var requestSecondRow = $"{time} >> {(hideMessageInLog ? "***" : Utils.BytesToHexWithSpace(bytes))}";
            var requestMessage = requestFirstRow + _newLine + requestSecondRow + _newLine;
            try
            {
                File.AppendAllText(_fullHexLogPath, requestMessage);
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("File.AppendAllText Exception: {0}{1}StackTrace: {2}", e.Message, _newLine, e.StackTrace);
            }
        }

        public static void LogResponse(byte[] bytes, string message)
        {
            if (!LogsHelper.LogsNeeded())
                return;
            if (_fullHexLogPath == string.Empty) Init();
            var time = DateTime.Now.ToString(_format);
            // No leading break, so the response sits directly under its request.
            var firstRow = $"{time} << ОТВЕТ: {message}";
            var secondRow = $"{time} << {Utils.BytesToHexWithSpace(bytes)}";
            var message1 = firstRow + _newLine + secondRow + _newLine;
            try
            {
                File.AppendAllText(_fullHexLogPath, message1);
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("File.AppendAllText Exception: {0}{1}StackTrace: {2}", e.Message, _newLine, e.StackTrace);
            }
        }

        public static void LogComPort(string comName, int speed, bool isOpen)
        {
            if (!LogsHelper.LogsNeeded())
                return;
            if (_fullHexLogPath == string.Empty) Init();
            var time = DateTime.Now.ToString(_format);
            var message = $"{time} ----- {comName}({speed}) {(isOpen ? "открыт" : "закрыт")} -----";
            // An open marker ends without a line break, which the next request's leading break
            // supplies. A close marker ends with a blank line.
            if (!isOpen)
                message += _newLine + _newLine;
            try
            {
                File.AppendAllText(_fullHexLogPath, message);
            }
            catch (Exception e)
            {
                NLogDebug.WriteLine("File.AppendAllText Exception: {0}{1}StackTrace: {2}", e.Message, _newLine, e.StackTrace);
            }
        }
    }
}
