/*
 * Wraps one remote API for observations, root causes and related lookups, working through two
 * endpoint groups, billing and search. Each request method builds a URL from an ApiConstants
 * template plus a query string, creates a fresh client through ApiGateway.CreateClient with
 * Endpoints.id and isValidated, and sends it through serializer.SendRequest. Two static caches
 * keep lists per project and container. GetCachedRecords feeds ResolveTargetId, which both
 * observation post methods call before they build their bodies, and UpdateItem only appends to an
 * ItemsCache entry that GetCachedItems has already filled. Most methods log the serialized
 * exception and rethrow, while GetRootCauseDetails and GetObservationCounts return an empty list
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace App
{
	public sealed partial class ForgeObservationClient : ApiClientBase4
	{

		/// <summary>
		/// Passes storageContext to the ApiClientBase4 constructor and does no further setup here.
		/// </summary>
		public ForgeObservationClient(ApiClient2 storageContext) : base(storageContext) { }

		/// <summary>
		/// Static caches shared by every instance and never evicted. Plain Dictionary with no
		/// locking, so concurrent callers can race on reads and writes. Keyed by (Endpoints.id,
		/// container id), so each project keeps its own records.
		/// </summary>
		private static readonly Dictionary<(long, long), List<VendorItem>> RecordsCache = new Dictionary<(long, long), List<VendorItem>>();
		/// <summary>
		/// Static cache of active items keyed by (Endpoints.id, container id), shared by every
		/// instance. A missing key on update is skipped, so the item is cached only after
		/// GetCachedItems has filled the entry.
		/// </summary>
		private static readonly Dictionary<(long, long), List<IssueType3>> ItemsCache = new Dictionary<(long, long), List<IssueType3>>();

		/// <summary>
		/// Starts the result from one ConstantTable flag and replaces it with a second flag as soon
		/// as any SyncObservation call returns null. A later success does not restore the first
		/// value, and an empty changeEvents list returns the first flag unchanged.
		/// </summary>
		public bool ProcessObservations(List<ChangeEvent> changeEvents, Action cancellationCheck, long containerId)
		{
			try
			{
				var allSynced = ConstantTable.Get(63720) != 0;

				foreach (var changeEvent in changeEvents)
				{
					// Runs before each event. Because it is an Action, it can stop the loop only
					// by throwing, and the catch below logs that exception and rethrows it.
					cancellationCheck();

					if (SyncObservation(changeEvent, containerId) == null)
					{
						allSynced = ConstantTable.Get(63724) != 0;
					}
				}

				return allSynced;
			}
			catch (Exception ex)
			{
				// Shared error pattern: a format template gets a per-method label and the JSON of
				// the exception, and the bare throw keeps the original stack trace.
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232344), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Builds the query parameters in a fixed order, with the optional status parameter first
		/// and the container parameter last. The status filter is sent only when the number of
		/// statuses equals a ConstantTable value, and even then only the first status is used.
		/// </summary>
		public List<PunchItem> QueryRootCauses(long containerId, StatusList filter = null)
		{
			try
			{
				var url = string.Format(ApiConstants.BillingEndpoints.BillingUrl);
				var query = new List<string>();

				// A null filter or a null Statuses list skips the status parameter, so the request
				// filters only by container.
				if (filter?.Statuses != null && filter.Statuses.Count == ConstantTable.Get(63728))
				{
					query.Add(StringTable.Get(232379) + Uri.EscapeDataString(filter.Statuses.FirstOrDefault()));
				}

				query.Add(StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString()));
				// Appends one separator and then the parameters joined by a second separator. For
				// example, two parameters give url, separator, first, joiner, second.
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				// Creates a new client for each call. The flag from ConstantTable differs per
				// method, so each call site can set the client up independently.
				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(63732) != 0, null);

				// EnsureSuccess is the response handler for reads, while the post and tag methods
				// pass HttpResponseMessageActionHolder.Value instead.
				return serializer.SendRequest<List<PunchItem>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232435), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Formats rootCauseId into the path template, and the container id goes into the query
		/// string rather than the path.
		/// </summary>
		public PunchItem GetRootCause(long containerId, long rootCauseId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63736) != 0, null);

				var url = string.Format(ApiConstants.BillingEndpoints.BillingListUrl, rootCauseId);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString())
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				return serializer.SendRequest<PunchItem>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232462), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Unlike its siblings, this method never throws. A null response and any exception both
		/// become an empty list, so callers cannot tell a failure from having no details.
		/// </summary>
		public List<AttachmentsResponse> GetRootCauseDetails(long containerId, long rootCauseId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63740) != 0, null);

				var url = string.Format(ApiConstants.BillingEndpoints.BillingPlanUrl, rootCauseId);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString())
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				var details = serializer.SendRequest<List<AttachmentsResponse>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);

				if (details == null)
				{
					details = new List<AttachmentsResponse>();
				}

				return details;
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed here, not rethrown.
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232503), JsonConvert.SerializeObject(ex)));
				return new List<AttachmentsResponse>();
			}
		}

		/// <summary>
		/// GetObservationTypes, GetObservationCategories and GetObservationStates share one shape:
		/// the container id is formatted into the path, no query string is added, and the result is
		/// returned as deserialized, null included.
		/// </summary>
		public List<LoginCredential> GetObservationTypes(long containerId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63744) != 0, null);

				var url = string.Format(ApiConstants.BillingEndpoints.BillingInvoicesUrl, containerId);

				return serializer.SendRequest<List<LoginCredential>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232548), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		public List<LoginCredential> GetObservationCategories(long containerId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63748) != 0, null);

				var url = string.Format(ApiConstants.BillingEndpoints.BillingPaymentsUrl, containerId);

				return serializer.SendRequest<List<LoginCredential>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232597), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		public List<LoginCredential> GetObservationStates(long containerId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63752) != 0, null);

				var url = string.Format(ApiConstants.BillingEndpoints.BillingUsageUrl, containerId);

				return serializer.SendRequest<List<LoginCredential>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232652), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Mirrors QueryRootCauses against the search endpoint, with the same single-status rule
		/// and the same parameter order.
		/// </summary>
		public List<Issue4> QueryObservations(long containerId, StatusFilter filter = null)
		{
			try
			{
				var url = string.Format(ApiConstants.SearchEndpoints.SearchUrl);
				var query = new List<string>();

				if (filter?.Statuses != null && filter.Statuses.Count == ConstantTable.Get(63788))
				{
					query.Add(StringTable.Get(232379) + Uri.EscapeDataString(filter.Statuses.FirstOrDefault()));
				}

				query.Add(StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString()));
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(63792) != 0, null);

				return serializer.SendRequest<List<Issue4>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(232967), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Adds a second fixed query parameter after the container parameter, which the single
		/// root-cause lookup does not send.
		/// </summary>
		public Issue4 GetObservation(long containerId, long observationId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63796) != 0, null);

				var url = string.Format(ApiConstants.SearchEndpoints.SearchQueryUrl, observationId);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString()),
					StringTable.Get(233000)
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				return serializer.SendRequest<Issue4>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233019), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Follows the same empty-list rule as GetRootCauseDetails: a null response or any
		/// exception gives an empty list.
		/// </summary>
		public List<AttachmentSet> GetObservationCounts(long containerId, long observationId)
		{
			try
			{
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63800) != 0, null);

				var url = string.Format(ApiConstants.SearchEndpoints.SearchResultsUrl, observationId);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString())
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				var counts = serializer.SendRequest<List<AttachmentSet>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);

				if (counts == null)
				{
					counts = new List<AttachmentSet>();
				}

				return counts;
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233064), JsonConvert.SerializeObject(ex)));
				return new List<AttachmentSet>();
			}
		}

		/// <summary>
		/// Checks the cache first and returns the stored list instance itself, so a caller that
		/// changes it also changes what later callers see. Whatever the request returns is stored,
		/// null included, and on a later call that stored value is returned without a new request.
		/// </summary>
		public List<VendorItem> GetCachedRecords(long containerId)
		{
			try
			{
				if (RecordsCache.TryGetValue((Endpoints.id, containerId), out var cachedRecords))
				{
					return cachedRecords;
				}

				// Endpoints.id is read again here, so the cache key and the lookup key come from
				// the same source.
				var projectId = Endpoints.id;
				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63804) != 0, null);

				var url = string.Format(ApiConstants.SearchEndpoints.SearchHistoryUrl);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString())
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				var records = serializer.SendRequest<List<VendorItem>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess);

				RecordsCache[(projectId, containerId)] = records;

				return records;
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233117), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Uses Cache.id as the container id rather than taking one as a parameter. Only items with
		/// Active set are kept, and that filtered list is what gets cached and later extended by
		/// UpdateItem.
		/// </summary>
		public List<IssueType3> GetCachedItems()
		{
			try
			{
				var projectId = Endpoints.id;
				var containerId = Cache.id;
				var cacheKey = (projectId, containerId);

				if (ItemsCache.TryGetValue(cacheKey, out var cachedItems))
				{
					return cachedItems;
				}

				var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, ConstantTable.Get(63808) != 0, null);

				var url = string.Format(ApiConstants.SearchEndpoints.SearchSuggestUrl);
				var query = new List<string>
				{
					StringTable.Get(232412) + Uri.EscapeDataString(containerId.ToString())
				};
				url = string.Concat(url, StringTable.Get(135008), string.Join(StringTable.Get(79750), query));

				// If the request returns null, Where throws before the cache is written, so
				// nothing is stored for this key.
				var items = serializer.SendRequest<List<IssueType3>>(client, StringTable.Get(218757), url, null, null, null, EnsureSuccess)
					.Where(x => x.Active)
					.ToList();

				ItemsCache[cacheKey] = items;

				return items;
			}
			catch (Exception ex)
			{
				// Uses the same log label as GetCachedRecords, so the two failures look the same
				// in the log.
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233117), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Creates an observation. It resolves the target against the cached records, serializes a
		/// camelCase JSON body using a fixed date format, and sends it with a different method
		/// string from the reads.
		/// </summary>
		public Issue4 PostObservationRequest(IssueRecord record, long containerId)
		{
			try
			{
				var projectId = context.GetProject().id;
				// The project id from context is passed as the target candidate, while the client
				// is built with Endpoints.id. These two ids come from different sources.
				var targetId = ResolveTargetId(containerId, projectId);
				var url = string.Format(ApiConstants.SearchEndpoints.SearchListUrl);

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(63812) != 0, null);

				var settings = new JsonSerializerSettings
				{
					NullValueHandling = (NullValueHandling)ConstantTable.Get(63816),
					ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
					DateFormatString = StringTable.Get(15532)
				};

				// The nesting here sets the JSON shape: containerId sits at the top level and the
				// record fields sit under attributes. An unset DueDate (default DateTime) becomes
				// null rather than year 1, and a resolved target equal to the ConstantTable value
				// becomes null.
				var body = new
				{
					containerId,
					attributes = new
					{
						title = record.Name,
						description = record.Description,
						dueDate = record.DueDate != default(DateTime) ? record.DueDate.ToString(StringTable.Get(15532)) : null,
						typeId = record.TypeId,
						status = record.Status,
						targetId = targetId == ConstantTable.Get(63820) ? (long?)null : targetId
					}
				};

				// The body is sent as UTF-8 text with a content type taken from StringTable, the
				// same one used by every write in this class.
				var content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, StringTable.Get(113697));

				return serializer.SendRequest<Issue4>(client, StringTable.Get(133338), url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233164), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Sends the same body as PostObservationRequest, but observationId goes into the URL path
		/// and the method string is different. The settings differ only in the order of their
		/// initializers.
		/// </summary>
		public Issue4 PostObservationRequestWithId(IssueRecord record, long observationId, long containerId)
		{
			try
			{
				var projectId = context.GetProject().id;
				var targetId = ResolveTargetId(containerId, projectId);
				var url = string.Format(ApiConstants.SearchEndpoints.SearchCountUrl, observationId);

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(63824) != 0, null);

				var settings = new JsonSerializerSettings
				{
					ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
					NullValueHandling = (NullValueHandling)ConstantTable.Get(63828),
					DateFormatString = StringTable.Get(15532)
				};

				var body = new
				{
					containerId,
					attributes = new
					{
						title = record.Name,
						description = record.Description,
						dueDate = record.DueDate != default(DateTime) ? record.DueDate.ToString(StringTable.Get(15532)) : null,
						typeId = record.TypeId,
						status = record.Status,
						targetId = targetId == ConstantTable.Get(63832) ? (long?)null : targetId
					}
				};

				var content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, StringTable.Get(113697));

				return serializer.SendRequest<Issue4>(client, StringTable.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233207), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Picks the target id to send. If targetId is among the cached records for the container,
		/// it is returned unchanged. Otherwise, when isValidated is set, the id of the record with
		/// a fixed name is returned. Failing both, a ConstantTable value is returned. For example,
		/// records with ids 5 and 7 and targetId 7 give 7, while targetId 9 falls through to the
		/// name lookup.
		/// </summary>
		private long ResolveTargetId(long containerId, long targetId)
		{
			try
			{
				var records = GetCachedRecords(containerId);

				if (records.FirstOrDefault(x => x.Id == targetId) != null)
				{
					return targetId;
				}

				if (isValidated)
				{
					// string.Equals with two arguments compares ordinally and is case-sensitive,
					// so the record name must match exactly.
					var fallback = records.FirstOrDefault(x => string.Equals(x.Name, StringTable.Get(333190)));

					if (fallback != null)
					{
						return fallback.Id;
					}
				}

				return ConstantTable.Get(63836);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233242), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// After the request, the caller's item is added to the cache, not the server's response.
		/// The item is added only when a cache entry exists for this project and container.
		/// </summary>
		public IssueType3 UpdateItem(long containerId, IssueType3 item)
		{
			// The request goes out before the cache is touched, so a failed request leaves the
			// cache unchanged and rethrows.
			try
			{
				// Here the container id is formatted into the path, and the body carries no
				// container field.
				var url = string.Format(ApiConstants.SearchEndpoints.SearchFacetsUrl, containerId);

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(63840) != 0, null);

				// The item id is sent as a string under value, and isActive comes from a
				// ConstantTable flag. Default serializer settings are used, so the property names
				// are sent exactly as written.
				var body = new
				{
					attributes = new
					{
						name = item.Name,
						value = item.Id.ToString(),
						isActive = ConstantTable.Get(63844) != 0
					}
				};

				var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, StringTable.Get(113697));

				var updated = serializer.SendRequest<IssueType3>(client, StringTable.Get(133338), url, null, content, null, HttpResponseMessageActionHolder.Value);

				var projectId = Endpoints.id;
				if (ItemsCache.TryGetValue((projectId, containerId), out var cachedItems))
				{
					// Appends to the same list instance that GetCachedItems returns, with no check
					// for duplicates, so the same item can be added more than once.
					cachedItems.Add(item);
				}

				return updated;
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(233269), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Picks the first type where either of two dynamic members equals a fixed string, and
		/// otherwise takes the first type. An empty sequence logs an error and throws. The chosen
		/// type's id member is cast to int at runtime.
		/// </summary>
		private int GetDefaultTypeId(IEnumerable<dynamic> types)
		{
			// GetMember returns dynamic, so each equality test is bound at runtime, and a member
			// missing from a type throws rather than evaluating to false.
			var defaultType = types.FirstOrDefault(t => GetMember((object)t, StringTable.Get(233792)) == StringTable.Get(333219)
				|| GetMember((object)t, StringTable.Get(49008)) == StringTable.Get(333252))
				?? types.FirstOrDefault();

			if (defaultType != null)
			{
				return (int)GetMember((object)defaultType, StringTable.Get(105681));
			}

			Log.Error(StringTable.Get(233590));
			throw new Exception(StringTable.Get(233671));
		}

		/// <summary>
		/// Returns the key of the first root-cause entry whose value contains either the
		/// observation key or the root-cause text, using a StringComparison taken from
		/// ConstantTable. Dictionary enumeration order decides which entry wins when several match,
		/// and a null observationType returns an empty string without logging.
		/// </summary>
		public string MapObservationTypeToForgeRootCause(dynamic observationType, Dictionary<string, string> rootCauses)
		{
			if (observationType == null)
			{
				return string.Empty;
			}

			string observationKey = (string)GetMember((object)observationType, StringTable.Get(233792));
			string rootCause = (string)GetMember((object)observationType, StringTable.Get(49008));

			// FirstOrDefault on a dictionary returns a default pair with a null Key when nothing
			// matches, which is why the check below tests Key. A null observationKey or rootCause
			// is skipped and does not match.
			var match = rootCauses.FirstOrDefault(x =>
				(observationKey != null && x.Value.IndexOf(observationKey, (StringComparison)ConstantTable.Get(87648)) >= ConstantTable.Get(87652))
				|| (rootCause != null && x.Value.IndexOf(rootCause, (StringComparison)ConstantTable.Get(87656)) >= ConstantTable.Get(87660)));

			// An empty Key is treated the same as a missing one, so an entry stored under an empty
			// string can never be returned as a match.
			if (!string.IsNullOrEmpty(match.Key))
			{
				Log.Warn(string.Concat(StringTable.Get(233815), rootCause, StringTable.Get(233866), match.Value, StringTable.Get(10441)));
				return match.Key;
			}

			// Only the root-cause text is logged on a miss, not the observation key.
			Log.Warn(string.Concat(StringTable.Get(233901), rootCause, StringTable.Get(233954)));
			return string.Empty;
		}

		/// <summary>
		/// Uses the same URL template and method string as PostObservationRequestWithId, but the
		/// body has only a one-element tags array under attributes. The response is read and then
		/// discarded.
		/// </summary>
		public void AddTagToObservation(long containerId, long observationId, string tag)
		{
			try
			{
				var url = string.Format(ApiConstants.SearchEndpoints.SearchCountUrl, observationId);

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(64052) != 0, null);

				var settings = new JsonSerializerSettings
				{
					NullValueHandling = (NullValueHandling)ConstantTable.Get(64056),
					ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() }
				};

				var body = new
				{
					containerId,
					attributes = new
					{
						tags = new[] { tag }
					}
				};

				var content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, StringTable.Get(113697));

				serializer.SendRequest<Issue4>(client, StringTable.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(234011), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// The billing counterpart of AddTagToObservation. It puts the tags under data instead of
		/// attributes and formats itemId into a billing URL template.
		/// </summary>
		public void AddTagToItem(long containerId, long itemId, string tag)
		{
			try
			{
				var url = string.Format(ApiConstants.BillingEndpoints.BillingCountUrl, itemId);

				var client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, ConstantTable.Get(64068) != 0, null);

				var settings = new JsonSerializerSettings
				{
					NullValueHandling = (NullValueHandling)ConstantTable.Get(64072),
					ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() }
				};

				var body = new
				{
					containerId,
					data = new
					{
						tags = new[] { tag }
					}
				};

				var content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, StringTable.Get(113697));

				serializer.SendRequest<PunchItem>(client, StringTable.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format(StringTable.Get(227142), StringTable.Get(234062), JsonConvert.SerializeObject(ex)));
				throw;
			}
		}

		/// <summary>
		/// Reads a member by name through the C# runtime binder, resolving accessibility as if from
		/// inside ForgeObservationClient. A new call site is built on every call, so nothing is
		/// cached between lookups, and an unknown member raises RuntimeBinderException.
		/// </summary>
		private static dynamic GetMember(object target, string memberName)
		{
			var site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(ForgeObservationClient),
					new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));

			return site.Target(site, target);
		}
	}
}
