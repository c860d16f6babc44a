/*
 * Groups the submittal, RFI and attachment enums as nested types. Members with EnumMember values
 * map to spaced lowercase text only under a string enum converter or a data-contract serializer;
 * otherwise they serialize as integers.
 */
using System;

namespace App
{
    public sealed class ProcoreEnums
    {
        public enum ProcoreAttachmentType
        {
            Question,
            Answer
        }

        public enum ProcoreSubmittalFolderType
        {
            Submittals,
            Attachments
        }

        public enum ProcoreRFIStatuses
        {
            /// <summary>
            /// Member names are already lowercase, so ToString yields the lowercase text without
            /// any attributes.
            /// </summary>
            open,
            closed,
            draft
        }

        public enum ProcoreSubmittalResponseConsidered
        {
            [System.Runtime.Serialization.EnumMember(Value = "approved")]
            Approved,
            [System.Runtime.Serialization.EnumMember(Value = "approved as noted")]
            ApprovedAsNoted,
            [System.Runtime.Serialization.EnumMember(Value = "for record only")]
            ForRecordOnly,
            [System.Runtime.Serialization.EnumMember(Value = "forwarded for review")]
            ForwardedForReview,
            [System.Runtime.Serialization.EnumMember(Value = "pending")]
            Pending,
            [System.Runtime.Serialization.EnumMember(Value = "rejected")]
            Rejected,
            [System.Runtime.Serialization.EnumMember(Value = "revise and resubmit")]
            ReviseAndResubmit,
            [System.Runtime.Serialization.EnumMember(Value = "submitted")]
            Submitted,
            [System.Runtime.Serialization.EnumMember(Value = "void")]
            Void,
            [System.Runtime.Serialization.EnumMember(Value = "no exceptions taken")]
            NoExceptionsTaken,
            /// <summary>
            /// Other has no EnumMember value, so a string converter writes its name as-is.
            /// </summary>
            Other
        }

        /// <summary>
        /// Ordinals differ from ProcoreSubmittalResponseConsidered: NoExceptionsTaken is 2 here but
        /// 9 there, so converting between them must go by name, not an integer cast.
        /// </summary>
        public enum ProcoreSubmittalResponseApprovedAndRejectedFilterStatus
        {
            Approved,
            ApprovedAsNoted,
            NoExceptionsTaken,
            ForRecordOnly,
            Rejected,
            ReviseAndResubmit

        }

        /// <summary>
        /// These four members match the first four of the approved-and-rejected enum in both name
        /// and ordinal (0 to 3).
        /// </summary>
        public enum ProcoreSubmittalResponseApprovedFilterStatus
        {
            Approved,
            ApprovedAsNoted,
            NoExceptionsTaken,
            ForRecordOnly
        }
    }
}
