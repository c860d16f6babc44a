/*
 * Plain classes for sheet query results. With no JsonProperty attributes, Newtonsoft.Json matches
 * JSON keys to property names, ignoring case by default.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace App
{
    sealed class SheetQueryResult
    {
        public List<DocumentSheet> Results { get; set; }
    }
    public sealed class DocumentSheet
    {
        public string Id { get; set; }

        public int Page { get; set; }

        public string FileName { get; set; }

        public string Number { get; set; }

        public string Title { get; set; }

        public bool Deleted { get; set; }

        public List<string> Tags { get; set; }

        public int Rotation { get; set; }

        public string ProcessingState { get; set; }
    }
    /// <summary>
    /// Pairs a pagination block with one page of results, typed as User2 items.
    /// </summary>
    sealed class PagedSheetResults
    {
        public Pagination2 Pagination { get; set; }
        public List<User2> Results { get; set; }
    }


}
