using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
namespace App
{
    /// <summary>Assignee type of an issue (sent together with the assignee).</summary>
    internal sealed class Issue2AssignedToTypeReader
    {
        internal static string Invoke(Issue2 issue) => issue.AssignedToType;
    }

    /// <summary>Size of a control.</summary>
    internal sealed class ControlSizeReader
    {
        internal static Size Call(Control control) => control.Size;
    }

    /// <summary>Drawing area id of a drawings request.</summary>
    internal sealed class GetDrawingsInputDrawingAreaIdReader
    {
        internal static long Invoke(ProcoreBridge.GetDrawingsInput input) => input.DrawingAreaId;
    }

    /// <summary>Whether a Procore configuration merges attachments.</summary>
    internal sealed class ProcoreConfigMergeAttachmentsReader
    {
        internal static bool Invoke(ProcoreConfig config) => config.MergeAttachments;
    }

    /// <summary>Text of a value.</summary>
    internal sealed class ServiceHolder077
    {
        internal static string Invoke(object value) => value.ToString();
        internal static string Call(object value) => value.ToString();
        internal static string Get(object value) => value.ToString();
        internal static string Run(object value) => value.ToString();
        internal static string Apply(object value) => value.ToString();
        internal static string ToText(object value) => value.ToString();
        internal static string Render(object value) => value.ToString();
        internal static string Describe(object value) => value.ToString();
    }

    /// <summary>Updated date of an issue.</summary>
    internal sealed class Issue2UpdatedAtReader
    {
        internal static string Invoke(Issue2 issue) => issue.UpdatedAt;
    }

    /// <summary>Permitted workflow actions of an access profile (empty when there is none).</summary>
    internal sealed class AccessProfilePermittedActionsReader
    {
        internal static List<WorkflowAction> Invoke(AccessProfile profile) => profile?.PermittedActions ?? new List<WorkflowAction>();
    }

    /// <summary>User name of S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsUsernameReader
    {
        internal static string Invoke(AWSS3ConnectionSettings settings) => settings.Username;
    }

    /// <summary>Number of elements in a set.</summary>
    internal sealed class HashSetCounter
    {
        internal static int Invoke<T>(HashSet<T> set) => set.Count;
    }

    /// <summary>Access token of a token record.</summary>
    internal sealed class TokenRecordAccessTokenReader
    {
        internal static string Read(TokenRecord record) => record.AccessToken;
    }

    /// <summary>Index of a substring.</summary>
    internal sealed class TextIndexFinder
    {
        internal static int Invoke(string text, string value, System.StringComparison comparison) => text.IndexOf(value, comparison);
        internal static int Call(string text, string value, System.StringComparison comparison) => text.IndexOf(value, comparison);
        internal static int Get(string text, string value, System.StringComparison comparison) => text.IndexOf(value, comparison);
    }

    /// <summary>Downloads a url to a file.</summary>
    internal sealed class WebFileDownloader
    {
        internal static void Invoke(WebClient client, string address, string fileName) => client.DownloadFile(address, fileName);
        internal static void Execute(WebClient client, string address, string fileName) => client.DownloadFile(address, fileName);
    }
}
