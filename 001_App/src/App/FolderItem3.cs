/*
 * Describes one item from a JSON listing. JsonProperty binds each property to a camelCase key, so
 * Newtonsoft.Json maps it whatever the C# name is. Value-typed members such as Size,
 * VersionNumber, CreatedOn and HasChildren keep their defaults when a key is missing.
 */
using System;
using Newtonsoft.Json;
using alleBex.Trimble.Dto;

namespace App
{
	internal sealed class FolderItem3
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("type")]
		public ConnectionType Type { get; set; }

		[JsonProperty("versionId")]
		public string VersionId { get; set; }

		[JsonProperty("parentId")]
		public string ParentId { get; set; }

		[JsonProperty("parentType")]
		public string ParentType { get; set; }

		[JsonProperty("permission")]
		public string Permission { get; set; }

		[JsonProperty("size")]
		public long Size { get; set; }

		[JsonProperty("projectId")]
		public string ProjectId { get; set; }

		[JsonProperty("createdOn")]
		public DateTime CreatedOn { get; set; }

		[JsonProperty("modifiedOn")]
		public DateTime ModifiedOn { get; set; }

		[JsonProperty("hasChildren")]
		public bool HasChildren { get; set; }

		/// <summary>
		/// Path is an array of PathSegment objects and stays null when the JSON has no path key.
		/// </summary>
		[JsonProperty("path")]
		public PathSegment[] Path { get; set; }

		[JsonProperty("url")]
		public string Url { get; set; }

		[JsonProperty("createdBy")]
		public CreatorUser CreatedBy { get; set; }

		[JsonProperty("ufId")]
		public string UfId { get; set; }

		[JsonProperty("versionNumber")]
		public long VersionNumber { get; set; }

		[JsonProperty("docRootFileUfId")]
		public string DocRootFileUfId { get; set; }
	}
}
