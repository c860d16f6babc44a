using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace RalnoTo
{
    /// <summary>
    /// SDKEnterPriseinfo is a base interface exposed by an SDKEnterPrise object
    /// </summary> 
    [Guid("1269D64F-B5EC-4dda-A850-1916425A3FA5")]
    public interface ISdkEnterpriseInfo
    {
        /// <summary>
        /// The enterprise name as defined within the 4projects application
        /// </summary>
        string Name { get;}

        /// <summary>
        /// The enterprise description as defined within the 4projects application
        /// </summary>
        string Description { get;}

        /// <summary>
        /// The geotag for the enterprise as defined within the 4projects application
        /// </summary>
        string GeoTag { get;}

        /// <summary>
        /// The unique identifier for the enterprises parent object (there is none)
        /// </summary>
        string ParentID { get;}

        /// <summary>
        /// The external URL for the enterprise
        /// </summary>
        string ExternalUrl { get;}

        /// <summary>
        /// The unique identifer for the enterprise
        /// </summary>
        string ID { get; }

        /// <summary>
        /// The time the 'record' was last modified for the enterprise
        /// </summary>
        DateTime TimeStamp { get;}

        /// <summary>
        /// Return an XML document for the object as a string.
        /// </summary>
        string XML { get; }

    }
}
