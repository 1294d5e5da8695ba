/*
 * Keeps log messages in memory in the order they are added, stamping each with the local time.
 * GetLogEntries filters the entries by type and joins them into one string. Error, Success and
 * DebugInformation messages get a colour tag at the start of every line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevexpressGenericDialogs.Helper
{
    public class LogHelper
    {
        public LogHelper()
        {
            LogEntries = new List<LogEntry>();
        }

        /// <summary>
        /// ClearLog swaps in a new list, so a reference to the old list taken before then keeps the
        /// old entries.
        /// </summary>
        public List<LogEntry> LogEntries { get; set; }

        public void AddLog(string message, LogType type = LogType.Neutral)
        {
            LogEntries.Add(new LogEntry {Message = message, TimeStamp = DateTime.Now, Type = type});
        }

        public void ClearLog()
        {
            LogEntries = new List<LogEntry>();
        }

        public string GetLogEntries(bool timeStamps = false, params LogType[] logTypeFilter)
        {
            // With no filter types passed, every entry is kept. Otherwise only entries whose type
            // is in the filter are kept.
            var log = LogEntries.Where(x => !logTypeFilter.Any() || logTypeFilter.Contains(x.Type)).ToList();
            var logMessages = new List<string>();
            log.ForEach(x =>
            {
                var message = "";
                // The "g" format gives the short date and short time in the current culture.
                if (timeStamps)
                    message += x.TimeStamp.ToString("g") + ": ";
                // A type not listed here adds no message text. A null message also adds nothing,
                // because of the ?. operator.
                switch (x.Type)
                {
                    case LogType.Error:
                        message += x.Message?.SetTextcolorRed();
                        break;
                    case LogType.Success:
                        message += x.Message?.SetTextcolorGreen();
                        break;
                    case LogType.DebugInformation:
                        message += x.Message?.SetTextcolorGray();
                        break;
                    case LogType.Neutral:
                        message += x.Message;
                        break;
                }
                logMessages.Add(message);
              
            });
            // Entries are separated by "\n", the same separator as the lines inside one coloured
            // entry.
            return string.Join("\n", logMessages);
        }
    }
}
