/*
 * Pages through an issue endpoint and gathers every returned issue into one list. Both methods
 * flatten the caller's headers into one string, then loop: each request sends that string plus the
 * current start offset, the paging total in the response decides whether another page follows, and
 * the page's issues are parsed and appended. The methods differ in endpoint, in how the path
 * argument is prepared, and in which response class parses each page.
 */
using System.Collections.Generic;
using System.Net;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        public List<Issue2> FetchItems(string url, Dictionary<string, string> headers)
        {
            List<Issue2> files = new List<Issue2>();
            int start = ConstantTable.Get(70456);
            bool hasMore = ConstantTable.Get(70460) != 0;
            // Pairs with an empty key or value are skipped; with null headers this stays empty and
            // requests carry only the offset.
            string requestHeaders = string.Empty;

            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (!string.IsNullOrEmpty(header.Key) && !string.IsNullOrEmpty(header.Value))
                    {
                        requestHeaders += string.Format(StringTable.Get(269805), header.Key, header.Value);
                    }
                }
            }

            while (hasMore)
            {
                // The offset text is appended after the flattened headers, so both travel in the
                // same argument.
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable.Get(218757), StringTable.Get(269838) + url, requestHeaders + (StringTable.Get(268552) + start), null, null, null, ConstantTable.Get(70464) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeConnectionData, ConstantTable.Get(70468) != 0);
                string resp = ReadResponse(request, string.Empty);

                JsonHelper.Deserialize<Dictionary<string, object>>(resp).TryGetValue(StringTable.Get(121212), out object result);
                JsonHelper.Deserialize<Dictionary<string, object>>(resp).TryGetValue(StringTable.Get(268593), out object paging);
                JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(paging)).TryGetValue(StringTable.Get(268614), out string total);
                // The flag compares the offset just requested, before it advances, with the total;
                // a missing or non-numeric total counts as 0. Example: total 120 and start 100
                // give 100 > 120 false, so 0, and that 0 is matched against the table constant.
                hasMore = (start > (int.TryParse(total, out int totalCount) ? totalCount : 0) ? 1 : 0) == ConstantTable.Get(70472);
                start += ConstantTable.Get(70476);
                // A page lacking the result field ends the whole call with null, discarding pages
                // already collected.
                if (result == null) { return null; }
                IssueResponse ctx = new IssueResponse();
                ctx.ParseResponse(resp);
                files.AddRange(ctx.Issues);
            }

            // An empty list means the loop never ran or every page was empty, while null means
            // some page lacked results.
            return files;
        }

        public List<Issue2> FetchFilteredItems(string folderPath, Dictionary<string, string> headers)
        {
            List<Issue2> files = new List<Issue2>();
            int start = ConstantTable.Get(70480);
            bool hasMore = ConstantTable.Get(70484) != 0;
            // The folder path goes through NormalizeValue before it is joined onto the endpoint
            // prefix.
            string encodedPath = NormalizeValue(folderPath);
            string requestHeaders = string.Empty;

            // Headers are flattened only when their count exceeds a table threshold; otherwise
            // requests carry just the offset.
            if (headers != null && headers.Count > ConstantTable.Get(70488))
            {
                foreach (var header in headers)
                {
                    if (!string.IsNullOrEmpty(header.Key) && !string.IsNullOrEmpty(header.Value))
                    {
                        requestHeaders += string.Format(StringTable.Get(269805), header.Key, header.Value);
                    }
                }
            }

            while (hasMore)
            {
                HttpWebRequest request = ApiClient4.CreateRequest(StringTable.Get(218757), StringTable.Get(269901) + encodedPath, requestHeaders + (StringTable.Get(268552) + start), null, null, null, ConstantTable.Get(70492) != 0);
                HttpRequestExtensions.ApplyRequestOptions(request, ForgeConnectionData, ConstantTable.Get(70496) != 0);
                string resp = ReadResponse(request, string.Empty);

                JsonHelper.Deserialize<Dictionary<string, object>>(resp).TryGetValue(StringTable.Get(268593), out object paging);
                JsonHelper.Deserialize<Dictionary<string, string>>(JsonHelper.ToStringOrEmpty(paging)).TryGetValue(StringTable.Get(268614), out string total);
                hasMore = (start > (int.TryParse(total, out int totalCount) ? totalCount : 0) ? 1 : 0) == ConstantTable.Get(70500);
                start += ConstantTable.Get(70504);
                // The paging variable is reused here to hold the result field, and the same null
                // rule as FetchItems follows.
                JsonHelper.Deserialize<Dictionary<string, object>>(resp).TryGetValue(StringTable.Get(121212), out paging);
                if (paging == null) { return null; }
                IssuesResponse ctx = new IssuesResponse();
                ctx.PopulateIssues(resp);
                files.AddRange(ctx.Issues);
            }

            return files;
        }
    }
}
