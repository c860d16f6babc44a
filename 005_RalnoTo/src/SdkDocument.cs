using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using RalnoTo.DocumentService;


namespace RalnoTo
{
    #region SdkDocument part 1

    //The Document class, part 1, contains the static proxy, constuctors, methods that return lists, save methods, revision control, file retrieval
    //and status assignment methods.  See part 2 for properties.

    /// <summary>
    /// Enables You To Create, Modify, And Work With Documents
    /// </summary>
    public partial class SdkDocument
    {
        public SdkDocument(string token)
        {
            _token = token;
            _userToken = token;
            _documentInfo = new DocumentInfo();
            // A new document starts with one empty revision so that AddDocuments and
            // UpdateDocuments have a slot at index 0 for the new revision ID, parent ID and
            // reference.
            _documentInfo.Revisions = new RevisionInfo[1];
            _documentInfo.Revisions[0] = new RevisionInfo();
        }

        public SdkDocument(Guid documentID, string token)
        {
            IDMessageRequestParentChildMultiple[] reqInfo = new IDMessageRequestParentChildMultiple[1];
            reqInfo[0] = new IDMessageRequestParentChildMultiple();
            reqInfo[0].ID = documentID;
            // Only the current revision's parent and child information is requested. A document
            // loaded this way therefore holds the current revision and no others.
            reqInfo[0].RetrievalType = RetrievalType.RetrieveParentChildInfoForCurrentRevision;

            DocumentInfo[] documents = new DocumentInfo[1];
            OperationResult[] opResults = new OperationResult[1];
            _token = token;
            _userToken = token;
            _documentInfo = new DocumentInfo();

            // This call uses the token passed in, which this instance also keeps for its later
            // calls.
            opResults = ProxyDocument().RetrieveDocumentInfo(token, reqInfo, out documents);
            // The request holds one ID, so the first returned document is the one asked for.
            _documentInfo = documents[0];
        }

        private DocumentInfo _documentInfo;

        #region SdkDocument properties

        private static DocumentClient _proxyDocument = SdkUtilities.GetDocumentProxy();
        private static DocumentClient ProxyDocument() => SdkUtilities.Renewed(ref _proxyDocument, SdkUtilities.GetDocumentProxy);
        private static RalnoTo.RevisionService.RevisionClient _proxyRevision = SdkUtilities.GetRevisionProxy();
        private static RalnoTo.RevisionService.RevisionClient ProxyRevision() => SdkUtilities.Renewed(ref _proxyRevision, SdkUtilities.GetRevisionProxy);
        /// <summary>
        /// This token is static, so every static method that reads it uses whichever value was
        /// stored last by a constructor or by GetRevision.
        /// </summary>
        private static string _token;        

        /// <summary>
        /// The token given to this particular instance, used by its instance methods.
        /// </summary>
        private string _userToken;

        #endregion SdkDocument properties

        #region Retrieval Methods

        /// <summary>
        /// Gets a List Of Documents
        /// </summary>
        /// <param name="documentIDs">You must request a list of IDs, not a single ID.</param>
        /// <param name="getCurrentRevisionDetailInfo">Indicates whether to return the full detail info for the revision designated as current or just the minimum required data.</param>
        /// <returns>A List Of Documents</returns>
        public static List<SdkResult> GetDocuments(List<Guid> documentIDs, bool getCurrentRevisionDetailInfo, string token)
        {
            DocumentInfo[] documents;
            List<SdkResult> docResults = new List<SdkResult>();

            List<IDMessageRequestParentChildMultiple> docInfoRetrRequests = new List<IDMessageRequestParentChildMultiple>();
            OperationResult[] operationResults;

            foreach (Guid docId in documentIDs)
            {
                IDMessageRequestParentChildMultiple wsMessage = new IDMessageRequestParentChildMultiple();
                wsMessage.ID = docId;
                // When detail is not requested, only basic info comes back, and the returned
                // documents may lack revision data.
                wsMessage.RetrievalType = getCurrentRevisionDetailInfo ? RetrievalType.RetrieveParentChildInfoForCurrentRevision : RetrievalType.RetrieveBasicInfoOnly;
                docInfoRetrRequests.Add(wsMessage);
            }

            // One request is sent for the whole list. Results come back per item, so some can
            // succeed while others fail, and each needs its own Success check.
            operationResults = ProxyDocument().RetrieveDocumentInfo(token, docInfoRetrRequests.ToArray(), out documents);
            foreach (OperationResult op in operationResults)
            {
                SdkResult docResult = new SdkResult();
                docResult.ID = op.ID;
                docResult.ObjectID = op.ObjectID;
                docResult.IndexInBatch = op.IndexInBatch;
                docResult.Message = op.Message;
                docResult.Success = op.Success;
                if (op.Success)
                {
                    // A document built from a stored result gets its single placeholder revision
                    // replaced when _documentInfo is assigned on the next line.
                    SdkDocument doc = new SdkDocument(token);
                    // Results are matched to the returned documents by IndexInBatch rather than by
                    // loop position, because the service reports each result with its index in the
                    // request batch.
                    doc._documentInfo = documents[docResult.IndexInBatch];
                    docResult.ResultObject = doc;
                }
                docResults.Add(docResult);
            }

            return docResults;
        }

        #endregion Retrieval Methods

        #region Direct Creation Methods

        /// <summary>
        /// Adds Or Updates The Specified Documents
        /// </summary>
        /// <param name="documents">The new documents or document updates.</param>
        /// <param name="token">Your login token</param>
        /// <returns>A List Of New Documents</returns>
        public static List<SdkResult> AddDocuments(List<SdkDocument> documents, string token)
        {
            List<SdkResult> docResults = new List<SdkResult>();
            List<DocumentInfo> wsInfos = new List<DocumentInfo>();
            OperationResult[] operationResults;

            foreach (SdkDocument doc in documents)
            {
                DocumentInfo wsInfo = new DocumentInfo();
                // The service receives the document's own DocumentInfo object, not a copy, so the
                // ID and revision fields written back below change the caller's SdkDocument
                // directly.
                wsInfo = doc._documentInfo;
                wsInfos.Add(wsInfo);
            }

            operationResults = ProxyDocument().Create(token, wsInfos.ToArray());
            foreach (DocumentService.OperationResult op in operationResults)
            {
                SdkResult docResult = new SdkResult();
                docResult.ID = op.ID;
                docResult.Reference = op.Reference;
                docResult.ObjectID = op.ObjectID;
                docResult.ObjectChildID = op.ObjectChildID;
                docResult.IndexInBatch = op.IndexInBatch;
                docResult.Message = op.Message;
                docResult.Success = op.Success;
                if (docResult.Success)
                {
                    // IndexInBatch refers back to the position in the caller's list, so the list
                    // must keep the same order and length it had when wsInfos was built.
                    documents[docResult.IndexInBatch]._documentInfo.ID = docResult.ObjectID;
                    documents[docResult.IndexInBatch]._documentInfo.CurrentRevisionID = docResult.ObjectChildID;
                    // Only the first revision is updated. The service returns a single child ID
                    // for each document, which is taken to be the revision that was created or
                    // updated with it.
                    if (documents[docResult.IndexInBatch].Revisions != null)
                    {
                        // ObjectChildID carries the revision ID and ObjectID carries the document
                        // ID, so the revision ends up pointing back to its parent document.
                        documents[docResult.IndexInBatch].Revisions[0].ID = docResult.ObjectChildID;
                        documents[docResult.IndexInBatch].Revisions[0].ParentID = docResult.ObjectID;
                        documents[docResult.IndexInBatch].Revisions[0].Reference = docResult.Reference;
                    }
                    docResult.ResultObject = documents[docResult.IndexInBatch];
                }
                docResults.Add(docResult);
            }

            return docResults;
        }

        /// <summary>
        /// Saves The Document To The Repository 
        /// </summary>
        /// <returns>An SdkResult Object With Reference, ObjectID, And ObjectChildID Values</returns>
        public SdkResult Save()
        {
            List<SdkResult> results;

            // An empty ID means the document has never been created in the repository, so it is
            // created; any other ID means it already exists and is updated.
            if (_documentInfo.ID == Guid.Empty)
            {
                // Wrapping this instance in a one-item list means its result is always at index 0,
                // and AddDocuments writes the new IDs back onto this same object.
                results = AddDocuments(new List<SdkDocument>() { this }, _userToken);
            }
            else
            {
                results = UpdateDocuments(new List<SdkDocument>() { this }, _userToken);
            }

            // Reference and ResultObject are not copied into this result, so callers of Save get
            // the IDs, message and success flag but no document object.
            SdkResult thisResult = new SdkResult()
            {
                ID = results[0].ID,
                ObjectID = results[0].ObjectID,
                ObjectChildID = results[0].ObjectChildID,
                IndexInBatch = results[0].IndexInBatch,
                Message = results[0].Message,
                Success = results[0].Success
            };

            return thisResult;
        }
        #endregion Direct Creation Methods

        #region Status / Revision Control

        /// <summary>
        /// Performs a checkout on the document.
        /// </summary>
        /// <param name="daysToCheckoutFor">The number of business days the user is planning to checkout the document for</param>
        /// <param name="notes">The checkout notes for this checkout</param>
        /// <returns></returns>
        public SdkResult Checkout(int daysToCheckoutFor, string notes)
        {
            // The static call returns a list. A single document produces one result, which is
            // copied without Reference.
            List<SdkResult> opRes = CheckoutDocument(daysToCheckoutFor, notes, ID, _userToken);

            SdkResult thisResult = new SdkResult()
            {
                ID = opRes[0].ID,
                ObjectID = opRes[0].ObjectID,
                ObjectChildID = opRes[0].ObjectChildID,
                IndexInBatch = opRes[0].IndexInBatch,
                Message = opRes[0].Message,
                Success = opRes[0].Success
            };

            return thisResult;
        }

        /// <summary>
        /// Performs a cancel checkout on the document.
        /// </summary>
        /// <param name="notes">The notes to save with the cancel checkout action.</param>
        /// <returns></returns>
        public SdkResult CancelCheckout(string notes)
        {
            List<SdkResult> opRes = CancelCheckoutDocument(notes, ID, _userToken);
            SdkResult thisResult = new SdkResult()
            {
                ID = opRes[0].ID,
                ObjectID = opRes[0].ObjectID,
                ObjectChildID = opRes[0].ObjectChildID,
                IndexInBatch = opRes[0].IndexInBatch,
                Message = opRes[0].Message,
                Success = opRes[0].Success
            };

            return thisResult;
        }

        /// <summary>
        /// Performs a checkin on the document.
        /// </summary>
        /// <returns></returns>
        public SdkResult Checkin()
        {
            List<SdkResult> opRes = CheckinDocument(ID, _userToken);

            SdkResult thisResult = new SdkResult()
            {
                ID = opRes[0].ID,
                ObjectID = opRes[0].ObjectID,
                ObjectChildID = opRes[0].ObjectChildID,
                IndexInBatch = opRes[0].IndexInBatch,
                Message = opRes[0].Message,
                Success = opRes[0].Success
            };

            return thisResult;
        }

        /// <summary>
        /// Performs a checkout on a document.
        /// </summary>
        /// <param name="daysToCheckoutFor">The number of business days the user is planning to check the document out for</param>
        /// <param name="checkoutNotes">The notes to save with this checkout.</param>
        /// <param name="DocumentID">The document ID to check out. The Document ID is a GUID.</param>
        /// <param name="token">Your login token.</param>
        /// <returns></returns>
        public static List<SdkResult> CheckoutDocument(int daysToCheckoutFor, string checkoutNotes, Guid DocumentID, string token)
        {
            List<SdkResult> results = new List<SdkResult>();
            // Guid.Empty is passed as the revision ID, so the checkout is requested for the
            // document as a whole.
            OperationResult[] operationResults = ProxyDocument().Checkout(token, daysToCheckoutFor, DocumentID, Guid.Empty, checkoutNotes);

            foreach (OperationResult op in operationResults)
            {
                SdkResult result = new SdkResult();
                result.ID = op.ID;
                result.Reference = op.Reference;
                result.ObjectID = op.ObjectID;
                result.ObjectChildID = op.ObjectChildID;
                result.IndexInBatch = op.IndexInBatch;
                result.Message = op.Message;
                result.Success = op.Success;
                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Performs a checkin on the document.
        /// </summary>
        /// <param name="DocumentID">The document ID to check in. The Document ID is a GUID.</param>
        /// <param name="token">Your login token.</param>
        /// <returns></returns>
        public static List<SdkResult> CheckinDocument(Guid DocumentID, string token)
        {
            List<SdkResult> results = new List<SdkResult>();
            // The day count of 0, the empty revision ID and the empty notes are fixed here; only
            // the document ID and token come from the caller.
            OperationResult[] operationResults = ProxyDocument().Checkin(token, 0, DocumentID, Guid.Empty, "");
            foreach (OperationResult op in operationResults)
            {
                SdkResult result = new SdkResult();
                result.ID = op.ID;
                result.Reference = op.Reference;
                result.ObjectID = op.ObjectID;
                result.ObjectChildID = op.ObjectChildID;
                result.IndexInBatch = op.IndexInBatch;
                result.Message = op.Message;
                result.Success = op.Success;
                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Performs a cancel checkout on a document.
        /// </summary>
        /// <param name="cancelCheckoutNotes">The notes to save with the cancel checkout.</param>
        /// <param name="DocumentID">The document ID to cancel checkout. The Document ID is aGUID.</param>
        /// <param name="token">Your login token.</param>
        /// <returns></returns>
        public static List<SdkResult> CancelCheckoutDocument(string cancelCheckoutNotes, Guid DocumentID, string token)
        {
            List<SdkResult> results = new List<SdkResult>();
            // The day count of 0 and the empty revision ID are fixed here, as they are for
            // checkin.
            OperationResult[] operationResults = ProxyDocument().CancelCheckout(token, 0, DocumentID, Guid.Empty, cancelCheckoutNotes);

            foreach (OperationResult op in operationResults)
            {
                SdkResult result = new SdkResult();
                result.ID = op.ID;
                result.Reference = op.Reference;
                result.ObjectID = op.ObjectID;
                result.ObjectChildID = op.ObjectChildID;
                result.IndexInBatch = op.IndexInBatch;
                result.Message = op.Message;
                result.Success = op.Success;
                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Updates An Existing Document Using Base DocInfo Data
        /// </summary>
        /// <param name="documents">The documents to updates, with base information such as parent information filled in.</param>
        /// <param name="token">Your unique authentication identifier.</param>
        /// <returns>A DocResult List Containing The WdocT URID (WorkspaceID, DocumentID, RevisionID Triplet)</returns>
        public static List<SdkResult> UpdateDocuments(List<SdkDocument> documents, string token)
        {
            List<SdkResult> docResults = new List<SdkResult>();
            List<DocumentInfo> wsInfos = new List<DocumentInfo>();
            OperationResult[] operationResults;

            foreach (SdkDocument doc in documents)
            {
                DocumentInfo wsInfo = new DocumentInfo();
                wsInfo = doc._documentInfo;
                wsInfos.Add(wsInfo);
            }

            operationResults = ProxyDocument().Update(token, wsInfos.ToArray());
            foreach (DocumentService.OperationResult op in operationResults)
            {
                SdkResult docResult = new SdkResult();
                docResult.ID = op.ID;
                docResult.Reference = op.Reference;
                docResult.ObjectID = op.ObjectID;
                docResult.ObjectChildID = op.ObjectChildID;
                docResult.IndexInBatch = op.IndexInBatch;
                docResult.Message = op.Message;
                docResult.Success = op.Success;
                if (op.Success)
                {
                    documents[docResult.IndexInBatch]._documentInfo.ID = docResult.ObjectID;
                    documents[docResult.IndexInBatch]._documentInfo.CurrentRevisionID = docResult.ObjectChildID;
                    if (documents[docResult.IndexInBatch].Revisions != null)
                    {
                        documents[docResult.IndexInBatch].Revisions[0].ID = docResult.ObjectChildID;
                        documents[docResult.IndexInBatch].Revisions[0].ParentID = docResult.ObjectID;
                        documents[docResult.IndexInBatch].Revisions[0].Reference = docResult.Reference;
                    }
                    docResult.ResultObject = documents[docResult.IndexInBatch];
                }
                docResults.Add(docResult);
            }

            return docResults;
        }

        /// <summary>
        /// Deletes A Document
        /// </summary>
        /// <param name="reason">The reason for the deletion.</param>
        /// <returns>An SdkResult Object</returns>
        public SdkResult Delete(string reason, Guid revisionIDToMakeCurrent)
        {           
            // The static overload sends the request with this document's own token.
            SdkResult result = Delete(_documentInfo.ID, revisionIDToMakeCurrent, reason, _userToken);
            // Local state changes only when a replacement current revision was named. Passing
            // Guid.Empty leaves CurrentRevisionID and the revision list as they were.
            if (result.Success && revisionIDToMakeCurrent != Guid.Empty)
            {            
              _documentInfo.CurrentRevisionID = revisionIDToMakeCurrent;
              List<RevisionInfo> revs = _documentInfo.Revisions != null ? _documentInfo.Revisions.ToList() : null;
              if (revs != null)
              {
                // The deleted revision is found by the child ID reported in the result. If it is
                // not in the local list, FindIndex returns -1 and nothing is removed.
                int indexOfDeletedRevision = revs.FindIndex(f => f.ID == result.ObjectChildID);
                if (indexOfDeletedRevision >= 0)
                {
                    revs.RemoveAt(indexOfDeletedRevision);
                    // The property holds an array, so the list is turned back into an array after
                    // the removal.
                    _documentInfo.Revisions = revs.ToArray();
                }
              }
            }
            return result;
        }

        /// <summary>
        /// Deletes A Document
        /// </summary>
        /// <param name="reason">The reason for the deletion.</param>
        /// <returns>An SdkResult Object</returns>
        public SdkResult Delete(string reason)
        {
            // Guid.Empty asks the service to delete without naming a revision to make current, and
            // the local revision list is left unchanged.
            return this.Delete(reason, Guid.Empty);
        }


        /// <summary>
        /// Deletes A Document
        /// </summary>
        /// <param name="documentID">The GUID of the document to delete.</param>
        /// <param name="revisionIDToMakeCurrent">The ID to assign the document if the current revision is deleted.</param>
        /// <param name="reason">The reason for the deletion.</param>
        /// <returns>An SdkResult Object</returns>
        public static SdkResult Delete(Guid documentID, Guid revisionIDToMakeCurrent, string reason)
        {
            return Delete(documentID, revisionIDToMakeCurrent, reason, _token);
        }

        private static SdkResult Delete(Guid documentID, Guid revisionIDToMakeCurrent, string reason, string token)
        {
            DeletionMessageRequestSingle[] deletionRequest = new DeletionMessageRequestSingle[1];
            deletionRequest[0] = new DeletionMessageRequestSingle();
            deletionRequest[0].ID = documentID;
            deletionRequest[0].DeletionReason = reason;
            // This is the revision that becomes current if the deleted item was the current
            // revision.
            deletionRequest[0].IDToUseAsCurrent = revisionIDToMakeCurrent;

            OperationResult[] results = ProxyDocument().Delete(token, deletionRequest);

            SdkResult delResult = new SdkResult();
            // Only one request is sent, so the first result is the only one read.
            delResult.ID = results[0].ID;
            delResult.ObjectID = results[0].ObjectID;
            delResult.ObjectChildID = results[0].ObjectChildID;
            delResult.IndexInBatch = results[0].IndexInBatch;
            delResult.Message = results[0].Message;
            delResult.Success = results[0].Success;
            return delResult;
        }



        /// <summary>
        /// Adds A Revision To The Document.
        /// </summary>
        /// <param name="revisionInfo">The revision to add.</param>
        /// <returns>A operation results object.</returns>
        public SdkResult Revise(RalnoTo.RevisionService.RevisionInfo revisionInfo)
        {
            // The revision is tied to this document before sending, so the caller does not need to
            // set ParentID.
            revisionInfo.ParentID = _documentInfo.ID;
            List<SdkResult> results = ReviseRevisions(new List<RalnoTo.RevisionService.RevisionInfo>() { revisionInfo }, _userToken);
            if (results[0].Success)
            {
                // On success the new revision becomes this document's current revision locally.
                // The Revisions array is not extended.
                this._documentInfo.CurrentRevisionID = results[0].ObjectChildID;
            }
            return results[0];
        }

        /// <summary>
        /// Revises A Document By Adding A New Revision To It.
        /// </summary>
        /// <param name="revisionInfos">A List Of RevisionInfos.  A primary file must be specified for each document.</param>
        /// <param name="token">Your unique access token.</param>
        /// <returns>A List Of DocResults With DocumentIDs And RevisionIDs Filled In</returns>
        public static List<SdkResult> ReviseRevisions(List<RalnoTo.RevisionService.RevisionInfo> revisionInfos, string token)
        {
            List<SdkResult> docResults = new List<SdkResult>();

            // This list is never filled. Results are written back into the caller's revisionInfos
            // instead.
            List<RalnoTo.RevisionService.RevisionInfo> revInfos = new List<RalnoTo.RevisionService.RevisionInfo>();
            RalnoTo.RevisionService.OperationResult[] operationResults = ProxyRevision().Create(token, revisionInfos.ToArray());
            foreach (RalnoTo.RevisionService.OperationResult op in operationResults)
            {
                SdkResult docResult = new SdkResult();
                docResult.ID = op.ID;
                docResult.ObjectID = op.ObjectID;
                docResult.ObjectChildID = op.ObjectChildID;
                docResult.Reference = op.Reference;
                docResult.IndexInBatch = op.IndexInBatch;
                docResult.Message = op.Message;
                docResult.Success = op.Success;
                if (docResult.Success)
                {
                    // Results are matched by IndexInBatch, so revisionInfos must keep the same
                    // order it was sent in. The caller's objects receive the new revision ID,
                    // parent ID and reference.
                    revisionInfos[docResult.IndexInBatch].ID = docResult.ObjectChildID;
                    revisionInfos[docResult.IndexInBatch].ParentID = docResult.ObjectID;
                    revisionInfos[docResult.IndexInBatch].Reference = docResult.Reference;
                    docResult.ResultObject = revisionInfos[docResult.IndexInBatch];
                }
                docResults.Add(docResult);
            }

            return docResults;
        }

        #endregion Status / Revision Control

        #region File Methods

        /// <summary>
        /// Gets The Primary File Associated With The Revision
        /// </summary>
        /// <param name="revisionID">The Revision GUID.</param>
        /// <param name="targetFilePath">The path where the file will be saved.</param>
        /// <returns>An SdkResult object, containing a Success indicator and a stream.</returns>
        public static SdkResult GetFile(Guid revisionID, string targetFilePath, SdkDocument document)
        {
            // Passing Guid.Empty as the file ID asks for the revision's primary file.
            return GetFile(revisionID, Guid.Empty, targetFilePath, document);
        }


        /// <summary>
        /// Gets A File Associated With The Revision
        /// </summary>
        /// <param name="revisionID">The Revision GUID.</param>
        /// <param name="fileID">The FileID To Retrieve</param>  ////if file id passed is empty then primary files are returned instead
        /// <returns>A A DocResult, containing an ID, Message, and Success Indicator And A FileItem Containing The File ItemData</returns>
        public static SdkResult GetFile(Guid revisionID, Guid fileID, string targetFilePath, SdkDocument document)
        {
            SdkResult results = new SdkResult();

            Stream fileStream;
            // The download uses the token and the ID of the given document, so document
            // must not be null even when revisionID alone names the revision.
            RalnoTo.RevisionService.OperationResult[] fileRetrievalResult = ProxyRevision().RetrieveRevisionFile(revisionID, fileID, document._documentInfo.ID, document._userToken, out fileStream);
            results.ID = fileRetrievalResult[0].ID;
            results.ObjectID = fileRetrievalResult[0].ObjectID;
            results.Message = fileRetrievalResult[0].Message;
            results.Success = fileRetrievalResult[0].Success;
            results.ResultObject = fileStream;

            // The file is written only when the target folder already exists and retrieval
            // succeeded. A missing folder turns the result into a failure.
            if (Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(targetFilePath))) && results.Success)
            {
                SdkFileTransfer.SaveStreamToFile(fileStream, targetFilePath);
                // A save that finishes without creating the file is raised as an exception rather
                // than reported through Success.
                if (!File.Exists(targetFilePath))
                {
                    throw new FileNotFoundException("The file was retrieved but was not created in the target path. Check that the path and permissions are valid.");
                }
            }
            else if (results.Success)
            {
                results.Success = false;
                results.Message = "The target directory does not exist.";
            }

            // The stream is closed whether or not it was saved, so callers should not read from
            // ResultObject after this method returns.
            fileStream.Close();

            return results;
        }


        /// <summary>
        /// Gets The Primary File On The Current Document Revision With The Specified File ID.
        /// </summary>
        /// <param name="revisionID">The revision GUID being retrieved.</param>
        /// <param name="fileID">If not empty, the ID of the file to retrieve, else passed along with empty file id, this parameter will cause the primary file to be retrieved.</param>
        /// <param name="targetFilePath">The location to store the retrieved file.</param>
        /// <returns>An SdkResult containing a FileItem result.</returns>
        public SdkResult GetFile(Guid revisionID, Guid fileID, string targetFilePath)
        {
            return GetFile(revisionID, fileID, targetFilePath, this);
        }

        /// <summary>
        /// Gets The Primary File On The Current Document Revision
        /// </summary>
        /// <param name="revisionID">The revision GUID being retrieved.</param>
        /// <param name="targetFilePath">The location to store the retrieved file.</param>
        /// <returns>An SdkResult containing a FileItem result.</returns>
        public SdkResult GetFile(Guid revisionID, string targetFilePath)
        {
            return GetFile(revisionID, Guid.Empty, targetFilePath, this);
        }



        /// <summary>
        /// Uploads The File To Repository
        /// </summary>
        /// <param name="revisionID">The ID to assign the file.  Rev ID of the revision to assign it to.</param>
        /// <param name="filePath">The File Path Of The File To Add</param>
        /// <param name="setAsPrimaryFile">A value that indicates whether to set the file as primary file.</param>
        /// <returns>An SdkResult object containing the transaction results.</returns>
        public SdkResult AddFile(Guid revisionID, string filePath, bool setAsPrimaryFile)
        {
            return AddFile(_documentInfo.ID, revisionID, filePath, setAsPrimaryFile, _userToken);
        }

        /// <summary>
        /// Uploads The File To Repository
        /// </summary>
        /// <param name="documentID">The ID of the document to assign it to</param>
        /// <param name="revisionID">The ID to assign the file.  Rev ID of the revision to assign it to.</param>
        /// <param name="filePath">The File Path Of The File To Add</param>
        /// <param name="setAsPrimaryFile">A value that indicates whether to set the file as primary file.</param>
        /// <param name="token">Your unique authentication identifier.</param>
        /// <returns>A FileItem containing the file construct information.</returns>
        public static SdkResult AddFile(Guid documentID, Guid revisionID, string filePath, bool setAsPrimaryFile, string token)
        {
            SdkResult results = new SdkResult();
            // A missing file is reported as a failed result with a message, without contacting the
            // service.
            if (File.Exists(filePath))
            {
                RalnoTo.RevisionService.FileInfo fileItem = new RalnoTo.RevisionService.FileInfo();
                // The full local path is sent as the file name.
                fileItem.Name = filePath;
                fileItem.FileType = RalnoTo.RevisionService.FileType.RegisteredFile;
                fileItem.ParentID = revisionID;
                fileItem.PrimaryFile = setAsPrimaryFile;
                Stream fileStream;
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The size is taken from the open stream before upload, so it matches the bytes
                // the service will read.
                fileItem.SizeInBytes = fileStream.Length;
                RalnoTo.RevisionService.OperationResult[] fileUploadResult = ProxyRevision().UploadFile(documentID, fileItem, revisionID, token, fileStream);
                // The stream is closed as soon as the upload call returns, so ResultObject holds a
                // stream that can no longer be read.
                fileStream.Close();
                results.ID = fileUploadResult[0].ID;
                results.ObjectID = fileUploadResult[0].ObjectID;
                results.IndexInBatch = fileUploadResult[0].IndexInBatch;
                results.Message = fileUploadResult[0].Message;
                results.Success = fileUploadResult[0].Success;
                results.ResultObject = fileStream;
                // This assignment is made only on the local FileInfo and does not reach the
                // caller.
                fileItem.ID = results.ObjectID;
            }
            else
            {
                results.Message = string.Format("File does not exist: {0}", filePath);
                results.Success = false;
            }
            return results;
        }

        #endregion File Methods

        #region RevisionMethods

        /// <summary>
		/// Retrieves RevisionInfo That Corresponds To A Specified DocumentID And RevisionID
		/// </summary>
		/// <param name="documentID">Document ID</param>
        /// <param name="revisionID">Revision ID</param>
		/// <param name="getDetailInfo">if this value is set to true, Out Parameter Return Detailed RevisionInfo Object (with Files And Labels Data), otherwise, Return  Basic Information For Each Doc</param>
		/// <returns>A Collection Of RevisionInfo Objects For Specified Revision ID</returns>
		public static SdkResult GetRevision(Guid documentID, Guid revisionID, bool getDetailInfo, string token)
        {
            // This replaces the static token for every later static call that uses it.
            _token = token;

            SdkResult results = new SdkResult();
            RalnoTo.RevisionService.IDMessageRequestParentChildMultiple[] revisionDetailsRequest = new RalnoTo.RevisionService.IDMessageRequestParentChildMultiple[1];

            RalnoTo.RevisionService.RevisionInfo[] revisionInfos = new RalnoTo.RevisionService.RevisionInfo[1];

            revisionDetailsRequest[0] = new RalnoTo.RevisionService.IDMessageRequestParentChildMultiple();
            revisionDetailsRequest[0].ID = documentID;
            // The parent document ID and a single child revision ID together identify the one
            // revision to fetch.
            revisionDetailsRequest[0].ChildIDs = new Guid[1];
            revisionDetailsRequest[0].ChildIDs[0] = revisionID;
            
            // Detail info adds the files and labels; basic info leaves them out.
            revisionDetailsRequest[0].RetrievalType = getDetailInfo == true ? RalnoTo.RevisionService.RetrievalType.RetrieveBasicAndDetailInfo : RalnoTo.RevisionService.RetrievalType.RetrieveBasicInfoOnly;

            RalnoTo.RevisionService.OperationResult[] operationResults = ProxyRevision().RetrieveRevisionInfo(token, revisionDetailsRequest, out revisionInfos);
            results.ID = operationResults[0].ID;
            results.ObjectID = operationResults[0].ObjectID;
            results.ObjectChildID = operationResults[0].ObjectChildID;
            results.Message = operationResults[0].Message;
            results.Success = operationResults[0].Success;
            // When the service returns no revision, ResultObject is null, and callers must check
            // it before casting.
            results.ResultObject = revisionInfos.Count() > 0 ? revisionInfos[0] : null;

            return results;
        }


        /// <summary>
        /// Gets The Default Initial Information For A New Revision On A Document
        /// </summary>
        /// <param name="documentID">The GUID ID number of the document in question.</param>
        /// <returns>An SdkResult object containing the transaction results.</returns>
        public static SdkResult GetRevisionDefaults(Guid documentID)
        {
            return GetRevisionDefaults(documentID, _token);
        }

        private static SdkResult GetRevisionDefaults(Guid documentID, string token)
        {
            SdkResult results = new SdkResult();

            Guid[] documentIDs = new Guid[] { documentID };

             RalnoTo.RevisionService.RevisionInfo[] revisionInfos = new RalnoTo.RevisionService.RevisionInfo[1];

            // The given token is used. One document ID is sent, so one default revision is
            // expected back.
            RalnoTo.RevisionService.OperationResult[] operationResults = ProxyRevision().RetrieveDefaultInfo(token, documentIDs, out revisionInfos);
            results.ID = operationResults[0].ID;
            results.ObjectID = operationResults[0].ObjectID;
            results.Message = operationResults[0].Message;
            results.Success = operationResults[0].Success;
            // When no defaults come back, ResultObject is null.
            results.ResultObject = revisionInfos.Count() > 0 ? revisionInfos[0] : null;

            return results;
        }

        /// <summary>
        /// Gets The Default Initial Information For A New Revision On An Existing Document
        /// </summary>
        /// <returns>An SdkResult object containing the transaction results.</returns>
        public SdkResult GetRevisionDefaults()
        {
            return GetRevisionDefaults(this._documentInfo.ID, _userToken);
        }

        #endregion RevisionMethods


    }
    #region Document part 2: Property Partial Class

    //Document part 2 just contains property accessor proxies using the _documentInfo object within the main Document class.

    /// <summary>
    /// Easily Define Documents In The Repository
    /// </summary>
    public partial class SdkDocument
    {

        /// <summary>
        /// The Document ObjectInformation
        /// </summary>
        public DocumentInfo DocumentInformation
        {
            // The live object is returned, not a copy, so changes made through it affect this
            // document and what Save sends next.
            get { return _documentInfo; }
        }


        /// <summary>
        /// The ID Of This Document
        /// </summary>
        public Guid ID { get { return _documentInfo.ID; } }
        /// <summary>
        /// The Name Of This Document
        /// </summary>
        public string Name { get { return _documentInfo.Name; } set { _documentInfo.Name = value; } }
        /// <summary>
        /// The ID Of The Parent Folder Of This Document
        /// </summary>
        public Guid ParentID { get { return _documentInfo.ParentID; } set { _documentInfo.ParentID = value; } }
        /// <summary>
        /// The Revision ID Of The Current Revision Of This Document
        /// </summary>
        public Guid CurrentRevisionID { get { return _documentInfo.CurrentRevisionID; } set { _documentInfo.CurrentRevisionID = value; } }
        /// <summary>
        /// The Status Of This Document
        /// </summary>
        public StatusItem Status { get { return _documentInfo.Status; } set { _documentInfo.Status = value; } }
        /// <summary>
        /// The User Object That Owns This Document
        /// </summary>
        public UserItem Owner { get { return _documentInfo.Owner; } set { _documentInfo.Owner = value; } }
        /// <summary>
        /// The Description Of This Document
        /// </summary>
        public string Description { get { return _documentInfo.Description; } set { _documentInfo.Description = value; } }
        /// <summary>
        /// Any Notes Regarding This Document
        /// </summary>
        public string Notes { get { return _documentInfo.Notes; } set { _documentInfo.Notes = value; } }
        /// <summary>
        /// A Number For This Document
        /// </summary>
        public string Number { get { return _documentInfo.Number; } set { _documentInfo.Number = value; } }
        /// <summary>
        /// The User Object Who Created This Document
        /// </summary>
        public UserItem CreatedBy { get { return _documentInfo.CreatedBy; } set { _documentInfo.CreatedBy = value; } }
        /// <summary>
        /// The User Object Number That Last Modified This Document
        /// </summary>
        public UserItem ModifiedBy { get { return _documentInfo.ModifiedBy; } set { _documentInfo.ModifiedBy = value; } }
        /// <summary>
        /// The Full Path To This Document
        /// </summary>
        public string FullPath { get { return _documentInfo.FullPath; } set { _documentInfo.FullPath = value; } }
        /// <summary>
        /// The Locations To Which This Document Belongs
        /// </summary>
        public Location[] Locations { get { return _documentInfo.Locations; } set { _documentInfo.Locations = value; } }
        /// <summary>
        /// The Containers To Which This Document Belongs
        /// </summary>
        public LinkedContainer[] LinkedContainers { get { return _documentInfo.LinkedContainers; } set { _documentInfo.LinkedContainers = value; } }
        /// <summary>
        /// A List Of Revisions On This Document
        /// </summary>
        public RevisionInfo[] Revisions { get { return _documentInfo.Revisions; } set { _documentInfo.Revisions = value; } }
        /// <summary>
        /// The Retrieval Type Requested On This Document
        /// </summary>
        public RetrievalType RetrievalTypeRequested { get { return _documentInfo.RetrievalTypeRequested; } set { _documentInfo.RetrievalTypeRequested = value; } }
        /// <summary>
        /// A List Of URLs On This Document
        /// </summary>
        public Url[] Urls { get { return _documentInfo.Urls; } set { _documentInfo.Urls = value; } }

        #endregion Document part 2: Property Partial Class
    }

    #endregion SdkDocument part 1

}
