using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using RalnoTo;

namespace App
{
    /// <summary>
    /// Signing in to the collaboration service through the SDK.
    /// </summary>
    internal static class ConnectionUtils
    {
        /// <summary>
        /// Points the SDK at the region's address, unless the program's settings name one
        /// (BaseURI), which then stays in force.
        /// </summary>
        internal static void SetBaseAddress(Uri address)
        {
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["BaseURI"]))
            {
                SdkUtilities.BaseURI = address;
            }
        }

        internal static string Authenticate(string userName, string password, string secretKey, Guid applicationId) => SdkAuthentication.GetToken(userName, password, secretKey, applicationId);

        /// <summary>
        /// Keeps the session of the token alive.
        /// </summary>
        internal static void Connect(string token) => SdkAuthentication.RenewToken(token);
    }

    /// <summary>
    /// The signed-in user.
    /// </summary>
    internal static class UsersUtils
    {
        internal static RalnoTo.STSService.UserInfo GetCurrentUserInfo(string token) => SdkAuthentication.RetrieveLoggedInProfileInformation(token);
    }

    /// <summary>
    /// Enterprises, sites, projects and document containers read through the SDK; an item the
    /// service does not find (the SDK keeps it with no data) reads as null.
    /// </summary>
    internal static class EnterpriseUtils
    {
        internal static SdkEnterprise GetEnterprise(string token, Guid id) => new SdkEnterprise(token, id);

        internal static SdkSite GetSite(Guid id, SdkSite.IDType type, string token)
        {
            SdkSite site = new SdkSite(id, type, token);
            return site.LastOperationResult.Success ? site : null;
        }

        internal static SdkProject GetProject(Guid id, SdkProject.IDType type, string token)
        {
            SdkProject project = new SdkProject(id, type, token);
            return project.LastOperationResult.Success ? project : null;
        }

        internal static SdkDocumentContainer GetDocumentContainer(Guid id, SdkDocumentContainer.IDType type, string token)
        {
            SdkDocumentContainer container = new SdkDocumentContainer(id, type, token);
            return container.LastOperationResult.Success ? container : null;
        }

        /// <summary>
        /// The folder a folder sits in; null for a folder directly under its project, site or
        /// enterprise.
        /// </summary>
        internal static Guid? ParentDocumentSetID(this SdkDocumentContainer container) => container.ParentType == RalnoTo.DocumentContainerService.DocumentContainerParentType.DOCUMENTFOLDER ? container.ParentID : null;

        /// <summary>
        /// The project a subproject sits in; null for a project directly under its site.
        /// </summary>
        internal static Guid? ParentProjectID(this SdkProject project) => project.ParentType == RalnoTo.ProjectService.ProjectParentType.PROJECT ? project.ParentID : null;
    }

    /// <summary>
    /// A document's revisions and the files in them, through the SDK's document calls.
    /// </summary>
    internal static class RevisionUtils
    {
        /// <summary>
        /// The revisions the document holds as the service retrieves it (its current one), as the
        /// revision service describes them.
        /// </summary>
        internal static RalnoTo.RevisionService.RevisionInfo[] GetRevisions(string token, Guid documentId)
        {
            SdkDocument document = new SdkDocument(documentId, token);
            return (document.Revisions ?? new RalnoTo.DocumentService.RevisionInfo[0]).Select(revision => (RalnoTo.RevisionService.RevisionInfo)SdkDocument.GetRevision(documentId, revision.ID, false, token).ResultObject).ToArray();
        }

        /// <summary>
        /// Adds the revisions to the document; on success each gets its new ID and reference.
        /// </summary>
        internal static List<SdkResult> SaveRevisions(string token, List<RalnoTo.RevisionService.RevisionInfo> revisions, Guid documentId)
        {
            revisions.ForEach(revision => revision.ParentID = documentId);
            return SdkDocument.ReviseRevisions(revisions, token);
        }

        /// <summary>
        /// Uploads the local file into the revision of the document, as its primary file when
        /// primary is set.
        /// </summary>
        internal static List<SdkResult> UploadDocument(string token, RalnoTo.DocumentService.DocumentInfo document, Guid revisionId, string fileName, bool primary)
        {
            return new List<SdkResult> { SdkDocument.AddFile(document.ID, revisionId, fileName, primary, token) };
        }

        /// <summary>
        /// Fetches the file of the revision (its primary file for an empty file ID) into fileName,
        /// whose folder must exist; true when the service gave it.
        /// </summary>
        internal static bool HasDocumentRevision(string token, Guid documentId, Guid revisionId, Guid fileId, string fileName)
        {
            SdkDocument document = new SdkDocument(token);
            document.DocumentInformation.ID = documentId;
            return document.GetFile(revisionId, fileId, fileName).Success;
        }

        /// <summary>
        /// Fetches the revision's primary file into fileName.
        /// </summary>
        internal static bool DocumentNameMatches(string token, Guid documentId, Guid revisionId, string fileName) => HasDocumentRevision(token, documentId, revisionId, Guid.Empty, fileName);
    }

    /// <summary>
    /// Runs an SDK call and keeps its failure in the result.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// An exception becomes a failed result whose message is errorMessage and the exception's
        /// own; a result the call returns is handed back as it is.
        /// </summary>
        internal static SdkResult TryWithErrors(Func<SdkResult> call, string errorMessage)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                return new SdkResult { Success = false, Message = errorMessage + ": " + ex.Message };
            }
        }
    }
}
