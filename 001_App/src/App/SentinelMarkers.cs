using System.Collections.Generic;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync;
namespace App
{
    /// <summary>Current project of a Procore API client.</summary>
    internal sealed class ApiClient2CurrentProjectReader
    {
        internal static Project2 Invoke(ApiClient2 client) => client.CurrentProject;
    }

    /// <summary>Assignee of an RFI.</summary>
    internal sealed class Issue5AssignedToReader
    {
        internal static string Invoke(Issue5 issue) => issue.AssignedTo;
        internal static string Get(Issue5 issue) => Invoke(issue);
    }

    /// <summary>City of a project.</summary>
    internal sealed class Project2CityReader
    {
        internal static string Invoke(Project2 project) => project.city;
    }

    /// <summary>Sets the team flag of a connection upsert input.</summary>
    internal sealed class UpsertConnectionInputIsTeamSetter
    {
        internal static void Invoke(ForgeBridge.UpsertConnectionInput input, bool value) => input.IsTeam = value;
    }

    /// <summary>Actual completion date of a payment application.</summary>
    internal sealed class PaymentApplicationActualCompletionDateReader
    {
        internal static string Invoke(PaymentApplication payment) => payment.ActualCompletionDate;
    }

    /// <summary>Sets the raw JSON of an issue response.</summary>
    internal sealed class IssueResponseRawJsonResponseSetter
    {
        internal static void Invoke(IssueResponse response, string json) => response.RawJsonResponse = json;
    }

    /// <summary>Name of a folder item.</summary>
    internal sealed class FolderItemNameReader
    {
        internal static string Invoke(FolderItem item) => item.name;
        internal static string Call(FolderItem item) => Invoke(item);
        internal static string GetName(FolderItem item) => Invoke(item);
    }

    /// <summary>Name of a file sync log entry.</summary>
    internal sealed class FileSyncFileLogNameReader
    {
        internal static string Invoke(FileSyncFileLog log) => log.Name;
    }

    /// <summary>Title of a field definition.</summary>
    internal sealed class FieldDefinitionTitleReader
    {
        internal static string Invoke(FieldDefinition field) => field.Title;
        internal static string Get(FieldDefinition field) => Invoke(field);
    }

    /// <summary>Values of a dictionary.</summary>
    internal sealed class DictionaryValuesReader
    {
        internal static Dictionary<TKey, TValue>.ValueCollection Invoke<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Values;
    }

    /// <summary>Sets the path of a folder item.</summary>
    internal sealed class FolderItemNameWithPathSetter
    {
        internal static void Invoke(FolderItem item, string path) => item.name_with_path = path;
    }

    /// <summary>Sets the tracked flag of a folder request.</summary>
    internal sealed class FolderRequestIsTrackedSetter
    {
        internal static void Set(FolderRequest request, bool value) => request.is_tracked = value;
    }
}
