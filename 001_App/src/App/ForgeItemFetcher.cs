/*
 * Fetches Forge items over HTTP and returns the first item parsed from each response, or the
 * default value when none is parsed. Each public method follows the same path: build a request
 * with ApiClient4.CreateRequest, apply options from this client's connection data, read the
 * response with ReadResponse, feed it to a new LinkHeaderParser, then take the first of
 * ResponseItems. The two project methods first build a JSON body from nested dictionaries
 * serialized by JsonHelper.ToStringOrEmpty. No state is kept between calls beyond the session
 * passed to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Talnelia.Bim360.Forge;

namespace App
{
    internal sealed class ForgeItemFetcher : ForgeClientBase
    {
        public ForgeItemFetcher(ForgeSession session) : base(session)
        {
        }

        public FileMetadata2 FetchFirstItem(string projectId, string itemId)
        {
            // The path is formatted from projectId and the URL-encoded itemId, and the body
            // arguments are null, so no payload is sent. Each request reads two separate feature
            // flags, one here and one for the request options; any nonzero flag value counts as
            // true.
            HttpWebRequest webRequest = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(265030), projectId, UrlEncoder.Encode(itemId)), null, null, null, null, FeatureFlags.Get(71760) != 0);
            HttpRequestExtensions.ApplyRequestOptions(webRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71764) != 0);

            // DefaultPath.Value is passed both to ReadResponse and to PopulateItems, where the
            // project methods pass the payload and itemName instead.
            string response = ReadResponse(webRequest, DefaultPath.Value);
            LinkHeaderParser parser = new LinkHeaderParser();
            parser.PopulateItems(response, DefaultPath.Value);
            // A fresh parser per call means results never leak between requests; an empty parse
            // yields the default rather than throwing.
            return ResponseItems.Get(parser).FirstOrDefault();
        }

        public FileMetadata2 FetchFirstItemForProject(string folderId, string projectId, string itemName, string itemValue)
        {
            // projectId is converted to a ProjectType here and also formatted into the request
            // path, so the same id drives both the URL and the type labels inside the body.
            string payload = BuildProjectItemPayload(folderId, itemName, itemValue, ForgeProjectTypeReader.ToProjectType(projectId));
            // The same table string is passed for two consecutive arguments; the serialized
            // payload is attached as the body.
            HttpWebRequest webRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), OneValueFormatter.Format(StringTable2.Get(277151), projectId), null, StringTable2.Get(266088), StringTable2.Get(266088), payload, FeatureFlags.Get(71768) != 0);
            HttpRequestExtensions.ApplyRequestOptions(webRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71772) != 0);

            string response = ReadResponse(webRequest, payload);
            LinkHeaderParser parser = new LinkHeaderParser();
            parser.PopulateItems(response, itemName);
            return ResponseItems.Get(parser).FirstOrDefault();
        }

        public FileMetadata2 FetchFirstItemForProjectType(string folderId, string projectId, string itemName, string searchValue, string itemValue, bool useDefaultType)
        {
            // The built payload is passed through StringReplacer.Invoke with two fixed strings
            // before it is sent, so the text sent is not the bare JSON from
            // BuildProjectTypePayload.
            string payload = StringReplacer.Invoke(BuildProjectTypePayload(folderId, searchValue, itemValue, ForgeProjectTypeReader.ToProjectType(projectId), useDefaultType), StringTable2.Get(277204), StringTable2.Get(79750));
            HttpWebRequest webRequest = ApiClient4.CreateRequest(StringTable2.Get(133338), OneValueFormatter.Format(StringTable2.Get(277217), projectId), null, StringTable2.Get(266088), StringTable2.Get(266088), payload, FeatureFlags.Get(71776) != 0);
            HttpRequestExtensions.ApplyRequestOptions(webRequest, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71780) != 0);

            string response = ReadResponse(webRequest, payload);
            LinkHeaderParser parser = new LinkHeaderParser();
            parser.PopulateItems(response, itemName);
            return ResponseItems.Get(parser).FirstOrDefault();
        }

        /// <summary>
        /// Returns a two-level dictionary: an inner one holding type and id, stored under the same
        /// key the payload roots use for their main data entry.
        /// </summary>
        private static Dictionary<string, object> CreateDataReference(string type, string id)
        {
            Dictionary<string, object> reference = DictionaryFactory.Create();
            DictionaryWriter.Set(reference, StringTable2.Get(6815), type);
            DictionaryWriter.Set(reference, StringTable2.Get(111219), id);

            Dictionary<string, object> wrapper = DictionaryFactory.Create();
            DictionaryWriter.Set(wrapper, StringTable2.Get(128645), reference);
            return wrapper;
        }

        /// <summary>
        /// Shared by both payload builders so the top-level header entry is identical in each body.
        /// </summary>
        private static Dictionary<string, object> CreateJsonApiHeader()
        {
            Dictionary<string, object> jsonApi = DictionaryFactory.Create();
            DictionaryWriter.Set(jsonApi, StringTable2.Get(186769), StringTable2.Get(12716));
            return jsonApi;
        }

        /// <summary>
        /// Builds a root with three entries: the header, a data object with attributes and
        /// relationships, and an included list holding exactly one version object. folderId is
        /// written into both the data attributes and the version attributes, under different keys.
        /// </summary>
        private static string BuildProjectItemPayload(string folderId, string itemName, string itemValue, ProjectType projectType)
        {
            Dictionary<string, object> root = DictionaryFactory.Create();
            DictionaryWriter.Set(root, StringTable2.Get(267898), CreateJsonApiHeader());

            Dictionary<string, object> data = DictionaryFactory.Create();
            DictionaryWriter.Set(data, StringTable2.Get(6815), StringTable2.Get(262087));

            Dictionary<string, object> attributes = DictionaryFactory.Create();
            DictionaryWriter.Set(attributes, StringTable2.Get(163679), folderId);
            Dictionary<string, object> extension = DictionaryFactory.Create();
            // The extension type is the project type label formatted into a template; the version
            // extension below uses a different template with the same label.
            DictionaryWriter.Set(extension, StringTable2.Get(6815), OneValueFormatter.Format(StringTable2.Get(277276), GetProjectTypeLabel(projectType)));
            DictionaryWriter.Set(extension, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(attributes, StringTable2.Get(267949), extension);
            DictionaryWriter.Set(data, StringTable2.Get(267928), attributes);

            Dictionary<string, object> relationships = DictionaryFactory.Create();
            // This reference uses the same type and id strings as the included version built
            // below, which ties the relationship to that included entry; changing one without the
            // other breaks the link.
            DictionaryWriter.Set(relationships, StringTable2.Get(277323), CreateDataReference(StringTable2.Get(277330), StringTable2.Get(12713)));
            // itemName becomes the id of the second reference, so it must be an identifier the
            // service accepts, not a display text.
            DictionaryWriter.Set(relationships, StringTable2.Get(268113), CreateDataReference(StringTable2.Get(267913), itemName));
            DictionaryWriter.Set(data, StringTable2.Get(268086), relationships);
            DictionaryWriter.Set(root, StringTable2.Get(128645), data);

            List<Dictionary<string, object>> included = DictionaryListFactory.Create();
            Dictionary<string, object> version = DictionaryFactory.Create();
            DictionaryWriter.Set(version, StringTable2.Get(6815), StringTable2.Get(277330));
            DictionaryWriter.Set(version, StringTable2.Get(111219), StringTable2.Get(12713));

            Dictionary<string, object> versionAttributes = DictionaryFactory.Create();
            DictionaryWriter.Set(versionAttributes, StringTable2.Get(6642), folderId);
            Dictionary<string, object> versionExtension = DictionaryFactory.Create();
            DictionaryWriter.Set(versionExtension, StringTable2.Get(6815), OneValueFormatter.Format(StringTable2.Get(277347), GetProjectTypeLabel(projectType)));
            DictionaryWriter.Set(versionExtension, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(versionAttributes, StringTable2.Get(267949), versionExtension);
            DictionaryWriter.Set(version, StringTable2.Get(267928), versionAttributes);

            Dictionary<string, object> versionRelationships = DictionaryFactory.Create();
            // itemValue is the id referenced from the included version, not from the top-level
            // data object.
            DictionaryWriter.Set(versionRelationships, StringTable2.Get(277400), CreateDataReference(StringTable2.Get(273201), itemValue));
            DictionaryWriter.Set(version, StringTable2.Get(268086), versionRelationships);

            ListAdder.Invoke(included, version);
            DictionaryWriter.Set(root, StringTable2.Get(259687), included);

            return JsonHelper.ToStringOrEmpty(root);
        }

        /// <summary>
        /// Builds a body with only the header and one data object, whose type matches the included
        /// version type in BuildProjectItemPayload; there is no included list here.
        /// </summary>
        private static string BuildProjectTypePayload(string folderId, string searchValue, string itemValue, ProjectType projectType, bool useDefaultType)
        {
            Dictionary<string, object> root = DictionaryFactory.Create();
            DictionaryWriter.Set(root, StringTable2.Get(267898), CreateJsonApiHeader());

            Dictionary<string, object> data = DictionaryFactory.Create();
            DictionaryWriter.Set(data, StringTable2.Get(6815), StringTable2.Get(277330));

            Dictionary<string, object> attributes = DictionaryFactory.Create();
            DictionaryWriter.Set(attributes, StringTable2.Get(6642), folderId);
            Dictionary<string, object> extension = DictionaryFactory.Create();
            // When useDefaultType is true, a fixed table string replaces the project-type-based
            // label, so projectType is then ignored for the extension type.
            string extensionType = useDefaultType
                ? StringTable2.Get(277415)
                : OneValueFormatter.Format(StringTable2.Get(277347), GetProjectTypeLabel(projectType));
            DictionaryWriter.Set(extension, StringTable2.Get(6815), extensionType);
            DictionaryWriter.Set(extension, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Set(attributes, StringTable2.Get(267949), extension);
            DictionaryWriter.Set(data, StringTable2.Get(267928), attributes);

            Dictionary<string, object> relationships = DictionaryFactory.Create();
            // searchValue and itemValue become ids of two references with different types; neither
            // is checked for null or empty before serialization.
            DictionaryWriter.Set(relationships, StringTable2.Get(277476), CreateDataReference(StringTable2.Get(262087), searchValue));
            DictionaryWriter.Set(relationships, StringTable2.Get(277400), CreateDataReference(StringTable2.Get(273201), itemValue));
            DictionaryWriter.Set(data, StringTable2.Get(268086), relationships);
            DictionaryWriter.Set(root, StringTable2.Get(128645), data);

            // Returns whatever JsonHelper.ToStringOrEmpty produces; the caller then applies
            // StringReplacer to this text before sending it.
            return JsonHelper.ToStringOrEmpty(root);
        }
    }
}
