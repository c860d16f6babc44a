/*
 * Static helpers that run common Vault operations through a caller-supplied WebServiceManager:
 * searching, linking and bulk-updating custom entities, listing files and folders, reading
 * lifecycle and property definitions, and rewriting file properties. The search helpers pass a
 * bookmark back into repeated service calls until the collected count reaches the reported total
 * hits. BulkUpdateCustomEntities and IsDuplicatePropertyValue both build on FindAllCustomEntities,
 * and GetAllFilesInPath builds on GetSubfolders. The lifecycle lookups work on a definitions array
 * the caller supplies, so one fetch can serve many calls. No state is kept between calls.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;

namespace Talnelia.Autodesk.Vault2025.Util
{
  public static class API
  {
    #region Master Methods

    #region Add Link

    /// <summary>
    /// Looks up the links that already target toId and returns the one whose parent is parentId if
    /// there is one, so repeated calls for the same parent and target pair do not add another link.
    /// Otherwise it creates the link, sending an empty string when metadata is null.
    /// </summary>
    public static Lnk AddLink(WebServiceManager service, long parentId, long toId, string toClassId, string metadata = null)
    {
      Lnk[] existingLinks = service.DocumentService.GetLinksByTargetEntityIds([toId]);
      if (existingLinks == null || existingLinks.Count(x => x.ParentId == parentId) == 0)
      {
        return service.DocumentService.AddLink(parentId, toClassId, toId, metadata ?? "");
      }
      return existingLinks.First(x => x.ParentId == parentId);
    }

    #endregion //Add Link

    #region Bulk Update Custom Entities

    /// <summary>
    /// Bulk updates Custom Objects based on provided Ids or Find condition (or Both).
    /// </summary>
    /// <param name="service"></param>
    /// <param name="customObjectIds">Vault Ids of the items to update</param>
    /// <param name="conditions">Search conditions used to find the items to update</param>
    /// <param name="propertyValues">Array of PropertyDef Ids paired with associated values.</param>
    /// <param name="newState">The new state of the Matched Custom Entities</param>
    /// <param name="newStateComments">Comments to add during Life Cycle state change</param>
    /// <returns>The number of items updated successfully.</returns>
    public static int BulkUpdateCustomEntities(WebServiceManager service,
      long[] customObjectIds = null,
      SrchCond[] conditions = null,
      Tuple<PropDef, object>[] propertyValues = null,
      LfCycState newState = null, string newStateComments = null)
    {
      // Explicit ids and search matches are appended without removing duplicates, so an id passed
      // directly and also matched by the conditions appears twice and is counted twice in the
      // return value.
      List<long> customObjs = new List<long>();
      if (customObjectIds != null)
      {
        customObjs.AddRange(customObjectIds);
      }
      if (conditions != null)
      {
        CustEnt[] matchingResults = FindAllCustomEntities(service, conditions);
        if (matchingResults != null && matchingResults.Length != 0)
        {
          customObjs.AddRange(matchingResults.Select(x => x.Id).ToArray());
        }
      }
      // With no ids and no matches, neither service call is made and 0 is returned.
      if (customObjs.Count == 0)
      {
        return 0;
      }
      if (propertyValues != null)
      {
        // Every tuple becomes one PropInstParam holding its PropDef id and value, and the
        // resulting single array is sent once with all the collected ids.
        IEnumerable<PropInstParam> values = propertyValues
                                            .Select(x => new PropInstParam
                                            {
                                              PropDefId = x.Item1.Id,
                                              Val = x.Item2
                                            });
        service.CustomEntityService.UpdateCustomEntityProperties(
                                    customObjs.ToArray(),
                                    new[]
                                    {
                                      new PropInstParamArray()
                                      {
                                        Items = values.ToArray()
                                      }
                                    });
      }
      if (newState != null)
      {
        // Enumerable.Repeat builds one target state id per entity, parallel to the id array; for
        // example, three entities give three copies of newState.Id.
        service.CustomEntityService.UpdateCustomEntityLifeCycleStates(
                                    customObjs.ToArray(),
                                    Enumerable.Repeat(newState.Id, customObjs.Count).ToArray(),
                                    newStateComments ?? "");
      }

      // The count comes from the collected ids, not from a service response, and it is returned
      // even when neither propertyValues nor newState was given and nothing was sent.
      return customObjs.Count;
    }

    #endregion Bulk Update Custom Entities

    #region Custom Entity Utilities

    /// <summary>
    /// Adds a Must/Equal condition on the checked property to any caller conditions, searches every
    /// page, and reports true if a match remains other than excludeCustomObjectId. Passing the id
    /// of the entity being edited stops it from matching its own value.
    /// </summary>
    public static bool IsDuplicatePropertyValue(WebServiceManager service,
      PropDef propertyToCheck, string value,
      long excludeCustomObjectId = -1, SrchCond[] searchWithin = null)
    {
      List<SrchCond> cond = new List<SrchCond>();
      if (searchWithin != null)
      {
        cond.AddRange(searchWithin);
      }
      // Inside API, the unqualified SearchOperator resolves to the nested struct below, so Equal
      // here is that constant.
      cond.Add(new SrchCond
      {
        PropTyp = PropertySearchType.SingleProperty,
        PropDefId = propertyToCheck.Id,
        SrchOper = SearchOperator.Equal,
        SrchRule = SearchRuleType.Must,
        SrchTxt = value
      });
      return FindAllCustomEntities(service, cond.ToArray())
             .Where(x => x.Id != excludeCustomObjectId)
             .Count() != 0;
    }

    /// <summary>
    /// Collects custom entities page by page through the service bookmark. When no sort is given,
    /// it sorts ascending on the property of the first search condition. pageLimit caps the number
    /// of non-null pages fetched, and 0 means no cap.
    /// </summary>
    public static CustEnt[] FindAllCustomEntities(WebServiceManager service,
      SrchCond[] searchConditions,
      SrchSort[] sortConditions = null,
      int pageLimit = 0)
    {
      // With an empty condition array and no sort, sortConditions stays null and is passed as
      // null.
      if (sortConditions == null && searchConditions.Length > 0)
      {
        sortConditions = new[]
        {
          new SrchSort
          {
                PropDefId = searchConditions[0].PropDefId,
                SortAsc = true,
          },
        };
      }
      List<CustEnt> matchedCustomEntities = new List<CustEnt>();
      // For example, pageLimit 2 stops after two non-null pages even if TotalHits is higher; a
      // negative limit still allows exactly one call, because the check comes after the first
      // pass.
      if (pageLimit == 0)
      {
        pageLimit = int.MaxValue;
      }

      string bookmark = null;
      SrchStatus status;
      // The loop ends once the collected count reaches the TotalHits from the latest call. If each
      // call returned 100 of 250 hits, that would take three calls.
      do
      {
        CustEnt[] matchingResults = service.CustomEntityService.FindCustomEntitiesBySearchConditions(
                                    searchConditions,
                                    sortConditions,
                                    ref bookmark,
                                    out status);
        if (matchingResults != null)
        {
          matchedCustomEntities.AddRange(matchingResults);
          // A null page adds nothing and does not use up the page budget.
          pageLimit--;
        }
      } while (status.TotalHits > matchedCustomEntities.Count && pageLimit > 0);

      return matchedCustomEntities.ToArray();
    }

    #endregion Custom Entity Utilities

    #region File Utilities (Paths, etc)

    /// <summary>
    /// Works like FindAllCustomEntities for files, with the same default sort, but has no page cap.
    /// recurse and latestOnly are passed straight to the service.
    /// </summary>
    public static File[] FindAllFiles(WebServiceManager service,
    SrchCond[] searchConditions,
    SrchSort[]? sortConditions = null,
    long[]? folderIds = null,
    bool recurse = true,
    bool latestOnly = true)
    {
      if (sortConditions == null && searchConditions.Length > 0)
      {
        sortConditions = new[]
        {
          new SrchSort
          {
                PropDefId = searchConditions[0].PropDefId,
                SortAsc = true,
          },
        };
      }
      // Only a null folder list falls back to the vault root; an empty array is passed as it is.
      folderIds ??= new[] { service.DocumentService.GetFolderRoot().Id };

      List<File> matchedFiles = new List<File>();
      string bookmark = null;
      SrchStatus status;
      do
      {
        File[] matchingResults = service.DocumentService.FindFilesBySearchConditions(
                                 searchConditions, sortConditions, folderIds, recurse, latestOnly,
                                 ref bookmark, out status);
        if (matchingResults != null)
        {
          matchedFiles.AddRange(matchingResults);
        }
      } while (status.TotalHits > matchedFiles.Count);

      return matchedFiles.ToArray();
    }

    /// <summary>
    /// Resolves the path to a folder and delegates to the id overload.
    /// </summary>
    public static Dictionary<string, File> GetAllFilesInPath(WebServiceManager service,
      string fullPath, bool includeSubfolders = true, bool includeHidden = false, bool throwErrors = true)
    {
      Folder folder = service.DocumentService.GetFolderByPath(fullPath);
      return GetAllFilesInPath(service, folder.Id, includeSubfolders, includeHidden, throwErrors);
    }

    /// <summary>
    /// Maps "FolderFullName/FileName" to the latest version of each file in the folder and,
    /// optionally, its whole subtree. Hidden files are included only on request.
    /// </summary>
    public static Dictionary<string, File> GetAllFilesInPath(WebServiceManager service,
      long folderId, bool includeSubfolders = true, bool includeHidden = false, bool throwErrors = true)
    {
      Dictionary<string, File> results = new Dictionary<string, File>();
      Folder[] folders;
      if (includeSubfolders)
      {
        // int.MaxValue depth walks the whole subtree; the starting folder is added ahead of it.
        folders = new[] { service.DocumentService.GetFolderById(folderId) }
                  .Concat(GetSubfolders(service, folderId, int.MaxValue)).ToArray();
      }
      else
      {
        folders = new[]
        {
          service.DocumentService.GetFolderById(folderId)
        };
      }

      foreach (Folder folder in folders)
      {
        try
        {
          File[] filesInFolder = service.DocumentService.GetLatestFilesByFolderId(folder.Id, includeHidden);
          if (filesInFolder != null)
          {
            foreach (File file in filesInFolder)
            {
              // Dictionary.Add throws when a key already exists; that happens inside the try, so
              // it is handled like a service failure for that folder.
              results.Add($"{folder.FullName}/{file.Name}", file);
            }
          }
        }
        catch (Exception ex)
        {
          // With throwErrors false, a failing folder is skipped. Any of its files added before the
          // failure stay in the results.
          if (throwErrors)
          {
            throw new Exception(
              $"Error Processing Folder: " +
              $"{folder?.Name ?? "<null>"}{Environment.NewLine}" +
              $"{ErrorCodes.DisplayErrorMessage(ex)}");
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Builds every prefix of the path and resolves them all in one call, ordered from the top
    /// down. For example, "$/A/B" requests "$", "$/A" and "$/A/B".
    /// </summary>
    public static Folder[] GetAllFoldersInPath(WebServiceManager service, string fullPath)
    {
      List<string> folders = new();
      string cur = "";
      foreach (string folder in fullPath.Split('/'))
      {
        cur += folder;
        folders.Add(cur);
        cur += "/";
      }

      return service.DocumentService.GetFoldersByPaths(folders.ToArray());
    }

    /// <summary>
    /// Resolves the id to its full path, then returns the same top-down chain.
    /// </summary>
    public static Folder[] GetAllFoldersInPath(WebServiceManager service, long folderId)
    {
      Folder folder = service.DocumentService.GetFolderById(folderId);
      return GetAllFoldersInPath(service, folder.FullName);
    }

    /// <summary>
    /// Gathers the latest versions by master id and by folder, then keeps only those checked out. A
    /// file reached both ways appears twice.
    /// </summary>
    public static File[] GetCheckedOutFiles(WebServiceManager service,
    long[] masterIds = null, long[] folderIds = null)
    {
      List<File> allFiles = new List<File>();
      if (masterIds != null)
      {
        allFiles.AddRange(service.DocumentService.GetLatestFilesByMasterIds(masterIds));
      }

      if (folderIds != null)
      {
        allFiles.AddRange(service.DocumentService.GetLatestFilesByFolderIds(folderIds, true)
                                 .SelectMany(x => x.Files));
      }

      return allFiles.Where(x => x.CheckedOut).ToArray();
    }

    /// <summary>
    /// Asks for each id separately, so a missing or failing id is dropped alone instead of failing
    /// the whole batch. Found entities keep the input order.
    /// </summary>
    public static CustEnt[] GetExistingCustomEntities(WebServiceManager service, long[] Ids)
    {
      List<CustEnt> custEnts = new List<CustEnt>();
      foreach (long id in Ids)
      {
        try
        {
          custEnts.Add(service.CustomEntityService.GetCustomEntitiesByIds(new[] { id }).First());
        }
        catch
        {
          /* nothing */
        }
      }
      return custEnts.ToArray();
    }

    /// <summary>
    /// Same per-id approach for files: latest versions by master id come first, then files by file
    /// id, and failures are dropped without notice.
    /// </summary>
    public static File[] GetExistingFiles(WebServiceManager service, long[] masterIds = null, long[] fileIds = null)
    {
      List<File> files = new List<File>();
      foreach (long masterId in masterIds ?? Array.Empty<long>())
      {
        try
        {
          files.Add(service.DocumentService.GetLatestFileByMasterId(masterId));
        }
        catch
        {
          /* nothing */
        }
      }
      foreach (long fileId in fileIds ?? Array.Empty<long>())
      {
        try
        {
          files.Add(service.DocumentService.GetFileById(fileId));
        }
        catch
        {
          /* nothing */
        }
      }

      return files.ToArray();
    }

    /// <summary>
    /// The service can return an entry with Id -1 for a path it cannot find, so that case is
    /// treated like an empty result. It returns null, showing an error dialog first unless
    /// showNotFoundMessage is false.
    /// </summary>
    public static File? GetFileByPath(WebServiceManager service,
      string targetFile, bool showNotFoundMessage = true)
    {
      File[] files = service.DocumentService.FindLatestFilesByPaths(new[] { targetFile });
      if (files == null || files.Length == 0 || files.First().Id == -1)
      {
        if (showNotFoundMessage)
        {
          WelvaVia.Dialogs.Error($"File not found:\n{targetFile}", "Error");
        }

        return null;
      }
      return files.First();
    }

    #endregion File Utilities

    #region Dataset Specific Methods (LifeCycle, PropertyDef, etc)

    /// <summary>
    /// Reads only the category's LifeCycle behavior, takes the name of its first behavior, and
    /// finds the lifecycle definition with that name. It returns null when the category config or
    /// behaviors are missing or no definition matches.
    /// </summary>
    public static LfCycDef? GetLifeCycleDefOfCategory(WebServiceManager service,
      long categoryId, LfCycDef[] lifeCycleDefinitions = null)
    {
      CatCfg catCfg = service.CategoryService.GetCategoryConfigurationById(categoryId, new[] { "LifeCycle" });
      if (catCfg == null)
      {
        return null;
      }

      // First throws if the returned config has no behavior config named LifeCycle.
      BhvCfg lifeCycleBehavior = catCfg.BhvCfgArray.Where(x => x.Name == "LifeCycle").First<BhvCfg>();
      if (lifeCycleBehavior.BhvArray == null || lifeCycleBehavior.BhvArray.Length == 0)
      {
        return null;
      }

      Bhv categoryLifeCycleBehavior = lifeCycleBehavior.BhvArray.FirstOrDefault<Bhv>();

      // Definitions are fetched only when the caller did not supply them, so a caller looping over
      // categories can pass one array in.
      lifeCycleDefinitions ??= service.LifeCycleService.GetAllLifeCycleDefinitions();
      return lifeCycleDefinitions.Where(x => x.Name == categoryLifeCycleBehavior.Name)
                                 .FirstOrDefault();
    }

    /// <summary>
    /// First throws if the definition has no state marked as default.
    /// </summary>
    public static LfCycState GetDefaultLifeCycleState(LfCycDef lifeCycleDef)
    {
      return lifeCycleDef.StateArray.First(x => x.IsDflt);
    }

    public static LfCycState[] GetObsoleteLifeCycleStates(LfCycDef lifeCycleDef)
    {
      return lifeCycleDef.StateArray.Where(x => x.ObsoleteState).ToArray();
    }

    public static LfCycState[] GetReleasedLifeCycleStates(LfCycDef lifeCycleDef)
    {
      return lifeCycleDef.StateArray.Where(x => x.ReleasedState).ToArray();
    }

    /// <summary>
    /// Returns the first definition whose states include stateId, or null when none does.
    /// </summary>
    public static LfCycDef GetLifeCycleContainingStateId(long stateId, LfCycDef[] lifeCycleDefinitions)
    {
      return lifeCycleDefinitions.Where(x => x.StateArray.Select(y => y.Id).Contains(stateId))
                                 .FirstOrDefault();
    }
    public static LfCycState GetLifeCycleState(long stateId, LfCycDef[] lifeCycleDefinitions)
    {
      LfCycDef lifeCycleDef = GetLifeCycleContainingStateId(stateId, lifeCycleDefinitions);
      if (lifeCycleDef == null)
      {
        return null;
      }
      return lifeCycleDef.StateArray.Where(x => x.Id == stateId).FirstOrDefault();
    }

    /// <summary>
    /// Same search as GetLifeCycleContainingStateId, but over transition ids.
    /// </summary>
    public static LfCycDef GetLifeCycleContainingTransitionId(long transitionId, LfCycDef[] lifeCycleDefinitions)
    {
      return lifeCycleDefinitions.Where(x => x.TransArray.Select(y => y.Id)
                                                         .Contains(transitionId))
                                 .FirstOrDefault();
    }

    public static LfCycTrans GetLifeCycleTransition(long transitionId, LfCycDef[] lifeCycleDefinitions)
    {
      LfCycDef lifeCycleDef = GetLifeCycleContainingTransitionId(transitionId, lifeCycleDefinitions);
      if (lifeCycleDef == null)
      {
        return null;
      }
      return lifeCycleDef.TransArray
                         .Where(x => x.Id == transitionId)
                         .FirstOrDefault();
    }

    /// <summary>
    /// Keeps the transitions of the current state's lifecycle whose ids appear in
    /// allowedStateChanges and whose FromId is the current state, keyed by the display name of the
    /// target state. An unknown state gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, LfCycTrans> GetLifeCycleTransitionsAllowed(
      long currentStateId, LfCycDef[] lifeCycles, long[] allowedStateChanges, bool useToStateNameAsKey = true)
    {
      Dictionary<string, LfCycTrans> nextStates = new();
      LfCycDef lifeCycleDef = GetLifeCycleContainingStateId(currentStateId, lifeCycles);
      if (lifeCycleDef != null)
      {
        nextStates = lifeCycleDef.TransArray
          .Join(allowedStateChanges,
          transition => transition.Id,
          allowedStateId => allowedStateId,
          (transition, allowedStateId) => new { transition, allowedStateId })
          .Where(a => a.transition.FromId == currentStateId)
          .Select(a => a.transition)
          .ToDictionary(x => lifeCycleDef.StateArray.First(y => y.Id == (useToStateNameAsKey ? x.ToId : x.FromId)).DispName,
          x => x);
      }
      return nextStates;
    }

    /// <summary>
    /// Returns the category's user-defined property behaviors as their ids (T = long), as
    /// PropDefInfo for the custom entity class, or as the PropDef inside each info. Any other T
    /// throws InvalidCastException.
    /// </summary>
    public static T[] GetPropertyDefsOfCategory<T>(WebServiceManager service, long categoryId)
    {
      //Get All Bhv for Category
      CatCfg categoryConfig = service.CategoryService.GetCategoryConfigurationById(categoryId, new[] { "UserDefinedProperty" });
      if (categoryConfig == null || categoryConfig.BhvCfgArray.Length == 0)
      {
        return Array.Empty<T>();
      }
      // Only the first behavior config is read; the request asked for the UserDefinedProperty
      // behavior alone.
      long[] bhvIds = categoryConfig.BhvCfgArray[0].BhvArray.Select(x => x.Id).ToArray();

      //Get PropertyDefInfos
      object result = null;
      if (typeof(T) == typeof(long))
      {
        result = bhvIds;
      }
      else
      {
        PropDefInfo[] infos = service.PropertyService.GetPropertyDefinitionInfosByEntityClassId("CUSTENT", bhvIds);
        if (typeof(T) == typeof(PropDefInfo))
        {
          result = infos;
        }
        else if (typeof(T) == typeof(PropDef))
        {
          result = infos.Select(x => x.PropDef).ToArray();
        }
      }

      if (result == null)
      {
        throw new InvalidCastException($"{typeof(T).ToString()} is not supported by this method.");
      }
      // In each supported branch, the runtime type of result is already T[].
      return (T[])Convert.ChangeType(result, typeof(T[]));
    }

    /// <summary>
    /// Returns the allowed values of a property and whether the user may pick only from them, and
    /// optionally loads them into a ComboBox. Any exception leaves whatever values had been
    /// assigned so far, with dropDownOnly false.
    /// </summary>
    public static Tuple<object[], bool> GetPropertySelectionList(
      WebServiceManager service,
      long propertyId,
      string entityTypeId,
      ComboBox comboBox = null)
    {
      object[] values = new object[0];
      bool dropDownOnly = false;
      try
      {
        PropDefInfo propertyInfo = service.PropertyService.GetPropertyDefinitionInfosByEntityClassId(
                                         entityTypeId,
                                         propertyId.ToSingleArray()).FirstOrDefault();
        if (propertyInfo != null)
        {
          if (propertyInfo.ListValArray != null)
          {
            values = propertyInfo.ListValArray;
            // First throws if there is no EnforceListOfValues constraint. The list values are
            // already assigned by then, so they survive the catch, but dropDownOnly stays false.
            dropDownOnly = propertyInfo.PropConstrArray.Where(x => x.PropConstrTyp == PropConstrTyp.EnforceListOfValues).First().Val == "true";
          }
          else if (propertyInfo.PropDef.Typ == global::Autodesk.Connectivity.WebServices.DataType.Bool)
          {
            // A Bool property offers the framework's "True" and "False" strings and allows nothing
            // else.
            values = new object[] { bool.TrueString, bool.FalseString };
            dropDownOnly = true;
          }
        }
      }
      catch
      {
        //Nothing
      }

      if (comboBox != null)
      {
        comboBox.Items.Clear();
        comboBox.Items.AddRange(values);
        // DropDownList blocks free text and DropDown allows it, which matches the returned flag.
        comboBox.DropDownStyle = dropDownOnly
        ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
      }

      return Tuple.Create(values, dropDownOnly);
    }

    /// <summary>
    /// Returns subfolders down to the given depth: the direct children first, then each child's
    /// subtree in order. Depth 0 returns empty and int.MaxValue walks the whole tree. Prefetched
    /// children can be passed in so the call skips its own fetch.
    /// </summary>
    public static Folder[] GetSubfolders(WebServiceManager service,
      long rootFolderId, int depth, Folder[]? subfolders = null)
    {
      List<Folder> folders = new();

      if (depth == 0)
      {
        return folders.ToArray();
      }
      subfolders ??= service.DocumentService.GetFoldersByParentId(rootFolderId, false);
      if (subfolders == null)
      {
        return folders.ToArray();
      }
      folders.AddRange(subfolders);

      if (depth > 1)
      {
        long[] folderIds = folders.Select(x => x.Id).ToArray();
        // One batch call fetches the children of every collected folder. Entry i is assumed to
        // belong to folderIds[i].
        FolderArray[] subfoldersOfEachFolder = service.DocumentService.GetFoldersByParentIds(folderIds, false);
        for (int i = 0; i < folderIds.Length; i++)
        {
          if (subfoldersOfEachFolder != null)
          {
            Folder[] foldersInCurrentFolder = subfoldersOfEachFolder[i].Folders;
            // For example, depth 2 adds the children here, then each recursive call at depth 1
            // adds the prefetched grandchildren and stops. A null entry makes the recursive call
            // fetch that folder's children itself.
            folders.AddRange(GetSubfolders(service, folderIds[i], depth - 1, foldersInCurrentFolder));
          }
        }
      }

      return folders.ToArray();
    }

    #endregion Dataset Specific Item Methods

    #region Permissions / Logins

    /// <summary>
    /// Matches group names without regard to case, then checks the supplied memberships for the
    /// user in any of those groups. It uses only the arrays passed in and makes no service calls.
    /// </summary>
    public static bool IsUserInGroup(long userId, string[] userGroupNames, Group[] userGroups, GroupMembership[] memberships)
    {
      foreach (var userGroup in userGroups.Where(x => userGroupNames.Contains(x.Name, StringComparer.OrdinalIgnoreCase)))
      {
        if (memberships.Count(x => x.UserId == userId && x.GroupId == userGroup.Id) != 0)
        {
          return true;
        }
      }
      return false;
    }

    #endregion //Permissions / Logins

    /// <summary>
    /// Integer operator codes assigned to SrchCond.SrchOper in the searches above.
    /// </summary>
    public struct SearchOperator
    {
      public const int Contains = 1;
      public const int DoesNotContain = 2;
      public const int Equal = 3;
      public const int Empty = 4;
      public const int NotEmpty = 5;
      public const int GreaterThan = 6;
      public const int GreaterThanEqualTo = 7;
      public const int LessThan = 8;
      public const int LessThanEqualTo = 9;
      public const int NotEqual = 10;
    }

    #region Update File Properties

    /// <summary>
    /// Checks the file out to capture its upload ticket and keeps the associations where this file
    /// is the parent. It then writes the properties by master id and checks the file back in with
    /// the same name, class and hidden flag. The property update runs between checkout and
    /// check-in, and the returned File is the checked-in version.
    /// </summary>
    public static File UpdateFileProperties(WebServiceManager service,
    File fileToUpdate, Dictionary<long, object> propertyValues, string comments = null)
    {
      service.DocumentService.CheckoutFile(
              fileToUpdate.Id, CheckoutFileOptions.Master, Environment.MachineName,
              "C:\\FakePath", comments, out ByteArray fileUploadTicket);
      FileAssocLite[] fileAssocLites = service.DocumentService.
      GetFileAssociationLitesByIds(
        fileToUpdate.Id.ToSingleArray(), FileAssocAlg.Actual, FileAssociationTypeEnum.All, true,
        FileAssociationTypeEnum.All, true, true, true, true);
      FileAssocParam[] existingAssociations = null;
      if (fileAssocLites != null)
      {
        // Converting the existing child associations into FileAssocParam lets the check-in pass
        // them back with the file.
        existingAssociations = fileAssocLites.Where(x => x.ParFileId == fileToUpdate.Id)
                                             .Select(x => new FileAssocParam()
                                             {
                                               CldFileId = x.CldFileId,
                                               ExpectedVaultPath = x.ExpectedVaultPath,
                                               RefId = x.RefId,
                                               Source = x.Source,
                                               Typ = x.Typ
                                             })
                                             .ToArray();
      }
      var propInstParam = new PropInstParamArray()
      {
        Items = propertyValues.Select(x => new PropInstParam
        {
          PropDefId = x.Key,
          Val = x.Value
        }).ToArray()
      };
      service.DocumentService.UpdateFileProperties(
      fileToUpdate.MasterId.ToSingleArray(),
      propInstParam.ToSingleArray());

      // The check-in reuses the stored content through a copy of the checkout ticket instead of
      // bytes from the local machine.
      byte[] copiedTicket = service.FilestoreService.CopyFile(fileUploadTicket.Bytes, null,
        false, null, out _);
      return service.DocumentService.CheckinUploadedFile(fileToUpdate.MasterId,
          comments, false, DateTime.Now, existingAssociations, null, false,
          fileToUpdate.Name, fileToUpdate.FileClass, fileToUpdate.Hidden,
          new() { Bytes = copiedTicket });
    }

    #endregion //Update File Properties

    #endregion
  }
}
