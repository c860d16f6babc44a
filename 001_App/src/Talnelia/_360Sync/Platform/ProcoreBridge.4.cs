/*
 * Builds the drawing set and drawing area listings for a project, each paired with a count of the
 * distinct revisions it holds, plus a call that creates a drawing set. Each closure first lists
 * records through the client, then walks every revision in the project and groups revision ids by
 * their parent set or area. A small lookup class keeps that grouping and turns each record into a
 * summary. The summaries come from a lazy Select, so they are built only when the caller
 * enumerates them, after the grouping is already complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class ProcoreBridge
    {
        private sealed partial class GetDrawingSetsClosure
        {
            internal object BuildDrawingSetsResult(ApiClient2 client)
            {
                // The company lookup and the First call below sit outside the try, so if no
                // company matches the input's CompanyId, First throws to the caller instead of
                // producing a failure result.
                List<AppGroup> groups = this.Bridge.GetCompanies(client, FilterFactory.Invoke(ProcoreInputBaseSettingsReader.Invoke(this.Input)), true);
                Func<AppGroup, bool> predicate = this.PredicateCache;
                // The delegate is created once and kept in PredicateCache, so later calls on the
                // same closure reuse it.
                if (predicate == null)
                {
                    predicate = (this.PredicateCache = new Func<AppGroup, bool>(this.MatchesProjectId));
                }
                client.CurrentCompany = groups.First(predicate);
                try
                {
                    DrawingSetSummaryContext context = new DrawingSetSummaryContext();
                    List<long?> areaIds;
                    if (!string.IsNullOrEmpty(this.Input.DrawingAreaId))
                    {
                        // A comma-separated list is parsed entry by entry, and entries the filter
                        // rejects are dropped; if every entry is dropped, areaIds is empty, no
                        // requests are made and the result is a success with no sets.
                        areaIds = this.Input.DrawingAreaId.Split(new char[] { ',' })
                            .Select<string, long?>(DelegateCache.Instance.ParseNullableId)
                            .Where<long?>(DelegateCache.Instance.HasNullableIdValue)
                            .ToList();
                    }
                    else
                    {
                        // With no area given, one pass runs with a null area, so both loops below
                        // still make exactly one request.
                        areaIds = new List<long?>();
                        areaIds.Add(null);
                    }
                    Dictionary<long, DrawingSet> sets = new Dictionary<long, DrawingSet>();
                    foreach (long? areaId in areaIds)
                    {
                        RemoteClient remote = client.Contacts;
                        long projectId = this.Input.ProjectId;
                        bool? includeDeleted = this.Input.ExcludeEmptySets;
                        foreach (DrawingSet set in remote.GetPages(projectId, includeDeleted.GetValueOrDefault(), areaId))
                        {
                            // Keyed by id, so a set returned for two listed areas is kept once.
                            sets[set.id] = set;
                        }
                    }
                    // Revisions are grouped into sets of ids, so a revision returned under two
                    // listed areas is counted once.
                    context.SetsByKey = new Dictionary<long, HashSet<long>>();
                    // If listing revisions throws, the sets gathered above are still returned,
                    // with counts taken from whatever grouping was finished before the throw.
                    try
                    {
                        foreach (long? areaId in areaIds)
                        {
                            RemoteClient remote = client.Contacts;
                            long projectId = this.Input.ProjectId;
                            foreach (DrawingRevision revision in remote.ListPages(projectId, areaId, null, null, null, null, false))
                            {
                                long? setId;
                                if (revision == null)
                                {
                                    setId = null;
                                }
                                else
                                {
                                    DrawingSet drawingSet = revision.drawing_set;
                                    setId = drawingSet == null ? (long?)null : drawingSet.id;
                                }
                                // A missing revision or one with no drawing set gets 0 here and is
                                // skipped by the check below.
                                long drawingSetId = setId.GetValueOrDefault();
                                long revisionId = revision == null ? 0L : revision.id;
                                // Example: revision 7 in set 3 gives SetsByKey[3] = {7}; if
                                // revision 7 comes back again under another area, the set still
                                // holds one id, so set 3 counts 1.
                                if (drawingSetId > 0L && revisionId > 0L)
                                {
                                    HashSet<long> revisionIds;
                                    if (!context.SetsByKey.TryGetValue(drawingSetId, out revisionIds))
                                    {
                                        revisionIds = new HashSet<long>();
                                        context.SetsByKey.Add(drawingSetId, revisionIds);
                                    }
                                    revisionIds.Add(revisionId);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The Select is lazy and keeps a reference to context, so ToDrawingSetSummary
                    // runs during the caller's enumeration and reads the finished SetsByKey.
                    return new Result<bool, IEnumerable<ItemSummary<long, string, DateTime?, int>>>(true, sets.Values.Select(new Func<DrawingSet, ItemSummary<long, string, DateTime?, int>>(context.ToDrawingSetSummary)));
                }
                catch (Exception ex)
                {
                    // The failure result is a different type from the success result, which is why
                    // the method returns object.
                    return new OperationResult4<bool, string>(false, ex.Message);
                }
            }

            internal bool MatchesProjectId(AppGroup group)
            {
                return group.id == this.Input.CompanyId;
            }
        }

        /// <summary>
        /// Holds the set id to revision ids map built in BuildDrawingSetsResult; SetsByKey must be
        /// assigned before any summary is made.
        /// </summary>
        private sealed class DrawingSetSummaryContext
        {
            public Dictionary<long, HashSet<long>> SetsByKey;

            internal ItemSummary<long, string, DateTime?, int> ToDrawingSetSummary(DrawingSet set)
            {
                long id = set.id;
                string name = set.name;
                DateTime? date = set.created_at;
                HashSet<long> revisionIds;
                int count;
                // A set with no grouped revisions, such as one whose revisions failed to list,
                // reports a count of 0 rather than failing.
                if (!this.SetsByKey.TryGetValue(set.id, out revisionIds))
                {
                    count = 0;
                }
                else
                {
                    count = revisionIds.Count;
                }
                return new ItemSummary<long, string, DateTime?, int>(id, name, date, count);
            }
        }

        private sealed class DrawingAreasClosure
        {
            public ProcoreBridge.GetDrawingAreasInput Input;

            /// <summary>
            /// success turns true only once the area list loads; if that call throws, the result
            /// carries false, an empty sequence and the exception message.
            /// </summary>
            internal object BuildDrawingAreasResult(ApiClient2 client)
            {
                DrawingAreaLookup lookup = new DrawingAreaLookup();
                List<DrawingArea> list = new List<DrawingArea>();
                bool success = false;
                string errorMessage = string.Empty;
                lookup.SetsByArea = new Dictionary<long, HashSet<long>>();
                try
                {
                    list = client.Contacts.ListRecords(this.Input.ProjectId);
                    success = true;
                    // A throw while listing revisions leaves success true and the areas intact,
                    // with counts taken only from the revisions grouped so far.
                    try
                    {
                        RemoteClient remote = client.Contacts;
                        long projectId = this.Input.ProjectId;
                        // The null area argument lists revisions once for the whole project, and
                        // each revision is then grouped by its own drawing area.
                        foreach (DrawingRevision revision in remote.ListPages(projectId, null, null, null, null, null, false))
                        {
                            long? areaId;
                            if (revision == null)
                            {
                                areaId = null;
                            }
                            else
                            {
                                DrawingArea drawingArea = revision.drawing_area;
                                areaId = drawingArea == null ? (long?)null : drawingArea.id;
                            }
                            long id = areaId.GetValueOrDefault();
                            long revisionId = revision == null ? 0L : revision.id;
                            // Revisions with no area or a non-positive id are skipped, so each
                            // counted entry has a real area and revision id.
                            if (id > 0L && revisionId > 0L)
                            {
                                HashSet<long> hashSet;
                                if (!lookup.SetsByArea.TryGetValue(id, out hashSet))
                                {
                                    hashSet = new HashSet<long>();
                                    lookup.SetsByArea.Add(id, hashSet);
                                }
                                hashSet.Add(revisionId);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                }
                // The project id is returned alongside the summaries, and the lazy Select reads
                // lookup.SetsByArea only when the caller enumerates it.
                return new OperationResult2<bool, IEnumerable<CountedItem<long, string, int>>, long, string>(success, list.Select(new Func<DrawingArea, CountedItem<long, string, int>>(lookup.ToDrawingAreaSummary)), this.Input.ProjectId, errorMessage);
            }
        }

        /// <summary>
        /// Maps area ids to the distinct revision ids seen in them, giving the count for each area
        /// summary.
        /// </summary>
        private sealed class DrawingAreaLookup
        {
            public Dictionary<long, HashSet<long>> SetsByArea;

            internal CountedItem<long, string, int> ToDrawingAreaSummary(DrawingArea area)
            {
                HashSet<long> item;
                // An area absent from the map gets a count of 0.
                return new CountedItem<long, string, int>(area.id, area.name, this.SetsByArea.TryGetValue(area.id, out item) ? item.Count : 0);
            }
        }

        private sealed class CreateDrawingSetClosure
        {
            public ProcoreBridge Bridge;

            public ProcoreBridge.CreateDrawingSetInput Input;

            public Func<AppGroup, bool> PredicateCache;

            /// <summary>
            /// Selects the company the same way the listing closures do, then passes the project
            /// id, name and date to FindPage and wraps the returned set; there is no try, so any
            /// exception reaches the caller.
            /// </summary>
            internal object ExecuteCreateDrawingSet(ApiClient2 client)
            {
                List<AppGroup> source = this.Bridge.GetCompanies(client, FilterFactory.Invoke(ProcoreInputBaseSettingsReader.Invoke(this.Input)), true);
                Func<AppGroup, bool> predicate;
                if ((predicate = this.PredicateCache) == null)
                {
                    predicate = (this.PredicateCache = new Func<AppGroup, bool>(this.MatchesProjectIdForCreate));
                }
                client.CurrentCompany = source.First(predicate);
                return new DrawingSetContainer<DrawingSet>(client.Contacts.FindPage(this.Input.ProjectId, this.Input.Name, this.Input.Date));
            }

            /// <summary>
            /// Matches a company by the input's CompanyId and is cached in PredicateCache after its
            /// first use.
            /// </summary>
            internal bool MatchesProjectIdForCreate(AppGroup group)
            {
                return group.id == this.Input.CompanyId;
            }
        }

        private sealed class CreateDrawingAreaClosure
        {
            public ProcoreBridge.CreateDrawingAreaInput Input;
        }

        private sealed partial class GetRfisContext
        {
            public ProcoreBridge.GetRFIsInput Input;
        }
    }
}
