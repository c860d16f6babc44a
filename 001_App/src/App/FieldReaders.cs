using System;
namespace App
{
    /// <summary>Number-like text of an issue, submittal or budget item.</summary>
    internal sealed class FieldReader01
    {
        internal static string Invoke(Issue2 issue) => issue.DisplayId;
        internal static string Invoke(Submittal submittal) => submittal.Number;
        internal static string Invoke(BudgetItem2 item) => item.ParentId;
    }

    /// <summary>Type id of an issue, description of a submittal, external system of a budget item.</summary>
    internal sealed class FieldReader02
    {
        internal static string Invoke(Issue2 issue) => issue.IssueTypeId;
        internal static string Invoke(Submittal submittal) => submittal.Description;
        internal static string Invoke(BudgetItem2 item) => item.ExternalSystem;
    }

    /// <summary>Subtype id of an issue, revision of a submittal.</summary>
    internal sealed class FieldReader03
    {
        internal static string Invoke(Issue2 issue) => issue.IssueSubtypeId;
        internal static string Invoke(Submittal submittal) => submittal.Revision;
    }

    /// <summary>Location description of an issue, comment of an approver.</summary>
    internal sealed class FieldReader04
    {
        internal static string Invoke(Issue2 issue) => issue.LocationDescription;
        internal static string Invoke(Approver2 approver) => approver.Comment;
    }

    /// <summary>Due date of an issue, returned date of an approver.</summary>
    internal sealed class FieldReader05
    {
        internal static string Invoke(Issue2 issue) => issue.DueDate;
        internal static DateTime Invoke(Approver2 approver) => approver.ReturnedDate;
    }

    /// <summary>Owner of an issue, type of a submittal.</summary>
    internal sealed class FieldReader06
    {
        internal static string Invoke(Issue2 issue) => issue.Owner;
        internal static SubmittalType2 Call(Submittal submittal) => submittal.Type;
    }

    /// <summary>Name of an assignee.</summary>
    internal sealed class AssigneeNameReader
    {
        internal static string Call(Assignee2 assignee) => assignee.Name;
    }

    /// <summary>Manager of a submittal.</summary>
    internal sealed class SubmittalManagerUserReader
    {
        internal static UserSummary Call(Submittal submittal) => submittal.SubmittalManager;
    }

}
