/*
 * Loads sync records from the "360Sync" connection and turns them into Issue3 items, and also
 * fetches a user map and downloads files to disk. LoadPages gets the list of records for the
 * current project and request GUID, then loads each record again by its SyncId through LoadPage.
 * GetSyncItem copies each record's fields, including nested comments, assignees and attachments,
 * into an Issue3. The query helpers throw when IsEnabled is false. GetPageIndex keeps the user map
 * in _userCache for later calls, and DownloadPageFile streams a file over HttpClient into a local
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace App
{
	internal sealed class PageCatalog : TransferHandlerBase
	{
		/// <summary>
		/// Maps UserId to UserName. It is filled by GetPageIndex and reused while it holds at least
		/// one entry.
		/// </summary>
		private Dictionary<int, string> _userCache;

		public PageCatalog(ProjectSightClient context) : base(context)
		{
			_userCache = new Dictionary<int, string>();
		}

		/// <summary>
		/// Each record is read twice: once in the list query and once by id in LoadPage. Records
		/// for which LoadPage returns null are left out. If mapping one record fails, the row from
		/// the list is still added, marked HasError with the exception message, so a single bad
		/// record does not stop the batch.
		/// </summary>
		public List<Issue3> LoadPages()
		{
			string query;
			List<Rfi2> p_result;
			List<Issue3> results;

			try
			{
				query = GetSyncReadByVaultQuery();
				p_result = context.Connection.Query<List<Rfi2>>("360Sync", query, null, null, null, HttpResponseMessageActionHolder.Value);

				// An empty or null list falls through and returns an empty list, never null.
				if (p_result != null && p_result.Count != 0)
				{
					Log.AddMessage($"Found {p_result.Count} sync items");

					results = new List<Issue3>();

					foreach (var syncRead in p_result)
					{
						try
						{
							var syncItem = LoadPage(syncRead.SyncId);
							if (syncItem != null)
							{
								results.Add(syncItem);
							}
						}
						catch (Exception ex)
						{
							Log.AddError($"Error mapping sync read {syncRead.SyncId}: {ex.Message}");

							var failedItem = GetSyncItem(syncRead);
							failedItem.HasError = true;
							failedItem.ErrorMessage = ex.Message;
							results.Add(failedItem);
						}
					}
					return results;
				}

				Log.AddMessage("No sync items found.");
				results = new List<Issue3>();
			}
			catch (Exception ex)
			{
				// Failures of the list query itself, or of the fallback mapping, are logged and
				// rethrown to the caller.
				LogError("GetSyncItems", ex);
				throw;
			}

			return results;
		}

		/// <summary>
		/// Returns null when the query yields no record. A 404, 403 or "Not Found" error is matched
		/// against the exception message text and becomes a placeholder item flagged HasError
		/// instead of an exception. Any other error is logged and rethrown.
		/// </summary>
		public Issue3 LoadPage(int iSyncId)
		{
			try
			{
				string query = GetSyncReadByIdQuery(iSyncId);
				var syncRead = context.Connection.Query<Rfi2>("360Sync", query, null, null, null, HttpResponseMessageActionHolder.Value);

				if (syncRead != null)
				{
					return GetSyncItem(syncRead);
				}

				return null;
			}
			catch (Exception ex)
			{
				if (ex.Message.Contains("404") || ex.Message.Contains("403") || ex.Message.Contains("Not Found"))
				{
					Log.AddWarning($"Sync item {iSyncId} could not be loaded: {ex.Message}");

					Issue3 s = new Issue3();
					s.SyncId = iSyncId;
					s.HasError = true;
					s.ErrorMessage = "Sync item is not available.";
					return s;
				}

				LogError("GetSyncItem(id)", ex);
				throw;
			}
		}

		/// <summary>
		/// Copies fields one by one. DisplayName and FileName are built from _360Id, so an _360Id
		/// of 42 gives "Item 42" and "42.pdf".
		/// </summary>
		private Issue3 GetSyncItem(Rfi2 iSyncRead)
		{
			if (iSyncRead == null)
			{
				return null;
			}

			Issue3 s = new Issue3();

			s.SyncId = iSyncRead.SyncId;
			s._360Id = iSyncRead._360Id;

			s.Assigned = iSyncRead.Assigned;

			s.ChangeDescription = iSyncRead.ChangeDescription;
			s.Class = iSyncRead.Class;
			s.Category = iSyncRead.Category;

			// Year 1 marks an unset DateTime (DateTime.MinValue). A missing CreatedDate falls back
			// to ModifiedDate. If both are unset, CreatedDate becomes null rather than MinValue.
			if (iSyncRead.CreatedDate.HasValue && iSyncRead.CreatedDate.Value.Year > 1)
			{
				s.CreatedDate = iSyncRead.CreatedDate;
			}
			else if (iSyncRead.ModifiedDate.Year <= 1)
			{
				s.CreatedDate = null;
			}
			else
			{
				s.CreatedDate = iSyncRead.ModifiedDate;
			}

			s.Date = iSyncRead.Date;

			s.LastUpdate = iSyncRead.LastUpdate;

			s.Leads = iSyncRead.Leads;
			s.Message = iSyncRead.Message;
			s.ObjectId = iSyncRead.ObjectId;
			s.Progress = iSyncRead.Progress;
			s.ProjectId = iSyncRead.ProjectId;
			s.ProjectName = iSyncRead.ProjectName;
			s.ProjectNumber = iSyncRead.ProjectNumber;
			s.Revised = iSyncRead.Revised;

			s.SyncRequestStatus = iSyncRead.Status;
			s.SyncRequestStatusDate = iSyncRead.StatusDate;

			s.StatusDescription = iSyncRead.Description;
			s.Thumb = iSyncRead.Thumb;
			s.TransactionType = iSyncRead.TransactionType;
			s.TransactionObjectId = iSyncRead.TransactionObjectId;

			s.URL = iSyncRead.URL;
			s.User = iSyncRead.User;
			s.Version = iSyncRead.Version;
			s.VersionDescription = iSyncRead.VersionDescription;

			s.Priority = iSyncRead.Priority;
			s.Discipline = iSyncRead.Discipline;
			s.Location = iSyncRead.Location;
			s.Reference = iSyncRead.Reference;
			s.Responsible = iSyncRead.Responsible;
			s.ModifiedDate = iSyncRead.ModifiedDate;
			s.DueDate = iSyncRead.DueDate;

			// The helpers return an empty list for null or empty input, so these three collections
			// are never null.
			s.Comments = GetComments(iSyncRead.Comments);
			s.Assignees = GetAssignees(iSyncRead.Assignees);
			s.Attachments = GetAttachments(iSyncRead.Attachments);

			s.HasError = iSyncRead.HasError;
			s.ErrorMessage = iSyncRead.ErrorMessage;

			s.DisplayName = "Item " + iSyncRead._360Id;
			s.FileName = iSyncRead._360Id + ".pdf";

			return s;
		}

		/// <summary>
		/// The cache is returned without a query once it has any entry. An empty result leaves it
		/// empty, so each later call queries again.
		/// </summary>
		public Dictionary<int, string> GetPageIndex()
		{
			if (_userCache != null && _userCache.Count > 0) // Simple non zero or empty check.
			{
				return _userCache;
			}

			try
			{
				string query = GetSyncUsersQuery();

				var p_result = context.Connection.Query<List<RecordCategory>>("360Sync", query, null, null, null, HttpResponseMessageActionHolder.Value) ?? new List<RecordCategory>();

				// ToDictionary throws ArgumentException if two rows share a UserId. That error is
				// logged and rethrown below.
				_userCache = p_result.ToDictionary((RecordCategory x) => x.UserId, (RecordCategory x) => x.UserName);

				Log.AddMessage("GetUsers done. user count == " + _userCache.Count);

				return _userCache;
			}
			catch (Exception ex)
			{
				LogError("GetUsers", ex);
				throw;
			}
		}

		private string GetSyncReadByIdQuery(int pSyncId)
		{
			if (IsEnabled)
			{
				// A null Project passes a null project id to the endpoint builder.
				return Endpoints.PortfolioEndpoints.Pages.GetSyncLogReadById(context.Project?.ResolvedId, context.RequestItems.GUID, pSyncId);
			}

			throw new InvalidOperationException("Sync is not enabled.");
		}

		private string GetSyncReadByVaultQuery()
		{
			if (IsEnabled)
			{
				return Endpoints.PortfolioEndpoints.Pages.GetSyncReadByVault(context.Project?.ResolvedId, context.RequestItems.GUID);
			}

			throw new InvalidOperationException("Sync is not enabled.");
		}

		private string GetSyncUsersQuery()
		{
			if (IsEnabled)
			{
				return Endpoints.PortfolioEndpoints.Pages.GetSyncUsers(context.Project?.ResolvedId, context.RequestItems.GUID);
			}

			throw new InvalidOperationException("Sync is not enabled.");
		}

		/// <summary>
		/// Downloads one file by id and writes it to fileFullName, creating the parent directory if
		/// needed.
		/// </summary>
		public void DownloadPageFile(int fileId, string fileFullName)
		{
			try
			{
				string filesDownloadUrl = SyncApi.TransformValue(GetFilesDownloadUrl_360(fileId));
				Uri cloudConnectorUri = UriHelpers.GetCloudConnectorUri(context.CurrentVaultConnection);

				// Only the scheme and authority of the connector URI are kept, so any path on that
				// URI is dropped from the client's base address.
				string uri = string.Concat(cloudConnectorUri.Scheme, "://", cloudConnectorUri.Authority);

				using (HttpClient client = SyncApi.CreateClient(Log, settingsWrapper.Cache, uri))
				{
					client.Timeout = SyncApi.RetryDelay;
					// ResponseHeadersRead returns once the headers arrive, so the body is streamed
					// straight to the file below instead of being buffered first.
					HttpResponseMessage response = client.GetAsync(filesDownloadUrl, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();

					if (response.IsSuccessStatusCode)
					{
						string dir = PathNormalizer.GetDirectoryName(fileFullName);

						if (!string.IsNullOrEmpty(dir))
						{
							if (!DirectoryHelpers.Exists(dir))
							{
								DirectoryHelpers.CreateDirectory(dir);
							}
						}

						// FileMode.Create overwrites an existing file at this path.
						using (FileStream streamToWriteTo = FileOpener.Open(fileFullName, FileMode.Create, FileAccess.Write))
						{
							response.Content.CopyToAsync(streamToWriteTo).GetAwaiter().GetResult();
						}

						Log.AddMessage(string.Format("{0} - File [{1}] with filename: [{2}] saved successfully.", "DownloadFile", fileId, fileFullName));
					}
					else
					{
						// On a non-success status, the response body is read and passed with the
						// response to ApiResponseHandler.ThrowForStatus.
						string msg = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

						ApiResponseHandler.ThrowForStatus(response, msg);
					}
				}
			}
			catch (Exception ex)
			{
				LogError("DownloadFile", ex);
				throw;
			}
		}

		/// <summary>
		/// Builds the download URL from the project id (null when there is no project), the request
		/// GUID and the file id. It throws when IsEnabled is false.
		/// </summary>
		private string GetFilesDownloadUrl_360(int fileId)
		{
			if (IsEnabled)
			{
				ProjectInfo2 project = context.Project;
				string projectId;
				if (project == null)
				{
					projectId = null;
				}
				else
				{
					projectId = project.ResolvedId;
				}

				return Endpoints.PortfolioEndpoints.Pages.GetFilesDownloadLink_360(projectId, context.RequestItems.GUID, fileId);
			}

			throw new InvalidOperationException("File download is not enabled.");
		}

		private List<Comment> GetComments(List<TicketComment> pComments)
		{
			if (pComments == null || pComments.Count == 0)
			{
				return new List<Comment>();
			}
			return pComments.Select((TicketComment x) => new Comment
			{
				CommentId = x.CommentId,
				Text = x.Text,
				UserId = x.UserId,
				UserName = x.UserName,
				CreatedDate = x.CreatedDate,
				Deleted = x.Deleted
			}).ToList();
		}

		private List<Assignee> GetAssignees(List<Ticket> pUsers)
		{
			if (pUsers == null || pUsers.Count == 0)
			{
				return new List<Assignee>();
			}
			return pUsers.Select((Ticket x) => new Assignee
			{
				UserId = x.UserId,
				UserName = x.UserName,
				CCUserId = x.CCUserId,
				Deleted = x.Deleted,
				DisplayName = x.DisplayName,
				Email = x.Email,
				EmployeeId = x.EmployeeId,
				MachineName = x.MachineName,
				VaultId = x.VaultId
			}).ToList();
		}

		private List<Attachment> GetAttachments(List<FileListItem> pProperties)
		{
			if (pProperties == null || pProperties.Count == 0)
			{
				return new List<Attachment>();
			}
			return pProperties.Select((FileListItem x) => new Attachment
			{
				PropertyId = x.PropertyId,
				Name = x.Name,
				Value = x.Value,
				CCFilePropertyId = x.CCFilePropertyId,
				CCFileId = x.CCFileId,
				CCPropertyDefinitionId = x.CCPropertyDefinitionId,
				DisplayName = x.DisplayName,
				Deleted = x.Deleted,
				MachineName = x.MachineName,
				VaultId = x.VaultId
			}).ToList();
		}
	}
}
