using System;
using System.Collections.Generic;
using RalnoTo.IssueService;
namespace RalnoTo
{
	/// <summary>
	/// Wrapper around RalnoTo.IssueService for manipulating Issues
	/// </summary>
	public class SdkIssue
	{
		#region Enums
		/// <summary>
		/// Represents the current ID type being used
		/// </summary>
		public enum IDType
		{
			/// <summary>
			/// Existing issue, retrieving existing issue info
			/// </summary>
			EXISTING_ISSUE,
			/// <summary>
			/// New issue, retrieving default/skeleton info, setting parent on issue being created.
			/// </summary>
			NEW_ISSUE_PARENT
		};

		#endregion

		#region Fields
		/// <summary>
		/// The proxy is static, so every SdkIssue instance and the static methods share one
		/// IssueClient created when the class is first used and recreated after its channel faults.
		/// </summary>
		private static IssueClient _proxy = SdkUtilities.GetIssueProxy();
		private static IssueClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetIssueProxy);
		/// <summary>
		/// Instance field: each SdkIssue keeps the token passed to its own constructor,
		/// and its instance methods use that token.
		/// </summary>
		private string _token = string.Empty;
		private IssueInfo _issueInfo = null;
		private OperationResult _lastOperationResult = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new blank issue instance
		/// </summary>
		/// <param name="token">Session for the currently logged in user</param>
		public SdkIssue(string token)
		{
			// Stores the token for this SdkIssue instance only.
			_token = token;
			_issueInfo = new IssueInfo();
		}

		/// <summary>
		/// Retrieve an existing issue, or a new issue with default info.
		/// </summary>
		/// <param name="id">id of existing issue, or parent of new issue</param>
		/// <param name="type">Type of ID being sent</param>
		/// <param name="token">Session for the currently logged in user.</param>
		/// <param name="retrievalType">Type of retrieval to return for attachments."Full" and "Thumbnail" will only return image information for image types</param>
		public SdkIssue(Guid id, IDType type, string token, RetrievalType retrievalType)
		{
			_token = token;
			// These one-element arrays are placeholders; the service call replaces both through
			// its return value and out parameter.
			IssueInfo[] results = new IssueInfo[1];
			OperationResult[] ors = new OperationResult[1];
			switch (type)
			{
				case (IDType.EXISTING_ISSUE):
					KeyValuePair<Guid, RetrievalType>[] idsRetrieval = new KeyValuePair<Guid,RetrievalType>[]{
						new KeyValuePair<Guid, RetrievalType>(id, retrievalType)																					
					};
					// The ID and ID type are also sent as the first two arguments, while the
					// static methods send empty strings there.
					ors = Proxy().Retrieve(id.ToString(), type.ToString(), token, idsRetrieval, out results);
					break;
				case (IDType.NEW_ISSUE_PARENT):
					Guid[] ids = new Guid[] { id };
					ors = Proxy().RetrieveDefaultInfo(id.ToString(), type.ToString(), token, ids, out results);
					break;

			}

			// On failure _issueInfo is null, so every property and Save, Revise and Delete throw
			// NullReferenceException until the instance is rebuilt; check LastOperationResult
			// first.
			_issueInfo = ors[0].Success ? results[0] : null;
			_lastOperationResult = ors[0];
		}
		#endregion

		#region "Static" Methods/Functions
		public static List<SdkResult> Retrieve(string token, KeyValuePair<Guid, RetrievalType>[] idsWithRetrievalType)
		{
			List<SdkResult> results = new List<SdkResult>();

			IssueInfo[] retrievedIssues = null;
			// Each result is matched to its issue through IndexInBatch, not by position in ors, so
			// results may come back in any order.
			OperationResult[] ors = Proxy().Retrieve(string.Empty, string.Empty, token, idsWithRetrievalType, out retrievedIssues);

			foreach (OperationResult o in ors)
			{
				results.Add(new SdkResult()
				{
					ID = o.ID,
					IndexInBatch = o.IndexInBatch,
					Message = o.Message,
					ObjectID = o.ObjectID,
					Success = o.Success,
					ResultObject = retrievedIssues[o.IndexInBatch]
				});
			}

			return results;
		}

		public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> ids)
		{
			List<SdkResult> results = new List<SdkResult>();

			IssueInfo[] retrievedIssues = null;
			OperationResult[] ors = Proxy().RetrieveDefaultInfo(string.Empty, string.Empty, token, ids.ToArray(), out retrievedIssues);

			foreach (OperationResult o in ors)
			{
				results.Add(new SdkResult()
				{
					ID = o.ID,
					IndexInBatch = o.IndexInBatch,
					Message = o.Message,
					ObjectID = o.ObjectID,
					Success = o.Success,
					ResultObject = retrievedIssues[o.IndexInBatch]
				});
			}

			return results;
		}

		public static List<SdkResult> Create(string token, List<IssueInfo> issues)
		{
			List<SdkResult> results = new List<SdkResult>();

			// The result carries no issue object; a new issue's ID is in ObjectID of the matching
			// result, and the IssueInfo objects passed in are not updated.
			OperationResult[] ors = Proxy().Create(string.Empty, string.Empty, token, issues.ToArray());

			foreach (OperationResult o in ors)
			{
				results.Add(new SdkResult()
				{
					ID = o.ID,
					IndexInBatch = o.IndexInBatch,
					Message = o.Message,
					ObjectID = o.ObjectID,
					Success = o.Success
				});
			}

			return results;
		}

		public static List<SdkResult> Update(string token, List<IssueInfo> issues)
		{
			List<SdkResult> results = new List<SdkResult>();

			OperationResult[] ors = Proxy().Update(string.Empty, string.Empty, token, issues.ToArray());

			foreach (OperationResult o in ors)
			{
				results.Add(new SdkResult()
				{
					ID = o.ID,
					IndexInBatch = o.IndexInBatch,
					Message = o.Message,
					ObjectID = o.ObjectID,
					Success = o.Success
				});
			}

			return results;
		}

		public static List<SdkResult> Delete(string token, Guid iD)
		{
			List<SdkResult> results = new List<SdkResult>();

			// Deletes a single issue; the list holds one result per result the service returns.
			OperationResult[] ors = Proxy().Delete(string.Empty, string.Empty, token, new Guid[] {iD});

			foreach (OperationResult o in ors)
			{
				results.Add(new SdkResult()
				{
					ID = o.ID,
					IndexInBatch = o.IndexInBatch,
					Message = o.Message,
					ObjectID = o.ObjectID,
					Success = o.Success
				});
			}

			return results;
		}
		#endregion

		#region Public Methods/Functions
		/// <summary>
		/// Sends the current in-memory issue as a revision and records the outcome in
		/// LastOperationResult. ors[0] is read without a length check.
		/// </summary>
		public SdkResult Revise()
		{
			IssueInfo[] issues = new IssueInfo[] { _issueInfo };
			OperationResult[] ors = Proxy().Revise(string.Empty, string.Empty, _token, issues);
			SdkResult result = new SdkResult()
			{
				ID = ors[0].ID,
				IndexInBatch = ors[0].IndexInBatch,
				Message = ors[0].Message,
				ObjectID = ors[0].ObjectID,
				Success = ors[0].Success
			};
			_lastOperationResult = ors[0];
			return result;
		}

		/// <summary>
		/// Save changes to data
		/// </summary>
		/// <returns></returns>
		public SdkResult Save()
		{
			// An empty ID means the issue has not been created yet (or was deleted), so Save
			// creates it; any other ID updates the existing issue.
			if (_issueInfo.ID != System.Guid.Empty)
			{
				IssueInfo[] issues = new IssueInfo[] { _issueInfo };
				OperationResult[] ors = Proxy().Update(string.Empty, string.Empty, _token, issues);
				SdkResult result = new SdkResult()
				{
					ID = ors[0].ID,
					IndexInBatch = ors[0].IndexInBatch,
					Message = ors[0].Message,
					ObjectID = ors[0].ObjectID,
					Success = ors[0].Success
				};
				_lastOperationResult = ors[0];
				return result;			
			}
			else
			{
				IssueInfo[] issues = new IssueInfo[] { _issueInfo };
				OperationResult[] ors = Proxy().Create(string.Empty, string.Empty, _token, issues);
				SdkResult result = new SdkResult()
				{
					ID = ors[0].ID,
					IndexInBatch = ors[0].IndexInBatch,
					Message = ors[0].Message,
					ObjectID = ors[0].ObjectID,
					Success = ors[0].Success
				};
				//If it was successful, we know the current id is the returned objectid
				if(ors[0].Success)
				{
					// Saving the returned ID means a second Save updates the same issue instead of
					// creating a duplicate.
					_issueInfo.ID = ors[0].ObjectID;
				}
				_lastOperationResult = ors[0];
				return result;
			}
		}

		public SdkResult Delete()
		{
			// Uses the ID property, which reads _issueInfo, so an instance whose retrieve failed
			// throws here.
			OperationResult[] ors = Proxy().Delete(string.Empty, string.Empty, _token, new Guid[]{ID});
            SdkResult result = new SdkResult()
            {
                ID = ors[0].ID,
                IndexInBatch = ors[0].IndexInBatch,
                Message = ors[0].Message,
                ObjectID = ors[0].ObjectID,
                Success = ors[0].Success
            };
			//if it succeeded, then set the id to an empty guid, so this item can no longer be saved, only retrieved again.
            if (ors[0].Success)
            {
                // After a successful delete the ID is empty, so a later Save would call Create and
                // make a new issue.
                _issueInfo.ID = System.Guid.Empty;
            }
			_lastOperationResult = ors[0];
			return result;
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the RalnoTo.IssueService.IssueInfo object.
		/// Since the underlying object used by the SDK is exposed on the object, it's more convenient to
		/// use the SDK object for working with data. This is only available if you need to use the object directly 
		/// e.g. to modify the underlying XML or when the Save() function does not complete the needed fucntionality,
		/// and you need to access the IssueClient (proxy) service directly.
		/// </summary>
		public IssueInfo IssueInformation
		{
			get { return _issueInfo; }
		}

		/// <summary>
		/// ID of the issue
		/// </summary>
		public Guid ID
		{
			get { return _issueInfo.ID; }
			set { _issueInfo.ID = value; }
		}

		/// <summary>
		/// Name of the issue
		/// </summary>
		public string Name
		{
			get { return _issueInfo.Name; }
			set { _issueInfo.Name = value; }
		}

		/// <summary>
		/// Description of the issue
		/// </summary>
		public string Description
		{
			get { return _issueInfo.Description; }
			set { _issueInfo.Description = value; }
		}

		/// <summary>
		/// ID of the issues parent
		/// </summary>
		public Guid ParentID
		{
			get { return _issueInfo.ParentID; }
			set { _issueInfo.ParentID = value; }
		}

		public DateTime DateModified
		{
			// Read-only: the service's TimeStamp is exposed as DateModified.
			get { return _issueInfo.TimeStamp; }
		}

		/// <summary>
		/// Sets if the issue should send an email about changes to it.
		/// </summary>
		public bool SendEmail
		{
			get { return _issueInfo.SendEmail; }
			set { _issueInfo.SendEmail = value; }
		}

		/// <summary>
		/// The OperationResult returned from the last operation called
		/// </summary>
		public OperationResult LastOperationResult
		{
			get
			{
				return _lastOperationResult;
			}
		}

		public RetrievalType RetrievalTypeRequested
		{
			get { return _issueInfo.RetrievalTypeRequested; }
		}

		public UserItem Owner
		{
			get { return _issueInfo.Owner; }
			set { _issueInfo.Owner = value; }
		}

		public IssueRevisionInfo[] RevisionInfos
		{
			get { return _issueInfo.Revisions; }
		}

		public string CurrentVersion
		{
			get { return _issueInfo.CurrentVersion; }
		}

		public DistributionAttachment[] Attachments
		{
			get { return _issueInfo.Attachments; }
			set { _issueInfo.Attachments = value; }
		}

		public StatusItem Status
		{
			get { return _issueInfo.Status; }
			set { _issueInfo.Status = value; }
		}

		public StatusItem[] AvailableStatuses
		{
			get { return _issueInfo.AvailableStatuses; }
			set { _issueInfo.AvailableStatuses = value; }
		}

		public Url[] Urls
		{
			get { return _issueInfo.Urls; }
			set { _issueInfo.Urls = value; }
		}

		public bool IsPrivate
		{
			get { return _issueInfo.IsPrivate; }
			set { _issueInfo.IsPrivate = value; }
		}

		public int ExpiryDaysForExternalRecipients
		{
			get { return _issueInfo.ExpiryDaysForExternalRecipients; }
			set { _issueInfo.ExpiryDaysForExternalRecipients = value; }
		}

		public bool EmailInternalRecipients
		{
			get { return _issueInfo.EmailInternalRecipients; }
			set { _issueInfo.EmailInternalRecipients = value; }
		}
		#endregion

	}
}
