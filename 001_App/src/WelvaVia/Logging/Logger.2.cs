using System;
using System.Collections.Generic;
using log4net;
using log4net.Config;

namespace WelvaVia.Logging
{
	public sealed partial class Logger
	{
		/// <summary>
		/// The program-wide logger until the start replaces it with one that writes to the logs
		/// folder; until then nothing is written.
		/// </summary>
		public static readonly Logger INSTANCE = new Logger();

		/// <summary>
		/// Marks the line of a run log that carries the run's final result.
		/// </summary>
		public const string IndicatorComplete = "SyncComplete=";

		public Logger(Type type)
		{
			Log = LogManager.GetLogger(type);
		}

		/// <summary>
		/// The properties go into log4net's global context, and configFile (the logs folder) as
		/// "LogDirectory", before the appenders are read from the application's configuration.
		/// </summary>
		public Logger(string configFile, ILog log, Dictionary<string, string> properties)
		{
			foreach (var property in properties ?? new Dictionary<string, string>())
			{
				GlobalContext.Properties[property.Key] = property.Value;
			}
			GlobalContext.Properties["LogDirectory"] = configFile;
			XmlConfigurator.Configure();
			Log = log ?? new NullLogAppender();
		}

		/// <summary>
		/// Trace-level messages go to the debug level; without arguments the text is not formatted.
		/// </summary>
		public void Trace(string format, params object[] args)
		{
			Debug(args.Length == 0 ? format : string.Format(format, args));
		}

		public void Write(string format, params object[] args)
		{
			Debug(args.Length == 0 ? format : string.Format(format, args));
		}

		/// <summary>
		/// Format overloads with at least two arguments, so one- and two-argument calls keep
		/// reaching Debug(object) and Debug(object, Exception).
		/// </summary>
		public void Debug(string format, object arg0, object arg1, params object[] args)
		{
			DebugFormat(format, Join(arg0, arg1, args));
		}

		public void Info(string format, object arg0, object arg1, params object[] args)
		{
			InfoFormat(format, Join(arg0, arg1, args));
		}

		public void Error(string format, object arg0, object arg1, params object[] args)
		{
			ErrorFormat(format, Join(arg0, arg1, args));
		}

		/// <summary>
		/// One-argument format overloads; the argument is text, so (message, exception) calls keep
		/// reaching the exception overloads.
		/// </summary>
		public void Debug(string format, string arg0)
		{
			DebugFormat(format, arg0);
		}

		public void Info(string format, string arg0)
		{
			InfoFormat(format, arg0);
		}

		public void Error(string format, string arg0)
		{
			ErrorFormat(format, arg0);
		}

		public void LogVerbose(string message)
		{
			Debug(message);
		}

		public void LogError(string message, Exception exception = null)
		{
			Error(message, exception);
		}

		private static object[] Join(object arg0, object arg1, object[] args)
		{
			var all = new List<object> { arg0, arg1 };
			all.AddRange(args);
			return all.ToArray();
		}
	}

	/// <summary>
	/// Kinds of message the program logs.
	/// </summary>
	public enum LogType
	{
		Error,
		RV360
	}
}
