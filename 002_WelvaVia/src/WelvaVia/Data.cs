using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace WelvaVia
{
    /// <summary>
    /// Extension and query helpers for DataTable rows and for text placed inside SQL literals.
    /// </summary>
    static class Data
    {
        /// <summary>
        /// Keys are the column names, so every column appears once; DBNull values are kept as they
        /// are, not turned into null.
        /// </summary>
        public static Dictionary<string, object> ConvertDataRowToDictionary(this DataRow row)
        {
            return row.Table.Columns.Cast<DataColumn>().ToDictionary(x => x.ColumnName, x => row[x.ColumnName]);
        }
        
        /// <summary>
        /// Escapes a text to be compatible with a SQL Query LIKE statment
        /// Replace these characters: *, %, [, ]
        /// By surrounding them with brackets.
        /// Replace these characters: '
        /// By doubling them.
        /// </summary>
        /// <param name="text">The text to escape.</param>
        /// <param name="addOutsideQuotes">If true then the text will be surrounded by single quotes with wildcard character % on each side of the string.</param>
        /// <returns>The escaped text.</returns>
        public static string EscapeLikeValue(string text, bool addOutsideQuotes = true)
        {
            // Escapes each character on its own, so a pattern cannot be closed early by a quote,
            // and the wildcards in the input match only themselves.
            var builder = new StringBuilder();

            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];

                if (c == '*' || c == '%' || c == '[' || c == ']') { builder.Append('[').Append(c).Append(']'); }
                else if (c == '\'') { builder.Append("''"); }
                else { builder.Append(c); }
            }

            // Example: "a'b%" becomes "'%a''b[%]%'" with quotes, and "a''b[%]" without them.
            return $"{(addOutsideQuotes ? "'%" : "")}{builder.ToString()}{(addOutsideQuotes ? "%'" : "")}";
        }


        /// <summary>
        /// These forward to SqlServerClient and keep a single entry point for callers in Util.
        /// </summary>
        public static string SanitizeString(string text, bool addOutsideQuotes = true) { return SqlServerClient.SanitizeString(text, addOutsideQuotes); }
        public static string SanitizeObject(string objectName, bool addOutsideChars = true) { return SqlServerClient.SanitizeObject(objectName, addOutsideChars); }
    }
}
