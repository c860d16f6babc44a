using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo;
using RalnoTo.DocumentService;

namespace App {
    internal sealed partial class DocumentRetriever {
    	/// <summary>
    	/// One document as the service returns it for the retrieval type; the client is closed after
    	/// the call.
    	/// </summary>
    	internal static DocumentInfo GetDocumentInfo(string documentKey, Guid documentId, RetrievalType retrievalType)
    	{
    		DocumentClient client = CreateClient();
    		try
    		{
    			DocumentInfo[] documents;
    			client.RetrieveDocumentInfo(documentKey, new[] { new IDMessageRequestParentChildMultiple { ID = documentId, RetrievalType = retrievalType } }, out documents);
    			return documents[0];
    		}
    		finally
    		{
    			client.Abort();
    		}
    	}

    	/// <summary>
    	/// Creates the documents under the parent in one call; the results point back into the array
    	/// by IndexInBatch.
    	/// </summary>
    	internal static OperationResult[] UploadDocuments(string documentKey, DocumentInfo[] documents, Guid parentId)
    	{
    		foreach (DocumentInfo document in documents)
    			document.ParentID = parentId;
    		DocumentClient client = CreateClient();
    		try
    		{
    			return client.Create(documentKey, documents);
    		}
    		finally
    		{
    			client.Abort();
    		}
    	}

    	/// <summary>
    	/// True when the user is among the users of the enterprise; a refused lookup is no access.
    	/// </summary>
    	internal static bool CheckAccess(string documentKey, Guid enterpriseId, string userId)
    	{
    		SdkResult users = SdkUser.RetrieveInContext(enterpriseId, documentKey)[0];
    		return users.Success && ((IEnumerable<RalnoTo.UserService.UserItem>)users.ResultObject).Any(user => string.Equals(user.ID.ToString(), userId, StringComparison.OrdinalIgnoreCase));
    	}
    }
}
