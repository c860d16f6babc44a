/*
 * Small helper classes nested in AttachmentHandlerBase each hold a few fields and expose predicate
 * or factory methods that suit use as delegates, as in the Any call in HasMatchingFile. Comparison
 * modes and fallback results come from FeatureFlags.Get, not from constants. LoadContext fills the
 * owner's caches only while they are empty, loading through IssueQueryBuilder. DateRuleEvaluator
 * and LoadContext both pick a date with a fallback, truncate it with DatePartReader and compare it
 * to a cutoff read from the owning handler.
 */
using Talnelia._360Sync.WindowsSync;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
  internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
  {
    private sealed partial class ParsedPath
    {
      /// <summary>
      /// Only the first Issue5 in the policy's list is tested; other items in that list are
      /// ignored.
      /// </summary>
      internal bool MatchesFirstItem(ConflictPolicy policy)
      {
        List<object> childItems = ConflictPolicyChildItemsReader.Call(policy);
        // A null list falls back to PendingChangeDefault.Value, while a list with no Issue5
        // yields null and takes the flag-controlled result below.
        Issue5 firstChange = childItems == null ? PendingChangeDefault.Value : childItems.OfType<Issue5>().FirstOrDefault();
        // The name of the first Issue5 is compared with Pattern, using a StringComparison value
        // cast from a flag.
        return firstChange != null ? StringEquality.Invoke(ChangeNameReader.Call(firstChange), this.Pattern, (StringComparison) FeatureFlags.Get(78292)) : FeatureFlags.Get(78296) != 0;
      }
    }

    /// <summary>
    /// Holds one Name that is compared with a folder's page name; PathComparer's third argument is
    /// a flag-derived bool.
    /// </summary>
    private sealed class NameFilter2
    {
      public string Name;

      internal bool MatchesName(ProjectFolder group)
      {
        return PathComparer.Invoke(PageNameReader.Call(group), this.Name, FeatureFlags.Get(78300) != 0);
      }
    }

    private sealed class ParsedTypePath
    {
      public string Suffix;

      internal bool MatchesPathSuffix(ProjectFolder group)
      {
        // A null page name is turned into an empty string here, so the empty check that follows
        // covers both cases.
        string pageName = PageNameReader.Call(group);
        if (pageName == null)
          pageName = string.Empty;
        if (StringNullOrEmptyChecker.Invoke(pageName))
          return FeatureFlags.Get(78304) != 0;
        // num is the position of a table string within the page name.
        int num = TextIndexFinder.Call(pageName, StringTable2.Get(12706), (StringComparison) FeatureFlags.Get(78308));
        // When num is not above the first flag threshold and the whole name passes FlagChecker
        // against Suffix, the result is flag 78328. Otherwise, a num above the second threshold
        // tests only the text from num plus an offset flag onward, and any other case returns flag
        // 78324.
        return num > FeatureFlags.Get(78312) || !FlagChecker.Invoke(InstanceHolder10610.Call(pageName), this.Suffix) ? (num > FeatureFlags.Get(78316) ? FlagChecker.Invoke(InstanceHolder10610.Call(ConfigReader.Call(pageName, num + FeatureFlags.Get(78320))), this.Suffix) : FeatureFlags.Get(78324) != 0) : FeatureFlags.Get(78328) != 0;
      }
    }

    /// <summary>
    /// The three methods compare the same Extension with a different identifier for each object
    /// type, and each has its own flag for the comparison mode.
    /// </summary>
    private sealed class ExtensionFilter
    {
      public string Extension;

      internal bool HasExtension(ConflictPolicy policy)
      {
        return PathComparer.Invoke(ConflictPolicyNameReader.Call(policy), this.Extension, FeatureFlags.Get(78332) != 0);
      }

      internal bool HasFileExtension(ProjectFolder group)
      {
        return PathComparer.Invoke(SubmittalFolderIdReader.Call(group), this.Extension, FeatureFlags.Get(78336) != 0);
      }

      internal bool HasDirectoryExtension(ForgeFolder2 folder)
      {
        return PathComparer.Invoke(ForgeFolderIdReader.Call(folder), this.Extension, FeatureFlags.Get(78340) != 0);
      }
    }

    private sealed class DateRuleEvaluator
    {
      public AttachmentHandlerBase Rules;
      public string Extension;

      internal bool IsWithinDateRange(Issue5 change)
      {
        DateTime? nullable1 = ChangeDueDateReader.Call(change);
        // The due date is used when it has a value; otherwise the change's created date stands in,
        // so every change gets a date.
        DateTime date1 = NullablePresenceChecker.Invoke(ref nullable1) ? DateValue.Invoke(ref nullable1) : IssueCreatedReader.GetCreated(change);
        DateTime date2 = DatePartReader.Invoke(ref date1);
        // The cutoff may be null; DateOrDefaultReader turns it into a plain date before both sides
        // are normalised the same way and compared.
        DateTime? nullable2 = CutoffDateReader.Invoke(this.Rules);
        date1 = DateOrDefaultReader.Invoke(ref nullable2);
        // Both dates are truncated with DatePartReader before the check, so the time of day plays
        // no part; the change's date is the first argument.
        return DateOnOrAfterCheck.Invoke(date2, DatePartReader.Invoke(ref date1));
      }

      internal int GetRuleOrder(Issue5 change)
      {
        // The version text comes first, then the name, then Issue5TitleReader, and an empty string last,
        // so ParseVersion never receives null.
        AttachmentHandlerBase owner = this.Rules;
        string str = Issue5StatusReader.Invoke(change);
        if (str == null)
        {
          str = ChangeNameReader.Call(change);
          if (str == null)
            str = Issue5TitleReader.Call(change) ?? string.Empty;
        }
        return owner.ParseVersion(str);
      }

      internal ConflictPolicy CreateRuleEntry(Issue5 change)
      {
        // The entry is built from the change with two values taken from the owner, and then
        // renamed. The name must be read from the new child, so the rename can only follow
        // creation.
        ConflictPolicy child = IssueQueryBuilder.Invoke(this.Rules).CreateFolderTree(change, LichenHolder.Invoke(this.Rules), ParentFolderReader.Invoke(this.Rules));
        ConflictPolicyNameSetter.Call(child, this.Rules.NormalizeName(ConflictPolicyNameReader.Call(child)));
        return child;
      }

      internal bool HasRuleExtension(ConflictPolicy policy)
      {
        return PathComparer.Invoke(ConflictPolicyNameReader.Call(policy), this.Extension, FeatureFlags.Get(78344) != 0);
      }

      /// <summary>
      /// This body matches HasRuleExtension except for the flag that sets the comparison mode.
      /// </summary>
      internal bool HasRuleExtensionMatch(ConflictPolicy policy)
      {
        return PathComparer.Invoke(ConflictPolicyNameReader.Call(policy), this.Extension, FeatureFlags.Get(78348) != 0);
      }
    }

    /// <summary>
    /// Each load method returns at once if its cache already holds entries, so calling it again
    /// does not reload.
    /// </summary>
    private sealed class LoadContext
    {
      public AttachmentHandlerBase Rules;
      public string Extension;

      internal void MergeFileList()
      {
        if (ListCountReader.Call(DeviceFilesReader.Invoke(this.Rules)) != 0)
          return;
        List<string> stringList = EmptyListProvider.Value;
        // stringList stays the shared EmptyListProvider.Value unless the status list exists and
        // its count is above a flag threshold.
        if (SubmittalFilterStatusesReader.Invoke(this.Rules) != null && ListCountReader.Call(SubmittalFilterStatusesReader.Invoke(this.Rules)) > FeatureFlags.Get(78352))
        {
          // Metadata is read from the project's folder path; each status is then used as a key
          // into it.
          Dictionary<string, string> filePropertyDictionary = this.Rules.TryGetFileMetadata(FolderPathReader.Call(AttachmentHandlerProjectReader.Invoke(this.Rules)));
          stringList = StringListFactory.Invoke();
          List<string>.Enumerator enumerator = EnumeratorProvider.Call(SubmittalFilterStatusesReader.Invoke(this.Rules));
          try
          {
            while (ListEnumeratorStepper.Invoke(ref enumerator))
            {
              string property = ListEnumeratorCurrentReader.Invoke(ref enumerator);
              // Statuses with no entry in the dictionary are skipped, so stringList can be shorter
              // than the status list.
              if (ZoneIndex.Call(filePropertyDictionary, property))
                ListAdder.Invoke(stringList, DictionaryItemReader.Call(filePropertyDictionary, property));
            }
          }
          finally
          {
            // The enumerator is a struct obtained by hand, so it is disposed in finally even if a
            // lookup throws.
            enumerator.Dispose();
          }
        }
        // LoadSubmittals runs even when no status was matched; it then receives the default or an
        // empty list.
        FileListSetter.Invoke(this.Rules, IssueQueryBuilder.Invoke(this.Rules).LoadSubmittals(AttachmentHandlerProjectReader.Invoke(this.Rules), stringList));
      }

      internal void ApplyDirectoryRule()
      {
        if (ListCountReader.Call(SubmittalSpecsCacheReader.Invoke(this.Rules)) != 0)
          return;
        DirectoryListSetter.Invoke(this.Rules, IssueQueryBuilder.Invoke(this.Rules).LoadSubmittalSpecs(AttachmentHandlerProjectReader.Invoke(this.Rules)));
      }

      internal void ApplySubdirectoryRule()
      {
        // This guard uses SequenceCounter on MarigoldSlot, where the other loaders use
        // ListCountReader on their own caches.
        if (SequenceCounter.Invoke(MarigoldSlot.Invoke(this.Rules)) != 0)
          return;
        SubdirectoryListSetter.Invoke(this.Rules, IssueQueryBuilder.Invoke(this.Rules).LoadSubmittalTypes(AttachmentHandlerProjectReader.Invoke(this.Rules)));
      }

      internal void ApplyFileRule()
      {
        if (ListCountReader.Invoke(SubmittalResponsesCacheReader.Invoke(this.Rules)) != 0)
          return;
        FileRuleListSetter.Invoke(this.Rules, IssueQueryBuilder.Invoke(this.Rules).LoadItemGroups(AttachmentHandlerProjectReader.Invoke(this.Rules)));
      }

      internal bool HasMatchingFile(AttributeOption mapping)
      {
        AttachmentHandlerBase.SyncNameMatcher matcher = new AttachmentHandlerBase.SyncNameMatcher();
        matcher.Mapping = mapping;
        // A mapping with no version key returns a flag value without searching; otherwise it is
        // true if any sync name matches the key through SyncNameMatcher.
        return VersionKeyReader.Call(matcher.Mapping) != null ? SyncNamesReader.Invoke(this.Rules).Any<string>(new Func<string, bool>(matcher.MatchesSyncName)) : FeatureFlags.Get(78356) != 0;
      }

      internal bool IsOlderThanCutoff(Submittal2 file)
      {
        DateTime? nullable1 = Submittal2UpdatedAtReader.Invoke(file);
        // The modified date is preferred; when it is missing, the value from Submittal2CreatedAtReader
        // is used so every file gets a date.
        DateTime date1 = NullablePresenceChecker.Invoke(ref nullable1) ? DateValue.Invoke(ref nullable1) : Submittal2CreatedAtReader.Read(file);
        DateTime date2 = DatePartReader.Invoke(ref date1);
        DateTime? nullable2 = SubmittalFilterUpdatedAfterReader.Invoke(this.Rules);
        date1 = DateOrDefaultReader.Invoke(ref nullable2);
        return DateOnOrAfterCheck.Invoke(date2, DatePartReader.Invoke(ref date1));
      }

      internal int GetMappingOrder(Submittal2 file)
      {
        AttachmentHandlerBase owner = this.Rules;
        // The fallback has two steps, type id then title, before an empty string, so ParseVersion
        // never receives null.
        string str = Submittal2TypeIdReader.Call(file);
        if (str == null)
        {
          str = SubmittalTitleSource.Call(file) ?? string.Empty;
        }
        return owner.ParseVersion(str);
      }

      internal ProjectFolder CreateFileRule(
        Submittal2 file)
      {
        // The folder is built first and its page name is then normalised and written back, in the
        // same order as CreateRuleEntry.
        ProjectFolder child = IssueQueryBuilder.Invoke(this.Rules).BuildSubmittalFolder(file, LichenHolder.Invoke(this.Rules), ParentFolderReader.Invoke(this.Rules));
        ProjectFolderNameSetter.Call(child, this.Rules.NormalizeName(PageNameReader.Call(child)));
        return child;
      }

      internal bool HasTargetFileExtension(ProjectFolder group)
      {
        return PathComparer.Invoke(SubmittalFolderIdReader.Call(group), this.Extension, FeatureFlags.Get(78360) != 0);
      }

      /// <summary>
      /// This body matches HasTargetFileExtension except for the flag.
      /// </summary>
      internal bool HasTargetDirectoryExtension(ProjectFolder group)
      {
        return PathComparer.Invoke(SubmittalFolderIdReader.Call(group), this.Extension, FeatureFlags.Get(78364) != 0);
      }
    }

    private sealed class ExcludedNameFilter
    {
      public HashSet<string> ExcludedNames;

      internal bool IsNotExcluded(Submittal2 file)
      {
        // An empty or null title returns a flag value; only a non-empty title is passed to SetOps
        // with ExcludedNames.
        return !StringNullOrEmptyChecker.Invoke(SubmittalTitleAccessor.Invoke(file)) ? SetOps.Call(this.ExcludedNames, SubmittalTitleAccessor.Invoke(file)) : FeatureFlags.Get(78368) != 0;
      }
    }

    /// <summary>
    /// Mapping must be set before MatchesSyncName runs, as HasMatchingFile does, because the key is
    /// read from it on each call.
    /// </summary>
    private sealed class SyncNameMatcher
    {
      public AttributeOption Mapping;

      internal bool MatchesSyncName(string name)
      {
        return StringEquality.Invoke(name, VersionKeyReader.Call(this.Mapping), (StringComparison) FeatureFlags.Get(78372));
      }
    }

    private sealed class FileMappingFilter
    {
      public Submittal2 File;

      internal bool MatchesFileName(SubmittalType header)
      {
        // Tests the header's Id against the value SingletonHolder1337 returns for the captured
        // File.
        return FlagChecker.Invoke(header.Id, SingletonHolder1337.Call(this.File));
      }
    }

    private sealed partial class RecordBuilder
    {
      /// <summary>
      /// Only the fields appear here; RecordBuilder's methods sit in other parts of this partial
      /// class.
      /// </summary>
      public AttachmentHandlerBase Owner;
      public ConfigFileSyncMapping Mapping;
      public string Extension;
    }
  }
}
