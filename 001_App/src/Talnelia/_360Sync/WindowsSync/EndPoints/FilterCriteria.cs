using System;

namespace Talnelia._360Sync.WindowsSync.EndPoints
{
    /// <summary>
    /// A condition of a mapping endpoint: the item field it tests (ItemIdentifier), compared by
    /// Operator with Value; on file mappings also an extension to include and the extension the
    /// file gets at the destination.
    /// </summary>
    public class FilterCriteria
    {
        public string ItemIdentifier { get; set; }
        public Operator Operator { get; set; }
        public string Value { get; set; }
        public string IncludeExtension { get; set; }
        public string ReplaceExtension { get; set; }

        /// <summary>
        /// Compares the item's value with Value as text, ignoring case.
        /// </summary>
        public bool IsMatch(string value)
        {
            int comparison = string.Compare(value, Value, StringComparison.OrdinalIgnoreCase);
            switch (Operator)
            {
                case Operator.GreaterThan:
                    return comparison > 0;
                case Operator.LessThan:
                    return comparison < 0;
                default:
                    return comparison == 0;
            }
        }
    }
}
