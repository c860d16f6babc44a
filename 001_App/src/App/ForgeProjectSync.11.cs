/*
 * Decides whether a stored issue still matches an incoming one, and fetches the file records
 * linked to a project. CheckFileEligibility compares the two issues field by field. Before
 * comparing, it rewrites the target's assignee through the project's user list. It then logs, and
 * returns flags read from ConstantTable, so their meaning comes from that table. GetRelatedItems
 * picks by platform between a direct server request and FetchAllItems. RequestItemsFromServer
 * builds a URL, reads the response and accepts either a bare JSON array or an object that wraps
 * one under one of several keys. It then turns each file entry into a StoredFile2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;
using ToolLogger = WelvaVia.Logging.Logger;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Each return value, the starting value of every flag and the value given to
        /// hasStatusChange come from ConstantTable entries. Callers must read them against those
        /// entries, not as fixed true or false.
        /// </summary>
        private bool CheckFileEligibility(Issue2 source, Issue2 target, ProjectPlatform platform, ForgeImportData importData, out bool hasStatusChange)
        {
            // Expected holds the same target object, so the assignee rewrite below changes the
            // caller's target, not a copy.
            var context = new FileContext
            {
                Expected = target
            };
            // Date parsing
            DateTime.TryParse(context.Expected.UpdatedAt, out var targetDate);
            // A failed TryParse leaves DateTime.MinValue, so two unparseable dates end up equal in
            // the comparison below. Only the source value goes through ParseDateValue first.
            DateTime.TryParse(ParseDateValue(source.UpdatedAt), out var sourceDate);
            bool eligible = ConstantTable.Get(71180) != 0;
            hasStatusChange = ConstantTable.Get(71184) != 0;
            if (!string.IsNullOrEmpty(context.Expected.AssignedTo))
            {
                // The query is lazy, so Count() and FirstOrDefault() each run MatchesPair over
                // ProjectUsers again. When no user matches, the target assignee is set to null
                // rather than left as it was.
                var matches = importData.ProjectUsers.Where(context.MatchesPair);
                context.Expected.AssignedTo =
                    matches.Count() != 0 ? matches.FirstOrDefault().Key : null;
            }
            if (IsEqualOrBothEmpty(source.Title, context.Expected.Title))
            {
                if (IsEqualOrBothEmpty(source.Status, context.Expected.Status))
                {
                    if (IsEqualOrBothEmpty(source.Description, context.Expected.Description))
                    {
                        if (IsEqualOrBothEmpty(source.DueDate, context.Expected.DueDate))
                        {
                            // Both dates are formatted with the same format string, so only the
                            // parts that format keeps can make them differ.
                            if (string.Equals(sourceDate.ToString(StringTable.Get(272324)), targetDate.ToString(StringTable.Get(272324))))
                            {
                                if (IsEqualOrBothEmpty(source.LocationDescription, context.Expected.LocationDescription))
                                {
                                    if (IsEqualOrBothEmpty(source.RootCauseId, context.Expected.RootCauseId))
                                    {
                                        if (IsEqualOrBothEmpty(source.IssueTypeId, context.Expected.IssueTypeId))
                                        {
                                            if (IsEqualOrBothEmpty(source.AssignedTo, context.Expected.AssignedTo))
                                            {
                                                // For the platform value named by this table entry,
                                                // Answer and AnsweredBy are not compared at all.
                                                if ((int)platform == ConstantTable.Get(71188)
                                                    || (IsEqualOrBothEmpty(source.Answer, context.Expected.Answer)
                                                        && IsEqualOrBothEmpty(source.AnsweredBy, context.Expected.AnsweredBy)))
                                                {
                                                    bool attributesMatch = ConstantTable.Get(71192) != 0;
                                                    // Only target attributes are walked, so an attribute
                                                    // present only on the source cannot change the
                                                    // result. The loop has no break, so a later match
                                                    // never resets an earlier mismatch.
                                                    foreach (var attribute in context.Expected.CustomAttributes)
                                                    {
                                                        var filter = new EqualityFilter
                                                        {
                                                            Reference = attribute
                                                        };
                                                        var sourceAttribute = source.CustomAttributes.FirstOrDefault(filter.MatchesReference);
                                                        // A target attribute counts as a mismatch if the
                                                        // source has no attribute matched by
                                                        // MatchesReference, or if the values differ.
                                                        if (sourceAttribute == null || !IsEqualOrBothEmpty(filter.Reference.Value, sourceAttribute.Value))
                                                            attributesMatch = ConstantTable.Get(71196) != 0;
                                                    }
                                                    eligible = attributesMatch;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A mismatch on any field logs at info level and returns before the platform status
            // checks run.
            if (!eligible)
            {
                ToolLogger logger = ForgeConnectionData.Logger;
                if (logger == null) { }
                else
                    logger.Info(StringTable.Get(272345));
                return ConstantTable.Get(71200) != 0;
            }
            // For the default platform, identical statuses equal to either of the two table
            // strings are logged as an error and end the method early.
            if (platform == default(ProjectPlatform))
            {
                var targetStatus = context.Expected?.Status;
                if ((string.Equals(targetStatus, StringTable.Get(6682)) && string.Equals(source.Status, StringTable.Get(6682)))
                    || (string.Equals(targetStatus, StringTable.Get(9845)) && string.Equals(source.Status, StringTable.Get(9845))))
                {
                    ToolLogger logger = ForgeConnectionData.Logger;
                    if (logger == null) { }
                    else
                        logger.Error(string.Format(StringTable.Get(272394), source.Status));
                    return ConstantTable.Get(71204) != 0;
                }
            }
            // Exact matches have already returned above. This branch therefore only sees a source
            // status that ends with one of the two strings without being equal to it. It sets
            // hasStatusChange but does not return.
            if (platform == default(ProjectPlatform))
            {
                var targetStatus = context.Expected?.Status;
                if ((string.Equals(targetStatus, StringTable.Get(6682)) && source.Status.EndsWith(StringTable.Get(6682)))
                    || (string.Equals(targetStatus, StringTable.Get(9845)) && source.Status.EndsWith(StringTable.Get(9845))))
                {
                    ToolLogger logger = ForgeConnectionData.Logger;
                    if (logger == null) { }
                    else
                        logger.Info(StringTable.Get(272503));
                    hasStatusChange = ConstantTable.Get(71208) != 0;
                }
            }
            return ConstantTable.Get(71212) != 0;
        }
        public List<StoredFile2> GetRelatedItems(string projectUrl, string projectId,
            ProjectPlatform platform, IssueLocationLink locationLink)
        {
            // The normalized URL is used only by the server path. FetchAllItems gets the project
            // id and location link instead.
            var normalizedUrl = NormalizeValue(projectUrl);
            if ((int)platform == ConstantTable.Get(71216)) return this.RequestItemsFromServer(normalizedUrl, projectId);
            return this.FetchAllItems(projectId, locationLink);
        }
        private List<StoredFile2> RequestItemsFromServer(string baseUrl, string projectId)
        {
            var url = string.Format(StringTable.Get(272564), baseUrl, projectId);
            // Create HTTP request
            var http = ApiClient4.CreateRequest(StringTable.Get(218757), url,
            null,
            null,
            null,
            null,
            ConstantTable.Get(71220) != 0);
            // Request options come from ForgeConnectionData and must be applied before the
            // response is read below.
            HttpRequestExtensions.ApplyRequestOptions(http, ForgeConnectionData, ConstantTable.Get(71224) != 0);
            string response;
            try
            {
                // On failure the URL, project id and exception are logged when a logger exists.
                // The original exception is then rethrown to the caller.
                response = ReadResponse(http, null);
            }
            catch (Exception ex)
            {
                ToolLogger logger = ForgeConnectionData.Logger;
                if (logger == null) { }
                else
                {
                    // The message parts are joined in index order, with the array size and each
                    // slot index taken from ConstantTable.
                    string[] array = new string[ConstantTable.Get(71228)];
                    array[ConstantTable.Get(71232)] = StringTable.Get(272679);
                    array[ConstantTable.Get(71236)] = url;
                    array[ConstantTable.Get(71240)] = StringTable.Get(272764);
                    array[ConstantTable.Get(71244)] = projectId;
                    array[ConstantTable.Get(71248)] = StringTable.Get(272789);
                    array[ConstantTable.Get(71252)] = ex.ToString();
                    logger.Error(string.Concat(array));
                }
                throw;
            }
            // An empty or null response yields an empty list rather than null.
            if (string.IsNullOrEmpty(response)) return new List<StoredFile2>();
            var trimmed = response.Trim();
            List<Dictionary<string, object>> records = null;
            // The trimmed text is used only to test the prefix, and the untrimmed response is what
            // gets deserialized. A match on the prefix means the whole body is parsed as a
            // top-level list.
            if (trimmed.StartsWith(StringTable.Get(104268)))
            {
                records = JsonHelper.Deserialize<List<Dictionary<string, object>>>(response);
            }
            else
            {
                var root = JsonHelper.Deserialize<Dictionary<string, object>>(response);
                if (root != null)
                {
                    object value = null;
                    // The second key is tried only when the first key is absent. If the first key
                    // is present with a null value, the second is skipped, but the third and
                    // fourth are still tried because value is null.
                    if (!root.TryGetValue(StringTable.Get(121212), out value))
                    {
                    root.TryGetValue(StringTable.Get(262087), out value);
                    }
                    if (value == null)
                    {
                        root.TryGetValue(StringTable.Get(128645), out value);
                    }
                    if (value == null)
                    {
                        root.TryGetValue(StringTable.Get(272796), out value);
                    }
                    // Either form is serialized back to text with ToStringOrEmpty and deserialized
                    // again into a list of dictionaries.
                    if (value is ArrayList list)
                    {
                        records = JsonHelper.Deserialize<List<Dictionary<string, object>>>(JsonHelper.ToStringOrEmpty(list));
                    }
                    else if (value != null)
                    {
                        records = JsonHelper.Deserialize<List<Dictionary<string, object>>>(JsonHelper.ToStringOrEmpty(value));
                    }
                }
            }
            if (records == null)
                records = new List<Dictionary<string, object>>();
            var files = new List<StoredFile2>();
            // Entries that fail IsFileEntry are dropped, and the remaining ones keep their
            // response order.
            foreach (var entry in records.Where(DelegateCache.Instance.IsFileEntry))
            {
                string name = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(272819));
                string displayName = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(272840));
                var file = new StoredFile2
                {
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(111219))
                };
                // A null or empty name falls back to the display name, which may itself be null.
                if (!string.IsNullOrEmpty(name))
                {
                    file.Name = name;
                }
                else
                {
                    file.Name = displayName;
                }

                string location = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(163679));
                // Unlike the name, the location falls back only on null. An empty string is kept
                // as the location (Urn).
                if (location == null)
                {
                    // If both fallback keys are missing as well, Urn stays null.
                    location = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(129195))
                        ?? HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(6642));
                }
                file.Urn = location;
                files.Add(file);
            }
            return files;
        }
    }
}
