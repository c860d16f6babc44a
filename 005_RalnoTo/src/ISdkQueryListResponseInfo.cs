using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKQueryListResponseInfo implements a list of the server's response to the requested query
    /// </summary>
    [Guid("3668BE95-EFF4-4912-BB6B-D19DB666C728")]
    public interface ISdkQueryListResponseInfo
    {
        /// <summary>
        /// Returns an XML document for the object as a string.
        /// </summary>
        string XML { get; }

        /// <summary>
        /// A Comma-Separated Values document as a string, complete with headers for column values
        /// </summary>
        string CSV_WithHeader { get; }

        /// <summary>
        /// A Comma-Separated Values document as a string, containing values only
        /// </summary>
        string CSV_NoHeader { get; }
        
        /// <summary>
        /// A JSON document as a string
        /// </summary>
        /// <remarks>
        /// Sample:
        /// [
        ///    { 
        ///        "ProjectName" : "Proj Management",
        ///        "TaskName" : "Proj Man Doc Review",
        ///        "TaskDescription" : "Review the Proj Man Then & Now doc for major omissions",
        ///        "FolderName" : "",
        ///        "TaskID" : "720bb210-5b00-453b-bbe3-f017f18ce6f9",
        ///        "FolderID" : "6d21deed-35b5-4669-b5c1-9690f700328f",
        ///        "ProjectID" : "cf692011-f9ed-46ed-98a2-892bdc312f64"
        ///    },
        ///    { 
        ///        "ProjectName" : "Proj Management",
        ///        "TaskName" : "My Test task",
        ///        "TaskDescription" : "",
        ///        "FolderName" : "",
        ///        "TaskID" : "1b3bff4c-1af6-4a06-843f-8df7a97ed191",
        ///        "FolderID" : "6d21deed-35b5-4669-b5c1-9690f700328f",
        ///        "ProjectID" : "2aaa5f35-599f-4cf5-8a43-c031f5b28cbd"
        ///    }
        /// ]
        /// </remarks>
        string JSON { get; }
    }
}
