using System;
using System.Runtime.InteropServices;
using RalnoTo.WorkflowService;

namespace RalnoTo
{
    /// <summary>
    /// SdkWorkflow implements a base SDK Object for representing the Workflow collection as they exist within the 4Projects application. 
    /// </summary>
    [Guid("7FD89CA1-8B05-4aa8-AA19-C53E492BBBA8")]
    public interface ISdkWorkflow
    {
        /// <summary>
        /// Returns a pointer to a collection of all the process definitions (Workflows) defined within the specified context. Currently valid ContextIDs are 'SysWorkflowOrg'.
        /// </summary>
        /// <param name="Token">Optional security token</param>
        /// <param name="ContextID">The context for the tags as determined by ContextIDs</param>
        /// <param name="objectType">The object Type</param>
        /// <param name="Results">collection of results</param>
        /// <returns>The number of items retrieved in the collection. An exception will be raised on error.</returns>
        int RetrieveInContext(string Token, string ContextID, ObjectType objectType, out ComSdkResult Results);
    }
}
