/*
 * Wraps a log4net ILog and forwards each logging call to it, recording per level whether any call
 * was made. Debug calls can be switched off here, apart from log4net's own level settings. The
 * wrapped log comes from a constructor: a null-object default, a given ILog, a logger for a type,
 * or a logger read from a configuration file. Static helpers walk the appenders on the root logger
 * of the default repository.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WelvaVia.Logging
{
	[Obfuscation(Exclude = true)]
	sealed class Logger : ILog
	{
		/// <summary>
		/// Each flag is set on every call at its level, whether or not log4net writes the message.
		/// Only ResetHasMessageFlags clears them.
		/// </summary>
		public bool HasDebugMessage { get; private set; } = false;
		public bool HasInfoMessage { get; private set; } = false;
		public bool HasWarnMessage { get; private set; } = false;
		public bool HasErrorMessage { get; private set; } = false;
		public bool HasFatalMessage { get; private set; } = false;
		public bool HasMessage => HasDebugMessage || HasInfoMessage || HasWarnMessage || HasErrorMessage || HasFatalMessage;

		public void ResetHasMessageFlags()
		{
			HasDebugMessage = false;
			HasInfoMessage = false;
			HasWarnMessage = false;
			HasErrorMessage = false;
			HasFatalMessage = false;
		}

		/// <summary>
		/// Starts as a NullLogAppender, so a Logger built without a usable log can still be called.
		/// </summary>
		public ILog Log { get; } = new NullLogAppender();

		public bool DebugLoggingEnabled { get; set; } = true;

		public Logger() { }

		public Logger(ILog log) => Log = log ?? new NullLogAppender();

		/// <summary>
		/// A null type keeps the NullLogAppender default.
		/// </summary>
		public Logger(Type type)
		{
			if (type != null) { Log = LogManager.GetLogger(type); }
		}

		/// <summary>
		/// type.Name is read before the other constructor runs, so a null type throws
		/// NullReferenceException.
		/// </summary>
		public Logger(string configFile, Type type, Dictionary<string, string> properties) : this(configFile, type.Name, properties) { }

		/// <summary>
		/// A missing file throws FileNotFoundException with the full path. A null properties
		/// dictionary is treated as empty.
		/// </summary>
		public Logger(string configFile, string typeName, Dictionary<string, string> properties)
		{
			var configFileInfo = new FileInfo(configFile);
			if (!configFileInfo.Exists) { throw new FileNotFoundException("Could not find the log configuration file: " + configFileInfo.FullName); }

			// Properties go into the process-wide GlobalContext before Configure reads the file,
			// so the configuration can refer to them. A later Logger writing the same key replaces
			// the value for all loggers.
			foreach (var property in properties ?? new Dictionary<string, string>()) { GlobalContext.Properties[property.Key] = property.Value; }

			XmlConfigurator.Configure(configFileInfo);
			Log = LogManager.GetLogger(typeName);
		}

		/// <summary>
		/// A null filter matches every appender of type T. The query is lazy, so Any() runs it
		/// again after the loop. For example, with two FileAppenders and a filter matching one,
		/// forEach runs once and the result is true. Only the root logger's appenders are searched.
		/// </summary>
		static bool ForEachAppender<T>(Action<T> forEach, Predicate<T> where = null) where T : IAppender
		{
			where = where ?? (_ => true);
			var foundAppenders = ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<T>().Where(x => where(x));

			foreach(var appender in foundAppenders) { forEach(appender); }

			return foundAppenders.Any();
		}

		/// <summary>
		/// Action&lt;object&gt; and Predicate&lt;object&gt; are contravariant, so they are accepted
		/// where FileAppender delegates are expected.
		/// </summary>
		public static bool ForEachFileAppender(Action<object> forEach, Predicate<object> where = null)
		{
			return ForEachAppender<FileAppender>(forEach, where);
		}

		public static bool ForEachMemoryAppender(Action<object> forEach, Predicate<object> where = null)
		{
			return ForEachAppender<MemoryAppender>(forEach, where);
		}

		/// <summary>
		/// When DebugLoggingEnabled is false, every Debug overload drops the message and leaves
		/// HasDebugMessage unchanged.
		/// </summary>
		public void Debug(object message) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.Debug(message); } }

		public void Debug(object message, Exception exception) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.Debug(message, exception); } }

		public void DebugFormat(string format, params object[] args) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.DebugFormat(format, args); } }

		public void DebugFormat(string format, object arg0) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.DebugFormat(format, arg0); } }

		public void DebugFormat(string format, object arg0, object arg1) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.DebugFormat(format, arg0, arg1); } }

		public void DebugFormat(string format, object arg0, object arg1, object arg2) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.DebugFormat(format, arg0, arg1, arg2); } }

		public void DebugFormat(IFormatProvider provider, string format, params object[] args) { if (DebugLoggingEnabled) { HasDebugMessage = true; Log.DebugFormat(provider, format, args); } }

		/// <summary>
		/// Info and higher levels always set their flag before forwarding, with no local switch.
		/// </summary>
		public void Info(object message) { HasInfoMessage = true; Log.Info(message); }

		public void Info(object message, Exception exception) { HasInfoMessage = true; Log.Info(message, exception); }

		public void InfoFormat(string format, params object[] args) { HasInfoMessage = true; Log.InfoFormat(format, args); }

		public void InfoFormat(string format, object arg0) { HasInfoMessage = true; Log.InfoFormat(format, arg0); }

		public void InfoFormat(string format, object arg0, object arg1) { HasInfoMessage = true; Log.InfoFormat(format, arg0, arg1); }

		public void InfoFormat(string format, object arg0, object arg1, object arg2) { HasInfoMessage = true; Log.InfoFormat(format, arg0, arg1, arg2); }

		public void InfoFormat(IFormatProvider provider, string format, params object[] args) { HasInfoMessage = true; Log.InfoFormat(provider, format, args); }

		public void Warn(object message) { HasWarnMessage = true; Log.Warn(message); }

		public void Warn(object message, Exception exception) { HasWarnMessage = true; Log.Warn(message, exception); }

		public void WarnFormat(string format, params object[] args) { HasWarnMessage = true; Log.WarnFormat(format, args); }

		public void WarnFormat(string format, object arg0) { HasWarnMessage = true; Log.WarnFormat(format, arg0); }

		public void WarnFormat(string format, object arg0, object arg1) { HasWarnMessage = true; Log.WarnFormat(format, arg0, arg1); }

		public void WarnFormat(string format, object arg0, object arg1, object arg2) { HasWarnMessage = true; Log.WarnFormat(format, arg0, arg1, arg2); }

		public void WarnFormat(IFormatProvider provider, string format, params object[] args) { HasWarnMessage = true; Log.WarnFormat(provider, format, args); }

		public void Error(object message) { HasErrorMessage = true; Log.Error(message); }

		public void Error(object message, Exception exception) { HasErrorMessage = true; Log.Error(message, exception); }

		public void ErrorFormat(string format, params object[] args) { HasErrorMessage = true; Log.ErrorFormat(format, args); }

		public void ErrorFormat(string format, object arg0) { HasErrorMessage = true; Log.ErrorFormat(format, arg0); }

		public void ErrorFormat(string format, object arg0, object arg1) { HasErrorMessage = true; Log.ErrorFormat(format, arg0, arg1); }

		public void ErrorFormat(string format, object arg0, object arg1, object arg2) { HasErrorMessage = true; Log.ErrorFormat(format, arg0, arg1, arg2); }

		public void ErrorFormat(IFormatProvider provider, string format, params object[] args) { HasErrorMessage = true; Log.ErrorFormat(provider, format, args); }

		public void Fatal(object message) { HasFatalMessage = true; Log.Fatal(message); }

		public void Fatal(object message, Exception exception) { HasFatalMessage = true; Log.Fatal(message, exception); }

		public void FatalFormat(string format, params object[] args) { HasFatalMessage = true; Log.FatalFormat(format, args); }

		public void FatalFormat(string format, object arg0) { HasFatalMessage = true; Log.FatalFormat(format, arg0); }

		public void FatalFormat(string format, object arg0, object arg1) { HasFatalMessage = true; Log.FatalFormat(format, arg0, arg1); }

		public void FatalFormat(string format, object arg0, object arg1, object arg2) { HasFatalMessage = true; Log.FatalFormat(format, arg0, arg1, arg2); }

		public void FatalFormat(IFormatProvider provider, string format, params object[] args) { HasFatalMessage = true; Log.FatalFormat(provider, format, args); }

		/// <summary>
		/// These report the wrapped log's levels. IsDebugEnabled ignores DebugLoggingEnabled.
		/// </summary>
		public bool IsDebugEnabled => Log.IsDebugEnabled;

		public bool IsInfoEnabled => Log.IsInfoEnabled;

		public bool IsWarnEnabled => Log.IsWarnEnabled;

		public bool IsErrorEnabled => Log.IsErrorEnabled;

		public bool IsFatalEnabled => Log.IsFatalEnabled;

		/// <summary>
		/// The explicit ILoggerWrapper member exposes the wrapped log's core logger.
		/// </summary>
		log4net.Core.ILogger log4net.Core.ILoggerWrapper.Logger => Log.Logger;
	}
}
