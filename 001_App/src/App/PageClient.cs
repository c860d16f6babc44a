/*
 * Finds or creates a named field under a container, then writes a value for one item into that
 * field. FetchAndStore drives the flow: RequestPage reads the container's field list, SubmitPage
 * creates a field when no usable id is found, and UploadPage sends the value. Each request method
 * builds its request through ApiClient4 and applies the session's connection options. It then
 * deserializes the response text that ReadResponse returns.
 */
using System.Linq;

namespace App {
  sealed class PageClient : ForgeClientBase {
    public PageClient(ForgeSession session) : base(session)  {}
    public void FetchAndStore(string baseUrl, string containerId, string itemId, string key, string value)
    {
      // The normalized URL feeds all three calls below, so the lookup, the creation and the upload
      // all target the same base.
      var normalizedUrl = NormalizeValue(baseUrl);
      // FieldQueryResultResultsReader pulls the entry list out of the fetched page, and
      // FirstOrDefault keeps the first entry whose name FlagChecker matches against key, or null
      // when nothing matches.
      var field = Enumerable.FirstOrDefault(FieldQueryResultResultsReader.Invoke(RequestPage(normalizedUrl, containerId)), candidate => FlagChecker.Invoke(FieldNameAccessor.Invoke(candidate), key));
      var fieldId = field == null ? DefaultPath.Value : FieldDefinition2IdReader.Invoke(field);
      // An empty id, from no match or from a match whose id is empty, leads to SubmitPage creating
      // a field named key, and the Id it returns becomes the upload target.
      if (StringNullOrEmptyChecker.Invoke(fieldId)) fieldId = IdAccessor.Invoke(SubmitPage(normalizedUrl, containerId, key));
      var result = UploadPage(normalizedUrl, itemId, fieldId, value);
    }
    public FieldQueryResult RequestPage(string baseUrl, string containerId)
    {
      // This uses the same path template as SubmitPage, filled with baseUrl and containerId, so
      // reading fields and creating one address the same container path.
      var request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(265950), baseUrl, containerId), null, null, null, null, FeatureFlags.Get(70016) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70020) != 0);
      return JsonHelper.Deserialize<FieldQueryResult>(ReadResponse(request, DefaultPath.Value));
    }
    public IdValuePair2 SubmitPage(string baseUrl, string containerId, string key)
    {
      var body = BuildFieldBody(key);
      // Unlike RequestPage, this call passes the same StringTable2 entry for both string arguments
      // and supplies the body built from key.
      var request = ApiClient4.CreateRequest(StringTable2.Get(133338), InstanceHolder1332.Format(StringTable2.Get(265950), baseUrl, containerId), null, StringTable2.Get(266088), StringTable2.Get(266088), body, FeatureFlags.Get(70024) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70028) != 0);
      return JsonHelper.Deserialize<IdValuePair2>(ReadResponse(request, DefaultPath.Value));
    }
    public IdValuePair2 UploadPage(string baseUrl, string itemId, string fieldId, string value)
    {
      var body = BuildValueBody(fieldId, value);
      // This path template is filled with itemId instead of containerId, so the value goes to the
      // item and fieldId travels only inside the body.
      var request = ApiClient4.CreateRequest(StringTable2.Get(133338), InstanceHolder1332.Format(StringTable2.Get(266137), baseUrl, itemId), null, StringTable2.Get(266088), StringTable2.Get(266088), body, FeatureFlags.Get(70032) != 0);
      HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(70036) != 0);
      return JsonHelper.Deserialize<IdValuePair2>(ReadResponse(request, DefaultPath.Value));
    }
    static string BuildFieldBody(string key)
    {
      return ThreeStringConcatenator.Invoke(StringTable2.Get(266281), key, StringTable2.Get(266346));
    }
    static string BuildValueBody(string fieldId, string value)
    {
      // The array size and every slot index come from FeatureFlags, and fixed StringTable2
      // fragments sit around fieldId and value before the parts are joined into one body string.
      var parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(70040));
      parts[FeatureFlags.Get(70044)] = StringTable2.Get(266465);
      parts[FeatureFlags.Get(70048)] = fieldId;
      parts[FeatureFlags.Get(70052)] = StringTable2.Get(266528);
      parts[FeatureFlags.Get(70056)] = value;
      parts[FeatureFlags.Get(70060)] = StringTable2.Get(266595);
      return StringConcatenator.Invoke(parts);
    }
  }
}
