using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace RalnoTo
{
    /// <summary>
    /// SdkQueryList provides access to the query capabilities of the 4projects application
    /// </summary>
    [Guid("31E8B6AF-9B25-4251-8620-201C1576FF1A")]
    public interface ISdkQueryList
    {
        /// <summary>
        /// Retrieves the query tree (search filter list) from the 4projects application that is accessible within a given context
        /// </summary>
        /// <param name="ContextID">The context ID for the information</param>
        /// <returns>An SDK Result. An exception will be raised on error.
        /// </returns>
        /// <remarks>Retrieves the query tree (search filter list) from the 4projects application that is accessible within a given context.
        /// <item type="list">
        ///     <item type="param">
        ///         <term>Direction:</term>
        ///         <description>[in]</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>Pass:</term>
        ///         <description>By Reference</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>XML Type:</term>
        ///         <description>Token = xsd:string; ContextID = xsd:string</description>
        ///     </item>
        /// </item>
        /// </remarks>
        ComSdkResult RetrieveTree(string Token, string ContextID);

        /// <summary>
        /// Searches all of the current revisions on the server that match the designated search-type command string.
        /// </summary>
        /// <param name="QueryString">The query string specifies the query to execute. The query string takes the form of a traditional formatted query string</param>
        /// <param name="ContextID">The context ID for the search, which must be an organization or project ID in which the user has privileges.</param>
        /// <param name="RecursiveSearch">Specifies whether the search is approved to also perform a recursive search of all of the contexts that the specified context contains.</param>
        /// <param name="CurrentRevisionOnly">Specifies whether the search should only return results from the current revisions. A value of TRUE results in the search to only return the report's current revisions.</param>
        /// <returns>An SDK Result. An exception will be raised on error.
        /// </returns>
        /// <remarks>Searches all of the current revisions on the server that match the designated search-type command string.
        /// <item type="list">
        ///     <item type="param">
        ///         <term>Direction:</term>
        ///         <description>[in]</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>Pass:</term>
        ///         <description>By Reference</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>XML Type:</term>
        ///         <description>Token = xsd:string; QueryString = xsd:string; ContextID = xsd:string; RecursiveSearch = xsd:boolean; CurrentRevisionOnly = xsd:boolean</description>
        ///     </item>
        /// </item>
        /// </remarks>
        ComSdkResult Search(string Token, string QueryString, string ContextID, bool RecursiveSearch, bool CurrentRevisionOnly);
               
        /// <summary>
        /// Searches only the latest revisions on the server that match the specified search-type command string.
        /// </summary>
        /// <param name="QueryString">The query string specifies the query to execute. The query string takes the form of a traditional formatted query string</param>
        /// <param name="ContextID">The context ID for the search, which must be an organization or project ID in which the user has privileges.</param>
        /// <param name="RecursiveSearch">Specifies whether the search is approved to also perform a recursive search of all of the contexts that the specified context contains.</param>
        /// <returns>An SDK Result. An exception will be raised on error.
        /// </returns>
        /// <remarks>Searches only the latest revisions on the server that match the specified search-type command string.
        /// <item type="list">
        ///     <item type="param">
        ///         <term>Direction:</term>
        ///         <description>[in]</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>Pass:</term>
        ///         <description>By Reference</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>XML Type:</term>
        ///         <description>Token = xsd:string; QueryString = xsd:string; ContextID = xsd:string; RecursiveSearch = xsd:boolean</description>
        ///     </item>
        /// </item>
        /// </remarks>
        ComSdkResult SearchLatestRevsions(string Token, string QueryString, string ContextID, bool RecursiveSearch);
        
        /// <summary>
        /// Inline with the SDK documentation, SearchAllRevisions still returns current revisions of the specified criteria. A (request?) has been logged with 4projects to implement this functionality.
        /// </summary>
        /// <param name="QueryString">The query string specifies the query to execute. The query string takes the form of a traditional formatted query string</param>
        /// <param name="ContextID">The context ID for the search, which must be an organization or project ID in which the user has privileges.</param>
        /// <param name="RecursiveSearch">Specifies whether the search is approved to also perform a recursive search of all of the contexts that the specified context contains.</param>
        /// <returns>An SDK Result. An exception will be raised on error.
        /// </returns>
        /// <remarks>Searches only the latest revisions on the server that match the specified search-type command string.
        /// <item type="list">
        ///     <item type="param">
        ///         <term>Direction:</term>
        ///         <description>[in]</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>Pass:</term>
        ///         <description>By Reference</description>
        ///     </item>
        ///     <item type="param">
        ///         <term>XML Type:</term>
        ///         <description>Token = xsd:string; QueryString = xsd:string; ContextID = xsd:string; RecursiveSearch = xsd:boolean</description>
        ///     </item>
        /// </item>
        /// </remarks>
        ComSdkResult SearchAllRevisions(string Token, string QueryString, string ContextID, bool RecursiveSearch);
    }
}
