/*
 * These nested classes each store the values one operation needs in public fields and expose a
 * single method that acts on them. Most methods build a new ForgeRfiClient, JsonApiClient or
 * WebApiClient from ClientAccessor.Call on the owning DocumentClient3 and forward one call with
 * ids taken from the stored ForgeProject or Issue5. The filter methods turn a boolean into 1 or 0
 * and compare it with a value from FeatureFlags.Get, so their results depend on those values.
 * Every field a method reads must be assigned before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
	public sealed partial class DocumentClient3
	{
		/// <summary>
		/// Holds the service, project, folder issue and cached attachment list. Every method reads
		/// these fields, so all four must be set before any of them runs.
		/// </summary>
		private sealed class AttachmentListContext
		{
			internal List<Relationship> GetAttachmentItems()
			{
				// Each call builds a new ForgeRfiClient from the service's client and lists items
				// for the project id and the folder issue's id.
				return new ForgeRfiClient(ClientAccessor.Call(this.Service))
				.ListAllItems(ProjectIdAccessor.Invoke(this.ProjectId), Issue5IdReader.Invoke(this.FolderId));
			}

			internal StorageItem FindItemByUrn(string urn)
			{
				// Looks the value up under the project's container id, not its project id.
				// FindFolderItem makes the same call.
				return this.Service.FindTag
				(ForgeProjectContainerIdReader.Invoke(this.ProjectId), urn);
			}

			/// <summary>
			/// Builds an attachment record for a stored file, tying it to the folder issue through
			/// Issue5IdReader and Issue5TitleReader, with its type taken from flag 88576.
			/// </summary>
			internal CachedItem CreateAttachment(StorageItem storageItem)
			{
				CachedItem cachedItem = new CachedItem();
				CachedItemIdSetter.Invoke(cachedItem, ResponseIdReader.Invoke(storageItem));
				CachedItemDisplayNameSetter.Invoke(cachedItem, StorageItemDisplayNameReader.GetValue(storageItem));
				CachedItemRfiIdSetter.Invoke(cachedItem, Issue5IdReader.Invoke(this.FolderId));
				ItemFieldSetter.Invoke(cachedItem, Issue5TitleReader.Invoke(this.FolderId));
				AttachmentTypeSetter.Invoke(cachedItem, (AttachmentType)FeatureFlags.Get(88576));
				VersionsSetter.Invoke(cachedItem, StorageItemVersionsReader.Invoke(storageItem));
				DateSetter.Invoke(cachedItem, new DateTime?(StorageItemLastModifiedTimeReader.Invoke(storageItem)));
				return cachedItem;
			}

			internal List<Attachment4> GetFolderItems()
			{
				// GetAttachments takes four values, all from the stored project and folder issue:
				// project id, issue id, container id and platform type.
				return new ForgeRfiClient(ClientAccessor.Call(this.Service))
				.GetAttachments(ProjectIdAccessor.Invoke(this.ProjectId), Issue5IdReader.Invoke(this.FolderId), ForgeProjectContainerIdReader.Invoke(this.ProjectId), ForgeProjectPlatformTypeReader.Invoke(this.ProjectId));
			}

			internal StorageItem FindFolderItem(string name)
			{
				return this.Service.FindTag
				(ForgeProjectContainerIdReader.Invoke(this.ProjectId), name);
			}

			internal bool HasAttachment(StorageItem storageItem)
			{
				// The filter holds the storage item so that its MatchesAttachment method can be
				// passed to Any as a predicate.
				AttachmentIdFilter attachmentIdFilter = new AttachmentIdFilter();
				attachmentIdFilter.AttachmentId = storageItem;
				// Any's result becomes 1 or 0 and is compared with flag 88580. With a flag of 1
				// and a matching item the result is true. With a flag of 0 and no match, including
				// an empty list, it is also true. A null Attachments list makes Any throw
				// ArgumentNullException.
				return (this.Attachments.Any(new Func<CachedItem, bool>
				(attachmentIdFilter.MatchesAttachment)) ? 1 : 0) == FeatureFlags.Get(88580);
			}

			/// <summary>
			/// Same fields as CreateAttachment except the second value is read through StorageItemSourceFileNameReader
			/// and the type comes from flag 88584, so the two methods differ only in those two
			/// steps.
			/// </summary>
			internal CachedItem CreateAttachmentFromVersion(StorageItem storageItem)
			{
				CachedItem cachedItem = new CachedItem();
				CachedItemIdSetter.Invoke(cachedItem, ResponseIdReader.Invoke(storageItem));
				CachedItemDisplayNameSetter.Invoke(cachedItem, StorageItemSourceFileNameReader.Invoke(storageItem));
				CachedItemRfiIdSetter.Invoke(cachedItem, Issue5IdReader.Invoke(this.FolderId));
				ItemFieldSetter.Invoke(cachedItem, Issue5TitleReader.Invoke(this.FolderId));
				AttachmentTypeSetter.Invoke(cachedItem, (AttachmentType)FeatureFlags.Get(88584));
				VersionsSetter.Invoke(cachedItem, StorageItemVersionsReader.Invoke(storageItem));
				DateSetter.Invoke(cachedItem, new DateTime?(StorageItemLastModifiedTimeReader.Invoke(storageItem)));
				return cachedItem;
			}

			public DocumentClient3 Service;

			public ForgeProject ProjectId;

			public Issue5 FolderId;

			public List<CachedItem> Attachments;
		}

		/// <summary>
		/// Used by HasAttachment. It passes a cached item's id and the stored storage item's
		/// response id to FlagChecker.Call.
		/// </summary>
		private sealed class AttachmentIdFilter
		{
			internal bool MatchesAttachment(CachedItem item)
			{
				return FlagChecker.Call(CachedItemIdReader.Invoke(item),
				ResponseIdReader.Invoke(this.AttachmentId));
			}

			public StorageItem AttachmentId;
		}

		/// <summary>
		/// Holds the service and the IncludeHidden value passed to IsVisibleItem by both predicates
		/// below.
		/// </summary>
		private sealed class CreateFolderTreeState
		{
			internal bool IsVisible(CachedItem item)
			{
				// A zero from CachedItemTypeReader sends the item through IsVisibleItem; any other
				// value skips that check and the result comes from flag 88592 alone.
				if ((int)CachedItemTypeReader.Invoke(item) == 0)
				{
					// IsVisibleItem's result becomes 1 or 0 and is compared with flag 88588. For
					// example, a visible item with a flag of 1 gives true, and the same item with
					// a flag of 0 gives false.
					return (this.Service.IsVisibleItem
					(item, this.IncludeHidden) ? 1 : 0) ==
					FeatureFlags.Get(88588);
				}
				return FeatureFlags.Get(88592) != 0;
			}

			internal bool IsAccessible(CachedItem item)
			{
				// Unlike IsVisible, the type is compared with flag 88596 instead of zero. The
				// matching branch uses flag 88600, and every other type returns whether flag 88604
				// is nonzero.
				if ((int)CachedItemTypeReader.Invoke(item) == FeatureFlags.Get(88596))
				{
					return (this.Service.IsVisibleItem
					(item, this.IncludeHidden) ? 1 : 0) ==
					FeatureFlags.Get(88600);
				}
				return FeatureFlags.Get(88604) != 0;
			}

			public DocumentClient3 Service;

			public bool IncludeHidden;
		}

		private sealed class AttachmentLinkUpdater
		{
			internal void ApplyFirstLink()
			{
				// FirstOrDefault returns null when the versions list is empty, and that null still
				// goes to DispatchAction along with Key.
				FileMetadata2 metadata = CachedItemVersionsReader.Invoke(this.Source).FirstOrDefault<FileMetadata2>();
				this.Owner.DispatchAction(metadata, this.Key);
			}

			public CachedItem Source;

			public DocumentClient3 Owner;

			public string Key;
		}

		private sealed class FindOrCreateItemState
		{
			internal Issue5 GetItems()
			{
				// Sends the whole stored Issue5 to CreateRfi and returns the Issue5 that call
				// gives back.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.CreateRfi(ProjectIdAccessor.Invoke(this.Project), this.Issue);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public Issue5 Issue;
		}

		private sealed class GetOrAddItemState
		{
			internal Issue5 GetChildren()
			{
				// Same shape as the CreateRfi call, but it goes to UpdateRfi with the full stored
				// issue.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.UpdateRfi(ProjectIdAccessor.Invoke(this.Project), this.Issue);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public Issue5 Issue;
		}

		private sealed class GetOrCreateItemState
		{
			internal Issue5 GetVersions()
			{
				// Passes only the issue's id from Issue5IdReader, while the create and update
				// calls send the whole Issue5.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.ClearRfiStatus(ProjectIdAccessor.Invoke(this.Project), Issue5IdReader.Invoke(this.Issue));
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public Issue5 Issue;
		}

		private sealed class GetOrCreateFolderState
		{
			internal Issue5 GetReferences()
			{
				// Like ClearRfiStatus, ReopenRfi receives only the issue's id from Issue5IdReader.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.ReopenRfi(ProjectIdAccessor.Invoke(this.Project), Issue5IdReader.Invoke(this.Issue));
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public Issue5 Issue;
		}

		private sealed class GetItemByNameState
		{
			internal Issue5 CreateSearch()
			{
				// Takes the RFI id and reason as plain strings from the fields, not from an
				// Issue5.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.UpdateRfiStatusWithReason(ProjectIdAccessor.Invoke(this.Project), this.RfiId, this.Reason);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public string RfiId;

			public string Reason;
		}

		private sealed class FindItemByNameState
		{
			internal Issue5 RunSearch()
			{
				// Same argument shape as UpdateRfiStatusWithReason, sent to CloseRfi.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.CloseRfi(ProjectIdAccessor.Invoke(this.Project), this.RfiId, this.Reason);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public string RfiId;

			public string Reason;
		}

		private sealed class ItemCreationRequester
		{
			internal Attachment4 RequestItemCreation()
			{
				// RegisterAttachment receives RfiId, FileName and ObjectUrn in that order, so the
				// three string fields must not be swapped.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.RegisterAttachment(ProjectIdAccessor.Invoke(this.Project), this.RfiId, this.FileName, this.ObjectUrn);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public string RfiId;

			public string FileName;

			public string ObjectUrn;
		}

		private sealed class ListItemsState
		{
			internal List<Relationship> FetchRelatedItems()
			{
				// Sends the Payload string unchanged and returns the list of Relationship values
				// produced by UploadItemsBatch.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.UploadItemsBatch(ProjectIdAccessor.Invoke(this.Project), this.RfiId, this.Payload);
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;

			public string RfiId;

			public string Payload;
		}

		private sealed class GetProjectState
		{
			internal RfiAccessInfo FetchProject()
			{
				// Needs only the project id. The result is whatever GetProjectInfo returns.
				return new ForgeRfiClient(ClientAccessor.Call(this.Owner))
				.GetProjectInfo(ProjectIdAccessor.Invoke(this.Project));
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;
		}

		private sealed class FolderFetcher
		{
			internal UserProducts FetchFolder()
			{
				// Uses a JsonApiClient instead of a ForgeRfiClient and passes FolderPath to
				// GetDetails as it is.
				JsonApiClient client = new JsonApiClient(ClientAccessor.Call(this.Owner));
				return client.GetDetails(this.FolderPath);
			}

			public DocumentClient3 Owner;

			public string FolderPath;
		}

		private sealed class AttachmentUploader
		{
			internal void UploadAttachment()
			{
				JsonApiClient client = new JsonApiClient(ClientAccessor.Call(this.Owner));
				// The three strings go to Update in the order ProjectId, UserId, Permission.
				// Nothing is returned.
				client.Update(this.ProjectId, this.UserId,
				this.Permission);
			}

			public DocumentClient3 Owner;

			public string ProjectId;

			public string UserId;

			public string Permission;
		}

		private sealed class NameMatchFilter
		{
			internal bool MatchesName(string name)
			{
				// Passes the candidate name first and Pattern second. The comparison mode is flag
				// 88608 cast to StringComparison, so changing that flag changes how names are
				// matched.
				return PrefixCheck.Invoke
				(name, this.Pattern, (StringComparison)FeatureFlags.Get(88608));
			}

			public string Pattern;

			public Func<string, bool> matchPredicate;
		}

		private sealed class FolderNodeClosure
		{
			internal AccessProfile FetchUser()
			{
				// Builds a WebApiClient, not a ForgeRfiClient, and requests the account for the
				// stored project's id.
				return new WebApiClient(ClientAccessor.Call(this.Owner))
				.GetAccount(ProjectIdAccessor.Invoke(this.Project));
			}

			public DocumentClient3 Owner;

			public ForgeProject Project;
		}

		private sealed class FolderEntryFilterClosure
		{
			internal bool IsVersionVisible(SubmittalItem item)
			{
				// Mirrors CreateFolderTreeState.IsVisible for submittal items: only a zero from
				// SubmittalItemTypeReader reaches MatchesFilter, and other items fall back to flag
				// 88616.
				if ((int)SubmittalItemTypeReader.Invoke(item) == 0)
				{
					return (this.Owner.MatchesFilter
					(item, this.IncludeHidden) ? 1 : 0) ==
					FeatureFlags.Get(88612);
				}
				return FeatureFlags.Get(88616) != 0;
			}

			internal bool IsVersionAccessible(SubmittalItem item)
			{
				// Matches CreateFolderTreeState.IsAccessible for submittal items. Here the type is
				// compared with flag 88620, the matching branch uses flag 88624, and every other
				// type returns whether flag 88628 is nonzero.
				if ((int)SubmittalItemTypeReader.Invoke(item) == FeatureFlags.Get(88620))
				{
					return (this.Owner.MatchesFilter
					(item, this.IncludeHidden) ? 1 : 0) ==
					FeatureFlags.Get(88624);
				}
				return FeatureFlags.Get(88628) != 0;
			}

			public DocumentClient3 Owner;

			public bool IncludeHidden;
		}
	}
}
