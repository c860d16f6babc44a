/*
 * Models relationship data for Newtonsoft. A RelationshipPage pairs a SyncCursor with a list of
 * Relationship entries, while RelationshipList wraps the same list without a cursor.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace App
{
    internal sealed class RelationshipList
    {
        /// <summary>
        /// This property has no JsonProperty attribute, so it binds by its own property name.
        /// </summary>
        public List<Relationship> Relationships { get; set; }
    }

    internal sealed class Relationship
    {
        /// <summary>
        /// JsonProperty fixes each JSON name in camelCase, so renaming a C# property doesn't change
        /// the wire format.
        /// </summary>
        [JsonProperty("permission")]
        public string Permission { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("createdOn")]
        public DateTime? CreatedOn { get; set; }

        [JsonProperty("isReadOnly")]
        public bool IsReadOnly { get; set; }

        [JsonProperty("isService")]
        public bool IsService { get; set; }

        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("deletedOn")]
        public DateTime? DeletedOn { get; set; }

        [JsonProperty("entities")]
        public List<EntityRef> Entities { get; set; }
    }

    internal sealed class RelationshipPage
    {
        [JsonProperty("page")]
        public SyncCursor Page { get; set; }

        [JsonProperty("relationships")]
        public List<Relationship> Relationships { get; set; }
    }
}
