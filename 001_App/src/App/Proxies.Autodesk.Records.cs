using System;
using System.Collections.Generic;

namespace App
{
    // ---- RFI (Issue5) records ----

    /// <summary>Cost impact of an RFI.</summary>
    internal sealed class SingletonHolder036
    {
        internal static void Invoke(Issue5 issue, string value) => issue.CostImpact = value;
    }

    /// <summary>Cost impact of an RFI (read side).</summary>
    internal sealed class ChangeReader2
    {
        internal static string Invoke(Issue5 issue) => issue.CostImpact;
    }

    /// <summary>Sets the priority of an RFI.</summary>
    internal sealed class AddressBook
    {
        internal static void Invoke(Issue5 issue, string value) => issue.Priority = value;
    }

    /// <summary>Reference of an RFI.</summary>
    internal sealed class ChangeWriter1
    {
        internal static void Invoke(Issue5 issue, string value) => issue.Reference = value;
    }

    /// <summary>Reference of an RFI (read side).</summary>
    internal sealed class ChangeReader3
    {
        internal static string Invoke(Issue5 issue) => issue.Reference;
    }

    /// <summary>Question of an RFI.</summary>
    internal sealed class ChangeReader1
    {
        internal static string Invoke(Issue5 issue) => issue.Question;
    }

    /// <summary>Due date of an RFI.</summary>
    internal sealed class ChangeDateReader
    {
        internal static DateTime? Invoke(Issue5 issue) => issue.DueDate;
        internal static DateTime? Call(Issue5 issue) => issue.DueDate;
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

    /// <summary>Creation date of an RFI.</summary>
    internal sealed class ChangeCreatedDateReader
    {
        internal static DateTime Call(Issue5 issue) => issue.CreatedAt;
    }

    /// <summary>Location of an RFI.</summary>
    internal sealed class SummaryWriter
    {
        internal static void Invoke(Issue5 issue, Summary location) => issue.Location = location;
    }

    /// <summary>Location of an RFI (read side).</summary>
    internal sealed class ChangeLocationReader
    {
        internal static Summary Invoke(Issue5 issue) => issue.Location;
    }

    /// <summary>Sets the name of a location.</summary>
    internal sealed class StaticHolder030
    {
        internal static void Invoke(Summary location, string name) => location.Name = name;
    }

    /// <summary>Attachments of an RFI.</summary>
    internal sealed class CachedItemsSetter
    {
        internal static void Invoke(Issue5 issue, List<CachedItem> items) => issue.Attachments = items;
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

    /// <summary>Identifier shown for an RFI.</summary>
    internal sealed class ChangeTextReader
    {
        internal static string Call(Issue5 issue) => issue.CustomIdentifier;
    }

    /// <summary>Status of an RFI (rule matching).</summary>
    internal sealed class ChangeVersionReader
    {
        internal static string Call(Issue5 issue) => issue.Status;
    }

    // ---- Procore RFI parts ----

    /// <summary>Cost impact of a Procore RFI.</summary>
    internal sealed class InstanceHolder962
    {
        internal static RfiImpact Invoke(Rfi rfi) => rfi.CostImpact;
    }

    /// <summary>Value of an impact (none for no impact).</summary>
    internal sealed class SharedHolder5
    {
        internal static string Invoke(RfiImpact impact) => impact?.Value;
    }

    /// <summary>Schedule impact of a Procore RFI.</summary>
    internal sealed class GraniteForge
    {
        internal static RfiImpact Invoke(Rfi rfi) => rfi.ScheduleImpact;
    }

    /// <summary>Value of an impact (none for no impact).</summary>
    internal sealed class OptionSet22
    {
        internal static string Invoke(RfiImpact impact) => impact?.Value;
    }

    /// <summary>Reference of a Procore RFI.</summary>
    internal sealed class RfiReader1
    {
        internal static string Invoke(Rfi rfi) => rfi.Reference;
    }

    /// <summary>Location (path) of a Procore RFI.</summary>
    internal sealed class HarborInlet
    {
        internal static string Invoke(Rfi rfi) => rfi.Path;
    }

    /// <summary>Name of the user who wrote a question.</summary>
    internal sealed class Marker133
    {
        internal static string Call(RfiQuestion question) => question.CreatedBy?.Name;
    }

    /// <summary>When a question was written.</summary>
    internal sealed class SingletonHolder09610
    {
        internal static DateTime Invoke(RfiQuestion question) => question.CreatedAt;
    }

    /// <summary>Answers of a question (none for no question).</summary>
    internal sealed class AnswerListReader
    {
        internal static List<RfiAnswer> Invoke(RfiQuestion question) => question?.Answers ?? new List<RfiAnswer>();
    }

    /// <summary>Plain text of an answer.</summary>
    internal sealed class AnswerReader1
    {
        internal static string Call(RfiAnswer answer) => answer.PlainBody;
    }

    /// <summary>Body of an answer.</summary>
    internal sealed class StaticHolder094
    {
        internal static string Call(RfiAnswer answer) => answer.Body;
    }

    /// <summary>Name of the user who answered.</summary>
    internal sealed class OperationHolder94
    {
        internal static string Call(RfiAnswer answer) => answer.CreatedBy?.Name;
    }

    /// <summary>When an answer was written.</summary>
    internal sealed class SingletonHolder0822
    {
        internal static DateTime Invoke(RfiAnswer answer) => answer.CreatedAt;
    }

    /// <summary>Whether an answer is the official one (official answers sort first).</summary>
    internal sealed class DeletedFlagAccessor
    {
        internal static bool Invoke(RfiAnswer answer) => answer.IsOfficial;
    }

    // ---- Submittal (Submittal2) records ----

    /// <summary>Sets the title of a submittal.</summary>
    internal sealed class FileWriter1
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Title = value;
    }

    /// <summary>Sets the number (identifier) of a submittal.</summary>
    internal sealed class UplandHolder
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Identifier = value;
    }

    /// <summary>Number (identifier) of a submittal.</summary>
    internal sealed class SingletonHolder1123
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Identifier;
    }

    /// <summary>Sets the lead time of a submittal.</summary>
    internal sealed class FileWriter2
    {
        internal static void Invoke(Submittal2 submittal, long? value) => submittal.LeadTime = value;
    }

    /// <summary>Sets the custom identifier of a submittal.</summary>
    internal sealed class FileWriter3
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.CustomIdentifier = value;
    }

    /// <summary>Sets the date a submittal came from the submitter.</summary>
    internal sealed class SingletonHolder0744
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.ReceivedFromSubmitter = value;
    }

    /// <summary>Sets the due date of a submittal.</summary>
    internal sealed class FileWriter4
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.DueDate = value;
    }

    /// <summary>Sets the revision of a submittal.</summary>
    internal sealed class SingletonHolder0208
    {
        internal static void Invoke(Submittal2 submittal, long value) => submittal.Revision = value;
    }

    /// <summary>Sets the date a submittal is needed on the job.</summary>
    internal sealed class Probe104
    {
        internal static void Invoke(Submittal2 submittal, DateTime? value) => submittal.RequiredOnJobDate = value;
    }

    /// <summary>Sets the file name a submittal is stored under.</summary>
    internal sealed class ErrorSink
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SubmittalFileName = value;
    }

    /// <summary>Sets the status of a submittal.</summary>
    internal sealed class SingletonHolder0148
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Status = value;
    }

    /// <summary>Sets the spec id of a submittal.</summary>
    internal sealed class KelpHolder
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SpecId = value;
    }

    /// <summary>Sets the sub-section of a submittal.</summary>
    internal sealed class FileWriter5
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Subsection = value;
    }

    /// <summary>Sub-section of a submittal.</summary>
    internal sealed class FileReader1
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Subsection;
    }

    /// <summary>Spec title of a submittal.</summary>
    internal sealed class FileReader2
    {
        internal static string Invoke(Submittal2 submittal) => submittal.SpecTitle;
    }

    /// <summary>Spec identifier of a submittal.</summary>
    internal sealed class FileReader3
    {
        internal static string Invoke(Submittal2 submittal) => submittal.SpecIdentifier;
    }

    /// <summary>Sets the type (name) of a submittal.</summary>
    internal sealed class FileWriter6
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.Type = value;
    }

    /// <summary>Sets the response of a submittal.</summary>
    internal sealed class SingletonHolder017
    {
        internal static void Invoke(Submittal2 submittal, string value) => submittal.ResponseId = value;
    }

    /// <summary>When a submittal last changed.</summary>
    internal sealed class FileModifiedDateReader
    {
        internal static DateTime? Call(Submittal2 submittal) => submittal.UpdatedAt;
    }

    /// <summary>Title of a submittal (excluded-name check).</summary>
    internal sealed class Probe080
    {
        internal static string Call(Submittal2 submittal) => submittal.Title;
    }

    // ---- Project folders (submittal folders) ----

    /// <summary>Name of a submittal folder.</summary>
    internal sealed class PageNameReader
    {
        internal static string Call(ProjectFolder folder) => folder.Name;
    }

    /// <summary>Id of a submittal folder (compared with the wanted folder id).</summary>
    internal sealed class PageExtensionReader
    {
        internal static string Call(ProjectFolder folder) => folder.Id;
    }

    /// <summary>Sub-folders of a submittal folder.</summary>
    internal sealed class FolderChildrenAccessor
    {
        internal static List<ProjectFolder> Call(ProjectFolder folder) => folder.ChildFolders ?? new List<ProjectFolder>();
    }

    /// <summary>Sub-folders of a submittal folder (names listed).</summary>
    internal sealed class PageGroupList
    {
        internal static List<ProjectFolder> Call(ProjectFolder folder) => folder.ChildFolders ?? new List<ProjectFolder>();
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

    /// <summary>When a sheet was created.</summary>
    internal sealed class DocumentCreatedReader
    {
        internal static DateTime Invoke(Document2 document) => document.CreatedAt;
    }

    /// <summary>When a sheet last changed.</summary>
    internal sealed class DocumentModifiedReader
    {
        internal static DateTime Call(Document2 document) => document.UpdatedAt;
    }

    /// <summary>Number of approvers.</summary>
    internal sealed class NimbusHaven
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
}
