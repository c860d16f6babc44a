/*
 * Wraps one ProjectInfo for a project service reached through a shared static proxy. Static
 * methods pass lists to the service in one call and turn each OperationResult into an SdkResult.
 * The instance methods send a one-element array built from _projectInfo, copy result 0 into an
 * SdkResult and store it in _lastOperationResult. Whether to create is decided by ID: Guid.Empty
 * means not yet stored, and a successful Delete sets it back to Guid.Empty. The properties read
 * and write _projectInfo directly, so they need it to be non-null.
 */
using System;
using System.Collections.Generic;
using RalnoTo.ProjectService;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace RalnoTo
{
    /// <summary>
    /// Wraps a ProjectInfo. As in SdkPersonalContainer, the proxy is static and shared,
    /// while each SdkProject keeps the token it was constructed with.
    /// </summary>
    public class SdkProject
    {
        /// <summary>
        /// ExistingProject loads a stored project. The other two values are cast to
        /// ProjectParentType and passed to RetrieveDefaultInfo, so they must equal the matching
        /// members of that enum.
        /// </summary>
        public enum IDType { ExistingProject = 0, NewProjectParentIsSite = 3, NewProjectParentIsProject = 4 }

        private static ProjectClient _proxy = SdkUtilities.GetProjectProxy();
        /// <summary>
        /// Every project call obtains its client through SdkUtilities.Renewed, which receives the
        /// shared field by reference together with the factory.
        /// </summary>
        private static ProjectClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetProjectProxy);
        private string _token;
        private ProjectInfo _projectInfo = null;
        /// <summary>
        /// Result of the last instance call, exposed through LastOperationResult.
        /// </summary>
        private OperationResult _lastOperationResult = null;
        /// <summary>
        /// Starts an unsaved project with parent type SITE and ID Guid.Empty, so Save will create
        /// it.
        /// </summary>
        public SdkProject(string token)
        {
            _token = token;
            _projectInfo = new ProjectInfo()
            {
                ParentType = ProjectParentType.SITE
            };
        }


        /// <summary>
        /// Fills _projectInfo either from the stored project or from the service's defaults for a
        /// new project, depending on type.
        /// </summary>
        public SdkProject(Guid projectID, IDType type, String token)
        {
            _token = token;

            Guid[] IDs = new Guid[] { projectID };
            ProjectInfo[] projectInfos = new ProjectInfo[1];
            OperationResult[] opResults = new OperationResult[1];

            switch (type)
            {
                case IDType.ExistingProject:
                    opResults = Proxy().Retrieve(token, IDs, out  projectInfos);
                    break;
                case IDType.NewProjectParentIsSite:
                case IDType.NewProjectParentIsProject:
                    // The given Guid is paired with the parent type taken from type, giving a
                    // one-element request.
                    KeyValuePair<Guid, ProjectParentType>[] kvp = new KeyValuePair<Guid,ProjectParentType>[] {new KeyValuePair<Guid,ProjectParentType>(projectID, (ProjectParentType)type)};
                    opResults = Proxy().RetrieveDefaultInfo(token, kvp, out  projectInfos);
                    break;
            }
            // A failed call leaves _projectInfo null, and the property getters then dereference
            // null, so callers should check LastOperationResult before using the object.
            _projectInfo = (opResults[0].Success) ? projectInfos[0] : null;
            _lastOperationResult = opResults[0];
        }

        #region "API methods used for Batched operations"

        /// <summary>
        /// Returns one SdkResult per OperationResult, with ResultObject taken from projectInfos by
        /// IndexInBatch so each default info lines up with its request whatever the result order.
        /// The entry is assigned even when Success is false.
        /// </summary>
        public static List<SdkResult> RetrieveDefaultInfo(String token, List<KeyValuePair<Guid, ProjectParentType>> IDs) 
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            ProjectInfo[] projectInfos;
           
            OperationResult[] opResults = Proxy().RetrieveDefaultInfo(token, IDs.ToArray(), out  projectInfos);

            foreach(OperationResult r in opResults) 
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = r.ID,
                    IndexInBatch = r.IndexInBatch,
                    Message = r.Message,
                    ObjectID = r.ObjectID,
                    Success = r.Success,
                    ResultObject = projectInfos[r.IndexInBatch]
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Same mapping as RetrieveDefaultInfo, for stored projects looked up by ID.
        /// </summary>
        public static List<SdkResult> Retrieve(String token, List<Guid> IDs)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            ProjectInfo[] projectInfos;

            OperationResult[] opResults = Proxy().Retrieve(token, IDs.ToArray(), out  projectInfos);

            foreach (OperationResult r in opResults)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = r.ID,
                    IndexInBatch = r.IndexInBatch,
                    Message = r.Message,
                    ObjectID = r.ObjectID,
                    Success = r.Success,
                    ResultObject = projectInfos[r.IndexInBatch]
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Returns status-only results with no ResultObject.
        /// </summary>
        public static List<SdkResult> Delete(String token, List<Guid> IDs)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            OperationResult[] opResults = Proxy().Delete(token, IDs.ToArray());

            foreach (OperationResult r in opResults)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = r.ID,
                    IndexInBatch = r.IndexInBatch,
                    Message = r.Message,
                    ObjectID = r.ObjectID,
                    Success = r.Success
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Creates the projects without writing the new IDs back into the given ProjectInfo
        /// objects; callers take them from each result's ObjectID.
        /// </summary>
        public static List<SdkResult> Create(String token, List<ProjectInfo> Projects)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            OperationResult[] opResults = Proxy().Create(token, Projects.ToArray());

            foreach (OperationResult r in opResults)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = r.ID,
                    IndexInBatch = r.IndexInBatch,
                    Message = r.Message,
                    ObjectID = r.ObjectID,
                    Success = r.Success
                });
            }
            return sdkResults;
        }

        /// <summary>
        /// Updates the projects and returns status-only results, one per OperationResult.
        /// </summary>
        public static List<SdkResult> Update(String token, List<ProjectInfo> Projects)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            OperationResult[] opResults = Proxy().Update(token, Projects.ToArray());

            foreach (OperationResult r in opResults)
            {
                sdkResults.Add(new SdkResult()
                {
                    ID = r.ID,
                    IndexInBatch = r.IndexInBatch,
                    Message = r.Message,
                    ObjectID = r.ObjectID,
                    Success = r.Success
                });
            }
            return sdkResults;
        }
        #endregion // End of API methods used for Batched operations

        #region "API methods used for non-batched operations"

        /// <summary>
        /// Reloads this project by its current ID; on failure _projectInfo becomes null, as in the
        /// loading constructor.
        /// </summary>
        public SdkResult Retrieve()
        {
            Guid[] IDs = new Guid[] { _projectInfo.ID };
            ProjectInfo[] projectInfos = new ProjectInfo[1];
            OperationResult[] opResults = Proxy().Retrieve(_token, IDs, out  projectInfos);
            SdkResult sdkResult = new SdkResult()
            {
                ID = opResults[0].ID,
                IndexInBatch = opResults[0].IndexInBatch,
                Message = opResults[0].Message,
                ObjectID = opResults[0].ObjectID,
                Success = opResults[0].Success,
                ResultObject = opResults[0].Success ? projectInfos[0] : null
            };
           _projectInfo = (opResults[0].Success)? projectInfos[0] : null;
            _lastOperationResult = opResults[0];
           return sdkResult;
        }

        /// <summary>
        /// The flag is written onto the wrapped info before sending, so it stays set there after
        /// the call. On success the new ID is stored, so a following Save updates instead of
        /// creating.
        /// </summary>
        public SdkResult Create(bool createDefaultSecurityGroups)
        {
            this._projectInfo.CreateDefaultSecurityGroups = createDefaultSecurityGroups;
            ProjectInfo[] projectInfos = new ProjectInfo[] {this._projectInfo};
            OperationResult[] opResults = Proxy().Create(_token, projectInfos);
            SdkResult sdkResult = new SdkResult()
            {
                ID = opResults[0].ID,
                IndexInBatch = opResults[0].IndexInBatch,
                Message = opResults[0].Message,
                ObjectID = opResults[0].ObjectID,
                Success = opResults[0].Success
            };

            if (opResults[0].Success)
            {
                _projectInfo.ID = opResults[0].ObjectID;
            }
            _lastOperationResult = opResults[0];
            return sdkResult;
        }

        /// <summary>
        /// Creates when ID is Guid.Empty and updates otherwise; both branches send the wrapped info
        /// itself.
        /// </summary>
        public SdkResult Save()
        {
            ProjectInfo[] projectInfos = new ProjectInfo[] { this._projectInfo };
            bool isNew = false;

            if (this._projectInfo.ID == Guid.Empty)
            {
                isNew = true;
            }           

            OperationResult[] opResults;
            if (isNew)
            {
                opResults = Proxy().Create(_token, projectInfos);
            }
            else
            {
                opResults = Proxy().Update(_token, projectInfos);
            }
            SdkResult sdkResult = new SdkResult()
            {
                ID = opResults[0].ID,
                IndexInBatch = opResults[0].IndexInBatch,
                Message = opResults[0].Message,
                ObjectID = opResults[0].ObjectID,
                Success = opResults[0].Success
            };

            if (isNew)
            {
                // On the create path, the ObjectID of result 0 becomes the project's ID.
                _projectInfo.ID = sdkResult.ObjectID;
            }
            _lastOperationResult = opResults[0];
            return sdkResult;
        }

        /// <summary>
        /// Deletes by current ID. On success the ID is reset to Guid.Empty, so a later Save takes
        /// the create path and stores the project again with the same fields.
        /// </summary>
        public SdkResult Delete()
        {
            Guid[] IDs = new Guid[] {_projectInfo.ID};
            OperationResult[] opResults = Proxy().Delete(_token, IDs);
            SdkResult sdkResult = new SdkResult()
            {
                ID = opResults[0].ID,
                IndexInBatch = opResults[0].IndexInBatch,
                Message = opResults[0].Message,
                ObjectID = opResults[0].ObjectID,
                Success = opResults[0].Success
            };
            if (opResults[0].Success)
            {
                _projectInfo.ID = Guid.Empty;
            }
            _lastOperationResult = opResults[0];
            return sdkResult;
        }
        #endregion // End of API methods used for non-batched operations   

        #region "Accessors and Mutators"

        /// <summary>
        /// Returns the wrapped object itself, so edits to it change this project directly; it is
        /// null after a failed load.
        /// </summary>
        public ProjectInfo ProjectInformation
        {
            get
            {
                return _projectInfo;
            }
        }

        public Guid ID
        {
            get { return this._projectInfo.ID; }
            set { this._projectInfo.ID = value; }
        }

        public String Name
        {
            get { return this._projectInfo.Name; }
            set { this._projectInfo.Name = value; }
        }

        public String Description
        {
            get { return this._projectInfo.Description; }
            set { this._projectInfo.Description= value; }
        }

        public String ExternalUrl
        {
            get { return this._projectInfo.ExternalUrl; }
            set { this._projectInfo.ExternalUrl = value; }
        }

        public GeoTag GeoTag
        {
            get { return this._projectInfo.GeoTag; }
            set { this._projectInfo.GeoTag = value; }
        }

        public CustomFieldDetail[] CustomFields
        {
            get { return this._projectInfo.CustomFields; }
            set { this._projectInfo.CustomFields = value; }
        }

        public Guid ParentID
        {
            get { return this._projectInfo.ParentID; }
            set { this._projectInfo.ParentID = value; }
        }

        public ProjectParentType ParentType
        {
            get { return this._projectInfo.ParentType; }
            set { this._projectInfo.ParentType = value; }
        }

        /// <summary>
        /// Read-only view of the service's TimeStamp, which changes locally only when _projectInfo
        /// is reloaded.
        /// </summary>
        public DateTime LastModified
        {
            get { return this._projectInfo.TimeStamp; }
        }

        public OperationResult LastOperationResult
        {
            get { return this._lastOperationResult; }
        }

        public Url[] Urls
        {
            get { return this._projectInfo.Urls; }
            set { this._projectInfo.Urls = value; }
        }
        #endregion // End of Accessors and Mutators
    }
}
