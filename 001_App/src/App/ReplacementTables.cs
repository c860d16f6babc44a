using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Character replacement tables for names sent to the services, keyed by the text replaced.
    /// The pairs come from the hidden string table and read as empty.
    /// </summary>
    internal static class ReplacementTables
    {
        internal static Dictionary<string, string> ReplacementsPrimary { get; } = new Dictionary<string, string>();

        internal static Dictionary<string, string> ReplacementsSecondary { get; } = new Dictionary<string, string>();

        internal static Dictionary<string, string> ReplacementsTertiary { get; } = new Dictionary<string, string>();

        internal static Dictionary<string, string> ReplacementsQuaternary { get; } = new Dictionary<string, string>();
    }
}
