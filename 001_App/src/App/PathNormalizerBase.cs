using Talnelia._360Sync.WindowsSync.EndPoints;
using static Talnelia._360Sync.WindowsSync.FileSync;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
	internal abstract partial class PathNormalizerBase
	{
		/// <summary>
		/// Starts true and becomes false once Initialize runs; nothing here sets it back.
		/// </summary>
		public bool IsEnabled => _sanitize;
		/// <summary>
		/// Starts true and becomes false once Shutdown runs.
		/// </summary>
		public bool SupportsUpload => _shouldSyncItemsWithUnsupportedCharacters;

		protected PathNormalizerBase()
		{
		}

		private bool _sanitize = true;
		private bool _shouldSyncItemsWithUnsupportedCharacters = true;
		private char[] _charsToReplace;

		/// <summary>
		/// DecodeName reads this for every character; when it is null or empty, only control
		/// characters are replaced.
		/// </summary>
		public virtual char[] CharsToReplace { get => _charsToReplace; set => _charsToReplace = value; }

		/// <summary>The same characters under the name IIntegrationSource and the endpoints use.</summary>
		public char[] InvalidNameCharacters { get => CharsToReplace; set => CharsToReplace = value; }

		//characters in CharsToReplace are replaced with this; an inheritor of PathNormalizerBase can specify another one.
		public virtual char PathSeparator => '_';

		public void Initialize()
		{
			_sanitize = false;
		}
		public void Shutdown()
		{
			_shouldSyncItemsWithUnsupportedCharacters = false;
		}

		public virtual bool SkipsSubfolders => false;

		public virtual bool ScanEnabled => false;

		public virtual FileEntry4 CopyItemToFolder(string parentGroupId, string itemETag, FileSyncInfo syncItem, FileEntry4 repoItem, bool sanitize)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryFilterItems(bool isSourcePrimary, FileEntry4 sourceFolder, FileEntry4 destinationFolder, List<FilterCriteria> filterCriterias, out string internalError)
		{
			// The base version filters nothing. It returns false with an empty error string, so
			// callers must rely on the return value, not the error text.
			internalError = string.Empty;
			return false;
		}

		/// <summary>
		/// Each character maps independently, so the output is as long as the input, and null comes
		/// back as null. With CharsToReplace set to {':'} and the default '_', "a:b\t" becomes
		/// "a_b_".
		/// </summary>
		public string DecodeName(string s)
		{
			if (s == null)
			{
				return null;
			}
			// Checked once up front so the lambda does not re-test the array for null on every
			// character.
			bool useFilter = !CharsToReplace.IsNullOrEmpty();
			return new string(s.Select(c => ((useFilter && CharsToReplace.Contains(c)) || char.IsControl(c)) ? PathSeparator : c).ToArray());
		}

		public string NormalizeName(string s)
		{
			return DecodeName(s);
		}
		/// <summary>
		/// Only the text after the last separator is normalized and parent segments stay as given,
		/// so "x/y:z" becomes "x/y_z" under the example above.
		/// </summary>
		public string NormalizePath(string documentName, char containingGroupPathSeparator = '/')
		{
			if (string.IsNullOrWhiteSpace(documentName))
			{
				return documentName;
			}
			int separatorIndex = documentName.LastIndexOf(containingGroupPathSeparator);
			// With no separator, or one as the final character, this falls through and the whole
			// string is normalized.
			if (separatorIndex >= 0 && separatorIndex < documentName.Length - 1)
			{
				string parentPath = documentName.Substring(0, separatorIndex);
				string value = documentName.Substring(separatorIndex + 1);
				return parentPath + containingGroupPathSeparator + NormalizeName(value);
			}
			return NormalizeName(documentName);
		}

		public virtual string CopyFile(string parentEndpointAssignedId, string childEndpointAssignedId, bool sanitize = false)
		{
			return null;
		}

		public virtual bool IsInFolder(FileEntry4 item, string fileName)
		{
			return false;
		}

		public virtual string[] GetPathVariants(string parentGroupRepoId)
		{
			// Joins the replacement set into one string, passed as the characters to search for.
			return ChildItemNamesContainingCharacters(new string(CharsToReplace)).ToArray();
		}
	}
}
