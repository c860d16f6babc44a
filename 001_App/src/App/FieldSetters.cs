namespace App
{
    /// <summary>Sets the title of a submittal record.</summary>
    internal sealed class FieldSetter01
    {
        internal static void Invoke(Submittal2 record, string value) => record.Title = value;
    }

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

    /// <summary>Sets the identifier of a submittal record.</summary>
    internal sealed class FieldSetter04
    {
        internal static void Invoke(Submittal2 record, string value) => record.Identifier = value;
    }

    /// <summary>Sets the spec identifier of a submittal record.</summary>
    internal sealed class SpecIdentifierSetter
    {
        internal static void Invoke(Submittal2 record, string value) => record.SpecIdentifier = value;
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
