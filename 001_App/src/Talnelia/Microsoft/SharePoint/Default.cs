namespace Talnelia.Microsoft.SharePoint
{
    /// <summary>
    /// Texts of the library browser.
    /// </summary>
    internal static class Default
    {
        internal const string LibraryBrowserTitle = "SharePoint Library";
        internal const string SharePointSiteGroupText = "SharePoint Site";
        internal const string OkButtonText = "OK";
        internal const string CancelButtonText = "Cancel";
        internal const string NewFolderButtonText = "New Folder";
        internal const string LoadPlaceHolderText = "Loading...";
        internal const string RootFolderLabel = "...";
        internal const string FolderPathSeparator = "/";
        internal const string DocumentLibraryBaseType = "DocumentLibrary";
        internal const string RequiredSelectionHeader = "Selection required";
        internal const string RequiredWebsiteSelectionMessage = "Please select a {0}.";
        internal const string RequiredSelectionMessage = "Please select a library or folder.";
        internal const string RootNodeSelectionMessage = "The site itself cannot be selected; please select a library or folder.";
        internal const string NullTreeNodeSelectionMessage = "This entry is not a library or folder.";
        internal const string FolderSelectionRequiredMessage = "Please select the library or folder to create the new folder in.";
        internal const string FolderListRequest = "Name of the new folder ({0}):";
        internal const string FolderListing = "New Folder";
        internal const string NewFolderErrorHeader = "The folder could not be created";
        internal const string NoFoldersCreatedMessage = "No folder was created.";
    }

    /// <summary>Languages a new site can be created in (their locale ids).</summary>
    public enum RegionalSettings
    {
        English = 1033,
        German = 1031,
        French = 1036,
        Spanish = 3082,
        Dutch = 1043,
        Japanese = 1041
    }

    /// <summary>Clouds a SharePoint tenant can live in (the names of PnP.Framework.AzureEnvironment).</summary>
    public enum SharePointTenant
    {
        Production = 0,
        PPE = 1,
        China = 2,
        Germany = 3,
        USGovernment = 4,
        USGovernmentHigh = 5,
        USGovernmentDoD = 6,
        Custom = 100
    }
}
