/*
 * Turns submittal records into text rows and maps free-text responses and status names onto enum
 * values and ids. FormatRecordRow builds a heading from the title and encoded number. It then
 * either joins that heading with the revision label, type and status into one row, or passes the
 * pieces to JoinResponsePath for the detailed form. ParseSubmittalResponse matches a trimmed
 * response against fixed table strings and returns the serialized enum name through
 * GetEnumMemberValue. GetOrCreateItemId picks a key from a supplied list, and FetchFirstItemId
 * asks the remote endpoint for statuses and returns the id of the one named.
 */
namespace App {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    public sealed partial class ApiClient5 : ApiClientBase4 {
        /// <summary>
        /// Because detailed is nullable, GetValueOrDefault treats null like false, so only an
        /// explicit true selects the detailed form.
        /// </summary>
        private string FormatRecordRow(Submittal submittal, bool? detailed = false, string separator = " ")
        {
            var title = submittal?.Title?.Replace(StringTable2.Get(23353), "");
            // When Number is blank, link becomes a fixed table string instead of an encoded
            // number.
            var link = !string.IsNullOrWhiteSpace(submittal.Number)
                ? HttpHelpers.UrlEncode(submittal.Number, FeatureFlags.Get(65436) != 0)
                : StringTable2.Get(247519);
            // The compact branch uses heading, but the detailed branch is given link and
            // displayName separately.
            var heading = title + separator + link;
            var displayName = BuildDisplayName(submittal);
            var typeName = HttpHelpers.UrlEncode(submittal?.Type?.Name ?? "");
            var statusName = HttpHelpers.UrlEncode(submittal?.Status?.Name ?? "");

            // In the compact form, a null Type or Status leaves an empty slot. With separator " ",
            // this puts two separators side by side.
            if (!detailed.GetValueOrDefault())
            {
                return heading + separator + displayName + separator + typeName + separator + statusName + StringTable2.Get(57932);
            }

            return JoinResponsePath(submittal, link, displayName);
        }

        /// <summary>
        /// Returns an empty string, not null, for a missing submittal or Revision, so callers only
        /// need a blank test. Otherwise the revision gets a fixed label in front of it.
        /// </summary>
        private static string BuildDisplayName(Submittal submittal)
        {
            if (submittal == null || submittal.Revision == null)
            {
                return String.Empty;
            }
            return StringTable2.Get(244442) + submittal?.Revision;
        }

        private static string JoinResponsePath(Submittal submittal, string link, string displayName)
        {
            // suffix stays empty when displayName is blank or equals one specific table string, so
            // the number is then encoded without a revision part.
            var suffix = String.IsNullOrWhiteSpace(displayName) || displayName == StringTable2.Get(244431) ? 
                string.Empty : 
                StringTable2.Get(12706) + displayName;

            // The test compares "Number is blank" with a flag. When the flag is zero, a non-blank
            // Number takes this branch; when it is non-zero, the test is inverted.
            if (string.IsNullOrWhiteSpace(submittal?.Number) == (FeatureFlags.Get(65476) != 0))
            {
                return HttpHelpers.UrlEncode(submittal.Number + suffix, FeatureFlags.Get(65480) != 0) + StringTable2.Get(18714);
            }
            // Otherwise the title and the link from FormatRecordRow are joined by the same table
            // string that starts suffix.
            return submittal.Title + StringTable2.Get(12706) + link;
        }

        public static string ParseSubmittalResponse(string response)
        {
            // response must not be null because Trim is called on it. Comparisons after trimming
            // are exact and case-sensitive.
            var trimmed = response.Trim();

            // Four different strings all map to Approved.
            if (trimmed == StringTable2.Get(17790)
                || trimmed == StringTable2.Get(39871)
                || trimmed == StringTable2.Get(247536)
                || trimmed == StringTable2.Get(247575))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.Approved);

            if (trimmed == StringTable2.Get(100876))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.ApprovedAsNoted);

            if (trimmed == StringTable2.Get(77802))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.ReviseAndResubmit);

            if (trimmed == StringTable2.Get(247628))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.Rejected);

            if (trimmed == StringTable2.Get(77841))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.ForRecordOnly);

            if (trimmed == StringTable2.Get(9845))
                return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.NoExceptionsTaken);

            // Anything unmatched, including an empty or whitespace-only response, yields Other.
            return GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered.Other);
        }

        public long GetOrCreateItemId(string name, List<CustomField2> fields)
        {
            var trimmedName = name.Trim();
            // The fallback is built before the name search, so IsValidFile runs even when a match
            // exists. If no field passes it, a new CustomField2 takes its Key from a flag value.
            var fallback = fields.FirstOrDefault(DelegateCache.Instance.IsValidFile) ?? new CustomField2 { Value = StringTable2.Get(99613), Key = FeatureFlags.Get(65552) };
            // The first field whose Value equals the trimmed name wins, and fields is never added
            // to.
            var match = fields
                .FirstOrDefault(field => field.Value == trimmedName) ?? fallback;

            return match.Key;
        }

        public long FetchFirstItemId(string name)
        {
            var trimmedName = name.Trim();
            var url = string.Format(ApiConstants.FilterEndpoints.FilterPathUrl, Endpoints.id);
            // The client is bound to Endpoints.id, and the request expects a list of statuses. A
            // null list is handled like a list with no match.
            var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65556) != 0, null);
            var statuses = serializer.SendRequest<List<SubmittalStatus>>(client, StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
            // When no status matches, an InvalidOperationException names the missing status.
            var status = statuses?.FirstOrDefault(item => item.Name == trimmedName);
            if (status == null)
            {
                throw new InvalidOperationException("No submittal status named '" + trimmedName + "' was found.");
            }

            // Only the first status with an exactly equal name is used, and later duplicates are
            // ignored.
            return status.Id;
        }

        internal static string GetEnumMemberValue(ProcoreEnums.ProcoreSubmittalResponseConsidered value)
        {
            // The enum field is looked up by its identifier so that its EnumMember attribute can
            // be read.
            var member = typeof(ProcoreEnums.ProcoreSubmittalResponseConsidered)
                .GetMember(value.ToString())
                .FirstOrDefault();
            var enumMemberAttribute = member?.GetCustomAttribute<EnumMemberAttribute>();

            // If the attribute or its Value is missing, the identifier from ToString is returned,
            // so the result is never null.
            return enumMemberAttribute?.Value ?? value.ToString();
        }

        [Serializable]
        internal sealed partial class DelegateCache
        {
            public static Func<CustomField2, long> ItemIdSelector;
            public static Func<long, string> IdToTextSelector;
            public static Func<MetadataEntry, string> FieldKeySelector;
            public static Func<IGrouping<string, MetadataEntry>, string> GroupKeySelector;
            public static Func<MetadataEntry, string> FieldTextSelector;
            public static Func<IGrouping<string, MetadataEntry>, List<string>> GroupValuesSelector;
            public static Func<CustomField2, bool> ItemPredicate;
            public static Func<CustomField2, long> ItemIdSelectorAlt;
            public static Func<long, string> IdToNameSelector;
            public static Func<CustomField2, long> ItemSortIdSelector;
            public static Func<CustomField2, string> ItemTextSelector;
            public static Func<string, string> TrimTextSelector;
            public static Func<long, string> IdToLabelSelector;
            public static Func<Submittal, long> SubmittalIdSelector;
            public static Func<IGrouping<long, Submittal>, Submittal> SubmittalGroupSelector;
            public static Func<Submittal, int> SubmittalNumberSelector;
            public static Func<Approver2, IEnumerable<Attachment2>> ChildRowsSelector;
            public static Func<Attachment2, Attachment2> RowSelector;
            public static Func<Attachment2, string> RowTextSelector;
            public static Func<Attachment2, DateTime> CreatedDateSelector;
            public static Func<IGrouping<string, Attachment2>, Attachment2> GroupRowSelector;
            public static Func<char, bool> CharPredicate;
            public static Func<FolderItem, bool> EntryPredicate;
            public static Func<Approver2, IEnumerable<Attachment2>> ChildRowsSelectorAlt;
            public static Func<Attachment2, Attachment2> RowSelectorAlt;
            public static Func<Attachment2, string> RowTextSelectorAlt;
            public static Func<Attachment2, DateTime> ModifiedDateSelector;
            public static Func<IGrouping<string, Attachment2>, Attachment2> GroupRowSelectorAlt;
            public static Func<char, bool> CharPredicateAlt;
            public static Func<string, bool> TextPredicate;
            public static Func<CustomField2, bool> CachedItemPredicate;
            /// <summary>
            /// Instance is the shared object whose methods back these selectors; GetOrCreateItemId
            /// calls IsValidFile through it.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            internal long SelectItemId(CustomField2 field)
            {
                return field.Key;
            }

            internal string FormatIdQuery(long id)
            {
                // The id is inserted into a format string taken from the table.
                return string.Format(StringTable2.Get(334487), id);
            }

            internal string NormalizeFieldText(MetadataEntry entry)
            {
                // A null Value becomes an empty string before LowerCaser.Normalize, so the
                // normalizer never gets null.
                var text = entry.Value ?? string.Empty;
                return LowerCaser.Normalize(text);
            }

            internal string GetGroupText(IGrouping<string, MetadataEntry> group)
            {
                // Returns the grouping key unchanged, with no normalization.
                return group.Key;
            }
        }
    }
}
