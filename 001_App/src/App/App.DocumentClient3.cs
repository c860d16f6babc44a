/*
 * Creates or updates a remote record keyed by an external id, reads query results into
 * dictionaries, queues a state write and hands downloads and authentication to helper clients.
 * Each public method builds a fresh ForgeProjectClient2 or similar client from the shared
 * ForgeConnectionData, so no client state carries over between calls. SendRequest looks for an
 * existing record first and updates it; only when none matches does it send a create request and
 * then check access on the new id. Errors inside SendRequest are caught once at the end and
 * rewrapped according to substrings of their message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Both branches return the same StringTable.Get(259704) prefix followed by the record id.
        /// Optional arguments left null or blank are treated differently on update than on create.
        /// </summary>
        public string SendRequest(string object_What, string external_Id, string label, string PickList1 = null,
                                         string Checkbox1 = null, string longTextArea1 = null, string Picklist2 = null,
                                         string currency1 = null, string time1 = null, string currency2 = null)
        {
                // The same matcher picks the existing record (Matches) and later tests the names
                // of listed objects (MatchesName).
                var matcher = new HeaderMatcher();
                matcher.ExpectedValue = external_Id;
                matcher.Suffix = label;
                try
                {
                    var c360 = new ForgeProjectClient2(ForgeConnectionData);
                    // FirstOrDefault yields null for an empty array or when nothing matches, which
                    // sends control to the create path below.
                    var record = JArray.Parse(c360.FetchContent(object_What)).ToObject<List<Dictionary<string, object>>>().FirstOrDefault(matcher.Matches);
                    if (record != null)
                    {
                        c360.CheckAccess(label, record[StringTable.Get(111219)]?.ToString() ?? string.Empty);

                        var recordId = record[StringTable.Get(111219)]?.ToString() ?? string.Empty;
                        // True when any object listed under the prefix plus this record id matches
                        // the configured name.
                        bool passedComparison = ListObjects(StringTable.Get(259704) + recordId).Any(matcher.MatchesName);

                        // Access is rechecked only when the numeric field is 0 or no listed name
                        // matched. For example, a value of 1 with a matching name skips the check.
                        // A missing key makes the dictionary indexer throw KeyNotFoundException,
                        // which the final catch rewraps.
                        if (Convert.ToInt32(record[StringTable.Get(259846)]) == 0 || !passedComparison)
                        {
                            if (!c360.CheckAccess(label, record[StringTable.Get(111219)]?.ToString() ?? string.Empty))
                            {
                                throw new Exception(StringTable.Get(260410) + external_Id + StringTable.Get(93868));
                            }
                        }

                        var existingId = record[StringTable.Get(6508)]?.ToString();
                        // A record whose field equals this fixed value is refused for update with
                        // an exception.
                        if (existingId == StringTable.Get(259869))
                        {
                            throw new Exception(StringTable.Get(259886) + external_Id + StringTable.Get(259905));
                        }

                        var checkId = record[StringTable.Get(111219)]?.ToString() ?? string.Empty;

                        // The update body always carries every key. Checkbox1 becomes an empty
                        // string when null, and the other fields fall back to ObjectHolder.Value
                        // when null, empty or whitespace. PickList1 is not part of the update.
                        var objectWhat = new Dictionary<string, object>();
                        objectWhat.Add(StringTable.Get(260141), Checkbox1 ?? "");
                        objectWhat.Add(StringTable.Get(260160), string.IsNullOrWhiteSpace(longTextArea1) ? ObjectHolder.Value : longTextArea1);
                        objectWhat.Add(StringTable.Get(260185), string.IsNullOrWhiteSpace(Picklist2) ? ObjectHolder.Value : Picklist2);
                        objectWhat.Add(StringTable.Get(260194), string.IsNullOrWhiteSpace(currency1) ? ObjectHolder.Value : currency1);
                        objectWhat.Add(StringTable.Get(260225), string.IsNullOrWhiteSpace(time1) ? ObjectHolder.Value : time1);
                        objectWhat.Add(StringTable.Get(260246), string.IsNullOrWhiteSpace(currency2) ? ObjectHolder.Value : currency2);
                        c360.PostJson(checkId, objectWhat);
                        return StringTable.Get(259704) + checkId;
                    }

                    // The create body always carries the external id and a fixed type value. Each
                    // optional field is added only when it has non-whitespace content, and
                    // PickList1 is wrapped in a ProjectKey.
                    var object360 = new Dictionary<string, object>();
                    object360.Add(StringTable.Get(6642), external_Id);
                    object360.Add(StringTable.Get(6815), StringTable.Get(260261));
                    if (!string.IsNullOrWhiteSpace(PickList1))
                    {
                        object360.Add(StringTable.Get(260304), new ProjectKey<string>(PickList1));
                    }
                    if (!string.IsNullOrWhiteSpace(Checkbox1))
                    {
                        object360.Add(StringTable.Get(260141), Checkbox1);
                    }
                    if (!string.IsNullOrWhiteSpace(longTextArea1))
                    {
                        object360.Add(StringTable.Get(260160), longTextArea1);
                    }
                    if (!string.IsNullOrWhiteSpace(Picklist2))
                    {
                        object360.Add(StringTable.Get(260185), Picklist2);
                    }
                    if (!string.IsNullOrWhiteSpace(currency1))
                    {
                        object360.Add(StringTable.Get(260194), currency1);
                    }
                    if (!string.IsNullOrWhiteSpace(time1))
                    {
                        object360.Add(StringTable.Get(260225), time1);
                    }
                    if (!string.IsNullOrWhiteSpace(currency2))
                    {
                        object360.Add(StringTable.Get(260246), currency2);
                    }

                    var body = JsonConvert.SerializeObject(object360);
                    // object_What is substituted into the URI template. The two ConstantTable
                    // values are turned into booleans by comparing them with zero.
                    var uri = string.Format(StringTable.Get(260321), object_What);
                    HttpWebRequest request = ApiClient4.CreateRequest(StringTable.Get(133338), uri, null, null, StringTable.Get(113697), body, ConstantTable.Get(69060) != 0);
                    HttpRequestExtensions.ApplyRequestOptions(request, ForgeConnectionData, ConstantTable.Get(69064) != 0);
                    var created = JsonConvert.DeserializeObject<ForgeProject>(ApiClient4.ReadResponse(ForgeConnectionData, request, body));
                    // The access check runs against the id returned by the create response. A
                    // failure throws with the created record's name.
                    if (!c360.CheckAccess(label, created.Id))
                    {
                        throw new Exception(StringTable.Get(260410) + created.Name + StringTable.Get(93868));
                    }

                    return StringTable.Get(259704) + created.Id;

                }
                catch (Exception ex)
                {
                // This catch also receives the exceptions thrown inside the try, so they too are
                // rewrapped. Checks run in order and the first matching substring wins, with the
                // generic message at the end as the fallback. The original exception is kept as
                // the inner exception.
                if (ex.Message.Contains(StringTable.Get(243692)))
                {
                    throw new Exception(StringTable.Get(259886) + external_Id + StringTable.Get(260487), ex);
                }
                if (ex.Message.Contains(StringTable.Get(72403)))
                {
                    throw new Exception(StringTable.Get(260859), ex);
                }
                if (ex.Message.Contains(StringTable.Get(261169)))
                {
                    throw new Exception(StringTable.Get(261206) + external_Id + StringTable.Get(261321), ex);
                }
                throw new Exception(StringTable.Get(230831) + external_Id + StringTable.Get(230884), ex);
                }
        }

        public void QueueStateValue(string uri, object targetData)
        {
            // The uri and data are packed into an ActionContext owned by this instance. Its Write
            // method is then run through SafeInvoke<bool>, and the boolean result is not returned
            // to the caller.
            var context = new ActionContext();
            context.Owner = this;
            context.Name = uri;
            context.Value = targetData;
            SafeInvoke<bool>(context.Write);
        }


        public Dictionary<string, string> ReadStringPairs(string object_What)
        {
            try
            {
                var query_response = new ForgeProjectClient2(ForgeConnectionData).FetchContent(object_What);

                JArray qresponseArray = JArray.Parse(query_response);

                // Keys compare case-insensitively, so "Abc" and "ABC" share one entry, and a later
                // record overwrites an earlier one.
                var Record_Type = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

                // Array elements that are not JSON objects are skipped, as are records whose key
                // field is missing or blank.
                foreach (var record in qresponseArray.OfType<JObject>())
                {
                    string record_type = record[StringTable.Get(6642)]?.ToString() ?? string.Empty;
                    if (!string.IsNullOrWhiteSpace(record_type))
                    {
                        Record_Type[record_type] = record[StringTable.Get(260141)]?.ToString() ?? "";
                    }
                }

                return Record_Type;
            }
            catch
            {
                // Any failure, including unparsable JSON, yields an empty dictionary with the same
                // comparer instead of an exception.
                return new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            }
        }

        public List<Dictionary<string, object>> ReadRecords(string query)
        {
            try
            {
                return JArray.Parse(new ForgeProjectClient2(ForgeConnectionData).FetchContentByType(query)).ToObject<List<Dictionary<string, object>>>();
            }
            catch (Exception ex)
            {
                // Only the message text is carried into the new exception; no inner exception is
                // attached.
                throw new Exception(StringTable.Get(261533) + ex.Message);
            }
        }

        public object GetValue(string object360, string Id)
        {
            // Returns whatever DownloadFile produces for the given object name and id, without
            // conversion.
            return new ForgeProjectClient2(ForgeConnectionData).DownloadFile(object360, Id);
        }

        #region Private Methods

        private AuthToken CreateSessionOptions()
        {
            // Each call builds a new authenticator from the connection data and returns its token.
            return new InteractiveAuthenticator(ForgeConnectionData).SendAuthRequest();
        }

        private List<ForgeItem> GetCookies()
        {
            return new ForgeProjectClient(ForgeConnectionData).FetchText().Items;
        }

        void ApplyFirstOptions(ForgeFolder2 row)
        {
            // ApplyFirstOptions and ApplySecondOptions differ only in the ConstantTable flag
            // passed to SetEntryPermissions.
            SetEntryPermissions(row, ConstantTable.Get(69072) != 0);
        }

        void ApplySecondOptions(ForgeFolder2 row)
        {
            SetEntryPermissions(row, ConstantTable.Get(69076) != 0);
        }

        void ApplyDefaultOptions(ForgeFolder2 row)
        {
            // The default option applies no permission flag and only refreshes the entry.
            RefreshEntry(row);
        }

        #endregion

    }
}
