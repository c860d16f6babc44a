using System;
using System.Collections.Generic;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// The project's submittal item types.
        /// </summary>
        public List<SubmittalType> LoadSubmittalTypes(ForgeProject project)
        {
            return SafeInvoke<List<SubmittalType>>(() => new WebApiClient(ForgeConnectionData).GetFolders(project.ContainerId));
        }

        /// <summary>
        /// The project's submittal spec sections.
        /// </summary>
        public List<EntryState> LoadSubmittalSpecs(ForgeProject project)
        {
            return SafeInvoke<List<EntryState>>(() => new WebApiClient(ForgeConnectionData).GetGroups(project.ContainerId));
        }
    
        /// <summary>
        /// Creates a folder under the parent folder and returns its id.
        /// </summary>
        public string CreateFolder(string projectId, string parentFolderId, string name)
        {
            return SafeInvoke<string>(() => new ForgeProjectClient2(ForgeConnectionData).CreateFolder(projectId, name, parentFolderId)?.Id);
        }
    }
}
