/*
 * Turns issue and submittal attachments into FileMetadata2 records. GetOrCreateAttachment reuses a
 * cached version when the issue already lists a matching attachment. Otherwise it looks the file
 * up in the issue's folder and builds the metadata from that item. SaveAttachment checks the
 * submittal with IsAttachmentValid, registers the file, uploads it and fetches it again. It then
 * appends a SubmittalItem to the submittal and writes the submittal back into the DeviceFiles
 * list. SaveAttachment logs and rethrows its errors, while IsAttachmentValid logs them and returns
 * a value taken from FeatureFlags.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// The lookup has two stages. The loose MatchesTitle check only decides whether to log and
        /// try to reuse an attachment. Reuse needs an exact MatchesTitleExact hit that has a cached
        /// version; in every other case control falls through to the remote lookup.
        /// </summary>
        private FileMetadata2 GetOrCreateAttachment(FileEntry4 fileEntry, Issue5 change, string filePath)
        {
            // FindContext carries the file entry into the predicates that Any and FirstOrDefault
            // call.
            FindContext context = new FindContext();
            context.Title = fileEntry;
            if (Issue5AttachmentsReader.Access(change).Any(context.MatchesTitle))
            {
                InfoLogger.Access(AttachmentHandlerLogReader.Call(this), SingletonHolder0849.Call(StringTable2.Get(81921), FileEntry4FileNameReader.Access(context.Title)));
                // Takes the first cached version of the first exact title match; a null result
                // means a new record is built below.
                FileMetadata2 existing = CachedItemVersionsReader.Access(Issue5AttachmentsReader.Access(change).FirstOrDefault(context.MatchesTitleExact)).FirstOrDefault();
                if (existing != null)
                {
                    return existing;
                }
            }
            // The folder comes from the issue, and the item is looked up in it by filePath, with
            // DefaultPath.Value as the fallback argument.
            ForgeFolder2 folder = ResolveEntry(change);
            FileMetadata2 fileInfo = IssueQueryBuilder.Call(this).GetItemOrDefault(folder, filePath, DefaultPath.Value);
            List<Relationship> shares = IssueQueryBuilder.Call(this).ListItems(AttachmentHandlerProjectReader.Call(this), Issue5IdReader.Access(change), ResourceLinkIdReader.Access(MetadataItemLinkReader.Access(fileInfo)));
            FileMetadata2 result = new FileMetadata2();
            MetadataNameSetter.Set(result, ResponseItemReader.Access(fileInfo));
            ResourceLink link = MetadataItemLinkReader.Access(fileInfo);
            // The id source goes in order: the link id, then the item's own id, then
            // DefaultPath.Value when both are null.
            string linkId = link != null ? ResourceLinkIdReader.Call(link) : null;
            if (linkId == null)
            {
                linkId = FileMetadata2IdReader.Access(fileInfo);
            }
            string id;
            if (linkId == null)
            {
                id = DefaultPath.Value;
            }
            else
            {
                // The separator array size, the slot that is filled, the character stored and the
                // segment picked after splitting all come from FeatureFlags. Changing those values
                // changes which part of the link id ends up stored as the id.
                char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(15012));
                separators[FeatureFlags.Get(15016)] = (char)FeatureFlags.Get(15020);
                id = StringSplitter.Call(linkId, separators)[FeatureFlags.Get(15024)];
            }
            IdSetter.Access(result, id);
            FileMetadata2CreateTimeSetter.Access(result, SourceValueReader.Access(fileInfo));
            CreateUserNameSetter.Access(result, SecondaryValueReader.Access(fileInfo));
            FileMetadata2LastModifiedTimeSetter.Access(result, ModifiedDateReader.Access(fileInfo));
            ErrorReporter2.Access(result, VersionNumberReader.Access(fileInfo));
            return result;
        }

        /// <summary>
        /// Throws when the submittal is null or rejected, when the file can't be created or fetched
        /// again, or when the upload step fails. Every exception is logged in the catch block and
        /// rethrown.
        /// </summary>
        private FileMetadata2 SaveAttachment(FileEntry4 fileEntry, Submittal2 deviceFile, string filePath)
        {
            // The scope holds the submittal so that SameIdentity can compare DeviceFiles entries
            // against it later on.
            IdentityMatchScope scope = new IdentityMatchScope();
            scope.Other = deviceFile;
            try
            {
                if (scope.Other == null)
                {
                    throw InvalidOperationFactory.Call(StringTable2.Get(81994));
                }
                if (!IsAttachmentValid(scope.Other))
                {
                    throw InvalidOperationFactory.Call(StringTable2.Get(82216));
                }
                string fileName = FileNameExtractor.Call(filePath);
                string projectId = DefaultPath.Value;
                // projectId keeps DefaultPath.Value unless the entry's file id casts to a
                // SubmittalItem, in which case its category id is used. The same value feeds
                // FindFile and the AttachmentType choice further down.
                SubmittalItem record = ProjectRecordCast.AsProjectRecord(FileIdReader.Access(fileEntry));
                if (record != null)
                {
                    projectId = record != null ? SubmittalItemCategoryIdReader.Call(record) : DefaultPath.Value;
                }
                Attachment3 created = IssueQueryBuilder.Call(this).FindFile(AttachmentHandlerProjectReader.Call(this), Submittal2IdReader.Access(scope.Other), fileName, projectId);
                if (created == null)
                {
                    throw ExceptionFactory.Call(SingletonHolder0849.Call(StringTable2.Get(82442), fileName));
                }
                // If RunGuarded returns false for the local path and the created file's URL, the
                // file is looked up once more and an exception naming the file is thrown.
                if (!IssueQueryBuilder.Call(this).RunGuarded(filePath, Attachment3UrlReader.Access(created)))
                {
                    Attachment3 discarded = IssueQueryBuilder.Call(this).FindFileOrDefault(AttachmentHandlerProjectReader.Call(this), Submittal2IdReader.Access(scope.Other), Attachment3IdReader.Access(created), FeatureFlags.Get(15028) != 0);
                    throw ExceptionFactory.Call(ThreeStringConcatenator.Call(StringTable2.Get(82521), fileName, StringTable2.Get(82566)));
                }
                // Fetches the file again after a successful upload, and the returned record is
                // built from this fetched object.
                Attachment3 uploaded = IssueQueryBuilder.Call(this).FindFileOrDefault(AttachmentHandlerProjectReader.Call(this), Submittal2IdReader.Access(scope.Other), Attachment3IdReader.Access(created), FeatureFlags.Get(15032) != 0);
                if (uploaded == null)
                {
                    throw ExceptionFactory.Call(SingletonHolder0849.Call(StringTable2.Get(82589), fileName));
                }
                // Creates the attachment list on first use so the append below always has a list
                // to add to.
                if (AttachmentListReader.Access(scope.Other) == null)
                {
                    Submittal2AttachmentsSetter.Access(scope.Other, SubmittalItemListFactory.Call());
                }
                SubmittalItem item = new SubmittalItem();
                SubmittalItemIdSetter.Access(item, Attachment3IdReader.Access(uploaded));
                SubmittalItemDisplayNameSetter.Access(item, Attachment3IdReader.Access(uploaded));
                SubmittalItemCreateTimeSetter.Access(item, AttachmentChangedAtReader.Access(uploaded));
                SubmittalItemCreateTimeSetter.Access(item, AttachmentDateReader.Access(uploaded));
                SubmittalItemSubmittalIdSetter.Access(item, Submittal2IdReader.Access(scope.Other));
                SubmittalItemSubmittalTitleSetter.Access(item, SubmittalTitleSource.Access(scope.Other));
                // AttachmentType is chosen by checking projectId against a string-table entry, and
                // the two possible values come from FeatureFlags.
                AttachmentTypeSetter.Access(item, (AttachmentType)(FlagChecker.Call(projectId, StringTable2.Get(79834)) ? FeatureFlags.Get(15040) : FeatureFlags.Get(15036)));
                ListItemAppender.Invoke(AttachmentListReader.Access(scope.Other), item);
                // Finds the submittal's position in DeviceFiles by identity. The entry at that
                // position is replaced only when the index differs from the FeatureFlags value it
                // is compared with.
                int attachmentIndex = PredicateIndexFinder.Call(DeviceFilesReader.Call(this), new Predicate<Submittal2>(scope.SameIdentity));
                if (attachmentIndex != FeatureFlags.Get(15044))
                {
                    // Update the attachment in the list.
                    ListIndexItemReplacer.Call(DeviceFilesReader.Call(this), attachmentIndex, scope.Other);
                }
                FileMetadata2 result = new FileMetadata2();
                MetadataNameSetter.Set(result, fileName);
                IdSetter.Access(result, Attachment3IdReader.Access(uploaded));
                FileMetadata2CreateTimeSetter.Access(result, AttachmentChangedAtReader.Access(uploaded));
                // When CurrentUser is null, the creator name is set to null.
                CreateUserNameSetter.Access(result, CurrentUser?.UserName);
                // Uses the attachment's own date when it has one and falls back to Clock.Call()
                // when it does not.
                DateTime? uploadedDate = uploaded != null ? AttachmentDateReader.Call(uploaded) : null;
                FileMetadata2LastModifiedTimeSetter.Access(result, NullablePresenceChecker.Call(ref uploadedDate) ? DateValue.Call(ref uploadedDate) : Clock.Call());
                return result;
            }
            catch (Exception ex)
            {
                InfoLogger.Access(AttachmentHandlerLogReader.Call(this), SingletonHolder0849.Call(StringTable2.Get(82668), ExceptionMessageGetter.Access(ex)));
                // A bare throw keeps the original stack trace after the message is logged.
                throw;
            }
        }

        /// <summary>
        /// The status check runs first and returns before the permitted-action result is
        /// considered. Any exception, including one from reading a null submittal, is caught and
        /// turned into a FeatureFlags-derived result.
        /// </summary>
        private bool IsAttachmentValid(Submittal2 deviceFile)
        {
            try
            {
                // anyMatch stays null when the submittal or its action list is null, and
                // NullableBoolValueReader then turns it into a plain bool.
                bool? anyMatch = null;
                if (deviceFile != null)
                {
                    List<WorkflowAction> actions = Submittal2PermittedActionsReader.Call(deviceFile);
                    if (actions != null)
                    {
                        anyMatch = actions.Any(Selectors.Instance.IsCancelled);
                    }
                }
                bool hasMatch = NullableBoolValueReader.Call(ref anyMatch);
                // A status that matches the string-table entry logs a warning with the submittal's
                // type and title. It then returns straight away, whatever the actions were.
                if (FlagChecker.Call(Submittal2StatusReader.Access(deviceFile), StringTable2.Get(41408)))
                {
                    WarningLogger.Access(AttachmentHandlerLogReader.Call(this), FourStringConcatenator.Call(StringTable2.Get(82745), Submittal2TypeIdReader.Access(deviceFile), StringTable2.Get(82830), SubmittalTitleSource.Access(deviceFile)));
                    return FeatureFlags.Get(15048) != 0;
                }
                // If no permitted action passed IsCancelled, a warning naming the current user and
                // the submittal title is logged.
                if (!hasMatch)
                {
                    WarningLogger.Access(AttachmentHandlerLogReader.Call(this), FourStringConcatenator.Call(StringTable2.Get(82837), CurrentUser?.UserName, StringTable2.Get(82848), SubmittalTitleSource.Access(deviceFile)));
                    return FeatureFlags.Get(15052) != 0;
                }
                return FeatureFlags.Get(15056) != 0;
            }
            catch (Exception ex)
            {
                WarningLogger.Access(AttachmentHandlerLogReader.Call(this), SingletonHolder0849.Call(StringTable2.Get(82965), ExceptionMessageGetter.Access(ex)));
                return FeatureFlags.Get(15060) != 0;
            }
        }
    }
}
