using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private sealed partial class FolderMappingFilter
        {
            /// <summary>
            /// A mapping is included when its folder path equals SourceFolder directly or after
            /// ResolveFolderPath, both compared ignoring case; the direct check comes first so the
            /// resolve call only runs on a mismatch.
            /// </summary>
            internal bool IsMappingIncluded(SyncIndexFolderMapping mapping)
            {
                if (!string.Equals(mapping.SourceFolderId, SourceFolder, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.Equals(Context.Owner.ResolveFolderPath(mapping.SourceFolderId), SourceFolder, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        private sealed class FolderFilterClosure
        {
            public string relativePath;

            public FileSync.FolderMappingFilter parentFilter;

            public FolderFilterClosure()
            {
            }

            /// <summary>
            /// A mapping with a null, empty or whitespace SourceFolderId never matches, so
            /// ResolveFolderPath is only asked to resolve real ids.
            /// </summary>
            internal bool IsFolderIncluded(SyncIndexFolderMapping mapping)
            {
                if (!string.IsNullOrWhiteSpace(mapping.SourceFolderId))
                {
                    return string.Equals(parentFilter.Context.Owner.ResolveFolderPath(mapping.SourceFolderId), relativePath, StringComparison.InvariantCultureIgnoreCase);
                }
                return false;
            }
        }

        private sealed class NameComparisonClosure
        {
            public string expectedName;

            public FileSync owner;

            public NameComparisonClosure()
            {
            }

            /// <summary>
            /// All four predicates run the same case-insensitive whole-name equality against
            /// expectedName; none tests a prefix, suffix or substring.
            /// </summary>
            internal bool NameStartsWith(FileEntry4 entry)
            {
                return string.Equals(owner.GetEntryName(entry), expectedName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool NameEndsWith(FileEntry4 entry)
            {
                return string.Equals(owner.GetEntryName(entry), expectedName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool NameContains(FileEntry4 entry)
            {
                return string.Equals(owner.GetEntryName(entry), expectedName, StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool NameEquals(FileEntry4 entry)
            {
                return string.Equals(owner.GetEntryName(entry), expectedName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        private sealed class StringMatchClosure
        {
            public string targetValue;

            public StringMatchClosure()
            {
            }

            internal bool MatchesTarget(string value)
            {
                // Ordinal comparison, so case and culture both matter here, unlike the folder and
                // name checks.
                return string.Equals(targetValue, value, StringComparison.Ordinal);
            }
        }

        private sealed class KeyValueMatchClosure
        {
            public string expectedKey;

            public KeyValueMatchClosure()
            {
            }

            /// <summary>
            /// Only the key is compared, ordinally; the pair's value is ignored.
            /// </summary>
            internal bool MatchesKeyValue(KeyValuePair<string, string> pair)
            {
                return string.Equals(expectedKey, pair.Key, StringComparison.Ordinal);
            }
        }

        private sealed class ItemMatchClosure
        {
            public string expectedValue;

            public Rfi referenceItem;

            public Func<FileEntry4, bool> itemPredicate;

            public ItemMatchClosure()
            {
            }

            internal bool MatchesExpectedValue(Rfi item)
            {
                // Leading slashes are dropped before an ordinal compare, so "/a/b" and "a/b"
                // match, but case still matters.
                return string.Equals(item.Path.TrimStart('/'), expectedValue);
            }

            /// <summary>
            /// Matches only live files whose parent is an Rfi with the same DiskId as
            /// referenceItem; deleted files and files under any other parent type never match.
            /// </summary>
            internal bool HasMatchingReference(FileEntry4 entry)
            {
                ProjectFile projectFile = entry.Metadata as ProjectFile;
                if (projectFile != null)
                {
                    Rfi rfi = projectFile.source_data as Rfi;
                    if (rfi != null && !projectFile.is_deleted)
                    {
                        return rfi.DiskId == referenceItem.DiskId;
                    }
                }
                return false;
            }
        }

        private sealed class EntryMatcher
        {
            public long expectedId;

            public EntryMatcher()
            {
            }

            internal bool MatchesId(Rfi item)
            {
                return item.DiskId == expectedId;
            }
        }

        private sealed class ContextClosure
        {
            public Submittal2 referenceKey;

            public Submittal referenceValue;

            public Func<FileEntry4, bool> referencePredicate;

            public ContextClosure()
            {
            }

            /// <summary>
            /// Same rule as HasMatchingReference, for Submittal parents: the file must not be
            /// deleted and the parent's DiskId must equal referenceValue's.
            /// </summary>
            internal bool MatchesReferenceValue(FileEntry4 entry)
            {
                ProjectFile projectFile = entry.Metadata as ProjectFile;
                if (projectFile != null)
                {
                    Submittal submittal = projectFile.source_data as Submittal;
                    if (submittal != null)
                    {
                        if (!projectFile.is_deleted)
                        {
                            return submittal.Id == referenceValue.Id;
                        }
                    }
                }
                return false;
            }
        }

        private sealed class IdValueClosure
        {
            public long expectedIdValue;

            public IdValueClosure()
            {
            }

            internal bool MatchesIdValue(Submittal submittal)
            {
                return submittal.Id == expectedIdValue;
            }
        }

        private sealed class EntryClosure
        {
            public string lookupValue;

            public FileSync.ContextClosure referenceClosure;

            public EntryClosure()
            {
            }

            /// <summary>
            /// All of path, number, type id and spec section must agree with referenceKey; the
            /// first mismatch returns false.
            /// </summary>
            internal bool IsReferenceLookupMatch(Submittal submittal)
            {
                long parsedSize = default(long);
                if (string.Equals(submittal.SubmittalFolderPath.TrimStart('/'), lookupValue))
                {
                    if (string.Equals(submittal.Number, referenceClosure.referenceKey.CustomIdentifier))
                    {
                        SubmittalType2 submittalType = submittal.Type;
                        string typeId;
                        if (submittalType == null)
                        {
                            typeId = null;
                        }
                        else
                        {
                            // A submittal with no Type gives a null id, which string.Equals
                            // matches only against a null TypeId on the key.
                            typeId = submittalType.Id.ToString();
                        }
                        if (string.Equals(typeId, referenceClosure.referenceKey.TypeId))
                        {
                            // A blank or unparseable SpecId on the key counts as zero, so it
                            // matches only a section whose Id is 0, for example "" or "abc"
                            // against Id 0.
                            if (string.IsNullOrWhiteSpace(referenceClosure.referenceKey.SpecId) || !long.TryParse(referenceClosure.referenceKey.SpecId, out parsedSize))
                            {
                                SpecificationSection section = submittal.SpecificationSection;
                                // A submittal with no Section never matches, even when the
                                // expected size is zero.
                                if (section == null)
                                {
                                    return false;
                                }
                                long sectionSize = section.Id;
                                return sectionSize == 0;
                            }
                            SpecificationSection matchedSection = submittal.SpecificationSection;
                            if (matchedSection == null)
                            {
                                return false;
                            }
                            return matchedSection.Id == parsedSize;
                        }
                    }
                }
                return false;
            }
        }

        private sealed class IssueLookupClosure
        {
            public IndexLookup<SyncIndexFile> issueLookup;

            public IssueLookupClosure()
            {
            }

            internal bool HasIssueId(FileEntry4 entry)
            {
                // Compares the lookup's Item with the label FormatLabel builds for the entry,
                // ordinally.
                return string.Equals(issueLookup.Key, FileSync.FormatLabel(entry));
            }
        }

        private sealed class IssueLookupGenericClosure<TFirst, TSecond>
        {
            public IndexLookup<SyncIndexFile> issueIndex;

            public IssueLookupGenericClosure()
            {
            }

            internal bool HasIssueIdMatch(IssueRecord2<TFirst, TSecond> record)
            {
                return string.Equals(issueIndex.Key, record.IssueId);
            }
        }

        private sealed class ContainsNameClosure
        {
            public string searchName;

            public ContainsNameClosure()
            {
            }

            /// <summary>
            /// A source matches when its IntegrationName equals searchName, or else when searchName
            /// appears in its RequiredFiles.
            /// </summary>
            internal bool ContainsName(IIntegrationSource source)
            {
                if (!string.Equals(source.IntegrationName, searchName))
                {
                    return source.RequiredFiles.Contains(searchName);
                }
                return true;
            }
        }

        private sealed class ItemLocaleClosure
        {
            public ProjectFile expectedLocale;

            public ItemLocaleClosure()
            {
            }

            /// <summary>
            /// Requires the same file Id, a Submittal parent, and that parent's status name,
            /// trimmed, to equal the literal below; a missing status or name gives null, which
            /// never equals it.
            /// </summary>
            internal bool HasExpectedLocale(FileEntry4 entry)
            {
                ProjectFile projectFile = entry.Metadata as ProjectFile;
                if (projectFile != null)
                {
                    if (projectFile.id == expectedLocale.id)
                    {
                        Submittal submittal = projectFile.source_data as Submittal;
                        if (submittal != null)
                        {
                            SubmittalStatus status = submittal.Status;
                            string statusValue;

                            if (status == null)
                            {
                                statusValue = null;
                            }
                            else
                            {
                                string statusName = status.Name;

                                if (statusName == null)
                                {
                                    statusValue = null;
                                }
                                else
                                {
                                    statusValue = statusName.Trim();
                                }
                            }

                            return string.Equals(statusValue, "api/pcs/project/");
                        }
                    }
                }
                return false;
            }
        }

        private sealed class PathMatchClosure
        {
            public string pathFilter;

            public FileSync.BudgetSyncEntry pathContext;

            public PathMatchClosure()
            {
            }

            /// <summary>
            /// The name check wins first: a non-blank pathFilter equal to a non-blank item Name,
            /// ignoring case, is a match.
            /// </summary>
            internal bool MatchesPathFilter(BudgetItem item)
            {
                if (string.IsNullOrWhiteSpace(pathFilter) || string.IsNullOrWhiteSpace(item.Name)
                    || !string.Equals(pathFilter, item.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Otherwise fall back to the directory; both directories must be non-blank and
                    // equal ignoring case, so two blank directories do not count as a match.
                    if (!string.IsNullOrWhiteSpace(pathContext.Directory))
                    {
                        if (!string.IsNullOrWhiteSpace(item.Category))
                        {
                            return string.Equals(pathContext.Directory, item.Category,
                                StringComparison.InvariantCultureIgnoreCase);
                        }
                    }
                    return false;
                }
                return true;
            }
        }

        private sealed partial class PathContextClosure
        {
            public FileSync.BudgetSyncEntry pathContext;

            public PathContextClosure()
            {
            }
        }
    }
}
