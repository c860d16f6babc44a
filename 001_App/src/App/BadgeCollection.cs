using System;

namespace App
{
    /// <summary>
    /// The collection a version set belongs to.
    /// </summary>
    public sealed class BadgeCollection
    {
        public Guid Id { get; set; }
    }
}
