/*
 * Turns a JSON response listing projects into ForgeProject objects. ProcessProjectResult
 * deserializes the body into a dictionary and takes one entry from it. That entry holds either an
 * array of project records or a single record, and is normalized to an array of dictionaries. Each
 * record is mapped field by field, partly from nested dictionaries. The two caller-supplied
 * delegates turn raw strings into ProjectPlatform and ProjectType values.
 */
using Talnelia.Bim360.Forge;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace App
{
      internal class ForgeProjectResult
    {
        /// <summary>
        /// Keeps the unparsed body; it is assigned only when the input is non-empty.
        /// </summary>
        public string RawJsonResponse { get; set; }
        public List<ForgeProject> Projects { get; set; }
        internal void ProcessProjectResult(string jsonResponse,Func<string, ProjectType> projectTypeHandler, Func<string, ProjectPlatform> projectTypeHandler1)
        {
            // On null or empty input the method returns before changing any state, so
            // RawJsonResponse and Projects keep their earlier values, which may be null.
            if (string.IsNullOrEmpty(jsonResponse))
                return;
            this.RawJsonResponse = jsonResponse;
            this.Projects = new List<ForgeProject>();
            
            var result = JsonHelper.Deserialize<Dictionary<string, object>>(this.RawJsonResponse);
           
            Dictionary<string, object>[] data =null;
            // The entry may deserialize as an ArrayList of many records or as a single object. The
            // Dictionary indexer throws KeyNotFoundException when the key is absent, so the
            // response must contain it.
            if (result[StringTable.Get(128645)] as ArrayList != null)
               data = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(result[StringTable.Get(128645)])).ToArray();
            else
            {
                // A single record is wrapped into an array, so the mapping below handles both
                // shapes the same way; the array size and slot come from ConstantTable.
                var data1 = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(result[StringTable.Get(128645)]));
                data = new Dictionary<string, object>[ConstantTable.Get(69336)];
                data[ConstantTable.Get(69340)] = data1;
            }
            // Each record is re-serialized into the project's own RawJsonResponse. The other
            // fields are looked up either directly on the record or inside a named sub-dictionary.
            this.Projects = data.Select(token => new ForgeProject
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(token),
                Id = HttpRequestExtensions.GetValueOrDefault<string>(token, StringTable.Get(111219)),
                Type = HttpRequestExtensions.GetValueOrDefault<string>(token, StringTable.Get(6815)),
                Name = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(267928)), StringTable.Get(6642)),
                SelfUrl = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(336209)), StringTable.Get(267617)),
                ForgeType = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(336345)), StringTable.Get(6815)),
                RootFolderId = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(336972)), StringTable.Get(111219)),
                HubId = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(337031)), StringTable.Get(111219)),
                PlatformType =projectTypeHandler1(HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(336437)), StringTable.Get(337076))),
                ContainerId = HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(token, StringTable.Get(337099)), StringTable.Get(111219)),
            }).ToList();
            // ProjectType is derived from the ForgeType already read, so this pass must run after
            // the mapping above has finished.
            this.Projects.ForEach(item => { item.ProjectType = projectTypeHandler(item.ForgeType); });
        }
    }
}
