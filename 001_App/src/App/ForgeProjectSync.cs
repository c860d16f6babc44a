/*
 * Wraps a group of remote calls that all follow one pattern. Each public method builds a request
 * through ApiClient4.CreateRequest, applies the options that ForgeClientSessionReader reads from
 * this instance, reads the body with ReadResponse and pulls values out of the JSON through
 * KeyLookup and DictionaryValueTryGetter. The paging methods repeat this in a loop, moving an
 * offset by a fixed step and comparing it with a total read from a nested object in each reply.
 * Each page is parsed by a typed response class and appended, and a null results value ends the
 * call with null. Results are returned as a list or as dictionaries built with selectors cached on
 * DelegateCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
namespace App
{
internal sealed partial class ForgeProjectSync : ForgeClientBase
{
/// <summary>
/// Backing field of ForgeConnectionData, whose setter is private, so subclasses can read the
/// session but cannot replace it.
/// </summary>
private ForgeSession connectionData;
public ForgeProjectSync(ForgeSession session) : base(session)
{
// Runs after the base constructor has received the same session, so SessionBinder sees an instance
// whose base part is already initialised.
SessionBinder.Invoke(this, session);
}
protected ForgeSession ForgeConnectionData
{
get
{
return connectionData;
}
private set
{
connectionData = value;
}
}
public IssueLocationLink GetAuthToken(string resourceId, string accountId)
{
IssueLocationLink result = new IssueLocationLink();
// Both identifiers are formatted into the request path, and every other optional request part is
// passed as null.
System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(268310), resourceId, accountId), null, null, null, null, FeatureFlags.Get(70280) != 0);
HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70284) != 0);
object payload = default;
// If the top-level key is absent, payload keeps its default value, and both nested lookups below
// run against that value.
bool found = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(ReadResponse(request, DefaultPath.Value)), StringTable2.Get(128645), ref payload);
// Both ids are read with the same inner key, each from a different nested object of payload, so
// the result pairs the identifiers of two sibling objects.
IssueLocationLinkIssueContainerIdSetter.Invoke(result, HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(payload, StringTable2.Get(268375)), StringTable2.Get(111219)));
LocationContainerIdSetter.Invoke(result, HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(payload, StringTable2.Get(268426)), StringTable2.Get(111219)));
return result;
}
public System.Collections.Generic.Dictionary<string, string> GetItemMap(string accountId, bool useAlternateKeys = false)
{
System.Collections.Generic.List<User2> users = User2ListFactory.Invoke();
// The start offset, the loop entry and the page step all come from FeatureFlags, so paging is
// configured there rather than here.
int offset = FeatureFlags.Get(70288);
bool hasMore = FeatureFlags.Get(70292) != 0;
System.Net.HttpWebRequest request;
string response;
object value = default;
string total = default;
while (hasMore)
{
request = ApiClient4.CreateRequest(StringTable2.Get(218757), OneValueFormatter.Invoke(StringTable2.Get(268483), accountId), OneValueFormatter.Invoke(StringTable2.Get(268552), offset), null, null, null, FeatureFlags.Get(70296) != 0);
HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70300) != 0);
response = ReadResponse(request, DefaultPath.Value);
// value is reused: first it holds the pagination object, whose JSON text is parsed again as a
// string map to read total, and later the results lookup overwrites it.
KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(268593), ref value);
// If total stays null, Convert.ToInt32 yields 0 and the loop ends after this page; a non-numeric
// total throws FormatException.
bool hasTotal = DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(value)), StringTable2.Get(268614), ref total);
// Example, if the start were 0, the step 100 and the total 250: pages at 0, 100 and 200 are
// fetched, the offset then becomes 300, the test fails and the loop stops after three requests.
offset += FeatureFlags.Get(70304);
// The offset is advanced before this test, so the loop ends once the next offset reaches the
// numeric value of the total. This differs from ListProjects, where the test runs before the
// advance.
hasMore = offset < Convert.ToInt32(total);
bool hasResults = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(121212), ref value);
// A null results value returns null at once and discards the users already gathered from earlier
// pages.
if (value == null)
{
return null;
}
UsersResponse page = new UsersResponse();
page.Load(response);
ListRangeAppender.Invoke(users, UsersResponseUsersReader.Invoke(page));
}
// ToDictionary throws ArgumentException when two users produce the same key, and it also throws on
// a null key; each selector is created once and then kept on DelegateCache.
if (useAlternateKeys)
{
return users.ToDictionary<User2, string, string>(DelegateCache.TargetNameSelector ??
(DelegateCache.TargetNameSelector = DelegateCache.Instance.GetItemName),
DelegateCache.TargetTypeSelector ??
(DelegateCache.TargetTypeSelector = DelegateCache.Instance.FormatItemLabel));
}
return users.ToDictionary<User2, string, string>(DelegateCache.TargetValueSelector ??
(DelegateCache.TargetValueSelector = DelegateCache.Instance.GetItemTitle),
DelegateCache.TargetKeySelector ??
(DelegateCache.TargetKeySelector = DelegateCache.Instance.GetItemSuffix));
}
public System.Collections.Generic.List<IssueType2> ListProjects(string projectId, string accountId, Talnelia.Bim360.Forge.ProjectPlatform platform)
{
System.Collections.Generic.List<IssueType2> issueTypes = IssueTypeListFactory.Invoke();
int offset = FeatureFlags.Get(70308);
bool hasMore = FeatureFlags.Get(70312) != 0;
string normalizedAccountId = NormalizeValue(accountId);
string url;
System.Net.HttpWebRequest request;
string response;
object value = default;
string total = default;
while (hasMore)
{
// The platform value is compared with a flag value: that platform lists by the normalized account
// id, and any other platform lists by the project id.
if ((int)platform == FeatureFlags.Get(70316))
{
url = OneValueFormatter.Invoke(StringTable2.Get(268639), normalizedAccountId);
}
else
{
url = OneValueFormatter.Invoke(StringTable2.Get(268734), projectId);
}
// The query is formatted from two table strings and the current offset, so each pass of the loop
// asks for the next page.
request = ApiClient4.CreateRequest(StringTable2.Get(218757), url, InstanceHolder1332.Format(StringTable2.Get(268807), StringTable2.Get(262423), offset), null, null, null, FeatureFlags.Get(70320) != 0);
HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70324) != 0);
response = ReadResponse(request, DefaultPath.Value);
bool hasPagination = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(268593), ref value);
bool hasTotal = DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(value)), StringTable2.Get(268614), ref total);
// Here the total is tested before the offset advances. The 1-or-0 result of offset > total is
// matched against a flag value. Example, if that flag were 0, the start 0, the step 100 and the
// total 200: the checks at 0, 100 and 200 pass, so a request at 300 is still sent and its results
// appended before the check at 300 stops the loop.
hasMore = (offset > Convert.ToInt32(total) ? 1 : 0) == FeatureFlags.Get(70328);
offset += FeatureFlags.Get(70332);
bool hasResults = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(121212), ref value);
// A null results value on any page returns null and drops the issue types already appended.
if (value == null)
{
return null;
}
IssueTypeResponse page = new IssueTypeResponse();
page.PopulateIssueTypes(response);
ListRangeAppender.Invoke(issueTypes, IssueTypeResponseIssueTypesReader.Invoke(page));
}
return issueTypes;
}
public System.Collections.Generic.Dictionary<string, string> GetProjectDetails(string projectId, string accountId, Talnelia.Bim360.Forge.ProjectPlatform platform)
{
// A single request without paging, keyed by the project id; MessageFormatter builds the query
// string with no arguments.
System.Net.HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), OneValueFormatter.Invoke(StringTable2.Get(268872), projectId), MessageFormatter.Invoke(StringTable2.Get(268977), System.Array.Empty<object>()), null, null, null, FeatureFlags.Get(70336) != 0);
HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70340) != 0);
string response = ReadResponse(request, DefaultPath.Value);
object value = default;
bool found = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(121212), ref value);
if (value == null)
{
return null;
}
RootCauseResponse details = new RootCauseResponse();
details.Load(response);
// The parsed root causes are keyed and valued with the node name and text selectors, and a
// duplicate or null key makes ToDictionary throw.
return RootCauseResponseRootCausesReader.Invoke(details).ToDictionary<RootCause, string, string>(DelegateCache.SourceNameSelector ??
(DelegateCache.SourceNameSelector = DelegateCache.Instance.GetNodeName),
DelegateCache.SourceTypeSelector ??
(DelegateCache.SourceTypeSelector = DelegateCache.Instance.GetNodeText));
}
public System.Collections.Generic.Dictionary<string, string> ListProjectProperties(string projectId, string accountId, Talnelia.Bim360.Forge.ProjectPlatform platform)
{
System.Collections.Generic.Dictionary<string, string> properties = StringMapFactory.Invoke();
int offset = FeatureFlags.Get(70344);
bool hasMore = FeatureFlags.Get(70348) != 0;
string normalizedAccountId = NormalizeValue(accountId);
System.Net.HttpWebRequest request;
string response;
object value = default;
string total = default;
while (hasMore)
{
// The path uses the normalized account id rather than projectId, and the query carries the current
// offset.
request = ApiClient4.CreateRequest(StringTable2.Get(218757), OneValueFormatter.Invoke(StringTable2.Get(269014), normalizedAccountId), InstanceHolder1332.Format(StringTable2.Get(268807), StringTable2.Get(269141), offset), null, null, null, FeatureFlags.Get(70352) != 0);
HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientSessionReader.Invoke(this), FeatureFlags.Get(70356) != 0);
response = ReadResponse(request, DefaultPath.Value);
bool hasPagination = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(268593), ref value);
bool hasTotal = DictionaryValueTryGetter.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(value)), StringTable2.Get(268614), ref total);
// The test runs before the offset advances, as in ListProjects, so the same extra request past the
// total can be sent and merged.
hasMore = (offset > Convert.ToInt32(total) ? 1 : 0) == FeatureFlags.Get(70360);
offset += FeatureFlags.Get(70364);
bool hasResults = KeyLookup.Invoke(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(response), StringTable2.Get(121212), ref value);
if (value == null)
{
return null;
}
RootCauseListResponse page = new RootCauseListResponse();
page.Load(response);
// Each page is merged by concatenating the accumulated pairs with the new ones and rebuilding the
// dictionary. A key already seen on an earlier page therefore makes the rebuild throw
// ArgumentException instead of overwriting the old value.
properties = properties.Concat<System.Collections.Generic.KeyValuePair<string, string>>(RootCauseListAccessor.Invoke(page).ToDictionary<RootCause, string, string>(
DelegateCache.SourceValueSelector ??
(DelegateCache.SourceValueSelector = DelegateCache.Instance.GetNodeLabel),
DelegateCache.SourceKeySelector ??
(DelegateCache.SourceKeySelector = DelegateCache.Instance.GetNodeValue))).
ToDictionary<System.Collections.Generic.KeyValuePair<string, string>, string, string>(DelegateCache.PairKeySelector ??
(DelegateCache.PairKeySelector = DelegateCache.Instance.GetPairKey),
DelegateCache.PairValueSelector ??
(DelegateCache.PairValueSelector = DelegateCache.Instance.GetPairValue));
}
// Returns the pairs from every page, which is reached only when no page had a null results value.
return properties;
}
}
}
