using System;
using RalnoTo;
using RalnoTo.DocumentContainerService;

namespace App
{
    internal sealed partial class ViewpointClient
    {
        /// <summary>
        /// The revision a document's file is read from: its current one.
        /// </summary>
        Guid GetLatestRevisionId(RalnoTo.DocumentService.DocumentInfo thisDoc, string Filename)
        {
            return thisDoc.CurrentRevisionID;
        }

        /// <summary>
        /// The web address of an item under a project or folder on the service the SDK is pointed
        /// at: the base address with the container, its kind and the item as the query.
        /// </summary>
        public Uri getFourViewer_URL(Guid ContainerGuid, string ItemId, bool IsProject)
        {
            return new UriBuilder(SdkUtilities.BaseURI) { Query = (IsProject ? "project=" : "folder=") + ContainerGuid + "&item=" + Uri.EscapeDataString(ItemId ?? "") }.Uri;
        }

        /// <summary>
        /// The folder of that name under the project (or under the folder when IsProject is false),
        /// made when there is none; null when the service refuses it.
        /// </summary>
        public SdkDocumentContainer CreateDocumentContainer(Guid ParentGuid, string Name, bool IsProject)
        {
            Guid containerGuid = CreateNewDocumentContainer(ParentGuid, Name, IsProject ? DocumentContainerParentType.PROJECT : DocumentContainerParentType.DOCUMENTFOLDER);
            return containerGuid == Guid.Empty ? null : GetDocumentContainer(containerGuid);
        }
    }
}
