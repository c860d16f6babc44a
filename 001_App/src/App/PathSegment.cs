/*
 * Holds one element of FolderItem3.Path: an id, a name and a version id, all strings.
 */
using Newtonsoft.Json;

namespace App
{
	internal sealed class PathSegment
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("versionId")]
		public string VersionId { get; set; }
	}
}
