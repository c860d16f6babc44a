/*
 * Exposes Procore operations that each build a request-settings object from the caller's input
 * with a factory chosen for that input type, pair it with a delegate that works through an
 * ApiClient2, and hand both to ExecuteRequest. The delegate captures the input and runs only if
 * ExecuteRequest invokes it, so every client call happens inside whatever ExecuteRequest sets up.
 * Three operations wrap a single client call in an anonymous object, while the others delegate to
 * WithClient helpers. The nested classes are the input shapes these operations accept. Those
 * deriving from InputBase share its Settings property, and the rest declare Settings themselves.
 */
using System;
using System.Collections.Generic;
using App;
using Newtonsoft.Json;

namespace Talnelia._360Sync.Platform
{
    public partial class ProcoreBridge
    {
        /// <summary>
        /// projectsToBeCreated is not read here. It is captured together with input and passed
        /// unchanged to CreateProjectWithClient when the delegate runs.
        /// </summary>
        public object CreateProject(CreateProjectInput input, List<string> projectsToBeCreated)
        {
            return ExecuteRequest(CreateProjectInputSettingsReader.Create(input),
                new Func<ApiClient2, object>(client => CreateProjectWithClient(client, input, projectsToBeCreated)));
        }

        /// <summary>
        /// GetProjectToolTitlesInput does not derive from InputBase, so its request comes from
        /// ToolTitleRequestFactory rather than from the shared InputBase factory.
        /// </summary>
        public object GetProjectToolTitles(GetProjectToolTitlesInput input)
        {
            return ExecuteRequest(ToolTitleRequestFactory.Create(input),
                new Func<ApiClient2, object>(client => GetProjectToolTitlesWithClient(client, input)));
        }

        public object GetSubmittals(GetSubmittalsInput input)
        {
            // ProcoreInputBaseSettingsReader.Create accepts any InputBase subtype, so submittals, photo albums
            // and album creation all build their request from the same factory. The anonymous
            // object is returned as is, so callers and serializers see a single Submittals
            // property.
            return ExecuteRequest(ProcoreInputBaseSettingsReader.Create(input),
                new Func<ApiClient2, object>(client => new
                {
                    Submittals = client.Invoices.FetchRecordDetails(input.ProjectId)
                }));
        }

        /// <summary>
        /// Follows the same pattern as tool titles: the input carries its own Settings and a
        /// numeric CompanyId, and GetProjectTemplatesWithClient produces the result.
        /// </summary>
        public object GetProjectTemplates(GetProjectTemplatesInput input)
        {
            return ExecuteRequest(GetProjectTemplatesInputSettingsReader.Create(input),
                new Func<ApiClient2, object>(client => GetProjectTemplatesWithClient(client, input)));
        }

        /// <summary>
        /// Only ProjectId reaches the client call, and whatever client.Payments.ListItems returns
        /// is exposed under a Photos property.
        /// </summary>
        public object GetPhotoAlbums(GetPhotosInput input)
        {
            return ExecuteRequest(ProcoreInputBaseSettingsReader.Create(input),
                new Func<ApiClient2, object>(client => new
                {
                    Photos = client.Payments.ListItems(input.ProjectId)
                }));
        }

        /// <summary>
        /// ProjectId and Name are both passed to client.Payments.FindItem, and its result is
        /// returned under a Photo property.
        /// </summary>
        public object CreatePhotoAlbum(CreatePhotosInput input)
        {
            return ExecuteRequest(ProcoreInputBaseSettingsReader.Create(input),
                new Func<ApiClient2, object>(client => new
                {
                    Photo = client.Payments.FindItem(input.ProjectId, input.Name)
                }));
        }

        /// <summary>
        /// Inputs sent through ProcoreInputBaseSettingsReader.Create derive from this class.
        /// Settings is its only member, so each subclass adds its own identifiers and their types.
        /// </summary>
        public abstract class InputBase
        {
            public ProcoreConnectionSettings Settings { get; set; }
        }

        /// <summary>
        /// Declares Settings directly instead of inheriting InputBase, and uses long ids where
        /// several InputBase inputs use strings.
        /// </summary>
        public class GetProjectToolTitlesInput
        {
            public ProcoreConnectionSettings Settings { get; set; }
            public long ProjectId { get; set; }
            public long CompanyId { get; set; }
        }

        /// <summary>
        /// CompanyId is a string here, unlike the long CompanyId on the project-creation and
        /// template inputs.
        /// </summary>
        public class GetProjectsInput : InputBase
        {
            public string CompanyId { get; set; }
            public bool ReturnInactiveProjects { get; set; }
        }

        public class GetCompanyIdInput : InputBase
        {
            public string ProjectId { get; set; }
        }

        /// <summary>
        /// Not an InputBase, so it has its own Settings and is turned into a request by
        /// CreateProjectInputSettingsReader.
        /// </summary>
        public class CreateProjectInput
        {
            public ProcoreConnectionSettings Settings { get; set; }         
            public string ProjectName { get; set; }
            public long CompanyId { get; set; }
            public string TemplateId { get; set; }
            public string ProjectNumber { get; set; }
            public bool UseLongCommonNamingConvention { get; set; }
        }

        /// <summary>
        /// Holds only string fields and no Settings, so it carries no connection details of its
        /// own.
        /// </summary>
        public class ProjectMigrationData
        {
            public string JobNumber { get; set; }
            public string AddressLine1 { get; set; }
            public string City { get; set; }
            public string StateOrProvince { get; set; }
            public string PostalCode { get; set; }
            public string Country { get; set; }
            public string FormerHomeOfficePrograms { get; set; }
            public string Timezone { get; set; }
        }

        public class GetProjectTemplatesInput
        {
            public ProcoreConnectionSettings Settings { get; set; }
            public long CompanyId { get; set; }
        }

        /// <summary>
        /// Every identifier here is a string, including ConnectionTypeId, and none is checked
        /// within this class.
        /// </summary>
        public class GetFolderNameInput : InputBase
        {
            public string CompanyId { get; set; }
            public string ProjectId { get; set; }
            public string FolderId { get; set; }
            public string ConnectionTypeId { get; set; }
        }

        public class GetSubFoldersInput : InputBase
        {
            public string CompanyId { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }

        /// <summary>
        /// Inherits every GetSubFoldersInput field, including Settings, ParentFolderId and
        /// SelectedFolderId, and adds only the Name of the folder to create.
        /// </summary>
        public class CreateFolderInput : GetSubFoldersInput
        {
            public string Name { get; set; }
        }

        public class GetProjectsByIdInput
        {
            public ProcoreConnectionSettings Settings { get; set; }
            public long ProjectId { get; set; }
            public long CompanyId { get; set; }
        }

        public class GetDrawingsInput : InputBase
        {
            public long ProjectId { get; set; }
            public long DrawingAreaId { get; set; }
            public long DrawingSetId { get; set; }
        }

        public class GetDrawingSetsInput : InputBase
        {
            public long CompanyId { get; set; }
            public long ProjectId { get; set; }
            /// <summary>
            /// Nullable, so null is distinct from false. DrawingAreaId is a string, while ProjectId
            /// and CompanyId are long.
            /// </summary>
            public bool? ExcludeEmptySets { get; set; }
            public string DrawingAreaId { get; set; }
        }

        public class GetDrawingAreasInput : InputBase
        {
            public long ProjectId { get; set; }
        }

        public class CreateDrawingSetInput : InputBase
        {
            public long ProjectId { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Nullable, so a set can be described without a date.
            /// </summary>
            public DateTime? Date { get; set; }
            public long CompanyId { get; set; }
        }

        public class CreateDrawingAreaInput : InputBase
        {
            public long ProjectId { get; set; }
            public string Name { get; set; }
        }

        public class GetRFIsInput : InputBase
        {
            public long ProjectId { get; set; }
        }

        public class GetSubmittalsInput : InputBase
        {
            public long ProjectId { get; set; }
        }

        /// <summary>
        /// Like the tool-titles input, it carries Settings directly and is not an InputBase.
        /// </summary>
        public class GetSubmittalStatusesInput
        {
            public ProcoreConnectionSettings Settings { get; set; }
            public long ProjectId { get; set; }
            public long CompanyId { get; set; }
        }

        /// <summary>
        /// Deriving from InputBase is what lets GetPhotoAlbums pass this input to
        /// ProcoreInputBaseSettingsReader.Create. CreatePhotosInput below does the same for
        /// CreatePhotoAlbum.
        /// </summary>
        public class GetPhotosInput : InputBase 
        {
            public long ProjectId { get; set; }
        }

        public class CreatePhotosInput : InputBase
        {
            public long ProjectId { get; set; }
            public string Name { get; set; }
        }
    }
}
