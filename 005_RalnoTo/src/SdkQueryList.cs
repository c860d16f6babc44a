using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalnoTo.QueryListService;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// Contains functions that search for metadata. QueryLists respect a users security permissions meaning they will only see results that are in group that the token user is also a part of.
    /// </summary>
    public class SdkQueryList
    {



        /// <summary>
        /// One shared query-list proxy serves every search call; Proxy() replaces it if it faults.
        /// </summary>
        private static QueryListService.QueryListClient _proxy = SdkUtilities.GetQueryListProxy();

        private static QueryListService.QueryListClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetQueryListProxy);









        /// <summary>
        /// Searches for all metadata matching the query in the specified context.
        /// The QueryListRequestInfo class can be used to provide more extensive search results (setting revision, context, filters, order etc)
        /// </summary>
        /// <param name="queryString">Query string, please refer to QueryLanguage support document
        /// for more information on the queryString format</param>
        /// <param name="context">The context to search. If the guid is null it will search the root context</param>
        /// <param name="token">The session token.</param>
        /// <param name="recursiveSearch">Searching recursively from this context</param>
        /// <param name="currentRevisionOnly">Search only the currents revisions (versions); if documents are not versioned the document will always show;
        /// If documents are versioned the current revision will be shown as default; Override this by setting the revision to show in the queryString 
        /// (e.g. (Number,CurrentRevision,Contains,A-1002)) </param>
        /// <returns>If the search was successful returns an SdkResult containing a QueryListResponseInfo. If the search is not successful returns an SdkResult containing the error details.</returns>
        public static SdkResult Search(string queryString, Guid context, bool recursiveSearch, bool currentRevisionOnly, string token)
        {
            // This overload only packs its arguments into a QueryListRequestInfo. Any other
            // request options stay at their defaults.
            QueryListRequestInfo request = new QueryListRequestInfo
            {
                SearchString = queryString,
                SearchContext = context,
                RecursiveSearch = recursiveSearch,
                LatestRevisionOnly = currentRevisionOnly
            };

            //caller passed a query string and context id; call webservice to search for query string in that context
            return Search(request, token);
        }



        /// <summary>
        /// Searches for all metadata matching the query in the specified context.
        /// The QueryListRequestInfo class can be used to provide more extensive search results (setting revision, context, filters, order etc)
        /// </summary>
        /// <param name="request">An object containing the query string and any additional search parameters.</param>
        /// <param name="token">The session token.</param>
        /// <returns>If the search was successful returns an SdkResult containing a QueryListResponseInfo. If the search is not successful returns an SdkResult containing the error details.</returns>
        public static SdkResult Search(QueryListRequestInfo request, string token)
        {
            // Filled by the service through the out parameter. It becomes ResultObject whether or
            // not the search succeeded.
            QueryListResponseInfo resultsIn;

            //
            // call the web service with the query
            //
            OperationResult[] results = Proxy().Retrieve(string.Empty, string.Empty, token, request, out resultsIn);

            //
            // iterate through results and copy all info over to SdkResult
            //
            SdkResult result = new SdkResult
            {
                IndexInBatch = 0,
                ID = results[0].ID,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success,
                ResultObject = resultsIn
            };

            // Only results[0] is read. IndexInBatch is forced to 0 because a single request is
            // sent.
            return result;
        }




        /// <summary>
        /// Searches for all metadata matching the query in the specified context.
        /// The QueryListRequestInfo class can be used to provide more extensive search results (setting revision, context, filters, order etc)
        /// </summary>
        /// <param name="context">The context to search. If the guid is null it will search the root context</param>
        /// <param name="token">The session token.</param>
        /// <returns>If the search was successful returns an SdkResult containing a QueryListResponseInfo. If the search is not successful returns an SdkResult containing the error details.</returns>
        public static SdkResult RetrieveTree(Guid context, string token)
        {
            // The one context is wrapped in an array because the service takes a list of contexts.
            // Only the first result is reported.
            QueryListResponseInfo resultsIn;

            //
            // call the web service with the query
            //
            OperationResult[] results = Proxy().RetrieveTree(string.Empty, string.Empty, token, new Guid[] { context }, out resultsIn);

            //
            // iterate through results and copy all info over to SdkResult
            //
            SdkResult result = new SdkResult
            {
                IndexInBatch = 0,
                ID = results[0].ID,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success,
                ResultObject = resultsIn
            };

            return result;
        }


        /// <summary>
        /// Retrieves calendar items for a user.
        /// </summary>
        /// <param name="from">The start of the fetach range.</param>
        /// <param name="to">The end of the fetach range.</param>
        /// <param name="token">The session token.</param>
        /// <returns></returns>
        public static SdkResult RetrieveCalendarItemsForProfile(DateTime from, DateTime to, string token)
        {
            // Set by the service through the out parameter and returned as ResultObject.
            QueryListResponseInfo response;

            // No SearchContext is set here, unlike RetrieveCalendarItemsForContainer. The request
            // is scoped only by the from and to range.
            QueryListCalendarItemsRequestInfo request = new QueryListCalendarItemsRequestInfo
            {
                ItemsFrom = from,
                ItemsTo = to
            };

            // Only the first OperationResult is copied into the returned SdkResult.
            OperationResult[] results = Proxy().RetrieveCalendarItems(string.Empty, string.Empty, token, request, out response);

            //
            // iterate through results and copy all info over to SdkResult
            //
            SdkResult result = new SdkResult
            {
                IndexInBatch = 0,
                ID = results[0].ID,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success,
                ResultObject = response
            };

            return result;
        }


        /// <summary>
        /// Retrieves calendar items for a user.
        /// </summary>
        /// <param name="from">The start of the fetach range.</param>
        /// <param name="to">The end of the fetach range.</param>
        /// <param name="token">The session token.</param>
        /// <param name="context">The context to search. Items in child container will also be returned</param>
        /// <returns></returns>
        public static SdkResult RetrieveCalendarItemsForContainer(DateTime from, DateTime to, Guid context, string token)
        {
            QueryListResponseInfo response;

            QueryListCalendarItemsRequestInfo request = new QueryListCalendarItemsRequestInfo
            {
                ItemsFrom = from,
                ItemsTo = to,
                SearchContext = context
            };

            // Same call as the profile variant. SearchContext limits the items to that container
            // and its children.
            OperationResult[] results = Proxy().RetrieveCalendarItems(string.Empty, string.Empty, token, request, out response);

            //
            // iterate through results and copy all info over to SdkResult
            //
            SdkResult result = new SdkResult
            {
                IndexInBatch = 0,
                ID = results[0].ID,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success,
                ResultObject = response
            };

            return result;
        }



        /// <summary>
        /// Returns the QueryListResponseInfo in XML format
        /// </summary>
        /// <param name="response">The QueryListResponseInfo to transform into XML.</param>
        /// <param name="toTextSaveOptions">Type of the XML Save options</param>
        /// <returns></returns>
        public static string ResponseToXML(QueryListResponseInfo response, SaveOptions toTextSaveOptions)
        {
            // Transform all the results to XML
            XElement xmlRows = new XElement("QueryListResponseInfo", new XAttribute("TotalRows", response.Rows.Length.ToString()),
            from row in response.Rows
            select new XElement("Row",
            from field in row.Fields
            select new XElement("Field",
                new XAttribute("Name", field.Name),
                 new XElement("Value", field.Value))));

            // Each row becomes a Row element holding Field elements with a Name attribute and a
            // Value child. TotalRows is the row count, so 3 rows give TotalRows="3".
            return xmlRows.ToString(toTextSaveOptions);
        }


        /// <summary>
        /// Returns the QueryListResponseInfo in XML format
        /// </summary>
        /// <param name="response">The QueryListResponseInfo to transform into XML.</param>
        /// <returns></returns>
        public static string ResponseToXML(QueryListResponseInfo response)
        {
            // Defaults to unindented output, which puts the whole XML on one line.
            return ResponseToXML(response, SaveOptions.DisableFormatting);
        }




        /// <summary>
        ///
        /// </summary>
        /// <param name="response"></param>
        /// <param name="headerRequired">If true a CSV of the field name is also included in the output</param>
        /// <returns></returns>
        public static string ResponseToCSV(QueryListResponseInfo response, bool headerRequired)
        {
            // Uses a comma as the delimiter.
            return ResponseToCSV(response, ",", headerRequired);
        }



        public static string ResponseToCSV(QueryListResponseInfo response)
        {
            // Uses a comma as the delimiter and includes the header row.
            return ResponseToCSV(response, ",", true);
        }



        /// <summary>
        /// Returns the QueryListResponseInfo in CSV format
        /// </summary>
        /// <param name="response">The QueryListResponseInfo to transform into CSV.</param>
        /// <param name="delimiter">The delimiter to use for the CSV format</param>
        /// <param name="headerRequired">If true a CSV of the field name is also included in the output</param>
        /// <returns></returns>
        public static string ResponseToCSV(QueryListResponseInfo response, string delimiter, bool headerRequired)
        {
            // An empty response gives an empty string, with no header, even when headerRequired is
            // true.
            if (response.Rows.Length == 0)
            {
                return "";
            }

            StringBuilder csv = new StringBuilder();

            //
            // CSV's by standard have the field names listed as the first row
            //
            if (headerRequired)
            {
                // Header names are taken only from the first row. This assumes every row has the
                // same fields in the same order.
                foreach (Field f in response.Rows[0].Fields)
                {
                    string name = f.Name;

                    //
                    // replace double quote with two double quotes (if there is data in the string)
                    //
                    name = name.Replace("\"", "\"\"");

                    //
                    // finally enclose whole string in double quotes to get the CSV
                    //
                    csv.Append("\"" + name + "\"" + delimiter);
                }

                //
                // remove the extra comma that is left on the end of the line and start a new line
                //
                csv.Remove(csv.Length - delimiter.Length, delimiter.Length);
                // Trims the trailing delimiter by its length, so a multi-character delimiter such
                // as "; " is removed whole. A first row with no fields would make this Remove
                // start at a negative index and throw.
                csv.Append(System.Environment.NewLine);
            }


            //
            // now put all the rows as CSVs
            //
            foreach (QueryListResponseRowInfo row in response.Rows)
            {
                foreach (Field f in row.Fields)
                {
                    // A null value is written as an empty quoted field (""), so it cannot be told
                    // apart from an empty string.
                    string val = f.Value == null ? "" : f.Value;

                    if (val.Length > 0)
                    {
                        //
                        // replace double quote with two double quotes (if there is data in the string)
                        //
                        val = val.Replace("\"", "\"\"");
                    }

                    //
                    // finally enclose whole string in double quotes to get the CSV
                    //
                    csv.Append("\"" + val + "\"" + delimiter);
                }

                //
                // remove the extra comma that is left on the end of the line and start a new line
                //
                csv.Remove(csv.Length - delimiter.Length, delimiter.Length);
                // Every field is quoted and embedded quotes are doubled, so the value a"b is
                // written as "a""b". Rows end with Environment.NewLine, which is CRLF on Windows.
                csv.Append(System.Environment.NewLine);
            }

            return csv.ToString();
        }




        /// <summary>
        /// Returns the QueryListResponseInfo in JSON format
        /// </summary>
        /// <param name="response">The QueryListResponseInfo to transform into JSON.</param>
        /// <returns></returns>
        public static string ResponseToJSON(QueryListResponseInfo response)
        {
            //
            // grab all the fields from the rows
            //
            var fields = from row in response.Rows.Cast<QueryListResponseRowInfo>()
                         select row.Fields;

            //
            // serialize to JSON using the web script serializer
            //
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The output is a JSON array with one array of Field objects per row, not an array of
            // name-to-value objects.
            string jsonString = serializer.Serialize(fields);
            return jsonString;
        }



        /// <summary>
        /// Returns the QueryListResponseInfo as a list of dictionary objects of strings to key/value pairs
        /// </summary>
        /// <param name="response">The QueryListResponseInfo to transform into dictionary format</param>
        /// <returns></returns>
        public static List<Dictionary<string, string>> ResponseToDictionary(QueryListResponseInfo response)
        {
            List<Dictionary<string, string>> rowsDictionary = new List<Dictionary<string, string>>();

            //
            // for each row, create a new dictionary object and add the key/value entries for each field
            //
            foreach (QueryListResponseRowInfo row in response.Rows)
            {
                Dictionary<string, string> fieldsDictionary = new Dictionary<string, string>();

                foreach (Field field in row.Fields)
                {
                    // Dictionary.Add throws if a row has two fields with the same name. Null
                    // values are kept as null.
                    fieldsDictionary.Add(field.Name, field.Value);
                }

                rowsDictionary.Add(fieldsDictionary);
            }

            return rowsDictionary;
        }



    }




    /// <summary>
    /// COM-suported functions
    /// </summary>
    [Guid("E9F737B4-23FC-40b8-80EA-8738C06AF04A")]
    [ProgId("RalnoTo.ComSdkQueryList")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComSdkQueryList : ISdkQueryList
    {

        public ComSdkResult RetrieveTree(string Token, string ContextID)
        {
            Guid contextGuid;
            try
            {
                // An invalid ContextID is returned as a failed result, not thrown, because COM
                // callers get a result object either way.
                contextGuid = new Guid(ContextID);
            }
            catch (Exception)
            {
                return new ComSdkResult
                {
                    Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
                    Success = false
                };
            }

            // The .NET search result is copied into a COM-friendly result. Guids become strings.
            SdkResult result = SdkQueryList.RetrieveTree(contextGuid, Token);

            return new ComSdkResult
            {
                ID = result.ID,
                IndexInBatch = result.IndexInBatch,
                Message = result.Message,
                ObjectChildID = result.ObjectChildID.ToString(),
                ObjectID = result.ObjectID.ToString(),
                Reference = result.Reference,
                ResultObject = result.Success ? new ComSdkQueryListResponseInfo((QueryListService.QueryListResponseInfo)result.ResultObject) : null,
                Success = result.Success
            };
        }



        public ComSdkResult Search(string Token, string QueryString, string ContextID, bool RecursiveSearch, bool CurrentRevisionOnly)
        {
            Guid contextGuid;
            try
            {
                // A null or malformed ContextID becomes a failed ComSdkResult, with the bad value
                // echoed in the Message.
                contextGuid = new Guid(ContextID);
            }
            catch (Exception)
            {
                return new ComSdkResult
                {
                    Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
                    Success = false
                };
            }

            SdkResult result = SdkQueryList.Search(QueryString, contextGuid, RecursiveSearch, CurrentRevisionOnly, Token);

            return new ComSdkResult
            {
                ID = result.ID,
                IndexInBatch = result.IndexInBatch,
                Message = result.Message,
                ObjectChildID = result.ObjectChildID.ToString(),
                ObjectID = result.ObjectID.ToString(),
                Reference = result.Reference,
                ResultObject = result.Success ? new ComSdkQueryListResponseInfo((QueryListService.QueryListResponseInfo)result.ResultObject) : null,
                Success = result.Success
            };
        }



        public ComSdkResult SearchLatestRevsions(string Token, string QueryString, string ContextID, bool RecursiveSearch)
        {
            // Same as Search with CurrentRevisionOnly set to true.
            return Search(Token, QueryString, ContextID, RecursiveSearch, true);
        }



        public ComSdkResult SearchAllRevisions(string Token, string QueryString, string ContextID, bool RecursiveSearch)
        {
            // Same as Search with CurrentRevisionOnly set to false.
            return Search(Token, QueryString, ContextID, RecursiveSearch, false);
        }

    }



    /// <summary>
    /// COM-suported functions
    /// </summary>
    [Guid("27D503F5-9013-4ae9-9C0C-28B69E568AEA")]
    [ProgId("RalnoTo.ComSdkQueryListResponseInfo")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComSdkQueryListResponseInfo : ISdkQueryListResponseInfo
    {

        private QueryListResponseInfo _info;



        public ComSdkQueryListResponseInfo()
        {
            // The parameterless constructor gives an empty response, which COM activation needs.
            _info = new QueryListResponseInfo();
        }



        public ComSdkQueryListResponseInfo(QueryListResponseInfo info)
        {
            if (_info == null)
            {
                _info = new QueryListResponseInfo();
            }

            // info is stored as given. If it is null, each export property returns the literal
            // text "null".
            _info = info;
        }



        public string XML
        {
            // A null response yields the string "null" instead of throwing across the COM
            // boundary.
            get { return _info == null ? "null" : SdkQueryList.ResponseToXML(_info); }
        }


        public string CSV_WithHeader
        {
            // Exported with a comma delimiter and a header row.
            get { return _info == null ? "null" : SdkQueryList.ResponseToCSV(_info); }
        }


        public string CSV_NoHeader
        {
            // Exported with a comma delimiter and no header row.
            get { return _info == null ? "null" : SdkQueryList.ResponseToCSV(_info, false); }
        }


        public string JSON
        {
            get { return _info == null ? "null" : SdkQueryList.ResponseToJSON(_info); }
        }

    }
}
