/*
 * Wraps a set of RFI-related web endpoints for one container: paged listing and filtering of RFIs,
 * cursor-paged relationship listing, attachment listing and registration, create and update,
 * status changes, batch item upload, and project lookups. Each method follows the same order. It
 * formats a URL from string-table templates and calls ApiClient4.CreateRequest. It then applies
 * connection options through ForgeClientBaseForgeConnectionDataReader.Wrap(this), sends the
 * request with ReadResponse, and deserializes the text it gets back. The class keeps no state of
 * its own beyond the session handed to its base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;
using Talnelia.Bim360.Forge.HelperClasses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace App
{
  /// <summary>
  /// Sealed client whose page fetching, response reading and value normalizing come from helpers
  /// that are not declared in this class.
  /// </summary>
  internal sealed class ForgeRfiClient : ForgeClientBase
  {
    /// <summary>
    /// Passes the session straight to the base class; nothing else is stored here.
    /// </summary>
    public ForgeRfiClient(ForgeSession session) : base(
      session)
    {
    }

    /// <summary>
    /// Reads every page from the container's RFI URL, passing the filter through unchanged, then
    /// keeps only RFIs whose Issue5StatusReader value satisfies SuffixMatcher against one fixed
    /// table string. The result is a new list, empty when nothing matches.
    /// </summary>
    public List<Issue5> GetFilteredRfis(string containerId, string filter = "")
    {
      var url =
        OneValueFormatter.Format(StringTable2.Get(265097),
          containerId);
      var rfis = this.GetAllPages<Issue5>(url, filter, FeatureFlags.Get(69884) != 0);
      return rfis
        .Where(rfi => SuffixMatcher.Matches(Issue5StatusReader.Get(rfi), StringTable2.Get(9834)))
        .ToList();
    }

    /// <summary>
    /// Follows a cursor across pages of relationships for one resource and gathers every page's
    /// results into one list.
    /// </summary>
    public List<Relationship> ListAllItems(string containerId, string resourceId)
    {
      var baseUrl = StringTable2.Get(263768);
      var apiPath = StringTable2.Get(265166);
      var segment = StringTable2.Get(265205);
      // The resource id is the last of three parts joined onto the base URL; UploadItemsBatch
      // reuses the same two table strings as the key for its resource entry.
      var itemsUrl =
        ThreeValueFormatter.Build(baseUrl, apiPath, segment, resourceId);
      var items = RelationshipListBuilder.Create();
      // The first pass uses the bare items URL only when DefaultPath.Value is null; otherwise that
      // value is already sent as an offset.
      var offset = DefaultPath.Value;
      do
      {
        var pageUrl = offset != null
          ? InstanceHolder1332.Format(StringTable2.Get(263821),
            itemsUrl, offset)
          : itemsUrl;
        // A fresh request is built and given options on every pass, because each page needs its
        // own request object.
        var request =
          ApiClient4.CreateRequest(StringTable2.Get(218757),
            OneValueFormatter.Format(StringTable2.Get(263872),
              containerId), pageUrl, null, null, null, FeatureFlags.Get(69888) != 0);
        HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69892) != 0);
        var page =
          Newtonsoft.Json.JsonConvert.DeserializeObject<RelationshipPage>(
            ReadResponse(request,
              DefaultPath.Value
            ));
        // A missing page or a null result set adds nothing, but the loop still goes on to the
        // cursor check below.
        if (page != null && RelationshipPageRelationshipsReader.GetResults(page) != null)
          ListRangeAdder.AddRange(items, RelationshipPageRelationshipsReader.ReadResults(page));
        // The next offset is the continuation token from the page's cursor, or DefaultPath.Value
        // when there is no page or no cursor. For example, if page 1 carries token "t", page 2 is
        // requested with "t". If page 2 has no cursor, the offset becomes empty and the loop stops
        // after two requests.
        offset = page != null && CursorAccessor.Get(page) != null
          ? SyncCursorContinuationTokenReader.GetOffset(CursorAccessor.Get(page))
          : DefaultPath.Value;
      } while (!StringNullOrEmptyChecker.IsEmpty(offset));
      return items;
    }

    /// <summary>
    /// Picks one of two endpoints. It uses the snapshot listing only for the ACC platform with a
    /// non-empty base address, and the per-RFI attachment listing in every other case, including
    /// the Unknown default.
    /// </summary>
    public List<Attachment4> GetAttachments(string containerId, string rfiId,
      string baseAddress = null, ProjectPlatform platform = ProjectPlatform.Unknown)
    {
      if (platform == ProjectPlatform.ACC && !StringNullOrEmptyChecker.IsEmpty(baseAddress))
      {
        var snapshotUrl =
          InstanceHolder1332.Format(StringTable2.Get(265212),
            NormalizeValue(baseAddress), rfiId);
        // Snapshot entries come back as AttachmentReference and are mapped into Attachment4 with
        // the type fixed to RFI_SNAPSHOT, so callers get one list shape from both paths.
        return this.GetAllPages<ForgeRfiClient.AttachmentReference>(snapshotUrl, "", FeatureFlags.Get(69900) != 0)
          .Select(reference => new Attachment4
          {
            Id = (reference.AttachmentId),
            Type = (AttachmentType.RFI_SNAPSHOT),
            Urn = (reference.LineageUrn),
            Name = (reference.DisplayName),
          }).ToList();
      }

      var attachmentsUrl = InstanceHolder1332.Format(StringTable2.Get(265321),
        containerId, rfiId);
      return this.GetAllPages<Attachment4>(attachmentsUrl, "", FeatureFlags.Get(69904) != 0);
    }

    /// <summary>
    /// Makes a single request with no paging and returns the item list read out of the
    /// FileListResponse it deserializes.
    /// </summary>
    public List<ItemAttribute> GetProjects(string containerId)
    {
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757),
        OneValueFormatter.Format(StringTable2.Get(265422),
          containerId), null, null, null, null, FeatureFlags.Get(69908) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69912) != 0);
      var response = ReadResponse(request,
        DefaultPath.Value
      );
      var attributes = ItemListReader.Get(Newtonsoft.Json.JsonConvert.DeserializeObject<FileListResponse>(response));
      return attributes;
    }

    /// <summary>
    /// Posts a new RFI built from fields of the given Issue5 and returns the created RFI, or null
    /// when the response is empty or whitespace.
    /// </summary>
    public Issue5 CreateRfi(string containerId,
      Issue5 request)
    {
      var url = OneValueFormatter.Format(StringTable2.Get(265097),
        containerId);
      var webRequest = ApiClient4.CreateRequest(StringTable2.Get(133338),
        url, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69916) != 0);
      var title =
        Issue5TitleReader.Get(request);
      var question = Issue5QuestionReader.Invoke(request);
      var assignedTo = Issue5StatusReader.Get(request);
      // Stays null when the request is null or has no review date; the Ignore null-handling set
      // below then drops it from the JSON.
      string reviewDate = null;
      if (request != null)
      {
        var reviewDateValue = ReviewDateReader.Get(request);
        if (NullablePresenceChecker.HasValue(ref reviewDateValue))
        {
          var date = DateValue.GetValue(ref reviewDateValue);
          // The date is converted to universal time before formatting, so the sent text does not
          // depend on the local time zone.
          date = UniversalTimeConverter.Invoke(ref date);
          reviewDate = DateFormatter.Format(ref date, StringTable2.Get(265531), CultureInfoProvider.Get());
        }
      }
      // Every property name already starts with a lowercase letter, so the camel-case resolver
      // leaves them exactly as written, underscore included.
      var body = new
      {
        title = title,
        question = question,
        assignedTo = assignedTo,
        reviewdate = reviewDate,
        assignedToType = AssignedToTypeReader.Get(request),
        custom_attributes = Issue5ReferenceReader.Get(request),
        fullPath = FullPathReader.Get(request),
        cMType = Issue5PriorityReader.Get(request),
        cMStatus = Issue5ManagerIdReader.Get(request),
        cMNumber = SingletonHolder0297.Get(request),
      };
      HttpRequestExtensions.ApplyRequestOptions(webRequest,
        ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69920) != 0);
      // Camel-case names plus NullValueHandling.Ignore mean that only fields that have values
      // reach the server.
      var settings = SerializerSettingsFactory.Create();
      var contractResolver = DefaultContractResolverFactory.Create();
      DefaultContractResolverNamingStrategySetter.Apply(contractResolver, CamelCaseNamingStrategyFactory.Create());
      ContractResolverSetter.Apply(settings, contractResolver);
      NullValueHandlingSetter.Apply(settings, NullValueHandling.Ignore);
      var json =
        JsonSettingsSerializer.Serialize(
          body,
          settings);
      // The body is given here rather than to CreateRequest, whose body argument is null for this
      // call.
      var response = ReadResponse(webRequest,
        json);
      if (StringNullOrWhiteSpaceChecker.IsEmpty(response))
        return null;
      return Newtonsoft.Json.JsonConvert.DeserializeObject<Issue5>(
        response
      );
    }

    /// <summary>
    /// Sends the same body shape as CreateRfi, with a different method string from the table and a
    /// URL that carries the id read from the request object.
    /// </summary>
    public Issue5 UpdateRfi(string containerId,
      Issue5 request)
    {
      var url =
        InstanceHolder1332.Format(StringTable2.Get(265588),
          containerId, Issue5IdReader.Get(request));
      var webRequest = ApiClient4.CreateRequest(StringTable2.Get(227406),
        url, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69928) != 0);
      var title =
        Issue5TitleReader.Get(request);
      var question = Issue5QuestionReader.Invoke(request);
      var assignedTo = Issue5StatusReader.Get(request);
      string reviewDate = null;
      if (request != null)
      {
        var reviewDateValue = ReviewDateReader.Get(request);
        if (NullablePresenceChecker.HasValue(ref reviewDateValue))
        {
          var date = DateValue.GetValue(ref reviewDateValue);
          date = UniversalTimeConverter.Invoke(ref date);
          reviewDate = DateFormatter.Format(ref date, StringTable2.Get(265531), CultureInfoProvider.Get());
        }
      }
      var body = new
      {
        title = title,
        question = question,
        assignedTo = assignedTo,
        reviewdate = reviewDate,
        assignedToType = AssignedToTypeReader.Get(request),
        custom_attributes = Issue5ReferenceReader.Get(request),
        fullPath = FullPathReader.Get(request),
        cMType = Issue5PriorityReader.Get(request),
        cMStatus = Issue5ManagerIdReader.Get(request),
        cMNumber = SingletonHolder0297.Get(request),
      };
      HttpRequestExtensions.ApplyRequestOptions(webRequest,
        ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69932) != 0);
      var settings = SerializerSettingsFactory.Create();
      var contractResolver = DefaultContractResolverFactory.Create();
      DefaultContractResolverNamingStrategySetter.Apply(contractResolver, CamelCaseNamingStrategyFactory.Create());
      ContractResolverSetter.Apply(settings, contractResolver);
      NullValueHandlingSetter.Apply(settings, NullValueHandling.Ignore);
      var json =
        JsonSettingsSerializer.Serialize(
          body,
          settings);
      var response = ReadResponse(webRequest,
        json);
      if (StringNullOrWhiteSpaceChecker.IsEmpty(response))
        return null;
      return Newtonsoft.Json.JsonConvert.DeserializeObject<Issue5>(
        response
      );
    }

    /// <summary>
    /// Sends only a status change. The enum member name is used as the status text, for example
    /// Closed becomes "Closed".
    /// </summary>
    private Issue5 SetRfiStatus(string containerId, string rfiId,
      ForgeRFIStatuses status, string comment = "")
    {
      var url =
        InstanceHolder1332.Format(StringTable2.Get(265588),
          containerId, rfiId);
      var request = ApiClient4.CreateRequest(StringTable2.Get(227406),
        url, null, StringTable2.Get(113697), StringTable2.Get(113697), null, FeatureFlags.Get(69940) != 0);
      var statusText = status.ToString();
      // The comment is kept only for Closed. For example, Closed with "done" serializes to
      // {"status":"Closed","closedComments":"done"}, while Open serializes to {"status":"Open"}
      // because the null field is ignored.
      var closedComments = status == ForgeRFIStatuses.Closed ? comment : null;
      var body = new
      {
        status = statusText,
        closedComments = closedComments
      };
      HttpRequestExtensions.ApplyRequestOptions(request,
        ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69948) != 0);
      var settings = SerializerSettingsFactory.Create();
      var contractResolver = DefaultContractResolverFactory.Create();
      DefaultContractResolverNamingStrategySetter.Apply(contractResolver, CamelCaseNamingStrategyFactory.Create());
      ContractResolverSetter.Apply(settings, contractResolver);
      NullValueHandlingSetter.Apply(settings, NullValueHandling.Ignore);
      var json =
        JsonSettingsSerializer.Serialize(
          body,
          settings);
      // Unlike CreateRfi and UpdateRfi, there is no empty-response check here; the raw text goes
      // directly to JsonHelper.Deserialize.
      return JsonHelper.Deserialize<Issue5>(ReadResponse(request,
        json));
    }

    /// <summary>
    /// Sets the status to Open with no comment.
    /// </summary>
    public Issue5 ClearRfiStatus(string containerId, string rfiId)
    {
      return this.SetRfiStatus(containerId, rfiId, ForgeRFIStatuses.Open);
    }

    /// <summary>
    /// Sets the status to Submitted with no comment.
    /// </summary>
    public Issue5 ReopenRfi(string containerId, string rfiId)
    {
      return this.SetRfiStatus(containerId, rfiId, ForgeRFIStatuses.Submitted);
    }

    /// <summary>
    /// Makes exactly the same call as CloseRfi: status Closed, with the comment kept.
    /// </summary>
    public Issue5 UpdateRfiStatusWithReason(string containerId, string rfiId,
      string comment)
    {
      return this.SetRfiStatus(containerId, rfiId, ForgeRFIStatuses.Closed, comment);
    }

    public Issue5 CloseRfi(string containerId, string rfiId,
      string comment)
    {
      return this.SetRfiStatus(containerId, rfiId, ForgeRFIStatuses.Closed, comment);
    }

    /// <summary>
    /// Links an already stored object to an RFI under its display name, with an attachment type
    /// that is fixed from the string table.
    /// </summary>
    public Attachment4 RegisterAttachment(string containerId, string rfiId,
      string objectId, string displayName)
    {
      var url = InstanceHolder1332.Format(StringTable2.Get(265321),
        containerId, rfiId);
      var body = new
      {
        objectId = objectId,
        displayName = displayName,
        attachmentType = StringTable2.Get(265665)
      };
      // The body is serialized once for CreateRequest, and JsonHelper.ToStringOrEmpty(body) is
      // also passed to ReadResponse below.
      var json = JsonSerializer3.Serialize(body);
      var request = ApiClient4.CreateRequest(StringTable2.Get(133338),
        url, null, StringTable2.Get(113697), StringTable2.Get(113697),
        json, FeatureFlags.Get(69972) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request,
        ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(69976) != 0);
      return JsonHelper.Deserialize<Attachment4>(ReadResponse(request,
        JsonHelper.ToStringOrEmpty(body)));
    }

    /// <summary>
    /// Sends one batch containing two keyed triples, the resource id and the attributes string, and
    /// returns the relationships it gets back.
    /// </summary>
    public List<Relationship> UploadItemsBatch(string containerId, string resourceId,
      string attributes)
    {
      var url = OneValueFormatter.Format(StringTable2.Get(265670),
        containerId);
      // The array size and both slot indexes come from FeatureFlags values, so they must stay
      // within the array length or the assignments will throw.
      var resources = TripleRecordArrayFactory.Create(FeatureFlags.Get(69988));
      resources[FeatureFlags.Get(69992)] = new ResourceKey<string, string, string>(StringTable2.Get(265166),
        StringTable2.Get(265205),
        resourceId);
      resources[FeatureFlags.Get(69996)] = new ResourceKey<string, string, string>(StringTable2.Get(265773),
        StringTable2.Get(265842),
        attributes);
      // The outer array holds a single EntityHolder that wraps the resource triples; that nesting
      // gives the shape of the serialized JSON.
      var body = NestedTupleArrayFactory.CreateArray(FeatureFlags.Get(69980));
      body[FeatureFlags.Get(69984)] = new EntityHolder<ResourceKey<string, string, string>[]>(resources);
      var json = JsonSerializer3.Serialize(body);
      var request = ApiClient4.CreateRequest(StringTable2.Get(242922),
        url, null, null, StringTable2.Get(113697), json, FeatureFlags.Get(70000) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request,
        ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70004) != 0);
      return JsonHelper.Deserialize<List<Relationship>>(ReadResponse(request,
        JsonHelper.ToStringOrEmpty(body)));
    }

    /// <summary>
    /// Makes a single request for container-level RFI access data, using the same method string as
    /// the other read requests in this class.
    /// </summary>
    public RfiAccessInfo GetProjectInfo(string containerId)
    {
      var url = OneValueFormatter.Format(StringTable2.Get(265873),
        containerId);
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757),
        url, null, null, null, null, FeatureFlags.Get(70008) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70012) != 0);
      return JsonHelper.Deserialize<RfiAccessInfo>(ReadResponse(request,
        DefaultPath.Value
      ));
    }

    /// <summary>
    /// Private shape used only for snapshot listing results; GetAttachments maps its three
    /// properties to Id, Urn and Name.
    /// </summary>
    private sealed class AttachmentReference
    {
      public string AttachmentId { get; set; }

      public string LineageUrn { get; set; }

      public string DisplayName { get; set; }
    }
  }
}
