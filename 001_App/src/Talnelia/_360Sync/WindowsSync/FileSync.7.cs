/*
 * Turns a budget entry into a folder id inside a container, and the result comes back through the
 * connection's Organisations client. If the container already has a folder that fits the entry's
 * name, its id is returned. If not, the code reads two ids from the first folder's segment items,
 * picks an album tag, and finds or makes a CodeEntry, which may sit under a parent built from the
 * name's prefix. It then sends a two-item SegmentGroup to GetFolder. A shared SyncContext holds
 * the names used by the lookup predicates, and ResolveName picks a line item's name.
 */
using App;
using Talnelia._360Sync.Platform.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace Talnelia._360Sync.WindowsSync
{
  public partial class FileSync : IIntegration
  {
    private long SyncFile(
      ProcoreSyncConnection connection,
      long containerId,
      BudgetSyncEntry entry,
      Dictionary<string, string> nameMap = null)
    {
      SyncContext context = new SyncContext();
      // startName and parentName both come from the budget item's name, or from DefaultPath.Value
      // when the entry has no budget item.
      BudgetItem budgetItem = BudgetEntryBudgetReader.Invoke(entry);
      context.startName = budgetItem == null ? DefaultPath.Value : BudgetItemNameGetter.Invoke(budgetItem);
      string parentName = budgetItem != null ? BudgetItemNameGetter.Invoke(budgetItem) : DefaultPath.Value;
      // An empty start name stops the sync at once and returns a FeatureFlags value instead of a
      // folder id.
      if (StringNullOrEmptyChecker.Call(context.startName))
        return FeatureFlags.GetInt(2788);

      List<IssueCustomField> folders = ProcoreApiClientReader.Invoke(connection).Organisations.ListFolders(containerId).ToList();
      // endName is startName with one character swapped for another, and it is the form later
      // matched and split.
      context.endName = CharReplacer.Invoke(context.startName, (char) FeatureFlags.GetInt(2792), (char) FeatureFlags.GetInt(2796));
      IssueCustomField existing = folders.FirstOrDefault(new Func<IssueCustomField, bool>(context.IsInRange));
      // When a folder already fits, it is logged and its id is returned, so none of the creation
      // steps below run.
      if (existing != null)
      {
        string[] message = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(2800));
        message[FeatureFlags.GetInt(2804)] = StringTable2.Get(11966);
        message[FeatureFlags.GetInt(2808)] = IssueCustomFieldNameReader.Invoke(existing);
        message[FeatureFlags.GetInt(2812)] = StringTable2.Get(12017);
        message[FeatureFlags.GetInt(2816)] = context.startName;
        message[FeatureFlags.GetInt(2820)] = StringTable2.Get(10441);
        InfoLogger.Invoke(logger, StringConcatenator.Call(message));
        return IssueCustomFieldIdReader.Invoke(existing);
      }

      // folders.First() is read only after Any() shows the list is not empty, so First cannot
      // throw here.
      if (!folders.Any() || SegmentItemsReader.Invoke(folders.First()) == null)
      {
        ObjectWarningLogger.Invoke(logger, StringTable2.Get(11450));
        return FeatureFlags.GetInt(2824);
      }

      long? firstId = default;
      NullableLongResetter.ResetNullableLong(ref firstId);
      long? secondId = default;
      NullableLongResetter.ResetNullableLong(ref secondId);

      List<TrackInfo>.Enumerator tracks = TrackInfoEnumeratorSource.Invoke(SegmentItemsReader.Invoke(folders.First()));
      try
      {
        // Each of firstId and secondId takes the id of the first track whose segment name matches
        // its own string. The continue stops the track that filled firstId from also filling
        // secondId.
        while (ListEnumeratorStepper.Invoke(ref tracks))
        {
          TrackInfo track = TrackInfoEnumeratorCurrentReader.Call(ref tracks);
          AlbumInfo tag = TrackInfoSegmentReader.Invoke(track);
          string kind = tag == null ? null : AlbumInfoNameReader.Invoke(tag);
          if (FlagChecker.Call(kind, StringTable2.Get(11537)) && !NullableChecker.Call(ref firstId))
          {
            firstId = new long?(AlbumInfoIdReader.Invoke(TrackInfoSegmentReader.Invoke(track)));
            continue;
          }
          AlbumInfo otherTag = TrackInfoSegmentReader.Invoke(track);
          string otherKind = otherTag == null ? null : AlbumInfoNameReader.Invoke(otherTag);
          if (FlagChecker.Call(otherKind, StringTable2.Get(11556)) && !NullableChecker.Call(ref secondId))
            secondId = new long?(AlbumInfoIdReader.Invoke(TrackInfoSegmentReader.Invoke(track)));
        }
      }
      finally
      {
        // The finally block disposes the enumerator even when a reader throws during the loop.
        tracks.Dispose();
      }

      // Both ids must be set, because both are read without a check when the group items are built
      // below.
      if (!NullableChecker.Call(ref firstId) || !NullableChecker.Call(ref secondId))
      {
        ObjectWarningLogger.Invoke(logger, StringTable2.Get(12050));
        return FeatureFlags.GetInt(2828);
      }

      List<AlbumInfo> tags = ProcoreApiClientReader.Invoke(connection).Organisations.ListTags(containerId).ToList();
      context.rangeName = context.endName;
      // Prefers the first tag that passes HasMatchingConnectionName and falls back to the first
      // tag. album is null only when the tag list is empty. The predicate delegate is cached in a
      // static field the first time it is built.
      AlbumInfo album = tags.FirstOrDefault(DelegateCache.ConnectionFilterPredicate ?? (DelegateCache.ConnectionFilterPredicate = new Func<AlbumInfo, bool>(DelegateCache.Instance.HasMatchingConnectionName))) ?? tags.FirstOrDefault();
      if (album == null)
      {
        ObjectWarningLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(12119), context.startName, StringTable2.Get(10441)));
        return FeatureFlags.GetInt(2832);
      }

      // rangeName is set before the MatchesEntry predicate is made and run, so the context already
      // holds it during the search.
      List<CodeEntry> comments = ProcoreApiClientReader.Invoke(connection).Organisations.ListComments(containerId).ToList();
      CodeEntry match = comments.FirstOrDefault(new Func<CodeEntry, bool>(context.MatchesEntry));
      long folderId;
      if (match != null)
      {
        folderId = CodeEntryIdReader.Invoke(match);
      }
      else
      {
        // When the separator comes after the FeatureFlags threshold, the name is split. The part
        // before the separator becomes a parent entry, and the part after it becomes the leaf.
        int separatorIndex = StringSearcher.Invoke(context.endName, (char) FeatureFlags.GetInt(2836));
        long? parentId = default;
        NullableLongResetter.ResetNullableLong(ref parentId);
        string leafName = context.endName;
        if (separatorIndex > FeatureFlags.GetInt(2840))
        {
          PathInfo pathInfo = new PathInfo();
          pathInfo.extension = InstanceHolder0688.Invoke(context.endName, FeatureFlags.GetInt(2844), separatorIndex);
          leafName = ConfigReader.Invoke(context.endName, separatorIndex + FeatureFlags.GetInt(2848));
          string mappedName = pathInfo.extension;
          string lookedUpName = null;
          // nameMap changes only the display name passed when a parent is created. The lookup key
          // stays the raw prefix.
          if (nameMap != null && DictionaryValueTryGetter.Invoke(nameMap, pathInfo.extension, ref lookedUpName))
          {
            mappedName = lookedUpName;
            string[] message = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(2852));
            message[FeatureFlags.GetInt(2856)] = StringTable2.Get(12275);
            message[FeatureFlags.GetInt(2860)] = pathInfo.extension;
            message[FeatureFlags.GetInt(2864)] = StringTable2.Get(10428);
            message[FeatureFlags.GetInt(2868)] = mappedName;
            message[FeatureFlags.GetInt(2872)] = StringTable2.Get(10441);
            InfoLogger.Invoke(logger, StringConcatenator.Call(message));
          }

          CodeEntry parent = comments.FirstOrDefault(new Func<CodeEntry, bool>(pathInfo.MatchesEntry));
          if (parent != null)
          {
            GreenMarker.Call(ref parentId, CodeEntryIdReader.Invoke(parent));
            InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(12328), pathInfo.extension, parentId));
          }
          else
          {
            string[] message = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(2876));
            message[FeatureFlags.GetInt(2880)] = StringTable2.Get(12423);
            message[FeatureFlags.GetInt(2884)] = pathInfo.extension;
            message[FeatureFlags.GetInt(2888)] = StringTable2.Get(12478);
            message[FeatureFlags.GetInt(2892)] = mappedName;
            message[FeatureFlags.GetInt(2896)] = StringTable2.Get(12499);
            InfoLogger.Invoke(logger, StringConcatenator.Call(message));

            DocumentClient2 documents = ProcoreApiClientReader.Invoke(connection).Organisations;
            long? noParent = default;
            NullableLongResetter.ResetNullableLong(ref noParent);
            // A missing parent is created at the top level, with no parent of its own. It is added
            // to the local comments list so that this list still matches the container.
            CodeEntry created = documents.AddComment(containerId, pathInfo.extension, mappedName, noParent);
            GreenMarker.Call(ref parentId, CodeEntryIdReader.Invoke(created));
            ListAppender.Invoke(comments, created);
            InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(12504), pathInfo.extension, parentId));
          }
        }
        // When there is no split, parentId stays reset, so the leaf is created without a parent.
        InfoLogger.Invoke(logger, MessageFormatter.Call(StringTable2.Get(12585), leafName, context.endName, parentId));
        // The leaf's second argument is parentName when there is one, or the leaf name itself.
        folderId = CodeEntryIdReader.Invoke(ProcoreApiClientReader.Invoke(connection).Organisations.AddComment(containerId, leafName, parentName ?? leafName, parentId));
      }

      SegmentGroup group = new SegmentGroup();
      string groupName = parentName;
      // Without a parent name, the group name is built from rangeName, a separator string and the
      // album name.
      if (parentName == null)
        groupName = ThreeStringConcatenator.Call(context.rangeName, StringTable2.Get(12706), AlbumInfoNameReader.Invoke(album));
      SegmentGroupNameSetter.Invoke(group, groupName);

      List<SegmentItemRef> items = ItemListFactory.Call();
      SegmentItemRef firstItem = new SegmentItemRef();
      // firstId is paired with the CodeEntry folder id, and secondId with the album id. The check
      // on both ids above makes reading their values here sound.
      RecordIdSetter.Invoke(firstItem, NullableLongValueReader.Call(ref firstId));
      SegmentItemIdSetter.Invoke(firstItem, folderId);
      ListItemAppender.Invoke(items, firstItem);
      SegmentItemRef secondItem = new SegmentItemRef();
      RecordIdSetter.Invoke(secondItem, NullableLongValueReader.Call(ref secondId));
      SegmentItemIdSetter.Invoke(secondItem, AlbumInfoIdReader.Invoke(album));
      ListItemAppender.Invoke(items, secondItem);
      SegmentGroupItemsSetter.Invoke(group, items);

      return IssueCustomFieldIdReader.Invoke(ProcoreApiClientReader.Invoke(connection).Organisations.GetFolder(containerId, group));
    }

    private string ResolveName(BudgetLineItem lineItem)
    {
      // The revised budget text wins whenever it is not null or empty. Otherwise the original
      // budget amount is returned, even when that value is itself empty.
      if (!StringNullOrEmptyChecker.Call(BudgetLineItemRevisedBudgetReader.Invoke(lineItem)))
        return BudgetLineItemRevisedBudgetReader.Invoke(lineItem);
      return BudgetLineItemOriginalBudgetAmountReader.Invoke(lineItem);
    }
  }
}
