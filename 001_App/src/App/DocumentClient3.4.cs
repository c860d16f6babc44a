/*
 * Every public method except ClearCache2 follows one pattern: it copies its arguments and a
 * back-reference to this client into a small context object, then runs one of that context's
 * methods through SafeInvoke. SafeInvoke is the single error boundary. When the client's
 * throw-exceptions setting is off, it logs the failure and returns the type's default, so callers
 * get null, false or nothing instead of an exception. The private helpers work alongside this
 * pattern. They compute a page count from a byte size, pull ids out of a name to fetch and
 * regex-check an item, and resolve a link through two GetSetting lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Management;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Security.Cryptography.Xml;
using System.Dynamic;

namespace App
{
	public sealed partial class DocumentClient3
	{
		public void UpdateEntry( string parentId, string folderName, string description )
		{
			DocumentClient3.FolderContext context = new DocumentClient3.FolderContext();
			context.FolderName = folderName;
			context.Owner = this;
			context.ParentId = parentId;
			context.Description = description;
			// The bool from UpdateFolder is dropped, so the caller cannot tell whether the update
			// worked or failed and was logged.
			this.SafeInvoke<bool>( new Func<bool>( context.UpdateFolder ) );
		}

		public void DeleteEntry( string projectId, string folderName, string description )
		{
			DocumentClient3.FolderDeleteContext context = new DocumentClient3.FolderDeleteContext();
			context.Owner = this;
			context.ProjectId = projectId;
			context.FolderName = folderName;
			context.Description = description;
			// As in UpdateEntry, the result is dropped and a swallowed failure leaves no trace for
			// the caller.
			this.SafeInvoke<bool>( new Func<bool>( context.DeleteFolder ) );
		}

		public List<BudgetItem> ListEntries2( string hubId )
		{
			DocumentClient3.ProjectListContext context = new DocumentClient3.ProjectListContext();
			context.Owner = this;
			context.HubId = hubId;
			// Returns null, not an empty list, when GetProjects throws and the failure is logged.
			return this.SafeInvoke<List<BudgetItem>>( new Func<List<BudgetItem>>( context.GetProjects ) );
		}

		public List<CostCode> GetHistory( string projectId )
		{
			DocumentClient3.SearchContext context = new DocumentClient3.SearchContext();
			context.Owner = this;
			context.ProjectId = projectId;
			return this.SafeInvoke<List<CostCode>>( new Func<List<CostCode>>( context.SearchItems ) );
		}

		public BudgetItem FindEntry( string itemId, ContractLineItem options )
		{
			DocumentClient3.ItemLookupContext context = new DocumentClient3.ItemLookupContext();
			context.Owner = this;
			context.ItemId = itemId;
			context.Options = options;
			return this.SafeInvoke<BudgetItem>( new Func<BudgetItem>( context.FindItem ) );
		}

		/// <summary>
		/// Despite the name, this runs the context's CreateItem, not a lookup, and returns whatever
		/// that yields, or null after a logged failure.
		/// </summary>
		public BudgetItem FindEntryByKey( string projectId, string itemName, EstimateItem itemData )
		{
			DocumentClient3.ItemCreateContext context = new DocumentClient3.ItemCreateContext();
			context.Owner = this;
			context.ProjectId = projectId;
			context.ItemName = itemName;
			context.ItemData = itemData;
			return this.SafeInvoke<BudgetItem>( new Func<BudgetItem>( context.CreateItem ) );
		}

		public List<Contact> ListItems( string folderId )
		{
			DocumentClient3.DocumentListContext context = new DocumentClient3.DocumentListContext();
			context.Owner = this;
			context.FolderId = folderId;
			return this.SafeInvoke<List<Contact>>( new Func<List<Contact>>( context.GetDocuments ) );
		}

		public CompanyInfo ParseObject( object objectKey )
		{
			DocumentClient3.ObjectGetContext context = new DocumentClient3.ObjectGetContext();
			context.Owner = this;
			context.ObjectKey = objectKey;
			return this.SafeInvoke<CompanyInfo>( new Func<CompanyInfo>( context.GetObject ) );
		}

		public void SaveItems( string documentId, Contact revision )
		{
			DocumentClient3.DocumentUpdateContext context = new DocumentClient3.DocumentUpdateContext();
			context.Owner = this;
			context.DocumentId = documentId;
			context.Revision = revision;
			// Goes through the Action overload of SafeInvoke, because UpdateDocument returns
			// nothing.
			this.SafeInvoke( new Action( context.UpdateDocument ) );
		}

		public bool TryUpdate( string projectId, string userId, string permission )
		{
			DocumentClient3.PermissionCheckContext context = new DocumentClient3.PermissionCheckContext();
			context.Owner = this;
			context.ProjectId = projectId;
			context.UserId = userId;
			context.Permission = permission;
			// A logged failure returns false, so false can mean either no permission or an error.
			return this.SafeInvoke<bool>( new Func<bool>( context.HasPermission ) );
		}

		public object GetValue( string documentId, Contact revision )
		{
			DocumentClient3.DocumentDownloadContext context = new DocumentClient3.DocumentDownloadContext();
			context.Owner = this;
			context.DocumentId = documentId;
			context.Revision = revision;
			// The MemberInfo2 result is returned typed as object, and it is null after a logged
			// failure.
			return this.SafeInvoke<MemberInfo2>( new Func<MemberInfo2>( context.DownloadDocument ) );
		}

		public List<HubUserInfo> ListTags( string projectId )
		{
			DocumentClient3.FolderListContext context = new DocumentClient3.FolderListContext();
			context.Owner = this;
			context.ProjectId = projectId;
			return this.SafeInvoke<List<HubUserInfo>>( new Func<List<HubUserInfo>>( context.GetFolders ) );
		}

		/// <summary>
		/// The returned task completes when the upload to the signed URL finishes; the upload
		/// itself is PutSignedUrl.
		/// </summary>
		private static Task<object> UploadStreamAsync( string signed_url, byte[] byteArray )
		{
			// PutSignedUrl takes the bytes first and the URL second, the reverse of this method's
			// parameter order.
			return PutSignedUrl( byteArray, signed_url );
		}

		/// <summary>
		/// Works as a ceiling-style division on configured constants: a zero size returns its own
		/// configured value, and other sizes get the whole quotient plus an offset, plus a further
		/// increment when any remainder is left.
		/// </summary>
		private double CalculatePageCount( ulong size )
		{
			if ( size == 0UL )
			{
				return FeatureFlags.GetDouble( 68744 );
			}
			// The quotient is integer division, truncated again by the int cast. For a size of 2.5
			// divisors it yields 2 before the offset, and the check below adds the increment for
			// the half left over.
			double pageCount = ( int ) UInt64ToDoubleConverter.Call( size / ( ulong ) FeatureFlags.Get( 68752 ) ) + FeatureFlags.Get( 68756 );
			// The modulus here reads a different flag key from the divisor above, so the result
			// only matches a true ceiling when the two configured values are equal.
			if ( size % ( ulong ) FeatureFlags.Get( 68760 ) != 0UL )
			{
				pageCount += FeatureFlags.GetDouble( 68764 );
			}
			return pageCount;
		}

		private object GetSetting2( string second, string first )
		{
			// The parameters are stored crosswise: the first argument goes to Second and the
			// second argument goes to First.
			DocumentClient3.NamePair pair = new DocumentClient3.NamePair();
			pair.First = first;
			pair.Second = second;
			pair.Owner = this;
			return this.SafeInvoke<string>( new Func<string>( pair.ReadSetting ) );
		}

		/// <summary>
		/// The name must split into enough parts for the configured indexes, or the array lookups
		/// below throw before any service call is made.
		/// </summary>
		private string ExtractToken( string tempName, string searchPattern, out bool isMatch )
		{
			char[] nameSeparators = CharArrayFactory.CreateArray( FeatureFlags.Get( 68772 ) );
			nameSeparators[ FeatureFlags.Get( 68776 ) ] = ( char ) FeatureFlags.Get( 68780 );
			string[] nameParts = tempName.Split( nameSeparators );
			string containerPart = nameParts[ FeatureFlags.Get( 68784 ) ];
			char[] partSeparators = CharArrayFactory.CreateArray( FeatureFlags.Get( 68788 ) );
			partSeparators[ FeatureFlags.Get( 68792 ) ] = ( char ) FeatureFlags.Get( 68796 );
			string containerId = containerPart.Split( partSeparators )[ FeatureFlags.Get( 68800 ) ];
			string itemId = nameParts[ FeatureFlags.Get( 68804 ) ];
			// The service is called even if isMatch ends up unchanged, so the match check below
			// only decides the flag and never whether a fetch happens.
			UploadResult2 result = new ServiceClient3( ClientAccessor.Call( this ) ).GetJsonItem( containerId, itemId, searchPattern );
			// isMatch starts from one configured value and is switched to another only when the
			// regex capture passes the comparer.
			isMatch = FeatureFlags.Get( 68808 ) != 0;
			if ( result != null )
			{
				string responseText = ResponseTextHolder.Invoke( UploadResult2UrlReader.Invoke( result ) );
				string pattern = StringTable2.Get( 259630 );
				MatchCollection matchCollection = RegexMatcher.Call( responseText, pattern );
				// If the pattern finds nothing, an empty string is handed to the comparer.
				string firstCapture = "";
				foreach ( object obj in matchCollection )
				{
					Match match = ( Match ) obj;
					firstCapture = CaptureValueReader.Invoke( GroupCollectionItemReader.Invoke( MatchGroupsHolder.Invoke( match ), FeatureFlags.Get( 68812 ) ) );
					// Only the first match counts; the loop exists just to read the first element
					// of the MatchCollection.
					break;
				}
				if ( ErrorCodeComparer.Invoke( firstCapture, StringTable2.Get( 69292 ) ) )
				{
					isMatch = FeatureFlags.Get( 68816 ) != 0;
				}
			}
			// The URL is returned whenever a result exists, whatever isMatch was set to, and null
			// is returned only when the service gave nothing back.
			if ( result != null )
			{
				return UploadResult2UrlReader.Invoke( result );
			}
			return null;
		}

		/// <summary>
		/// Makes two rounds of lookup. The link's response is parsed, and the first value that
		/// passes the filter is used as the link for a second lookup, whose first filtered value is
		/// returned. Each round takes the value under a fixed key as either a list, which is
		/// filtered, or a single object, which is wrapped into a one-element array without
		/// filtering.
		/// </summary>
		private string ExtractFirstUrl( ForgeFolder2 page, string link )
		{
			string firstResponse = this.GetSetting( ForgeFolder2ProjectIdReader.Invoke( page ), link );
			Dictionary<string, object> firstData = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>>( firstResponse );
			Dictionary<string, object>[] entries;
			if ( ArrayListCast.AsArrayList( DictionaryValueReader.Get( firstData, StringTable2.Get( 128645 ) ) ) != null )
			{
				// The list is serialized and then deserialized back so that its untyped elements
				// become typed dictionaries that the filter can read.
				Dictionary<string, object>[] allEntries = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>[]>( JavaScriptObjectSerializer.Call( JavaScriptSerializerFactory.Call(), DictionaryValueReader.Get( firstData, StringTable2.Get( 128645 ) ) ) );
				Func<Dictionary<string, object>, bool> hasEntryFilter;
				// The filter delegate is built once and kept in DelegateCache, so later calls
				// reuse it instead of allocating a new one.
				if ( ( hasEntryFilter = DocumentClient3.DelegateCache.HasEntryFilter ) == null )
				{
					hasEntryFilter = ( DocumentClient3.DelegateCache.HasEntryFilter = new Func<Dictionary<string, object>, bool>( DocumentClient3.DelegateCache.Instance.HasValidEntry ) );
				}
				entries = allEntries.Where( hasEntryFilter ).ToArray<Dictionary<string, object>>();
			}
			else
			{
				Dictionary<string, object> entry = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>>( JavaScriptObjectSerializer.Call( JavaScriptSerializerFactory.Call(), DictionaryValueReader.Get( firstData, StringTable2.Get( 128645 ) ) ) );
				entries = DictionaryArrayFactory.CreateDictionaryArray( FeatureFlags.Get( 68820 ) );
				entries[ FeatureFlags.Get( 68824 ) ] = entry;
			}
			// FirstOrDefault gives null when no entry passes the filter, and that null is then
			// used as the link in the second GetSetting call.
			string entryValue = entries.Select( DocumentClient3.DelegateCache.EntryValueSelector ?? ( DocumentClient3.DelegateCache.EntryValueSelector = new Func<Dictionary<string, object>, string>( DocumentClient3.DelegateCache.Instance.ReadEntryValue ) ) ).FirstOrDefault<string>();
			string secondResponse = this.GetSetting( ForgeFolder2ProjectIdReader.Invoke( page ), entryValue );
			Dictionary<string, object> secondData = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>>( secondResponse );
			Dictionary<string, object>[] resolvedEntries;
			if ( ArrayListCast.AsArrayList( DictionaryValueReader.Get( secondData, StringTable2.Get( 259687 ) ) ) != null )
			{
				resolvedEntries = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>[]>( JavaScriptObjectSerializer.Call( JavaScriptSerializerFactory.Call(), DictionaryValueReader.Get( secondData, StringTable2.Get( 259687 ) ) ) ).Where( DocumentClient3.DelegateCache.HasResolvedFilter ?? ( DocumentClient3.DelegateCache.HasResolvedFilter = new Func<Dictionary<string, object>, bool>( DocumentClient3.DelegateCache.Instance.HasResolvedEntry ) ) ).ToArray<Dictionary<string, object>>();
			}
			else
			{
				Dictionary<string, object> resolvedEntry = JavaScriptSerializerFactory.Call().Deserialize<Dictionary<string, object>>( JavaScriptObjectSerializer.Call( JavaScriptSerializerFactory.Call(), DictionaryValueReader.Get( secondData, StringTable2.Get( 259687 ) ) ) );
				resolvedEntries = DictionaryArrayFactory.CreateDictionaryArray( FeatureFlags.Get( 68828 ) );
				resolvedEntries[ FeatureFlags.Get( 68832 ) ] = resolvedEntry;
			}
			// Returns null when the second round has no entry that passes HasResolvedEntry.
			return resolvedEntries.Select( DocumentClient3.DelegateCache.ResolvedValueSelector ?? ( DocumentClient3.DelegateCache.ResolvedValueSelector = new Func<Dictionary<string, object>, string>( DocumentClient3.DelegateCache.Instance.ResolveEntry ) ) ).FirstOrDefault<string>();
		}

		/// <summary>
		/// Catches every exception from the action. The bare throw rethrows it with its stack
		/// intact when the session asks for exceptions; otherwise the error is logged and
		/// default(T) is returned, which is null for reference types and false for bool.
		/// </summary>
		private T SafeInvoke<T>( Func<T> action )
		{
			T result;
			try
			{
				result = action();
			}
			catch ( Exception ex )
			{
				if ( ForgeSessionThrowExceptionsReader.Invoke( ClientAccessor.Call( this ) ) )
				{
					throw;
				}
				ErrorWithExceptionLogger.Invoke( QueryBuilder2.Invoke( ClientAccessor.Call( this ) ), StringTable2.Get( 250368 ), ex );
				result = default( T );
			}
			return result;
		}

		/// <summary>
		/// Gives Action callers the same catch-and-log boundary: the action is stored as the
		/// context's OnDispose, and context.Dispose runs as the Func&lt;object&gt;.
		/// </summary>
		private void SafeInvoke( Action action )
		{
			DocumentClient3.DisposeContext context = new DocumentClient3.DisposeContext();
			context.OnDispose = action;
			this.SafeInvoke<object>( new Func<object>( context.Dispose ) );
		}

		/// <summary>
		/// Runs outside SafeInvoke, so any exception here reaches the caller directly.
		/// </summary>
		public void ClearCache2()
		{
			DictionaryClearer.Invoke( this.cache );
		}
	}
}
