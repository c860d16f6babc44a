/*
 * Nested helper classes of DocumentClient3 that hold their inputs in public fields and expose one
 * method (except ExtractState, which only holds fields). Each method builds a new client from the
 * owner through ClientAccessor and makes one or a few remote calls, so the fields must be set
 * before the method runs. TextResolver keeps computed folder text in the owner's per-container
 * setting cache, so repeat lookups skip the remote path. PageLoader and ItemLoader share one
 * sequence: create a folder, run the owner's guarded step on a local path, then fetch an item, and
 * return null if any step fails.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Talnelia.Bim360.Forge;

namespace App {
	public sealed partial class DocumentClient3 {
		private sealed partial class ReloadState {
			/// <summary>
			/// isMatch is computed first, by testing the owner's setting for this page's project
			/// and folder ids with FlagChecker against a table string. It is then passed on to
			/// SyncFolderItems with two feature-flag booleans and the Force, Tags and AllowStale
			/// values.
			/// </summary>
			internal void Save() {
				bool isMatch = FlagChecker.Invoke(Owner.GetSetting(ForgeFolder2ProjectIdReader.Get(Page), ForgeFolderIdReader.Get(Page)), StringTable2.Get(73761));
				new ProjectDataClient(ClientAccessor.Invoke(Owner)).SyncFolderItems(Page, FeatureFlags.Get(88788) != 0, FeatureFlags.Get(88792) != 0, Force, Tags, null, this.AllowStale, isMatch);
			}
		}

		private sealed class ValueReader {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string ItemId;
			public string AttributeName;
			/// <summary>
			/// A new ProjectDataClient is built on each call, so no client state carries over
			/// between reads.
			/// </summary>
			internal string ReadValue() {
				return new ProjectDataClient(ClientAccessor.Invoke(Owner)).GetAttributeValue(ProjectId, ItemId, AttributeName);
			}
		}

		private sealed class ValueChecker {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string Target;
			public string Scope;
			internal bool HasValue() {
				return new ProjectDataClient(ClientAccessor.Invoke(Owner)).TryVerifyAccess(ProjectId, Target, Scope);
			}
		}

		private sealed class ExistenceChecker {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string Record;
			public string ProjectName;
			/// <summary>
			/// The result is whatever SubmitRecord on a new ServiceClient returns for these three
			/// fields.
			/// </summary>
			internal bool Exists() {
				return new ServiceClient(ClientAccessor.Invoke(Owner)).SubmitRecord(ProjectId, Record, ProjectName);
			}
		}

		private sealed class PageLoader {
			public DocumentClient3 Owner;
			public ForgeFolder2 Page;
			public string FolderName;
			public string LocalPath;
			public string Token;
			internal FileMetadata2 LoadPage() {
				ForgeFolder folder = new ForgeProjectClient2(ClientAccessor.Invoke(Owner)).CreateFolder(ForgeFolder2ProjectIdReader.Get(Page), FolderName, ForgeFolderIdReader.Get(Page));
				// If the guarded step fails, the method returns null before any item is fetched,
				// but the folder created above is kept.
				if (!Owner.RunGuarded(LocalPath, FolderIdReader.Get(folder))) {
					return null;
				}
				return new ForgeItemFetcher(ClientAccessor.Invoke(Owner)).FetchFirstItemForProjectType(FolderName, ForgeFolder2ProjectIdReader.Get(Page), ForgeFolderIdReader.Get(Page), Token, FolderIdReader.Get(folder), FeatureFlags.Get(88796) != 0);
			}
		}

		private sealed class TextResolver {
			public DocumentClient3 Owner;
			public ForgeProject ProjectRef;
			public ForgeFolder2 Page;
			/// <summary>
			/// The checks run in a fixed order: a cache hit, then the FlagChecker case, then the
			/// SuffixMatcher case, then a fallback. Only the SuffixMatcher case writes to the
			/// cache, so the other two are recomputed on every call.
			/// </summary>
			internal string ResolveText() {
				Dictionary<string, string> cache = Owner.GetSettingCache(ForgeProjectContainerIdReader.Get(ProjectRef));
				if (ZoneIndex.Get(cache, ForgeFolderIdReader.Get(Page))) {
					return DictionaryItemReader.Get(cache, ForgeFolderIdReader.Get(Page));
				}
				// This case returns a fixed table string and does not depend on the folder's name.
				if (FlagChecker.Invoke(ForgeFolderIdReader.Get(Page), ProjectRootReader.Get(ProjectRef))) {
					return StringTable2.Get(86786);
				}
				if (SuffixMatcher.Invoke(ProjectRootReader.Get(ProjectRef), FolderPathReader.Get(Page))) {
					string text = "";
					try {
						ForgeFolder2 node = Owner.FindNode(ForgeProjectContainerIdReader.Get(ProjectRef), FolderPathReader.Get(Page));
						text = ThreeStringConcatenator.Invoke(Owner.GetSourceName(ProjectRef, node), StringTable2.Get(33653), ForgeFolder2NameReader.Get(Page));
					} catch {
						text = ForgeFolder2NameReader.Get(Page);
					}
					// If StringChecker matches the text against the same string returned in the
					// FlagChecker case, the text is passed to ConfigReader with that string's
					// length.
					if (StringChecker.Get(text, StringTable2.Get(86786))) {
						text = ConfigReader.Get(text, StringLengthReader.Invoke(StringTable2.Get(86786)));
					}
					// After this write, later calls for the same folder id return from the first
					// branch.
					DictionaryWriter2.Get(cache, ForgeFolderIdReader.Get(Page), text);
					return text;
				}
				return SingletonHolder0849.Invoke(StringTable2.Get(33653), ForgeFolder2NameReader.Get(Page));
			}
		}

		private sealed class EntryMatcher {
			public string Prefix;
			public DocumentClient3 Owner;
			public ForgeProject ProjectRef;
			public bool ReleaseOnly;
			public Func<KeyValuePair<string, string>, bool> Predicate;
			internal bool MatchEntry(KeyValuePair<string, string> entry) {
				// The same table string is appended to both Prefix and the entry's Value before
				// the check. The entry's Key is not used.
				return PrefixCheck.Get(SingletonHolder0849.Invoke(this.Prefix, StringTable2.Get(33653)), SingletonHolder0849.Invoke(KeyValuePairValueReader.Invoke(ref entry), StringTable2.Get(33653)), (StringComparison)FeatureFlags.Get(88832));
			}
		}

		private sealed class NameMatcher2 {
			public string Name;
			internal bool MatchName(ForgeFolder2 folder) {
				// The comparison mode comes from a feature-flag integer cast to StringComparison,
				// so its value must be a valid enum member.
				return StringComparisonEquality.Get(ForgeFolder2NameReader.Get(folder), this.Name, (StringComparison)FeatureFlags.Get(88836));
			}
		}

		private sealed class RecordFinder {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string ItemId;
			internal StorageItem FindRecord() {
				return new ServiceClient(ClientAccessor.Invoke(Owner)).FetchItem(ProjectId, ItemId);
			}
		}

		private sealed class RecordMatcher {
			public string Name;
			internal bool MatchRecord(StorageItem item) {
				// Name is compared with the name that FindBestMatch picks from the item, not with
				// a field of the item.
				return StringComparisonEquality.Get(this.Name, DocumentClient3.FindBestMatch(item), (StringComparison)FeatureFlags.Get(88840));
			}
		}

		private sealed class ItemFinder {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string ItemName;
			internal FileMetadata2 FindItem() {
				return new ForgeItemFetcher(ClientAccessor.Invoke(Owner)).FetchFirstItem(ProjectId, ItemName);
			}
		}

		private sealed class NameResolver {
			public DocumentClient3 Owner;
			public string ProjectId;
			public string Query;
			internal string ResolveName() {
				return new ProjectDataClient(ClientAccessor.Invoke(Owner)).GetRawResponse(ProjectId, Query);
			}
		}

		private sealed class LatestItemLoader {
			public ForgeFolder2 Page;
			public DocumentClient3 Owner;
			public string Name;
			internal FileMetadata2 LoadLatestItem() {
				ProjectType projectType = ForgeProjectTypeReader.Invoke(ForgeFolder2ProjectIdReader.Get(Page));
				// Only project type 0, the enum's zero value, is accepted. Any other type throws
				// before any remote lookup.
				if (projectType != 0) {
					throw ExceptionFactory.Invoke(OneValueFormatter.Invoke(StringTable2.Get(335261), projectType.ToString()));
				}
				// The last argument is true only when the page's ForgeFolder2ProjectHierarchyReader value is the same
				// object as ListHolder.Value. This is a reference comparison, not an equality
				// check.
				StorageItem item = Owner.FindFirstTag(Page, Name, ForgeFolder2ProjectHierarchyReader.Get(Page) == ListHolder.Value);
				if (item != null) {
					// Versions are sorted by the key LengthOf gives and the last one is taken. For
					// example, keys 1, 3, 2 sort to 1, 2, 3, so the version with key 3 is chosen.
					// The selector delegate is created once and kept in DelegateCache. An empty
					// version list gives null.
					FileMetadata2 latest = Enumerable.LastOrDefault<FileMetadata2>(Enumerable.OrderBy<FileMetadata2, int>((IEnumerable<FileMetadata2>)StorageItemVersionsReader.Get(item), DelegateCache.LengthSelector ?? (DelegateCache.LengthSelector = new Func<FileMetadata2, int>(DelegateCache.Instance.LengthOf))));
					if (latest != null) {
						return new ForgeItemFetcher(ClientAccessor.Invoke(Owner)).FetchFirstItemForProjectType(Name, ForgeFolder2ProjectIdReader.Get(Page), ForgeFolderIdReader.Get(Page), ResponseIdReader.Get(item), ResourceLinkIdReader.Get(FileMetadata2StorageReader.Get(latest)), FeatureFlags.Get(88844) != 0);
					}
				}
				return null;
			}
		}

		private sealed class ItemLoader {
			public string Link;
			public string NewName;
			public DocumentClient3 Owner;
			public ForgeFolder2 Page;
			internal FileMetadata2 LoadItem() {
				// The method returns null if nothing exists at Link.
				if (!FileOperations.Exists(this.Link)) {
					return null;
				}
				string name = PathPartsCombiner.GetFileName(this.Link);
				// A non-empty NewName replaces the file name taken from Link.
				if (!IntegrationBuilder.IsEmpty(this.NewName)) {
					name = this.NewName;
				}
				ForgeProjectClient2 client = new ForgeProjectClient2(ClientAccessor.Invoke(Owner));
				ForgeFolder folder = client.CreateFolder(ForgeFolder2ProjectIdReader.Get(this.Page), name, ForgeFolderIdReader.Get(this.Page));
				if (!this.Owner.RunGuarded(this.Link, FolderIdReader.Get(folder))) {
					return null;
				}
				StorageItem item = this.Owner.FindFirstTag(this.Page, name, ForgeFolder2ProjectHierarchyReader.Get(this.Page) == ListHolder.Value);
				ForgeItemFetcher fetcher = new ForgeItemFetcher(ClientAccessor.Invoke(Owner));
				FileMetadata2 result = default(FileMetadata2);
				// If FindFirstTag finds no existing item, the project-level fetch is used. If it
				// finds one, the item's response id is passed so the fetch targets that item.
				if (item == null) {
					result = fetcher.FetchFirstItemForProject(name, ForgeFolder2ProjectIdReader.Get(this.Page), ForgeFolderIdReader.Get(this.Page), FolderIdReader.Get(folder));
				} else {
					result = fetcher.FetchFirstItemForProjectType(name, ForgeFolder2ProjectIdReader.Get(this.Page), ForgeFolderIdReader.Get(this.Page), ResponseIdReader.Get(item), FolderIdReader.Get(folder), FeatureFlags.Get(88848) != 0);
				}
				return result;
			}
		}

		private sealed partial class ExtractState {
			public string InputName;
			public DocumentClient3 Owner;
			public ForgeFolder2 Archive;
			public int MatchMode;
			public bool Recursive;
			public bool PreferLatest;
			public string SearchPattern;
			public bool AllowOverwrite;
			/// <summary>
			/// The two filters are separate delegate fields. Either one may be null if it is never
			/// assigned.
			/// </summary>
			public Func<FileMetadata2, bool> PrimaryMatchFilter;
			public Func<FileMetadata2, bool> SecondaryMatchFilter;
		}
	}
}
