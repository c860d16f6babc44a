/*
 * Wraps hub and project calls behind two per-project caches and one repeated dispatch pattern.
 * GetSession and GetProjectPlatformLookupCache read their cache by projectId and, on a miss, build
 * a Forge client from ClientAccessor.Call(this), fetch the value and store it, so later calls for
 * that project make no remote request. Most public methods copy their arguments and owner into a
 * fresh state object and hand one of its methods to SafeInvoke, whose generic type matches the
 * method's own return type. ToLookupDictionary turns a user list into a map from each usable
 * identifier to a display value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;

namespace App
{
	public sealed partial class DocumentClient3
	{
		/// <summary>
		/// Read-through cache keyed by projectId alone: hubId is used only on a miss, so the same
		/// projectId under two hubs shares one entry.
		/// </summary>
		private IssueLocationLink GetSession(string hubId, string projectId)
		{
			if (!(SessionCacheReader.Invoke(cache, projectId, out IssueLocationLink session)))
			{
				ForgeProjectSync sync = new ForgeProjectSync(ClientAccessor.Call(this));
				session = sync.GetAuthToken(hubId, projectId);
				// The entry is stored only after GetAuthToken returns, so a call that throws
				// leaves nothing cached and the next call tries again.
				DictionaryValueSetter.Invoke(cache, projectId, session);
			}
			return session;
		}

		/// <summary>
		/// Empties only platformCache; sessions held in cache by GetSession stay.
		/// </summary>
		public void ClearProjectPlatformCache()
		{
			DictionaryClearer.Invoke(platformCache);
		}

		/// <summary>
		/// Same read-through pattern as GetSession but over platformCache, so after
		/// ClearProjectPlatformCache the next call for a project fetches again through
		/// GetFirstProject.
		/// </summary>
		public ProjectPlatform GetProjectPlatformLookupCache(string hubId, string projectId)
		{
			if(!(PlatformCacheReader.Invoke(platformCache, projectId, out ProjectPlatform projectPlatform)))
			{
				ForgeProjectClient2 client = new ForgeProjectClient2(ClientAccessor.Call(this));
				// Only the platform type read from the first project is cached, not the project
				// itself.
				projectPlatform = ForgeProjectPlatformTypeReader.Invoke(client.GetFirstProject(hubId, projectId));
				DictionaryValueSetter.Invoke(platformCache, projectId, projectPlatform);
			}
			return projectPlatform;
		}

        public Dictionary<string, string> GetProjectDictionary(string hubId, string projectId)
        {
            // A new state object per call keeps each call's arguments apart from every other
            // call's.
            FolderQueryState state = new FolderQueryState();
            state.owner = this;
            state.hubId = hubId;
            state.projectId = projectId;
            return SafeInvoke<Dictionary<string, string>>(state.GetProperties);
        }

        public List<IssueType2> ListItems(string hubId, string projectId, string urn = null)
        {
            ItemListState state = new ItemListState();
            state.urn = urn;
            state.owner = this;
            state.hubId = hubId;
            state.projectId = projectId;
            return SafeInvoke<List<IssueType2>>(state.GetVersionItems);
        }

        public Dictionary<string, string> GetItemDetails(string hubId, string projectId, string urn = null)
        {
            ItemDetailsState state = new ItemDetailsState();
            state.urn = urn;
            state.owner = this;
            state.hubId = hubId;
            state.projectId = projectId;
            return SafeInvoke<Dictionary<string, string>>(state.GetItemProperties);
        }

        public Dictionary<string, string> GetItemProperties(string hubId, string projectId, string urn = null)
        {
            DisplayNameCapture state = new DisplayNameCapture();
            state.urn = urn;
            state.owner = this;
            state.hubId = hubId;
            state.projectId = projectId;
            return SafeInvoke<Dictionary<string, string>>(state.GetDisplayName);
        }

        /// <summary>
        /// Takes a path where most methods take hubId; includeHidden is false unless given.
        /// </summary>
        public Dictionary<string, string> GetFolderTree(string path, string projectId, bool includeHidden = false)
        {
            FolderTreeState state = new FolderTreeState();
            state.owner = this;
            state.path = path;
            state.projectId = projectId;
            state.includeHidden = includeHidden;
            return SafeInvoke<Dictionary<string, string>>(state.GetLocalUrl);
        }
      
		public Dictionary<string, string> GetFolderSummary(string path, string projectId, bool includeHidden = false)
        {
            CanonicalUrlCapture state = new CanonicalUrlCapture();
            state.owner = this;
            state.path = path;
            state.projectId = projectId;
            state.includeHidden = includeHidden;
            return SafeInvoke<Dictionary<string, string>>(state.GetCanonicalUrl);
        }

        /// <summary>
        /// Needs no hub: only projectId and flag reach the state object.
        /// </summary>
        public Dictionary<string, string> GetHubProjects(string projectId, bool flag = false)
        {
            FolderItemsCapture state = new FolderItemsCapture();
            state.owner = this;
            state.projectId = projectId;
            state.flag = flag;
            return SafeInvoke<Dictionary<string, string>>(state.GetFolderItems);
        }

        /// <summary>
        /// Returns null, not an empty dictionary, for a null or empty list, so callers must check
        /// for null.
        /// </summary>
        private static Dictionary<string, string> ToLookupDictionary(List<User2> users)
		{
			if (users == null || CountReader.Invoke(users) == 0)
			{
				return null;
			}

            Dictionary<string, string> test = ProjectNumberMap.Call(ComparerProvider.Call());
            List<User2>.Enumerator enumerator = EnumeratorProvider.Invoke(users);
			try
			{
				while (ListEnumeratorStepper.Call(ref enumerator))
				{
					User2 user = EnumeratorCurrent.Call(ref enumerator);
					// The value is the name, else the email, else "", passed through
					// InstanceHolder10610; a user whose result is empty adds no entries at all.
					// Example: name null and email set gives a value built from the email.
					string value = InstanceHolder10610.Invoke(User2NameReader.Invoke(user) ?? UserEmailReader.Invoke(user) ?? "");
					if (!StringNullOrEmptyChecker.Call(value))
					{
						// Candidate keys for this user: two slots are filled with the id and the
						// alternate key, and any slot left unset stays null.
						string[] keys = StringArrayFactory.CreateStringArray(FeatureFlags.Get(68868));
						keys[FeatureFlags.Get(68872)] = User2IdReader.Invoke(user);
						keys[FeatureFlags.Get(68876)] = AlternateKeyReader.Invoke(user);
						// Keys rejected by IsValidText are dropped; the filter delegate is created
						// on first use and kept in DelegateCache.TextFilter for later calls.
						IEnumerator<string> keyEnumerator = EnumeratorFactory.Invoke(Enumerable.Where<string>(keys, DelegateCache.TextFilter ?? (DelegateCache.TextFilter = new Func<string, bool>(DelegateCache.Instance.IsValidText))));
						try
						{
							while (EnumeratorMoveNext2.Invoke(keyEnumerator))
							{
								string key = EnumeratorCurrentItemReader.Invoke(keyEnumerator);
								// Every surviving key maps to the same value, so a user with both
								// an id and an alternate key gets two entries.
								DictionaryEntryAdder.Invoke(test, key, value);
							}
						}
						finally
						{
							// Guards the dispose when EnumeratorFactory returned no enumerator.
							if (keyEnumerator != null)
							{
								EnumeratorDisposer.Invoke(keyEnumerator);
							}
						}
					}
				}
			}
			finally
			{
				// The struct enumerator is disposed in finally, so it is released even when adding
				// an entry throws.
				enumerator.Dispose();
			}
			return test;
		}

		/// <summary>
		/// The items list and onComplete callback go to the state object as given; the (bool,
		/// IssueSummary) tuple from FetchPage is returned unchanged.
		/// </summary>
		public (bool, IssueSummary) RunWithRetry(string hubId, string projectId, List<Dictionary<string, string>> items, Action onComplete)
		{
			PageLoadCapture state = new PageLoadCapture();
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			state.items = items;
			state.onComplete = onComplete;
			return SafeInvoke<(bool, IssueSummary)>(state.FetchPage);
		}

        public ForgeImportData CreateItem(string hubId, string projectId, Dictionary<string, string> properties)
		{
			CreateItemState state = new CreateItemState();
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			state.properties = properties;
			return SafeInvoke<ForgeImportData>(state.FetchDetails);
		}

		public List<Issue2> GetVersions(string hubId, string projectId, Dictionary<string, string> properties)
		{
			ItemListCapture query = new ItemListCapture();
			query.owner = this;
			query.hubId = hubId;
			query.projectId = projectId;
			query.properties = properties;
			return SafeInvoke<List<Issue2>>(query.FetchItemList);
		}

		/// <summary>
		/// parentItem is optional and reaches FetchItem as null when not given.
		/// </summary>
		public Issue2 GetLatestVersion(string hubId, string projectId, Issue2 childItem, Issue2 parentItem = null)
		{
			ItemLoadCapture state = new ItemLoadCapture();
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			state.childItem = childItem;
			state.parentItem = parentItem;
			return SafeInvoke<Issue2>(state.FetchItem);
		}

		public List<StoredFile2> GetRelationships(string hubId, string projectId, string folderId)
		{
			ChildItemsCapture state = new ChildItemsCapture();
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			state.folderId = folderId;
			return SafeInvoke<List<StoredFile2>>(state.FetchChildItems);
		}

		public string GetDownloadUrl(string hubId, string projectId, string key)
		{
			DownloadUrlState state = new DownloadUrlState();
			state.key = key;
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			return SafeInvoke<string>(state.ResolveValue);
		}

		/// <summary>
		/// suffix is optional and passed on as null when not given.
		/// </summary>
		public StoredFile2 CreateRelationship(string hubId, string projectId, string folderId, string fileName, string extension, string suffix = null)
		{
			CreateRelationshipState state = new CreateRelationshipState();
			state.owner = this;
			state.hubId = hubId;
			state.projectId = projectId;
			state.folderId = folderId;
			state.fileName = fileName;
			state.extension = extension;
			state.suffix = suffix;
			return SafeInvoke<StoredFile2>(state.CreateItem);
		}

		public void DeleteItem(string fileName, string key)
		{
			DeleteItemState state = new DeleteItemState();
			state.owner = this;
			state.fileName = fileName;
			state.key = key;
			// The bool from SaveFlagState is discarded, so callers get no success value from
			// DeleteItem.
			SafeInvoke<bool>(state.SaveFlagState);
		}
    }
}
