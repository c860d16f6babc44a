namespace App
{
    internal sealed partial class ForgeProjectSync
    {
        /// <summary>Sets the session of a project sync (its setter is private).</summary>
        internal sealed class SessionBinder
        {
            internal static void Invoke(ForgeProjectSync sync, ForgeSession session) => sync.ForgeConnectionData = session;
        }
    }
}
