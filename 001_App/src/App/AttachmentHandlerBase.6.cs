/*
 * Forwards integration-source calls one to one to the DocumentClient3 held in Connection and
 * returns its results unchanged. It also holds private helpers that turn cached and submittal
 * items into FileEntry4 records and shorten over-long file names. Each shortener returns a name
 * within its limit as it is. Past the limit, it rebuilds the name from a leading slice of the base
 * name, a separator, a slice of the base name's hash-code text and the original extension. The
 * helpers share no state, and only ExtractSegment also writes to Log.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Each public member here only delegates to SyncStore, so null handling, empty results and
        /// errors are whatever DocumentClient3 produces.
        /// </summary>
        public List<CompanyInfo> GetItemsByKey(string containerId)
        {
            return SyncStore.ListVersions(containerId);
        }

        public List<CompanyInfo> GetItemsByRange(string containerId, string key)
        {
            return SyncStore.ListVersionsByKey(containerId, key);
        }

        public List<Contact> GetHandles(string key)
        {
            return SyncStore.ListItems(key);
        }

        public CompanyInfo GetItem(object id)
        {
            return SyncStore.ParseObject(id);
        }

        public MemberInfo2 WrapResult(string key, Contact contact)
        {
            // The explicit cast throws if GetValue returns an object of another type.
            return (MemberInfo2)SyncStore.GetValue(key, contact);
        }

        public void StoreHandle(string containerId, Contact contact)
        {
            SyncStore.SaveItems(containerId, contact);
        }

        public bool CheckEntry(string key, string first, string second)
        {
            return SyncStore.TryUpdate(key, first, second);
        }

        public List<HubUserInfo> GetInfos(string containerId)
        {
            return SyncStore.ListTags(containerId);
        }

        /// <summary>
        /// The BIM 360 client the pass-through members above call.
        /// </summary>
        private DocumentClient3 SyncStore => Connection;

        #region private methods

        /// <summary>
        ///     Shorten an over-long name and log the result.
        /// </summary>
        private string ExtractSegment(string messageVal)
        {
            // Null and empty names come back as they are, before any length check or logging.
            if (string.IsNullOrEmpty(messageVal))
            {
                return messageVal;
            }

            var messageLength = messageVal.Length;

            // Names at or below the limit pass through unchanged and are not logged.
            if (messageLength <= ConstantTable.Get(13848))
            {
                return messageVal;
            }

            // Log is read into a local and checked for null, so a handler without a logger still
            // shortens names; the warning carries the original length and a leading slice of the
            // name.
            var log = Log;
            if (log != null)
            {
                log.Warn(string.Format(StringTable.Get(73540), messageLength, messageVal.Substring(ConstantTable.Get(13852), Math.Min(messageLength, ConstantTable.Get(13856)))));
            }

            var extension = Path.GetExtension(messageVal);
            var baseName = Path.GetFileNameWithoutExtension(messageVal);
            // The hash of the whole base name is appended so two long names that share their
            // leading characters usually still end differently.
            var hashCode = baseName.GetHashCode();
            var hashText = hashCode.ToString(StringTable.Get(73657)).Substring(ConstantTable.Get(13860), ConstantTable.Get(13864));
            // The kept prefix is the limit minus the extension, the hash text and extra room,
            // floored by Math.Max so a long extension still leaves some base name; Math.Min below
            // stops Substring from running past a short base name.
            var keepLength = Math.Max(ConstantTable.Get(13868), ConstantTable.Get(13872) - extension.Length - hashText.Length - ConstantTable.Get(13876));
            var eventMessage = string.Concat(baseName.Substring(ConstantTable.Get(13880), Math.Min(keepLength, baseName.Length)), StringTable.Get(9379), hashText, extension);

            // The info line records the length before and after shortening and the resulting name.
            log = Log;
            if (log != null)
            {
                log.Info(string.Format(StringTable.Get(73660), messageLength, eventMessage.Length, eventMessage));
            }

            return eventMessage;
        }

        /// <summary>
        ///     Build a file entry from a cached item.
        /// </summary>
        private static FileEntry4 BuildRecord(object owner, CachedItem item)
        {
            // FileSize is a fixed table value rather than anything read from the item, and a null
            // LastModifiedTime falls back to CreateTime.
            return new FileEntry4
            {
                FileName = TruncateText(item.DisplayName),
                Source = owner,
                LastModified = item.LastModifiedTime ?? item.CreateTime,
                SourceFileId = item.Id,
                FileSize = ConstantTable.Get(13940)
            };
        }

        /// <summary>
        ///     Build a file entry from a submittal item.
        /// </summary>
        private static FileEntry4 BuildNullableRecord(object owner, SubmittalItem item)
        {
            // A null LastModifiedTime falls back to CreateTime, the same rule as for cached items.
            var modified = item.LastModifiedTime;
            // The name goes through TruncateText, so a null or empty display name is kept as it
            // is.
            return new FileEntry4
            {
                FileName = TruncateText(item.DisplayName),
                Source = owner,
                LastModified = modified.HasValue ? modified.GetValueOrDefault() : item.CreateTime,
                SourceFileId = item.Id,
                FileSize = ConstantTable.Get(13944)
            };
        }

        /// <summary>
        ///     Shorten an over-long name.
        /// </summary>
        private static string TruncateText(string fileName)
        {
            // Same rebuild as ExtractSegment but without logging, with its limits read from
            // separate table entries.
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }

            if (fileName.Length <= ConstantTable.Get(13948))
            {
                return fileName;
            }

            var extension = Path.GetExtension(fileName);
            var baseName = Path.GetFileNameWithoutExtension(fileName);
            var hashCode = baseName.GetHashCode();
            var hashText = hashCode.ToString(StringTable.Get(73657)).Substring(ConstantTable.Get(13952), ConstantTable.Get(13956));
            var keepLength = Math.Max(ConstantTable.Get(13960), ConstantTable.Get(13964) - extension.Length - hashText.Length - ConstantTable.Get(13968));
            // A base name shorter than keepLength is kept whole, followed by the separator, the
            // hash slice and the extension; a longer one is cut to keepLength first.
            return string.Concat(baseName.Substring(ConstantTable.Get(13972), Math.Min(keepLength, baseName.Length)), StringTable.Get(9379), hashText, extension);
        }

        /// <summary>
        ///     Shorten a name so that it fits together with the given tail.
        /// </summary>
        private static string ShortenWithTail(string fileName, string tail)
        {
            // A null tail counts as a fixed table length instead of throwing.
            var tailLength = tail != null ? tail.Length : ConstantTable.Get(13976);
            // The budget for the name shrinks as the tail grows, and Math.Max floors it so a very
            // long tail still leaves room for some of the name.
            var budget = Math.Max(ConstantTable.Get(13980), ConstantTable.Get(13984) - tailLength - ConstantTable.Get(13988));

            // Both checks must pass to keep the name: it fits the budget, and name plus tail plus
            // extra room fits an overall limit. A null fileName throws here on Length.
            if (fileName.Length <= budget && tailLength + fileName.Length + ConstantTable.Get(13992) <= ConstantTable.Get(13996))
            {
                return fileName;
            }

            var extension = Path.GetExtension(fileName);
            var baseName = Path.GetFileNameWithoutExtension(fileName);
            var hashCode = baseName.GetHashCode();
            var hashText = hashCode.ToString(StringTable.Get(73657)).Substring(ConstantTable.Get(14000), ConstantTable.Get(14004));
            // Unlike TruncateText, the prefix length comes from the tail-dependent budget rather
            // than a fixed limit.
            var keepLength = Math.Max(ConstantTable.Get(14008), budget - extension.Length - hashText.Length - ConstantTable.Get(14012));
            return string.Concat(baseName.Substring(ConstantTable.Get(14016), Math.Min(keepLength, baseName.Length)), StringTable.Get(9379), hashText, extension);
        }

        /// <summary>
        ///     Shorten a name to a fixed length.
        /// </summary>
        private static string ShortenSimple(string fileName)
        {
            // There is no null or empty check, so a null name throws on Length.
            if (fileName.Length <= ConstantTable.Get(14020))
            {
                return fileName;
            }

            var extension = Path.GetExtension(fileName);
            var baseName = Path.GetFileNameWithoutExtension(fileName);
            var hashCode = baseName.GetHashCode();
            var hashText = hashCode.ToString(StringTable.Get(73657)).Substring(ConstantTable.Get(14024), ConstantTable.Get(14028));
            // The prefix is a fixed table length capped by the base name's length, with no
            // allowance for the extension, so the final length varies with the extension.
            return string.Concat(baseName.Substring(ConstantTable.Get(14032), Math.Min(ConstantTable.Get(14036), baseName.Length)), StringTable.Get(9379), hashText, extension);
        }
        #endregion
    }
}
