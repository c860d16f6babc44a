/*
 * Nested helper classes of ForgeBridge run Forge calls through a DocumentClient3 or a sink and
 * shape the results for the bridge. Most scopes hold an input object and an Execute method.
 * Execute reads values from the input through reader delegates, calls the client and wraps what
 * comes back in a result object. The result's boolean comes from a FeatureFlags lookup, not from
 * the call's outcome. RetryContext reads both Owner.Input and its RetryResult project, so its
 * children and folder-mapping steps need RetryResult to be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia.Bim360.Forge;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        private sealed partial class RetryContext
        {
            internal ForgeProject LoadProject()
            {
                // Both the key and the project id come from Owner.Input, so the project is fetched
                // through Sink by those two values alone.
                return Sink.GetFile(InputKeyReader.Invoke(Owner.Input), GetSubItemsInputProjectIdReader.Invoke(Owner.Input));
            }

            internal List<ForgeFolder2> LoadChildren()
            {
                // The container id comes from RetryResult, not from the input, so this must only
                // run after RetryResult holds the loaded project.
                return Sink.FindChildren(InputKeyReader.Invoke(Owner.Input), ForgeProjectContainerIdReader.Invoke(RetryResult));
            }

            internal FolderItem2<string, string, bool> ToFolderItem(ForgeFolder2 folder)
            {
                // The folder's id reader supplies the item's name here, and the id is chosen
                // below.
                string name = ForgeFolderIdReader.Invoke(folder);
                string id;
                // When FlagChecker.Call returns true for the folder's id and the project's key,
                // the project's name becomes the id. Any other folder uses its own name.
                if (!FlagChecker.Call(ForgeFolderIdReader.Invoke(folder), ProjectKeyReader.Invoke(RetryResult)))
                {
                    id = ForgeFolder2NameReader.Invoke(folder);
                }
                else
                {
                    id = ForgeProjectNameReader.Invoke(RetryResult);
                }
                return new FolderItem2<string, string, bool>(name, id, FeatureFlags.GetValue(79608) != 0);
            }
        }

        private sealed class GetSheetCollectionsScope
        {
            public GetSheetCollectionsInput Input;

            internal object Execute(DocumentClient3 client)
            {
                string message = string.Empty;
                // If either client call throws, the list from GroupListFactory is what gets
                // returned.
                List<AuditedRecord> collections = GroupListFactory.Call();
                try
                {
                    ForgeProject account = client.GetFile(SheetAccountIdReader.Invoke(Input), SheetRegionReader.Invoke(Input));
                    collections = client.ListGroups(account);
                }
                catch (Exception ex)
                {
                    // Only an exception whose message passes the comparer against this table entry
                    // sets a message. Any other exception is swallowed and leaves the message
                    // empty.
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(314958)))
                    {
                        message = StringTable2.GetString(314985);
                    }
                }
                // Each group is mapped to a Guid and string pair through DelegateCache before
                // being returned with the message.
                return new ItemsResult<bool, List<Pair<Guid, string>>, string>(
                    FeatureFlags.GetValue(79612) != 0,
                    collections.Select(DelegateCache.Instance.ToGuidPair).ToList(),
                    message);
            }
        }

        private sealed class CreateFolderScope
        {
            public CreateFolderInput Input;
            public Func<ForgeFolder2, bool> MatchPredicate;

            internal bool IsMatch(ForgeFolder2 folder)
            {
                // A folder matches when FlagChecker.Call accepts its name against the folder name
                // in the input.
                return FlagChecker.Call(ForgeFolder2NameReader.Invoke(folder), FolderNameReader.Invoke(Input));
            }
        }

        private sealed class CreateProjectScope
        {
            public CreateProjectInput Input;

            internal object Execute(DocumentClient3 client)
            {
                // Ten input fields are forwarded in a fixed order, and the project type comes
                // through LanternHolder before its value is read. Reordering these arguments would
                // pass values into the wrong request parameters.
                string response = client.SendRequest(
                    HubIdReader.Invoke(Input),
                    ProjectNameReader.Invoke(Input),
                    ProjectTypeValueReader.Invoke(LanternHolder.Invoke(Input)),
                    CreateProjectInputAddressLine1Reader.Invoke(Input),
                    ProjectCityReader.Invoke(Input),
                    ProjectStateOrProvinceReader.Invoke(Input),
                    CreateProjectInputJobNumberReader.Invoke(Input),
                    CreateProjectInputPostalCodeReader.Invoke(Input),
                    ProjectCountryReader.Invoke(Input),
                    ProjectTemplateIdReader.Invoke(Input));
                int failed = FeatureFlags.GetValue(79632);
                List<object> errors = ObjectListFactory.Call();
                // The raw response string is wrapped and becomes the only element of the returned
                // list.
                ListAdder.Invoke(errors, new ItemWrapper<string>(response));
                return new Result<bool, List<object>>(failed != 0, errors);
            }
        }

        private sealed class GetProjectJobNumbersScope
        {
            public Dictionary<string, string> JobNumbers;

            internal object Execute(DocumentClient3 client)
            {
                // Only the first listed project accepted by DelegateCache.IsFlagSet is used. When
                // there is none, the field is returned as it currently stands.
                ForgeItem project = client.ListProjects().FirstOrDefault(DelegateCache.Instance.IsFlagSet);
                if (project == null)
                {
                    return JobNumbers;
                }
                // When the project id passes StringChecker against a table entry, ConfigReader
                // derives the source from that id and a flag value. Otherwise the id is used as
                // is.
                string source = StringChecker.Invoke(ForgeItemIdReader.Invoke(project), StringTable2.GetString(259704))
                    ? ConfigReader.Invoke(ForgeItemIdReader.Invoke(project), FeatureFlags.GetValue(79636))
                    : ForgeItemIdReader.Invoke(project);
                // The pairs are stored in the field as well as returned, so later reads of
                // JobNumbers see this result.
                JobNumbers = client.ReadStringPairs(source);
                return JobNumbers;
            }
        }

        private sealed class GetProjectTemplatesScope
        {
            public GetProjectTemplatesInput Input;

            internal object Execute(DocumentClient3 client)
            {
                // Each template record is turned into a name pair through DelegateCache.
                List<Dictionary<string, object>> templates = client.ReadRecords(GetProjectTemplatesInputHubIdReader.Invoke(Input));
                int failed = FeatureFlags.GetValue(79640);
                return new Result<bool, List<ContentTypePair<string, string>>>(
                    failed != 0,
                    templates.Select(DelegateCache.Instance.ReadNamePair).ToList());
            }
        }

        private sealed class GetItemNameScope
        {
            public GetItemNameInput Input;

            internal object Execute(DocumentClient3 client)
            {
                ForgeProject account = client.GetFile(ItemAccountReader.Invoke(Input), GetItemNameInputProjectIdReader.Invoke(Input));
                ForgeFolder2 folder = client.FindNode(GetItemNameInputProjectIdReader.Invoke(Input), GetItemNameInputItemIdReader.Invoke(Input));
                // The display name is built from both the project and the folder found by the
                // input's project and item ids.
                string name = client.GetSourceName(account, folder);
                // A second item id, when present, extends the name: folder name, a separator from
                // the string table, and the tagged item's display name.
                if (ItemNameInputItemIdReader.Invoke(Input) != null)
                {
                    StorageItem item = client.FindTag(GetItemNameInputProjectIdReader.Invoke(Input), ItemNameInputItemIdReader.Invoke(Input));
                    return new NamedResult<bool, string>(
                        FeatureFlags.GetValue(79644) != 0,
                        ThreeStringConcatenator.Call(name, StringTable2.GetString(33653), StorageItemDisplayNameReader.GetValue(item)));
                }
                return new NamedResult<bool, string>(FeatureFlags.GetValue(79648) != 0, name);
            }
        }

        private sealed class GetForgeFolderAttributesScope
        {
            public GetForgeFolderAttributesInput Input;

            internal object Execute(DocumentClient3 client)
            {
                AttributeConfig attributes = new AttributeConfig();
                string path = GetForgeFolderAttributesInputFolderIdReader.Invoke(Input);
                // The separator array's length, the slot filled and the character stored there all
                // come from flag values. The path is then split on that array into folder ids.
                char[] separators = CharArrayFactory.CreateArray(FeatureFlags.GetValue(79652));
                separators[FeatureFlags.GetValue(79656)] = (char)FeatureFlags.GetValue(79660);
                List<string> folderIds = StringSplitter.Invoke(path, separators).ToList();

                ProjectPlatform platform = ProjectPlatformResolver.Invoke(client, FolderAccountIdReader.Invoke(Input), GetForgeFolderAttributesInputProjectIdReader.Invoke(Input));
                // Property names are chosen by platform. The first check compares the platform's
                // integer value with a flag value. The BIM360 check runs after it, so when both
                // apply, the BIM360 setter call is the last one made.
                if ((int)platform == FeatureFlags.GetValue(79664))
                {
                    AttributeConfigPropertyNamesSetter.Invoke(attributes, DictionaryValuesReader.Invoke(ReplacementTables.ReplacementsPrimary).ToList());
                }

                if (platform == ProjectPlatform.BIM360)
                {
                    // The setting for the first folder id in the path decides between the
                    // secondary and tertiary replacement tables.
                    if (FlagChecker.Call(client.GetSetting(GetForgeFolderAttributesInputProjectIdReader.Invoke(Input), folderIds.First()), StringTable2.GetString(73761)))
                    {
                        AttributeConfigPropertyNamesSetter.Invoke(attributes, DictionaryValuesReader.Invoke(ReplacementTables.ReplacementsSecondary).ToList());
                    }
                    else
                    {
                        AttributeConfigPropertyNamesSetter.Invoke(attributes, DictionaryValuesReader.Invoke(ReplacementTables.ReplacementsTertiary).ToList());
                    }
                }

                List<string> names = StringListFactory.Call();
                // Field results are queried per folder id and appended in path order, so names
                // keep the order of the path's segments.
                foreach (string folderId in folderIds)
                {
                    FieldQueryResult result = client.OpenReader(GetForgeFolderAttributesInputProjectIdReader.Invoke(Input), folderId);
                    ListRangeAppender.Invoke(names, FieldQueryResultResultsReader.Invoke(result).Select(DelegateCache.Instance.ReadText).ToList());
                }
                // The collected names are applied to the attribute config only after every folder
                // has been read.
                ConfigSection.Invoke(attributes, names);
                return attributes;
            }
        }

        private sealed partial class GetIssueManagementFiltersScope
        {
            public GetIssuesConfig IssuesConfig;
        }
    }
}
