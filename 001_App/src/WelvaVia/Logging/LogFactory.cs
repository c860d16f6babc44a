using System;

namespace WelvaVia.Logging
{
    /// <summary>
    /// Makes the logger of a class (by its type or its name).
    /// </summary>
    public static class LogFactory
    {
        public static Logger GetLogger(Type type) => new Logger(type);

        public static Logger GetLogger(string name) => new Logger(name);
    }
}
