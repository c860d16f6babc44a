/*
 * Nested helper classes of DocumentClient3 that hold captured values for single-call methods, most
 * of which build a JsonApiClient or DocumentApiClient from ClientAccessor.Call(Owner) and pass
 * their fields through. ExtractState.Extract carries the main logic: it sets entry flags on the
 * archive, picks one FileMetadata2 from the archive's folder items by name and version filter,
 * then reads a token from that item's storage link and returns either a long value or a setting.
 * NameMatcher holds the pattern compared against entry and file names, and Pattern must be
 * assigned before any of its predicates run. When lookup fails in a populated archive, or when
 * anything throws after a match, stale entries for the archive's project and folder are removed
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace App
{
	public sealed partial class DocumentClient3
	{
		private sealed partial class ExtractState
		{
			/// <summary>
			/// The result is a boxed bool built from a table constant when InputName is null or
			/// empty or when nothing matches without error; otherwise it is whatever ReadLongValue
			/// or GetSetting2 returns.
			/// </summary>
			internal object Extract()
			{
				NameMatcher matcher = new NameMatcher();
				if (StringNullOrEmptyChecker.Call(InputName))
				{
					return ConstantTable.Get(88852) != 0;
				}
				// Flags are applied to the archive before any item is queried; the second argument
				// is true only when MatchMode equals a table constant.
				Owner.SetEntryFlags(Archive, MatchMode == ConstantTable.Get(88856), ConstantTable.Get(88860) != 0, Recursive);
				// Only the file-name part of InputName becomes the pattern, so directory parts
				// never take part in name comparisons.
				matcher.Pattern = PathNormalizer.GetFileName(InputName);
				// Both branches below overwrite this starting value, and FirstOrDefault leaves
				// null when no item survives the filters.
				FileMetadata2 match = TaskHolder.Handler;
				// The two branches differ in order and ranking. This one first keeps top-level
				// entries whose display name matches, then flattens their items, filters them with
				// MatchesTargetIndex and takes the highest WeightOf. The other flattens children
				// first, matches each file name, filters with MatchesFallbackIndex and takes the
				// highest PriorityOf. Selector delegates are created once and cached in their
				// fields.
				if (PreferLatest)
				{
					match = FolderItemReader.Invoke(Archive)
						.Where(matcher.EntryNameEquals)
						.SelectMany(DelegateCache.ItemsSelector ?? (DelegateCache.ItemsSelector = DelegateCache.Instance.ItemsOf))
						.Where(PrimaryMatchFilter ?? (PrimaryMatchFilter = MatchesTargetIndex))
						.OrderByDescending(DelegateCache.WeightSelector ?? (DelegateCache.WeightSelector = DelegateCache.Instance.WeightOf))
						.FirstOrDefault();
				}
				else
				{
					match = FolderItemReader.Invoke(Archive)
						.SelectMany(DelegateCache.ChildrenSelector ?? (DelegateCache.ChildrenSelector = DelegateCache.Instance.ChildrenOf))
						.Where(matcher.FileNameEquals)
						.Where(SecondaryMatchFilter ?? (SecondaryMatchFilter = MatchesFallbackIndex))
						.OrderByDescending(DelegateCache.PrioritySelector ?? (DelegateCache.PrioritySelector = DelegateCache.Instance.PriorityOf))
						.FirstOrDefault();
				}
				if (match == null)
				{
					// An error is raised only when the archive holds more items than a table
					// constant and no item has the pattern as its display name or as a version's
					// file name; otherwise a not-found bool is returned.
					if (SequenceCounter.Invoke(FolderItemReader.Invoke(Archive)) > ConstantTable.Get(88864))
					{
						if (!FolderItemReader.Invoke(Archive).Any(matcher.HasNamedDescendant))
						{
							// Stale entries are removed before throwing, so a failed lookup does
							// not leave them behind.
							Owner.RemoveStaleEntries(ForgeFolder2ProjectIdReader.Invoke(Archive), ForgeFolderIdReader.Invoke(Archive));
							// The message pieces, including the pattern and the folder's name, are
							// joined in array-index order.
							string[] args = StringArrayFactory.CreateStringArray(ConstantTable.Get(88868));
							args[ConstantTable.Get(88872)] = StringTable.Get(93285);
							args[ConstantTable.Get(88876)] = matcher.Pattern;
							args[ConstantTable.Get(88880)] = StringTable.Get(335352);
							args[ConstantTable.Get(88884)] = ForgeFolder2NameReader.Invoke(Archive);
							args[ConstantTable.Get(88888)] = StringTable.Get(335399);
							throw ExceptionFactory.Call(StringConcatenator.Call(args));
						}
					}
					return ConstantTable.Get(88892) != 0;
				}
				try
				{
					// With PreferLatest, the storage link's URL is replaced from ExtractFirstUrl
					// for the matched id before the token is read from that link.
					if (PreferLatest)
					{
						ResourceLinkUrlSetter.Invoke(FileMetadata2StorageReader.Invoke(match), Owner.ExtractFirstUrl(Archive, FileMetadata2IdReader.Invoke(match)));
					}
					bool isMatch;
					// isMatch reports whether SearchPattern matched. On a match the file size and
					// AllowOverwrite go to ReadLongValue; otherwise the token is looked up as a
					// setting for InputName.
					string text = Owner.ExtractToken(ResourceLinkIdReader.Invoke(FileMetadata2StorageReader.Invoke(match)), SearchPattern, out isMatch);
					if (isMatch)
					{
						return Owner.ReadLongValue(InputName, FileMetadata2FileSizeReader.Invoke(match), text, AllowOverwrite);
					}
					return Owner.GetSetting2(InputName, text);
				}
				catch (Exception)
				{
					Owner.RemoveStaleEntries(ForgeFolder2ProjectIdReader.Invoke(Archive), ForgeFolderIdReader.Invoke(Archive));
					throw;
				}
			}

			/// <summary>
			/// When MatchMode equals the table constant, the item's own version is compared with
			/// itself, so every item passes; otherwise only items whose version equals MatchMode
			/// pass. For example, with MatchMode 3, versions 2 and 3 give false and true.
			/// </summary>
			internal bool MatchesTargetIndex(FileMetadata2 item)
			{
				int version = VersionNumberReader.Invoke(item);
				int wanted;
				if (MatchMode != ConstantTable.Get(88896))
				{
					wanted = MatchMode;
				}
				else
				{
					wanted = VersionNumberReader.Invoke(item);
				}
				return version == wanted;
			}

			/// <summary>
			/// This uses the same rule as MatchesTargetIndex, but with its own constant, and serves
			/// the branch that does not prefer the latest item.
			/// </summary>
			internal bool MatchesFallbackIndex(FileMetadata2 item)
			{
				int version = VersionNumberReader.Invoke(item);
				int wanted;
				if (MatchMode != ConstantTable.Get(88900))
				{
					wanted = MatchMode;
				}
				else
				{
					wanted = VersionNumberReader.Invoke(item);
				}
				return version == wanted;
			}
		}

		private sealed class NameMatcher
		{
			public NameMatcher()
			{
			}

			internal bool EntryNameEquals(StorageItem entry)
			{
				return StringComparisonEquality.Invoke(Pattern, StorageItemDisplayNameReader.Invoke(entry), (StringComparison)ConstantTable.Get(88904));
			}

			internal bool FileNameEquals(FileMetadata2 item)
			{
				return StringComparisonEquality.Invoke(Pattern, ResponseItemReader.Invoke(item), (StringComparison)ConstantTable.Get(88908));
			}

			/// <summary>
			/// This returns true at once when the entry's display name matches; otherwise it checks
			/// whether any of the entry's versions has a matching file name, using a predicate that
			/// is cached after its first use.
			/// </summary>
			internal bool HasNamedDescendant(StorageItem entry)
			{
				bool result;
				if (!StringComparisonEquality.Invoke(Pattern, StorageItemDisplayNameReader.Invoke(entry), (StringComparison)ConstantTable.Get(88912)))
				{
					result = StorageItemVersionsReader.Invoke(entry).Any(ContainsFilter ?? (ContainsFilter = new Func<FileMetadata2, bool>(DescendantNameEquals)));
				}
				else
				{
					result = ConstantTable.Get(88916) != 0;
				}
				return result;
			}

			internal bool DescendantNameEquals(FileMetadata2 item)
			{
				return StringComparisonEquality.Invoke(Pattern, ResponseItemReader.Invoke(item), (StringComparison)ConstantTable.Get(88920));
			}

			public string Pattern;

			public Func<FileMetadata2, bool> ContainsFilter;
		}

		private sealed class UniqueNameBuilder
		{
			public UniqueNameBuilder()
			{
			}

			/// <summary>
			/// An empty or null KeyName yields an empty string without downloading anything.
			/// Otherwise the key is downloaded to InputName with its extension changed to a
			/// string-table value. Unless SkipUniqueSuffix is set, a path whose extension compares
			/// equal to that value is then replaced by the LoadFromZipCache result for the input's
			/// directory and file name.
			/// </summary>
			internal string BuildUniqueName()
			{
				if (StringNullOrEmptyChecker.Call(KeyName))
				{
					return "";
				}
				string text = PathNormalizer.ChangeExtension(InputName, StringTable.Get(69292));
				Owner.DownloadToFile(KeyName, text);
				if (SkipUniqueSuffix)
				{
					return text;
				}
				if (StringComparisonEquality.Invoke(PathNormalizer.GetExtension(text), StringTable.Get(69292), (StringComparison)ConstantTable.Get(88924)))
				{
					text = Owner.LoadFromZipCache(text, PathNormalizer.GetDirectoryName(InputName), PathNormalizer.GetFileName(InputName));
				}
				return text;
			}

			public string KeyName;

			public string InputName;

			public DocumentClient3 Owner;

			public bool SkipUniqueSuffix;
		}

		private sealed class EntryNameCapture
		{
			public EntryNameCapture()
			{
			}

			/// <summary>
			/// This compares the zip entry's name with ExpectedEntryName using the comparison mode
			/// taken from the table.
			/// </summary>
			internal bool MatchesEntryName(ZipArchiveEntry entry)
			{
				return StringEquality.Call(EntryNameReader.Invoke(entry), ExpectedEntryName, (StringComparison)ConstantTable.Get(88928));
			}

			public string ExpectedEntryName;
		}

		private sealed partial class ExtractContext
		{
			public ExtractContext()
			{
			}

			public string TempName;

			public DocumentClient3 Owner;

			public string InputName;
		}

		/// <summary>
		/// Each query class captures its owner and arguments, and every call builds a new API
		/// client from the owner's client object, so no client is shared between calls.
		/// </summary>
		private sealed class EntryListQuery
		{
			public EntryListQuery()
			{
			}

			internal List<User2> ListEntriesIn()
			{
				return new JsonApiClient(ClientAccessor.Call(Owner)).ListAll(FolderName);
			}

			public DocumentClient3 Owner;

			public string FolderName;
		}

		private sealed class FolderListQuery
		{
			public FolderListQuery()
			{
			}

			internal List<CompanyInfo> ListFolders()
			{
				JsonApiClient client = new JsonApiClient(ClientAccessor.Call(Owner));
				return client.ListByQuery(FolderPath);
			}

			public DocumentClient3 Owner;

			public string FolderPath;
		}

		private sealed class FilteredListQuery
		{
			public FilteredListQuery()
			{
			}

			internal List<CompanyInfo> ListFilteredFolders()
			{
				return new JsonApiClient(ClientAccessor.Call(Owner)).ListByFilter(FolderPath, FilterPattern);
			}

			public DocumentClient3 Owner;

			public string FolderPath;

			public string FilterPattern;
		}

		private sealed class FolderListCapture
		{
			public FolderListCapture()
			{
			}

			internal List<PaymentApplication> ListRecords()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				// RecordKey and IncludeDeleted are passed unchanged as the two ListFolders
				// arguments.
				return client.ListFolders(RecordKey, IncludeDeleted);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public bool IncludeDeleted;
		}

		private sealed class FileListCapture
		{
			public FileListCapture()
			{
			}

			internal List<BudgetItem2> ListRecordsWithValue()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				return client.ListFiles(RecordKey, RecordValue);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public string RecordValue;
		}

		private sealed class FolderCapture
		{
			public FolderCapture()
			{
			}

			internal PaymentApplication FindRecord()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				return client.GetFolder(RecordKey, RecordSpec);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public Milestone RecordSpec;
		}

		private sealed class FileInfoCapture
		{
			public FileInfoCapture()
			{
			}

			internal PaymentApplication AddRecord()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				return client.GetFileInfo(RecordKey, RecordValue, RecordOptions);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public string RecordValue;

			public ProjectTask RecordOptions;
		}

		private sealed class FileItemCapture
		{
			public FileItemCapture()
			{
			}

			internal BudgetItem2 OpenRecord()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				return client.GetFileItem(RecordKey, RecordValue, RecordMode);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public string RecordValue;

			public CostItem RecordMode;
		}

		private sealed class FileItemByVersionCapture
		{
			public FileItemByVersionCapture()
			{
			}

			internal BudgetItem2 WriteRecord()
			{
				DocumentApiClient client = new DocumentApiClient(ClientAccessor.Call(Owner));
				// All four captured values are passed to GetFileItemByVersion in field order.
				return client.GetFileItemByVersion(RecordKey, RecordValue, RecordTag, RecordOptions);
			}

			public DocumentClient3 Owner;

			public string RecordKey;

			public string RecordValue;

			public string RecordTag;

			public LineItem RecordOptions;
		}

		private sealed partial class ItemListCapture2
		{
			public ItemListCapture2()
			{
			}

			public DocumentClient3 Owner;

			public string ProjectId;

			public string FolderId;
		}
	}
}
