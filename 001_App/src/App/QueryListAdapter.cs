/*
 * Runs queries against a query list service and reshapes the rows they return. Each query method
 * fills a small closure with its key and the owning adapter, then hands the closure's query method
 * to QueryHelper.ExecuteQuery as a callback, along with a formatted message naming the key. The
 * raw rows are then projected in one of three ways: wrapped as QueryRow objects with an optional
 * filter, parsed into Guids from their Id column, or turned into an Id-to-Label dictionary. The
 * projection delegates are created once and kept in static fields of DelegateCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo;
using RalnoTo.QueryListService;

namespace App
{
	internal sealed class QueryListAdapter
	{
		private string token;
		
		public QueryListAdapter(string token)
		{
			QueryListAdapterTokenSetter.Invoke(this, token);
			
		}
		
		internal string Token
		{
			get
			{
				return token;
				
			}
			set
			{
				token = value;
				
			}
			
		}
		
		/// <summary>
		/// A null filter returns every wrapped row; otherwise only rows the predicate accepts are
		/// returned. Select and Where are deferred, so wrapping and filtering happen only as the
		/// caller enumerates.
		/// </summary>
		public IEnumerable<QueryRow> FindRows(System.Guid listId, Predicate<QueryRow> filter = null)
		{
			
			
			var closure = new RowFilterClosure();
			
			
			
			closure.Filter = filter;
			
			var rows = GetRows(listId).Select(DelegateCache.WrapRowCache ?? (DelegateCache.WrapRowCache = new System.Func<QueryListResponseRowInfo, QueryRow>(DelegateCache.Instance.WrapRow)));
			
			
			
			if (closure.Filter != null)
			{
				return rows.Where(new System.Func<QueryRow, bool>(closure.Matches));
				
			}
			
			return rows;
			
		}
		
		
		/// <summary>
		/// Reads each child row's Id column and parses it with the Guid string constructor. When
		/// the result is enumerated, this throws FormatException for a malformed value and
		/// ArgumentNullException for a null one.
		/// </summary>
		internal IEnumerable<System.Guid> GetRowIds(System.Guid key)
		{
			
			
			return GetChildRows(key).Select(DelegateCache.RowIdSelector ?? (DelegateCache.RowIdSelector = new System.Func<QueryListResponseRowInfo, string>(DelegateCache.Instance.SelectRowId))).Select(DelegateCache.GuidParser ?? (DelegateCache.GuidParser = new System.Func<string, System.Guid>(DelegateCache.Instance.ParseGuid)));
			
		}
		
		/// <summary>
		/// Each detail row contributes its Id column as the key and its Label column as the value.
		/// ToDictionary throws ArgumentException when two rows share an Id and
		/// ArgumentNullException when an Id is null.
		/// </summary>
		internal Dictionary<string, string> GetRowNameMap(System.Guid key)
		{
			
			
			return GetDetailRows(key).ToDictionary(DelegateCache.RowNameSelector ?? (DelegateCache.RowNameSelector = new System.Func<QueryListResponseRowInfo, string>(DelegateCache.Instance.SelectRowName)), DelegateCache.RowValueSelector ?? (DelegateCache.RowValueSelector = new System.Func<QueryListResponseRowInfo, string>(DelegateCache.Instance.SelectRowValue)));
			
		}
		
		public IEnumerable<QueryListResponseRowInfo> GetRows(System.Guid listId)
		{
			
			
			var closure = new AllRowsClosure();
			
			
			
			closure.ListId = listId;
			
			closure.Owner = this;
			
			return QueryHelper.ExecuteQuery(new System.Func<SdkResult>(closure.RunAllRowsQuery), OneValueFormatter.Invoke(StringTable2.Get(285185), closure.ListId));
			
		}
		
		IEnumerable<QueryListResponseRowInfo> GetChildRows(System.Guid key)
		{
			
			
			var closure = new ChildRowsClosure();
			
			
			
			closure.Key = key;
			
			closure.Owner = this;
			
			return QueryHelper.ExecuteQuery(new System.Func<SdkResult>(closure.RunChildQuery), OneValueFormatter.Invoke(StringTable2.Get(285284), closure.Key));
			
		}
		
		IEnumerable<QueryListResponseRowInfo> GetDetailRows(System.Guid key)
		{
			
			
			var closure = new DetailRowsClosure();
			
			
			
			closure.Key = key;
			
			closure.Owner = this;
			
			return QueryHelper.ExecuteQuery(new System.Func<SdkResult>(closure.RunDetailQuery), OneValueFormatter.Invoke(StringTable2.Get(285284), closure.Key));
			
		}
		
		/// <summary>
		/// The static delegate fields start null and are filled on first use by the ?? assignments
		/// in the callers. Every delegate is bound to the single Instance.
		/// </summary>
		[Serializable]
		internal sealed class DelegateCache
		{
			public static readonly DelegateCache Instance = new QueryListAdapter.DelegateCache();

			public static System.Func<QueryListResponseRowInfo, QueryRow> WrapRowCache;

			public static System.Func<QueryListResponseRowInfo, string> RowIdSelector;

			public static System.Func<string, System.Guid> GuidParser;

			public static System.Func<QueryListResponseRowInfo, string> RowNameSelector;

			public static System.Func<QueryListResponseRowInfo, string> RowValueSelector;

			internal QueryRow WrapRow(QueryListResponseRowInfo row)
			{
				
				
				return new QueryRow(row);
				
			}
			
			internal string SelectRowId(QueryListResponseRowInfo row)
			{
				
				
				return QueryHelper.GetColumnValue(row, QueryColumn.Id);
				
			}
			
			internal System.Guid ParseGuid(string value)
			{
				
				
				return new System.Guid(value);
				
			}
			
			internal string SelectRowName(QueryListResponseRowInfo row)
			{
				
				
				return QueryHelper.GetColumnValue(row, QueryColumn.Id);
				
			}
			
			internal string SelectRowValue(QueryListResponseRowInfo row)
			{
				
				
				return QueryHelper.GetColumnValue(row, QueryColumn.Label);
				
			}
			
		}
		
		
		/// <summary>
		/// Builds a Detail search scoped to Key. Recursion and latest-revision-only are switched on
		/// when their FeatureFlags entries are nonzero. The request goes to QueryListSearcher
		/// together with what TokenAccessor returns for the owning adapter.
		/// </summary>
		sealed class DetailRowsClosure
		{
			public System.Guid Key;
			
			public QueryListAdapter Owner;
			
			internal SdkResult RunDetailQuery()
			{
				
				
				var request = QueryListRequestInfoFactory.Invoke();
				
				QueryListSearchStringSetter.Apply(request, QueryKind.Detail);
				
				QueryListRequestInfoSearchContextSetter.Apply(request, Key);
				
				QueryListRequestInfoRecursiveSearchSetter.Apply(request, FeatureFlags.Get(89660) != 0);
				
				QueryListRequestInfoLatestRevisionOnlySetter.Apply(request, FeatureFlags.Get(89664) != 0);
				
				return QueryListSearcher.Invoke(request, TokenAccessor.Invoke(Owner));
				
			}
			
		}
		
		/// <summary>
		/// Holds the caller's predicate so that FindRows can pass Matches to Where;
		/// PredicateInvoker then applies the predicate to each row.
		/// </summary>
		sealed class RowFilterClosure
		{
			public Predicate<QueryRow> Filter;
			
			internal bool Matches(QueryRow row)
			{
				
				
				return PredicateInvoker.Apply(Filter, row);
				
			}
			
		}
		
		/// <summary>
		/// Lists all rows of ListId through ListQueryRunner, with no search kind or flags set,
		/// passing what TokenAccessor returns for Owner.
		/// </summary>
		sealed class AllRowsClosure
		{
			public System.Guid ListId;
			
			public QueryListAdapter Owner;
			
			internal SdkResult RunAllRowsQuery()
			{
				
				
				return ListQueryRunner.Invoke(ListId, TokenAccessor.Invoke(Owner));
				
			}
			
		}
		
		/// <summary>
		/// Uses the same request shape as DetailRowsClosure, but with the Children query kind and
		/// its own pair of FeatureFlags entries, so the two searches can differ in recursion and
		/// revision handling.
		/// </summary>
		sealed class ChildRowsClosure
		{
			public System.Guid Key;
			
			public QueryListAdapter Owner;
			
			internal SdkResult RunChildQuery()
			{
				
				
				var request = QueryListRequestInfoFactory.Invoke();
				
				QueryListSearchStringSetter.Apply(request, QueryKind.Children);
				
				QueryListRequestInfoSearchContextSetter.Apply(request, Key);
				
				QueryListRequestInfoRecursiveSearchSetter.Apply(request, FeatureFlags.Get(89668) != 0);
				
				QueryListRequestInfoLatestRevisionOnlySetter.Apply(request, FeatureFlags.Get(89672) != 0);
				
				return QueryListSearcher.Invoke(request, TokenAccessor.Invoke(Owner));
				
			}
			
		}
		
		
	}
}
