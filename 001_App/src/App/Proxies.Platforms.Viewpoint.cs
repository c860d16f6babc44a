using System;
using RalnoTo;
using RalnoTo.QueryListService;

namespace App
{
    /// <summary>Sets the token an adapter's queries run with.</summary>
    internal sealed class QueryListAdapterTokenSetter
    {
        internal static void Invoke(QueryListAdapter adapter, string token) => adapter.Token = token;
    }

    /// <summary>A new query-list request.</summary>
    internal sealed class QueryListRequestInfoFactory
    {
        internal static QueryListRequestInfo Invoke() => new QueryListRequestInfo();
    }

    /// <summary>Sets what a request asks for.</summary>
    internal sealed class QueryListSearchStringSetter
    {
        internal static void Apply(QueryListRequestInfo request, QueryKind kind) => request.SearchString = QueryHelper.SearchString(kind);
    }

    /// <summary>Sets the item a request searches below.</summary>
    internal sealed class QueryListRequestInfoSearchContextSetter
    {
        internal static void Apply(QueryListRequestInfo request, Guid context) => request.SearchContext = context;
    }

    /// <summary>Sets whether a request searches below the direct children too.</summary>
    internal sealed class QueryListRequestInfoRecursiveSearchSetter
    {
        internal static void Apply(QueryListRequestInfo request, bool recursive) => request.RecursiveSearch = recursive;
    }

    /// <summary>Sets whether a request returns the latest revisions only.</summary>
    internal sealed class QueryListRequestInfoLatestRevisionOnlySetter
    {
        internal static void Apply(QueryListRequestInfo request, bool latestOnly) => request.LatestRevisionOnly = latestOnly;
    }

    /// <summary>Runs a query-list request.</summary>
    internal sealed class QueryListSearcher
    {
        internal static SdkResult Invoke(QueryListRequestInfo request, string token) => SdkQueryList.Search(request, token);
    }

    /// <summary>Reads every item below a list's context.</summary>
    internal sealed class ListQueryRunner
    {
        internal static SdkResult Invoke(Guid listId, string token) => SdkQueryList.RetrieveTree(listId, token);
    }

    /// <summary>The Viewpoint server location the settings name.</summary>
    internal sealed class ViewpointServerLocationReader
    {
        internal static string Apply(Talnelia._360Sync.Platform.ApplicationSettings settings) => settings.ViewpointSettings.ServerLocation;
    }

    /// <summary>A document service client on the binding and address.</summary>
    internal sealed class DocumentClientFactory
    {
        internal static RalnoTo.DocumentService.DocumentClient Invoke(System.ServiceModel.BasicHttpBinding binding, System.ServiceModel.EndpointAddress address) => new RalnoTo.DocumentService.DocumentClient(binding, address);
    }
}
