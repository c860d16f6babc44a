using System.Collections.Generic;
using log4net.Appender;

namespace Talnelia._360Sync.ServiceManager
{
    /// <summary>
    /// The notice's recipients (Values) and the log files written for it (Names), collected by
    /// running WriteLog over the file appenders ShouldAppend accepts.
    /// </summary>
    internal sealed class LogAppenderContext
    {
        internal string[] Values { get; set; }
        internal List<string> Names { get; set; }

        /// <summary>
        /// Log files are collected only when the notice has recipients.
        /// </summary>
        internal bool ShouldAppend(object appender)
        {
            return Values != null && Values.Length > 0 && appender is FileAppender;
        }

        internal void WriteLog(object appender)
        {
            Names.Add(((FileAppender)appender).File);
        }
    }
}
