using System;

namespace WelvaVia.Logging
{
    /// <summary>
    /// Makes the logger of a class.
    /// </summary>
    public static class LogFactory
    {
        public static Logger GetLogger(Type type) => new Logger(type);
    }
}
