using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using log4net.Layout;
using log4net.Core;

namespace App
{
	/// <summary>
	/// Provides access to the application's log4net logger and its log file.
	/// </summary>
	/// <example>
	/// <code>
	/// // Get current log file path
	/// string logPath = LogFileLocator.GetLogFilePath();
	/// 
	/// // Get logger instance via log4net
	/// ILog log = LogFileLocator.GetLogger();
	/// </code>
	/// </example>
	internal static class LogFileLocator
	{
		/// <summary>
		/// Must match a logger name in the log4net configuration, or GetLogger returns a logger
		/// with no appenders and GetLogFilePath throws.
		/// </summary>
		private const string LogName = "FileInfoLogger";

		/// <summary>
		/// The cast to Logger is needed because ILog.Logger is only the ILogger interface, and the
		/// Appenders collection exists only on the hierarchy Logger. First() throws if this logger
		/// has no RollingFileAppender of its own, because appenders inherited from parent loggers
		/// are not included here.
		/// </summary>
		private static string GetLogFilePath(string loggerName)
			=> ((Logger)LogManager
				.GetLogger(loggerName)
				.Logger)
				.Appenders
				.OfType<RollingFileAppender>()
				.First()
				.File;
		
		/// <summary>
		/// Gets the file path of the current log file.
		/// </summary>
		/// <returns>A string containing the complete file path of the current log file.</returns>
		/// <remarks>
		/// The path is taken from the first rolling file appender of the logger named by LogName.
		/// </remarks>
		public static string GetLogFilePath() =>
            GetLogFilePath(LogName);

		/// <summary>
		/// Gets the ILog interface for logging based on the predefined logger name.
		/// </summary>
		/// <returns>An ILog instance configured for the current logging context.</returns>
		public static ILog GetLogger() => LogManager.GetLogger(LogName);
		
	}
}
