/*
 * Provides the shared base for Procore-backed cloud file-system endpoints. Subclasses implement
 * the item, record and revision operations, and use the API client, logger and config held here.
 * Connect loads custom-field definitions into a cache. GetMetadata then reads a file's core
 * properties by reflection and walks its custom-field JSON, labelling each entry from that cache.
 * Before Connect runs, the cache is empty, so every custom entry gets a blank definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;
using WelvaVia.Logging;
using Newtonsoft.Json.Linq;

namespace App
{
    internal abstract class ProcoreEndPointBase : ICloudFileSystem
    {
        /// <summary>
        /// Set once by the constructor and shared with subclasses; nothing in this class reassigns
        /// them.
        /// </summary>
        protected ApiClient2 apiClient;
        protected Logger logger;
        protected ProcoreConfig config;

        public abstract FolderItem GetRfiItem(long itemId, long revisionId = 0L);

        public abstract FolderItem GetOrCreateRfiItem(long projectId, string title);

        public abstract bool HasItem(long recordId);

        public abstract bool IsItemReadOnly(long itemId);

        public abstract bool CanAttachFile(long itemId, string fileName);

        public abstract bool CanDeleteFile(long recordId, string fileName);

        public abstract void UpdateItemRevision(string path, long itemId, long recordId, long revisionId);

        public abstract FolderItem GetItemDetails(long itemId);

        public abstract FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo);

        public abstract FileVersion2 GetItemRecord(long recordId);

        /// <summary>
        /// Filled by Connect; GetMetadata looks up each JSON field id here. It starts empty, so
        /// every lookup misses until Connect has run.
        /// </summary>
        private List<CustomField> cachedItems = new List<CustomField>();
        /// <summary>
        /// Identity by default; RenamePaths replaces it.
        /// </summary>
        private Func<string, string> nameMapper = (string name) => name;

        protected ProcoreEndPointBase(ApiClient2 apiClient, Logger logger, ProcoreConfig config)
        {
            this.apiClient = apiClient;
            this.logger = logger;
            this.config = config;
        }

        public void RenamePaths(Func<string, string> mapper)
        {
            // A null mapper restores the identity mapper, so nameMapper is never null.
            nameMapper = mapper ?? (name => name);
        }

        public virtual void Connect()
        {
            var customFields = apiClient.Executor.ListDocuments();
            // A null listing is not fatal: a warning is logged and a factory-built list replaces
            // the cache, so later lookups always have a list to search.
            if (customFields is null)
            {
                ObjectWarningLogger.Invoke(logger, StringTable2.Get(96502));
                cachedItems = CustomFieldListFactory.Call();
            }
            else
            {
                cachedItems = customFields;
            }
            // Logged after either branch, including the fallback.
            InfoLogger.Invoke(logger, StringTable2.Get(96746));
        }

        public virtual bool TrySyncItem(bool force, FileEntry4 source, FileEntry4 target)
        {
            // Ignores all three arguments; the result depends only on whether the feature flag
            // value is nonzero.
            return FeatureFlags.Get(17948) != 0;
        }

        /// <summary>
        /// Retrieves Procore metadata for a specified file.
        /// </summary>
        /// <param name="file">The file object.</param>
        /// <param name="coreFields">Out dictionary containing key-value pairs of core metadata fields.</param>
        /// <param name="customFields">Out dictionary containing key-value pairs of custom property fields.</param>
        public void GetMetadata(ProjectFile file, out Dictionary<TypedName, string> coreFields, out Dictionary<TypedName, string> customFields)
        {
            coreFields = TypedNameMapFactory.Call();
            // With no key list, coreFields stays empty but is still assigned.
            if (FilterLookups.SubmittalStatusKeys is not null)
            {
                string propertyName = default;
                DateTime parsedDate = default;
                foreach (string fieldKey in FilterLookups.SubmittalStatusKeys)
                {
                    // Keys missing from the label table are skipped. The label found is used as a
                    // property name on the file's runtime type.
                    if (DictionaryValueTryGetter.Invoke(FilterLookups.SubmittalStatusLabels, fieldKey, ref propertyName))
                    {
                        PropertyInfo property = TypePropertyGetter.Invoke(ObjectTypeReader.Invoke(file), propertyName);
                        if (PropertyInequalityChecker.Call(property, PropertyInfoHolder.Property))
                        {
                            object rawValue = PropertyValueGetter.Invoke(property, file);
                            string value;
                            // A null property value still produces an entry, holding
                            // DefaultPath.Property, rather than being skipped.
                            if (rawValue == null) value = DefaultPath.Property;
                            else value = ServiceHolder077.Invoke(rawValue);

                            // DateTime and nullable DateTime properties are both reformatted. Text
                            // that fails to parse keeps its original form.
                            if (TypeEquality.Call(PropertyTypeReader.Invoke(property), TypeResolver2.Call(DateTimeTypeHandle.GetTypeHandle())) ||
                                TypeEquality.Call(PropertyTypeReader.Invoke(property), TypeResolver2.Call(NullableDateTimeTypeHandle.GetTypeHandle())))
                            {
                                if (DateTextParser.Call(value, ref parsedDate))
                                    value = DateFormatter.Call(ref parsedDate, StringTable2.Get(96809), CultureInfoProvider.Call());
                            }

                            // The key pairs the lookup key, not the property name, with the text
                            // of the property's type.
                            TypedName nameKey = new TypedName();
                            TypedNameNameSetter.Invoke(nameKey, fieldKey);
                            TypedNameTypeSetter.Invoke(nameKey, ServiceHolder077.Invoke(PropertyTypeReader.Invoke(property)));
                            DictionaryValueSetter.Invoke(coreFields, nameKey, value);
                        }
                    }
                }
            }
            // Assigned unconditionally, so callers always get a map even when the file has no
            // custom JSON.
            customFields = TypedNameMapFactory.Call();
            JObject customData = JObjectParser.AsJObject(ProjectFileCustomFieldsReader.Invoke(file) as JToken);
            // Entries are read only when the object holds more entries than the flag threshold.
            // For example, with a threshold of 0, any non-empty object qualifies, and an empty one
            // is ignored.
            if (customData is not null && customData.Count > FeatureFlags.Get(17952))
            {
                DateTime customDate = default;
                foreach (KeyValuePair<string, JToken?> pair in customData)
                {
                    KeyValuePair<string, JToken?> entry = pair;
                    long fieldId = 0;
                    // Entries whose value is not a JSON object are skipped and produce no map
                    // entry.
                    var fieldData = JObjectCaster.Cast(JsonPropertyValueReader.Call(ref entry));
                    if (fieldData is not null)
                    {
                        JToken? typeToken = JObjectPropertyReader.Invoke(fieldData, StringTable2.Get(96848));
                        string? fieldType = typeToken is null ? DefaultPath.Property : ServiceHolder077.Invoke(typeToken);
                        JToken? valueToken = JObjectPropertyReader.Invoke(fieldData, StringTable2.Get(96867));

                        // The id is derived from the JSON key and the length of
                        // FilterLookups.DefaultLabel. If LookupValue leaves it unset, fieldId
                        // stays 0 and is matched against cached ids as 0.
                        LookupValue.Call(ConfigReader.Invoke(JsonPropertyKeyReader.Call(ref entry), StringLengthReader.Invoke(FilterLookups.DefaultLabel)), ref fieldId);
                        // An id with no cached definition falls back to a new CustomField, so
                        // field is non-null from here on.
                        CustomField field = cachedItems.FirstOrDefault(cached => CustomFieldIdReader.Invoke(cached) == fieldId) ?? new CustomField();

                        string? fieldValue = DefaultPath.Property;
                        // An array value is joined from each element's named property, and
                        // elements lacking that property contribute null. An object value yields
                        // that same property. Any other non-null token is converted directly, and
                        // a missing value keeps the default.
                        JArray? valueArray = JArrayCastHelper.AsJArray(valueToken);
                        if (valueArray is not null)
                        {
                            fieldValue = StringSequenceJoiner.Call(StringTable2.Get(6883), valueArray.Select(item => TokenIndexer.Invoke(item, StringTable2.Get(96878)) is (JToken inner) ? ServiceHolder077.Invoke(inner) : null));
                        }
                        else
                        {
                            JObject? valueObject = JObjectParser.AsJObject(valueToken);
                            if (valueObject is not null)
                            {
                                fieldValue = JObjectPropertyReader.Invoke(valueObject, StringTable2.Get(96878)) is null ? DefaultPath.Property : ServiceHolder077.Invoke(JObjectPropertyReader.Invoke(valueObject, StringTable2.Get(96878)));
                            }
                            else if (valueToken is not null)
                            {
                                fieldValue = ServiceHolder077.Invoke(valueToken);
                            }
                        }

                        if (field is not null)
                        {
                            // Only fields whose type text passes FlagChecker against the DateTime
                            // type name are reformatted. They use a different format string than
                            // the core dates above.
                            if (FlagChecker.Call(fieldType, ServiceHolder077.Invoke(TypeResolver2.Call(DateTimeTypeHandle.GetTypeHandle()))))
                            {
                                if (DateTextParser.Call(fieldValue, ref customDate))
                                {
                                    // The reformatted date replaces fieldValue, so the custom map
                                    // stores the formatted text.
                                    fieldValue = DateFormatter.Call(ref customDate, StringTable2.Get(73772), CultureInfoProvider.Call());
                                }
                            }
                        }

                        // The label comes from the cached definition, or from a blank one when the
                        // id was not found.
                        TypedName nameKey = new TypedName();
                        TypedNameNameSetter.Invoke(nameKey, field is not null ? CustomFieldLabelReader.Call(field) : DefaultPath.Property);
                        TypedNameTypeSetter.Invoke(nameKey, fieldType ?? DefaultPath.Property);
                        DictionaryValueSetter.Invoke(customFields, nameKey, fieldValue ?? DefaultPath.Property);
                    }
                }
            }
        }

        /// <summary>
        /// The base holds nothing to release; subclasses may override this.
        /// </summary>
        public virtual void Disconnect()
        {
        }
    }
}
