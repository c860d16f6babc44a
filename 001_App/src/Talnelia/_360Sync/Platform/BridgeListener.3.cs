/*
 * Finds stored connection settings by id and creates a batch of projects on the platform those
 * settings belong to. FindConnectionSettings reloads the application settings on each call, stores
 * them in the shared applicationSettings field, and searches three settings lists in a fixed
 * order. CreateProjects branches on the exact runtime type of the settings and creates one project
 * per requested name. A failure for one name is recorded and the loop goes on, so a single bad
 * name does not stop the batch. Optional project details come from migration records looked up by
 * project name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {
        private IConnectionSettings FindConnectionSettings(string connectionId)
        {
            // Reads the settings again from storage and overwrites the shared field, so later
            // members that use applicationSettings see this fresh copy.
            applicationSettings = ApplicationSettings.Deserialize();

            // A missing list counts as empty. Because the lists are joined in this order, a
            // connection id that appears in more than one list resolves to the entry from the
            // earliest list.
            IEnumerable<IConnectionSettings> connections =
                // BimAccess
                (applicationSettings.Bim360ConnectionSettings ?? Enumerable.Empty<IConnectionSettings>())
                    // BimViewer
                    .Concat(applicationSettings.BimViewer ?? Enumerable.Empty<IConnectionSettings>())
                    // Vault
                    .Concat(applicationSettings.VaultConnectionSettings ?? Enumerable.Empty<IConnectionSettings>());


            // Compares ids with exact, case-sensitive string equality and returns null when no
            // entry matches.
            return
                connections.FirstOrDefault(x => x.ConnectionId == connectionId);
        }
        private CreateMultipleProjectsResult CreateProjects(
            IConnectionSettings connectionSettings,
            MultipleProjectsInput input,
            List<string> projectsToCreate,
            Dictionary<string, ProcoreBridge.ProjectMigrationData> migrationData)
        {
            var result = new CreateMultipleProjectsResult();
            // The checks below compare exact types, so a subclass of one of these settings types
            // matches no branch and reaches the final return.
            var type = connectionSettings.GetType();
            // This fallback dictionary ignores case, so a record keyed "tower a" is found for the
            // name "Tower A". A dictionary passed in by the caller keeps whatever comparer it was
            // built with.
            migrationData = migrationData ?? new Dictionary<string, ProcoreBridge.ProjectMigrationData>(StringComparer.OrdinalIgnoreCase);

            if (type == typeof(Bim360ConnectionSettings))
            {
                var connection = new ForgeBridge();
                foreach (var projectName in projectsToCreate)
                {
                    try
                    {
                        // When no record exists, record stays null and every field below that
                        // reads from it becomes null.
                        migrationData.TryGetValue(projectName, out ProcoreBridge.ProjectMigrationData record);

                        // IsProduction is read through dynamic at runtime, and IsSandbox is set to
                        // its opposite.
                        ForgeBridge.CreateProjectInput projectInput = new ForgeBridge.CreateProjectInput()
                        {
                            Settings = (Bim360ConnectionSettings)connectionSettings,
                            IsSandbox = !((dynamic)connectionSettings).IsProduction,
                            HubId = input.CompanyId,
                            DestinationProjectName = projectName,
                            UseLongCommonNamingConvention = input.UseLongCommonNamingConvention,
                            JobNumber = record?.JobNumber,
                            Description = record?.FormerHomeOfficePrograms,
                            City = record?.City,
                            StateOrProvince = record?.StateOrProvince,
                            Country = record?.Country,
                            Timezone = record?.Timezone
                        };
                        var newProject = connection.CreateProject(projectInput);
                        result.Projects.Add(newProject);
                    }
                    catch (Exception ex)
                    {
                        // ToString stores the full exception text, including the stack trace,
                        // against the project name.
                        var failedList = result.Failed;
                        var failedProject = new FailedProjectInfo();
                        failedProject.Name = projectName;
                        failedProject.Error = ex.ToString();
                        failedList.Add(failedProject);
                    }
                }

                return result;
            }

            if (type == typeof(ProcoreConnectionSettings))
            {
                var connection = new ProcoreBridge();
                foreach (var projectName in projectsToCreate)
                {
                    try
                    {
                        migrationData.TryGetValue(projectName, out ProcoreBridge.ProjectMigrationData record);

                        // CompanyId is parsed inside the try block. A non-numeric value therefore
                        // fails every project in the batch with the same parse error, rather than
                        // stopping the whole call.
                        ProcoreBridge.CreateProjectInput projectInput = new ProcoreBridge.CreateProjectInput()
                        {
                            Settings = (ProcoreConnectionSettings)connectionSettings,
                            ProjectName = projectName,
                            CompanyId = long.Parse(input.CompanyId),
                            UseLongCommonNamingConvention = input.UseLongCommonNamingConvention,
                            ProjectNumber = record?.JobNumber
                        };

                        // Unlike the other branches, this call also receives the full list of
                        // names in the batch.
                        var newProject = connection.CreateProject(projectInput, projectsToCreate);
                        result.Projects.Add(newProject);
                    }
                    catch (Exception ex)
                    {
                        var failedList = result.Failed;
                        var failedProject = new FailedProjectInfo();
                        failedProject.Name = projectName;
                        failedProject.Error = ex.ToString();
                        failedList.Add(failedProject);
                    }
                }

                return result;
            }

            if (type == typeof(SharePointConnectionSettings))
            {
                var connection = new SharePointBridge();
                foreach (var projectName in projectsToCreate)
                {
                    try
                    {
                        // This branch uses no migration data and only sets the site name.
                        var projectInput = new SharePointBridge.CreateProjectInput()
                        {
                            Settings = (SharePointConnectionSettings)connectionSettings,
                            SiteName = projectName
                        };

                        var newProject = connection.CreateProject(projectInput);
                        result.Projects.Add(newProject);
                    }
                    catch (Exception ex)
                    {
                        var failedList = result.Failed;
                        var failedProject = new FailedProjectInfo();
                        failedProject.Name = projectName;
                        failedProject.Error = ex.ToString();
                        failedList.Add(failedProject);
                    }
                }

                return result;
            }
            // For any other settings type, the result is returned without adding any projects or
            // failures.
            return result;
        }
    }
}
