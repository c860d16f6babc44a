using System;
using System.Collections.Generic;
using System.Linq;


namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {

		/// <summary>
		/// Builds a map from each requested project id to the tool names the user can reach there,
		/// using whichever saved connection matches the connection id. Only one branch runs, chosen
		/// by the connection's runtime type.
		/// </summary>
		public object VerifyProjectToolsAccess(VerifyProjectToolsAccessInput input)
		{
			var forgeBridge = new ForgeBridge();
			var procoreBridge = new ProcoreBridge();
			var result = new Dictionary<string, List<string>>();

			// Get the selected projects
			var projectIds = input.ProjectIds.Split(',').ToList();
			// An empty set here means no tool filter was given; IsNameInSet receives it along with
			// the default set.
			HashSet<string> selectedToolsFilter;
			if (!string.IsNullOrEmpty(input.SelectedTools))
			{
				selectedToolsFilter = input.SelectedTools.Split(',').ToHashSet(StringComparer.OrdinalIgnoreCase);
			}
			else
			{
				selectedToolsFilter = new HashSet<string>();
			}

			IConnectionSettings selectedConnection = null;

			// Passed to IsNameInSet only for Document Management; the other tools pass null.
			var defaultProjectTools = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{
				"Document Management",
				"Checklists",
				"Issues",
				"Assets",
				"RFIs"
			};

			// Loaded on every call, so connections saved since the last request are picked up.
			applicationSettings = ApplicationSettings.Load();

			// Get the Forge connection if it exists
			var savedForgeConnection = applicationSettings.
				GetConnection<Bim360ConnectionSettings>()?.
				FirstOrDefault(x => x.ConnectionId == input.SourceConnectorId);

			if (savedForgeConnection != null)
			{
				selectedConnection = savedForgeConnection;
			}
			// Get the Procore connection if it exists
			var savedProcoreConnection = applicationSettings.
				GetConnection<ProcoreConnectionSettings>()?.
				FirstOrDefault(x => x.ConnectionId == input.SourceConnectorId);

			// When both a design-cloud and a Procore connection share this id, this assignment
			// runs last, so the Procore one wins.
			if (savedProcoreConnection != null)
			{
				selectedConnection = savedProcoreConnection;
			}

			// If Autodesk Build is selected, process the request
			if (selectedConnection?.GetType() == typeof(Bim360ConnectionSettings))
			{
				foreach (var project in projectIds)
				{
					// Initialize the list for the project
					var projectTools = new List<string>();

					// Check if user has access to the project on Forge
					var userPermissionCheck = new ForgeBridge.UserPermissionCheck
					{
						Settings = (Bim360ConnectionSettings)selectedConnection,
						ProjectId = project,
						HubId = input.CompanyId
					};

					// Document Management
					if (IsNameInSet("Document Management", selectedToolsFilter, defaultProjectTools) && forgeBridge.GetDocumentManagementAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("Document Management");
					}
					// Checklists
					if (IsNameInSet("Checklists", selectedToolsFilter, null) && forgeBridge.GetChecklistsAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("Checklists");
					}
					// Issues
					if (IsNameInSet("Issues", selectedToolsFilter, null) && forgeBridge.GetIssuesAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("Issues");
					}
					// Assets
					if (IsNameInSet("Assets", selectedToolsFilter, null))
					{
						if (forgeBridge.HasAssetsAccess(userPermissionCheck))
						{
							projectTools.Add("Assets");
						}
					}
					// RFI
					if (IsNameInSet("RFIs", selectedToolsFilter, null) && forgeBridge.GetRfisAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("RFIs");
					}
					// Project Members
					if (IsNameInSet("Project Members", selectedToolsFilter, null) && forgeBridge.GetProjectMembersAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("Project Members");
					}
					// Submissions Log
					if (IsNameInSet("Submissions Log", selectedToolsFilter, null) && forgeBridge.GetSubmissionsLogAccess(userPermissionCheck).HasAccess)
					{
						projectTools.Add("Submissions Log");
					}

					// Add the project tools to the result
					result[project] = projectTools;
				}
			}

			// If Procore is selected, process the request
			if (selectedConnection?.GetType() == typeof(ProcoreConnectionSettings))
			{
				// Procore ids are not trimmed before parsing, but the result key is; " 42" parses
				// as 42 and is stored under "42".
				foreach (var projectId in projectIds)
				{
					var procoreInput = new ProcoreBridge.GetProjectToolTitlesInput();
					procoreInput.Settings = (ProcoreConnectionSettings)selectedConnection;
					// Throws when a project id or company id is not a whole number that fits in a
					// long.
					procoreInput.ProjectId = long.Parse(projectId);
					procoreInput.CompanyId = long.Parse(input.CompanyId);

					// Get the project tools
					dynamic procoreResults = procoreBridge.GetProjectToolTitles(procoreInput);
					// Only the first returned project is read, since one project id is sent per
					// call.
					var toolTitles = ((IEnumerable<string>)procoreResults.Projects[0].ToolTitles).ToList();

					// Procore's "Overview" title is reported as "Project Members", and "Generate
					// Certificates" as "Submissions Log", so callers see the same names for both
					// services.
					if (toolTitles.Contains("Overview"))
					{
						toolTitles.Remove("Overview");
						toolTitles.Add("Project Members");
					}
					if (toolTitles.Contains("Generate Certificates"))
					{
						var isRemoved = toolTitles.Remove("Generate Certificates");
						toolTitles.Add("Submissions Log");
					}

					// A repeated project id overwrites its earlier entry, so each project appears
					// once.
					result[projectId.Trim()] = toolTitles;
				}
			}

			return result;
		}
	}
}
