/*
 * Wraps a JSON web service for project, item and account data. Each public method builds an
 * address by filling a StringTable2 template with ids, creates an HttpWebRequest through
 * ApiClient4.CreateRequest, and applies the session's connection options with ApplyRequestOptions.
 * It then hands the request, with an optional JSON body, to the inherited ReadResponse and
 * deserializes the reply. List reads go through the inherited generic GetAllPages<T>, except one
 * overload that follows continuation cursors itself. Request bodies are serialized with camelCase
 * property names and a configurable null-value handling. The class keeps no state beyond the
 * session given to its base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace App
{
	/// <summary>
	/// Declares no fields of its own. Each request built in this class gets its connection data
	/// through ForgeClientBaseForgeConnectionDataReader.Wrap(this), so all of them share the
	/// session passed to the constructor.
	/// </summary>
	internal sealed class WebApiClient : ForgeClientBase
	{
		public WebApiClient(ForgeSession session) : base(session)
		{
		}

		/// <summary>
		/// Reads every page of the project's item collection. The optional field list narrows the
		/// response only when it holds more names than the FeatureFlags 69656 threshold; otherwise
		/// the filter stays empty.
		/// </summary>
		public List<Submittal2> GetItems(string projectId, List<string> fields = null)
		{
			string url = OneValueFormatter.Format(StringTable2.Get(263136), projectId);
			string filter = string.Empty;
			// Short-circuit && keeps ListCountReader from seeing a null list. A null list and a
			// list at or below the threshold both leave filter empty.
			if (fields != null && ListCountReader.Count(fields) > FeatureFlags.Get(69656))
			{
				// Joins the field names with a separator from the string table and places the
				// result in the filter template. For example, fields {"a","b"} become one string
				// holding a, the separator and b.
				filter = SingletonHolder0849.Format(StringTable2.Get(263227), StringSequenceJoiner.Join(StringTable2.Get(56519), fields));
			}
			// ToList builds a new list from the paged result before returning it.
			return this.GetAllPages<Submittal2>(url, filter ?? "", FeatureFlags.Get(69660) != 0).ToList<Submittal2>();
		}

		/// <summary>
		/// Uses the same paging call as GetItems, with no filter, on a project-scoped template.
		/// </summary>
		public List<SubmittalType> GetFolders(string projectId)
		{
			string url = OneValueFormatter.Format(StringTable2.Get(263262), projectId);
			return this.GetAllPages<SubmittalType>(url, "", FeatureFlags.Get(69664) != 0).ToList<SubmittalType>();
		}

		/// <summary>
		/// Reads the same address, template 263363, that AddGroupMember posts to, so new members
		/// show up here.
		/// </summary>
		public List<EntryState> GetGroups(string projectId)
		{
			string url = OneValueFormatter.Format(StringTable2.Get(263363), projectId);
			return this.GetAllPages<EntryState>(url, "", FeatureFlags.Get(69668) != 0).ToList<EntryState>();
		}

		/// <summary>
		/// Formats the address with both the project id and the item id. Unlike GetItems, it
		/// returns the list from GetAllPages as is, without a ToList copy.
		/// </summary>
		public List<Attachment3> GetEntries(string projectId, string itemId)
		{
			string url = InstanceHolder1332.Format(StringTable2.Get(263454), projectId, itemId);
			return this.GetAllPages<Attachment3>(url, "", FeatureFlags.Get(69672) != 0);
		}

		/// <summary>
		/// Shares template 263577 with SubmitTask, so listing and creating use one collection
		/// address.
		/// </summary>
		public List<AttributeOption> GetTasks(string projectId)
		{
			string url = OneValueFormatter.Format(StringTable2.Get(263577), projectId);
			return this.GetAllPages<AttributeOption>(url, "", FeatureFlags.Get(69676) != 0);
		}

		/// <summary>
		/// Creates an entry from a three-value body: a bool taken from a flag, then name, then
		/// content. It returns the service's reply deserialized as AttributeOption.
		/// </summary>
		public AttributeOption SubmitTask(string projectId, string name, string content)
		{
			string address = OneValueFormatter.Format(StringTable2.Get(263577), projectId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69680) != 0);
			CategoryRecord<bool, string, string> body = new CategoryRecord<bool, string, string>(FeatureFlags.Get(69684) != 0, name, content);
			// The request options only have to be in place before ReadResponse, which gets the
			// already configured request together with the JSON text.
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69688) != 0);
			// Fresh settings are built on every call. A DefaultContractResolver with a camelCase
			// naming strategy makes Newtonsoft write property names in camelCase, and the
			// NullValueHandling cast from a flag decides whether null members are written.
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69692));
			string requestJson = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			return JsonHelper.Deserialize<AttributeOption>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Follows continuation cursors by hand instead of using the generic helper. The
		/// account-scoped address goes in CreateRequest's second argument, and the item path plus
		/// cursor go in the third. That is the slot Authenticate and GetUserProfile fill with a
		/// rendered query collection.
		/// </summary>
		public List<Relationship> GetAllPages(string accountId, string itemId)
		{
			string querySegment = StringTable2.Get(263676);
			string querySegment2 = StringTable2.Get(263741);
			// Builds the item path from two fixed query segments and itemId. It is rebuilt with a
			// cursor on every later request.
			string basePath = ThreeValueFormatter.Build(StringTable2.Get(263768), querySegment, querySegment2, itemId);
			List<Relationship> list = RelationshipListFactory.CreateList();
			// The starting value decides the first URL. If it is null, the first request uses
			// basePath with no cursor attached.
			string nextCursor = DefaultPath.NullValue;
			// Traced example: page one returns token "t1", so the second request combines basePath
			// with "t1". Page two has no token, so the loop ends, and list holds the results of
			// both pages in the order they were received.
			for (;;)
			{
				string url = (nextCursor != null) ? InstanceHolder1332.Format(StringTable2.Get(263821), basePath, nextCursor) : basePath;
				HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), OneValueFormatter.Format(StringTable2.Get(263872), accountId), url, null, null, null, FeatureFlags.Get(69696) != 0);
				HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69700) != 0);
				// A page that deserializes to null adds no results and yields no cursor.
				RelationshipPage page = JsonConvert.DeserializeObject<RelationshipPage>(ReadResponse(httpWebRequest, DefaultPath.NullValue));
				// Results are appended only when the page carries a list, so a page without one is
				// skipped instead of passing null to ListAppender.
				if (((page != null) ? RelationshipPageRelationshipsReader.GetResults(page) : null) != null)
				{
					ListAppender.AppendRange(list, RelationshipPageRelationshipsReader.GetResults(page));
				}
				SyncCursor cursor = (page != null) ? CursorAccessor.Get(page) : null;
				// When the page has no cursor, nextCursor falls back to DefaultPath.NullValue, the
				// same value the loop started with.
				nextCursor = (cursor != null) ? SyncCursorContinuationTokenReader.GetNext(cursor) : DefaultPath.NullValue;
				// The only way out of the loop: a null or empty token stops paging. Otherwise the
				// loop issues one request per page for as long as the service keeps returning
				// tokens.
				if (StringNullOrEmptyChecker.IsNullOrEmpty(nextCursor))
				{
					break;
				}
			}
			return list;
		}

		/// <summary>
		/// Fetches one entry by project and item id. It uses the same request-method string as the
		/// other reads, sends no body, and deserializes with JsonConvert rather than JsonHelper.
		/// </summary>
		public AttributeOption GetTask(string projectId, string itemId)
		{
			string url = InstanceHolder1332.Format(StringTable2.Get(263989), projectId, itemId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), url, null, null, null, null, FeatureFlags.Get(69704) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69708) != 0);
			return JsonConvert.DeserializeObject<AttributeOption>(ReadResponse(httpWebRequest, DefaultPath.NullValue));
		}

		/// <summary>
		/// Sends a single body-less request to a project-scoped template and deserializes the reply
		/// straight into SubmittalSettings.
		/// </summary>
		public SubmittalSettings GetProfile(string projectId)
		{
			string address = OneValueFormatter.Format(StringTable2.Get(264096), projectId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), address, null, null, null, null, FeatureFlags.Get(69712) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69716) != 0);
			return JsonConvert.DeserializeObject<SubmittalSettings>(ReadResponse(httpWebRequest, DefaultPath.NullValue));
		}

		/// <summary>
		/// Loads every project user, then keeps those whose role, read by SubmittalsRoleReader,
		/// FlagChecker.AreEqual matches against a fixed table string. Users keep the order of the
		/// paged list.
		/// </summary>
		public List<UserIdentity> GetActiveItems(string projectId)
		{
			string url = OneValueFormatter.Format(StringTable2.Get(264193), projectId);
			List<UserIdentity> source = this.GetAllPages<UserIdentity>(url, "", FeatureFlags.Get(69720) != 0);
			return (from identity in source
			where FlagChecker.AreEqual(SubmittalsRoleReader.Read(identity), StringTable2.Get(12713))
			select identity).ToList<UserIdentity>();
		}

		/// <summary>
		/// Flattens a Submittal2 into a fixed body of fifteen positional values and sends it to the
		/// collection address GetItems reads. It returns the service's copy of the item.
		/// </summary>
		public Submittal2 UpdateItem(string projectId, Submittal2 item)
		{
			string address = OneValueFormatter.Format(StringTable2.Get(263136), projectId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69724) != 0);
			string title = SubmittalTitleAccessor.Read(item);
			long? revision = Submittal2RevisionReader.Read(item);
			string typeId = Submittal2TypeIdReader.Read(item);
			// Each of the three optional timestamps is either formatted with the same table format
			// string or left null. For example, a missing due date gives dueDate null, and the
			// null-handling setting below then decides whether the key is written at all.
			DateTime? timestamp = SubmittalDueDateReader.Read(item);
			string dueDate;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				dueDate = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				dueDate = null;
			}
			// timestamp is reassigned before each HasValue check, so each formatted string comes
			// from its own reader and not from the previous date.
			timestamp = Submittal2UpdatedAtReader.Read(item);
			string updatedAt;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				updatedAt = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				updatedAt = null;
			}
			timestamp = Submittal2CreatedAtReader.Read(item);
			string createdAt;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				createdAt = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				createdAt = null;
			}
			// The constructor arguments are positional. Swapping two reads here changes which JSON
			// property receives which value, and nothing in the types catches it because most
			// slots are strings.
			CreateItemRequest<string, long?, string, string, string, string, string, string, string, string, string, string, string, string, string> body = new CreateItemRequest<string, long?, string, string, string, string, string, string, string, string, string, string, string, string, string>(title, revision, typeId, dueDate, updatedAt, createdAt, Submittal2SpecIdReader.Read(item), Submittal2SubsectionAccessor.Read(item), Submittal2DescriptionAccessor.Read(item), SubmittalPriorityReader.Read(item), SubmittalManagerReader.Read(item), SubmittalTitleSource.Read(item), Submittal2StatusReader.Read(item), Submittal2SpecIdReader.Read(item), SingletonHolder1337.Read(item));
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69728) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			// This setting governs how the null date strings and any null fields read above appear
			// in the request JSON.
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69732));
			string requestJson = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			return JsonHelper.Deserialize<Submittal2>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Sends to the single-item address built from the item's id, using the request-method
		/// string SearchRecordsWithFlag also uses. The body has fourteen positional values; unlike
		/// UpdateItem's body, it does not include the Submittal2StatusReader value.
		/// </summary>
		public Submittal2 PatchItem(string projectId, Submittal2 item)
		{
			// The item's id becomes part of the address, so the item passed in must already carry
			// one.
			string address = InstanceHolder1332.Format(StringTable2.Get(264308), projectId, Submittal2IdReader.Read(item));
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(227406), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69736) != 0);
			string title = SubmittalTitleAccessor.Read(item);
			long? revision = Submittal2RevisionReader.Read(item);
			string typeId = Submittal2TypeIdReader.Read(item);
			DateTime? timestamp = SubmittalDueDateReader.Read(item);
			string dueDate;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				dueDate = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				dueDate = null;
			}
			timestamp = Submittal2UpdatedAtReader.Read(item);
			string updatedAt;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				updatedAt = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				updatedAt = null;
			}
			timestamp = Submittal2CreatedAtReader.Read(item);
			string createdAt;
			if (NullablePresenceChecker.HasValue(ref timestamp))
			{
				DateTime dateTime = DateValue.GetValue(ref timestamp);
				createdAt = DateTimeFormatter.Format(ref dateTime, StringTable2.Get(15532));
			}
			else
			{
				createdAt = null;
			}
			RequestDetails<string, long?, string, string, string, string, string, string, string, string, string, string, string, string> body = new RequestDetails<string, long?, string, string, string, string, string, string, string, string, string, string, string, string>(title, revision, typeId, dueDate, updatedAt, createdAt, Submittal2SpecIdReader.Read(item), Submittal2SubsectionAccessor.Read(item), Submittal2DescriptionAccessor.Read(item), SubmittalPriorityReader.Read(item), SubmittalManagerReader.Read(item), SubmittalTitleSource.Read(item), Submittal2SpecIdReader.Read(item), SingletonHolder1337.Read(item));
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69740));
			string requestBody = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			// Here the options are applied after serialization. The order only matters relative to
			// ReadResponse, which must receive the configured request.
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69744) != 0);
			return JsonHelper.Deserialize<Submittal2>(ReadResponse(httpWebRequest, requestBody));
		}

		/// <summary>
		/// Serializes the caller's dictionary as the whole body, so only the keys supplied reach
		/// the service. The reply is deserialized into a full Submittal2.
		/// </summary>
		public Submittal2 UpdateItemFields(string projectId, Submittal2 item, Dictionary<string, object> fields)
		{
			string address = InstanceHolder1332.Format(StringTable2.Get(264407), projectId, Submittal2IdReader.Read(item));
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69748) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69752) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69756));
			string requestJson = JsonSettingsSerializer.Serialize(fields, jsonSerializerSettings);
			return JsonHelper.Deserialize<Submittal2>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Sends a name and id pair to the group collection that GetGroups reads and returns the
		/// created EntryState.
		/// </summary>
		public EntryState AddGroupMember(string projectId, string memberName, string memberId)
		{
			string address = OneValueFormatter.Format(StringTable2.Get(263363), projectId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69760) != 0);
			TitledIdentifier<string, string> body = new TitledIdentifier<string, string>(memberName, memberId);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69764) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69768));
			string requestJson = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			return JsonHelper.Deserialize<EntryState>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Sends a single body-less request to an account-scoped template and deserializes the
		/// reply with JsonHelper.
		/// </summary>
		public AccessProfile GetAccount(string accountId)
		{
			string address = OneValueFormatter.Format(StringTable2.Get(264528), accountId);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), address, null, null, null, null, FeatureFlags.Get(69772) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69776) != 0);
			return JsonHelper.Deserialize<AccessProfile>(ReadResponse(httpWebRequest, DefaultPath.NullValue));
		}

		/// <summary>
		/// Sends requestValue as the only body value and queryValue as a single query parameter to
		/// an account-scoped address. A null or empty reply produces a locally built ErrorResponse
		/// with fixed title and message, so callers still get an object back for that case.
		/// </summary>
		public ErrorResponse Authenticate(string accountId, string requestValue, string queryValue)
		{
			string requestUri = OneValueFormatter.Format(StringTable2.Get(264625), accountId);
			// The collection starts from an empty query string, so the rendered query holds only
			// the pair added next.
			System.Collections.Specialized.NameValueCollection nameValueCollection = QueryStringParser.Create(string.Empty);
			QueryCollectionWriter.Add(nameValueCollection, StringTable2.Get(264771), queryValue);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), requestUri, ServiceHolder077.Render(nameValueCollection), StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69780) != 0);
			ValueRecord<string> body = new ValueRecord<string>(requestValue);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69784) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69788));
			string response = ReadResponse(httpWebRequest, JsonSettingsSerializer.Serialize(body, jsonSerializerSettings));
			// Checking for empty text before JsonHelper keeps empty replies away from the
			// deserializer.
			if (StringNullOrEmptyChecker.IsNullOrEmpty(response))
			{
				ErrorResponse errorResponse = new ErrorResponse();
				ErrorResponseTitleSetter.Set(errorResponse, StringTable2.Get(10663));
				ErrorMessageWriter.Set(errorResponse, StringTable2.Get(264784));
				return errorResponse;
			}
			return JsonHelper.Deserialize<ErrorResponse>(response);
		}

		/// <summary>
		/// Builds the URI by concatenating a table prefix, accountId and a table suffix. It
		/// attaches queryValue under the same query key Authenticate uses.
		/// </summary>
		public Permission GetUserProfile(string accountId, string queryValue)
		{
			string requestUri = ThreeStringConcatenator.Concat(StringTable2.Get(264831), accountId, StringTable2.Get(264904));
			System.Collections.Specialized.NameValueCollection nameValueCollection = QueryStringParser.Create(string.Empty);
			QueryCollectionWriter.Add(nameValueCollection, StringTable2.Get(264771), queryValue);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), requestUri, ServiceHolder077.Render(nameValueCollection), null, null, null, FeatureFlags.Get(69792) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69796) != 0);
			return JsonHelper.Deserialize<Permission>(ReadResponse(httpWebRequest, DefaultPath.NullValue));
		}

		/// <summary>
		/// Assembles the address from five pieces: a prefix, projectId, a separator, itemId and a
		/// suffix. The array length and every index come from flags. The body holds key, a fixed
		/// table string and content.
		/// </summary>
		public Attachment3 SearchRecords(string projectId, string itemId, string key, string content)
		{
			string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(69800));
			parts[FeatureFlags.Get(69804)] = StringTable2.Get(264831);
			parts[FeatureFlags.Get(69808)] = projectId;
			parts[FeatureFlags.Get(69812)] = StringTable2.Get(264963);
			parts[FeatureFlags.Get(69816)] = itemId;
			parts[FeatureFlags.Get(69820)] = StringTable2.Get(264978);
			// Joins the parts array into one address; any slot the flags leave unassigned stays
			// null.
			string address = StringConcatenator.Concat(parts);
			EntryKey<string, string, string> body = new EntryKey<string, string, string>(key, StringTable2.Get(77455), content);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69824) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69828) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69832));
			string requestJson = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			return JsonHelper.Deserialize<Attachment3>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Builds a six-piece address the same way as SearchRecords, with the query string as the
		/// last piece. The body holds only the uploaded flag.
		/// </summary>
		public Attachment3 SearchRecordsWithFlag(string projectId, string itemId, string query, bool uploaded)
		{
			string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(69836));
			parts[FeatureFlags.Get(69840)] = StringTable2.Get(264831);
			parts[FeatureFlags.Get(69844)] = projectId;
			parts[FeatureFlags.Get(69848)] = StringTable2.Get(264963);
			parts[FeatureFlags.Get(69852)] = itemId;
			parts[FeatureFlags.Get(69856)] = StringTable2.Get(265003);
			parts[FeatureFlags.Get(69860)] = query;
			string address = StringConcatenator.Concat(parts);
			UploadState<bool> body = new UploadState<bool>(uploaded);
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(227406), address, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69864) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69868) != 0);
			JsonSerializerSettings jsonSerializerSettings = SerializerSettingsFactory.Create();
			DefaultContractResolver contractResolver = DefaultContractResolverFactory.Create();
			DefaultContractResolverNamingStrategySetter.SetNamingStrategy(contractResolver, CamelCaseNamingStrategyFactory.Create());
			ContractResolverSetter.SetContractResolver(jsonSerializerSettings, contractResolver);
			NullValueHandlingSetter.SetNullValueHandling(jsonSerializerSettings, (NullValueHandling)FeatureFlags.Get(69872));
			string requestJson = JsonSettingsSerializer.Serialize(body, jsonSerializerSettings);
			return JsonHelper.Deserialize<Attachment3>(ReadResponse(httpWebRequest, requestJson));
		}

		/// <summary>
		/// Requests the entries that match a project and token. The reply goes to LinkHeaderParser,
		/// and the method returns the first parsed FileMetadata2, or the type's default when the
		/// parser yields none.
		/// </summary>
		public FileMetadata2 FindToken(string projectId, string token)
		{
			HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(265030), projectId, token), null, null, null, null, FeatureFlags.Get(69876) != 0);
			HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69880) != 0);
			string response = ReadResponse(httpWebRequest, DefaultPath.NullValue);
			LinkHeaderParser parser = new LinkHeaderParser();
			parser.PopulateItems(response, DefaultPath.NullValue);
			return ResponseItems.Read(parser).FirstOrDefault<FileMetadata2>();
		}
	}
}
