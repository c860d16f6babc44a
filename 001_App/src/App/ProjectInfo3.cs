/*
 * Maps a JSON project record onto string and long properties through JsonProperty keys, for
 * Newtonsoft.Json to fill in. It has no logic of its own.
 */
using Newtonsoft.Json;

namespace App
{
	internal sealed class ProjectInfo3
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("rootId")]
		public string RootId { get; set; }

		[JsonProperty("location")]
		public string Location { get; set; }

		/// <summary>
		/// The four counts are long, so a missing key leaves them at zero rather than null.
		/// </summary>
		[JsonProperty("filesCount")]
		public long FilesCount { get; set; }

		[JsonProperty("foldersCount")]
		public long FoldersCount { get; set; }

		[JsonProperty("versionsCount")]
		public long VersionsCount { get; set; }

		[JsonProperty("usersCount")]
		public long UsersCount { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("access")]
		public string Access { get; set; }

		[JsonProperty("parentId")]
		public string ParentId { get; set; }
	}
}
