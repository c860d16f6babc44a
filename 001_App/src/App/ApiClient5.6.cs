/*
 * Holds the per-export state and the helper callbacks that ApiClient5 uses when it collects
 * submittal records and their attachments. ExportState carries the owner client, the target
 * folder, the size limit, the prefix and the predicates; its methods filter attachments by name
 * and extension, and it hands records to Owner.BuildRecord. DelegateCache supplies selectors and
 * predicates, and several of them store their delegate in a cache field on first use so later
 * calls reuse it. ExtensionFilterContext ties an extension to an ExportState and matches records
 * against it, and FolderContext pairs a title with such a filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
	public sealed partial class ApiClient5 : ApiClientBase4
	{
		/// <summary>
		/// Callers fill the public fields before calling any method. ShouldSkipAttachment and
		/// IsSupportedAttachment share the same structure but use different DelegateCache character
		/// predicates and different table entries.
		/// </summary>
		private sealed class ExportState
		{
			/// <summary>
			/// Supplies Log for messages and BuildRecord for results, so it must be set before any
			/// attachment check or CreateResult call.
			/// </summary>
			public ApiClient5 Owner;

			public bool ForceUpdate;

			public string Folder;

			public List<Submittal> Entries;

			public long MaxSize;

			public bool IncludeSubfolders;

			public bool UseAllowedExtensions;

			public Submittal ReferenceRecord;

			public string Prefix;

			public Func<Attachment2, bool> SourcePredicate;

			public Func<Attachment2, bool> TargetPredicate;

			internal bool ShouldSkipAttachment(Attachment2 attachment)
			{
				// An attachment with a null or empty name is logged with its id and answered from
				// a constant lookup, without any extension check.
				if (StringNullOrEmptyChecker.Execute(Attachment2NameReader.Invoke(attachment)))
				{
					InfoLogger.Invoke(Owner.Log, OneValueFormatter.Execute(StringTable.Get(334273), AttachmentIdReader.Invoke(attachment)));
					return ConstantTable.Get(88264) != 0;
				}
				// Keeps only the name characters accepted by the cached IsSeparatorChar predicate,
				// builds a string from them and passes it through ValueHolder92. The cache field
				// is assigned on the first call and reused after that.
				string extension = ValueHolder92.Execute(CharsToString.Execute(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Attachment2NameReader.Invoke(attachment), DelegateCache.CharPredicate ?? (DelegateCache.CharPredicate = DelegateCache.Instance.IsSeparatorChar)))));
				if (UseAllowedExtensions)
				{
					// The allowed list is rebuilt on every call. Its length and slot indexes come
					// from the constant table, and its four entries come from the string table.
					string[] allowedExtensions = StringArrayFactory.CreateStringArray(ConstantTable.Get(88268));
					allowedExtensions[ConstantTable.Get(88272)] = StringTable.Get(57932);
					allowedExtensions[ConstantTable.Get(88276)] = StringTable.Get(67837);
					allowedExtensions[ConstantTable.Get(88280)] = StringTable.Get(67826);
					allowedExtensions[ConstantTable.Get(88284)] = StringTable.Get(67846);
					// Contains yields 1 or 0 under default case-sensitive string equality, and
					// that number is compared with a table constant, so the constant decides which
					// outcome a listed extension produces.
					return (System.Linq.Enumerable.Contains(allowedExtensions, extension) ? 1 : 0) == ConstantTable.Get(88288);
				}
				// With the allowed list turned off, every attachment that has a name gets this
				// same constant answer.
				return ConstantTable.Get(88292) != 0;
			}

			internal bool IsSameRecord(Submittal record)
			{
				// Records match only when their ids, as read by SubmittalIdAccessor, are equal.
				// ReferenceRecord must be set before this is called.
				return SubmittalIdAccessor.Invoke(record) == SubmittalIdAccessor.Invoke(ReferenceRecord);
			}

			internal ProjectFile CreateResult(Submittal record)
			{
				// Forwards the state's size limit, prefix, force flag and folder to the owner,
				// together with a flag read from the constant table.
				return Owner.BuildRecord(MaxSize, record, Prefix, ForceUpdate, Folder, ConstantTable.Get(88296) != 0);
			}

			internal bool IsSupportedAttachment(Attachment2 attachment)
			{
				if (StringNullOrEmptyChecker.Execute(Attachment2NameReader.Invoke(attachment)))
				{
					InfoLogger.Invoke(Owner.Log, OneValueFormatter.Execute(StringTable.Get(334273), AttachmentIdReader.Invoke(attachment)));
					return ConstantTable.Get(88300) != 0;
				}
				// Does the same as ShouldSkipAttachment but filters characters through
				// IsIllegalChar, which is cached separately in CharPredicateAlt.
				string extension = ValueHolder92.Execute(CharsToString.Execute(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Attachment2NameReader.Invoke(attachment), DelegateCache.CharPredicateAlt ?? (DelegateCache.CharPredicateAlt = DelegateCache.Instance.IsIllegalChar)))));
				if (UseAllowedExtensions)
				{
					string[] allowedExtensions = StringArrayFactory.CreateStringArray(ConstantTable.Get(88304));
					allowedExtensions[ConstantTable.Get(88308)] = StringTable.Get(57932);
					allowedExtensions[ConstantTable.Get(88312)] = StringTable.Get(67837);
					allowedExtensions[ConstantTable.Get(88316)] = StringTable.Get(67826);
					allowedExtensions[ConstantTable.Get(88320)] = StringTable.Get(67846);
					return (System.Linq.Enumerable.Contains(allowedExtensions, extension) ? 1 : 0) == ConstantTable.Get(88324);
				}
				return ConstantTable.Get(88328) != 0;
			}
		}

		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// Maps each entry through GetSourceFileName and keeps the group's order. An empty
			/// group gives an empty list, and the selector is cached in FieldTextSelector after the
			/// first call.
			/// </summary>
			internal List<string> SelectNames(IGrouping<string, MetadataEntry> group)
			{
				IGrouping<string, MetadataEntry> entries = group;
				Func<MetadataEntry, string> selector = FieldTextSelector;
				if (selector == null)
				{
					selector = (FieldTextSelector = Instance.GetSourceFileName);
				}
				return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(entries, selector));
			}

			internal string GetSourceFileName(MetadataEntry entry)
			{
				return ServiceHolder077.Invoke(MetadataEntryValueReader.Invoke(entry));
			}

			internal bool IsSupportedFile(CustomField2 field)
			{
				// Matches the field name against a fixed table string through
				// ApiClient2.MatchesApprovedStatus.
				return ApiClient2.MatchesApprovedStatus(FieldNameAccessor.Invoke(field), StringTable.Get(12713));
			}

			/// <summary>
			/// Returns the same CustomFieldKeyReader value as GetContentLength.
			/// </summary>
			internal long GetSizeInBytes(CustomField2 field)
			{
				return CustomFieldKeyReader.Invoke(field);
			}

			internal string FormatSize(long size)
			{
				return OneValueFormatter.Execute(StringTable.Get(334487), size);
			}

			internal long GetContentLength(CustomField2 field)
			{
				return CustomFieldKeyReader.Invoke(field);
			}

			internal string GetDisplayName(CustomField2 field)
			{
				return FieldNameAccessor.Invoke(field);
			}

			internal string JoinPath(string path)
			{
				// Puts the same table string on both sides of the path.
				return ThreeStringConcatenator.Execute(StringTable.Get(10441), path, StringTable.Get(10441));
			}

			internal string FormatCount(long count)
			{
				return OneValueFormatter.Execute(StringTable.Get(334540), count);
			}

			internal long GetRecordId(Submittal record)
			{
				return SubmittalIdAccessor.Invoke(record);
			}

			internal Submittal GetFirstRecord(IGrouping<long, Submittal> group)
			{
				// First throws InvalidOperationException if the group has no elements.
				return System.Linq.Enumerable.First(group);
			}

			internal int ParseIntValue(Submittal record)
			{
				int value = default(int);
				// A number that cannot be parsed falls back to a table constant, so unparsable
				// records all share one value.
				if (!IntTryParser.Execute(SubmittalNumberReader.Invoke(record), ref value))
				{
					return ConstantTable.Get(88240);
				}
				return value;
			}

			internal IEnumerable<Attachment2> GetAttachments(Approver2 approver)
			{
				// A null attachment collection becomes an empty sequence, so callers can enumerate
				// it without a null check.
				IEnumerable<Attachment2> enumerable = Approver2AssociatedAttachmentsReader.Invoke(approver);
				IEnumerable<Attachment2> result = enumerable;
				if (enumerable == null)
				{
					result = System.Linq.Enumerable.Empty<Attachment2>();
				}
				return result;
			}

			internal Attachment2 SetAttachmentType(Attachment2 attachment)
			{
				// Sets the type in place and returns the same instance, which lets the method be
				// used as a Select projection.
				AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)ConstantTable.Get(88244));
				return attachment;
			}

			internal string GetAttachmentName(Attachment2 attachment)
			{
				return Attachment2NameReader.Invoke(attachment);
			}

			internal Attachment2 GetLatestCreated(IGrouping<string, Attachment2> group)
			{
				IGrouping<string, Attachment2> attachments = group;
				Func<Attachment2, DateTime> selector = CreatedDateSelector;
				if (selector == null)
				{
					selector = (CreatedDateSelector = Instance.GetCreatedDate);
				}
				// Orders the group by attached-at time, newest first, and takes the first item.
				// Ties keep their source order because OrderByDescending is stable.
				return System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(attachments, selector));
			}

			internal DateTime GetCreatedDate(Attachment2 attachment)
			{
				return Attachment2AttachedAtReader.Invoke(attachment);
			}

			internal bool IsSeparatorChar(char character)
			{
				// Tests whether the character is in the invalid file-name set, then compares the 1
				// or 0 result with a table constant.
				return (System.Linq.Enumerable.Contains(InvalidFileNameCharsReader.Execute(), character) ? 1 : 0) == ConstantTable.Get(88248);
			}

			internal IEnumerable<Attachment2> GetFiles(Approver2 approver)
			{
				IEnumerable<Attachment2> enumerable = Approver2AssociatedAttachmentsReader.Invoke(approver);
				IEnumerable<Attachment2> result = enumerable;
				if (enumerable == null)
				{
					result = System.Linq.Enumerable.Empty<Attachment2>();
				}
				return result;
			}

			internal Attachment2 SetFileType(Attachment2 attachment)
			{
				AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)ConstantTable.Get(88252));
				return attachment;
			}

			internal string GetFileTitle(Attachment2 attachment)
			{
				return Attachment2NameReader.Invoke(attachment);
			}

			internal Attachment2 GetLatestModified(IGrouping<string, Attachment2> group)
			{
				IGrouping<string, Attachment2> attachments = group;
				Func<Attachment2, DateTime> selector = ModifiedDateSelector;
				if (selector == null)
				{
					selector = (ModifiedDateSelector = Instance.GetModifiedDate);
				}
				// GetModifiedDate reads the same attached-at value as GetCreatedDate, so this
				// picks the same item that GetLatestCreated would.
				return System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(attachments, selector));
			}

			internal DateTime GetModifiedDate(Attachment2 attachment)
			{
				return Attachment2AttachedAtReader.Invoke(attachment);
			}

			internal bool IsIllegalChar(char character)
			{
				return (System.Linq.Enumerable.Contains(InvalidFileNameCharsReader.Execute(), character) ? 1 : 0) == ConstantTable.Get(88256);
			}

			internal bool IsNotBlank(string value)
			{
				// The 1 or 0 result of the null-or-empty check is compared with a table constant.
				return (StringNullOrEmptyChecker.Execute(value) ? 1 : 0) == ConstantTable.Get(88260);
			}

			internal bool IsValidFile(CustomField2 field)
			{
				// Converts the field name through StringConverter before comparing it with a fixed
				// table string.
				return StringComparer.Execute(StringConverter.Invoke(FieldNameAccessor.Invoke(field)), StringTable.Get(9230));
			}
		}

		private sealed class ExtensionFilterContext
		{
			public string Extension;

			public ExportState Context;

			internal bool MatchesExtension(Submittal record)
			{
				// The record file name is used when it is not blank. Otherwise the value from
				// SubmittalFormattedNumberReader is compared against Extension.
				return StringComparer.Execute(!StringNullOrEmptyChecker.Execute(RecordFileNameAccessor.Invoke(record)) ? RecordFileNameAccessor.Invoke(record) : SubmittalFormattedNumberReader.Invoke(record), Extension);
			}
		}

		private sealed partial class FolderContext
		{
			public string Title;

			public ExtensionFilterContext Filter;
		}
	}
}
