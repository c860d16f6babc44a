/*
 * Sets up the starting state for this part of the handler: each instance gets empty caches, lookup
 * maps and pending-work lists, a default file-name separator and an array of names to ignore. A
 * static constructor builds one key-to-label map that all instances share. The Connection property
 * reads and writes the projectSettings field directly.
 */
using System.Collections.Generic;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        protected AttachmentHandlerBase()
        {
            rfiCache = new List<Issue5>();
            submittalCache = new List<Submittal2>();
            submittalTypesCache = new List<SubmittalType>();
            submittalSpecsCache = new List<EntryState>();
            submittalResponsesCache = new List<AttributeOption>();
            // Unlike the other dictionaries here, folderNames compares its keys with the comparer
            // from ComparerProvider.
            folderNames = new Dictionary<string, string>(ComparerProvider.GetComparer());
            // Default file-name separator, set before any sync work reads fileNameSeparator.
            fileNameSeparator = StringTable2.Get(23353);
            photoCache = new List<FileMetadata4>();
            sheetsCache = new List<Document2>();
            versionSets = new List<IssuedBadge>();
            sheetsByVersionSetCache = new Dictionary<string, List<Document2>>();
            runUpdateVersionSetIds = new Dictionary<string, string>();
            sheetUploads = new Dictionary<string, List<FieldValue>>();
            pendingChanges = new List<Issue5>();
            deviceFiles = new List<Submittal2>();
            fileNames2 = new Dictionary<string, string>();
            fileFlags = new Dictionary<string, bool>();
            rfiOfficialResponses = new Dictionary<string, string>();
            fileSyncInfos = new List<Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo>();

            int[] nameIds =
            {
                84101, 84110, 84119, 84128, 84137, 84146, 84155, 84164, 84173, 84186,
                84195, 84204, 84221, 84236, 84245, 84254, 84263, 69321, 69312, 84270,
                84279, 84288, 84297, 84306, 69208, 69217, 84315, 84324, 84333, 84342,
                84351, 84360, 84369, 69285, 84378, 84387, 84396, 84405, 84414, 84423,
                84432, 84441, 84450, 84459, 84468, 84477, 84486, 84495, 84504, 84513,
                84522, 84531, 84540, 84549, 84558, 84567, 84576, 84585, 84594, 84603,
                84612, 84621, 84630, 84639, 84648, 84657, 84666, 84675, 84684, 84693,
                84702, 84711, 84718, 84727, 84736, 84745, 84754, 84763, 84772, 84779,
                84788, 84797, 84816, 84825, 84834, 84843, 84858, 84865, 84874, 84883,
                84892, 84901
            };
            // The array's length comes from FeatureFlags.Get(15296), not from nameIds.Length, so
            // it must be large enough for every index the loop below writes.
            string[] names = StringArrayFactory.CreateStringArray(FeatureFlags.Get(15296));
            for (int k = 0; k < nameIds.Length; k++)
            {
                // Entry k goes to the slot given by FeatureFlags.Get(15300 + 4 * k), for example
                // 15300 for k = 0 and 15304 for k = 1, so slot order need not match nameIds order;
                // an index outside the array throws.
                names[FeatureFlags.Get(15300 + 4 * k)] = StringTable2.Get(nameIds[k]);
            }
            // The field is assigned only after every slot has been written.
            ignoredNames = names;
        }

        /// <summary>
        /// Runs once per type, before the first use of AttachmentHandlerBase, so KeyLabels is
        /// shared by every instance.
        /// </summary>
        static AttachmentHandlerBase()
        {
            Dictionary<string, string> labels = StringMapFactory.CreateDictionary();
            // Most entries map a string to itself; the exceptions below map one key to a different
            // string.
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(84910), StringTable2.Get(84910));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(84931), StringTable2.Get(84931));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(84956), StringTable2.Get(84956));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(84983), StringTable2.Get(84983));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(84992), StringTable2.Get(84992));
            // This entry maps one key to a different string.
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85005), StringTable2.Get(85022));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85041), StringTable2.Get(85041));
            // This line and the next map two strings to each other in both directions.
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85052), StringTable2.Get(85075));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85075), StringTable2.Get(85052));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85112), StringTable2.Get(85112));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85147), StringTable2.Get(85147));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85162), StringTable2.Get(85162));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85175), StringTable2.Get(85175));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85192), StringTable2.Get(85192));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85215), StringTable2.Get(85215));
            DictionaryEntryAdder.AddEntry(labels, StringTable2.Get(85232), StringTable2.Get(85232));
            // KeyLabels is set only after all entries have been added.
            KeyLabels = labels;
        }

        /// <summary>
        /// Getting or setting Connection reads or replaces projectSettings directly, with no
        /// checks, so a new value is what any later read of that field sees.
        /// </summary>
        internal DocumentClient3 Connection
        {
            get
            {
                return projectSettings;
            }
            set
            {
                projectSettings = value;
            }
        }
    }
}
