/*
 * Holds an identifier and a list of SearchHit entries, each wrapping one FileRecord2. Hits is null
 * until assigned, so an unset result (null) differs from an empty one (an empty list).
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class SearchResults
    {
        private string _nrn;

        private List<SearchHit> _hits;
        public string Nrn
        {
            get
            {
                return _nrn;
            }
            set
            {
                _nrn = value;
            }
        }

        public List<SearchHit> Hits
        {
            get
            {
                return _hits;
            }
            set
            {
                _hits = value;
            }
        }
    }
}
