/*
 * Orders strings so digit runs compare by numeric value. Each string is split into runs of digits
 * and non-digits, the runs are compared pair by pair, and the first difference decides. One lazily
 * created comparer is shared through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public sealed class NaturalSortComparer : IComparer<string>
    {
        private static readonly Lazy<NaturalSortComparer> _instance =
            new Lazy<NaturalSortComparer>(() => new NaturalSortComparer());

        public static NaturalSortComparer Instance => _instance.Value;

        private static readonly Regex _splitter = new Regex(@"(\d+|\D+)", RegexOptions.Compiled);

        public NaturalSortComparer() { }

        public int Compare(string x, string y)
        {
            // Null sorts before any string, and two nulls are equal.
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            var xParts = _splitter.Matches(x);
            var yParts = _splitter.Matches(y);
            int len = Math.Min(xParts.Count, yParts.Count);

            for (int i = 0; i < len; i++)
            {
                string xi = xParts[i].Value;
                string yi = yParts[i].Value;
                int cmp = CompareParts(xi, yi);

                if (cmp != 0) return cmp;
            }

            // When all shared runs match, fewer runs sorts first: "a1" comes before "a1b", and ""
            // before "a".
            return xParts.Count.CompareTo(yParts.Count);
        }

        private static int CompareParts(string a, string b)
        {
            // A digit run too large for long fails to parse and is compared as text.
            bool isNumA = long.TryParse(a, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out var numA);
            bool isNumB = long.TryParse(b, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out var numB);

            // Example: "file2" and "file10" split into "file","2" and "file","10"; the "file" runs
            // are equal, then 2 < 10 gives -1.
            if (isNumA && isNumB)
                return numA.CompareTo(numB);

            // simple string comparison if unmatched
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
