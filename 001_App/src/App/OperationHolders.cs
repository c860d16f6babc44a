using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Job number of a project creation request.</summary>
    internal sealed class CreateProjectInputJobNumberReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.JobNumber;
    }

    /// <summary>Smaller of two numbers.</summary>
    internal sealed class SmallerNumberPicker
    {
        internal static int Invoke(int first, int second) => Math.Min(first, second);
        internal static int Call(int first, int second) => Math.Min(first, second);
    }

    /// <summary>Signed urls of a photo.</summary>
    internal sealed class FileMetadata4SignedUrlsReader
    {
        internal static SignedUrlSet Execute(FileMetadata4 photo) => photo.SignedUrls;
    }

    /// <summary>Sets the title of a submittal record.</summary>
    internal sealed class Submittal2TitleSetter
    {
        internal static void Invoke(Submittal2 submittal, string title) => submittal.Title = title;
    }

    /// <summary>Sets the description of version details.</summary>
    internal sealed class VersionDetailsDescriptionSetter
    {
        internal static void Invoke(VersionDetails details, string description) => details.Description = description;
    }

    /// <summary>Sets the urn of a stored file.</summary>
    internal sealed class StoredFile2UrnSetter
    {
        internal static void Call(StoredFile2 file, string urn) => file.Urn = urn;
    }

    /// <summary>Type of a custom attribute.</summary>
    internal sealed class CustomAttribute3TypeReader
    {
        internal static string Call(CustomAttribute3 attribute) => attribute.Type;
    }

    /// <summary>Hub id of a project templates request.</summary>
    internal sealed class GetProjectTemplatesInputHubIdReader
    {
        internal static string Invoke(ForgeBridge.GetProjectTemplatesInput input) => input.HubId;
    }

    /// <summary>Folder id of a folder attributes request.</summary>
    internal sealed class GetForgeFolderAttributesInputFolderIdReader
    {
        internal static string Invoke(ForgeBridge.GetForgeFolderAttributesInput input) => input.FolderId;
    }

    /// <summary>Versions of a Procore file.</summary>
    internal sealed class ProjectFileFileVersionsReader
    {
        internal static FileVersion2[] Invoke(ProjectFile file) => file.file_versions;
        internal static FileVersion2[] GetVersions(ProjectFile file) => file.file_versions;
    }

    /// <summary>Id of a payment application.</summary>
    internal sealed class PaymentApplicationIdReader
    {
        internal static string Invoke(PaymentApplication payment) => payment.Id;
    }

    /// <summary>Runs a function on a value.</summary>
    internal sealed class FunctionApplier
    {
        internal static TResult Invoke<T, TResult>(Func<T, TResult> function, T value) => function(value);
    }

    /// <summary>New empty project folder list.</summary>
    internal sealed class ProjectFolderListFactory
    {
        internal static List<ProjectFolder> Call() => new List<ProjectFolder>();
    }

    /// <summary>Sets the transfer mode of a binding.</summary>
    internal sealed class BasicHttpBindingTransferModeSetter
    {
        internal static void Apply(BasicHttpBinding binding, TransferMode mode) => binding.TransferMode = mode;
    }

    /// <summary>Title of an error response.</summary>
    internal sealed class ErrorResponseTitleReader
    {
        internal static string GetCode(ErrorResponse error) => error.Title;
        internal static string ReadCode(ErrorResponse error) => error.Title;
        internal static string Call(ErrorResponse error) => error.Title;
    }

    /// <summary>Sets the skipped count of an issue summary.</summary>
    internal sealed class IssueSummarySkippedIssuesSetter
    {
        internal static void Invoke(IssueSummary summary, int value) => summary.SkippedIssues = value;
        internal static void Run(IssueSummary summary, int value) => summary.SkippedIssues = value;
    }

    /// <summary>Id of a submittal status.</summary>
    internal sealed class SubmittalStatusIdReader
    {
        internal static long Invoke(SubmittalStatus status) => status.Id;
    }

    /// <summary>Creation time of an attribute option.</summary>
    internal sealed class AttributeOptionCreatedAtReader
    {
        internal static DateTime Invoke(AttributeOption option) => option.CreatedAt;
    }

    /// <summary>Sets the initial image of a picture box.</summary>
    internal sealed class PictureBoxInitialImageSetter
    {
        internal static void Invoke(PictureBox box, Image image) => box.InitialImage = image;
    }

    /// <summary>External id of a budget item.</summary>
    internal sealed class BudgetItem2ExternalIdReader
    {
        internal static string Invoke(BudgetItem2 item) => item.ExternalId;
    }

    /// <summary>Title of a root cause.</summary>
    internal sealed class RootCauseTitleReader
    {
        internal static string Invoke(RootCause cause) => cause.Title;
    }

    /// <summary>Title of a contract.</summary>
    internal sealed class ContractTitleReader
    {
        internal static string Invoke(Contract contract) => contract.Title;
    }

    /// <summary>New call site for a binder.</summary>
    internal sealed class ObjectCallSiteFactory
    {
        internal static CallSite<Func<CallSite, object, object>> Invoke(CallSiteBinder binder) => CallSite<Func<CallSite, object, object>>.Create(binder);
        internal static CallSite<Func<CallSite, object, object>> Call(CallSiteBinder binder) => CallSite<Func<CallSite, object, object>>.Create(binder);
    }
}
