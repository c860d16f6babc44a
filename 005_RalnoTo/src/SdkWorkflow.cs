namespace RalnoTo
{
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Result = SdkResult;
    using WorkflowItem = WorkflowService.WorkflowItem;
    using WorkflowClient = WorkflowService.WorkflowClient;
    using WorkflowMessageRequest = WorkflowService.WorkflowMessageRequest;

    /// <summary>
    /// Represents the methods available to the SDK API Namespace for actions on Services
    /// </summary>
    public class SdkWorkflow
    {
        /// <summary>
        /// Service proxy for interfacing with the workflow service.
        /// </summary>
        private static WorkflowClient _proxy = SdkUtilities.GetWorkflowProxy();

        private static WorkflowClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetWorkflowProxy);

        /// <summary>
        /// Retrieve workflow in the context of a Project ID or Change ID
        /// </summary>
        /// <param name="context">The project ID or change ID to search.</param>
        /// <param name="token">The token.</param>
        /// <param name="objectType">The object type. (Project or Change)</param>
        /// <returns>
        /// List of Results with workflow objects associated with the Project or Change
        /// </returns>
        public static List<Result> RetrieveInContext(Guid context, string token, WorkflowService.ObjectType objectType)
        {
            // Always holds exactly one entry, because callers such as
            // ComSdkWorkflow.RetrieveInContext treat any other count as an error.
            List<Result> results = new List<Result>();
            WorkflowMessageRequest req = new WorkflowMessageRequest("", "", token, context, WorkflowService.ObjectType.WORKFLOW);
            WorkflowService.WorkflowItem[] workflowItems;
            // Only the first service result is read, whatever objectType is passed; a call
            // returning an empty array throws IndexOutOfRangeException on the next line.
            var retrieveResult = Proxy().RetrieveInContext("", "", token, context, objectType, out workflowItems);
            // On failure ResultObject stays null, so consumers must check Success before casting
            // it to List<WorkflowItem>.
            if (!retrieveResult[0].Success)
            {
                results.Add(
                    new Result
                    {
                        ID = retrieveResult[0].ID,
                        IndexInBatch = 0,
                        Message = retrieveResult[0].Message,
                        ObjectID = retrieveResult[0].ObjectID,
                        ResultObject = null,
                        Success = retrieveResult[0].Success,
                    }
                );
            }
            else
            {
                // Copied into a List<WorkflowItem> because SuccessfulResultsToXML and the COM
                // wrapper cast ResultObject to exactly that type; another collection type would
                // make those casts throw.
                List<WorkflowItem> objInfo = new List<WorkflowItem>();
                // The out array is only read on the success path, where it is assumed non-null; a
                // null array would throw here.
                foreach (var p in workflowItems)
                {
                    objInfo.Add(p);
                }
                results.Add(
                    new Result
                    {
                        ID = retrieveResult[0].ID,
                        IndexInBatch = 0,
                        Message = retrieveResult[0].Message,
                        ObjectID = retrieveResult[0].ObjectID,
                        ResultObject = objInfo,
                        Success = retrieveResult[0].Success,
                    }
                );

            }
            return results;
        }

        /// <summary>
        /// Coverts the successful results to XML.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns></returns>
        public static string SuccessfulResultsToXML(Result results)
        {
            // A failed result yields an empty list, so the XML below still renders as a
            // WorkflowItems element with TotalWorkflows="0".
            List<WorkflowItem> wfInfo = new List<WorkflowItem>();

            if (results.Success)
            {
                // The cast only holds for results built by RetrieveInContext; a successful result
                // with a null ResultObject throws here.
                foreach (WorkflowItem r in (List<WorkflowItem>)results.ResultObject)
                {
                    wfInfo.Add(r);
                }
            }

            IEnumerable<WorkflowItem> selected = wfInfo.Select(info => info);

            // The child element layout must stay in step with WorkflowItemToXML so that both
            // outputs parse the same way.
            XElement rt = new XElement("WorkflowItems",
                new XAttribute("TotalWorkflows", wfInfo.Count.ToString()),
                from info in selected
                select new XElement("WorkflowItem",
                            new XElement("ID", info.ID),
                            new XElement("Name", info.Name),
                            new XElement("Description", info.Description),
                            new XElement("DateStarted", info.DateStarted.ToString("s")),
                            new XElement("DateCompleted", info.DateCompleted.ToString("s")),
                            new XElement("ActivityStatus", info.ActivityStatus),
                            new XElement("WorkflowState", info.State.ToString()),
                            new XElement("CreatedBy", info.CreatedBy),
                            new XElement("CreatedByID", info.CreatedByID.ToString()),
                            new XElement("ApplicableType", info.ApplicableType),
                            new XElement("Mandatory", info.Mandatory.ToString()),
                            new XElement("Timestamp", info.TimeStamp.ToString("s"))
                )
            );

            // Default ToString indents the output, unlike the single-item overload, which disables
            // formatting by default.
            string txt = rt.ToString();
            return txt;
        }
 
        /// <summary>
        /// Converts the Web Service WorkflowItem to a compact XML
        /// </summary>
        /// <param name="info">The Web Service WorkflowItem to convert</param>
        /// <param name="toTextSaveOptions">SaveOptions for controlling behavior in XML output</param>
        /// <remarks>
        /// This method makes use of XElement from System.Xml.Linq.
        /// </remarks>
        /// <returns>Formatted XML as a string</returns>
        public static string WorkflowItemToXML(WorkflowItem info, SaveOptions toTextSaveOptions)
        {

            // Passing a null info throws NullReferenceException when the properties are read.
            XElement rt = new XElement("WorkflowItem",
                    new XElement("ID", info.ID),
                    new XElement("Name", info.Name),
                    new XElement("Description", info.Description),
                    new XElement("DateStarted", info.DateStarted.ToString("s")),
                    new XElement("DateCompleted", info.DateCompleted.ToString("s")),
                    new XElement("ActivityStatus", info.ActivityStatus),
                    new XElement("WorkflowState", info.State.ToString()),
                    new XElement("CreatedBy", info.CreatedBy),
                    new XElement("CreatedByID", info.CreatedByID.ToString()),
                    new XElement("ApplicableType", info.ApplicableType),
                    new XElement("Mandatory", info.Mandatory.ToString()),
                    new XElement("Timestamp", info.TimeStamp.ToString("s"))
            );

            string txt = rt.ToString(toTextSaveOptions);
            return txt;

        }

        /// <summary>
        /// Converts the Web Service WorkflowItem to a compact XML
        /// </summary>
        /// <param name="info">The Web Service WorkflowItem to convert</param>
        /// <remarks>
        /// This method makes use of XElement from System.Xml.Linq.
        /// </remarks>
        /// <returns>Formatted XML as a string</returns>
        public static string WorkflowItemToXML(WorkflowItem info)
        {
            // DisableFormatting keeps the item on one line with no indentation, which matches the
            // "compact XML" in the summary.
            return WorkflowItemToXML(info, SaveOptions.DisableFormatting);
        }
    }
}
