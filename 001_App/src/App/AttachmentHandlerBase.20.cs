/*
 * Small predicate and accessor methods over sync data types, each reading values through shared
 * reader delegates and comparing them with fixed strings from StringTable, with fallback booleans
 * taken from ConstantTable instead of literals. The nested Selectors class turns a project into a
 * new child entry and classifies workflow actions, folders, attributes, approvers, RFI statuses
 * and error details. Each of the private context classes holds one or two public fields that must
 * be assigned before use. Each exposes methods that take a single item and return a bool by
 * comparing that item against those fields.
 */
using static Talnelia._360Sync.WindowsSync.FileSync;
using Talnelia.Bim360.Forge.HelperClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App;

internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
{
	internal sealed partial class Selectors
	{
		/// <summary>
		/// Builds a new ChildItem whose id comes from the project's container id and whose name
		/// comes from the project name.
		/// </summary>
		internal ChildItem CreateCopy(ForgeProject project)
		{
			ChildItem entry = new ChildItem();
			ChildItemIdSetter.Invoke(entry, ForgeProjectContainerIdReader.Invoke(project));
			ChildItemNameSetter.Invoke(entry, ForgeProjectNameReader.Invoke(project));
			return entry;
		}

		internal bool IsSameName(AttributeOption option)
		{
			// The StringComparison passed here comes from ConstantTable, so whether case matters
			// depends on that table value.
			return StringComparisonEquality.Invoke(VersionKeyReader.Invoke(option), StringTable.Get(311051), (StringComparison)ConstantTable.Get(78192));
		}

		/// <summary>
		/// When the action id equals the first table string, the result is a constant from
		/// ConstantTable. Otherwise the result is whether the id equals the second table string.
		/// </summary>
		internal bool IsRemoved(WorkflowAction action)
		{
			if (!StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311082)))
			{
				return StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311131));
			}
			return ConstantTable.Get(78196) != 0;
		}

		/// <summary>
		/// Same shape as IsRemoved but falls back to a different ConstantTable entry. The two
		/// methods can therefore differ only when the id matches the first table string.
		/// </summary>
		internal bool HasRemovedStatus(WorkflowAction action)
		{
			if (!StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311082)))
			{
				return StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311131));
			}
			return ConstantTable.Get(78200) != 0;
		}

		internal bool IsFolder(CommentItem item)
		{
			return StringComparer.Invoke2(CommentItemTypeReader.Invoke(item), StringTable.Get(77991));
		}

		internal DateTime GetCreatedDate(CommentItem item)
		{
			return CreatedDateAccessor.Invoke(item);
		}

		internal string GetItemName(StatusRule rule)
		{
			return NameAccessor.Invoke(rule);
		}

		internal string GetItemId2(IdValuePair2 pair)
		{
			return IdAccessor.Invoke(pair);
		}

		/// <summary>
		/// The filter and projection delegates are created from Instance on the first call and
		/// stored in HasChildren2 and ChildrenSelector, and later calls reuse them. The attribute
		/// list is read at once, but the filtering and flattening through GetFileNames are deferred
		/// until the result is enumerated.
		/// </summary>
		internal IEnumerable<string> GetChildNames(StatusRule rule)
		{
			List<RequiredAttribute> attributes = EstuaryHolder.Invoke(rule);
			Func<RequiredAttribute, bool> predicate = HasChildren2;
			if (predicate == null)
			{
				predicate = Instance.HasChildren;
				HasChildren2 = predicate;
			}
			return attributes.Where(predicate).SelectMany(ChildrenSelector ?? (ChildrenSelector = Instance.GetFileNames));
		}

		internal bool HasChildren(RequiredAttribute attribute)
		{
			return StringComparer.Invoke2(FormValidator2.Invoke(attribute), StringTable.Get(258589));
		}

		internal IEnumerable<string> GetFileNames(RequiredAttribute attribute)
		{
			List<AttributeValue> values = RequiredAttributeValuesReader.Invoke(attribute);
			// Same caching pattern as GetChildNames, using GetLinkTarget. The output keeps the
			// order of the values list.
			Func<AttributeValue, string> selector = GetLinkTarget;
			if (selector == null)
			{
				selector = Instance.GetDisplayName;
				GetLinkTarget = selector;
			}
			return values.Select(selector);
		}

		internal string GetDisplayName(AttributeValue value)
		{
			return AttributeValueValueReader.Invoke(value);
		}

		internal bool MatchesRfiStatus(string status)
		{
			// The status is compared with the name of the ForgeRFIStatuses member selected by a
			// ConstantTable value. Enum ToString yields the number as text if that value is not a
			// defined member.
			return StringComparer.Invoke2(status, ((ForgeRFIStatuses)ConstantTable.Get(78204)).ToString());
		}

		internal bool MatchesOtherRfiStatus(string status)
		{
			return StringComparer.Invoke2(status, ((ForgeRFIStatuses)ConstantTable.Get(78208)).ToString());
		}

		internal bool IsDeletedItem(RfiAnswer answer)
		{
			return DeletedFlagAccessor.Invoke(answer);
		}

		internal DateTime GetModifiedDate(RfiAnswer answer)
		{
			// Returns the answer's created-at value, read through RfiAnswerCreatedAtReader.
			return RfiAnswerCreatedAtReader.Invoke(answer);
		}

		internal bool HasValidVersion(Approver2 approver)
		{
			// An approver with no response gets a fixed ConstantTable result. Otherwise the result
			// depends only on whether the approver type equals a table string.
			if (Approver2ResponseReader.Invoke(approver) != null)
			{
				return StringComparer.Invoke2(ApproverTypeReader.Invoke(approver), StringTable.Get(99676));
			}
			return ConstantTable.Get(78212) != 0;
		}

		internal DateTime GetLastModified(Approver2 approver)
		{
			return ApproverReturnedDateReader.Invoke(approver);
		}

		internal DateTime GetCreatedAt(Approver2 approver)
		{
			return ApproverSentDateReader.Invoke(approver);
		}

		/// <summary>
		/// Reads the returned date, just like GetLastModified, so both methods always give the same
		/// value. GetCreatedAt reads the sent date instead.
		/// </summary>
		internal DateTime GetUpdatedAt(Approver2 approver)
		{
			return ApproverReturnedDateReader.Invoke(approver);
		}

		internal DateTime? GetOptionalDate(Approver2 approver)
		{
			DateTime? date = default;
			// A null approver yields a null DateTime?. Otherwise the sent date, read through the
			// Invoke2 form of the reader, is wrapped.
			if (approver == null)
			{
				NullableDateTimeResetter.Clear(ref date);
				return date;
			}
			return new DateTime?(ApproverSentDateReader.Invoke2(approver));
		}

		internal bool IsFileType(ErrorDetail detail)
		{
			return StringComparer.Invoke2(ErrorFieldReader.Invoke(detail), StringTable.Get(77636));
		}

		internal string BuildItemKey(ErrorDetail detail)
		{
			// The key concatenates three parts in order: the error field, a fixed table string,
			// and the detail value joined using another table string.
			return ThreeStringConcatenator.Invoke2(ErrorFieldReader.Invoke(detail), StringTable.Get(18526), StringSequenceJoiner.Invoke2(StringTable.Get(6883), ErrorDetailDetailReader.Invoke(detail)));
		}

		internal bool IsCancelled(WorkflowAction action)
		{
			return StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311170));
		}

		internal bool IsSynced(ForgeFolder2 response)
		{
			// IsSynced and IsPendingSync read the same folder name but compare it against two
			// different table strings.
			return StringComparer.Invoke2(ForgeFolder2NameReader.Invoke(response), StringTable.Get(311207));
		}

		internal bool IsPendingSync(ForgeFolder2 response)
		{
			return StringComparer.Invoke2(ForgeFolder2NameReader.Invoke(response), StringTable.Get(83206));
		}

		internal bool IsInProgress(WorkflowAction action)
		{
			return StringComparer.Invoke2(WorkflowActionIdReader.Invoke(action), StringTable.Get(311026));
		}

		internal IEnumerable<SubmittalItem> GetSyncItems(Submittal2 submittal)
		{
			return SubmittalItemsAccessor.Invoke(submittal);
		}
	}

	private sealed class PendingUpdate
	{
		/// <summary>
		/// Target must be assigned before IsSameFile is called, because each call compares the
		/// given issue's id with Target's id.
		/// </summary>
		public Issue5 Target;

		public PendingUpdate()
		{
		}

		internal bool IsSameFile(Issue5 issue)
		{
			return StringComparer.Invoke2(Issue5IdReader.Invoke(issue), Issue5IdReader.Invoke(Target));
		}
	}

	private sealed class PendingRemoval
	{
		/// <summary>
		/// Source plays the same role for IsSameItem that Target plays in PendingUpdate.
		/// </summary>
		public Issue5 Source;

		public PendingRemoval()
		{
		}

		internal bool IsSameItem(Issue5 issue)
		{
			return StringComparer.Invoke2(Issue5IdReader.Invoke(issue), Issue5IdReader.Invoke(Source));
		}
	}

	private sealed class PathContext
	{
		public string Path;

		public PathContext()
		{
		}

		/// <summary>
		/// Whether a sync entry is the one for this path (its source file name).
		/// </summary>
		internal bool MatchesPath(FileSyncInfo info)
		{
			// The match is ordinal and ignores case, so "Plan.DWG" matches a Path of "plan.dwg". A
			// null Path matches only a null source name.
			return string.Equals(info.SourceFileName, Path, StringComparison.OrdinalIgnoreCase);
		}
	}

	private sealed class IdContext
	{
		public Submittal2 File;

		public IdContext()
		{
		}

		internal bool IsSameId(Submittal2 submittal)
		{
			// File must be assigned first. Two submittals match when their extracted values are
			// equal.
			return StringComparer.Invoke2(Submittal2IdReader.Invoke(submittal), Submittal2IdReader.Invoke(File));
		}
	}

	private sealed class IdPairContext
	{
		public Submittal2 File;

		public IdPairContext()
		{
		}

		/// <summary>
		/// IsSameIdentity and IsEquivalentId use the same comparison against File.
		/// </summary>
		internal bool IsSameIdentity(Submittal2 submittal)
		{
			return StringComparer.Invoke2(Submittal2IdReader.Invoke(submittal), Submittal2IdReader.Invoke(File));
		}

		internal bool IsEquivalentId(Submittal2 submittal)
		{
			return StringComparer.Invoke2(Submittal2IdReader.Invoke(submittal), Submittal2IdReader.Invoke(File));
		}
	}

	private sealed class FileNameContext
	{
		public string Extension;

		public FileNameContext()
		{
		}

		internal bool IsNamedFile(FileSyncInfo fileInfo)
		{
			// A missing name gives a fixed ConstantTable result. Otherwise SuffixMatcher tests the
			// name against a string built from a table string and Extension.
			string text = FileSyncInfoNameReader.Invoke(ref fileInfo);
			if (text == null)
			{
				return ConstantTable.Get(78244) != 0;
			}
			return SuffixMatcher.Invoke(text, SingletonHolder0849.Invoke2(StringTable.Get(48177), Extension));
		}
	}

	private sealed class ExtensionContext
	{
		public string Prefix;

		public ExtensionContext()
		{
		}

		internal bool MatchesPrefix(ForgeFolder2 response)
		{
			// MatchesPrefix and MatchesSuffix pass the same name and Prefix to PathComparer and
			// differ only in the boolean flag, so that flag alone selects the comparison mode.
			return PathComparer.Invoke2(ForgeFolder2NameReader.Invoke(response), Prefix, ConstantTable.Get(78248) != 0);
		}

		internal bool MatchesSuffix(ForgeFolder2 response)
		{
			return PathComparer.Invoke2(ForgeFolder2NameReader.Invoke(response), Prefix, ConstantTable.Get(78252) != 0);
		}
	}

	private sealed class NameContext
	{
		public string Suffix;

		public NameContext()
		{
		}

		internal bool StartsWithName(ConflictPolicy policy)
		{
			// Mirrors ExtensionContext: both methods compare the policy path with Suffix, and only
			// the ConstantTable flag differs between them.
			return PathComparer.Invoke2(PathAccessor.Invoke(policy), Suffix, ConstantTable.Get(78256) != 0);
		}

		internal bool EndsWithName(ConflictPolicy policy)
		{
			return PathComparer.Invoke2(PathAccessor.Invoke(policy), Suffix, ConstantTable.Get(78260) != 0);
		}
	}

	private sealed partial class ParsedPath
	{
		public string Marker;

		public string Pattern;

		public ParsedPath()
		{
		}

		internal bool IsPathWithin(ConflictPolicy policy)
		{
			// A null path is treated as empty, and an empty path returns a fixed ConstantTable
			// result.
			string path = PathAccessor.Invoke(policy) ?? string.Empty;
			if (StringNullOrEmptyChecker.Invoke2(path))
			{
				return ConstantTable.Get(78264) != 0;
			}
			int num = TextIndexFinder.Invoke(path, StringTable.Get(12706), (StringComparison)ConstantTable.Get(78268));
			// The whole path is checked against Marker first, but only when the separator index is
			// not above a table threshold. When that check fails and the index exceeds another
			// threshold, the text handed on by EncodingHelper from that index plus an offset is
			// compared with Marker instead.
			if (num > ConstantTable.Get(78272) || !StringComparer.Invoke2(InstanceHolder10610.Invoke(path), Marker))
			{
				if (num > ConstantTable.Get(78276))
				{
					return StringComparer.Invoke2(InstanceHolder10610.Invoke(EncodingHelper.Invoke(path, num + ConstantTable.Get(78280))), Marker);
				}
				return ConstantTable.Get(78284) != 0;
			}
			return ConstantTable.Get(78288) != 0;
		}
	}
}
