/*
 * Exposes two cleanup-path properties, builds attribute maps for a file's metadata, lists names
 * and child entries for the current connection kind, and implements IIntegrationSource by
 * forwarding each explicit member to one public method. CollectMetadata reads two name lists from
 * the object returned by UploadCacheSentinel and fills one map per list. GetPropertyNames picks
 * its source collection by comparing the value from HandlerConnectionTypeReader against
 * FeatureFlags values. Most lookups go through IssueQueryBuilder, and several methods pass caught
 * exceptions through ExceptionUnwrapper.Unwrap before rethrowing.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        
        /// <summary>
        /// Plain pass-through to downloadFileToCleanup with no validation, so null or an empty
        /// string is stored as given.
        /// </summary>
        public string DownloadFile_ToCleanup
        {
            get {
                return downloadFileToCleanup;
            }
            set {
                downloadFileToCleanup = value;
            }
        }
        
        /// <summary>
        /// The same array reference is stored and returned, so a caller that changes its elements
        /// changes what this object holds.
        /// </summary>
        public string[] AdditionalFiles_ToCleanup
        {
            get {
                return additionalFilesToCleanup;
            }
            set {
                additionalFilesToCleanup = value;
            }
        }

        /// <summary>
        /// Both out maps are assigned on every path, and each stays empty when its configured name
        /// list is null. Keys are new AttributeDefinition objects carrying the configured name and
        /// a type text.
        /// </summary>
        private void CollectMetadata(FileMetadata2 fileMetadata, string name, List<CustomAttribute3> attributes, out Dictionary<AttributeDefinition, string> primaryValues, out Dictionary<AttributeDefinition, string> attributeValues)
        {
            primaryValues = DictionaryFactory.Invoke();
            List<string>.Enumerator enumerator;
            
            // The name list is fetched again at each use rather than kept in a local.
            if (AttributeConfigPropertyNamesReader.Call(UploadCacheSentinel.Invoke(this)) != null)
            {
                enumerator = EnumeratorProvider.Call(AttributeConfigPropertyNamesReader.Call(UploadCacheSentinel.Invoke(this)));
                try
                {
                    // The List enumerator is a struct, so it is passed by ref to step and read the
                    // same instance, and the finally block disposes that instance.
                    while (ListEnumeratorStepper.Invoke(ref enumerator))
                    {
                        var propertyName = ListEnumeratorCurrentReader.Invoke(ref enumerator);
                        string mappedName = null;
                        
                        // A configured name with no entry in ReplacementsQuaternary is skipped and
                        // adds nothing to primaryValues.
                        if (DictionaryValueTryGetter.Call(ReplacementTables.ReplacementsQuaternary, propertyName, ref mappedName))
                        {
                            // The replacement name, not the configured name, is looked up as a
                            // property on fileMetadata's runtime type.
                            var property = TypePropertyGetter.Call(ObjectTypeReader.Call(fileMetadata), mappedName);
                            // Only a property that differs from PropertyInfoHolder.Property is
                            // read; otherwise the name contributes nothing.
                            if (PropertyInequalityChecker.Invoke(property, PropertyInfoHolder.Property))
                            {
                                var rawValue = PropertyValueGetter.Call(property, fileMetadata);
                                // A null property value becomes DefaultPath.Value; any other value
                                // is converted to text by ServiceHolder077.
                                var value = rawValue == null ? DefaultPath.Value : ServiceHolder077.Call(rawValue);
                                // Only non-empty text is tried as a date; text that parses is
                                // rewritten with the format from StringTable2.Get(73772) and the
                                // culture from CultureInfoProvider, and other text is kept
                                // unchanged.
                                if (!StringNullOrEmptyChecker.Invoke(value))
                                {
                                    var date = default(DateTime);
                                    if (DateTextParser.Invoke(value, ref date))
                                    {
                                        value = DateFormatter.Invoke(ref date, StringTable2.Get(73772), CultureInfoProvider.Invoke());
                                    }
                                }
                                
                                // The key keeps the configured name, while its type text comes
                                // from the property's declared type.
                                var definition = new AttributeDefinition();
                                NameSetter.Call(definition, propertyName);
                                AttributeTypeSetter.Call(definition, ServiceHolder077.Call(PropertyTypeReader.Call(property)));
                                AttributeValueMapWriter.Call(primaryValues, definition, value);
                            }
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                
                // This extra entry is added only inside the non-null branch; it maps the name from
                // StringTable2.Get(73811) to the name argument and leaves the definition's type
                // unset.
                if (ContainsChecker.Call(AttributeConfigPropertyNamesReader.Call(UploadCacheSentinel.Invoke(this)), StringTable2.Get(73811)))
                {
                    var nameDefinition = new AttributeDefinition();
                    NameSetter.Call(nameDefinition, StringTable2.Get(73811));
                    AttributeValueMapWriter.Call(primaryValues, nameDefinition, name);
                }
            }
            
            attributeValues = DictionaryFactory.Invoke();
    		
            if (AttributeConfigAttributeNamesReader.Call(UploadCacheSentinel.Invoke(this)) != null)
            {
                enumerator = EnumeratorProvider.Call(AttributeConfigAttributeNamesReader.Call(UploadCacheSentinel.Invoke(this)));
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref enumerator))
                    {
                        // Each configured attribute name becomes a NameFilter whose MatchesName is
                        // the FirstOrDefault predicate, so only the first matching attribute is
                        // used. When nothing matches, a blank CustomAttribute3 stands in, so every
                        // configured name still gets an entry. The attributes list must not be
                        // null, because FirstOrDefault throws on a null source.
                        var filter = new NameFilter { Value = ListEnumeratorCurrentReader.Invoke(ref enumerator) };
                        var attribute = attributes.FirstOrDefault(filter.MatchesName) ?? new CustomAttribute3();
                        var attributeValue = CustomAttribute3ValueReader.Call(attribute);
                        if (!StringNullOrEmptyChecker.Invoke(attributeValue))
                        {
                            var date = default(DateTime);
                            if (DateTextParser.Invoke(attributeValue, ref date))
                            {
                                attributeValue = DateFormatter.Invoke(ref date, StringTable2.Get(73772), CultureInfoProvider.Invoke());
                            }
                        }
                        
                        var definition = new AttributeDefinition();
                        NameSetter.Call(definition, filter.Value);
                        // Here the type text comes from the matched attribute, not from a
                        // reflected property.
                        AttributeTypeSetter.Call(definition, CustomAttribute3TypeReader.Call(attribute));
                        AttributeValueMapWriter.Call(attributeValues, definition, attributeValue);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
    	}
        
        /// <summary>
        /// This returns names for the source kind chosen by HandlerConnectionTypeReader, and each kind reads
        /// its own collection. A kind that matches none of the checked flags falls through to the
        /// owner list.
        /// </summary>
        public string[] GetPropertyNames(string extension, string key = null, bool firstFlag = false, bool secondFlag = false)
        {
            // Any exception from the lookups goes to ExceptionUnwrapper.Unwrap, and whatever it
            // returns is thrown in its place.
            try
            {
                if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(14040))
                {
                    // Each Selectors delegate is created on first use and cached in a static field
                    // through the ?? assignment, so later calls reuse it.
                    return FolderChildrenAccessor.Call(CurrentForgeSubmittalFolderReader.Invoke(this)).Select(Selectors.GetUrn ?? (Selectors.GetUrn = Selectors.Instance.GetUrnText)).ToArray();
                }
                
                if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(14044))
                {
                    return ConflictPolicyChildFoldersReader.Call(CurrentForgeRfiFolderReader.Invoke(this)).Select(Selectors.GetUrnKey ?? (Selectors.GetUrnKey = Selectors.Instance.GetDisplayId)).ToArray();
                }
                
                if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(14048))
                {
                    return LoadResultList.Call(ValuesAccessor.Invoke(this)).Select(Selectors.GetCreatorName ?? (Selectors.GetCreatorName = Selectors.Instance.GetCreatorText)).ToArray();
                }
                
                if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(14052))
                {
                    // Only this kind is sorted, using the comparer from OrdinalIgnoreCaseComparerReader, before the
                    // names are projected.
                    return Folder3DocumentsReader.Call(CurrentForgeSheetsReader.Invoke(this)).OrderBy(Selectors.GetMimeType ?? (Selectors.GetMimeType = Selectors.Instance.GetMimeText), OrdinalIgnoreCaseComparerReader.Invoke()).Select(Selectors.GetSize ?? (Selectors.GetSize = Selectors.Instance.GetSizeText)).ToArray();
                }
                
                // Reached for any connection kind that matches none of the four flags.
                return ForgeFolder2ProjectHierarchyReader.Call(CurrentForgeFolderReader.Invoke(this)).Select(Selectors.GetOwner ?? (Selectors.GetOwner = Selectors.Instance.GetOwnerText)).ToArray();
            }
            catch (Exception exception)
            {
                throw ExceptionUnwrapper.Unwrap(exception);
            }
        }

        /// <summary>
        /// Queries the children of key under the id from IdAccessor and maps each result to a
        /// ChildItem through CreateFromIdentifier.
        /// </summary>
        public ChildItem[] GetChildrenOf(string key)
        {
            return IssueQueryBuilder.Invoke(this).FindChildren(IdAccessor.Invoke(this), key).Select(Selectors.CreateFromId ?? (Selectors.CreateFromId = Selectors.Instance.CreateFromIdentifier)).ToArray();
        }
        
        public ChildItem[] LoadChildNodes(string parentName = null)
        {
            // The first project whose data matches parentName is used; the default null is passed
            // to MatchesPattern as it is.
            var filter = new ItemFilter { Pattern = parentName };
            var item = IssueQueryBuilder.Invoke(this).ListProjects().FirstOrDefault(filter.MatchesPattern);
            // A name that matches no item gives no children.
            if (item == null)
            {
                return new ChildItem[0];
            }
            // The hub id is set and the project saved before the children are mapped, and both
            // side effects happen only when a project matches.
            HubIdSetter.Invoke(this, ForgeItemIdReader.Call(item));
            IssueQueryBuilder.Invoke(this).SaveProject(item);
            return ForgeItemDetailsReader.Call(item).Select(Selectors.CreateFromUrn ?? (Selectors.CreateFromUrn = Selectors.Instance.CreateCopy)).ToArray();
        }
        
        public string GetItemValue(string key = null)
        {
            // When FlagChecker accepts key against the current project's container id, the current
            // project's name is returned without a query.
            if (FlagChecker.Invoke(key, ForgeProjectContainerIdReader.Call(AttachmentHandlerProjectReader.Invoke(this))))
            {
                return ForgeProjectNameReader.Call(AttachmentHandlerProjectReader.Invoke(this));
            }
            
            var project = IssueQueryBuilder.Invoke(this).GetFile(IdAccessor.Invoke(this), key);
            // A key that GetFile cannot resolve gives null instead of throwing here.
            return project == null ? null : ForgeProjectNameReader.Invoke(project);
        }
        
        public void UpdateItem(string key)
        {
            // The file found for key is passed to ProjectAssigner as it is, including a null
            // result when none is found.
            ProjectAssigner.Invoke(this, IssueQueryBuilder.Invoke(this).GetFile(IdAccessor.Invoke(this), key));
        }
    
        public void SynchronizeFiles()
        {
            // The file is removed using the current path before the path is reset, so reversing
            // these two calls would remove the default path instead. The second argument is true
            // only when FeatureFlags.Get(14248) is non-zero.
            Talnelia._360Sync.WindowsSync.FileSync.RemoveFile(PathAccessor.Invoke(this), FeatureFlags.Get(14248) != 0);
            PathSetter.Invoke(this, DefaultPath.Value);
        }

        /// <summary>
        /// The explicit members forward one-to-one, and their names differ from their targets:
        /// Cleanup runs SynchronizeFiles, RemoveFile runs UpdateItem, which assigns a project, and
        /// GetFolderPath returns GetItemValue's name lookup.
        /// </summary>
        string[] IIntegrationSource.ListFileNames(string extension, string key, bool firstFlag, bool secondFlag)
        {
            return GetPropertyNames(extension, key, firstFlag, secondFlag);
        }

        void IIntegrationSource.Cleanup()
        {
            SynchronizeFiles();
        }

        void IIntegrationSource.RemoveFile(string key)
        {
            UpdateItem(key);
        }

        string IIntegrationSource.GetFolderPath(string key)
        {
            return GetItemValue(key);
        }

        ChildItem[] IIntegrationSource.GetEntries(string key)
        {
            return GetChildrenOf(key);
        }

        ChildItem[] IIntegrationSource.GetAllEntries(string parentName)
        {
            return LoadChildNodes(parentName);
        }

        /// <summary>
        /// Delegates to ProcessEntry with entry placed first and passes any exception through
        /// ExceptionUnwrapper.Unwrap.
        /// </summary>
        private FileMetadata2 ResolveItem(string path, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo, FileEntry4 entry = null)
        {
            try
            {
                return ProcessEntry(entry, path, syncInfo);
            }
            catch (Exception exception)
            {
                throw ExceptionUnwrapper.Unwrap(exception);
            }
        }
        
        /// <summary>
        /// Same shape as ResolveItem, but calls OpenEntry, and syncInfo is optional here with the
        /// type's default value.
        /// </summary>
        private FileMetadata2 ResolveItemWithDefaults(string path, FileEntry4 entry = null, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo = default)
        {
            try
            {
                return OpenEntry(entry, path, syncInfo);
            }
            catch (Exception exception)
            {
                throw ExceptionUnwrapper.Unwrap(exception);
            }
        }
    }
}
