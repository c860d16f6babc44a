/*
 * Holds a summary of one connection as read from or written to JSON with Newtonsoft.Json. It
 * carries the connection's identity, counts of its files, folders and versions, a description, and
 * where it sits.
 */
using System;
using alleBex.Trimble.Dto;
using Newtonsoft.Json;

namespace App
{
    internal sealed class ConnectionSummary
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("filesCount")]
        public long FilesCount { get; set; }

        [JsonProperty("foldersCount")]
        public long FoldersCount { get; set; }

        [JsonProperty("versionsCount")]
        public long VersionsCount { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Type and RootFolderId have no JsonProperty attribute, so Newtonsoft.Json maps them by
        /// their own property names.
        /// </summary>
        public ConnectionType Type { get; set; }

        public string RootFolderId { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("parentId")]
        public string ParentId { get; set; }
    }
}
