/*
 * Maps a budget item to and from JSON with Newtonsoft.Json, binding each property through
 * JsonProperty to the lower-camel key beside it, so renaming a C# property does not change the
 * JSON keys. Most fields, including amounts, prices and sync times, are kept as strings and left
 * unparsed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using System.Xml.Serialization;
using HtmlAgilityPack;
using Newtonsoft.Json;
using PnP.Framework;
using static System.Net.Mime.MediaTypeNames;

namespace App
{
    public sealed class BudgetItem2
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("description")]
        public string Description { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("mainContractId")]
        public string MainContractId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("code")]
        public string Code { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("budgetId")]
        public string BudgetId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("parentId")]
        public string ParentId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("unit")]
        public string Unit { get; set; }
        /// <summary>
        /// Amount and UnitPrice are strings, so anything summing or comparing them must parse them
        /// first.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("amount")]
        public string Amount { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("unitPrice")]
        public string UnitPrice { get; set; }
        /// <summary>
        /// Quantity is decimal?, unlike Amount and UnitPrice, so an absent or null quantity reads
        /// as null rather than 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("quantity")]
        public decimal? Quantity { get; set; }
        /// <summary>
        /// IsPrivate and both DateTime stamps are non-nullable: a missing key leaves false or
        /// DateTime.MinValue, while an explicit JSON null makes deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isPrivate")]
        public bool IsPrivate { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("createdAt")]
        public DateTime CreatedAt { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("updatedAt")]
        public DateTime UpdatedAt { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("integrationState")]
        public string IntegrationState { get; set; }
        /// <summary>
        /// Unlike CreatedAt and UpdatedAt, this timestamp is a string, so its format is not checked
        /// on read.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("integrationStateChangedAt")]
        public string IntegrationStateChangedAt { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("integrationStateChangedBy")]
        public string IntegrationStateChangedBy { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("externalSystem")]
        public string ExternalSystem { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("externalId")]
        public string ExternalId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("externalMessage")]
        public string ExternalMessage { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("lastSyncTime")]
        public string LastSyncTime { get; set; }
        /// <summary>
        /// Nullable, so an item with no position keeps null instead of 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("position")]
        public int? Position { get; set; }
    }
}
