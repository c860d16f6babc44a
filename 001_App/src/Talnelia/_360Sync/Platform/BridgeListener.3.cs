using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {
        private IConnectionSettings FindConnectionSettings(string connectionId)
        {
            // Settings are read again on every lookup and the shared static field is overwritten,
            // so every instance sees the most recently loaded settings.
            applicationSettings = ApplicationSettings.Deserialize();

            // Every connection list of the settings is searched; a missing list is skipped.
            IEnumerable<IConnectionSettings> connections = applicationSettings.GetConnection<IConnectionSettings>();


            // The first match in the settings' list order wins; null is returned when no
            // connection has this exact, case-sensitive id.
            return
                connections.FirstOrDefault(x => x.ConnectionId == connectionId);
        }
        /// <summary>
        /// Creates each named project on the service matching the exact runtime type of the
        /// settings. A failure in one project is recorded and the loop goes on. An unrecognized
        /// settings type returns an empty result.
        /// </summary>
        private CreateMultipleProjectsResult CreateProjects(
            IConnectionSettings connectionSettings,
            MultipleProjectsInput input,
            List<string> projectsToCreate,
            Dictionary<string, ProcoreBridge.ProjectMigrationData> migrationData)
        {
            var result = new CreateMultipleProjectsResult();
            var type = connectionSettings.GetType();
            // A replacement dictionary ignores case, but a dictionary passed in by the caller
            // keeps its own key comparer.
            migrationData = migrationData ?? new Dictionary<string, ProcoreBridge.ProjectMigrationData>(StringComparer.OrdinalIgnoreCase);

            // Exact type equality is used, so a subclass of a settings type matches no branch.
            if (type == typeof(Bim360ConnectionSettings))
            {
                var connection = new ForgeBridge();
                foreach (var projectName in projectsToCreate)
                {
                    try
                    {
                        // A project without a migration record still gets created, and the fields
                        // taken from the record are left null.
                        migrationData.TryGetValue(projectName, out ProcoreBridge.ProjectMigrationData record);

                        ForgeBridge.CreateProjectInput projectInput = new ForgeBridge.CreateProjectInput()
                        {
                            Settings = (Bim360ConnectionSettings)connectionSettings,
                            HubId = input.CompanyId,
                            DestinationProjectName = projectName,
                            TemplateId = input.TemplateId,
                            JobNumber = record?.JobNumber,
                            AddressLine1 = record?.AddressLine1,
                            City = record?.City,
                            StateOrProvince = record?.StateOrProvince,
                            PostalCode = record?.PostalCode,
                            Country = record?.Country
                        };
                        var newProject = connection.CreateProject(projectInput);
                        result.Succeeded.Add(projectName);
                    }
                    catch (Exception ex)
                    {
                        var failedList = result.Failed;
                        var failedProject = new FailedProjectInfo();
                        failedProject.Name = projectName;
                        // The full exception text, stack trace included, is stored so the failure
                        // can be diagnosed later.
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

                        ProcoreBridge.CreateProjectInput projectInput = new ProcoreBridge.CreateProjectInput()
                        {
                            Settings = (ProcoreConnectionSettings)connectionSettings,
                            ProjectName = projectName,
                            CompanyId = long.Parse(input.CompanyId),
                            TemplateId = input.TemplateId,
                            ProjectNumber = record?.JobNumber
                        };

                        // The full name list is passed along with each single project input.
                        var newProject = connection.CreateProject(projectInput, projectsToCreate);
                        result.Succeeded.Add(projectName);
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
                        var projectInput = new SharePointBridge.CreateProjectInput()
                        {
                            Settings = (SharePointConnectionSettings)connectionSettings,
                            SiteName = projectName
                        };

                        var newProject = connection.CreateProject(projectInput);
                        result.Succeeded.Add(projectName);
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
            return result;
        }
    }
}
