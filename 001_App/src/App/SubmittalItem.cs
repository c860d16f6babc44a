/*
 * Describes one submittal item with its versions, plus the id and title of the submittal it
 * belongs to.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace App
{
    public sealed class SubmittalItem
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public AttachmentType Type { get; set; }
        public string CategoryId { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? LastModifiedTime { get; set; }
        public List<FileMetadata2> Versions { get; set; }
        public string SubmittalId { get; set; }

        public string SubmittalTitle { get; set; }
        /// <summary>
        /// JsonIgnore keeps the full Submittal2 out of Newtonsoft serialization in both directions,
        /// so only SubmittalId and SubmittalTitle travel in JSON.
        /// </summary>
        [JsonIgnore]
        public Submittal2 SubmittalSource { get; set; }
    }
}
