/*
 * Base for API clients that share one session: every request is built through ApiClient4, given
 * session options by HttpRequestExtensions.ApplyRequestOptions and read through ReadResponse. It
 * also maps project id prefixes to project types and back, gives a region URL prefix, collects
 * paged list results into one list, and sends JSON requests. The ForgeConnectionData session is
 * set once in the constructor and read by all request paths.
 */
using System;
using System.Net;
using Talnelia.Bim360.Forge;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace App
{
    internal class ForgeClientBase
    {
        protected internal ForgeSession ForgeConnectionData { get; private set; }
        protected ForgeClientBase(ForgeSession forgeConnectionData)
        {
            this.ForgeConnectionData = forgeConnectionData;
        }

        /// <summary>
        /// Every request in this class is read through here, so the stored session always travels
        /// with it.
        /// </summary>
        protected internal string ReadResponse(HttpWebRequest httpWebRequest, string method)
        {
            return ApiClient4.ReadResponse(this.ForgeConnectionData, httpWebRequest, method);
        }

        public static ProjectType GetForgeProjectType(string projectId)
        {
            // Only the first two characters count, case-insensitively: "A.123" lowers to "a." and
            // gives BIM360. An id shorter than two characters makes Substring throw.
            switch (projectId.ToLower().Substring(0, 2))
            {
                case "a.":
                    {
                        return ProjectType.BIM360;
                    }

                case "b.":
                    {
                        return ProjectType.ACC;
                    }

                default:
                    {
                        return ProjectType.Other;
                    }
            }
        }

        /// <summary>
        /// Reverse of GetForgeProjectType for BIM360 and ACC; Other and any other value give an
        /// empty string.
        /// </summary>
        protected static string GetProjectTypeLabel(ProjectType projectType)
        {
            switch (projectType)
            {
                case ProjectType.BIM360:
                    {
                        return "a.";
                    }

                case ProjectType.ACC:
                    {
                        return "b.";
                    }

                default:
                    {
                        return "";
                    }
            }
        }

        protected string GetServerRegionCode()
        {
            // Only EU yields a prefix; every other location yields an empty string.
            switch (this.ForgeConnectionData.ServerLocation)
            {
                case ServerLocation.EU:
                    {
                        return "https://eu.";
                    }

                default:
                    {
                        return "";
                    }
            }
        }

        public static ProjectPlatform GetForgeProjectPlatform(string projectType)
        {
            // The match is exact and case-sensitive, so "acc" gives Unknown.
            switch (projectType)
            {
                case "BIM360":
                    {
                        return ProjectPlatform.BIM360;
                    }

                case "ACC":
                    {
                        return ProjectPlatform.ACC;
                    }

                default:
                    {
                        return ProjectPlatform.Unknown;
                    }
            }
        }

        protected string NormalizeValue(string language)
        {
            return language.IfNotNullThenWrapInCondition("?accept-language=", "");
        }

        public List<T> GetAllPages<T>(string url, string language = "", bool sortByCreateTimeAsc = false)
        {
            // Page size is fixed at 50, and offset moves forward by that much after each request.
            int limit = 50;
            int offset = 0;
            bool hasMoreResult = true;
            List<T> results = new List<T>();
            while (hasMoreResult)
            {
                string fullQuery = $"?offset={offset}&limit={limit}";
                // Substring(1) drops the first character of the normalized value, so it can follow
                // the paging query after an ampersand.
                string query = language.IsNullOrEmpty()
                    ? ""
                    : $"&{this.NormalizeValue(language).Substring(1)}";
                var fullUrl = $"{url}{fullQuery}{query}";
                // sortByCreateTimeAsc is also passed on as allowAutoRedirect and to
                // ApplyRequestOptions.
                HttpWebRequest httpWebRequest = ApiClient4.CreateRequest(url: fullUrl, accept: "application/json", allowAutoRedirect: sortByCreateTimeAsc);
                HttpRequestExtensions.ApplyRequestOptions(httpWebRequest, this.ForgeConnectionData, sortByCreateTimeAsc);

                PagedResult<T> query2 = JsonConvert.DeserializeObject<PagedResult<T>>(ReadResponse(httpWebRequest, string.Empty));
                results.AddRange(query2.Results);
                // With 120 total results, offsets 0 and 50 continue (120 > 50, 120 > 100) and
                // offset 100 stops (120 > 150 fails): three requests. When sortByCreateTimeAsc is
                // true, only the first page is read.
                hasMoreResult = sortByCreateTimeAsc ? false : query2.Pagination.TotalResults > offset + limit;
                offset += limit;
            }
            return results;
        }

        /// <summary>
        /// Sends a JSON request (the body serialized when there is one) and reads the reply
        /// JSON as T.
        /// </summary>
        protected T Send<T>(string method, string url, object body)
        {
            return JsonConvert.DeserializeObject<T>(Send(method, url, body));
        }

        protected string Send(string method, string url, object body)
        {
            // A null body sends no JSON and no content type.
            string json = body == null ? null : JsonConvert.SerializeObject(body);
            HttpWebRequest request = ApiClient4.CreateRequest(method, url, null, "application/json", json == null ? null : "application/json");
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeConnectionData, false);
            // The serialized body, or null, is the second argument to ReadResponse.
            return ReadResponse(request, json);
        }
    }
}
