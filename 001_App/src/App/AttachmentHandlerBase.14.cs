/*
 * Maps submittal headers and file types to display strings, decides whether an attachment's file
 * name belongs to a submittal, and merges or loads sync items through the project connection.
 * FindLocalizedValue and the two file-type tables rebuild their lookups on each call and fall back
 * to a fixed default when nothing matches. ContainsValue builds up to six candidate names from the
 * submittal's section number, number, revision and title, and compares them with the file name.
 * The load helpers put their inputs on a scope object and run its method under ExecuteWithRetry,
 * with a message that names the item.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Lookup order is an exact key label first, then a pattern match, then the first header.
        /// Every path returns the type's Value, and null when there are no headers.
        /// </summary>
        private string FindLocalizedValue(string text)
        {
            // The state object holds the stripped text and the label found for it, so its match
            // methods can be passed to FirstOrDefault as predicates.
            KeyLookupState lookupState = new KeyLookupState();
            lookupState.Suffix = StripMarkup(text);

            // When no key label exists, the exact-label search is skipped and the pattern search
            // runs next.
            if (KeyLabels.TryGetValue(lookupState.Suffix, out lookupState.Prefix)) {
                SubmittalType matchingHeader = SubmittalTypesCache.
                    FirstOrDefault(lookupState.MatchesPrefix);

                if (matchingHeader != null) {
                    return matchingHeader.Value;
                }
            }

            SubmittalType patternHeader = SubmittalTypesCache.
                FirstOrDefault(lookupState.MatchesPattern);

            if (patternHeader != null) {
                return patternHeader.Value;
            }

            SubmittalType defaultHeader = SubmittalTypesCache.FirstOrDefault();

            if (defaultHeader == null) {
                return null;
            }

            return defaultHeader.Value;
        }

        public string GetTranslatedText(string fileType)
        {
            // The table is built anew on every call, and the dictionary compares keys
            // case-sensitively, so a type is found only if its lowercased form equals a stored key
            // exactly.
            Dictionary<string, string> translations = new Dictionary<string, string>();

            translations.Add(StringTable2.Get(9834), StringTable2.Get(9834));
            translations.Add(StringTable2.Get(9230), StringTable2.Get(76347));
            translations.Add(StringTable2.Get(79760), StringTable2.Get(79779));
            translations.Add(StringTable2.Get(39871), StringTable2.Get(79095));
            translations.Add(StringTable2.Get(6682), StringTable2.Get(41408));
            translations.Add(StringTable2.Get(17790), StringTable2.Get(41408));
            translations.Add(StringTable2.Get(77841), StringTable2.Get(76383));
            translations.Add(StringTable2.Get(79786), StringTable2.Get(76383));
            translations.Add(StringTable2.Get(9845), StringTable2.Get(9845));

            string normalizedFileType;
            if (fileType == null) {
                normalizedFileType = null;
            } else {
                // ToLower uses the current culture, so the lowercased form can depend on the
                // machine's locale.
                normalizedFileType = fileType.ToLower();
            }

            string translatedText;
            // Null and unknown types both get the same default string, which is also the value
            // stored for two of the keys.
            if (normalizedFileType == null || !translations.TryGetValue(normalizedFileType, out translatedText)) {
                return StringTable2.Get(76383);
            }

            return translatedText;
        }

        public bool ContainsValue(Submittal2 file, Submittal submittal)
        {
            if (file == null || file.SubmittalFileName == null || submittal == null) {
                // When the file, its name or the submittal is missing, the result comes from a
                // feature flag and not from the data.
                return FeatureFlags.Get(14728) != 0;
            }

            SpecificationSection section = submittal.SpecificationSection;

            string sectionName;
            if (section == null) {
                sectionName = null;
            } else {
                sectionName = section.Number;
            }

            // A missing section or section number becomes an empty prefix, so the section-prefixed
            // candidates still form and then start with the separator.
            if (sectionName == null) {
                sectionName = "";
            }

            string sectionPrefix = sectionName;

            List<string> list = new List<string>();

            list.Add(submittal.Number);

            List<string> candidateNames = list;

            candidateNames.Add(sectionPrefix + StringTable2.Get(10358) + submittal.Number);

            // The format string receives the prefix, number and revision as arguments 0, 1 and 2,
            // and it decides which of them appear.
            string formattedName = string.Format(StringTable2.Get(77968), sectionPrefix, submittal.Number, submittal.Revision);
            candidateNames.Add(formattedName);

            // Title-based candidates are added for every title but one specific string, which
            // matches on number, section and revision alone.
            if (!string.IsNullOrEmpty(submittal.Title)) {
                if (submittal.Title != StringTable2.Get(41405)) {
                    candidateNames.Add(submittal.Number + StringTable2.Get(10361) + submittal.Title);

                    candidateNames.Add(sectionPrefix + StringTable2.Get(10358) + submittal.Number + StringTable2.Get(10361) + submittal.Title);

                    formattedName = string.Format(StringTable2.Get(79803), sectionPrefix, submittal.Number, submittal.Title, submittal.Revision);
                    candidateNames.Add(formattedName);
                }
            }

            // Matching is exact on the whole file name, ignoring case ordinally. A file name that
            // contains a candidate but also has other text will not match.
            return candidateNames.Contains(file.SubmittalFileName, System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This has the same lookup shape as GetTranslatedText but uses its own table. Null and
        /// unknown types return the default, which is also the value stored for the first key.
        /// </summary>
        private string GetFallbackText(string fileType)
        {
            Dictionary<string, string> fallbackTexts = new Dictionary<string, string>();

            fallbackTexts.Add(StringTable2.Get(79786), StringTable2.Get(12713));
            fallbackTexts.Add(StringTable2.Get(9230), StringTable2.Get(77455));
            fallbackTexts.Add(StringTable2.Get(6682), StringTable2.Get(71799));
            fallbackTexts.Add(StringTable2.Get(9845), StringTable2.Get(79834));
            fallbackTexts.Add(StringTable2.Get(79837), StringTable2.Get(79848));
            fallbackTexts.Add(StringTable2.Get(9834), StringTable2.Get(79851));

            string normalizedFileType;
            if (fileType == null) {
                normalizedFileType = null;
            } else {
                normalizedFileType = fileType.ToLower();
            }

            string fallbackText;
            if (normalizedFileType == null || !fallbackTexts.TryGetValue(normalizedFileType, out fallbackText)) {
                return StringTable2.Get(12713);
            }

            return fallbackText;
        }

        private Issue5 MergeSyncItem(
            Issue5 source,
            Issue5 target,
            bool useDefaultPath = false
        ) {
            // The helper's result is used as the change to send, and the source Id is set on it so
            // that the change refers to the source item.
            Issue5 trimmedChange = Talnelia._360Sync.WindowsSync.Utils.ObjectManipulationHelper.RemoveMatchingProperties<Issue5>(target, source);
            trimmedChange.Id = source.Id;

            // This check runs before useDefaultPath can overwrite the assignee, so it always sees
            // the assignee left after trimming.
            if (trimmedChange.AssignedTo != Convert.ToString(CurrentUser?.UserId)) {

                // The assignee type is set to the default value only when the source was assigned
                // to the current user and the trimmed change is not.
                if (!string.IsNullOrWhiteSpace(source.AssignedTo)) {
                    if (source.AssignedTo == Convert.ToString(CurrentUser?.UserId)) {
                        trimmedChange.AssignedToType = DefaultPath.Value;
                    }
                }
            }

            // This runs after the check above, so it replaces whatever assignee the trim left.
            if (useDefaultPath) {
                trimmedChange.AssignedTo = DefaultPath.Value;
            }

            // When the trimmed change is judged primitive, nothing is sent: the target's title is
            // logged and the source is returned as it is.
            if (IsPrimitiveValue(trimmedChange)) {
                Log?.Info(StringTable2.Get(79854) + target.Title + StringTable2.Get(79935));
                return source;
            }

            return Connection.GetOrAddItem(Project, trimmedChange);
        }

        private Issue5 MergeWithBase(Issue5 target) {
            // Unlike MergeSyncItem, this sends the target with no trimming and no assignee
            // handling.
            return Connection.FindOrCreateItem(Project, target);
        }

        private EntryState GetOrCreateValue(string key, string category) {
            // The scope carries this handler, the key and the category so that LoadResults can run
            // under ExecuteWithRetry. The retry message names the key.
            ItemLoadScope loadScope = new ItemLoadScope();
            loadScope.Owner = this;
            loadScope.Key = key;
            loadScope.Category = category;

            return ExecuteWithRetry<EntryState>(loadScope.LoadResults, StringTable2.Get(80008) + loadScope.Key);
        }

        private Submittal2 ResolveWithFallback(Submittal2 item) {
            // This follows the same pattern as GetOrCreateValue, with the item as the query
            // filter.
            FilterQueryScope queryScope = new FilterQueryScope();
            queryScope.Owner = this;
            queryScope.Filter = item;

            // The filter's Title is embedded in the retry message, so the item passed here must not
            // be null.
            return ExecuteWithRetry<Submittal2>(queryScope.QueryFilter, StringTable2.Get(80113) + queryScope.Filter.Title + StringTable2.Get(10441));
        }
    }
}
