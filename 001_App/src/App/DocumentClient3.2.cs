/*
 * Exposes document and storage operations that mostly share one pattern: each method packs its
 * arguments into a small helper object, sets Owner to this client, and passes that helper's method
 * to SafeInvoke, whose return value becomes the result. The rest create a PageClient or
 * ServiceClient from ForgeConnectionData and call it directly. bucketCache and settingCache hold
 * one inner dictionary per project id, created on first lookup and dropped together by the Clear
 * methods. The private helpers at the end download an HTTP resource into a file and write selected
 * byte segments of one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace App
{
	public sealed partial class DocumentClient3
	{
		/// <summary>
		/// Owner lets ValueReader reach back into this client; ReadValue's string is passed on
		/// unchanged.
		/// </summary>
		public string GetPageText(string projectId, string pageId, string fieldName)
		{
			ValueReader values = new ValueReader();
			values.Owner = this;
			values.ProjectId = projectId;
			values.ItemId = pageId;
			values.AttributeName = fieldName;
			return SafeInvoke<string>(values.ReadValue);
		}

		public bool PageExists(string projectId, string key, string fieldName)
		{
			ValueChecker values = new ValueChecker();
			values.Owner = this;
			values.ProjectId = projectId;
			values.Target = key;
			values.Scope = fieldName;
			return SafeInvoke<bool>(values.HasValue);
		}

		public bool IsPageValid(string projectId, string tag, string value)
		{
			ExistenceChecker values = new ExistenceChecker();
			values.Owner = this;
			values.ProjectId = projectId;
			values.Record = tag;
			values.ProjectName = value;
			return SafeInvoke<bool>(values.Exists);
		}

		/// <summary>
		/// The argument order differs from the helper's fields: description becomes FolderName,
		/// value becomes LocalPath and tag becomes Token.
		/// </summary>
		public FileMetadata2 GetOrAddItem(ForgeFolder2 folder, string description, string value, string tag)
		{
			PageLoader values = new PageLoader();
			values.Owner = this;
			values.Page = folder;
			values.LocalPath = value;
			values.FolderName = description;
			values.Token = tag;
			return SafeInvoke<FileMetadata2>(values.LoadPage);
		}

		public string GetSourceName(ForgeProject project, ForgeFolder2 folder)
		{
			TextResolver values = new TextResolver();
			values.Owner = this;
			values.ProjectRef = project;
			values.Page = folder;
			return SafeInvoke<string>(values.ResolveText);
		}

		/// <summary>
		/// The refresh flag is handed to BucketFinder.FindOrCreate, which decides what it does.
		/// </summary>
		public ForgeFolder2 GetOrCreateBucket(ForgeProject project, string name, bool refresh = false)
		{
			BucketFinder values = new BucketFinder();
			values.Name = name;
			values.Owner = this;
			values.Project = project;
			values.Refresh = refresh;
			return SafeInvoke<ForgeFolder2>(values.FindOrCreate);
		}

		/// <summary>
		/// Each call builds a new PageClient, so no page client is shared between calls.
		/// </summary>
		public FieldQueryResult OpenReader(string projectId, string key)
		{
			PageClient client = new PageClient(ForgeConnectionData);
			return client.RequestPage(projectId, key);
		}

		/// <summary>
		/// Removes every project's inner dictionary. The next GetBucketCache call for any project
		/// then starts with an empty one.
		/// </summary>
		public void ClearBucketCache()
		{
			bucketCache.Clear();
		}

		/// <summary>
		/// Returns the same inner dictionary on every call for a project id. The first call creates
		/// and stores it, so entries a caller adds are kept for later calls.
		/// </summary>
		private Dictionary<string, ForgeFolder2> GetBucketCache(string projectId)
		{
			if (!bucketCache.TryGetValue(projectId, out var value))
			{
				value = new Dictionary<string, ForgeFolder2>();
				bucketCache[projectId] = value;
			}
			return value;
		}

		public void ClearSettingCache()
		{
			settingCache.Clear();
		}

		/// <summary>
		/// Works like GetBucketCache but for setting strings, so each project keeps its own
		/// name-to-value map.
		/// </summary>
		private Dictionary<string, string> GetSettingCache(string projectId)
		{
			if (!settingCache.TryGetValue(projectId, out var value))
			{
				value = new Dictionary<string, string>();
				settingCache[projectId] = value;
			}
			return value;
		}

		public StorageItem FindTag(string projectId, string tag)
		{
			RecordFinder values = new RecordFinder();
			values.Owner = this;
			values.ProjectId = projectId;
			values.ItemId = tag;
			return SafeInvoke<StorageItem>(values.FindRecord);
		}

		/// <summary>
		/// With refresh set, SetEntryFlags runs on the folder before Items is read, using three
		/// flags from ConstantTable. The result is null when Items is null. Otherwise it is the
		/// first item that MatchRecord accepts for pattern, or the default when none matches.
		/// </summary>
		public StorageItem FindFirstTag(ForgeFolder2 folder, string pattern, bool refresh)
		{
			RecordMatcher values = new RecordMatcher();
			values.Name = pattern;
			if (refresh)
			{
				SetEntryFlags(folder, ConstantTable.Get(68612) != 0, ConstantTable.Get(68616) != 0, ConstantTable.Get(68620) != 0);
			}
			List<StorageItem> items = folder.Items;
			if (items == null)
			{
				return null;
			}
			return items.Where(values.MatchRecord).FirstOrDefault();
		}

		/// <summary>
		/// This and CountRecords differ only in calling TryVerify or TryVerifyLegacy, each on a new
		/// ServiceClient.
		/// </summary>
		public int CountMatches(string projectId, string tag, bool recursive)
		{
			ServiceClient client = new ServiceClient(ForgeConnectionData);
			return client.TryVerify(projectId, tag, recursive);
		}

		public int CountRecords(string projectId, string tag, bool recursive)
		{
			ServiceClient client = new ServiceClient(ForgeConnectionData);
			return client.TryVerifyLegacy(projectId, tag, recursive);
		}

		public FileMetadata2 GetPageItem(string projectId, string itemName)
		{
			ItemFinder values = new ItemFinder();
			values.Owner = this;
			values.ProjectId = projectId;
			values.ItemName = itemName;
			return SafeInvoke<FileMetadata2>(values.FindItem);
		}

		public string GetSetting(string projectId, string settingName)
		{
			NameResolver values = new NameResolver();
			values.Owner = this;
			values.ProjectId = projectId;
			values.Query = settingName;
			return SafeInvoke<string>(values.ResolveName);
		}

		public FileMetadata2 FindItem(ForgeFolder2 folder, string pattern)
		{
			LatestItemLoader values = new LatestItemLoader();
			values.Page = folder;
			values.Owner = this;
			values.Name = pattern;
			return SafeInvoke<FileMetadata2>(values.LoadLatestItem);
		}

		public FileMetadata2 GetItemOrDefault(ForgeFolder2 folder, string name, string filter = null)
		{
			ItemLoader values = new ItemLoader();
			values.Link = name;
			values.NewName = filter;
			values.Owner = this;
			values.Page = folder;
			return SafeInvoke<FileMetadata2>(values.LoadItem);
		}

		public void WriteValue(string projectId, string key, string tag, string value, string targetPath)
		{
			PageClient client = new PageClient(ForgeConnectionData);
			client.FetchAndStore(projectId, key, tag, value, targetPath);
		}

		/// <summary>
		/// All options, including matchMode defaulting to int.MaxValue, go unchanged into
		/// ExtractState. Extract decides how they combine.
		/// </summary>
		public object QueryValue(ForgeFolder2 folder, string inputName, string searchPattern, bool preferLatest = false, int matchMode = int.MaxValue, bool allowOverwrite = false, bool recursive = false)
		{
			ExtractState values = new ExtractState();
			values.InputName = inputName;
			values.Owner = this;
			values.Archive = folder;
			values.MatchMode = matchMode;
			values.Recursive = recursive;
			values.PreferLatest = preferLatest;
			values.SearchPattern = searchPattern;
			values.AllowOverwrite = allowOverwrite;
			return SafeInvoke<object>(values.Extract);
		}

		/// <summary>
		/// The string built by UniqueNameBuilder from keyName, inputName and skipUniqueSuffix is
		/// returned typed as object.
		/// </summary>
		private object ReadLongValue(string inputName, long size, string keyName, bool skipUniqueSuffix)
		{
			UniqueNameBuilder values = new UniqueNameBuilder();
			values.KeyName = keyName;
			values.InputName = inputName;
			values.Owner = this;
			values.SkipUniqueSuffix = skipUniqueSuffix;
			return SafeInvoke<string>(values.BuildUniqueName);
		}

		private void DownloadToFile(string url, string filePath)
		{
			try
			{
				// GetDirectoryName gives an empty or null result for a bare file name, and then no
				// directory is created.
				string directory = Path.GetDirectoryName(filePath);
				if (!string.IsNullOrEmpty(directory))
				{
					if (!Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
					}
				}
				using (HttpClient client = new HttpClient())
				{
					// TimeSpan(long) counts in 100-nanosecond ticks, so the table value is read in
					// ticks, not milliseconds.
					client.Timeout = new TimeSpan(ConstantTable.GetLong(68624));
					// GetResult blocks until the response arrives. A non-success status makes
					// EnsureSuccessStatusCode throw, and the general catch below turns that into
					// an IOException.
					using (HttpResponseMessage response = client.GetAsync(url, (HttpCompletionOption)ConstantTable.Get(68632)).GetAwaiter().GetResult())
					{
						response.EnsureSuccessStatusCode();
						// Result blocks as well, and the content is copied as a stream rather than
						// loaded whole.
						using (Stream source = response.Content.ReadAsStreamAsync().Result)
						{
							using (FileStream target = File.Open(filePath, (FileMode)ConstantTable.Get(68636)))
							{
								source.CopyTo(target);
							}
						}
					}
				}
			}
			catch (TaskCanceledException ex)
			{
				throw new TaskCanceledException(StringTable.Get(258812), ex);
			}
			catch (Exception ex)
			{
				throw new IOException(StringTable.Get(259126) + ex.Message, ex);
			}
		}

		/// <summary>
		/// Writes up to three segments through one stream, disposed at the end. The first is at a
		/// fixed table offset, and the second ends exactly at fileSize: with fileSize 1000 and
		/// segmentLength 64 it starts at 936. The offset argument is used only for the third
		/// segment.
		/// </summary>
		private void WriteFileSegments(long offset, int length, string sourceUrl, long fileSize, string filePath)
		{
			using (FileStream stream = File.Open(filePath, (FileMode)ConstantTable.Get(68640), (FileAccess)ConstantTable.Get(68644)))
			{
				int segmentLength = ConstantTable.Get(68648);
				WriteSegment(ConstantTable.Get(68652), segmentLength, sourceUrl, stream);
				WriteSegment(fileSize - segmentLength, segmentLength, sourceUrl, stream);
				// The segment at offset is written only when length exceeds the table threshold,
				// and its length is adjusted by another table value.
				if (length > ConstantTable.Get(68656))
				{
					WriteSegment(offset, length + ConstantTable.Get(68660), sourceUrl, stream);
				}
			}
		}
	}
}
