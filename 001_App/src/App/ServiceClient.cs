/*
 * Wraps a remote storage service through a set of request methods built on ForgeClientBase.
 * FetchItem loads an item and attaches the highest-versioned file that matches a code. TryVerify
 * and TryVerifyLegacy can first consult FetchValue, then post a built document and map the reply
 * to integer result codes. SubmitRecord sends a dictionary-based payload and logs failures. Every
 * request follows the same order: create it with ApiClient4, apply this client's connection
 * options, pass it to ReadResponse, then parse the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App;

/// <summary>
/// Holds no state of its own; all connection data comes from the session given to the base class
/// and is reached through ForgeClientBaseForgeConnectionDataReader.Wrap(this).
/// </summary>
internal sealed class ServiceClient : ForgeClientBase
{
    public ServiceClient(ForgeSession session)
        : base(session)
    {
    }

    /// <summary>
    /// Parses one raw response two ways: FolderListing2 supplies the item and LinkHeaderParser
    /// supplies the candidate files.
    /// </summary>
    public StorageItem FetchItem(string containerId, string code)
    {
        var request = ApiClient4.CreateRequest(
            StringTable2.Get(218757),
            InstanceHolder1332.Format(StringTable2.Get(273547), containerId, code),
            null, null, null, null, FeatureFlags.Get(71328) != 0);
        // Options from this client's connection are applied before the request is handed to
        // ReadResponse, and the same pattern repeats in every request method below.
        HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71332) != 0);
        var result = ReadResponse(request, DefaultPath.Value);
        var listing = new FolderListing2();
        // The same raw result feeds both the listing and the parser, so a single round trip
        // provides both the item and its files.
        listing.PopulateItems(result);
        var parser = new LinkHeaderParser();
        parser.PopulateItems(result, DefaultPath.Value);
        // Only the first item in the listing is used, and any further items are ignored.
        var item = UmberHolder2.Invoke(listing)
            .FirstOrDefault();
        // Replaces a null versions list with a fresh empty one, so the add at the end has a list
        // to write into.
        StorageItemVersionsSetter.Invoke(item, StorageItemVersionsReader.Invoke(item) ?? FileMetadata2ListFactory.Create());
        var files = StorageItemVersionsReader.Invoke(item);
        // Keeps only the response files whose link id matches the requested code.
        var matches = ResponseItems.Invoke(parser)
            .Where(file
                => FlagChecker.Matches(ResourceLinkIdReader.Invoke(MetadataItemLinkReader.Invoke(file)), code));
        // Sorting ascending and taking the last entry picks the greatest version number. For
        // example, matches with versions 1, 3 and 2 yield the version 3 file. With no matches the
        // result is null, and that null is what gets appended.
        var latest = matches.OrderBy(file => VersionNumberReader.Invoke(file)).LastOrDefault();
        ListAdder.Invoke(files, latest);
        return item;
    }

    /// <summary>
    /// Runs a fixed sequence of checks and returns an integer from FeatureFlags for each outcome.
    /// Any exception thrown along the way, including one from FetchItem or FetchValue, ends in the
    /// catch and returns its own code.
    /// </summary>
    public int TryVerify(string containerId, string code, bool checkExisting)
    {
        try
        {
            var item = FetchItem(containerId, code);
            // An item whose display name ends with the table suffix short-circuits before any
            // verification request is sent.
            if (SuffixMatcher.Matches(StorageItemDisplayNameReader.GetValue(item), StringTable2.Get(273608)))
            {
                return FeatureFlags.Get(71336);
            }

            // With checkExisting set, a value already matching either of two table strings returns
            // early and skips the post below.
            if (checkExisting)
            {
                var existing = FetchValue(containerId, code);
                if (existing != null)
                {
                    if (FlagChecker.Matches(ServiceHolder077.Invoke(existing), StringTable2.Get(273669)) || FlagChecker.Matches(ServiceHolder077.Invoke(existing), StringTable2.Get(17752)))
                    {
                        return FeatureFlags.Get(71340);
                    }
                }
            }
            var url = OneValueFormatter.Concat(StringTable2.Get(273690), containerId);
            var body = BuildVerifyPayload(code);
            var request = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(71344) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71348) != 0);
            // The reply is read as a loose dictionary. If the top-level key is missing, value
            // stays null and that null is what the comparisons below receive.
            var response = JsonHelper.Deserialize<Dictionary<string, object>>(ReadResponse(request, body));
            object value = null;
            KeyLookup.TryGet(response, StringTable2.Get(128645), ref value);
            if (value != null)
            {
                // Descends two levels of nested dictionaries before reading the final key,
                // overwriting the top-level value.
                response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(128645));
                response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(267928));
                KeyLookup.TryGet(response, StringTable2.Get(6508), ref value);
            }
            // The second comparison string is the same one used in the existing-value check above,
            // so both checks accept it.
            if (FlagChecker.Matches(ServiceHolder077.Invoke(value), StringTable2.Get(273749)) || FlagChecker.Matches(ServiceHolder077.Invoke(value), StringTable2.Get(17752)))
            {
                return FeatureFlags.Get(71352);
            }
            return FeatureFlags.Get(71356);
        }
        catch
        {
            return FeatureFlags.Get(71360);
        }
    }

    /// <summary>
    /// Follows the same path as TryVerify. It differs only in the payload builder and in the
    /// FeatureFlags ids behind each return code, so a change to one method's flow usually needs
    /// mirroring here.
    /// </summary>
    public int TryVerifyLegacy(string containerId, string code, bool checkExisting)
    {
        try
        {
            var item = FetchItem(containerId, code);
            if (SuffixMatcher.Matches(StorageItemDisplayNameReader.GetValue(item), StringTable2.Get(273608)))
            {
                return FeatureFlags.Get(71364);
            }

            if (checkExisting)
            {
                var existing = FetchValue(containerId, code);
                if (existing != null)
                {
                    if (FlagChecker.Matches(ServiceHolder077.Invoke(existing), StringTable2.Get(273669)) || FlagChecker.Matches(ServiceHolder077.Invoke(existing), StringTable2.Get(17752)))
                    {
                        return FeatureFlags.Get(71368);
                    }
                }
            }
            var url = OneValueFormatter.Concat(StringTable2.Get(273690), containerId);
            var body = BuildLegacyVerifyPayload(code);
            var request = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(71372) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71376) != 0);
            var response = JsonHelper.Deserialize<Dictionary<string, object>>(ReadResponse(request, body));
            object value = null;
            KeyLookup.TryGet(response, StringTable2.Get(128645), ref value);
            if (value != null)
            {
                response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(128645));
                response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(267928));
                KeyLookup.TryGet(response, StringTable2.Get(6508), ref value);
            }
            if (FlagChecker.Matches(ServiceHolder077.Invoke(value), StringTable2.Get(273749)) || FlagChecker.Matches(ServiceHolder077.Invoke(value), StringTable2.Get(17752)))
            {
                return FeatureFlags.Get(71380);
            }
            return FeatureFlags.Get(71384);
        }
        catch
        {
            return FeatureFlags.Get(71388);
        }
    }

    /// <summary>
    /// Performs the same request and nested extraction as the verification methods but returns the
    /// raw value instead of a code. The result is null when the top-level key is absent. Unlike the
    /// Try methods, it does not catch exceptions, so callers receive them directly.
    /// </summary>
    internal object FetchValue(string containerId, string code)
    {
        var url = OneValueFormatter.Concat(StringTable2.Get(273690), containerId);
        var body = BuildValueQuery(code);
        var request = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(71392) != 0);
        HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71396) != 0);
        var response = JsonHelper.Deserialize<Dictionary<string, object>>(ReadResponse(request, body));
        object value = null;
        KeyLookup.TryGet(response, StringTable2.Get(128645), ref value);
        if (value != null)
        {
            response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(128645));
            response = HttpRequestExtensions.GetDictionary(response, StringTable2.Get(267928));
            KeyLookup.TryGet(response, StringTable2.Get(6508), ref value);
        }
        return value;
    }

    /// <summary>
    /// Assembles a document from nested parts: a component type goes into an extension, which
    /// becomes the data attributes. A one-element resource list carrying the code becomes a
    /// collection, then a relationship linked to the data, and the data is set on the document.
    /// </summary>
    private static string BuildValueQuery(string code)
    {
        var document = new JsonApiDocument();
        var data = new ResourceData();
        var extension = new ExtensionHolder();
        var component = new ComponentInfo();
        ComponentTypeSetter.Invoke(component, StringTable2.Get(273768));
        ExtensionSetter.Invoke(extension, component);
        ResourceDataAttributesSetter.Invoke(data, extension);
        var relationship = new ResourceHolder();
        var collection = new ResourceCollection();
        var items = ResourceItemListFactory.Create();
        var resource = new ResourceItem();
        ResourceItemIdSetter.Invoke(resource, code);
        ListAdder.Invoke(items, resource);
        ResourceCollectionDataSetter.Invoke(collection, items);
        ResourceHolderResourcesSetter.Invoke(relationship, collection);
        ResourceLinker.Invoke(data, relationship);
        JsonApiDocumentDataSetter.Invoke(document, data);
        return JsonHelper.ToStringOrEmpty(document);
    }

    /// <summary>
    /// Builds the same structure as BuildValueQuery; only the component type string differs.
    /// </summary>
    private static string BuildVerifyPayload(string code)
    {
        var document = new JsonApiDocument();
        var data = new ResourceData();
        var extension = new ExtensionHolder();
        var component = new ComponentInfo();
        ComponentTypeSetter.Invoke(component, StringTable2.Get(273861));
        ExtensionSetter.Invoke(extension, component);
        ResourceDataAttributesSetter.Invoke(data, extension);
        var relationship = new ResourceHolder();
        var collection = new ResourceCollection();
        var items = ResourceItemListFactory.Create();
        var resource = new ResourceItem();
        ResourceItemIdSetter.Invoke(resource, code);
        ListAdder.Invoke(items, resource);
        ResourceCollectionDataSetter.Invoke(collection, items);
        ResourceHolderResourcesSetter.Invoke(relationship, collection);
        ResourceLinker.Invoke(data, relationship);
        JsonApiDocumentDataSetter.Invoke(document, data);
        return JsonHelper.ToStringOrEmpty(document);
    }

    /// <summary>
    /// Builds the same structure again with a third component type string, used by TryVerifyLegacy.
    /// </summary>
    private static string BuildLegacyVerifyPayload(string code)
    {
        var document = new JsonApiDocument();
        var data = new ResourceData();
        var extension = new ExtensionHolder();
        var component = new ComponentInfo();
        ComponentTypeSetter.Invoke(component, StringTable2.Get(273942));
        ExtensionSetter.Invoke(extension, component);
        ResourceDataAttributesSetter.Invoke(data, extension);
        var relationship = new ResourceHolder();
        var collection = new ResourceCollection();
        var items = ResourceItemListFactory.Create();
        var resource = new ResourceItem();
        ResourceItemIdSetter.Invoke(resource, code);
        ListAdder.Invoke(items, resource);
        ResourceCollectionDataSetter.Invoke(collection, items);
        ResourceHolderResourcesSetter.Invoke(relationship, collection);
        ResourceLinker.Invoke(data, relationship);
        JsonApiDocumentDataSetter.Invoke(document, data);
        return JsonHelper.ToStringOrEmpty(document);
    }

    /// <summary>
    /// Returns a FeatureFlags-derived boolean on every path, including the catch, rather than
    /// signalling failure by exception.
    /// </summary>
    public bool SubmitRecord(string containerId, string code, string value)
    {
        try
        {
            // A null, empty or whitespace value returns before any request is built.
            if (StringNullOrWhiteSpaceChecker.Check(value))
            {
                return FeatureFlags.Get(71400) != 0;
            }

            // The value is transformed before use. Because the variable is reassigned, the error
            // log below shows the transformed value when a failure happens after this line.
            value = InstanceHolder10610.Invoke(value);
            // Uses the same URL format as FetchItem, so submission targets the same container and
            // code address.
            var url = InstanceHolder1332.Format(StringTable2.Get(273547), containerId, code);
            var body = BuildSubmitPayload(code, value);
            var request = ApiClient4.CreateRequest(StringTable2.Get(227406), url, null, null, StringTable2.Get(266088), body, FeatureFlags.Get(71404) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71408) != 0);
            var result = ReadResponse(request, body);
            return FeatureFlags.Get(71412) != 0;
        }
        catch (Exception ex)
        {
            // Logging happens only when the connection supplies a logger; otherwise the exception
            // is silently turned into the return value.
            var logger = QueryBuilder2.Invoke(ForgeClientBaseForgeConnectionDataReader.Wrap(this));
            if (logger != null)
            {
                // Label strings and the three arguments alternate in a string array whose size and
                // slot indexes all come from FeatureFlags, and the array is concatenated into one
                // message.
                var parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(71416));
                parts[FeatureFlags.Get(71420)] = StringTable2.Get(274037);
                parts[FeatureFlags.Get(71424)] = containerId;
                parts[FeatureFlags.Get(71428)] = StringTable2.Get(274098);
                parts[FeatureFlags.Get(71432)] = code;
                parts[FeatureFlags.Get(71436)] = StringTable2.Get(274121);
                parts[FeatureFlags.Get(71440)] = value;
                parts[FeatureFlags.Get(71444)] = StringTable2.Get(81036);
                ErrorWithExceptionLogger.Log(logger, StringConcatenator.Concat(parts), ex);
            }
            return FeatureFlags.Get(71448) != 0;
        }
    }

    /// <summary>
    /// Uses plain dictionaries and JsonSerializer3 instead of the typed document classes. A type
    /// dictionary sits under one key, and an attributes dictionary holding a fixed pair, the code
    /// and a nested properties dictionary with the value sits under another.
    /// </summary>
    private static string BuildSubmitPayload(string code, string value)
    {
        var payload = DictionaryFactory.Create();
        var type = DictionaryFactory.Create();
        DictionaryWriter.Add(type, StringTable2.Get(186769), StringTable2.Get(12716));
        DictionaryWriter.Add(payload, StringTable2.Get(267898), type);
        var attributes = DictionaryFactory.Create();
        DictionaryWriter.Add(attributes, StringTable2.Get(6815), StringTable2.Get(262087));
        DictionaryWriter.Add(attributes, StringTable2.Get(111219), code);
        var properties = DictionaryFactory.Create();
        DictionaryWriter.Add(properties, StringTable2.Get(163679), value);
        // Reuses the same key that the verification replies are descended through, placing the
        // properties one level inside the attributes.
        DictionaryWriter.Add(attributes, StringTable2.Get(267928), properties);
        DictionaryWriter.Add(payload, StringTable2.Get(128645), attributes);
        return JsonSerializer3.Serialize(payload);
    }
}
