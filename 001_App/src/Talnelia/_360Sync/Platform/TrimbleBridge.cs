/*
 * Exposes Trimble operations to a JavaScript caller: each public method takes an input object,
 * gets a ProjectSightClient through WithConnection, runs a lambda against it, and returns an
 * anonymous object carrying res, data and sometimes message. WithConnection hands the shared
 * connections dictionary and UpsertConnection to BridgeUtil, which supplies the client. Portfolio
 * and project lists are held in two dictionaries for the life of the bridge instance and are
 * bypassed when IsRefresh is set. GetFolders reads the project cache and calls GetProjects first
 * when its entry is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using alleBex.Trimble;
using alleBex.Trimble.Dto;

namespace Talnelia._360Sync.Platform
{
	public class TrimbleBridge
	{
		#region JS Inputs
		public class GetRFIsInput
		{
			public TrimbleConnectionSettings Settings { get; set; }
			public string PortfolioId { get; set; }
			public string ProjectId { get; set; }
		}

		public abstract class InputBase
		{
			public TrimbleConnectionSettings Settings { get; set; }
		}

		public class GetPortfoliosInput : InputBase
		{
			public bool IsRefresh { get; set; }
		}

		public class GetProjectsInput : InputBase
		{
			public string PortfolioId { get; set; }
			public bool IsRefresh { get; set; }
		}

		public class GetFoldersInput : InputBase
		{
			public string PortfolioId { get; set; }
			public string ProjectId { get; set; }
			public string ParentFolderId { get; set; }
			public string SelectedFolderId { get; set; }
		}

		public class GetFolderNameInput : InputBase
		{
			public string PortfolioId { get; set; }
			public string ProjectId { get; set; }
			public string FolderId { get; set; }
		}

		/// <summary>
		/// Inherits ParentFolderId, which CreateFolder passes on as the parent of the new folder.
		/// </summary>
		public class CreateFolderInput : GetFoldersInput
		{
			public string Name { get; set; }
		}

		public class TrimblePermissionCheck : InputBase
		{
			public string PortfolioId { get; set; }
			public string ProjectId { get; set; }
		}
		#endregion

		/// <summary>
		/// Filled and read by BridgeUtil; both connection methods pass the signed-in user id along
		/// with it.
		/// </summary>
		Dictionary<string, ProjectSightClient> connections;

		#region Cache
		/// <summary>
		/// Keyed by SignedInUserId; an entry stays until a request with IsRefresh replaces it.
		/// </summary>
		private Dictionary<string, List<ProjectInfo2>> portfolioCache = new Dictionary<string, List<ProjectInfo2>>();
		/// <summary>
		/// Keyed by "&lt;SignedInUserId&gt;|&lt;PortfolioId&gt;", or the user id joined with the
		/// string of ConnectionType.Default when no portfolio id applies.
		/// </summary>
		private Dictionary<string, List<ConnectionSummary>> projectCache = new Dictionary<string, List<ConnectionSummary>>();
		#endregion

		public TrimbleBridge()
		{
			connections = new Dictionary<string, ProjectSightClient>();
		}

		/// <summary>
		/// Returns status pairs of key text and status text; entries whose key is zero or negative
		/// are dropped, so a key of 0 is left out and a key of 2 becomes ("2", its text).
		/// </summary>
		public object GetRFIStatuses(GetRFIsInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				try
				{
					// The client is reused across calls, so portfolio and project are set on every
					// call; an empty PortfolioId sets CurrentPortfolio to null rather than leaving
					// the previous one.
					client.CurrentPortfolio = !string.IsNullOrEmpty(input.PortfolioId) ? new ProjectInfo2() { PortfolioID = input.PortfolioId } : null;
					client.CurrentProject = new ConnectionSummary() { Id = input.ProjectId };
					var statuses = (from item in client.Projects.GetRFIStatuses() where item.Key > 0 select item);
					return new
					{
						res = true,
						data = (from item in statuses
								select new Tuple<string, string>(item.Key.ToString(), item.Value)).ToList()
					};
				}
				catch (System.Exception ex)
				{
					return new
					{
						res = false,
						data = new List<object>(),
						message = "Unable to load RFI statuses: " + ex.Message
					};
				}
			});
		}

		public object GetRFIAssignees(GetRFIsInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				try
				{
					client.CurrentPortfolio = !string.IsNullOrEmpty(input.PortfolioId) ? new ProjectInfo2() { PortfolioID = input.PortfolioId } : null;
					client.CurrentProject = new ConnectionSummary() { Id = input.ProjectId };
					// Flattens users from all companies, skipping companies with a null or empty
					// user list, and groups by Id so a user listed under two companies appears
					// once, taken from the first company.
					var assignees =
						from item in client.Projects.GetUsersCompanies()
						where item.Users != null && item.Users.Any()
						from subItem in item.Users
						group subItem by subItem.Id into uniqueItems
						select uniqueItems.First();

					// Sorted by display name before being turned into (id text, display name)
					// pairs.
					return new
					{
						res = true,
						data = assignees.OrderBy((item) => item.DisplayName).Select((item) => new Tuple<string, string>(item.Id.ToString(), item.DisplayName)).ToList()
					};
				}
				catch (System.Exception ex)
				{
					return new
					{
						res = false,
						data = new List<object>(),
						message = "Unable to load RFI assignees: " + ex.Message
					};
				}
			});
		}

		#region Connection

		/// <summary>
		/// When ShouldAttemptConnection refuses, the reason is returned and connections is left
		/// untouched; otherwise a freshly initialized connection is handed to BridgeUtil with the
		/// user id and the sync flag.
		/// </summary>
		public UpsertConnectionResult UpsertConnection(TrimbleConnectionSettings settings)
		{
			var dataSource = new TrimbleDataSource(settings);
			string error;
			if (!dataSource.ShouldAttemptConnection(Knoll.Create(), null, out error))
			{
				var result = new UpsertConnectionResult();
				result.Success = false;
				result.DoNotAttemptReason = error;
				return result;
			}

			return BridgeUtil.UpsertConnection(connections, settings.SignedInUserId, dataSource.InitializeIntegrationConnection(true), dataSource.IsSyncEnabled);
		}
		/// <summary>
		/// Same checks and upsert as UpsertConnection, but SaveConnectionData runs first, before
		/// the connection is initialized.
		/// </summary>
		public UpsertConnectionResult ResetConnection(TrimbleConnectionSettings settings)
		{
			var dataSource = new TrimbleDataSource(settings);
			string error;
			if (!dataSource.ShouldAttemptConnection(Knoll.Create(), null, out error))
			{
				var result = new UpsertConnectionResult();
				result.Success = false;
				result.DoNotAttemptReason = error;
				return result;
			}

			dataSource.SaveConnectionData();
			return BridgeUtil.UpsertConnection(connections, settings.SignedInUserId, dataSource.InitializeIntegrationConnection(true), dataSource.IsSyncEnabled);
		}
		private object WithConnection(TrimbleConnectionSettings settings, Func<ProjectSightClient, object> operation)
		{
			return BridgeUtil.WithConnection(connections, settings, UpsertConnection, operation, true);
		}
		#endregion

		#region App Data
		public object GetPortfolios(GetPortfoliosInput input)
		{
			// Without settings or a ClientId there is nothing to connect to, so an empty
			// successful list is returned and no connection is made.
			if (input.Settings == null || string.IsNullOrWhiteSpace(input.Settings.ClientId))
			{
				return new
				{
					res = true,
					data = new List<object>()
				};
			}
			return WithConnection(input.Settings, (client) =>
			{
				List<ProjectInfo2> foundPortfolios = new List<ProjectInfo2>();
				if (!input.IsRefresh)
				{
					// The portfolio cache is keyed by signed-in user, and the project cache by
					// signed-in user and portfolio id or the default connection type.
					if (portfolioCache.ContainsKey(input.Settings.SignedInUserId))
					{
						foundPortfolios = portfolioCache[input.Settings.SignedInUserId];
						return new
						{
							res = true,
							data = (from item in foundPortfolios.OrderBy(item => item.Name) select new Tuple<string, string>(item.ResolvedId, item.Name))
						};
					}
				}
				try
				{
					foundPortfolios = (client.GetPortfolios()).ToList();
					// Stored even when empty, so later non-refresh calls return the empty list
					// without calling the client.
					portfolioCache[input.Settings.SignedInUserId] = foundPortfolios;
				}
				catch (Exception ex)
				{
					// The not-yet-provisioned environment error becomes a res=false result with
					// empty data; every other error is rethrown out of the lambda.
					if (ex.Message.ToString().Contains("Found no environment instance, it might take over 10 minutes to create environment after trimble API is activated."))
					{
						return new
						{
							res = false,
							data = new List<object>()
						};
					}

					throw;
				}

				return new
				{
					res = true,
					data = (from item in foundPortfolios.OrderBy(item => item.Name) select new Tuple<string, string>(item.ResolvedId, item.Name))
				};


			});
		}

		public object GetProjects(GetProjectsInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				List<ConnectionSummary> foundProjects = new List<ConnectionSummary>();
				string connType;
				// An empty PortfolioId falls back to the default connection type key. The cache
				// entry is kept per signed-in user, like the portfolio cache.
				if (!string.IsNullOrWhiteSpace(input.PortfolioId))
				{
					connType = input.PortfolioId;
				}
				else
				{
					connType = ConnectionType.Default.ToString();
				}
				// For user "u1" and portfolio "p9" the key is "u1|p9"; a blank PortfolioId gives
				// "u1|" followed by ConnectionType.Default's string.
				string cacheKey = input.Settings.SignedInUserId + "|" + connType;

				if (!input.IsRefresh)
				{
					if (projectCache.ContainsKey(cacheKey))
					{
						foundProjects = projectCache[cacheKey];
						return new
						{
							res = true,
							data = (from item in foundProjects.OrderBy(item => item.Name) select new Tuple<string, string>(item.Id, item.Name))
						};
					}
				}
				try
				{
					// The raw PortfolioId is passed to the client, not connType, so a blank id
					// reaches the client blank.
					foundProjects = (client.GetProjects(input.PortfolioId)).ToList();
					projectCache[cacheKey] = foundProjects;
				}
				catch (Exception ex)
				{
					if (ex.Message.ToString().Contains("Found no environment instance, it might take over 10 minutes to create environment after trimble API is activated."))
					{
						return new
						{
							res = false,
							data = new List<object>()
						};
					}

					throw;
				}

				return new
				{
					res = true,
					data = (from item in foundProjects.OrderBy(item => item.Name) select new Tuple<string, string>(item.Id, item.Name))
				};
			});
		}

		public object GetFolders(GetFoldersInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				var foundFolders = new List<DocumentFolder>();
				var isRoot = string.IsNullOrWhiteSpace(input.ParentFolderId);
				var parentFolders = new List<string>();
				try
				{
					string connType;
					// The key must match the one GetProjects builds: non-ProjectSight connections
					// share the default key whatever PortfolioId holds, while ProjectSight
					// connections use PortfolioId.
					if (!client.IsProjectSightConnection)
					{
						connType = ConnectionType.Default.ToString();
					}
					else
					{
						connType = input.PortfolioId;
					}
					string cacheKey = input.Settings.SignedInUserId + "|" + connType;

					if (!projectCache.ContainsKey(cacheKey))
					{
						//execute and save to cache
						var getProj = new GetProjectsInput();
						getProj.Settings = input.Settings;
						getProj.PortfolioId = connType;
						getProj.IsRefresh = false;
						// Called for its side effect of filling projectCache under cacheKey;
						// passing connType as PortfolioId makes GetProjects compute the same key.
						GetProjects(getProj);
					}

					// Project ids are compared with string.Equals, which is ordinal and
					// case-sensitive.
					var proj = projectCache[cacheKey].FirstOrDefault(p => string.Equals(p.Id, input.ProjectId));
					if (proj != null)
					{
						if (!client.IsProjectSightConnection)
						{
							// A cached summary may lack RootFolderId; it is looked up once and
							// written into the cached object, so later calls reuse it.
							if (string.IsNullOrEmpty(proj.RootFolderId))
							{
								var foundProject = client.FindProject(input.ProjectId, input.PortfolioId);
								if (foundProject != null)
									proj.RootFolderId = foundProject.RootFolderId;
							}
						}
					}

					// A blank ParentFolderId lists the project's root folder; otherwise the
					// children of ParentFolderId are listed.
					foundFolders = isRoot
						? client.Portfolios.FetchRecordList(input.PortfolioId, input.ProjectId, proj.RootFolderId)
						: client.Portfolios.FetchRecordList(input.PortfolioId, input.ProjectId, input.ParentFolderId);
					// Ancestor ids of SelectedFolderId let the caller expand the tree down to the
					// selected folder; null when nothing is selected.
					parentFolders = GetParentFolders(client, input.PortfolioId, input.ProjectId, input.SelectedFolderId);
				}
				catch (Exception ex)
				{
					if (ex.Message.ToString().Contains("Found no environment instance, it might take over 10 minutes to create environment after trimble API is activated."))
					{
						return new
						{
							res = false,
							data = new List<object>()
						};
					}

					throw;
				}

				var folders = (from item in foundFolders select new Tuple<string, string>(item.Id, item.Name)).ToList();

				// Only the root level is sorted, descending by name; child levels keep the order
				// the client returned.
				return new
				{
					res = true,
					data = isRoot ? folders.OrderByDescending(item => item.Item2).ToList() : folders,
					parentFolders = parentFolders
				};
			});
		}

		/// <summary>
		/// Returns null for a blank folderId; otherwise the folder id followed by each ancestor id,
		/// walking up until ParentId is blank or a lookup returns null or throws. For C under B
		/// under A the result is [C, B, A]; if the first lookup throws, an empty list is returned.
		/// </summary>
		private List<string> GetParentFolders(ProjectSightClient client, string portfolioId, string projectId, string folderId)
		{
			if (string.IsNullOrWhiteSpace(folderId))
			{
				return null;
			}
			try
			{
				var folder = client.Portfolios.GetRecord(portfolioId, projectId, folderId);
				var folderNames = new List<string>();
				folderNames.Add(folderId);
				// Same list object as folderNames, so ids added in the loop follow folderId.
				var parentFolderNames = folderNames;
				while (folder != null && !string.IsNullOrWhiteSpace(folder.ParentId))
				{
					try
					{
						folder = client.Portfolios.GetRecord(portfolioId, projectId, folder.ParentId);
						if (folder == null)
						{
							break;
						}

						parentFolderNames.Add(folder.Id);
					}
					catch
					{
						break;
					}
				}
				return parentFolderNames;
			}
			catch
			{
				return new List<string>();
			}
		}

		/// <summary>
		/// A folder with a blank Id counts as failure; DocumentStorageException messages return as
		/// res=false, and any other exception, including the blank-Id one, is replaced by an
		/// exception carrying API_ERROR. The success result uses the key success rather than res.
		/// </summary>
		public object CreateFolder(CreateFolderInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				try
				{
					FolderItem5 folder = client.Portfolios.CreateFolder(input.PortfolioId, input.ProjectId, input.ParentFolderId, input.Name);
					if (string.IsNullOrEmpty(folder.Id))
					{
						throw new Exception(alleBex.Trimble.UtilitiesVault.ClientMessages.API_ERROR);
					}
					return new { success = true, data = folder };
				}
				catch (DocumentStorageException e)
				{
					return new { res = false, message = e.Message };
				}
				catch (System.Exception)
				{
					throw new Exception(alleBex.Trimble.UtilitiesVault.ClientMessages.API_ERROR);
				}

			});
		}

		public object GetFolderName(GetFolderNameInput input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				// A missing record yields name null while res stays true.
				var projectName = client.Portfolios.GetRecord(input.PortfolioId, input.ProjectId, input.FolderId)?.Name;
				return new { res = true, name = projectName };
			});
		}

		/// <summary>
		/// Probes RFI access by listing users and companies, discarding the result. Three message
		/// fragments, matched case-sensitively, map to one fixed failure text; any other exception
		/// returns its own message.
		/// </summary>
		public object CheckTrimbleRFIPermission(TrimblePermissionCheck input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				try
				{
					client.CurrentPortfolio = !string.IsNullOrEmpty(input.PortfolioId) ? new ProjectInfo2() { PortfolioID = input.PortfolioId } : null;
					client.CurrentProject = new ConnectionSummary() { Id = input.ProjectId };

					var companies = client.Projects.GetUsersCompanies();
					return new { res = true, message = "" };
				}
				catch (System.Exception ex) when (ex.Message.Contains("internal server error") == true)
				{
					return new { res = false, message = "Connection failed. Unable to access RFIs for this project." };
				}
				catch (System.Exception ex) when (ex.Message.Contains("Can be signed in to only a single project at a time") == true)
				{
					return new { res = false, message = "Connection failed. Unable to access RFIs for this project." };
				}
				catch (System.Exception ex) when (ex.Message.Contains("access denied") == true)
				{
					return new { res = false, message = "Connection failed. Unable to access RFIs for this project." };
				}
				catch (System.Exception ex) 
				{
					return new { 
						res = false, message = ex.Message };
				}

			});
		}

		/// <summary>
		/// Probes document access by listing records with an empty folder id; the listing is
		/// discarded, and errors map to messages the same way as the RFI check, with a different
		/// fixed text.
		/// </summary>
		public object CheckTrimbleDocumentPermission(TrimblePermissionCheck input)
		{
			return WithConnection(input.Settings, (client) =>
			{
				try
				{
					var foundFolders = client.Portfolios.FetchRecordList(input.PortfolioId, input.ProjectId ,"");
					return new { res = true, message = "" };
				}
				catch (System.Exception ex) when (ex.Message.Contains("internal server error") == true)
				{
					return new { res = false, message = "Connection failed. Invalid Account, Project Name, Client ID, Client Secret or API URL." };
				}
				catch (System.Exception ex) when (ex.Message.Contains("Can be signed in to only a single project at a time") == true)
				{
					return new { res = false, message = "Connection failed. Invalid Account, Project Name, Client ID, Client Secret or API URL." };
				}
				catch (System.Exception ex) when (ex.Message.Contains("access denied") == true)
				{
					return new { res = false, message = "Connection failed. Invalid Account, Project Name, Client ID, Client Secret or API URL." };
				}
				catch (System.Exception ex)
				{
					return new { res = false, message = ex.Message };
				}
			});
		}
		#endregion

	}

}
