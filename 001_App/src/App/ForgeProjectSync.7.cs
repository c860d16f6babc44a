/*
 * Builds JSON strings for an issue: a full issue body, a status-only body in two shapes, and an
 * update body. Each method fills a string-keyed dictionary from the issue through accessor
 * delegates, takes its keys from StringTable2, and serializes the result with
 * JsonHelper.ToStringOrEmpty. The full and update builders share the same custom-attribute step,
 * which writes DefaultPath.Value back into any attribute whose value is null or empty, so building
 * a payload changes the issue itself. The full body writes ObjectHolder.Value for empty optional
 * fields, while the update body leaves those keys out.
 */
namespace App {
    internal sealed partial class ForgeProjectSync : ForgeClientBase {
        /// <summary>
        /// Collects one dictionary per custom attribute, then writes every issue field under a
        /// fixed key. Empty optional fields still get their key, with ObjectHolder.Value as the
        /// value.
        /// </summary>
        private static string BuildIssuePayload(Issue2 issue, bool includeAll) {
            // The array is sized from the item count, so each slot the loop visits has a matching
            // index. When the issue has no item collection, an empty array is serialized instead.
            var customAttributes = ItemsAccessor.Invoke(issue) != null
                ? DictionaryArrayFactory.CreateDictionaryArray(CountReader.Invoke(ItemsAccessor.Invoke(issue))) : System.Array.Empty<System.Collections.Generic.Dictionary<string, object>>();
            if (ItemsAccessor.Invoke(issue) != null)
                for (var index = FeatureFlags.Get(70864); index < CountReader.Invoke(ItemsAccessor.Invoke(issue)); index += FeatureFlags.Get(70868)) {
                    var attribute = IndexedItemSelector.Invoke(ItemsAccessor.Invoke(issue), index);
                    customAttributes[index] = DictionaryFactory.Call();
                    DictionaryWriter.Invoke(customAttributes[index], StringTable2.Get(111219), CustomAttribute2IdReader.Invoke(attribute));
                    // This assignment is made on the issue's own attribute, not on a copy. Later
                    // readers of the issue see DefaultPath.Value in place of the empty value.
                    if (StringNullOrEmptyChecker.Call(CustomAttribute2ValueReader.Invoke(attribute)))
                        CustomAttribute2ValueAssigner.Invoke(attribute, DefaultPath.Value);
                    DictionaryWriter.Invoke(customAttributes[index], StringTable2.Get(96867), CustomAttribute2ValueReader.Invoke(attribute));
                }
            var payload = DictionaryFactory.Call();
            DictionaryWriter.Invoke(payload, StringTable2.Get(6474), Issue2TitleReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(6485), Issue2DescriptionReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(262182), LocationDescriptionReader.Invoke(issue));
            var dueDate = default(System.DateTime);
            // Three cases give this value. An empty due date and a due date that fails to parse
            // both give ObjectHolder.Value. Only text that parses through ParseDateValue and
            // DateTextParser is reformatted with the StringTable2 pattern.
            DictionaryWriter.Invoke(payload, StringTable2.Get(258492), StringNullOrEmptyChecker.Call(Issue2DueDateReader.Invoke(issue))
                ? ObjectHolder.Value
                : (DateTextParser.Call(ParseDateValue(Issue2DueDateReader.Invoke(issue)), ref dueDate) ? DateTimeFormatter.Call(ref dueDate, StringTable2.Get(15532)) : ObjectHolder.Value));
            DictionaryWriter.Invoke(payload, StringTable2.Get(6508), IssueStatusReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(258589), StringNullOrEmptyChecker.Call(Issue2AssignedToReader.Invoke(issue))
                ? ObjectHolder.Value
                : Issue2AssignedToReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(262213), StringNullOrEmptyChecker.Call(Issue2AssignedToTypeReader.Invoke(issue))
                ? ObjectHolder.Value
                : Issue2AssignedToTypeReader.Invoke(issue));
            // Unlike the neighbouring fields, owner is written as read, with no empty check.
            DictionaryWriter.Invoke(payload, StringTable2.Get(270626), Issue2OwnerReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(258631), StringNullOrEmptyChecker.Call(Issue2RootCauseIdReader.Invoke(issue))
                ? ObjectHolder.Value
                : Issue2RootCauseIdReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(258610), StringNullOrEmptyChecker.Call(Issue2LbsLocationReader.Invoke(issue))
                ? ObjectHolder.Value
                : Issue2LbsLocationReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(258545), StringNullOrEmptyChecker.Call(OptionReader.Invoke(issue))
                ? ObjectHolder.Value
                : OptionReader.Invoke(issue));
            // The custom attributes go in last, under a key the update body does not use.
            DictionaryWriter.Invoke(payload, StringTable2.Get(270637), customAttributes);
            return JsonHelper.ToStringOrEmpty(payload);
        }

        /// <summary>
        /// Nests the status two levels deep: an outer key holds a data dictionary with the issue id
        /// and a fixed entry, and that dictionary holds an attributes dictionary with the status.
        /// </summary>
        private static string BuildStatusRequest(Issue2 issue) {
            var payload = DictionaryFactory.Call();
            var dataKey = StringTable2.Get(128645);
            var data = DictionaryFactory.Call();
            DictionaryWriter.Invoke(data, StringTable2.Get(111219), Issue2IdReader.Invoke(issue));
            DictionaryWriter.Invoke(data, StringTable2.Get(6815), StringTable2.Get(270672));
            var attributesKey = StringTable2.Get(267928);
            var attributes = DictionaryFactory.Call();
            DictionaryWriter.Invoke(attributes, StringTable2.Get(6508), IssueStatusReader.Invoke(issue));
            // The attributes dictionary is attached to data, and data to the payload, so the
            // serialized tree holds all three levels.
            DictionaryWriter.Invoke(data, attributesKey, attributes);
            DictionaryWriter.Invoke(payload, dataKey, data);
            return JsonHelper.ToStringOrEmpty(payload);
        }

        /// <summary>
        /// Flat form of the status body: a single status entry at the top level, with no id or
        /// nesting.
        /// </summary>
        private static string BuildStatusPayload(Issue2 issue) {
            var payload = DictionaryFactory.Call();
            DictionaryWriter.Invoke(payload, StringTable2.Get(6508), IssueStatusReader.Invoke(issue));
            return JsonHelper.ToStringOrEmpty(payload);
        }

        /// <summary>
        /// Same custom-attribute step as the full body, but the id goes under a different key and
        /// the array under another. Optional fields are left out when empty, and owner is never
        /// sent.
        /// </summary>
        private string BuildIssueUpdatePayload(Issue2 issue, bool includeAll) {
            var customAttributes = ItemsAccessor.Invoke(issue) != null
                ? DictionaryArrayFactory.CreateDictionaryArray(CountReader.Invoke(ItemsAccessor.Invoke(issue))) : System.Array.Empty<System.Collections.Generic.Dictionary<string, object>>();
            if (ItemsAccessor.Invoke(issue) != null)
                for (var index = FeatureFlags.Get(70872); index < CountReader.Invoke(ItemsAccessor.Invoke(issue)); index += FeatureFlags.Get(70876)) {
                    var attribute = IndexedItemSelector.Invoke(ItemsAccessor.Invoke(issue), index);
                    customAttributes[index] = DictionaryFactory.Call();
                    DictionaryWriter.Invoke(customAttributes[index], StringTable2.Get(270701), CustomAttribute2IdReader.Invoke(attribute));
                    if (StringNullOrEmptyChecker.Call(CustomAttribute2ValueReader.Invoke(attribute)))
                        CustomAttribute2ValueAssigner.Invoke(attribute, DefaultPath.Value);
                    DictionaryWriter.Invoke(customAttributes[index], StringTable2.Get(96867), CustomAttribute2ValueReader.Invoke(attribute));
                }
            var payload = DictionaryFactory.Call();
            DictionaryWriter.Invoke(payload, StringTable2.Get(6474), Issue2TitleReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(6485), Issue2DescriptionReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(262182), LocationDescriptionReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(6508), IssueStatusReader.Invoke(issue));
            // In this method, option is written even when empty. The full body checks it first.
            DictionaryWriter.Invoke(payload, StringTable2.Get(258545), OptionReader.Invoke(issue));
            DictionaryWriter.Invoke(payload, StringTable2.Get(262310), customAttributes);
            // updates is the same dictionary as payload, so the conditional writes below add to
            // the body already built.
            var updates = payload;
            var dueDate = default(System.DateTime);
            if (!StringNullOrEmptyChecker.Call(Issue2DueDateReader.Invoke(issue))) {
                // A due date that fails to parse is left out of the update body.
                if (DateTextParser.Call(ParseDateValue(Issue2DueDateReader.Invoke(issue)), ref dueDate))
                    DictionaryWriter.Invoke(updates, StringTable2.Get(258492), DateTimeFormatter.Call(ref dueDate, StringTable2.Get(15532)));
            }
            // Assigned-to type is gated on assigned-to alone. For example, an assignee "x" with an
            // empty type sends both keys, the type as empty.
            if (!StringNullOrEmptyChecker.Call(Issue2AssignedToReader.Invoke(issue))) {
                DictionaryWriter.Invoke(updates, StringTable2.Get(258589), Issue2AssignedToReader.Invoke(issue));
                DictionaryWriter.Invoke(updates, StringTable2.Get(262213), Issue2AssignedToTypeReader.Invoke(issue));
            }
            // Root cause and location keys appear only when they have a value, so a missing key
            // leaves whatever the receiver already holds.
            if (!StringNullOrEmptyChecker.Call(Issue2RootCauseIdReader.Invoke(issue)))
                   DictionaryWriter.Invoke(updates, StringTable2.Get(258631), Issue2RootCauseIdReader.Invoke(issue));
            if (!StringNullOrEmptyChecker.Call(Issue2LbsLocationReader.Invoke(issue)))
                   DictionaryWriter.Invoke(updates, StringTable2.Get(258610), Issue2LbsLocationReader.Invoke(issue));
            return JsonHelper.ToStringOrEmpty(updates);
        }
    }
}
