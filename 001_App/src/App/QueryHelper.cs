using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo;
using RalnoTo.QueryListService;
using Items = Talnelia.Viewpoint.Items;

namespace App
{
    /// <summary>
    /// Columns of a query-list row, by the field name the service gives them.
    /// </summary>
    internal enum QueryColumn
    {
        Id,
        ParentId,
        Type,
        Label,
        Hidden
    }

    /// <summary>
    /// What a query-list request asks for below its context: the direct children, or every item
    /// below it.
    /// </summary>
    internal enum QueryKind
    {
        Children,
        Detail
    }

    /// <summary>
    /// Runs query-list calls and reads their rows.
    /// </summary>
    internal static class QueryHelper
    {
        private static readonly Dictionary<QueryColumn, string> FieldNames = new Dictionary<QueryColumn, string>
        {
            { QueryColumn.Id, "ID" },
            { QueryColumn.ParentId, "ParentID" },
            { QueryColumn.Type, "Type" },
            { QueryColumn.Label, "Name" },
            { QueryColumn.Hidden, "Hidden" }
        };

        /// <summary>
        /// The rows of the call's reply; a failed call throws with the description and the
        /// service's message.
        /// </summary>
        internal static IEnumerable<QueryListResponseRowInfo> ExecuteQuery(Func<SdkResult> query, string description)
        {
            SdkResult result = query();
            if (!result.Success)
            {
                throw new InvalidOperationException(description + ": " + result.Message);
            }
            return (result.ResultObject as QueryListResponseInfo)?.Rows ?? Enumerable.Empty<QueryListResponseRowInfo>();
        }

        /// <summary>
        /// The column's value in the row, matched by field name ignoring case; null when the row
        /// has no such field.
        /// </summary>
        internal static string GetColumnValue(QueryListResponseRowInfo row, QueryColumn column)
        {
            return row.Fields?.FirstOrDefault(field => string.Equals(field.Name, FieldNames[column], StringComparison.OrdinalIgnoreCase))?.Value;
        }

        /// <summary>
        /// The search string of a request for the kind: a folder's detail asks for its documents.
        /// </summary>
        internal static string SearchString(QueryKind kind) => kind == QueryKind.Detail ? "(Type,Equals,DOCUMENT)" : string.Empty;
    }

    /// <summary>
    /// One query-list row read through its columns.
    /// </summary>
    internal sealed class QueryRow
    {
        private readonly QueryListResponseRowInfo row;

        public QueryRow(QueryListResponseRowInfo row)
        {
            this.row = row;
        }

        public Guid Guid => Guid.Parse(QueryHelper.GetColumnValue(row, QueryColumn.Id));

        public string Name => QueryHelper.GetColumnValue(row, QueryColumn.Label);

        /// <summary>
        /// The service's DOCUMENTFOLDER reads as DocumentContainer; a type with no item kind reads
        /// as Unknown.
        /// </summary>
        public Items.ItemType ItemType
        {
            get
            {
                string type = QueryHelper.GetColumnValue(row, QueryColumn.Type) ?? string.Empty;
                if (string.Equals(type, "DOCUMENTFOLDER", StringComparison.OrdinalIgnoreCase))
                {
                    return Items.ItemType.DocumentContainer;
                }
                return Enum.TryParse(type, true, out Items.ItemType itemType) ? itemType : Items.ItemType.Unknown;
            }
        }

        /// <summary>
        /// True only when the row says so; a row without the column is not hidden.
        /// </summary>
        public bool IsHidden => string.Equals(QueryHelper.GetColumnValue(row, QueryColumn.Hidden), "true", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Rows of the item kind; a project's folders are its document containers.
        /// </summary>
        public static Predicate<QueryRow> OfType(Items.ItemType type)
        {
            Items.ItemType wanted = type == Items.ItemType.ProjectFolder ? Items.ItemType.DocumentContainer : type;
            return row => row.ItemType == wanted;
        }
    }
}
