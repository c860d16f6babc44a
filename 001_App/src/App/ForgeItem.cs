using System.Collections.Generic;
using Talnelia.Bim360.Forge;

namespace App
{
    /// <summary>
    /// One hub (account) the signed-in client can reach, with the projects loaded for it.
    /// </summary>
    public sealed class ForgeItem
    {
        public string RawJsonResponse { get; set; }

        public string Id { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Kind of the hub, read off the prefix of its id.
        /// </summary>
        public ProjectType HubType { get; set; }

        /// <summary>
        /// The hub's projects; null until they are loaded.
        /// </summary>
        public List<ForgeProject> Details { get; set; }
    }
}
