namespace App
{
    /// <summary>Sets the lead time of a submittal record.</summary>
    internal sealed class SubmittalLeadTimeSetter
    {
        internal static void Invoke(Submittal2 record, long? value) => record.LeadTime = value;
    }

    /// <summary>Sets the custom identifier of a submittal record.</summary>
    internal sealed class SubmittalCustomIdentifierSetter
    {
        internal static void Invoke(Submittal2 record, string value) => record.CustomIdentifier = value;
    }

    /// <summary>Sets the type of a submittal record.</summary>
    internal sealed class SubmittalTypeSetter
    {
        internal static void Invoke(Submittal2 record, string value) => record.Type = value;
    }

    /// <summary>Sets the response comment of a submittal record.</summary>
    internal sealed class ResponseCommentSetter
    {
        internal static void Invoke(Submittal2 record, string value) => record.ResponseComment = value;
    }
}
