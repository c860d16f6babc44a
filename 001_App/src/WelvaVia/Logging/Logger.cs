/*
 * Wraps a log4net ILog and forwards each Debug, Info, Warn, Error and Fatal call to the Log
 * property, while a flag for each level records that a message of that level was sent. Callers can
 * read HasMessage or the flags for each level after some work, then clear them with
 * ResetHasMessageFlags before the next check. Debug calls are forwarded and flagged only when the
 * wrapped logger reports debug as enabled, while the other levels are flagged on every call.
 * Static helpers walk the appenders of the default log4net repository by appender type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace WelvaVia.Logging
{
	public sealed partial class Logger : ILog, ILoggerWrapper
	{
		public Logger()
		{
		}

		/// <summary>
		/// Resolves the log4net logger named after type and passes it, with the configuration file
		/// path and the properties, to the constructor that takes an ILog.
		/// </summary>
		public Logger(string configFile, Type type, Dictionary<string, string> properties) : this(configFile, LogManager.GetLogger(type), properties)
		{
		}

		/// <summary>
		/// Get-only, so only a constructor can replace it; otherwise every call goes to a
		/// NullLogAppender instance.
		/// </summary>
		public ILog Log { get; } = new NullLogAppender();

		/// <summary>
		/// Set default 'false'.
		/// </summary>
		public bool DebugLoggingEnabled { get; set; } = false;

		/// <summary>
		/// Each flag is set by the logging methods of its level and stays true until
		/// ResetHasMessageFlags runs.
		/// </summary>
		public bool HasDebugMessage { get; private set; }
		public bool HasInfoMessage { get; private set; }
		public bool HasWarnMessage { get; private set; }
		public bool HasErrorMessage { get; private set; }
		public bool HasFatalMessage { get; private set; }
		/// <summary>
		/// True when at least one level flag is set, for example after a single Warn call following
		/// a reset.
		/// </summary>
		public bool HasMessage => HasDebugMessage || HasInfoMessage || HasWarnMessage || HasErrorMessage || HasFatalMessage;

		/// <summary>
		/// Clears all five level flags, so HasMessage stays false until the next logging call that
		/// sets a flag.
		/// </summary>
		public void ResetHasMessageFlags()
		{
			HasDebugMessage = false;
			HasInfoMessage = false;
			HasWarnMessage = false;
			HasErrorMessage = false;
			HasFatalMessage = false;
		}

		/// <summary>
		/// Runs forEach on each appender of type T in the default repository that passes where, and
		/// returns whether any such appender exists.
		/// </summary>
		private static bool ForEachAppender<T>(Action<T> forEach, Predicate<T> where) where T : IAppender
		{
			where = (where ?? (a => true));
			// The query is lazy: it runs once for the foreach and again for Any, so where is
			// evaluated again on that second pass.
			var appenders = LogManager.GetRepository()
				.GetAppenders()
				.OfType<T>()
				.Where(x => where(x));
			foreach (var appender in appenders)
			{
				forEach(appender);
			}

			// False when the repository holds no matching appender, in which case forEach was
			// never called.
			return appenders.Any();
		}

		/// <summary>
		/// The Action&lt;object&gt; and Predicate&lt;object&gt; arguments convert to their
		/// FileAppender forms through delegate contravariance, so callers need not name log4net
		/// appender types.
		/// </summary>
		public static bool ForEachFileAppender(Action<object> forEach, Predicate<object> where = null)
		{
			return ForEachAppender<FileAppender>(forEach, where);
		}


		/// <summary>
		/// Same pattern as ForEachFileAppender, limited to MemoryAppender instances.
		/// </summary>
		public static bool ForEachMemoryAppender(Action<object> forEach, Predicate<object> where = null)
		{
			return ForEachAppender<MemoryAppender>(forEach, where);
		}


		public void Debug(object message)
		{
			// The flag is set only when debug output is enabled, so a debug call filtered out by
			// the level leaves HasDebugMessage false.
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.Debug(message);
			}
		}

		public void Debug(object message, Exception exception)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.Debug(message, exception);
			}
		}

		public void DebugFormat(string format, params object[] args)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.DebugFormat(format, args);
			}
		}

		public void DebugFormat(string format, object arg0)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.DebugFormat(format, arg0);
			}
		}

		public void DebugFormat(string format, object arg0, object arg1)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.DebugFormat(format, arg0, arg1);
			}
		}

		public void DebugFormat(string format, object arg0, object arg1, object arg2)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.DebugFormat(format, arg0, arg1, arg2);
			}
		}

		public void DebugFormat(IFormatProvider provider, string format, params object[] args)
		{
			if (IsDebugEnabled)
			{
				HasDebugMessage = true;
				Log.DebugFormat(provider, format, args);
			}
		}


		public void Info(object message)
		{
			// Unlike Debug, the flag is set even if the info level is disabled in the wrapped
			// logger.
			HasInfoMessage = true;
			Log.Info(message);
		}

		public void Info(object message, Exception exception)
		{
			HasInfoMessage = true;
			Log.Info(message, exception);
		}

		public void InfoFormat(string format, params object[] args)
		{
			HasInfoMessage = true;
			Log.InfoFormat(format, args);
		}

		public void InfoFormat(string format, object arg0)
		{
			HasInfoMessage = true;
			Log.InfoFormat(format, arg0);
		}

		public void InfoFormat(string format, object arg0, object arg1)
		{
			HasInfoMessage = true;
			Log.InfoFormat(format, arg0, arg1);
		}

		public void InfoFormat(string format, object arg0, object arg1, object arg2)
		{
			HasInfoMessage = true;
			Log.InfoFormat(format, arg0, arg1, arg2);
		}

		public void InfoFormat(IFormatProvider provider, string format, params object[] args)
		{
			HasInfoMessage = true;
			Log.InfoFormat(provider, format, args);
		}


		/// <summary>
		/// Warn, Error and Fatal follow the Info pattern: the flag is set before forwarding, with
		/// no level check.
		/// </summary>
		public void Warn(object message)
		{
			HasWarnMessage = true;
			Log.Warn(message);
		}

		public void Warn(object message, Exception exception)
		{
			HasWarnMessage = true;
			Log.Warn(message, exception);
		}

		public void WarnFormat(string format, params object[] args)
		{
			HasWarnMessage = true;
			Log.WarnFormat(format, args);
		}

		public void WarnFormat(string format, object arg0)
		{
			HasWarnMessage = true;
			Log.WarnFormat(format, arg0);
		}

		public void WarnFormat(string format, object arg0, object arg1)
		{
			HasWarnMessage = true;
			Log.WarnFormat(format, arg0, arg1);
		}
		public void WarnFormat(string format, object arg0, object arg1, object arg2)
		{
			HasWarnMessage = true;
			Log.WarnFormat(format, arg0, arg1, arg2);
		}

		public void WarnFormat(IFormatProvider provider, string format, params object[] args)
		{
			HasWarnMessage = true;
			Log.WarnFormat(provider, format, args);
		}

		public void Error(object message)
		{
			HasErrorMessage = true;
			Log.Error(message);
		}

		public void Error(object message, Exception exception)
		{
			HasErrorMessage = true;
			Log.Error(message, exception);
		}

		public void ErrorFormat(string format, params object[] args)
		{
			HasErrorMessage = true;
			Log.ErrorFormat(format, args);
		}

		public void ErrorFormat(string format, object arg0)
		{
			HasErrorMessage = true;
			Log.ErrorFormat(format, arg0);
		}

		public void ErrorFormat(string format, object arg0, object arg1)
		{
			HasErrorMessage = true;
			Log.ErrorFormat(format, arg0, arg1);
		}

		public void ErrorFormat(string format, object arg0, object arg1, object arg2)
		{
			HasErrorMessage = true;
			Log.ErrorFormat(format, arg0, arg1, arg2);
		}

		public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
		{
			HasErrorMessage = true;
			Log.ErrorFormat(provider, format, args);
		}

		public void Fatal(object message)
		{
			HasFatalMessage = true;
			Log.Fatal(message);
		}

		public void Fatal(object message, Exception exception)
		{
			HasFatalMessage = true;
			Log.Fatal(message, exception);
		}

		public void FatalFormat(string format, params object[] args)
		{
			HasFatalMessage = true;
			Log.FatalFormat(format, args);
		}

		public void FatalFormat(string format, object arg0)
		{
			HasFatalMessage = true;
			Log.FatalFormat(format, arg0);
		}

		public void FatalFormat(string format, object arg0, object arg1)
		{
			HasFatalMessage = true;
			Log.FatalFormat(format, arg0, arg1);
		}

		public void FatalFormat(string format, object arg0, object arg1, object arg2)
		{
			HasFatalMessage = true;
			Log.FatalFormat(format, arg0, arg1, arg2);
		}

		public void FatalFormat(IFormatProvider provider, string format, params object[] args)
		{
			HasFatalMessage = true;
			Log.FatalFormat(provider, format, args);
		}

		/// <summary>
		/// Level checks read directly from the wrapped logger, so they follow its configured level.
		/// </summary>
		public bool IsDebugEnabled => Log.IsDebugEnabled;
		public bool IsInfoEnabled => Log.IsInfoEnabled;
		public bool IsWarnEnabled => Log.IsWarnEnabled;
		public bool IsErrorEnabled => Log.IsErrorEnabled;
		public bool IsFatalEnabled => Log.IsFatalEnabled;
		/// <summary>
		/// The explicit interface implementation hands out the wrapped logger's underlying log4net
		/// ILogger.
		/// </summary>
		ILogger ILoggerWrapper.Logger => Log.Logger;
	}
}
