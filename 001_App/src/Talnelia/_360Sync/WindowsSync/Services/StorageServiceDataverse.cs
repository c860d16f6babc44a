using System.Collections.Generic;
using App;

namespace Talnelia._360Sync.WindowsSync.Services
{
    /// <summary>
    /// The users kept in the program's own store, as User2 records for the report helpers.
    /// </summary>
    public static class StorageServiceDataverse
    {
        /// <summary>
        /// This program keeps no store of users, so the list is empty; the report helpers
        /// replace it with the list their caller passes.
        /// </summary>
        public static List<User2> GetTranslatedUsers()
        {
            return new List<User2>();
        }
    }
}
