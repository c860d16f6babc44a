/*
 * Runs document-center requests through sessions kept per connection settings. Every public
 * operation calls WithConnection, which passes the shared connections dictionary, the settings and
 * UpsertConnection to BridgeUtil and runs a callback against the resulting session.
 * UpsertConnection first checks whether a connection should be tried at all. GetProjects,
 * GetFolders and GetFiles catch one unauthorized-request message and return Success false with an
 * empty Items list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public class NewFormaBridge
    {
        /// <summary>
        /// Sessions keyed by settings.GetConnectionKey(); this instance shares the one dictionary
        /// across all calls.
        /// </summary>
        private readonly Dictionary<string, BridgeSession> connections;

        public NewFormaBridge()
        {
            connections = new Dictionary<string, BridgeSession>();
        }

        public UpsertConnectionResult UpsertConnection(NewFormaConnectionSettings settings)
        {
            var client = new NewFormaDataSource(settings);
            
            // If this check fails, no connection is initialized; the result carries the
            // authenticationRequestRequired flag and the check's error message instead.
            if (!client.ShouldAttemptConnection(Knoll.Create(), null, out var errorMessage))
            {
                var failResult = new UpsertConnectionResult();
                failResult.WithExtraInformation("authenticationRequestRequired", true);
                failResult.DoNotAttemptReason = errorMessage;
                return failResult;
            }

            // InitializeIntegrationConnection(true) is evaluated here, before BridgeUtil receives
            // it, on every upsert that passes the check.
            return BridgeUtil.UpsertConnection(
                connections,
                settings.GetConnectionKey(),
                client.InitializeIntegrationConnection(true),
                client.IsUserInvalid);
        }

        /// <summary>
        /// UpsertConnection is supplied as the way to obtain a session for these settings; the
        /// final false is passed through unchanged.
        /// </summary>
        private object WithConnection(NewFormaConnectionSettings settings, Func<BridgeSession, object> callback)
        {
            return BridgeUtil.WithConnection(
               connections,
               settings,
               UpsertConnection,
               callback,
               false);
        }

        public object GetProjects(NewFormaConnectionSettings settings)
        {
            return WithConnection(settings, (client) =>
            {
                var response = new ProjectListResponse();
                try
                {
                    // Only this exact message is caught; any other exception leaves the callback.
                    response = client.GetDocumentCenterProjects();
                }
                catch (Exception x) when (x.Message == "authentication_required:resource_request_unauthorized")
                {
                    return new
                    {
                        Success = false,
                        Items = new List<object>()
                    };
                }

                var resources = response.Projects;
                var success = true;
                return new
                {
                    Success = success,
                    Items = (resources ?? Enumerable.Empty<ProjectRecord2>())
                        .OrderBy(p => p.Name)
                        .Select(p => new { Value = p.Nrn, Label = p.Name })
                        .ToList()
                };
            });
        }

        /// <summary>
        /// Builds breadcrumb paths. With path "\\Proj\\A\\B" and name "Site/Proj/A/B": tokens are A
        /// and B, since the first token Proj is skipped. Removing "/Proj/A/B" leaves name as
        /// "Site", so the result is "Site/A" and "Site/A/B". Any exception, such as a null
        /// argument, yields an empty list.
        /// </summary>
        private List<string> BuildItemPath(string path, string name)
        {
            try
            {
                var result = new List<string>();
                var separators = new string[1];
                separators[0] = "\\";
                var tokens = path.Split(separators, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
                var partialPath = "";
                // Every occurrence of the path, rewritten with forward slashes, is removed from
                // name, not only a trailing one.
                name = name.Replace(path.Replace("\\", "/"), "");
                foreach (var token in tokens)
                {
                    partialPath = $"{partialPath}/{token}";
                    result.Add($"{name}{partialPath}");
                }
                return result;
            }
            catch 
            {
                return new List<string>();
            }

        }

        public object GetFolders(GetFolderInput input)
        {
            return WithConnection(input.Settings, (client) =>
            {
                var response = new FolderListing3();
                var paths = new List<string>();
                try
                {
                    // With no FolderId, the project root is listed by ProjectId and breadcrumbs
                    // are built for SelectedFolderId. With a FolderId, that folder is listed and
                    // Paths stays empty.
                    if (input.FolderId == null)
                    {
                        response = client.GetDocumentCenterDocuments(input.ProjectId);
                        foreach (var item in response.Items)
                        {
                            if (item.Type == "folder")
                            {
                                // Details are fetched only for folder items, and each call
                                // receives the listing's Parent.
                                item.Details = client.GetItemDetails(item, input.ProjectId, response.Parent);
                            }
                        }

                        var selected = client.GetDocumentCenterDocuments(input.SelectedFolderId);
                        // The selected item's Name is treated as the backslash path and its Title
                        // as the prefix.
                        paths = BuildItemPath(selected.Name, selected.Title);
                    }
                    else
                    {
                        response = client.GetDocumentCenterDocuments(input.FolderId);
                        foreach (var item in response.Items)
                        {
                            if (item.Type == "folder")
                            {
                                item.Details = client.GetItemDetails(item, input.FolderId, response.Parent);
                            }
                        }
                    }
                }
                catch (Exception x) when (x.Message == "authentication_required:resource_request_unauthorized")
                {
                    return new
                    {
                        Success = false,
                        Items = new List<object>()
                    };
                }

                // On success, the folders go under Folders together with Paths. The unauthorized
                // branch above uses the key Items instead.
                return new
                {
                    Success = true,
                    Folders = response.Items
                        .Where(i => i.Type == "folder")
                        .Select(i => new { Value = i.Nrn, Label = i.Name }),
                    Paths = paths
                };
            });
        }

        public object GetFolderName(GetFolderInput input)
        {
            return WithConnection(input.Settings, (client) =>
            {
                // This call has no catch, so the unauthorized exception propagates to the caller.
                var item = client.GetDocumentCenterDocuments(input.FolderId);
                return new
                {
                    Success = true,
                    Name = item.Name
                };
            });
        }

        public object GetFiles(GetFolderInput input)
        {
            return WithConnection(input.Settings, (client) =>
            {
                var response = new FolderListing3();
                try
                {
                    response = client.GetDocumentCenterDocuments(input.FolderId);
                    foreach (var item in response.Items)
                    {
                        // Unlike in GetFolders, details are fetched for every item, folders
                        // included, although only items of type "file" are returned.
                        item.Details = client.GetItemDetails(item, input.FolderId, response.Parent);
                    }
                }
                catch (Exception x) when (x.Message == "authentication_required:resource_request_unauthorized")
                {
                    return new
                    {
                        Success = false,
                        Items = new List<object>()
                    };
                }

                return new
                {
                    Success = true,
                    Items = response.Items
                        .Where(i => i.Type == "file")
                        .Select(i => new { Value = i.Nrn, Label = i.Name })
                };
            });
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return WithConnection(input.Settings, (client) =>
            {
                var folder = client.CreateDocumentCenterFolder(input.FolderId, input.Name);
                // A null folder and a folder with an empty Title both throw the same exception;
                // Success is returned only when Title is non-empty.
                if (folder == null)
                {
                    throw new Exception("Folder not created");
                }

                if (!string.IsNullOrEmpty(folder.Title))
                {
                    return new { Success = true };
                }
                throw new Exception("Folder not created");
            });
        }

        public abstract class InputBase
        {
            /// <summary>
            /// Read by every operation to pick or create the session.
            /// </summary>
            public NewFormaConnectionSettings Settings { get; set; }
        }

        public class GetFolderInput : InputBase
        {
            public string ProjectId { get; set; }

            public string FolderId { get; set; }

            /// <summary>
            /// Read only when FolderId is null, to build Paths.
            /// </summary>
            public string SelectedFolderId { get; set; }
        }

        public class CreateFolderInput : GetFolderInput
        {
            /// <summary>
            /// CreateFolder reads Name and the inherited FolderId, which is the parent folder;
            /// ProjectId and SelectedFolderId are not used there.
            /// </summary>
            public string Name { get; set; }
        }
    }
}
