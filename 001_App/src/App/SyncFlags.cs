using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Serialization;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Sets the state or province of a project migration record.</summary>
    internal sealed class ProjectMigrationDataStateOrProvinceSetter
    {
        internal static void Invoke(ProcoreBridge.ProjectMigrationData project, string value) => project.StateOrProvince = value;
    }

    /// <summary>Company id of a submittal statuses request.</summary>
    internal sealed class GetSubmittalStatusesInputCompanyIdReader
    {
        internal static long Invoke(ProcoreBridge.GetSubmittalStatusesInput input) => input.CompanyId;
    }

    /// <summary>Name of a custom attribute.</summary>
    internal sealed class CustomAttribute3NameReader
    {
        internal static string Invoke(CustomAttribute3 attribute) => attribute.Name;
        internal static string GetName(CustomAttribute3 attribute) => Invoke(attribute);
    }

    /// <summary>Priority of an RFI.</summary>
    internal sealed class Issue5PriorityReader
    {
        internal static string Invoke(Issue5 issue) => issue.Priority;
        internal static string Get(Issue5 issue) => Invoke(issue);
    }

    /// <summary>Child folders of an RFI folder.</summary>
    internal sealed class ConflictPolicyChildFoldersReader
    {
        internal static List<ConflictPolicy> Call(ConflictPolicy folder) => folder.ChildFolders;
        internal static List<ConflictPolicy> Access(ConflictPolicy folder) => Call(folder);
    }

    /// <summary>API client of a ProjectSight client.</summary>
    internal sealed class ProjectSightClientApiClientReader
    {
        internal static ApiResponseHandler Call(ProjectSightClient client) => client.ApiClient;
    }

    /// <summary>Sets the access token of an OAuth token.</summary>
    internal sealed class OAuthToken3AccessTokenSetter
    {
        internal static void Invoke(OAuthToken3 token, string value) => token.AccessToken = value;
    }

    /// <summary>New camel-case naming strategy.</summary>
    internal sealed class CamelCaseNamingStrategyFactory
    {
        internal static NamingStrategy Create() => new CamelCaseNamingStrategy();
    }

    /// <summary>Sets the tab index of a control.</summary>
    internal sealed class ControlTabIndexSetter
    {
        internal static void Invoke(Control control, int value) => control.TabIndex = value;
    }

    /// <summary>Logger of an attachment handler.</summary>
    internal sealed class AttachmentHandlerLogReader
    {
        internal static Logger Invoke(AttachmentHandlerBase handler) => handler.Log;
        internal static Logger Call(AttachmentHandlerBase handler) => Invoke(handler);
        internal static Logger Get(AttachmentHandlerBase handler) => Invoke(handler);
        internal static Logger GetLogger(AttachmentHandlerBase handler) => Invoke(handler);
        internal static Logger Resolve(AttachmentHandlerBase handler) => Invoke(handler);
    }

    /// <summary>Sets the cursor of a control.</summary>
    internal sealed class ControlCursorSetter
    {
        internal static void Invoke(Control control, Cursor cursor) => control.Cursor = cursor;
    }

    /// <summary>File url of a signed url set.</summary>
    internal sealed class SignedUrlSetFileUrlReader
    {
        internal static string Execute(SignedUrlSet urls) => urls.FileUrl;
    }

    /// <summary>Id of a submittal record.</summary>
    internal sealed class Submittal2IdReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Id;
        internal static string Call(Submittal2 submittal) => Invoke(submittal);
        internal static string Read(Submittal2 submittal) => Invoke(submittal);
        internal static string GetName(Submittal2 submittal) => Invoke(submittal);
        internal static string Access(Submittal2 submittal) => Invoke(submittal);
    }

    /// <summary>Whether a nullable value has a value.</summary>
    internal sealed class NullablePresenceChecker
    {
        internal static bool Call<T>(ref T? value) where T : struct => value.HasValue;
        internal static bool Invoke<T>(ref T? value) where T : struct => value.HasValue;
        internal static bool HasValue<T>(ref T? value) where T : struct => value.HasValue;
        internal static bool Run<T>(ref T? value) where T : struct => value.HasValue;
    }
}
