namespace App
{
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Updated-after date of the handler's RFI filter.</summary>
        internal sealed class CutoffDateHolder
        {
            internal static System.DateTime? Invoke(AttachmentHandlerBase handler) => handler.RfiFilterUpdatedAfter;
        }

        /// <summary>Updated-after date of the handler's RFI filter.</summary>
        internal sealed class CutoffDateReader
        {
            internal static System.DateTime? Invoke(AttachmentHandlerBase handler) => handler.RfiFilterUpdatedAfter;
        }

        /// <summary>Current file record of the handler.</summary>
        internal sealed class FileRecordAccessor
        {
            internal static FileRecord Invoke(AttachmentHandlerBase handler) => handler.versionSetConfig;
        }

        /// <summary>Statuses of the handler's RFI filter.</summary>
        internal sealed class FilterSegmentHolder
        {
            internal static System.Collections.Generic.List<string> Invoke(AttachmentHandlerBase handler) => handler.RfiFilterStatuses;
        }

        /// <summary>Assignees of the handler's RFI filter.</summary>
        internal sealed class FilterRangeHolder
        {
            internal static System.Collections.Generic.List<string> Invoke(AttachmentHandlerBase handler) => handler.RfiFilterAssignees;
        }

        /// <summary>Responses-only flag of the handler's RFI filter.</summary>
        internal sealed class FilterScopeHolder
        {
            internal static bool Invoke(AttachmentHandlerBase handler) => handler.RfiFilterResponsesOnly;
        }
    }

    internal sealed partial class ArtifactResolver
    {
        /// <summary>Whether only approved submittals are loaded.</summary>
        internal sealed class ClientAccessor
        {
            internal static bool Run(ArtifactResolver resolver) => resolver.ApprovedSubmittalsOnly;
        }

        /// <summary>Sets whether only approved submittals are loaded.</summary>
        internal sealed class FeatureFlags2
        {
            internal static void Run(ArtifactResolver resolver, bool value) => resolver.ApprovedSubmittalsOnly = value;
        }
    }
}
