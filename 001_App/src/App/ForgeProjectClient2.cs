/*
 * Wraps a set of project and folder calls over HTTP, where each public method builds a URL and
 * sometimes a JSON body, creates the request with ApiClient4, applies options from this client
 * through ForgeClientBaseForgeConnectionDataReader.Wrap(this), and then reads the response as
 * text. The steps always run in that order, and FeatureFlags values supply the boolean arguments
 * at each step. Responses are parsed into a ForgeProject or ForgeFolder, re-serialized as combined
 * pages, returned as raw text, or reduced to a yes/no access result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace App
{
    internal sealed class ForgeProjectClient2 : ForgeClientBase
    {
        public ForgeProjectClient2(ForgeSession session) : base(session)
        {
        }

        /// <summary>
        /// If StringChecker.Check fails for project_id against table string 259704, that string is
        /// joined onto it before the URL is formatted, so callers may pass either form. PostJson
        /// does the reverse and trims the id when the check passes.
        /// </summary>
        public ForgeProject GetFirstProject(string hub_id, string project_id)
        {
            project_id = StringChecker.Check(project_id, StringTable2.Get(259704)) ? project_id : SingletonHolder0849.Concat(StringTable2.Get(259704), project_id);
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(218757), InstanceHolder1332.Format(StringTable2.Get(268310), hub_id, project_id), null, null, null, null, FeatureFlags.Get(71496) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71500) != 0);
            // Passes DefaultPath.Value in the slot where CreateFolder passes its request body,
            // because this request carries no body.
            string result = ReadResponse(request, DefaultPath.Value);
            ForgeProjectResult projects = new ForgeProjectResult();
            projects.ProcessProjectResult(result, ForgeClientBase.GetForgeProjectType, ForgeClientBase.GetForgeProjectPlatform);
            // When the response parses to no projects, FirstOrDefault returns the default value
            // rather than throwing.
            return ForgeProjectResultProjectsReader.GetAll(projects).FirstOrDefault();
        }

        public ForgeFolder CreateFolder(string project_id, string folder_name, string parent_id)
        {
            // The body is built once because the same string goes both into the request and into
            // ReadResponse.
            string body = BuildFolderBody(folder_name, parent_id);
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(133338), OneValueFormatter.Format(StringTable2.Get(273216), project_id), null, StringTable2.Get(266088), StringTable2.Get(266088), body, FeatureFlags.Get(71504) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71508) != 0);
            string result = ReadResponse(request, body);
            ForgeFolder folder = new ForgeFolder();
            folder.Load(result);
            return folder;
        }

        /// <summary>
        /// Shares its URL template with FetchContentByType. The two differ only in the filter,
        /// which is empty here, and in the flag. All pages are collected as objects and serialized
        /// back into a single JSON string.
        /// </summary>
        public string FetchContent(string id)
        {
            string url = OneValueFormatter.Format(StringTable2.Get(260321), id);
            return JsonSerializer3.Serialize(GetAllPages<object>(url, "", FeatureFlags.Get(71512) != 0));
        }

        public string FetchContentByType(string id)
        {
            string url = OneValueFormatter.Format(StringTable2.Get(260321), id);
            string filter = StringTable2.Get(274273);
            return JsonSerializer3.Serialize(GetAllPages<object>(url, filter, FeatureFlags.Get(71516) != 0));
        }

        public string DownloadFile(string id, string project_id)
        {
            // Reads through ApiClient4.ReadResponse directly instead of the inherited ReadResponse
            // and returns the raw response text.
            string url = InstanceHolder1332.Format(StringTable2.Get(274336), id, project_id);
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(221490), url, null, null, null, null, FeatureFlags.Get(71520) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71524) != 0);
            return ApiClient4.ReadResponse(ForgeClientBaseForgeConnectionDataReader.Wrap(this), request, DefaultPath.Value);
        }

        /// <summary>
        /// Tries access level 27369 first. If that attempt fails, the result of a second attempt
        /// with level 274433 is returned. If the first attempt succeeds, the method returns
        /// FeatureFlags.Get(71528) != 0.
        /// </summary>
        public bool CheckAccess(string access_token, string project_id)
        {
            if (!TrySubmitAccess(StringTable2.Get(27369)))
            {
                return TrySubmitAccess(StringTable2.Get(274433));
            }
            return FeatureFlags.Get(71528) != 0;

            // Captures access_token and project_id from the enclosing method. The body holds the
            // token and a list of three service maps, each with the same two keys. The maps differ
            // only in the service value and share the given access_level.
            bool TrySubmitAccess(string access_level)
            {
                Dictionary<string, object> body = DictionaryFactory.Create();
                DictionaryWriter.Add(body, StringTable2.Get(262565), access_token);
                List<Dictionary<string, string>> services = ListFactory.Create();
                Dictionary<string, string> first = StringMapFactory.Create();
                DictionaryEntryAdder.Add(first, StringTable2.Get(146520), StringTable2.Get(27360));
                DictionaryEntryAdder.Add(first, StringTable2.Get(274514), access_level);
                ListAdder.Invoke(services, first);
                Dictionary<string, string> second = StringMapFactory.Create();
                DictionaryEntryAdder.Add(second, StringTable2.Get(146520), StringTable2.Get(274527));
                DictionaryEntryAdder.Add(second, StringTable2.Get(274514), access_level);
                ListAdder.Invoke(services, second);
                Dictionary<string, string> third = StringMapFactory.Create();
                DictionaryEntryAdder.Add(third, StringTable2.Get(146520), StringTable2.Get(274538));
                DictionaryEntryAdder.Add(third, StringTable2.Get(274514), access_level);
                ListAdder.Invoke(services, third);
                DictionaryWriter.Add(body, StringTable2.Get(274497), services);
                string json = JsonSerializer3.Serialize(body);
                // The URL is made of three parts, with project_id in the middle.
                string url = ThreeStringConcatenator.Concat(StringTable2.Get(274581), project_id, StringTable2.Get(274646));
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(133338), url, null, null, StringTable2.Get(113697), json, FeatureFlags.Get(71544) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71548) != 0);
                try
                {
                    // An attempt counts as success only when the response deserializes to a
                    // non-null User2, so an empty or null body counts as failure.
                    return JsonConvert.DeserializeObject<User2>(ApiClient4.ReadResponse(ForgeClientBaseForgeConnectionDataReader.Wrap(this), request, json)) != null;
                }
                catch
                {
                    // Any exception, whether from the request or from deserialization, yields the
                    // flag value instead of propagating.
                    return FeatureFlags.Get(71552) != 0;
                }
            }
        }

        public void PostJson(string project_id, object payload)
        {
            if (StringChecker.Check(project_id, StringTable2.Get(259704)))
            {
                // Trims project_id with ConfigReader.Substring, using a FeatureFlags value as the
                // argument.
                project_id = ConfigReader.Substring(project_id, FeatureFlags.Get(71532));
            }
            string url = SingletonHolder0849.Concat(StringTable2.Get(274446), project_id);
            string body = JsonSerializer3.Serialize(payload);
            HttpWebRequest request = ApiClient4.CreateRequest(StringTable2.Get(227406), url, null, null, StringTable2.Get(113697), body, FeatureFlags.Get(71536) != 0);
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeClientBaseForgeConnectionDataReader.Wrap(this), FeatureFlags.Get(71540) != 0);
            // The response text is read but not used.
            ApiClient4.ReadResponse(ForgeClientBaseForgeConnectionDataReader.Wrap(this), request, body);
        }

        /// <summary>
        /// Builds a nested dictionary tree. The root holds a version map and a data map, and data
        /// holds a kind value, an attributes map with folder_name, and relationships whose parent
        /// entry carries its own data map with a kind value and parent_id.
        /// </summary>
        private static string BuildFolderBody(string folder_name, string parent_id)
        {
            Dictionary<string, object> root = DictionaryFactory.Create();
            Dictionary<string, object> jsonapi = DictionaryFactory.Create();
            DictionaryWriter.Add(jsonapi, StringTable2.Get(186769), StringTable2.Get(12716));
            DictionaryWriter.Add(root, StringTable2.Get(267898), jsonapi);
            Dictionary<string, object> data = DictionaryFactory.Create();
            DictionaryWriter.Add(data, StringTable2.Get(6815), StringTable2.Get(273201));
            Dictionary<string, object> attributes = DictionaryFactory.Create();
            DictionaryWriter.Add(attributes, StringTable2.Get(6642), folder_name);
            DictionaryWriter.Add(data, StringTable2.Get(267928), attributes);
            Dictionary<string, object> relationships = DictionaryFactory.Create();
            Dictionary<string, object> parent = DictionaryFactory.Create();
            Dictionary<string, object> parent_data = DictionaryFactory.Create();
            DictionaryWriter.Add(parent_data, StringTable2.Get(6815), StringTable2.Get(267913));
            DictionaryWriter.Add(parent_data, StringTable2.Get(111219), parent_id);
            // Key 128645 is reused here for the parent's data and again at the root for the main
            // data map, so the same key appears at two levels.
            DictionaryWriter.Add(parent, StringTable2.Get(128645), parent_data);
            DictionaryWriter.Add(relationships, StringTable2.Get(145072), parent);
            DictionaryWriter.Add(data, StringTable2.Get(268086), relationships);
            DictionaryWriter.Add(root, StringTable2.Get(128645), data);
            // Serialized through JsonHelper.ToStringOrEmpty.
            return JsonHelper.ToStringOrEmpty(root);
        }
    }
}
