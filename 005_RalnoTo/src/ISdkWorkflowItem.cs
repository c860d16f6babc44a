using System;
using System.Runtime.InteropServices;


namespace RalnoTo
{
    /// <summary>
    /// SDKWorkflowItem implements an interface for representing a Workflow in the 4Projects application
    /// </summary>
    [Guid("1E301063-A10A-46d9-AF1B-17C9A81275F2")]
    public interface ISdkWorkflowItem
    {
        /// <summary>
        /// The unique identifer for the Workflow
        /// </summary>
        string ID { get; }

        /// <summary>
        /// The Workflow name as defined within the 4projects application
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The Workflow description as defined within the 4projects application
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The date & time when the workflow was started by the user
        /// <remarks>
        /// Within 4projects, if a Workflow has been assigned to an object and the user selects the 'Workflow'
        /// Property sheet option, they will be able to see a collection of possible actions ('Start', 'Pause'
        /// 'Terminate'. When the user hits the 'Start' button this is an explicit attempt to begin the
        /// Workflow. At this point the date/time is recorded as the 'DateStarted'
        /// </remarks>
        /// </summary>
        DateTime DateStarted { get; }

        /// <summary>
        /// The date & time when the workflow was comepleted.
        /// <remarks>
        /// Within 4projects, if a Workflow has been assigned to an object and the user selects the 'Workflow'
        /// Property sheet option, they will be able to see a collection of possible actions ('Start', 'Pause'
        /// 'Terminate'. When the workflow has completed its activities the current date/time is recorded 
        /// within the 'DateCompleted' field.
        /// </remarks>
        /// </summary>
        DateTime DateCompleted { get; }

        /// <summary>
        /// The activitystatus for the current Workflow
        /// </summary>
        string ActivityStatus { get; }

        /// <summary>
        /// The workflow state for the current Workflow
        /// <remarks>
        /// The workflow state is a unique reference string containing a 'user-friendly definition': 
        /// 'StActiveDefining'
        /// 'StActiveDefined'
        /// 'StStartWorkflow'
        /// 'StTerminateWorkflow'
        /// 'StActiveExecuting'
        /// 'StTaskFinished'
        /// 'StActiveExecuted'
        /// 'StError'
        /// 'StUnknown'
        /// </remarks>
        /// </summary>
        string WorkflowState { get; }

        /// <summary>
        /// The full name of the person who initated the workflow
        /// </summary>
        string CreatedBy { get; }

        /// <summary>
        /// The unique identifier for the person who initiated the Workflow
        /// </summary>
        string CreatedByID { get; }

        /// <summary>
        /// The type of API object to which the workflow may be applied (e.g. documentrevision, document, calendaritem, task etc.
        /// </summary>
        string ApplicableType { get; }

        /// <summary>
        /// Flag that indicates whether the workflow is mandatory for the object to achieve its 
        /// desired state for its current revision.
        /// </summary>
        bool Mandatory { get; }

        /// <summary>
        /// The time the record was last modified for this Workflow
        /// </summary>
        DateTime TimeStamp { get; }

        /// <summary>
        /// Return an XML document for the object as a string.
        /// </summary>
        string XML { get; }

    }
}
