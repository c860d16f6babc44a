/*
 * Bridges requests to a Viewpoint client and caches one client connection per connection key.
 * UpsertConnection and ResetConnection first try to generate a token. On failure they return a
 * result holding the error text, and on success they store the data source's connection through
 * BridgeUtil. The query methods for sites, folder names, site ids, sub-folders and folder creation
 * all run through WithConnection and return anonymous objects. Hierarchies are walked upward by
 * parent IDs, first through document containers and then through projects.
 */
using Talnelia._360Sync.Platform;
using App;
using RalnoTo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
	public class ViewpointBridge
	{

		/// <summary>
		/// Client cache keyed by BridgeUtil.GetConnectionKey(settings), shared by every call made
		/// on this bridge instance.
		/// </summary>
		Dictionary<string, ViewpointClient> _connections;

		public ViewpointBridge()
		{
			this._connections = new Dictionary<string, ViewpointClient>();
		}


		public UpsertConnectionResult UpsertConnection(ViewpointConnectionSettings settings)
		{
			ViewpointDataSource dataSource = new ViewpointDataSource(settings);
			string errorMessage;
			// Token generation gates the upsert, so a failed token never reaches the connection
			// cache.
			if (!TokenGenerator.TryGenerateToken(dataSource, true, null, out errorMessage))
			{
				var failedResult = new UpsertConnectionResult();
				// isUserInvalid is false only for the missing-settings message, so an absent
				// configuration is not reported as a bad user.
				failedResult.WithExtraInformation("isUserInvalid", errorMessage != "No connection settings have been provided.");
				failedResult.DoNotAttemptReason = errorMessage;
				return failedResult;
			}
			var result = BridgeUtil.UpsertConnection(this._connections, BridgeUtil.GetConnectionKey(settings), dataSource.Connection, settings.IsPasswordExpired);
			return result;
		}


		public UpsertConnectionResult ResetConnection(ViewpointConnectionSettings settings)
		{
			ViewpointDataSource dataSource = new ViewpointDataSource(settings);
			string errorMessage;
			if (!TokenGenerator.TryGenerateToken(dataSource, true, null, out errorMessage))
			{
				var failedResult = new UpsertConnectionResult();
				failedResult.WithExtraInformation("isUserInvalid", errorMessage != "No connection settings have been provided.");
				failedResult.DoNotAttemptReason = errorMessage;
				return failedResult;
			}
			// This is the only step that differs from UpsertConnection: stored user connection
			// data is removed after the token succeeds and before the connection is cached.
			dataSource.RemoveUserConnectionData();
			var result = BridgeUtil.UpsertConnection(this._connections, BridgeUtil.GetConnectionKey(settings), dataSource.Connection, settings.IsPasswordExpired);
			return result;
		}


		public object GetSites(ViewpointConnectionSettings settings)
		{
			return this.WithConnection(settings, prm =>
			{
				// The flag is echoed back as a bool and is true only when ProjectsOnly equals 1.
				var projectsOnly = settings.ProjectsOnly == 1;
				var sites = prm.GetSites(settings.EnterpriseId);
				return new
				{
					ProjectsOnly = projectsOnly,
					Sites = sites.Select(siteItem => new
					{
						Id = siteItem.ID,
						Name = siteItem.Name
					}).ToList()
				};
			});
		}


		/// <summary>
		/// SiteId takes precedence, and ParentFolderId is the fallback parent when SiteId is null.
		/// </summary>
		public class GetSubFoldersInput
		{
			public ViewpointConnectionSettings Settings { get; set; }

			public string SiteId { get; set; }

			public string ParentFolderId { get; set; }

			public string SelectedFolderId { get; set; }

			public bool IsProject { get; set; }
		}

		public object GetFolderName(ViewpointBridge.GetFolderInput input)
		{
			return WithConnection(input.Settings, prm =>
			{
				var folderName = "";
				// Guid.Parse throws if FolderId is not a GUID.
				var inspectionFolderId = Guid.Parse(input.FolderId);
				var folder = prm.GetDocumentContainer(inspectionFolderId);
				// For a document container, ancestor set names are prefixed one by one. For
				// example, container B inside set A becomes A/B, using the platform separator.
				if(folder != null)
				{
					folderName = folder.Name;
					while (folder.ParentDocumentSetID() != null)
					{
						folder = prm.GetDocumentContainer(folder.ParentDocumentSetID().Value);
						folderName = folder.Name + Path.DirectorySeparatorChar + folderName;
					}

					// The top container's ParentID is taken as its project. If no container was
					// found, the original id is tried as a project.
					inspectionFolderId = folder.ParentID;
				}

				var sdkProject = prm.GetProject(inspectionFolderId);
				if (sdkProject != null)
				{
					// Project names are prepended up the chain, giving a path such as
					// Root/Sub/A/B.
					folderName = folderName == "" ? sdkProject.Name : sdkProject.Name + Path.DirectorySeparatorChar + folderName;
					while (sdkProject.ParentProjectID() != null)
					{
						sdkProject = prm.GetProject(sdkProject.ParentProjectID().Value);
						folderName = sdkProject.Name + Path.DirectorySeparatorChar + folderName;
					}
				}

				return new { IsProject = input.IsProject, Name = folderName };
			});
		}

		public class GetFolderInput
		{
			public ViewpointConnectionSettings Settings { get; set; }

			public string FolderId { get; set; }

			public bool IsProject { get; set; }
		}

		public object GetSiteId(ViewpointBridge.GetSiteIdInput input)
		{
			return WithConnection(input.Settings, prm =>
			{
				// Stays Guid.Empty if the id matches neither a container nor a project.
				var siteId = Guid.Empty;
				var inspectionFolderId = Guid.Parse(input.ProjectId);
				var folder = prm.GetDocumentContainer(inspectionFolderId);
				if (folder != null)
				{
					while (folder.ParentDocumentSetID() != null)
					{
						folder = prm.GetDocumentContainer(folder.ParentDocumentSetID().Value);
					}

					siteId = folder.ParentID;
					inspectionFolderId = folder.ParentID;
				}

				var sdkProject = prm.GetProject(inspectionFolderId);
				if (sdkProject != null)
				{
					// Climbs to the highest project in the chain, whose parent is the site.
					while (sdkProject.ParentProjectID() != null)
					{
						sdkProject = prm.GetProject(sdkProject.ParentProjectID().Value);
                    }

					siteId = sdkProject.ParentID;
				}

				return new { IsProject = true, Id = siteId };
			});
		}

		public class GetSiteIdInput
		{
			public ViewpointConnectionSettings Settings { get; set; }

			public string ProjectId { get; set; }
		}

		/// <summary>
		/// Returns ancestor ids nearest first, excluding the starting id. For a folder, these are
		/// its parent sets, then its project and that project's ancestors. It returns null for a
		/// null id and an empty list on any exception.
		/// </summary>
		List<string> GetParents(ViewpointClient prm, string id, bool isProject)
		{
			if (id == null)
            {
				return null;
            }

			try
			{
				List<string> subFolders = new List<string>();

				if (!isProject)
				{
					var currentFolder = prm.GetDocumentContainer(Guid.Parse(id));
					while (currentFolder.ParentDocumentSetID() != null)
					{
						currentFolder = prm.GetDocumentContainer(currentFolder.ParentDocumentSetID().Value);
						subFolders.Add(currentFolder.ID + "");
					}

					var currentProject = prm.GetProject(currentFolder.ParentID);
					subFolders.Add(currentProject.ID + "");
					while (currentProject.ParentProjectID() != null)
					{
						currentProject = prm.GetProject(currentProject.ParentProjectID().Value);
						subFolders.Add(currentProject.ID + "");
					}
				}
				else
				{
					var currentProject = prm.GetProject(Guid.Parse(id));
					while (currentProject.ParentProjectID() != null)
					{
						currentProject = prm.GetProject(currentProject.ParentProjectID().Value);
						subFolders.Add(currentProject.ID + "");
					}
				}
				return subFolders;
			}
			catch
			{
				return new List<string>();
			}
		}

		public object GetSubFolders(ViewpointBridge.GetSubFoldersInput input)
		{
			return WithConnection(input.Settings, prm =>
			{
				var siteIdString = input.SiteId;
				// Without SiteId, the children of ParentFolderId are listed instead.
				if (siteIdString == null)
				{
					siteIdString = input.ParentFolderId;
				}

				var siteId = Guid.Parse(siteIdString);
				// Only direct children are kept, and entries with an empty Guid are dropped.
				var subProjects = prm.GetProjects(siteId).Where(item => item.ParentID == siteId).ToList().Where(item => item.ID != Guid.Empty);
				var subFolders = new List<string>();
				if (input.SiteId == null)
				{
					// Ancestors are computed only when browsing below site level.
					subFolders = GetParents(prm, input.ParentFolderId, input.IsProject);
				}
				// HasSubFolders is true when the project has a child project or a top-level
				// container (one with no parent set). This costs two extra client calls per listed
				// project.
				return new
				{
					IsProject = input.IsProject,
					SubFolders = subProjects
					.Select(projectItem => new
					{
						Id = projectItem.ID,
						Name = projectItem.Name,
						IsProject = true,
						HasSubFolders = prm.GetProjects(projectItem.ID).Any(item => item.ParentID == projectItem.ID) || prm.GetDocumentContainers(projectItem.ID, true).Any(item => item.ParentID == projectItem.ID && item.ParentDocumentSetID() == null)
					})
					.ToList(),
					Parents = subFolders
				};
			});
		}



		/// <summary>
		/// Reuses Settings, ParentFolderId and IsProject from the sub-folder input and adds the new
		/// folder's Name.
		/// </summary>
		public class CreateFolderInput : GetSubFoldersInput
		{
			public string Name { get; set; }
		}

		public object CreateFolder(ViewpointBridge.CreateFolderInput input)
        {
			return WithConnection(input.Settings, prm =>
			{
				var parentId = Guid.Parse(input.ParentFolderId);
				var folder = prm.CreateDocumentContainer(parentId, input.Name, input.IsProject);
				// A null result from the client is turned into an exception rather than a false
				// Success.
				if (folder == null)
				{
					throw new Exception("Unable to create folder in PRM.");
				}

				return new {Success = true};
			});
		}

		object WithConnection(ViewpointConnectionSettings settings, Func<ViewpointClient, object> func)
        {
			// Passes this bridge's cache, its UpsertConnection method and the password-expired
			// flag to BridgeUtil, which supplies the client to func.
			return BridgeUtil.WithConnection(this._connections, settings, UpsertConnection, func, settings.IsPasswordExpired);
		}
	}
}
