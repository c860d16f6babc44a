/*
 * Creates remote file records for attachments and chooses the folder each record goes into.
 * BuildEntry finds the owning item, asks ResolvePagePath for a destination folder id, creates a
 * version record through the IssueQueryBuilder client, then calls StoreEntry to update that
 * record, and returns metadata built from the version. ResolvePagePath reuses a folder from the
 * handler's VersionSets list. When HasMatchingEntry reports that the target name already exists in
 * that folder, it switches to a cached or newly created folder. HasMatchingEntry and
 * ResolvePagePath each keep a per-handler cache keyed by path and suffix.
 */
namespace App {
    using WelvaVia.Logging;
    using WelvaVia;
    using Talnelia;
    using Talnelia._360Sync;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Web;
    using System.Windows.Forms;
    using System;
    using System.Dynamic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Transactions;
    using static Talnelia._360Sync.WindowsSync.FileSync;
    using Microsoft.Win32;
    using Newtonsoft.Json.Linq;

    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Returns metadata for the new version and throws if no owning file is found for itemId.
        /// Any exception leaving the body is passed through ExceptionUnwrapper before it is
        /// rethrown.
        /// </summary>
        private FileMetadata2 BuildEntry(Folder3 folder, string destination, string itemId, FileEntry4 entry = null)
        {
            try
            {
                // When SuffixMatcher matches destination against the folder's path, the folder is
                // replaced by the one BuildReport makes for destination, so the owner lookup below
                // searches that folder instead.
                if (SuffixMatcher.Invoke(destination, FolderPathReader.Apply(folder))) folder = BuildReport(destination);

                var file = IssueQueryBuilder.Invoke(this).FindOwner(folder, itemId);

                // sha and version start with fixed defaults and are replaced only when an owner
                // file exists; the else branch throws, so the defaults never reach the metadata.
                var sha = StringTable2.Get(41405);

                var version = OpaqueHolderC.Descriptor;

                if (file != null)
                {

                    // A destination that FlagChecker matches against the project container id, or
                    // against a fixed table string, falls back to DefaultPath.Value, which
                    // ResolvePagePath then receives as the folder suffix.
                    var target = (!FlagChecker.Invoke(destination, ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this))) && !FlagChecker.Invoke(destination, StringTable2.Get(75755))) ? destination : DefaultPath.Value;

                    var filePath = ResolvePagePath(target, entry);

                    // A single named field value is built and wrapped in a list so CreateRecord
                    // can attach it to the new record.
                    var fileSync = new FieldValue();

                    FieldValueNameSetter.Apply(fileSync, StringTable2.Get(75774));
                    FieldValueValueSetter.Apply(fileSync, UrnReferenceUrnReader.Apply(file));
                    FieldValueValueSetter.Apply(fileSync, FileEntry4FileNameReader.Apply(entry));

                    var client = IssueQueryBuilder.Invoke(this);
                    var fileSyncs = FieldValueListFactory.Invoke();
                    ListAppender.Apply(fileSyncs, fileSync);

                    // CreateRecord places the record in the folder id from ResolvePagePath under
                    // the project container; its record id becomes the revision reported in the
                    // metadata.
                    version = client.CreateRecord(filePath, fileSyncs, ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this)));

                    sha = VersionRecordIdReader.Apply(version);

                    // StoreEntry must run after CreateRecord because it updates the record by the
                    // version's id, and it throws if that update returns null.
                    StoreEntry(entry, version);

                }
                else
                {
                    throw ExceptionFactory.Invoke(StringTable2.Get(75781));
                }

                // Metadata is filled from the entry's file name and the created version;
                // DateOrDefaultReader takes the created date by ref and supplies the last-modified
                // time.
                var metadata = new FileMetadata2();


                MetadataNameSetter.Set(metadata, FileEntry4FileNameReader.Apply(entry));
                RevisionSetter.Apply(metadata, sha);

                FileMetadata2CreateTimeSetter.Apply(metadata, VersionIdReader.Apply(version));
                CreateUserNameSetter.Apply(metadata, VersionRecordCreatedByReader.Apply(version));

                var created = CreatedDateReader.Apply(version);
                FileMetadata2LastModifiedTimeSetter.Apply(metadata, DateOrDefaultReader.Invoke(ref created));

                return metadata;
            }
            catch (Exception ex)
            {
                throw ExceptionUnwrapper.Unwrap(ex);
            }
        }
        
        /// <summary>
        /// Returns the id of the folder a new record should go to. suffix comes from BuildEntry's
        /// target and is kept on the PathFilter. When the entry's file id casts to a renderer, it
        /// can change both the folder prefix and the name used for the collision check.
        /// </summary>
        private string ResolvePagePath(string suffix = null, FileEntry4 entry = null)
        {
            var resolution = new PathFilter();
            resolution.Suffix = suffix;

            var record = FileRecordAccessor.Invoke(this);

            var output = record == null ? null : FileRecordIdReader.Invoke(record);

            // A file record with an id short-circuits the whole lookup, so in that case neither
            // the prefix nor the suffix affects the result.
            if (output != null) return FileRecordIdReader.Apply(FileRecordAccessor.Invoke(this));

            // VersionSets is loaded from ListEntries only when it is empty; later calls reuse the
            // list, which this method also appends to.
            if (!VersionSetsReader.Invoke(this).Any())
            {
                AttachmentHandlerBaseVersionSetsSetter.Invoke(this, IssueQueryBuilder.Invoke(this).ListEntries(ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this))));
            }

            resolution.Prefix = StringTable2.Get(75830);

            // The prefix defaults to a fixed table string. It is replaced by the drawing set's
            // name, after InstanceHolder10610 and a string replacement, when the entry's file id
            // is a renderer with a non-empty set name.
            var driveTree = RendererCast.AsRenderer(entry != null ? FileIdReader.Invoke(entry) : null);

            if (driveTree != null && DrawingSetReader.Apply(driveTree) != null)
            {
                if (!StringNullOrEmptyChecker.Invoke(SetNameReader.Invoke(DrawingSetReader.Apply(driveTree))))
                {
                    var src = InstanceHolder10610.Apply(SetNameReader.Invoke(DrawingSetReader.Apply(driveTree)));

                    resolution.Prefix = StringReplacer.Invoke(src, StringTable2.Get(41748), StringTable2.Get(23353));

                    // When SuffixMatcher matches the replaced prefix against the source name, the
                    // source, the new prefix, both lengths and their difference are logged; for a
                    // 12-character source and a 9-character prefix the logged difference is 3.
                    if (SuffixMatcher.Invoke(resolution.Prefix, src))
                    {
                        var logger = AttachmentHandlerLogReader.Invoke(this);

                        var message = StringTable2.Get(75863);
                        var args = ArrayFactory.Create(FeatureFlags.Get(14264));
                        args[FeatureFlags.Get(14268)] = src;
                        args[FeatureFlags.Get(14272)] = StringLengthReader.Apply(src);
                        args[FeatureFlags.Get(14276)] = resolution.Prefix;
                        args[FeatureFlags.Get(14280)] = StringLengthReader.Apply(resolution.Prefix);
                        args[FeatureFlags.Get(14284)] = StringLengthReader.Apply(src) - StringLengthReader.Apply(resolution.Prefix);

                        InfoLogger.Apply(logger, MessageFormatter.Invoke(message, args));
                    }
                }
            }

            // The first folder in VersionSets that the filter's MatchesText accepts is reused. If
            // none matches, a folder is created at the end of the method from the prefix and
            // suffix and added to the list.
            var folder = VersionSetsReader.Invoke(this).FirstOrDefault(resolution.MatchesText);

            if (folder != null)
            {
                var tree = RendererCast.AsRenderer(entry != null ? FileIdReader.Invoke(entry) : null);

                var destination = tree != null ? ProjectFileNameReader.Apply(tree) : DefaultPath.Value;

                if (!StringNullOrEmptyChecker.Invoke(destination))
                {
                    // A name already present in the chosen folder sends the record elsewhere:
                    // first to a previously created overflow folder for the same prefix and
                    // suffix, otherwise to a new one.
                    if (HasMatchingEntry(destination, BadgePathReader.Apply(folder), resolution.Suffix))
                    {
                        // The cache key joins the prefix, a fixed separator and the suffix, so
                        // overflow folders are remembered per prefix and suffix pair.
                        var key = ThreeStringConcatenator.Invoke(resolution.Prefix, StringTable2.Get(48177), resolution.Suffix);
                        var cached = default(string);

                        if (DictionaryValueTryGetter.Apply(RunUpdateVersionSetIdsReader.Invoke(this), key, ref cached))
                        {
                            // The cached folder is used only while it does not already contain the
                            // name; otherwise a fresh folder is made.
                            if (!HasMatchingEntry(destination, cached, resolution.Suffix))
                            {
                                return cached;
                            }
                        }

                        // The new folder's name is formatted from the prefix together with the
                        // current Clock value.
                        var relative = InstanceHolder1332.Format(StringTable2.Get(76057), resolution.Prefix, Clock.Invoke());

                        var created = IssueQueryBuilder.Invoke(this).GetEntry(ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this)), relative, resolution.Suffix);

                        // The new folder is appended to VersionSets and recorded under the key, so
                        // the next collision for this pair checks it first.
                        ListAppender.Apply(VersionSetsReader.Invoke(this), created);
                        DictionaryEntryAdder.Apply(RunUpdateVersionSetIdsReader.Invoke(this), key, BadgePathReader.Apply(created));

                        return BadgePathReader.Apply(created);
                    }
                }

                // With no collision, or with no name to check, the matched folder is kept.
                return BadgePathReader.Apply(folder);
            }

            folder = IssueQueryBuilder.Invoke(this).GetEntry(ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this)), resolution.Prefix, resolution.Suffix);

            ListAppender.Apply(VersionSetsReader.Invoke(this), folder);

            return BadgePathReader.Apply(folder);
        }

        /// <summary>
        /// Reports whether the folder at parentPath already holds a document whose name matches
        /// name after DocumentClient3.NormalizeKey.
        /// </summary>
        private bool HasMatchingEntry(string name, string parentPath, string suffix = null)
        {

                            var resolution = new MatchContext();

                            // With an empty name or parent path, no listing is made and the answer
                            // is the fixed flag comparison.
                            if (StringNullOrEmptyChecker.Invoke(name) || StringNullOrEmptyChecker.Invoke(parentPath)) return FeatureFlags.Get(14288) != 0;

                            var key = ThreeStringConcatenator.Invoke(parentPath, StringTable2.Get(48177), suffix);
                            var allFiles = default(List<Document2>);
                            // Listings are cached in EntryCache per parent path and suffix, so a
                            // folder is queried through LoadEntries once and later checks reuse
                            // that list.
                            if (!DictionaryValueTryGetter.Invoke(EntryCacheAccessor.Invoke(this), key, ref allFiles))
                            {
                                allFiles = IssueQueryBuilder.Invoke(this).LoadEntries(AttachmentHandlerProjectReader.Invoke(this), parentPath, suffix);
                                DictionaryValueSetter.Invoke(EntryCacheAccessor.Invoke(this), key, allFiles);
                            }

                            resolution.Pattern = DocumentClient3.NormalizeKey(name);

                            return allFiles.Any(resolution.MatchesName);
        }

        /// <summary>
        /// Updates the freshly created version record with a parent id, path and target taken from
        /// the entry; BuildEntry calls it right after CreateRecord.
        /// </summary>
        private void StoreEntry(FileEntry4 entry, VersionRecord version)
        {


            // By default the entry's file name is split into a head, used as the parent id, and
            // the rest, used as the path, while the target is a fixed table string.
            var (parentId, path) = TextSplitter.SplitHeadAndRest(FileEntry4FileNameReader.Apply(entry));
            var target = StringTable2.Get(75830);




            var driveTree = RendererCast.AsRenderer(FileIdReader.Apply(entry));

            if (driveTree != null)
            {
                // A renderer with a non-empty ZealHolder value overrides all three: the path comes
                // from that value, and both the parent id and the target come from the renderer's
                // project file name.
                if (!StringNullOrEmptyChecker.Invoke(ZealHolder.Apply(driveTree)))
                {
                    path = ZealHolder.Apply(driveTree);
                    parentId = ProjectFileNameReader.Apply(driveTree);
                    target = ProjectFileNameReader.Apply(driveTree);
                }
            }

            if (path != null)
            {
                // A path longer than the configured limit is logged with its length and then
                // shortened by InstanceHolder0688 using two configured values; a null path skips
                // this step.
                if (StringLengthReader.Invoke(path) > FeatureFlags.Get(14292))
                {
                    var logger = AttachmentHandlerLogReader.Invoke(this);

                    if (logger != null)
                    {
                        InfoLog.Invoke(logger, StringTable2.Get(76104), FeatureFlags.Get(14296), StringLengthReader.Apply(path), path);
                    }

                    path = InstanceHolder0688.Apply(path, FeatureFlags.Get(14300), FeatureFlags.Get(14304));
                }
            }

            var file = IssueQueryBuilder.Invoke(this).UpdateRecord(ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this)), VersionRecordIdReader.Apply(version), parentId, path, target);

            // A null result from UpdateRecord throws the same failure as a missing owner in
            // BuildEntry; otherwise the record's value is read back through ReadValue.
            if (file != null)
            {
                IssueQueryBuilder.Invoke(this).ReadValue(ForgeProjectContainerIdReader.Apply(AttachmentHandlerProjectReader.Invoke(this)), VersionRecordIdReader.Apply(version));
            }
            else
            {
                throw ExceptionFactory.Invoke(StringTable2.Get(75781));
            }
        }

        /// <summary>
        /// Looks up a node by key and name through the client, and rethrows failures through
        /// ExceptionUnwrapper as BuildEntry does.
        /// </summary>
        private ForgeFolder2 GetItemInfo(string key, string name)
        {

            try
            {
                return IssueQueryBuilder.Invoke(this).FindNode(key, name);
            }
            catch (Exception ex)
            {
                throw ExceptionUnwrapper.Unwrap(ex);
            }
        }
    }
}
