/*
 * Hard-casts to a log4net LoggingEvent array, and mismatches throw InvalidCastException.
 */
using log4net.Core;
namespace App
{
    internal sealed class LoggingEventArrayCast
    {
        internal static LoggingEvent[] Cast(object value) => (LoggingEvent[])value;
    }
}
