using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace App
{
    internal static class TextHelpers
    {

        /// <summary>
        /// Returns a new string in which all occurrences of a specified string in the current instance are replaced with another specified string, ignoring case.
        /// </summary>
        /// <param name="source">The string performing a replace method.</param>
        /// <param name="find">The string to be replaced.</param>
        /// <param name="replace">The string replace all occurrences of <paramref name="find"/></param>
        /// <returns>
        /// A string that is equivalent to the current string except that all instances of <paramref name="find"/> are replaced with <paramref name="replace"/>.
        /// If, <paramref name="find"/> is not found in the current instance, the method returns the current instance unchanged.
        /// </returns>
        internal static string ReplaceAll(this string source, string find, string replace)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // A blank or whitespace-only source is returned as is, before find is validated, so a
            // null find with a blank source does not throw.
            if (source.Trim().Length == 0)
                return source;
            if (find == null)
                throw new ArgumentNullException("find");
            // Whitespace-only find values are rejected as well as empty ones.
            if (find.Trim().Length == 0)
                throw new ArgumentException("find");

            var sb = new StringBuilder(source.Length);
            // A null or empty replace simply deletes every match.
            bool replaceIsBlank = IsBlank(replace);

            int startKeyword = 0;
            int indexOf;

            while ((indexOf = source.IndexOf(find, startKeyword, StringComparison.OrdinalIgnoreCase)) != -1)
            {
                int outputLength = indexOf - startKeyword;
                if (outputLength != 0)
                {
                    sb.Append(source, startKeyword, outputLength);
                }
                if (!replaceIsBlank)
                {
                    sb.Append(replace);
                }

                // Searching resumes after the match, so matches never overlap: "aaa" with find
                // "aa" yields one replacement.
                startKeyword = indexOf + find.Length;
                // Returns early when the match ends the string, so no empty tail is appended.
                if (startKeyword == source.Length)
                {
                    return sb.ToString();
                }
            }

            //
            // Finish appending the last part of the string since the loop above exits right after the last occurrence of keyword.
            sb.Append(source, startKeyword, source.Length - startKeyword);

            return sb.ToString();
        }

        public static bool IsNullReference<T>(T value)
        {
            return ReferenceEquals(null, value);
        }

        public static bool IsBlank(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns the human-readable file size, e.g. "4.2 KB" or "1.4 GB"
        /// </summary>
        public static string FormatValue<T>(T size)
        {
            return FormatValue<T>(size, CultureInfo.CurrentCulture);
        }

        public static string FormatValue<T>(T size, CultureInfo culture)
        {
            string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            int mag = 0;
            // Accepts any IConvertible numeric type; the invariant culture governs only the
            // conversion, not the output.
            double adjustedSize = Convert.ToDouble(size, CultureInfo.InvariantCulture);

            // Negative sizes are shown as "0 bytes".
            if (adjustedSize < 0)
            {
                adjustedSize = 0;
            }
            else
            {
                // The test is strictly greater, so exactly 1024 stays as "1,024 bytes", while 1536
                // becomes "1.5 KB" with the current culture's separators.
                while (adjustedSize > 1024)
                {
                    adjustedSize /= 1024;
                    mag += 1;
                }
            }

            // Whole bytes are shown with no decimals; larger units get one decimal place.
            return string.Format(culture, "{0} {1}", adjustedSize.ToString(mag == 0 ? "#,##0" : "n1", culture), SizeSuffixes[mag]);
        }

        public static int CombineHash<T1, T2>(T1 item1, T2 item2)
        {
            unchecked
            {
                // Nulls contribute 0, so (null, x) and (0-hash, x) collide; unchecked lets the
                // multiply wrap instead of throwing.
                return (491792021 * -78642557 + (item1 != null ? item1.GetHashCode() : 0)) * -78642557 + (item2 != null ? item2.GetHashCode() : 0);
            }
        }

        public static int CombineHash<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
        {
            // Mixes the third item with the same multiplier as the two-item form, so the result is
            // not equal to the four-item form with a null fourth item.
            int baseHash = CombineHash<T1, T2>(item1, item2) * -78642557;
            return baseHash + (item3 != null ? item3.GetHashCode() : 0);
        }

        public static int CombineHash<T1, T2, T3, T4>(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            // Hashes the two pair hashes, so the result depends on the grouping (1,2)(3,4).
            return CombineHash<int, int>(CombineHash<T1, T2>(item1, item2), CombineHash<T3, T4>(item3, item4));
        }
    }
}
