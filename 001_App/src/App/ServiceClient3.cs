/*
 * Reads and writes one item within a container through requests built by ApiClient4 with the
 * session's connection options. PostItem and GetItem read the item through one path template, and
 * PostItem adds a paged and optionally filtered query. GetJsonItem reads through a different,
 * URI-escaped path and can continue from a nextLink value. SubmitText sends text to the same path
 * that GetItem reads. Each method deserializes the response text from ReadResponse into its own
 * result type.
 */
using Newtonsoft.Json;

namespace App {
  sealed class ServiceClient3 : ForgeClientBase {
    public ServiceClient3(ForgeSession session) : base(session)  {}
    public UploadTicket PostItem(string containerId, string itemId, int pageNumber, string filter, int pageSize)
    {
      // NumberFormatter takes pageNumber by reference, so this call can change it before it is encoded.
      var query = InstanceHolder1332.Format(StringTable2.Get(266636), ValueEncoder.Invoke(NumberFormatter.Invoke(ref pageNumber)), FeatureFlags.Get(70064));
      // A non-empty filter replaces the unfiltered query entirely with a second template, and
      // pageSize enters the query only in this branch.
      if (!StringNullOrEmptyChecker.Invoke(filter))
      {
        var template = StringTable2.Get(266723);
        object[] args = ArrayFactory.Create(FeatureFlags.Get(70068));
        // NumberFormatter runs on pageNumber again here, so a filtered query may carry a different page
        // number than the unfiltered one.
        args[FeatureFlags.Get(70072)] = ValueEncoder.Invoke(NumberFormatter.Invoke(ref pageNumber));
        // This argument slot receives a FeatureFlags number as is rather than an encoded string,
        // and the formatter renders it as it stands.
        args[FeatureFlags.Get(70076)] = FeatureFlags.Get(70080);
        args[FeatureFlags.Get(70084)] = ValueEncoder.Invoke(filter);
        args[FeatureFlags.Get(70088)] = pageSize;
        query = MessageFormatter.Invoke(template, args);
      }
      // The query goes to CreateRequest as a separate argument from the path, and the path is
      // built from the same template that GetItem and SubmitText use.
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(266842), containerId, itemId), query, null, null, null, FeatureFlags.Get(70092) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70096) != 0);
      return JsonHelper.Deserialize<UploadTicket>(ReadResponse(request, DefaultPath.Value));
    }
    public UploadTicket GetItem(string containerId, string itemId)
    {
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(266842), containerId, itemId), null, null, null, null, FeatureFlags.Get(70100) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70104) != 0);
      return JsonHelper.Deserialize<UploadTicket>(ReadResponse(request, DefaultPath.Value));
    }
    public UploadResult2 GetJsonItem(string containerId, string itemId, string nextLink)
    {
      // This query is used whenever nextLink is null or empty.
      var query = OneValueFormatter.Invoke(StringTable2.Get(266933), FeatureFlags.Get(70108));
      if (!StringNullOrEmptyChecker.Invoke(nextLink))
      {
        var template = StringTable2.Get(266976);
        // The separator array's size, slot and character all come from FeatureFlags, and nextLink
        // is split on it. One segment, picked by a flag-valued index, is encoded into the
        // continuation query.
        char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(70112));
        separators[FeatureFlags.Get(70116)] = (char)FeatureFlags.Get(70120);
        query = InstanceHolder1332.Format(template, ValueEncoder.Invoke(StringSplitter.Invoke(nextLink, separators)[FeatureFlags.Get(70124)]), FeatureFlags.Get(70128));
      }
      // Unlike the other requests, this path is passed through UriEscaper before the request is
      // built.
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757), UriEscaper.Invoke(InstanceHolder1332.Format(StringTable2.Get(267041), containerId, itemId)), query, null, null, null, FeatureFlags.Get(70132) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70136) != 0);
      // The response is read with JsonConvert directly instead of JsonHelper, which the other
      // methods use.
      return JsonConvert.DeserializeObject<UploadResult2>(ReadResponse(request, DefaultPath.Value));
    }
    public StorageObject SubmitText(string containerId, string itemId, string text)
    {
      // The text is placed as given between two fixed fragments, without the ValueEncoder step
      // that query values go through.
      var body = ThreeStringConcatenator.Invoke(StringTable2.Get(267136), text, StringTable2.Get(267171));
      var request = ApiClient4.CreateRequest(StringTable2.Get(133338), InstanceHolder1332.Format(StringTable2.Get(266842), containerId, itemId), null, StringTable2.Get(113697), StringTable2.Get(113697), body, FeatureFlags.Get(70140) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70144) != 0);
      return JsonHelper.Deserialize<StorageObject>(ReadResponse(request, DefaultPath.Value));
    }
  }
}
