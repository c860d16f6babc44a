/*
 * Turns each issue in the import data into one row: a dictionary from column names taken from
 * StringTable2 to FieldOption2 values, collected in enumeration order. Every row starts with fixed
 * issue columns. Many of them are translated from raw ids through lookup collections carried by
 * the import data. Then one column is added per custom field definition in the import data. The
 * field mapping is built once into ExtractionState before the loop, and that state is passed by
 * ref to BuildLookupMap for each issue, so anything it records carries over to later issues.
 */
using System.Collections.Generic;
using System.Linq;

namespace App;

internal sealed partial class ForgeProjectSync : ForgeClientBase
{
	public List<Dictionary<string, FieldOption2>> ExtractProperties(ForgeImportData importData, Talnelia.Bim360.Forge.ProjectPlatform platform)
	{
		List<Dictionary<string, FieldOption2>> result = FieldOptionRowListFactory.Call();
		ForgeProjectSync.ExtractionState state;
		// Built once for the whole call, because the status column of every issue is translated
		// through these entries.
		state.Entries = GetFieldMapping(platform, FeatureFlags.Get(70880) != 0);
		// The list enumerator is a mutable struct, so the stepper and the current-item reader take
		// it by ref; passed by value, the loop would never advance.
		List<Issue2>.Enumerator enumerator = EnumeratorProvider.Invoke(ImportItemsAccessor.Run(importData));
		try
		{
			while (ListEnumeratorStepper.Invoke(ref enumerator))
			{
				Issue2 item = EnumeratorCurrent.Call(ref enumerator);
				Dictionary<string, FieldOption2> fields = FieldOption2MapFactory.Call();
				string id = StringTable2.Get(105681);
				FieldOption2 value = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value, Issue2IdReader.Invoke(item));
				DictionaryValueSetter.Invoke(fields, id, value);
				string id2 = StringTable2.Get(270744);
				FieldOption2 value2 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value2, FieldReader01.Invoke(item));
				DictionaryValueSetter.Invoke(fields, id2, value2);
				string id3 = StringTable2.Get(183989);
				FieldOption2 value3 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value3, Issue2TitleReader.Invoke(item));
				DictionaryValueSetter.Invoke(fields, id3, value3);
				string id4 = StringTable2.Get(57559);
				FieldOption2 value4 = new FieldOption2();
				// The raw status is translated through the shared mapping. The dropdown options on
				// the next line come from BuildLookupMap, which receives the same state by ref.
				FieldOption2ValueSetter.Invoke(value4, GetStringOrEmpty(IssueStatusReader.Invoke(item), state.Entries));
				FieldOption2DropdownListSetter.Invoke(value4, BuildLookupMap(item, ref state));
				DictionaryValueSetter.Invoke(fields, id4, value4);
				// Both branches write the same key with the same translated value. Only the else
				// branch also attaches an int array built from the import data's sub-type range
				// mapping, which can be null.
				if ((int)platform == FeatureFlags.Get(70884))
				{
					string id5 = StringTable2.Get(270763);
					FieldOption2 value5 = new FieldOption2();
					FieldOption2ValueSetter.Invoke(value5, GetStringOrEmpty(FieldReader02.Invoke(item), IssueSubTypesReader.Invoke(importData)));
					DictionaryValueSetter.Invoke(fields, id5, value5);
				}
				else
				{
					string id6 = StringTable2.Get(270763);
					FieldOption2 value6 = new FieldOption2();
					FieldOption2ValueSetter.Invoke(value6, GetStringOrEmpty(FieldReader02.Invoke(item), IssueSubTypesReader.Invoke(importData)));
					OptionSetter.Invoke(value6, GetIntArrayOrNull(FieldReader03.Invoke(item), ForgeImportDataSubTypeRangeMappingReader.Invoke(importData)));
					DictionaryValueSetter.Invoke(fields, id6, value6);
				}
				string id7 = StringTable2.Get(73811);
				FieldOption2 value7 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value7, Issue2DescriptionReader.Invoke(item));
				DictionaryValueSetter.Invoke(fields, id7, value7);
				string id8 = StringTable2.Get(93815);
				FieldOption2 value8 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value8, Identity(Issue2DueDateReader.Invoke(item)));
				DictionaryValueSetter.Invoke(fields, id8, value8);
				string id9 = StringTable2.Get(270792);
				FieldOption2 value9 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value9, GetStringOrEmpty(Issue2LbsLocationReader.Invoke(item), ForgeImportDataLocationsReader.Invoke(importData)));
				DictionaryValueSetter.Invoke(fields, id9, value9);
				string id10 = StringTable2.Get(270815);
				FieldOption2 value10 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value10, FieldReader04.Invoke(item));
				DictionaryValueSetter.Invoke(fields, id10, value10);
				string id11 = StringTable2.Get(270854);
				FieldOption2 value11 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value11, GetStringOrEmpty(Issue2RootCauseIdReader.Invoke(item), RootCauseMapReader.Invoke(importData)));
				DictionaryValueSetter.Invoke(fields, id11, value11);
				// Only platform value 0 gets these two columns, so rows from other platforms carry
				// fewer keys.
				if (platform == 0)
				{
					string id12 = StringTable2.Get(270877);
					FieldOption2 value12 = new FieldOption2();
					FieldOption2ValueSetter.Invoke(value12, FieldReader05.Invoke(item));
					DictionaryValueSetter.Invoke(fields, id12, value12);
					string id13 = StringTable2.Get(93572);
					FieldOption2 value13 = new FieldOption2();
					FieldOption2ValueSetter.Invoke(value13, GetStringOrEmpty(Issue2OwnerReader.Invoke(item), ProjectUsersReader.Invoke(importData)));
					DictionaryValueSetter.Invoke(fields, id13, value13);
				}
				string id14 = StringTable2.Get(270890);
				FieldOption2 value14 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value14, GetStringOrEmpty(Issue2AssignedToReader.Invoke(item), ProjectUsersReader.Invoke(importData)));
				DictionaryValueSetter.Invoke(fields, id14, value14);
				string id15 = StringTable2.Get(93830);
				FieldOption2 value15 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value15, Identity(Issue2AnswerReader.Invoke(item)));
				DictionaryValueSetter.Invoke(fields, id15, value15);
				string id16 = StringTable2.Get(270911);
				FieldOption2 value16 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value16, GetStringOrEmpty(Issue2PriorityReader.Invoke(item), ProjectUsersReader.Invoke(importData)));
				DictionaryValueSetter.Invoke(fields, id16, value16);
				string id17 = StringTable2.Get(93849);
				FieldOption2 value17 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value17, Identity(Issue2UpdatedAtReader.Invoke(item)));
				DictionaryValueSetter.Invoke(fields, id17, value17);
				string id18 = StringTable2.Get(270930);
				FieldOption2 value18 = new FieldOption2();
				FieldOption2ValueSetter.Invoke(value18, GetStringOrEmpty(FieldReader06.Invoke(item), ProjectUsersReader.Invoke(importData)));
				DictionaryValueSetter.Invoke(fields, id18, value18);
				// The counter and the seen-titles dictionary are reset for each issue, so titles
				// are only compared within a single row.
				int i = FeatureFlags.Get(70888);
				Dictionary<string, string> dictionary = StringMapFactory.Call();
				// Every custom field definition is visited for every issue, so each row gets a
				// column per definition even when the issue has no value for it.
				for (int j = FeatureFlags.Get(70892); j < ListCountReader.Invoke(ItemAccessor.Invoke(importData)); j += FeatureFlags.Get(70900))
				{
					PropertyRow row = new PropertyRow();
					row.Owner = IndexedItemSelector.Invoke(ItemAccessor.Invoke(importData), j);
					// When ZoneIndex reports a hit for this title, the definition's title is
					// rewritten from the current title and the formatted counter. The counter then
					// advances, so each later hit in the same row gets the next number.
					if (ZoneIndex.Invoke(dictionary, FieldDefinitionTitleReader.Invoke(row.Owner)))
					{
						// The rename is applied to row.Owner, the definition read from the import
						// data, and later reads of its title return the rewritten one.
						KeyedValueSetter.Invoke(row.Owner, SingletonHolder0849.Call(FieldDefinitionTitleReader.Invoke(row.Owner), NumberFormatter.Call(ref i)));
						i += FeatureFlags.Get(70896);
					}
					DictionaryWriter2.Invoke(dictionary, FieldDefinitionTitleReader.Invoke(row.Owner), FieldDefinitionTitleReader.Invoke(IndexedItemSelector.Invoke(ItemAccessor.Invoke(importData), j)));
					// The predicate is bound to this row, so it picks the issue's first custom
					// attribute matching the current definition; the rest are ignored.
					row.Filter = ItemsAccessor.Invoke(item).FirstOrDefault<CustomAttribute2>(row.MatchesOwner);
					if (row.Filter != null)
					{
						// For definitions whose data type passes this check, the stored attribute
						// is matched against the definition's metadata options. The matched
						// option's value is written, or DefaultPath.Empty when no option matches.
						if (FlagChecker.Call(FieldDataTypeReader.Invoke(row.Owner), StringTable2.Get(156764)))
						{
							FieldOption option = SequenceSource.Invoke(SequenceWrapper.Invoke(CustomFieldMetadataReader.Invoke(row.Owner))).FirstOrDefault<FieldOption>(row.MatchesFilterValue);
							string optionValue;
							if (option == null)
							{
								optionValue = DefaultPath.Empty;
							}
							else
							{
								optionValue = FieldOptionValueReader.Call(option);
							}
							string key = FieldDefinitionTitleReader.Invoke(row.Owner);
							FieldOption2 entry = new FieldOption2();
							FieldOption2ValueSetter.Invoke(entry, optionValue);
							DictionaryValueSetter.Invoke(fields, key, entry);
						}
						else
						{
							CustomAttribute2 attribute = row.Filter;
							string attributeValue;
							if (attribute == null)
							{
								attributeValue = DefaultPath.Empty;
							}
							else
							{
								// For other data types the attribute's own value is used
								// unchanged.
								attributeValue = CustomAttribute2ValueReader.Call(attribute);
							}
							string key2 = FieldDefinitionTitleReader.Invoke(row.Owner);
							FieldOption2 value19 = new FieldOption2();
							FieldOption2ValueSetter.Invoke(value19, attributeValue);
							DictionaryValueSetter.Invoke(fields, key2, value19);
						}
					}
					else
					{
						// An issue with no attribute for this definition still gets the column,
						// set to an empty string, so custom columns stay aligned across rows.
						string key3 = FieldDefinitionTitleReader.Invoke(row.Owner);
						FieldOption2 value20 = new FieldOption2();
						FieldOption2ValueSetter.Invoke(value20, "");
						DictionaryValueSetter.Invoke(fields, key3, value20);
					}
				}
				// Rows are appended in the same order the issues are enumerated.
				ListItemAppender.Invoke(result, fields);
			}
		}
		finally
		{
			// Runs even if a reader or setter throws partway through an issue. Any rows already
			// built are lost, because result is only returned on success.
			enumerator.Dispose();
		}
		return result;
	}
}
