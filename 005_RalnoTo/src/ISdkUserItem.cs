using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKUserItem implements a SDK Object for representing a UserItem instance as it exists within the 4Projects application. 
    /// </summary>
    [Guid("634441CF-98C3-46f0-8A94-5A82C6B6BFB4")]
    public interface ISdkUserItem
    {
        /// <summary>
        /// The unique identifer for the UserItem
        /// </summary>
        string ID { get; }

        /// <summary>
        /// The UserItem name as defined within the 4projects application
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The ProfileName for the UserItem
        /// </summary>
        string ProfileName { get; }

        /// <summary>
        /// The JobTitle for the UserItem
        /// </summary>
        string JobTitle { get; }

        /// <summary>
        /// The Organisation for the UserItem
        /// </summary>
        string Organisation { get; }

        /// <summary>
        /// The time the 'record' was last modified for this UserItem
        /// </summary>
        DateTime TimeStamp { get; }

        /// <summary>
        /// Return an XML document for the object as a string.
        /// </summary>
        string XML { get; }
    }
}
