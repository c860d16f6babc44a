using System;
using RalnoTo;
using RalnoTo.QueryListService;

namespace App
{
    /// <summary>Sets the token an adapter's queries run with.</summary>
    internal sealed class SingletonHolder0577
    {
        internal static void Invoke(QueryListAdapter adapter, string token) => adapter.Token = token;
    }

    /// <summary>A new query-list request.</summary>
    internal sealed class SingletonHolder0259
    {
        internal static QueryListRequestInfo Invoke() => new QueryListRequestInfo();
    }

    /// <summary>Sets what a request asks for.</summary>
    internal sealed class SingletonHolder0162
    {
        internal static void Apply(QueryListRequestInfo request, QueryKind kind) => request.SearchString = QueryHelper.SearchString(kind);
    }

    /// <summary>Sets the item a request searches below.</summary>
    internal sealed class SingletonHolder0188
    {
        internal static void Apply(QueryListRequestInfo request, Guid context) => request.SearchContext = context;
    }

    /// <summary>Sets whether a request searches below the direct children too.</summary>
    internal sealed class InstanceHolder0784
    {
        internal static void Apply(QueryListRequestInfo request, bool recursive) => request.RecursiveSearch = recursive;
    }

    /// <summary>Sets whether a request returns the latest revisions only.</summary>
    internal sealed class ServiceHolder039
    {
        internal static void Apply(QueryListRequestInfo request, bool latestOnly) => request.LatestRevisionOnly = latestOnly;
    }

    /// <summary>Runs a query-list request.</summary>
    internal sealed class InstanceHolder0246
    {
        internal static SdkResult Invoke(QueryListRequestInfo request, string token) => SdkQueryList.Search(request, token);
    }

    /// <summary>Reads every item below a list's context.</summary>
    internal sealed class ListQueryRunner
    {
        internal static SdkResult Invoke(Guid listId, string token) => SdkQueryList.RetrieveTree(listId, token);
    }
}
