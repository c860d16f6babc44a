/*
 * Exposes workflow retrieval to COM callers. RetrieveInContext parses the context string into a
 * Guid and calls SdkWorkflow.RetrieveInContext. It then flattens the single SdkResult into a
 * ComSdkResult whose ResultObject is an array of ComSdkWorkflowItem wrappers. Each wrapper holds
 * one WorkflowItem and exposes its fields read-only, turning several values into strings for COM.
 * Failures come back as a -1 return, with Success false and a message in the out result.
 */
namespace RalnoTo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using WorkflowItem = WorkflowService.WorkflowItem;
    /// <summary>
    /// Provides the public COM interface for the SdkWorkflow class
    /// </summary>
    [Guid("00051D9D-A445-4ef2-A3E3-44DD2F676FEE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("RalnoTo.ComSdkWorkflow")]
    public class ComSdkWorkflow : ISdkWorkflow
    {
        /// <summary>
        /// Returns the number of workflow items wrapped. It returns -1 when the ID cannot be parsed
        /// or when the call does not yield exactly one result. A successful call with no items
        /// returns 0.
        /// </summary>
        public int RetrieveInContext(string Token, string ContextID, WorkflowService.ObjectType objectType, out ComSdkResult Results)
        {
            Guid contextGuid;
            try
            {
                // The Guid constructor throws on text that is not a GUID format; the catch turns
                // that into a failed result rather than propagating the exception.
                contextGuid = new Guid(ContextID);
                //acutal call to Com Sdk will be outside of try block
            }
            catch (Exception)
            {
                Results = new ComSdkResult
                {
                    Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
                    Success = false
                };
                return -1;
            }

            List<SdkResult> results = SdkWorkflow.RetrieveInContext(contextGuid, Token, objectType);

            var cr = new ComSdkResult();
            List<ComSdkWorkflowItem> infos = new List<ComSdkWorkflowItem>();

            // Only one context ID is sent, so exactly one result is expected; for 0 or 2 or more
            // results, the count goes into the message.
            if (results.Count != 1)
            {
                Results = new ComSdkResult
                {
                    Message = string.Format("Only expecting one result to be returned when only one Context ID supplied, {0} actually returned! Please contact Fabrikam Support.", results.Count),
                    Success = false
                };
                return -1;
            }
            else
            {
                // The cast relies on a successful result carrying a List<WorkflowItem>, as
                // SdkWorkflow.RetrieveInContext builds it. A failed result skips wrapping and
                // leaves infos empty.
                if (results[0].Success)
                {
                    foreach (WorkflowItem p in (List<WorkflowItem>)results[0].ResultObject)
                    {
                        infos.Add(new ComSdkWorkflowItem(p));
                    }
                }
                // ObjectID and ObjectChildID are passed as their ToString text. An empty item list
                // becomes a null ResultObject rather than a zero-length array.
                Results = new ComSdkResult
                {
                    ID = results[0].ID,
                    IndexInBatch = results[0].IndexInBatch,
                    Message = results[0].Message,
                    ObjectChildID = results[0].ObjectChildID.ToString(),
                    ObjectID = results[0].ObjectID.ToString(),
                    Reference = results[0].Reference,
                    ResultObject = infos.Count > 0 ? infos.ToArray() : null,
                    Success = results[0].Success
                };
                // For example, a successful retrieval of three items returns 3, and ResultObject
                // holds three wrappers.
                return infos.Count;
            }
        }
    }

    /// <summary>
    /// Provides the public COM interface for the SdkWorkflowItem class
    /// </summary>
    [Guid("8058B5FF-E0AA-4142-B4E3-EFD211262725")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("RalnoTo.ComSdkWorkflowItem")]
    public class ComSdkWorkflowItem : ISdkWorkflowItem
    {
        /// <summary>
        /// Every property reads straight through this item, so values reflect the WorkflowItem held
        /// at construction.
        /// </summary>
        private WorkflowItem _info;

        public ComSdkWorkflowItem()
        {
            _info = new WorkflowItem();
        }

        public ComSdkWorkflowItem(WorkflowItem info)
        {
            if (_info == null)
            {
                _info = new WorkflowItem();
            }
            _info = info;
        }

        public string ID
        {
            get { return _info.ID.ToString(); }
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public string Description
        {
            get { return _info.Description; }
        }

        public DateTime DateStarted
        {
            get { return _info.DateStarted; }
        }

        public DateTime DateCompleted
        {
            get { return _info.DateCompleted; }
        }

        public string ActivityStatus
        {
            get { return _info.ActivityStatus; }
        }

        public string WorkflowState
        {
            get { return _info.State.ToString(); }
        }

        public string CreatedBy
        {
            get { return _info.CreatedBy; }
        }

        public string CreatedByID
        {
            get { return _info.CreatedByID.ToString(); }
        }

        public string ApplicableType
        {
            get { return _info.ApplicableType; }
        }

        public bool Mandatory
        {
            get { return _info.Mandatory; }
        }

        public DateTime TimeStamp
        {
            get { return _info.TimeStamp; }
        }

        public string XML
        {
            // Uses the DisableFormatting overload, so the XML comes back as one unindented line
            // with dates in sortable "s" format.
            get { return _info == null ? "null" : SdkWorkflow.WorkflowItemToXML(_info); }
        }
    }
}
