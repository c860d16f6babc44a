/*
 * Wraps one authenticated session against a remote document service reached over net.tcp. The
 * constructor picks the endpoint from a ServerLocation and authenticates to get a session token.
 * Every later call passes that Token to static SDK helpers such as EnterpriseUtils,
 * DocumentRetriever and RevisionUtils. Query, a QueryListAdapter built from the same token, lists
 * the child rows of a parent GUID and is rebuilt whenever TryReconnect gets a new token.
 * Single-item lookups go through RunNullSafe, so errors and missing items both come back as null.
 * UploadDocument ties the parts together: it finds a document by name in a container, adds a
 * revision to it or creates it, then uploads the file into that revision.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using RalnoTo;

namespace App
{
    internal sealed partial class ViewpointClient
    {

        /// <summary>
        /// Chooses the endpoint host in GetViewpointURL; any other value, such as a cast integer,
        /// makes that method throw ArgumentException.
        /// </summary>
        public enum ServerLocation
        {
            Europe,
            NorthAmerica,
            Australia,
            Asia
        }
        /// <summary>
        /// UserName, Password and AppID are kept after construction so TryConnect can authenticate
        /// again from TryReconnect.
        /// </summary>
        string UserName { get; set; }
        /// <summary>
        /// Held as a SecureString and turned into a plain string only for the Authenticate call in
        /// TryConnect.
        /// </summary>
        SecureString Password { get; set; }
        /// <summary>
        /// Must parse as a Guid, because TryConnect passes new Guid(AppID); a bad value throws
        /// inside TryConnect's try and is reported as a failed connection.
        /// </summary>
        string AppID { get; set; }
        string DefaultEnterpriseId { get; set; }
        /// <summary>
        /// Session token from the last successful Authenticate; a failed reconnect leaves the
        /// previous value in place, because the assignment never runs when Authenticate throws.
        /// </summary>
        string Token { get; set; }
        /// <summary>
        /// Built from Token, so it is replaced every time the token changes, to keep both on the
        /// same session.
        /// </summary>
        public QueryListAdapter Query { get; set; }
        /// <summary>
        /// SetBaseAddress runs before TryConnect, so the endpoint is chosen before authentication.
        /// A failed login throws an Exception whose message is "360: " plus TryConnect's error
        /// text, so no instance exists without a token. Query is built only after Token is set.
        /// LogFunc may be null; when given, it receives the token.
        /// </summary>
        public ViewpointClient(string UserName, SecureString Password, string AppID, ServerLocation Loc, string EnterpriseID, Action<string> LogFunc)
        {
            ConnectionUtils.SetBaseAddress(GetViewpointURL(Loc));
            this.UserName = UserName;
            this.Password = Password;
            this.AppID = AppID;
            string outError;
            if (!TryConnect(out outError))
                throw new Exception("360: " + outError);
            Query = new QueryListAdapter(Token);
            if (LogFunc != null)
                LogFunc(Token);

        }

        /// <summary>
        /// Does nothing while Token is null or empty; otherwise it reuses the current token and
        /// never re-authenticates, which is TryReconnect's job.
        /// </summary>
        public void EnsureLoggedIn()
        {
            if (!string.IsNullOrEmpty(Token))
                ConnectionUtils.Connect(Token);
        }

        /// <summary>
        /// Passes the session token along with the enterprise and user IDs and returns the
        /// service's answer.
        /// </summary>
        public bool CheckAccess(Guid EnterpriseID, string UserID)
        {
            return DocumentRetriever.CheckAccess(Token, EnterpriseID, UserID);
        }
        /// <summary>
        /// outError is empty on success. On failure it holds a fixed label plus the whole exception
        /// text, and the method returns false instead of throwing. Any exception from Authenticate
        /// or from the Guid parse of AppID is caught.
        /// </summary>
        internal bool TryConnect(out string outError)
        {
            outError = "";
            try
            {
                Token = ConnectionUtils.Authenticate(this.UserName, IntegrationBuilder.ToUnsecureString(this.Password), string.Empty, new Guid(this.AppID));
            }
            catch (Exception ex)
            {
                outError = string.Format("Viewpoint360.cs/Login(): {0}", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-authenticates with the stored credentials. On failure it drops the error text and
        /// returns false, leaving Token and Query unchanged; on success Query is rebuilt for the
        /// new token.
        /// </summary>
        public bool TryReconnect()
        {
            string outError;
            if (!TryConnect(out outError))
                return false;
            Query = new QueryListAdapter(Token);
            return true;
        }
        static Uri GetViewpointURL(ServerLocation Loc)
        {
            string ServerName = "";
            switch (Loc)
            {
                case ServerLocation.Europe:
                    ServerName = "servicesplus.viewpoint.eu";
                    break;
                case ServerLocation.NorthAmerica:
                    ServerName = "services.viewpointissue.com";
                    break;
                case ServerLocation.Australia:
                    ServerName = "servicespluspac.viewpoint.eu";
                    break;
                case ServerLocation.Asia:
                    ServerName = "servicesplusasia.viewpoint.com";
                    break;
                default:
                    throw new ArgumentException("Invalid Server Location");
            }
            return new Uri("net.tcp://" + ServerName + "/access/soap/");
        }

        /// <summary>
        /// Returns the information of the user that the current token was issued to.
        /// </summary>
        public RalnoTo.STSService.UserInfo GetUserInfo()
        {
            return UsersUtils.GetCurrentUserInfo(Token);
        }

        /// <summary>
        /// Calls Func once and returns its result only when IsValid accepts it; a rejected result
        /// or any exception gives default(T), which is null for the reference types used here.
        /// Callers therefore cannot tell a failure from an item that does not exist.
        /// </summary>
        private static T RunNullSafe<T>(Func<T> Func, Predicate<T> IsValid)
        {
            try
            {
                T Result = Func();
                return IsValid(Result) ? Result : default(T);
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Null when the enterprise is missing or the call throws.
        /// </summary>
        public SdkEnterprise GetEnterprise(Guid ID)
        {
            return RunNullSafe(() => EnterpriseUtils.GetEnterprise(Token, ID), En => En != null);
        }

        /// <summary>
        /// Lists the Site rows under the project and loads each one with its own EnterpriseUtils
        /// call. The sequence is lazy, so these calls run, and may throw, only when the caller
        /// enumerates it; nothing here is wrapped by RunNullSafe.
        /// </summary>
        public IEnumerable<SdkSite> GetSites(Guid ProjectGuid)
        {
            return Query.FindRows(ProjectGuid, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.Site)).Select(Site => EnterpriseUtils.GetSite(Site.Guid, SdkSite.IDType.ExistingSite, Token));
        }

        public SdkSite GetSite(Guid ID)
        {

            return RunNullSafe(() => EnterpriseUtils.GetSite(ID, SdkSite.IDType.ExistingSite, Token), Site => Site != null);
        }
        /// <summary>
        /// Returns all projects by ID
        /// </summary>
        /// <param name="ProjectGuid"></param>
        /// <returns></returns>
        public IEnumerable<SdkProject> GetProjects(Guid ProjectGuid)
        {
            // Same pattern as GetSites: the Project rows under ProjectGuid, each loaded by a
            // separate call when enumerated.
            return Query.FindRows(ProjectGuid, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.Project)).Select(Proj => EnterpriseUtils.GetProject(Proj.Guid, SdkProject.IDType.ExistingProject, Token));
        }

        public SdkProject GetProject(Guid ID)
        {
            // Null when the project is missing or the call throws; GetProjectFolderAssociation
            // relies on this null to stop early.
            return RunNullSafe(() => EnterpriseUtils.GetProject(ID, SdkProject.IDType.ExistingProject, Token), Project => Project != null);
        }

        /// <summary>
        /// With the default argument the flag passed on is false, so the result is an empty
        /// sequence; IsAssociationHidden is called only when the caller asks for containers,
        /// because &amp;&amp; short-circuits.
        /// </summary>
        public IEnumerable<SdkDocumentContainer> GetDocumentContainers(Guid ProjectGuid, bool IncludeContainerAssociatedWithProject = false)
        {
            // Containers are listed only when asked for and the project's folder association is
            // not hidden.
            return GetProjectParentDocumentContainer(ProjectGuid, IncludeContainerAssociatedWithProject && !IsAssociationHidden(ProjectGuid, IncludeContainerAssociatedWithProject));
        }

        public SdkDocumentContainer GetDocumentContainer(Guid DocumentContainerGuid)
        {
            // Null on failure; GetProjectParentDocumentContainer and the searches below can
            // therefore yield null elements.
            return RunNullSafe(() => EnterpriseUtils.GetDocumentContainer(DocumentContainerGuid, SdkDocumentContainer.IDType.ExistingDocContainer, Token), DC => DC != null);
        }



        /// <summary>
        /// Returns the Name of the matching association row, not a GUID, or null when no
        /// association is found. The flag picks the project-folder or the document-container search
        /// path in GetProjectFolderAssociation.
        /// </summary>
        public string GetDocumentContainerId(Guid DocumentContainerGuid, bool IncludeContainerAssociatedWithProject = false)
        {

            QueryRow thisDocContainer = GetProjectFolderAssociation(DocumentContainerGuid, IncludeContainerAssociatedWithProject);
            if (thisDocContainer == null) return null;
            return thisDocContainer.Name;
        }

        /// <summary>
        /// Gets or creates a document container under the folder, according to the folder's type
        /// </summary>
        internal Guid GetOrCreateContainer(QueryRow folder, string Filename)
        {
            // The folder's item type picks the parent type of the new container:
            // PartnerCommunication gives PROJECT, EnterpriseCompanyControl gives ENTERPRISE and
            // PostingBoardControl gives SITE; any other type throws.
            Talnelia.Viewpoint.Items.ItemType folderType = folder.ItemType;
            RalnoTo.DocumentContainerService.DocumentContainerParentType thisDocParentType;
            switch (folderType)
            {
                case Talnelia.Viewpoint.Items.ItemType.PartnerCommunication:
                    thisDocParentType = RalnoTo.DocumentContainerService.DocumentContainerParentType.PROJECT;
                    break;
                case Talnelia.Viewpoint.Items.ItemType.EnterpriseCompanyControl:
                    thisDocParentType = RalnoTo.DocumentContainerService.DocumentContainerParentType.ENTERPRISE;
                    break;
                case Talnelia.Viewpoint.Items.ItemType.PostingBoardControl:
                    thisDocParentType = RalnoTo.DocumentContainerService.DocumentContainerParentType.SITE;
                    break;
                default:
                    throw new ArgumentException("Failed to locate folder using type");
            }
            // The folder's IsHidden becomes the Hidden argument: a hidden folder skips the search
            // for an existing container, so a new one is always saved. Otherwise a container with
            // the same name, ignoring case, is reused.
            return CreateNewDocumentContainer(folder.Guid, Filename, thisDocParentType, folder.IsHidden, true);
        }

        /// <summary>
        /// False when no association row is found, so a missing project or container counts as not
        /// hidden.
        /// </summary>
        bool IsAssociationHidden(Guid DocumentContainerGuid, bool IncludeContainerAssociatedWithProject = false)
        {
            QueryRow association = GetProjectFolderAssociation(DocumentContainerGuid, IncludeContainerAssociatedWithProject);
            if (association != null)
                return association.IsHidden;
            return false;
        }

        /// <summary>
        /// Returns the ID of an existing container named Filename when
        /// GetDocContainerThatCanHaveIsHidden finds one. Otherwise it saves a new container under
        /// ParentGuid and returns the ObjectID of the save result.
        /// </summary>
        Guid CreateNewDocumentContainer(Guid ParentGuid, string Filename, RalnoTo.DocumentContainerService.DocumentContainerParentType ParentType, bool? Hidden = default(bool?), bool IncludeContainerAssociatedWithProject = false)
        {
            RalnoTo.SdkDocumentContainer existingContainer = GetDocContainerThatCanHaveIsHidden(ParentGuid, Filename, Hidden, IncludeContainerAssociatedWithProject);
            if (existingContainer == null)
            {
                RalnoTo.SdkDocumentContainer newContainer = new RalnoTo.SdkDocumentContainer(Token);
                newContainer.Name = Filename;
                newContainer.ParentID = ParentGuid;
                newContainer.ParentType = ParentType;
                return SaveAndReturnResult(newContainer).ObjectID;
            }
            return existingContainer.ID;
        }

        /// <summary>
        /// Three cases on Hidden. true returns null, so no existing container is reused. null
        /// searches the ProjectFolder rows under DocumentGuid, skips null containers, compares
        /// names ignoring case, and turns any exception into null. false searches the containers
        /// from GetProjectParentDocumentContainer with the flag forced to true.
        /// </summary>
        RalnoTo.SdkDocumentContainer GetDocContainerThatCanHaveIsHidden(Guid DocumentGuid, string TestFilename, bool? Hidden, bool IncludeContainerAssociatedWithProject = false)
        {
            if (Hidden == true)
                return null;
            if (Hidden == null)
            {
                try
                {
                    // Select is lazy, so FirstOrDefault stops loading containers after the first
                    // match; the try covers both the row query and these loads.
                    RalnoTo.SdkDocumentContainer thisDocContainer = Query.FindRows(DocumentGuid, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.ProjectFolder))?.Select(c => GetDocumentContainer(c.Guid)).FirstOrDefault(c => c != null && c.Name?.Equals(TestFilename, StringComparison.CurrentCultureIgnoreCase) == true);
                    return thisDocContainer;
                }
                catch
                {
                    return null;
                }
            }
            return GetProjectParentDocumentContainer(DocumentGuid, true).FirstOrDefault(c => c.Name.Equals(TestFilename, StringComparison.CurrentCultureIgnoreCase));

        }

        /// <summary>
        /// Empty when the flag is false or FindRows returns null; otherwise one
        /// GetDocumentContainer call per ProjectFolder row, made lazily, and each result may be
        /// null.
        /// </summary>
        IEnumerable<RalnoTo.SdkDocumentContainer> GetProjectParentDocumentContainer(Guid ProjectGuid, bool IncludeContainerAssociatedWithProject)
        {
            if (!IncludeContainerAssociatedWithProject)
                return Array.Empty<RalnoTo.SdkDocumentContainer>();
            return Query.FindRows(ProjectGuid, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.ProjectFolder))?.Select(c => GetDocumentContainer(c.Guid)) ?? Array.Empty<RalnoTo.SdkDocumentContainer>();
        }


        private static RalnoTo.SdkResult SaveAndReturnResult(RalnoTo.SdkDocumentContainer thisDocContainer)
        {
            // The error text names the container and its ParentID; the returned SdkResult supplies
            // the ObjectID that CreateNewDocumentContainer uses.
            return Common.TryWithErrors(thisDocContainer.Save, "Failed to save changes to document container, DocumentContainerName: " + thisDocContainer.Name + string.Format(", ParentId: {0}", thisDocContainer.ParentID));
        }

        /// <summary>
        /// Two lookups, each ending in the row whose Guid equals DocumentGuid itself. With the
        /// flag, DocumentGuid is loaded as a project and its ProjectFolder rows are searched.
        /// Without it, DocumentGuid is loaded as a container and the DocumentContainer rows under
        /// that container's parent are searched. Null is returned at the first step that finds
        /// nothing.
        /// </summary>
        private QueryRow GetProjectFolderAssociation(Guid DocumentGuid, bool IncludeContainerAssociatedWithProject = false)
        {
            if (IncludeContainerAssociatedWithProject)
            {
                RalnoTo.SdkProject thisProject = GetProject(DocumentGuid);
                if (thisProject == null)
                    return null;
                IEnumerable<QueryRow> ProjectFolderAssociation = Query.FindRows(thisProject.ID, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.ProjectFolder));
                if (ProjectFolderAssociation == null)
                    return null;
                return ProjectFolderAssociation.FirstOrDefault(c => c.Guid.Equals(DocumentGuid));
            }

            RalnoTo.SdkDocumentContainer thisParentDocContainer = GetDocumentContainer(DocumentGuid);
            if (thisParentDocContainer == null)
                return null;
            Guid ParentDocGuid = thisParentDocContainer.ParentID;
            IEnumerable<QueryRow> docContainerAssociation = Query.FindRows(ParentDocGuid, QueryRow.OfType(Talnelia.Viewpoint.Items.ItemType.DocumentContainer));
            if (docContainerAssociation == null)
                return null;
            return docContainerAssociation.FirstOrDefault(c => c.Guid.Equals(DocumentGuid));
        }
        public bool DeleteDocumentContainer(Guid DocumentContainerGuid)
        {
            // The container must load: if GetDocumentContainer returns null, forming the Delete
            // delegate throws NullReferenceException before TryWithErrors runs. The method returns
            // only the Success flag of the delete result.
            return Common.TryWithErrors(GetDocumentContainer(DocumentContainerGuid).Delete, string.Format("Failed to delete document container {0}", DocumentContainerGuid)).Success;
        }

        public IEnumerable<RalnoTo.DocumentService.DocumentInfo> GetDocuments(Guid ParentDocumentGuid)
        {
            // One GetDocumentInfo call per row ID, made lazily during enumeration.
            return Query.GetRowIds(ParentDocumentGuid).Select(c => DocumentRetriever.GetDocumentInfo(Token, c));
        }

        /// <summary>
        /// Gets the IDs of all documents under the Parent
        /// </summary>
        /// <param name="ParentDocumentGuid">Parent Document Container GUID</param>
        /// <returns></returns>
        public IEnumerable<Guid> GetDocumentIds(Guid ParentDocumentGuid)
        {
            return Query.GetRowIds(ParentDocumentGuid);
        }

        /// <summary>
        /// Returns a list of documents and their file names that are under the selected document container.
        /// </summary>
        /// <param name="ParentDocumentGuid">Parent Document Container GUID</param>
        /// <returns></returns>
        public Dictionary<string, string> GetDocumentProperties(Guid ParentDocumentGuid)
        {
            // As GetDocumentIdByName reads it, each key is a document ID in string form and each
            // value is that document's name.
            return Query.GetRowNameMap(ParentDocumentGuid);
        }

        /// <summary>
        /// Takes the first entry whose name equals Filename, ignoring case in the current culture.
        /// With no match the default pair has a null key and Guid.Empty is returned. For example,
        /// with an entry named "Report", "report" finds its ID but "Report.pdf" does not.
        /// </summary>
        public Guid GetDocumentIdByName(string Filename, Guid DocumentContainerGuid)
        {
            KeyValuePair<string, string> match = GetDocumentProperties(DocumentContainerGuid).FirstOrDefault(c => c.Value.Equals(Filename, StringComparison.CurrentCultureIgnoreCase));
            string documentId = match.Key;
            if (string.IsNullOrWhiteSpace(documentId))
                return Guid.Empty;
            return new Guid(documentId);
        }

        public RalnoTo.DocumentService.DocumentInfo UploadDocument(Guid DocumentGuid, string Filename, string CommentText, string TransmittalNumber = null)
        {
            // For example, Filename "C:\out\Report.pdf" with no transmittal number gives
            // TransmittalNumber "Report.pdf" and a base name of "Report". An explicit
            // TransmittalNumber also supplies the base name, so the document name follows it, not
            // the file.
            TransmittalNumber = string.IsNullOrEmpty(TransmittalNumber) ? Path.GetFileName(Filename) : TransmittalNumber;
            string FilenameWithoutExtension = Path.GetFileNameWithoutExtension(TransmittalNumber);
            RalnoTo.DocumentService.DocumentInfo documentInfo = null;

            // Looks up by the base name first, then by the full TransmittalNumber, so both
            // "Report" and "Report.pdf" count as the same document in this container.
            Guid DesiredDocumentUUID = GetDocumentIdByName(FilenameWithoutExtension, DocumentGuid);
            if (DesiredDocumentUUID == Guid.Empty)
                DesiredDocumentUUID = GetDocumentIdByName(TransmittalNumber, DocumentGuid);
            bool ExistingDoc = DesiredDocumentUUID != Guid.Empty;
            Guid RevisionGuid = Guid.Empty;
            // An existing document gets a new revision, and the file goes into it; a missing
            // document is created, and the file goes into its first revision.
            if (ExistingDoc)
            {
                documentInfo = GetDocument(DesiredDocumentUUID);
                RalnoTo.RevisionService.RevisionInfo NewRev;
                NewRev = GetNewReturnedRevision(documentInfo, TransmittalNumber, CommentText);
                RevisionGuid = NewRev.ID;
            }
            else
            {
                documentInfo = new RalnoTo.DocumentService.DocumentInfo();
                documentInfo.Name = FilenameWithoutExtension;
                documentInfo.ParentID = DocumentGuid;
                documentInfo.Number = TransmittalNumber;
                // RunDocumentOperations writes the server's ID and current revision ID back into
                // documentInfo on success, which is what the next line reads.
                RalnoTo.SdkResult AttemptToCreateResults = Common.TryWithErrors(() => RunDocumentOperations(new List<RalnoTo.DocumentService.DocumentInfo> { documentInfo }, Token, DocumentGuid)[0], string.Format("Attempted to update a document but failed: {0} ({1})", TransmittalNumber, DocumentGuid));
                RevisionGuid = documentInfo.CurrentRevisionID;

            }

            // The file upload always passes true for NewDoc. Its result, like the creation result
            // above, is not inspected; the caller gets documentInfo either way.
            RalnoTo.SdkResult PrimarySdkDocumentResult = Common.TryWithErrors(() => AttemptToUpdateDocument(documentInfo, RevisionGuid, Filename, true), string.Format("Attempted to update a document but failed: {0} ({1})", TransmittalNumber, DocumentGuid));

            return documentInfo;
        }


        /// <summary>
        /// Copies ObjectID, ObjectChildID, Success, Message and Reference from the first upload
        /// result into a fresh SdkResult; ID and IndexInBatch are not copied. An empty result array
        /// throws.
        /// </summary>
        RalnoTo.SdkResult AttemptToUpdateDocument(RalnoTo.DocumentService.DocumentInfo thisDoc, Guid RevisionGuid, string Filename, bool NewDoc)
        {
            RalnoTo.SdkResult returnedResults = new RalnoTo.SdkResult();

            var UpdateResults = RevisionUtils.UploadDocument(Token, thisDoc, RevisionGuid, Filename, NewDoc);

            returnedResults.ObjectID = UpdateResults[0].ObjectID;
            returnedResults.ObjectChildID = UpdateResults[0].ObjectChildID;
            returnedResults.Success = UpdateResults[0].Success;
            returnedResults.Message = UpdateResults[0].Message;
            returnedResults.Reference = UpdateResults[0].Reference;

            return returnedResults;
        }

        /// <summary>
        /// Uploads the whole batch in one call and turns each returned result into an SdkResult. On
        /// success, IndexInBatch selects the input DocumentInfo, which receives the new document ID
        /// and current revision ID. If it has revisions, the first one also receives the new IDs
        /// and Reference. Results keep the order the service returns them in.
        /// </summary>
        public List<RalnoTo.SdkResult> RunDocumentOperations(List<RalnoTo.DocumentService.DocumentInfo> AllDocuments, string SessionToken, Guid ParentGuid)
        {
            List<RalnoTo.SdkResult> ResultOfOperation = new List<RalnoTo.SdkResult>();
            foreach (var result in DocumentRetriever.UploadDocuments(SessionToken, AllDocuments.ToArray(), ParentGuid))
            {
                RalnoTo.SdkResult returnedResults = new RalnoTo.SdkResult();
                returnedResults.ObjectID = result.ObjectID;
                returnedResults.ID = result.ID;
                returnedResults.ObjectChildID = result.ObjectChildID;
                returnedResults.IndexInBatch = result.IndexInBatch;
                returnedResults.Success = result.Success;
                returnedResults.Message = result.Message;
                returnedResults.Reference = result.Reference;
                if (returnedResults.Success)
                {
                    var DI = AllDocuments[returnedResults.IndexInBatch];
                    DI.ID = returnedResults.ObjectID;
                    DI.CurrentRevisionID = returnedResults.ObjectChildID;
                    if (DI.Revisions != null)
                    {
                        DI.Revisions[0].ID = returnedResults.ObjectChildID;
                        DI.Revisions[0].ParentID = returnedResults.ObjectID;
                        DI.Revisions[0].Reference = returnedResults.Reference;
                    }
                    returnedResults.ResultObject = DI;
                }

                ResultOfOperation.Add(returnedResults);
            }
            return ResultOfOperation;
        }

        public bool DocumentNameExists(Guid DocumentGuid, string Filename)
        {
            // Same answer as DocumentNameMatches for the same GUID and name.
            return DocumentNameMatches(DocumentGuid, Filename);
        }

        public RalnoTo.DocumentService.DocumentInfo GetDocument(Guid DocumentGuid)
        {
            // Unlike the lookups above, this is not wrapped by RunNullSafe, so service errors
            // reach the caller.
            return DocumentRetriever.GetDocumentInfo(Token, DocumentGuid);
        }

        public bool DocumentNameMatches(Guid DocumentGuid, string Filename)
        {
            // Loads the document info first, then defers to the overload that takes a
            // DocumentInfo.
            RalnoTo.DocumentService.DocumentInfo thisDoc = DocumentRetriever.GetDocumentInfo(Token, DocumentGuid);
            return DocumentNameMatches(thisDoc, Filename);
        }

        public bool HasDocumentRevision(Guid DocumentGuid, Guid RevisionGuid, Guid ItemGuid, string Filename)
        {
            // Passes the token and all four arguments to RevisionUtils and returns its answer.
            return RevisionUtils.HasDocumentRevision(Token, DocumentGuid, RevisionGuid, ItemGuid, Filename);
        }

        public bool DocumentNameMatches(RalnoTo.DocumentService.DocumentInfo thisDoc, string Filename)
        {
            // Fetches the file of the revision chosen by GetLatestRevisionId into Filename; the
            // document's own file name plays no part.
            return RevisionUtils.DocumentNameMatches(Token, thisDoc.ID, GetLatestRevisionId(thisDoc, Filename), Filename);
        }

        private RalnoTo.RevisionService.RevisionInfo GetNewReturnedRevision(RalnoTo.DocumentService.DocumentInfo thisDoc, string Filename, string CommentText)
        {
            RalnoTo.RevisionService.RevisionInfo[] ExistingRevisions = RevisionUtils.GetRevisions(Token, thisDoc.ID);
            // The new revision copies its custom fields from the first revision the server
            // returns (the SDK's revisions carry no name or description). A document with no
            // revisions throws an IndexOutOfRangeException here.
            RalnoTo.RevisionService.RevisionInfo NewRev = new RalnoTo.RevisionService.RevisionInfo
            {
                ParentID = thisDoc.ID,
                CustomFields = ExistingRevisions[0].CustomFields
            };
            // CreateRevision throws when the first result fails, so the check below only guards
            // the assignment. On success the document's current revision points at the new one,
            // and NewRev carries the IDs that SaveRevisions wrote back, which UploadDocument
            // reads.
            List<RalnoTo.SdkResult> CreateResults = CreateRevision(NewRev, thisDoc.ID);
            if (CreateResults[0].Success)
                thisDoc.CurrentRevisionID = CreateResults[0].ObjectChildID;
            return NewRev;
        }

        /// <summary>
        /// Sets ParentID again before saving. It throws with the service's message when the first
        /// result fails; an empty result list is returned as is.
        /// </summary>
        private List<RalnoTo.SdkResult> CreateRevision(RalnoTo.RevisionService.RevisionInfo NewRev, Guid DocumentGuid)
        {
            NewRev.ParentID = DocumentGuid;
            List<RalnoTo.RevisionService.RevisionInfo> Revisions = new List<RalnoTo.RevisionService.RevisionInfo> { NewRev };
            List<RalnoTo.SdkResult> Results = SaveRevisions(Revisions, Token, DocumentGuid);
            if (Results.Count > 0)
            {
                if (!Results[0].Success)
                    throw new Exception(string.Format("Failed to create a new revision for document {0}: {1}", DocumentGuid, Results[0].Message));
            }
            return Results;
        }

        /// <summary>
        /// Saves the batch with the instance Token, not the SessionToken argument. On success,
        /// IndexInBatch selects the input revision, which gets ObjectChildID as its own ID,
        /// ObjectID as its parent and the Reference.
        /// </summary>
        private List<RalnoTo.SdkResult> SaveRevisions(List<RalnoTo.RevisionService.RevisionInfo> Revisions, string SessionToken, Guid DocumentGuid)
        {
            List<RalnoTo.SdkResult> ResultOfOperation = new List<RalnoTo.SdkResult>();
            foreach (var result in RevisionUtils.SaveRevisions(Token, Revisions, DocumentGuid))
            {
                RalnoTo.SdkResult returnedResults = new RalnoTo.SdkResult();
                returnedResults.ObjectID = result.ObjectID;
                returnedResults.ObjectChildID = result.ObjectChildID;
                returnedResults.IndexInBatch = result.IndexInBatch;
                returnedResults.ID = result.ID;
                returnedResults.Success = result.Success;
                returnedResults.Message = result.Message;
                returnedResults.Reference = result.Reference;
                if (returnedResults.Success)
                {
                    var Rev = Revisions[returnedResults.IndexInBatch];
                    Rev.ID = returnedResults.ObjectChildID;
                    Rev.ParentID = returnedResults.ObjectID;
                    Rev.Reference = returnedResults.Reference;
                    returnedResults.ResultObject = Rev;
                }

                ResultOfOperation.Add(returnedResults);
            }
            return ResultOfOperation;
        }

    }

}
