/*
 * A plain data record for one attribute option, with its active, approval and in-use flags and its
 * audit fields.
 */
using System;

namespace App
{
    public sealed class AttributeOption
    {
        public string Id { get; set; }
        public string Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsApproval { get; set; }
        public string CategoryId { get; set; }
        public bool IsInUse { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Nullable, unlike CreatedAt, so an update time may be absent.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
    }
}
