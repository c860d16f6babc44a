/*
 * Finds or builds a folder for a budget entry through the connection's Organisations client and
 * returns its id. A prefix and a group name are taken from the entry's line-item WBS field. A
 * folder matching the prefix is returned as it is. Otherwise two field ids are looked up in the
 * first folder's segment items, a comment is reused or added, and a tag is found; these are sent
 * as a new SegmentGroup through GetFolder. Most failed lookups log a warning and return a
 * FeatureFlags value instead of an id. The target's prefix, suffix and separator are filled one at
 * a time, each before the predicate that reads it.
 */
using App;
using Talnelia._360Sync.Platform.Extension;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync {
    public partial class FileSync : IIntegration {

        private long AddFileEntry(ProcoreSyncConnection connection, long projectId, BudgetSyncEntry entry) {

            var target = new FileTarget();
            BudgetLineItem lineItem = PayloadReader.Invoke(entry);
            IssueCustomField field = lineItem == null ? null : BudgetLineItemWbsCodeReader.Call(lineItem);
            // With no line item or no WBS field, the prefix falls back to DefaultPath.Value;
            // otherwise it is the field's name.
            target.prefix = field == null ? DefaultPath.Value : IssueCustomFieldNameReader.Call(field);

            // The group name tries the field's display value, then its name, then
            // FallbackNameProvider on the entry.
            string groupName = field == null ? null : IssueCustomFieldDisplayValueReader.Call(field);
            if (groupName == null) {
                groupName = field == null ? null : IssueCustomFieldNameReader.Invoke(field);
                if (groupName == null) {
                    groupName = FallbackNameProvider.Invoke(entry);
                }
            }

            // A null or empty prefix returns here without a warning and before any API call.
            if (StringNullOrEmptyChecker.Call(target.prefix)) {
                return FeatureFlags.GetValue(2764);
            }

            var folders = ProcoreApiClientReader.Invoke(connection).Organisations.ListFolders(projectId).ToList();
            // A folder matching target.HasPrefix is reused, so a prefix that already has a folder
            // creates nothing new.
            IssueCustomField existing = folders.FirstOrDefault(target.HasPrefix);
            if (existing != null) {
                return IssueCustomFieldIdReader.Invoke(existing);
            }
            // Field ids are searched only in the first folder's segment items, so this needs at
            // least one folder that has items.
            if (!folders.Any() || SegmentItemsReader.Invoke(folders.First()) == null) {
                ObjectWarningLogger.Invoke(logger, StringTable2.GetString(11450));
                return FeatureFlags.GetValue(2768);
            }

            long? titleFieldId = default(long?);
            NullableLongResetter.ResetNullableLong(ref titleFieldId);
            long? artistFieldId = default(long?);
            NullableLongResetter.ResetNullableLong(ref artistFieldId);

            List<TrackInfo>.Enumerator enumerator = TrackInfoEnumeratorSource.Invoke(SegmentItemsReader.Invoke(folders.First()));
            try {
                // An id is assigned only while NullableChecker does not accept it yet, so the
                // first matching track wins. The continue stops a track that set the title id from
                // also being tested for the artist id.
                while (ListEnumeratorStepper.Invoke(ref enumerator)) {
                    TrackInfo track = TrackInfoEnumeratorCurrentReader.Call(ref enumerator);

                    AlbumInfo tag = TrackInfoSegmentReader.Invoke(track);
                    string tagName = tag == null ? null : AlbumInfoNameReader.Invoke(tag);
                    if (FlagChecker.Call(tagName, StringTable2.GetString(11537)) && !NullableChecker.Call(ref titleFieldId)) {
                        titleFieldId = AlbumInfoIdReader.Invoke(TrackInfoSegmentReader.Invoke(track));
                        continue;
                    }

                    tag = TrackInfoSegmentReader.Invoke(track);
                    tagName = tag == null ? null : AlbumInfoNameReader.Invoke(tag);
                    if (FlagChecker.Call(tagName, StringTable2.GetString(11556)) && !NullableChecker.Call(ref artistFieldId)) {
                        artistFieldId = AlbumInfoIdReader.Invoke(TrackInfoSegmentReader.Invoke(track));
                    }
                }
            }
            finally {
                enumerator.Dispose();
            }

            // Both ids are needed later to build the group, so a missing one ends the call here.
            if (!NullableChecker.Call(ref titleFieldId) || !NullableChecker.Call(ref artistFieldId)) {
                ObjectWarningLogger.Invoke(logger, StringTable2.GetString(11585));
                return FeatureFlags.GetValue(2772);
            }

            // With no field, BatchListHolder.Batches is searched in place of the field's segment
            // items.
            List<TrackInfo> fieldTracks = field == null ? BatchListHolder.Batches : SegmentItemsReader.Call(field);
            if (fieldTracks == null || !fieldTracks.Any()) {
                ObjectWarningLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.GetString(11708), target.prefix, StringTable2.GetString(11743)));
                return FeatureFlags.GetValue(2776);
            }

            var comments = ProcoreApiClientReader.Invoke(connection).Organisations.ListComments(projectId).ToList();
            TrackInfo titleTrack = fieldTracks.FirstOrDefault(DelegateCache.Instance.IsRequestedTitle);
            TrackInfo artistTrack = fieldTracks.FirstOrDefault(DelegateCache.Instance.IsRequestedArtist);
            // The title track and the artist track are both required; each is the first track
            // accepted by its DelegateCache predicate.
            if (titleTrack == null || artistTrack == null) {
                ObjectWarningLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.GetString(11708), target.prefix, StringTable2.GetString(11788)));
                return FeatureFlags.GetValue(2780);
            }

            // The suffix must be set before target.MatchesTrack is used on the comments.
            target.suffix = TrackInfoCodeReader.Invoke(titleTrack);
            CodeEntry comment = comments.FirstOrDefault(target.MatchesTrack);
            long commentId;
            long? parentId = default(long?);
            if (comment != null) {
                commentId = CodeEntryIdReader.Invoke(comment);
            }
            else {
                // With no matching comment, one is added that uses the track code as its title and
                // the track name as its description, or the code again when the name is null.
                DocumentClient2 documents = ProcoreApiClientReader.Invoke(connection).Organisations;
                string title = target.suffix;
                string description = TrackInfoNameReader.Invoke(titleTrack) ?? target.suffix;
                NullableLongResetter.ResetNullableLong(ref parentId);
                commentId = CodeEntryIdReader.Invoke(documents.AddComment(projectId, title, description, parentId));
            }

            var tags = ProcoreApiClientReader.Invoke(connection).Organisations.ListTags(projectId).ToList();
            // The separator is set before the tags are searched with target.HasSuffix.
            target.separator = TrackInfoCodeReader.Invoke(artistTrack);
            AlbumInfo album = tags.FirstOrDefault(target.HasSuffix);
            if (album == null) {
                ObjectWarningLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.GetString(11879), target.separator, StringTable2.GetString(10441)));
                return FeatureFlags.GetValue(2784);
            }

            // The group pairs the title field id with the comment id, then the artist field id
            // with the tag id, in that order.
            var group = new SegmentGroup();
            SegmentGroupNameSetter.Invoke(group, groupName);
            List<SegmentItemRef> itemRefs = ItemListFactory.Call();

            var titleRef = new SegmentItemRef();
            RecordIdSetter.Invoke(titleRef, NullableLongValueReader.Call(ref titleFieldId));
            SegmentItemIdSetter.Invoke(titleRef, commentId);
            ListItemAppender.Invoke(itemRefs, titleRef);

            var artistRef = new SegmentItemRef();
            RecordIdSetter.Invoke(artistRef, NullableLongValueReader.Call(ref artistFieldId));
            SegmentItemIdSetter.Invoke(artistRef, AlbumInfoIdReader.Invoke(album));
            ListItemAppender.Invoke(itemRefs, artistRef);

            SegmentGroupItemsSetter.Invoke(group, itemRefs);
            // The id returned comes from the result of GetFolder, not from the group built here.
            return IssueCustomFieldIdReader.Invoke(ProcoreApiClientReader.Invoke(connection).Organisations.GetFolder(projectId, group));
        }
    }
}
