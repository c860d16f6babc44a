using System.Collections.Generic;

namespace App.Properties
{
    /// <summary>
    /// The licensing code's per-user values (key, secret, tokens, entitlements), kept by name for
    /// the life of the process.
    /// </summary>
    internal sealed class Settings
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static Settings Default { get; } = new Settings();

        /// <summary>
        /// A name never set reads as null.
        /// </summary>
        internal object this[string name]
        {
            get { return values.TryGetValue(name, out object value) ? value : null; }
            set { values[name] = value; }
        }
    }
}
