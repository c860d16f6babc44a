using System;
using System.Runtime.InteropServices;

namespace RalnoTo
{
    /// <summary>
    /// SDKKeywordItem represents a specific instance of a keyword tag
    /// </summary>
    [Guid("CE05A40E-F4D4-49b3-BCE8-C9E067234611")]
    public interface ISdkKeywordItem
    {
        /// <summary>
        /// The unique identifer for the tag
        /// </summary>
        string ID { get;}

        /// <summary>
        /// The tag name as defined within the 4projects application
        /// </summary>
        string Name { get;}

        /// <summary>
        /// The unique ContextID for the tag
        /// </summary>
        string ContextID { get;}

        /// <summary>
        /// Flag indicating whether the keyword is selected/assigned by the user
        /// </summary>
        bool Selected { get;}

        /// <summary>
        /// The time the 'record' was last modified for the keyword
        /// </summary>
        DateTime TimeStamp { get;}

        /// <summary>
        /// Return an XML document for the object as a string.
        /// </summary>
        string XML { get; }
    }
}
