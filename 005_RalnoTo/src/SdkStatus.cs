using System;
using System.Collections.Generic;
using RalnoTo.StatusService;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Linq;

namespace RalnoTo
{
    /// <summary>
    /// Utility that facilitates advanced retrieval of status info. Its public methods expect SDK developers to have previously obtained
    /// status information in order to use the appropriate method.
    /// </summary>
    public class SdkStatus
    {
        /// <summary>
        /// One proxy is created when the class is first used and shared by every call and every
        /// thread. It is replaced with a new one when its channel has faulted.
        /// </summary>
        private static StatusClient _proxy = SdkUtilities.GetStatusProxy();

        /// <summary>
        /// Retrieves all Statuses in the specified context.
        /// </summary>
        /// <param name="token">Token for the credentials internal name requested.</param>
        /// <param name="context">The status context to retrieve statuses within.</param>
        /// <returns>List of SdkResults representing statuses in the context requested.</returns>
        public static List<SdkResult> RetrieveInContext(Guid context, string token)
        {
            List<SdkResult> results = new List<SdkResult>();

            StatusItem[] statusItems;
            // The two leading arguments go to the proxy as empty strings. Only the first
            // OperationResult is read, so this method always returns exactly one SdkResult,
            // whatever the service sends back.
            OperationResult[] opResults = SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetStatusProxy).RetrieveInContext("", "", token, context, out statusItems);

            // A failed call leaves ResultObject null. Callers must check Success before casting
            // ResultObject to List<StatusItem>.
            if (!opResults[0].Success)
            {
                results.Add(new SdkResult()
                {
                    ID = opResults[0].ID,
                    IndexInBatch = 0,
                    Message = opResults[0].Message,
                    ObjectID = opResults[0].ObjectID,
                    ResultObject = null,
                    Success = opResults[0].Success
                });
            }
            else
            {
                List<StatusItem> SIs = new List<StatusItem>();

                // The list is copied from the returned array, so callers get a List<StatusItem>
                // even if the array is empty. It stays empty when the context holds no items.
                foreach (StatusItem item in statusItems) 
                { 
                    SIs.Add(item);
                }

                results.Add(new SdkResult()
                {
                    ID = opResults[0].ID,
                    IndexInBatch = 0,
                    Message = opResults[0].Message,
                    ObjectID = opResults[0].ObjectID,
                    ResultObject = SIs,
                    Success = opResults[0].Success
                });
            }

            return results;
        }

        /// <summary>
        /// Transforms a SdkResult of status information to an XML string.
        /// </summary>
        /// <remarks>
        /// <para>Successful response XML is wrapped with &lt;StatusItems&gt;, &lt;StatusItem&gt; nodes and is comprised of the following child nodes:</para>
        /// <para>&lt;ID&gt; - The system assigned identifier of the item as GUID.</para>
        /// <para>&lt;Name&gt; - The name of the item as string.</para>
        /// <para>&lt;Description&gt; - The description of the item as string.</para>
        /// <para>&lt;ContextID&gt; - The system assigned identifier of the category as GUID.</para>
        /// <para>&lt;FullPath&gt; - The full path of the item as string.</para>
        /// <para>&lt;Timestamp&gt; - The timestamp of the item as DateTime in sortable universal format.</para>
        /// <para>&lt;IsDefault&gt; - If the item is the defulat value. Can be 'True' or 'False'.</para>
        /// </remarks>
        /// <param name="results">Result object returned from RetrieveIn* methods.</param>
        /// <returns>XML representation of data in SdkResult object parameter.</returns>
        public static string SuccessfulResultsToXML(SdkResult results)
        {
            List<StatusItem> statusItems = new List<StatusItem>();

            // A failed result adds nothing, so the XML is an empty StatusItems element with
            // TotalStatuses="0". On success the cast assumes ResultObject is the List<StatusItem>
            // built by RetrieveInContext.
            if (results.Success)
            {
                foreach (StatusItem item in (List<StatusItem>)results.ResultObject) 
                { 
                    statusItems.Add(item);
                }
            }

            var items = from info in statusItems
                        select info;

            // TotalStatuses counts the copied list, so it always matches the number of StatusItem
            // children.
            var xml = new XElement("StatusItems", 
                new XAttribute("TotalStatuses", statusItems.Count.ToString()),
                from info in items 
                select new XElement("StatusItem",
                        new XElement("ID", info.ID),
                        new XElement("Name", info.Name),
                        new XElement("Description", info.Description),
                        new XElement("ContextID", info.ContextID.ToString()),
                        new XElement("FullPath", info.FullPath),
                        new XElement("Timestamp", info.TimeStamp.ToString("s")),
                        new XElement("IsDefault", info.IsDefault)
                        )
                    );

                    string retVal = xml.ToString();

            return retVal;
        }

        /// <summary>
        /// Transforms a StatusItem to an XML string.
        /// </summary>
        /// <remarks>
        /// <para>Successful response XML is wrapped with &lt;StatusItem&gt; nodes and is comprised of the following child nodes:</para>
        /// <para>&lt;ID&gt; - The system assigned identifier of the item as GUID.</para>
        /// <para>&lt;Name&gt; - The name of the item as string.</para>
        /// <para>&lt;Description&gt; - The description of the item as string.</para>
        /// <para>&lt;ContextID&gt; - The system assigned identifier of the category as GUID.</para>
        /// <para>&lt;FullPath&gt; - The full path of the item as string.</para>
        /// <para>&lt;Timestamp&gt; - The timestamp of the item as DateTime in sortable universal format.</para>
        /// <para>&lt;IsDefault&gt; - If the item is the defulat value. Can be 'True' or 'False'.</para>
        /// </remarks>
        /// <param name="info">The StatusItem object to transform.</param>
        /// <param name="toTextSaveOptions">See SaveOptions for details.</param>
        /// <returns>XML representation of the data in the StatusItem data object which resulted from calling RetrieveIn*</returns>
        public static string StatusItemToXML(StatusItem info, SaveOptions toTextSaveOptions)
        {
            // The element layout matches one StatusItem child of SuccessfulResultsToXML, so both
            // outputs can be parsed the same way.
            var xml = new XElement("StatusItem",
                        new XElement("ID", info.ID),
                        new XElement("Name", info.Name),
                        new XElement("Description", info.Description),
                        new XElement("ContextID", info.ContextID.ToString()),
                        new XElement("FullPath", info.FullPath),
                        new XElement("Timestamp", info.TimeStamp.ToString("s")),
                        new XElement("IsDefault", info.IsDefault)
                        );

            return xml.ToString(toTextSaveOptions);
        }

        /// <summary>
        /// Transforms a StatusItem to an XML string.
        /// </summary>
        /// <see cref="StatusItemToXML(StatusItem info, SaveOptions toTextSaveOptions)"/>
        public static string StatusItemToXML(StatusItem info)
        {
            // DisableFormatting gives a single line with no indentation.
            return StatusItemToXML(info, SaveOptions.DisableFormatting);
        }
    }

    /// <summary>
    /// SdkStatusItem wrapper to be consumable by COM clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D3BD44FB-9B9D-4602-9004-D60D7DC566CB")]
    [ProgId("RalnoTo.ComSdkStatus")]
    public class ComSdkStatus : ISdkStatus
    {
        /// <summary xml:space="preserve">
        /// Retrieves all status items for an associated category.
        /// </summary>
        /// <param name="Token">Security token for the requested credentials internal name.</param>
        /// <param name="ContextID">ID property of the category to retrieve status items for.</param>
        /// <param name="Results">Results from status retrieval call. This must be checked for success or failure. On success, the ResultObject property is an array of ComSdkStatusItem objects.</param>
        /// <returns>Number of results contained in the ComSdkResult.ResultObject.</returns>
        public int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results)
        {
            // Context to GUID
            Guid context;
            // Parse failures are turned into a failed result instead of an exception, because COM
            // callers get only the out parameter and the return code.
            try
            {
                context = new Guid(ContextID);
            }
            catch (Exception)
            {
                Results = new ComSdkResult()
                {
                    Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
                    Success = false
                };

                // The value -1 marks a failure that happened before any service call. Zero or more
                // means the call was made.
                return -1;
            }

            List<SdkResult> sdkResults = SdkStatus.RetrieveInContext(context, Token);

            ComSdkResult returnResult = new ComSdkResult();
            List<ComSdkStatusItem> ComStatusItems = new List<ComSdkStatusItem>();

            // SdkStatus.RetrieveInContext builds exactly one result, so this branch only guards
            // against a change there.
            if (sdkResults.Count != 1)
            {
                Results = new ComSdkResult()
                {
                    Message = string.Format("Only expecting one result to be returned when only one Context ID supplied, {0} actually returned! Please contact Exampleco Support.", sdkResults.Count),
                    Success = false
                };

                return -1;
            }

            // Only a successful result carries a List<StatusItem>. On failure the list stays empty
            // and the return value is 0.
            if (sdkResults[0].Success)
            {
                foreach (StatusItem info in (List<StatusItem>)sdkResults[0].ResultObject) 
                {
                    ComStatusItems.Add(new ComSdkStatusItem(info));
                }
            }

            // Guids are passed as strings because the COM result exposes them as text.
            Results = new ComSdkResult()
            {
                ID = sdkResults[0].ID,
                IndexInBatch = sdkResults[0].IndexInBatch,
                Message = sdkResults[0].Message,
                ObjectChildID = sdkResults[0].ObjectChildID.ToString(),
                ObjectID = sdkResults[0].ObjectID.ToString(),
                Reference = sdkResults[0].Reference,
                ResultObject = ComStatusItems.Count > 0 ? ComStatusItems.ToArray() : null,
                Success = sdkResults[0].Success
            };

            // The count of wrapped items, which is 0 both for an empty context and for a failed
            // call.
            return ComStatusItems.Count;
        }

    }

    /// <summary>
    /// Status item wrapper to be consumable by a COM client.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F0407361-7937-4665-9C43-55658A4A0A97")]
    [ProgId("RalnoTo.ComSdkStatusItem")]
    public class ComSdkStatusItem : ISdkStatusItem
    {
        private StatusItem _info;

        public ComSdkStatusItem() 
        {
            _info = new StatusItem();
        }

        public ComSdkStatusItem(StatusItem info) 
        {
            // _info is always null at this point in a new instance, so this allocation is always
            // replaced on the next line.
            if (_info == null) { _info = new StatusItem(); }

            _info = info;
        }
        
        /// <summary>
        /// System assigned identifier of this status item as string.
        /// </summary>
        public string ID { get { return _info.ID.ToString(); } }

        /// <summary>
        /// Name of this status item as string.
        /// </summary>
        public string Name { get { return _info.Name; } }

        /// <summary>
        /// Description of this status item as string.
        /// </summary>
        public string Description { get { return _info.Description; } }

        /// <summary>
        /// System assigned identifier of this status item's context as string.
        /// </summary>
        public string ContextID { get { return _info.ContextID.ToString(); } }

        /// <summary>
        /// The full path of this status item as string.
        /// </summary>
        public string FullPath { get { return _info.FullPath; } }

        /// <summary>
        /// Timestamp for the last modification of this status item.
        /// </summary>
        public DateTime TimeStamp { get { return _info.TimeStamp; } }

        /// <summary>
        /// Status item as XML.
        /// The resulting XML can be put onto the C# clipboard with System.Windows.Forms.Clipboard.SetText().
        /// </summary>
        public string XML { get { return _info == null ? "null" : SdkStatus.StatusItemToXML(_info); } }
    }
}
