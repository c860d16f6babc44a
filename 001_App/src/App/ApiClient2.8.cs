using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace App
{
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Sends the given project settings to the settings address of the project, the same way
        /// SearchResources updates an existing project.
        /// </summary>
        private Project2 UpdateProject(long projectId, Project2 project)
        {
            HttpClient client = ApiGateway.CreateClient(logger, AuthService.Token, CurrentCompany.id, UseSandbox, true, null);
            StringContent content = new StringContent(JsonSerializer3.Invoke(project), System.Text.Encoding.UTF8, StringTable2.Get(113697));
            return ApiClient.SendRequest<Project2>(client, StringTable2.Get(227406), OneValueFormatter.Invoke(ApiConstants.ProjectEndpoints.ProjectSettingsUrl, projectId), null, content, null, HttpResponseMessageActionHolder.Value);
        }

        /// <summary>
        /// Reads the reviews of the item, so a missing item fails before anything is posted to it.
        /// </summary>
        private void CheckEntry(long id)
        {
            ListEntriesForId(id);
        }

        /// <summary>
        /// Collects the companies of a listing that are active; filled from several threads.
        /// </summary>
        private sealed class LinkCollector
        {
            public ApiClient2 Owner;
            public ConcurrentBag<AppGroup> Links;

            internal void AddIfAllowed(AppGroup company)
            {
                if (company.is_active)
                {
                    Links.Add(company);
                }
            }
        }

        /// <summary>
        /// Checks the replies of the account listing; a failed reply throws with its body.
        /// </summary>
        private sealed class ResponseValidator
        {
            public ApiClient2 Owner;
            public string ResourceName;

            internal void EnsureSuccess(HttpResponseMessage response, string body)
            {
                ApiClient3.ThrowResponseError<AppInstall[]>(response, body);
            }

            internal bool IsRedirect(AppInstall install)
            {
                return install.AppUid == Owner.ClientId;
            }
        }

        /// <summary>
        /// The hosts a project search may reuse and the suffix a reused project ends with.
        /// </summary>
        private sealed class AllowlistFilter
        {
            public List<string> AllowedHosts;
            public string HostSuffix;

            internal bool IsAllowed(Project2 project)
            {
                return AllowedHosts.Contains(project.name);
            }

            internal bool EndsWithSuffix(Project2 project)
            {
                return project.name != null && project.name.EndsWith(HostSuffix, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The project names already seen in a search.
        /// </summary>
        private sealed class SearchTally
        {
            public HashSet<string> VisitedUrls;

            internal bool IsVisited(string host)
            {
                return VisitedUrls.Contains(host);
            }
        }

        /// <summary>
        /// The submittal address a status name is looked for at the start of.
        /// </summary>
        private sealed class PrefixMatcher
        {
            public string filterUrl;

            internal bool StartsWithPrefix(string status)
            {
                return filterUrl.StartsWith(status, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The status value read from a response filter.
        /// </summary>
        private sealed class ResponseFilterState
        {
            public string statusValue;

            internal bool MatchesScheme(Approver2 approver)
            {
                return approver.Response != null && string.Equals(approver.Response.Name, statusValue, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The entries of a submittal detail list that carry a known key.
        /// </summary>
        private sealed class KeyLookup
        {
            public HashSet<string> KnownKeys;

            internal bool HasKey(Dictionary<string, object> record)
            {
                return KnownKeys.Contains(Convert.ToString(record[StringTable.Get(6474)]));
            }
        }

        internal sealed partial class DelegateCache
        {
            internal Triple<int, bool, int> MakeTriple(int count)
            {
                return new Triple<int, bool, int>(count, true, count);
            }

            internal bool IsValidRecord(Dictionary<string, object> record)
            {
                return record != null && record.ContainsKey(StringTable.Get(6474));
            }

            internal string GetRecordText(Dictionary<string, object> record)
            {
                return Convert.ToString(record[StringTable.Get(6474)]);
            }

            internal bool IsNonEmpty(string text)
            {
                return !string.IsNullOrEmpty(text);
            }

            internal string[] SplitFilterLine(string line)
            {
                return line.Split('=');
            }

            internal bool HasPairParts(string[] parts)
            {
                return parts.Length == 2;
            }

            internal string GetPairKey(string[] parts)
            {
                return parts[0].Trim();
            }

            internal string GetPairValue(string[] parts)
            {
                return parts[1].Trim();
            }

            internal Wrapper<string> WrapString(string value)
            {
                return new Wrapper<string>(value);
            }
        }
    }
}
