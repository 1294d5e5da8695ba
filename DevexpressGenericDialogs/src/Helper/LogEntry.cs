/*
 * Holds one log record: its type, message text and creation time.
 */
using System;

namespace DevexpressGenericDialogs.Helper
{
    public class LogEntry
    {
        public LogType Type { get; set; }
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
