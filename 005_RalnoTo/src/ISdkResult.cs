using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKResult implements a result object that is returned from various SDK Methods that return job results
    /// </summary>
    [Guid("BA5001AB-FBE8-4dd4-BF03-38A558B6C001")]
    public interface ISdkResult
    {
        /// <summary>
        /// Returns the ID of the result
        /// </summary>
        int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the result within a batch process (0 indexed array, matching order of object 
        /// RetrieveSpecified requests in a batch process).
        /// </summary>
        int IndexInBatch
        {
            // Zero-based and in the same order as the batch requests, so results must not be
            // reordered before they are matched back to their requests.
            get;
            set;
        }

        /// <summary>
        /// Result message.
        /// </summary>
        string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Generic reference identifier as may be specified within the request.
        /// </summary>
        string Reference
        {
            // Echoes whatever reference the request carried, so it can be empty when the request
            // set none.
            get;
            set;
        }

        /// <summary>
        /// Specific object reference as may be specified within a request (Eg. Document Revision ID)
        /// </summary>
        string ObjectID
        {
            get;
            set;
        }

        /// <summary>
        /// Specific object reference as may be specified within a request (Eg. Document ID or project ID that the object is contained within).
        /// This field may be null.
        /// </summary>
        string ObjectChildID
        {
            // May be null even when ObjectID is set, so read it only after a null check.
            get;
            set;
        }

        /// <summary>
        /// True or False indicating the success of the operation
        /// </summary>
        bool Success
        {
            get;
            set;
        }

        /// <summary>
        /// An object that has been returned in the function call. The object returned should be directly castable to the object type expected from the function. 
        /// A Python NoneType will be returned as NULL if no object has been returned from the function.
        /// </summary>
        object ResultObject
        {
            // Null when the call returned no object; otherwise callers cast it straight to the
            // type the calling method expects, so check for null before casting.
            get;
            set;
        }
    }
}
