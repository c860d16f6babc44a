/*
 * Builds the column layout for an import form as a string-keyed dictionary of FormColumn entries
 * in a single pass through BuildSettings. A running position counter gives each column its place.
 * A fixed set of standard columns comes first, two more are added only for the BIM360 platform,
 * and then one column follows for each field definition in the import data. Every column is built
 * the same way: create it, set its title and position, advance the counter, set its flags, and add
 * it under its key. Dropdown choices for some columns come from the import data or from
 * GetFieldMapping.
 */
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;
namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Returns a new dictionary on each call. importData supplies the dropdown sources and the
        /// field list, while platform decides whether the BIM360-only columns are added and feeds
        /// some flag values. Dictionary keys come from separate string-table entries than the
        /// displayed titles, and for several columns the two differ, so lookups must use the key
        /// and not the title.
        /// </summary>
        public Dictionary<string, FormColumn> BuildSettings(ForgeImportData importData, ProjectPlatform platform)
        {
            // index is the running column position. Each column takes its current value and then
            // advances it by a table constant, so inserting, removing or moving a block shifts
            // every column after it.
            var index = ConstantTable.Get(70956);
            var lstProd = FormColumnDictionaryFactory.Call();

            var column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272108));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(70960);
            FlagWriter.Invoke(column, ConstantTable.Get(70964) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(105681), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272117));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(70968);
            FlagWriter.Invoke(column, ConstantTable.Get(70972) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270744), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(183989));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(70976);
            FlagWriter.Invoke(column, ConstantTable.Get(70980) != 0);
            // From this column on, some columns also carry a required flag. Columns without this
            // setter call are left as the new FormColumn leaves them.
            FormColumnIsRequiredSetter.Invoke(column, ConstantTable.Get(70984) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(183989), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(57559));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(70988);
            FlagWriter.Invoke(column, ConstantTable.Get(70992) != 0);
            FormColumnIsRequiredSetter.Invoke(column, ConstantTable.Get(70996) != 0);
            RecordSpecificDropdownWriter.Invoke(column, ConstantTable.Get(71000) != 0);
            // This dropdown source comes from GetFieldMapping, chosen by platform and a
            // table-driven boolean, rather than from importData.
            SourceWriter.Invoke(column, GetFieldMapping(platform, ConstantTable.Get(71004) != 0));
            DictionaryAdder.Invoke(lstProd, StringTable.Get(57559), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(88422));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71008);
            FlagWriter.Invoke(column, ConstantTable.Get(71012) != 0);
            FormColumnIsRequiredSetter.Invoke(column, ConstantTable.Get(71016) != 0);
            // The record-specific flag depends on the platform. Its numeric value is compared with
            // one table constant, and the resulting 1 or 0 is compared with another, so the flag
            // can change with the platform.
            RecordSpecificDropdownWriter.Invoke(column, ((int)platform == ConstantTable.Get(71020) ? 1 : 0) == ConstantTable.Get(71024));
            SourceWriter.Invoke(column, IssueSubTypesReader.Invoke(importData));
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270763), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(73811));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71028);
            FlagWriter.Invoke(column, ConstantTable.Get(71032) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(73811), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(57593));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71036);
            FlagWriter.Invoke(column, ConstantTable.Get(71040) != 0);
            // This is the only column that sets the date-format flag.
            FormColumnIsDateFormateRequiredSetter.Invoke(column, ConstantTable.Get(71044) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(93815), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272138));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71048);
            FlagWriter.Invoke(column, ConstantTable.Get(71052) != 0);
            // Columns that validate against a dropdown take their choices from importData; here
            // those choices are the locations.
            DropDownValidationWriter.Invoke(column, ConstantTable.Get(71056) != 0);
            SourceWriter.Invoke(column, ForgeImportDataLocationsReader.Invoke(importData));
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270792), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272155));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71060);
            FlagWriter.Invoke(column, ConstantTable.Get(71064) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270815), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272196));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71068);
            FlagWriter.Invoke(column, ConstantTable.Get(71072) != 0);
            DropDownValidationWriter.Invoke(column, ConstantTable.Get(71076) != 0);
            SourceWriter.Invoke(column, RootCauseMapReader.Invoke(importData));
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270854), column);

            // Only BIM360 gets these two columns. On other platforms they are skipped and index is
            // not advanced for them, so every later column sits two steps earlier.
            if (platform == ProjectPlatform.BIM360)
            {
                column = new FormColumn();
                FormColumnTitleSetter.Invoke(column, StringTable.Get(270877));
                ColumnPositionSetter.Invoke(column, index);
                index += ConstantTable.Get(71080);
                // Inside this branch platform is already BIM360, so the flag comes from comparing
                // the BIM360 value with the table constants.
                FlagWriter.Invoke(column, ((int)platform == ConstantTable.Get(71084) ? 1 : 0) == ConstantTable.Get(71088));
                DictionaryAdder.Invoke(lstProd, StringTable.Get(270877), column);

                column = new FormColumn();
                FormColumnTitleSetter.Invoke(column, StringTable.Get(93572));
                ColumnPositionSetter.Invoke(column, index);
                index += ConstantTable.Get(71092);
                FlagWriter.Invoke(column, ConstantTable.Get(71096) != 0);
                DropDownValidationWriter.Invoke(column, ConstantTable.Get(71100) != 0);
                // The BIM360-only user column reads its choices through ProjectUsersOrEmptyReader,
                // while the user column after the branch uses ProjectUsersReader.
                SourceWriter.Invoke(column, ProjectUsersOrEmptyReader.Invoke(importData));
                DictionaryAdder.Invoke(lstProd, StringTable.Get(93572), column);
            }

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272217));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71104);
            FlagWriter.Invoke(column, ConstantTable.Get(71108) != 0);
            DropDownValidationWriter.Invoke(column, ConstantTable.Get(71112) != 0);
            SourceWriter.Invoke(column, ProjectUsersReader.Invoke(importData));
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270890), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272240));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71116);
            FlagWriter.Invoke(column, ConstantTable.Get(71120) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(93830), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272261));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71124);
            FlagWriter.Invoke(column, ConstantTable.Get(71128) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270911), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272282));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71132);
            FlagWriter.Invoke(column, ConstantTable.Get(71136) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(93849), column);

            column = new FormColumn();
            FormColumnTitleSetter.Invoke(column, StringTable.Get(272303));
            ColumnPositionSetter.Invoke(column, index);
            index += ConstantTable.Get(71140);
            FlagWriter.Invoke(column, ConstantTable.Get(71144) != 0);
            DictionaryAdder.Invoke(lstProd, StringTable.Get(270930), column);

            // fieldIndex starts where the fixed columns ended, so per-field columns always come
            // after them. index itself is not read again.
            var fieldIndex = index;
            // num numbers titles that the check below flags, and allowedViews records the titles
            // seen so far in this call.
            var num = ConstantTable.Get(71148);
            var allowedViews = StringMapFactory.Call();
            // ListCountReader re-reads the item count on every pass, and i advances by a table
            // constant.
            for (int i = ConstantTable.Get(71152); i < ListCountReader.Invoke(ItemAccessor.Invoke(importData)); i += ConstantTable.Get(71176))
            {
                var field = IndexedItemSelector.Invoke(ItemAccessor.Invoke(importData), i);
                // When ZoneIndex reports the title against allowedViews, the field is given a
                // value that SingletonHolder0849 builds from its title and the formatted num. num
                // is then advanced for the next match. The lines below read the title again, so
                // they use it as it stands after this step.
                if (ZoneIndex.Invoke(allowedViews, FieldDefinitionTitleReader.Invoke(field)))
                {
                    KeyedValueSetter.Invoke(field, SingletonHolder0849.Call(FieldDefinitionTitleReader.Invoke(field), NumberFormatter.Call(ref num)));
                    num += ConstantTable.Get(71156);
                }
                // The title is stored as both key and value only after the check, so each item is
                // compared only with the items before it.
                DictionaryWriter2.Invoke(allowedViews, FieldDefinitionTitleReader.Invoke(field), FieldDefinitionTitleReader.Invoke(field));
                // Fields whose data type passes FlagChecker against the table string get a
                // dropdown built from their custom field metadata. All other fields get a plain
                // column.
                if (FlagChecker.Call(FieldDataTypeReader.Invoke(field), StringTable.Get(156764)))
                {
                    var key = FieldDefinitionTitleReader.Invoke(field);
                    column = new FormColumn();
                    FormColumnTitleSetter.Invoke(column, FieldDefinitionTitleReader.Invoke(field));
                    ColumnPositionSetter.Invoke(column, fieldIndex);
                    fieldIndex += ConstantTable.Get(71160);
                    FlagWriter.Invoke(column, ConstantTable.Get(71164) != 0);
                    // ToDictionary keys each metadata entry by GetEntryName and stores
                    // GetEntryText. Two entries with the same name make it throw
                    // ArgumentException, which happens before the column is added.
                    SourceWriter.Invoke(column, SequenceSource.Invoke(SequenceWrapper.Invoke(CustomFieldMetadataReader.Invoke(field))).ToDictionary(DelegateCache.Instance.GetEntryName, DelegateCache.Instance.GetEntryText));
                    DictionaryAdder.Invoke(lstProd, key, column);
                }
                else
                {
                    var key = FieldDefinitionTitleReader.Invoke(field);
                    column = new FormColumn();
                    FormColumnTitleSetter.Invoke(column, FieldDefinitionTitleReader.Invoke(field));
                    ColumnPositionSetter.Invoke(column, fieldIndex);
                    // Both branches advance fieldIndex, each by its own table constant, so every
                    // field column gets the next position whichever branch built it.
                    fieldIndex += ConstantTable.Get(71168);
                    FlagWriter.Invoke(column, ConstantTable.Get(71172) != 0);
                    DictionaryAdder.Invoke(lstProd, key, column);
                }
            }
            // Each column carries its own position. Dictionary enumeration order is not
            // guaranteed, so that position is the dependable column order.
            return lstProd;
        }
    }
}
