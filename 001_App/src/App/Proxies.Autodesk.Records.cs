using System;
using System.Collections.Generic;

namespace App
{
    internal sealed class AttachmentChangedAtReader
    {
        /// <summary>When the attachment last changed: its update time, else its creation time.</summary>
        internal static DateTime Access(Attachment3 attachment) => attachment.UpdatedAt ?? attachment.CreatedAt;
    }

    // ---- RFI (Issue5) records ----

    /// <summary>Cost impact of an RFI.</summary>
    internal sealed class Issue5CostImpactSetter
    {
        internal static void Invoke(Issue5 issue, string value) => issue.CostImpact = value;
    }

    /// <summary>Cost impact of an RFI (read side).</summary>
    internal sealed class Issue5CostImpactReader
    {
        internal static string Invoke(Issue5 issue) => issue.CostImpact;
    }

    /// <summary>Sets the priority of an RFI.</summary>
    internal sealed class RfiPrioritySetter
    {
        internal static void Invoke(Issue5 issue, string value) => issue.Priority = value;
    }

    /// <summary>Reference of an RFI.</summary>
    internal sealed class ChangeWriter1
    {
        internal static void Invoke(Issue5 issue, string value) => issue.Reference = value;
    }

    /// <summary>Question of an RFI.</summary>
    internal sealed class Issue5QuestionReader
    {
        internal static string Invoke(Issue5 issue) => issue.Question;
    }

    /// <summary>Sets the due date of an RFI.</summary>
    internal sealed class ChangeDateWriter
    {
        internal static void Invoke(Issue5 issue, DateTime date) => issue.DueDate = date;
    }

    /// <summary>Due date of an RFI (filters).</summary>
    internal sealed class ChangeDueDateReader
    {
        internal static DateTime? Call(Issue5 issue) => issue.DueDate;
    }

    /// <summary>Location of an RFI.</summary>
    internal sealed class SummaryWriter
    {
        internal static void Invoke(Issue5 issue, Summary location) => issue.Location = location;
    }

    /// <summary>Sets the name of a location.</summary>
    internal sealed class SummaryNameSetter
    {
        internal static void Invoke(Summary location, string name) => location.Name = name;
    }

    /// <summary>Title of an RFI (name matching).</summary>
    internal sealed class ChangeNameReader
    {
        internal static string Call(Issue5 issue) => issue.Title;
    }

    /// <summary>File name of an RFI (path matching).</summary>
    internal sealed class ChangeNameAccessor
    {
        internal static string Call(Issue5 issue) => issue.RFIFileName;
    }

    // ---- Procore RFI parts ----

    /// <summary>Cost impact of a Procore RFI.</summary>
    internal sealed class RfiCostImpactReader
    {
        internal static RfiImpact Invoke(Rfi rfi) => rfi.CostImpact;
    }

    /// <summary>Schedule impact of a Procore RFI.</summary>
    internal sealed class RfiScheduleImpactReader
    {
        internal static RfiImpact Invoke(Rfi rfi) => rfi.ScheduleImpact;
    }

    /// <summary>Value of an impact (none for no impact).</summary>
    internal sealed class RfiImpactValueReader
    {
        internal static string Invoke(RfiImpact impact) => impact?.Value;
    }

    /// <summary>Reference of a Procore RFI.</summary>
    internal sealed class RfiReader1
    {
        internal static string Invoke(Rfi rfi) => rfi.Reference;
    }

    /// <summary>Location (path) of a Procore RFI.</summary>
    internal sealed class RfiPathReader
    {
        internal static string Invoke(Rfi rfi) => rfi.Path;
    }

    /// <summary>Name of the user who wrote a question.</summary>
    internal sealed class RfiQuestionCreatorNameReader
    {
        internal static string Call(RfiQuestion question) => question.CreatedBy?.Name;
    }

    /// <summary>When a question was written.</summary>
    internal sealed class RfiQuestionCreatedAtReader
    {
        internal static DateTime Invoke(RfiQuestion question) => question.CreatedAt;
    }

    /// <summary>Plain text of an answer.</summary>
    internal sealed class AnswerReader1
    {
        internal static string Call(RfiAnswer answer) => answer.PlainBody;
    }

    /// <summary>Body of an answer.</summary>
    internal sealed class RfiAnswerBodyReader
    {
        internal static string Call(RfiAnswer answer) => answer.Body;
    }

    /// <summary>Name of the user who answered.</summary>
    internal sealed class RfiAnswerCreatorNameReader
    {
        internal static string Call(RfiAnswer answer) => answer.CreatedBy?.Name;
    }

    /// <summary>When an answer was written.</summary>
    internal sealed class RfiAnswerCreatedAtReader
    {
        internal static DateTime Invoke(RfiAnswer answer) => answer.CreatedAt;
    }

    /// <summary>Whether an answer is the official one (official answers sort first).</summary>
    internal sealed class DeletedFlagAccessor
    {
        internal static bool Invoke(RfiAnswer answer) => answer.IsOfficial;
    }

    // ---- Submittal (Submittal2) records ----

    /// <summary>Sets the number (identifier) of a submittal.</summary>
    internal sealed class SubmittalIdentifierSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Identifier = value;
    }

    /// <summary>Number (identifier) of a submittal.</summary>
    internal sealed class Submittal2IdentifierReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Identifier;
    }

    /// <summary>Sets the date a submittal came from the submitter.</summary>
    internal sealed class Submittal2ReceivedFromSubmitterSetter
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.ReceivedFromSubmitter = value;
    }

    /// <summary>Sets the due date of a submittal.</summary>
    internal sealed class Submittal2DueDateSetter
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.DueDate = value;
    }

    /// <summary>Sets the revision of a submittal.</summary>
    internal sealed class Submittal2RevisionSetter
    {
        internal static void Invoke(Submittal2 submittal, long value) => submittal.Revision = value;
    }

    /// <summary>Sets the date a submittal is needed on the job.</summary>
    internal sealed class Submittal2RequiredOnJobDateSetter
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.RequiredOnJobDate = value;
    }

    /// <summary>Sets the file name a submittal is stored under.</summary>
    internal sealed class SubmittalFileNameSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SubmittalFileName = value;
    }

    /// <summary>Sets the status of a submittal.</summary>
    internal sealed class Submittal2StatusSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Status = value;
    }

    /// <summary>Sets the spec id of a submittal.</summary>
    internal sealed class SpecIdSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SpecId = value;
    }

    /// <summary>Sub-section of a submittal.</summary>
    internal sealed class Submittal2SubsectionReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Subsection;
    }

    /// <summary>Spec title of a submittal.</summary>
    internal sealed class Submittal2SpecTitleReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.SpecTitle;
    }

    /// <summary>Spec identifier of a submittal.</summary>
    internal sealed class Submittal2SpecIdentifierReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.SpecIdentifier;
    }

    /// <summary>Sets the response of a submittal.</summary>
    internal sealed class Submittal2ResponseIdSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.ResponseId = value;
    }

    // ---- Project folders (submittal folders) ----

    /// <summary>Name of a submittal folder.</summary>
    internal sealed class PageNameReader
    {
        internal static string Call(ProjectFolder folder) => folder.Name;
    }

    /// <summary>Id of a submittal folder (compared with the wanted folder id).</summary>
    internal sealed class SubmittalFolderIdReader
    {
        internal static string Call(ProjectFolder folder) => folder.Id;
    }

    /// <summary>Sub-folders of a submittal folder.</summary>
    internal sealed class FolderChildrenAccessor
    {
        internal static List<ProjectFolder> Call(ProjectFolder folder) => folder.ChildFolders;
    }

    // ---- Documents (sheets) ----

    /// <summary>Name of a sheet.</summary>
    internal sealed class DocumentNameReader
    {
        internal static string Call(Document2 document) => document.Name;
    }

    /// <summary>Number of a sheet.</summary>
    internal sealed class DocumentNumberReader
    {
        internal static string Invoke(Document2 document) => document.Number;
    }

    /// <summary>Type (file extension) of a sheet.</summary>
    internal sealed class DocumentTypeReader
    {
        internal static string Invoke(Document2 document) => document.Type;
    }

    /// <summary>When a sheet last changed.</summary>
    internal sealed class DocumentModifiedReader
    {
        internal static DateTime Call(Document2 document) => document.UpdatedAt;
    }

    /// <summary>Number of approvers.</summary>
    internal sealed class ApproverCountReader
    {
        internal static int Invoke(List<Approver2> approvers) => approvers.Count;
    }

    /// <summary>Label of a document version, kept with its file entry.</summary>
    internal sealed class MetadataReader
    {
        internal static string Invoke(FileMetadata2 version) => version.RevisionDisplayLabel;
    }

    /// <summary>No RFI (the stand-in when a folder holds none).</summary>
    internal sealed class EmptyChangeHolder
    {
        internal static Issue5 Value => null;
    }

    /// <summary>Text of a name (as given).</summary>
    internal sealed class ErrorTextReader
    {
        internal static string Call(string text) => text;
    }

    /// <summary>A text as a log argument.</summary>
    internal sealed class TextAsObjectConverter
    {
        internal static object Call(string text) => text;
    }

    /// <summary>A wait of the given milliseconds.</summary>
    internal sealed class IntervalFactory
    {
        internal static TimeSpan Invoke(int milliseconds) => TimeSpan.FromMilliseconds(milliseconds);
    }

    /// <summary>File property names of metadata settings (none without settings).</summary>
    internal sealed class AttributeConfigPropertyNamesReader
    {
        internal static List<string> Call(AttributeConfig config) => config?.PropertyNames;
    }

    /// <summary>Custom attribute names of metadata settings (none without settings).</summary>
    internal sealed class AttributeConfigAttributeNamesReader
    {
        internal static List<string> Call(AttributeConfig config) => config?.AttributeNames;
    }

    /// <summary>Albums of a photo gallery.</summary>
    internal sealed class LoadResultList
    {
        internal static List<FolderNode2> Call(FolderNode2 gallery) => gallery?.ChildFolders ?? new List<FolderNode2>();
    }

    /// <summary>Sheets of a version set folder.</summary>
    internal sealed class Folder3DocumentsReader
    {
        internal static List<Document2> Call(Folder3 folder) => folder?.Documents ?? new List<Document2>();
    }

    /// <summary>Kind of a reviewer entry.</summary>
    internal sealed class CommentItemTypeReader
    {
        internal static string Invoke(CommentItem item) => item.Type;
    }

    /// <summary>When a reviewer entry was created.</summary>
    internal sealed class CreatedDateAccessor
    {
        internal static DateTime Invoke(CommentItem item) => item.CreatedAt;
    }

    /// <summary>Name of a workflow state.</summary>
    internal sealed class StateNameReader
    {
        internal static string Invoke(WorkflowState state) => state?.Name;
    }

    /// <summary>Whether a document folder is a project's root (it has no parent).</summary>
    internal sealed class FolderStateHolder
    {
        internal static bool Invoke(ForgeFolder2 folder) => string.IsNullOrEmpty(folder.ParentId);
    }

    /// <summary>Id of a submittal folder (compared with the wanted id).</summary>
    internal sealed class GroupSourceHolder
    {
        internal static string Access(ProjectFolder folder) => folder?.Id;
    }

    /// <summary>Sub-folders of a submittal folder.</summary>
    internal sealed class GroupListHolder
    {
        internal static List<ProjectFolder> Access(ProjectFolder folder) => folder?.ChildFolders;
    }

    /// <summary>The version details an entry carries, if any.</summary>
    internal sealed class ImageProviderCast
    {
        internal static VersionDetails CastToImageProvider(object source) => source as VersionDetails;
    }

    /// <summary>Version a file entry's details describe (none without details).</summary>
    internal sealed class ImageSourceReader
    {
        internal static FileMetadata2 Invoke(VersionDetails details) => details?.ForgeVersion ?? new FileMetadata2();
    }

    /// <summary>Item types a document folder accepts.</summary>
    internal sealed class AllowedTypesReader
    {
        internal static System.Collections.ArrayList Call(ForgeFolder2 folder) => folder.AllowedTypes;
        internal static System.Collections.ArrayList Invoke(ForgeFolder2 folder) => folder?.AllowedTypes ?? new System.Collections.ArrayList();
    }

    /// <summary>Id of a photo.</summary>
    internal sealed class FileMetadata4IdReader
    {
        internal static string Call(FileMetadata4 photo) => photo?.Id;
    }

    /// <summary>Statuses of a project's submittal settings (none without settings).</summary>
    internal sealed class SubmittalSettingsStatusesReader
    {
        internal static List<ConfigOption> Invoke(SubmittalSettings settings) => settings?.Statuses ?? new List<ConfigOption>();
    }

    /// <summary>Value of a settings option.</summary>
    internal sealed class OptionValueAccessor
    {
        internal static string Invoke(ConfigOption option) => option.Value;
    }

    /// <summary>Sets the id of a submittal.</summary>
    internal sealed class Submittal2IdSetter
    {
        internal static void Invoke(Submittal2 submittal, string id) => submittal.Id = id;
    }

    /// <summary>Sets the ball-in-court note of a submittal.</summary>
    internal sealed class BallInCourtNoteSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.BallInCourtNote = value;
    }

    /// <summary>Sets the ball-in-court type of a submittal.</summary>
    internal sealed class Submittal2BallInCourtTypeSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.BallInCourtType = value;
    }

    /// <summary>Sets the sub-section of a submittal.</summary>
    internal sealed class Submittal2SubsectionSetter
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Subsection = value;
    }

    /// <summary>Whether a web reply carries the header.</summary>
    internal sealed class ResponseHeaderPresenceChecker
    {
        internal static bool Invoke(System.Net.WebResponse response, string header) => response?.Headers?[header] != null;
    }

    /// <summary>File extension of a photo.</summary>
    internal sealed class FileMetadata4FileExtensionReader
    {
        internal static string Invoke(FileMetadata4 photo) => photo.FileExtension;
    }

    /// <summary>When a photo last changed.</summary>
    internal sealed class ItemModifiedReader
    {
        internal static DateTime Call(FileMetadata4 photo) => photo.UpdatedAt;
        internal static DateTime Invoke(FileMetadata4 photo) => photo.UpdatedAt;
    }

    /// <summary>When a photo was created (none for no photo).</summary>
    internal sealed class ItemCreatedReader
    {
        internal static DateTime Invoke(FileMetadata4 photo) => photo?.CreatedAt ?? DateTime.MinValue;
    }

    /// <summary>Size of a photo in bytes.</summary>
    internal sealed class ItemSizeReader
    {
        internal static double Invoke(FileMetadata4 photo) => photo.Size;
    }

    /// <summary>File id of a sheet.</summary>
    internal sealed class Document2FileIdReader
    {
        internal static string Invoke(Document2 document) => document.FileId;
    }

    /// <summary>Sets the custom attributes of a tagged version.</summary>
    internal sealed class MetadataUpdater
    {
        internal static void Invoke(FileMetadata2 version, List<CustomAttribute3> attributes) => version.CustomAttributes = attributes;
    }

    /// <summary>Sets the type of a resource link.</summary>
    internal sealed class ResourceLinkTypeSetter
    {
        internal static void Invoke(ResourceLink link, string type) => link.Type = type;
    }

    /// <summary>Description (category) of a folder item.</summary>
    internal sealed class ItemDescriptionReader
    {
        internal static string Invoke(StorageItem item) => item.Description;
    }

    /// <summary>Folder a folder item is in.</summary>
    internal sealed class ParentFolderIdReader
    {
        internal static string Call(StorageItem item) => item.ParentFolderId;
    }

    /// <summary>Sets the folder of a version.</summary>
    internal sealed class FileMetadata2ParentFolderIdSetter
    {
        internal static void Invoke(FileMetadata2 version, string folderId) => version.ParentFolderId = folderId;
    }

    /// <summary>No version set yet.</summary>
    internal sealed class OpaqueHolderC
    {
        internal static VersionRecord Descriptor => null;
    }

    /// <summary>Sets the field name of a sheet search filter.</summary>
    internal sealed class FieldValueNameSetter
    {
        internal static void Apply(FieldValue field, string name) => field.Name = name;
    }

    /// <summary>Sets the value of a sheet search filter.</summary>
    internal sealed class FieldValueValueSetter
    {
        internal static void Apply(FieldValue field, string value) => field.Value = value;
    }

    /// <summary>A new list of sheet search filters.</summary>
    internal sealed class FieldValueListFactory
    {
        internal static List<FieldValue> Invoke() => new List<FieldValue>();
    }

    /// <summary>Id of a version set.</summary>
    internal sealed class VersionRecordIdReader
    {
        internal static string Apply(VersionRecord version) => version?.Id;
    }

    /// <summary>When a version set last changed.</summary>
    internal sealed class VersionIdReader
    {
        internal static DateTime Apply(VersionRecord version) => version?.UpdatedAt ?? DateTime.MinValue;
    }

    /// <summary>Who made a version set.</summary>
    internal sealed class VersionRecordCreatedByReader
    {
        internal static string Apply(VersionRecord version) => version?.CreatedBy;
    }
}
