/*
 * Holds the app's relative API paths and URL builders, grouped into nested structs that contain
 * only constants and static methods. Fixed paths are plain constants. The builders insert
 * caller-supplied ids between pieces fetched from StringTable.Get by numeric key, so their exact
 * text depends on that table. Builders under ProjectEndpoints return paths without a host, while
 * those under PortfolioEndpoints start with the caller's baseUrl followed by the portfolio id. No
 * argument is escaped or validated, and a null argument becomes empty text in interpolation.
 */
namespace App
{
    /// <summary>
    /// Centralized API endpoint configuration
    /// </summary>
    internal struct Endpoints
    {
        public struct ProjectEndpoints
        {
            public const string Regions = "/regions";
	    public const string Projects = "/projects";              
			/// <summary>
			/// A composite format string whose {0} slot is filled with one project id through
			/// string.Format; for example, id 7 gives /projects/7.
			/// </summary>
			public const string ProjectById = "/projects/{0}";      
            public struct OfflineUrlBuilder
            {
                /// <summary>
                /// This is private and shared only with CreateFolder below, so changing it also
                /// changes that public constant.
                /// </summary>
                private const string BASE_PATH = "/folders";

                public const string CreateFolder = BASE_PATH;        
                public const string UploadFile = "/files/fs/upload";

                /// <summary>
                /// Every builder that uses key 342313 puts that piece first and then adds its own
                /// suffix. Ids are inserted verbatim, so an id containing a slash or a query
                /// character changes the shape of the path.
                /// </summary>
                public static string BuildFolderCopyUrl(string folderId)
                    => $"{StringTable.Get(342313)}{folderId}{StringTable.Get(342332)}";

                /// <summary>
                /// Returns only the shared prefix plus folderId, with no suffix. This is the common
                /// start of the copy, children and contents paths.
                /// </summary>
                public static string BuildFolderUploadUrl(string folderId)
                    => $"{StringTable.Get(342313)}{folderId}";

                public static string FolderChildrenUrl(string folderId)
                    => $"{StringTable.Get(342313)}{folderId}{StringTable.Get(342345)}";

                public static string FolderContentsUrl(string folderId)
                    => $"{StringTable.Get(342313)}{folderId}{StringTable.Get(342370)}";

                /// <summary>
                /// Gives exactly the same text as ItemUrl for the same id, because both use key
                /// 290092 followed by the id alone.
                /// </summary>
                public static string FolderMoveUrl(string itemId)
                    => $"{StringTable.Get(290092)}{itemId}";

                public static string FolderRenameUrl(string itemId)
                    => $"{StringTable.Get(342381)}{itemId}{StringTable.Get(342402)}";

                public static string FolderLookupUrl(string value)
                    => $"{StringTable.Get(342427)}{value}{StringTable.Get(342462)}";

                public static string ItemUrl(string itemId)
                    => $"{StringTable.Get(290092)}{itemId}";
            } 
        } 
		
        
        /// <summary>
        /// baseUrl is concatenated directly, with no separator added or trimmed, so any slash
        /// between it and the table piece must come from one of the two.
        /// </summary>
        public struct PortfolioEndpoints
        {
            public const string PortfoliosPath = "/portfolios";

			public static string PortfolioUrl(string baseUrl)
				=> $"{baseUrl}{StringTable.Get(289962)}";

			public static string PortfolioItemUrl(string baseUrl)
				=> $"{baseUrl}{StringTable.Get(339186)}";

            public static string PortfolioChildUrl(string baseUrl, string portfolioId)
                => $"{baseUrl}{StringTable.Get(339215)}{portfolioId}";

            public struct FolderEndpoints
            {
                private const string BASE_PATH = "/folders";

                /// <summary>
                /// For the same inputs this gives the same text as FolderListUrl, because both wrap
                /// portfolioId in keys 33653 and 301249.
                /// </summary>
                public static string CreateFolderUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(301249)}";

                /// <summary>
                /// The order is baseUrl, key 33653, portfolioId, key 342313, folderId, then key
                /// 342481. BuildFolderCopyUrl below is the same text without the last piece.
                /// </summary>
                public static string BuildFolderUploadUrl(string baseUrl, string portfolioId, string folderId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342313)}{folderId}{StringTable.Get(342481)}";

                public static string BuildFolderCopyUrl(string baseUrl, string portfolioId, string folderId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342313)}{folderId}";

                public static string FolderListUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(301249)}";

                public static string FolderInfoUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(289981)}";

                public static string FolderMoveUrl(string baseUrl, string portfolioId, string itemId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(290092)}{itemId}";

                public static string FolderRenameUrl(string baseUrl, string portfolioId, string itemId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(290092)}{itemId}{StringTable.Get(342522)}";

                public static string FolderFilesUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342539)}";

                public static string FolderItemsUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342574)}";

                public static string FolderSearchUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342613)}";

                /// <summary>
                /// The entry under key 342656 is itself the format string, taking baseUrl,
                /// portfolioId and page as arguments 0, 1 and 2. A placeholder index above 2 throws
                /// FormatException, and leaving a placeholder out silently drops that argument.
                /// </summary>
                public static string FolderPageUrl(string baseUrl, string portfolioId, int page)
                    => string.Format(StringTable.Get(342656), baseUrl, portfolioId, page);
            }

            public struct FileEndpoints
            {
                /// <summary>
                /// These builders put the table piece 33653 between baseUrl and portfolioId.
                /// Keep that order if callers rely on the exact text.
                /// </summary>
                public static string FilesUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342721)}";

                public static string PagedFilesUrl(string baseUrl, string portfolioId, int page)
                    => string.Format(StringTable.Get(342742), baseUrl, portfolioId, page);

                public static string FileUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342777)}";

                /// <summary>
                /// Gives the same text as FilesUrl, since both end in key 342721.
                /// </summary>
                public static string FileListUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342721)}";

                public static string FileDataUrl(string baseUrl, string portfolioId)
                    => $"{baseUrl}{StringTable.Get(33653)}{portfolioId}{StringTable.Get(342818)}";

                /// <summary>
                /// The third argument, although named itemId, fills slot {2} of the table's format
                /// string, just as page does in PagedFilesUrl.
                /// </summary>
                public static string PagedFileDataUrl(string baseUrl, string portfolioId, int itemId)
                    => string.Format(StringTable.Get(342865), baseUrl, portfolioId, itemId);
            }
        }

        // ===== OAUTH ENDPOINTS =====
        public struct OAuthEndpoints
        {
            /// <summary>
            /// These are fixed relative paths with no host. Unlike the portfolio builders, nothing
            /// in this struct takes a baseUrl.
            /// </summary>
            public const string Authorize = "/oauth/authorize";
            public const string Token = "/oauth/token";
            public const string UserInfo = "/oauth/userinfo";
            public const string Revoke = "/oauth/revoke";
            public const string Logout = "/oauth/logout";
        }
    }
}
