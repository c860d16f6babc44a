using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKStatusItem implements a SDK Object for representing a Status instance as it exists within the 4Projects application. 
    /// </summary>
    [Guid("7BC69729-D7A8-4100-9338-671E0803FA4A")]
    public interface ISdkStatusItem
    {
        /// <summary>
        /// The unique identifer for the StatusItem
        /// </summary>
        string ID { get; }

        /// <summary>
        /// The StatusItem name as defined within the 4projects application
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The StatusItem description as defined within the 4projects application
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The unique ContextID for the tag
        /// </summary>
        string ContextID { get; }

        /// <summary>
        /// The FullPath for the StatusItem
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// The time the 'record' was last modified for the StatusItem
        /// </summary>
        DateTime TimeStamp { get; }

        /// <summary>
        /// Return an XML document for the object as a string.
        /// </summary>
        string XML { get; }

    }
}
