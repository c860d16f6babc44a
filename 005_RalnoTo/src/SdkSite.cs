using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using RalnoTo.SiteService;



namespace RalnoTo
{
    /// <summary>
    /// Creates a Site object that can be saved, deleted and updated on the calteFen server. 
    /// The Site object can be used to create a new site, or to load up a Site object already present in 
    /// the calteFen database.
    /// Most functions of this object return an SdkResult. 
    /// </summary>
    public class SdkSite 
    {

        /// <summary>
        /// The session token used by this instance's member functions.
        /// </summary>
        private string _token;
        private SiteInfo _siteInfo = null;
        private OperationResult _lastOperationResult = null;




        /// <summary>
        /// The proxy to calteFen Site web service.
        /// </summary>
        private static SiteService.SiteClient _proxy = SdkUtilities.GetSiteProxy();

        private static SiteService.SiteClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetSiteProxy);




        /// <summary>
        /// Sets the ID Type of the constructor argument
        /// </summary>
        public enum IDType
        {
            /// <summary>
            /// The ID passed is the Site's ID to load
            /// </summary>
            ExistingSite,


            NewSiteParent
        };



        /// <summary>
        /// Use this constructor if you are creating a new Site object. To save and create the
        /// new site on the server call the Save member passing the arguments type (bool) of how
        /// the method should handling creating a child object if a conflict is detected.
        /// </summary>
        /// <param name="token"></param>
        public SdkSite(string token)
        {
            // Stores the session token for this instance.
            _token = token;

            _siteInfo = new SiteInfo();
        }



        /// <summary>
        /// Constructs a Site object from the given ID by calling the server, or creates a blank Site object if specified by Type.
        /// </summary>
        /// <param name="siteID">The ID of a site to load, or the parent ID of a new Site.</param>
        /// <param name="type">The type of Site, either existing or new.</param>
        /// <param name="token">The session token.</param>
        public SdkSite(Guid siteID, IDType type, string token)
        {
            // Stores the session token for this instance.
            _token = token;

            //
            // build list of GUIDs, even though there will only be one ID (the list of GUIDs is needed for server methods)
            //
            Guid[] IDs = new Guid[] { siteID };

            //
            // create
            //
            SiteInfo[] sites = new SiteInfo[1];
            OperationResult[] operationResult = new OperationResult[1];

            //
            // _siteInfo will be initialized based on the IDType
            //
            switch (type)
            {
                case IDType.ExistingSite:
                    // Loads the site with this ID.
                    operationResult = Proxy().Retrieve(token, IDs, out sites);
                    break;
                case IDType.NewSiteParent:
                    // siteID is treated as the parent, and the server returns default info for a
                    // new child site.
                    operationResult = Proxy().RetrieveDefaultInfo(token, IDs, out sites);
                    break;
            }

            // On failure _siteInfo is null, so the property accessors below throw
            // NullReferenceException until a successful load.
            _siteInfo = operationResult[0].Success ? sites[0] : null;
            _lastOperationResult = operationResult[0];
        }




        /// <summary>
        /// Attempts to load one or more sites (in a batch operation) given an array of site IDs
        /// </summary>
        /// <param name="token">The session token.</param>
        /// <param name="IDs">The ID(s) of the sites to load.</param>
        /// <returns></returns>
        public static List<SdkResult> Retrieve(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            SiteInfo[] sites;
            // Results are mapped back to sites by IndexInBatch, so each result's site is the one
            // at that index of the out array.
            OperationResult[] operationResults = Proxy().Retrieve(token, IDs.ToArray(), out sites);

            foreach (OperationResult operationResult in operationResults)
            {
                results.Add(new SdkResult
                {
                    ID = operationResult.ID,
                    IndexInBatch = operationResult.IndexInBatch,
                    Message = operationResult.Message,
                    ObjectID = operationResult.ObjectID,
                    Success = operationResult.Success,
                    ResultObject = sites[operationResult.IndexInBatch]
                });
            }

            return results;
        }




        /// <summary>
        /// Returns a default site for each supplied parent site id
        /// </summary>
        /// <param name="token">The session token.</param>
        /// <param name="IDs">The IDs of the parent sites</param>
        /// <returns></returns>
        public static List<SdkResult> RetrieveDefaultInfo(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            SiteInfo[] sites;
            // Each ID is a parent site. The defaults come back in the same indexed order as the
            // IDs.
            OperationResult[] operationResults = Proxy().RetrieveDefaultInfo(token, IDs.ToArray(), out sites);

            foreach (OperationResult operationResult in operationResults)
            {
                results.Add(new SdkResult
                {
                    ID = operationResult.ID,
                    IndexInBatch = operationResult.IndexInBatch,
                    Message = operationResult.Message,
                    ObjectID = operationResult.ObjectID,
                    Success = operationResult.Success,
                    ResultObject = sites[operationResult.IndexInBatch]
                });
            }

            return results;
        }




        /// <summary>
        /// Creates a batch of sites given a list of site info objects. 
        /// </summary>
        /// <param name="token">The session token.</param>
        /// <param name="Sites">The properties of the sites to create.</param>
        /// <returns></returns>
        public static List<SdkResult> Create(string token, List<SiteInfo> Sites)
        {
            List<SdkResult> results = new List<SdkResult>();

            // Results carry no site object. Each new site's ID arrives in ObjectID.
            OperationResult[] operationResults = Proxy().Create(token, Sites.ToArray());

            foreach (OperationResult operationResult in operationResults)
            {
                SdkResult r = new SdkResult
                {
                    ID = operationResult.ID,
                    IndexInBatch = operationResult.IndexInBatch,
                    Message = operationResult.Message,
                    ObjectID = operationResult.ObjectID,
                    Success = operationResult.Success
                };

                results.Add(r);
            }

            return results;
        }



        /// <summary>
        /// Updates a batch of sites given the list of site info objects.
        /// </summary>
        /// <param name="token">The session token.</param>
        /// <param name="Sites">The properties of the sites to update.</param>
        /// <returns></returns>
        public static List<SdkResult> Update(string token, List<SiteInfo> Sites)
        {
            List<SdkResult> results = new List<SdkResult>();

            OperationResult[] operationResults = Proxy().Update(token, Sites.ToArray());

            foreach (OperationResult operationResult in operationResults)
            {
                SdkResult r = new SdkResult
                {
                    ID = operationResult.ID,
                    IndexInBatch = operationResult.IndexInBatch,
                    Message = operationResult.Message,
                    ObjectID = operationResult.ObjectID,
                    Success = operationResult.Success
                };

                results.Add(r);
            }

            return results;
        }



        /// <summary>
        /// Deletes a list of sites given a list of their IDs.
        /// </summary>
        /// <param name="token">The session token.</param>
        /// <param name="IDs">The sites to delete.</param>
        /// <returns></returns>
        public static List<SdkResult> Delete(string token, List<Guid> IDs)
        {
            List<SdkResult> results = new List<SdkResult>();

            // A failed delete for one ID shows up as an unsuccessful result in the list, not as an
            // exception.
            OperationResult[] operationResults = Proxy().Delete(token, IDs.ToArray());

            foreach (OperationResult operationResult in operationResults)
            {
                SdkResult r = new SdkResult
                {
                    ID = operationResult.ID,
                    IndexInBatch = operationResult.IndexInBatch,
                    Message = operationResult.Message,
                    ObjectID = operationResult.ObjectID,
                    Success = operationResult.Success
                };

                results.Add(r);
            }

            return results;
        }




        #region Properties
        /// <summary>
        /// The populated SiteInfo object passed to the server.
        /// </summary>
        public SiteService.SiteInfo SiteInformation
        {
            get { return _siteInfo; }
        }



        /// <summary>
        /// Returns the ID of the Site associated with this instance of SiteInfo
        /// </summary>
        public Guid ID
        {
            // Throws NullReferenceException when the last load failed and left _siteInfo null. The
            // same applies to every property below.
            get { return _siteInfo.ID; }
            set { _siteInfo.ID = value; }
        }



        /// <summary>
        /// The name of the site.
        /// </summary>
        public string Name
        {
            get { return _siteInfo.Name; }
            set { _siteInfo.Name = value; }
        }




        /// <summary>
        /// Any extra information you want to record against the site. ie Large site for office building upgrade
        /// </summary>
        public string Description
        {
            get { return _siteInfo.Description; }
            set { _siteInfo.Description = value; }
        }



        /// <summary>
        /// The urls associated with the site.
        /// </summary>
        public RalnoTo.SiteService.Url[] Urls
        {
            get { return _siteInfo.Urls; }
            set { _siteInfo.Urls = value; }
        }



        /// <summary>
        /// The external url to the site.
        /// </summary>
        public string ExternalUrl
        {
            get { return _siteInfo.ExternalUrl; }
            set { _siteInfo.ExternalUrl = value; }
        }



        public RalnoTo.SiteService.GeoTag GeoTag
        {
            get { return _siteInfo.GeoTag; }
            set { _siteInfo.GeoTag = value; }
        }



        /// <summary>
        /// An array of custom field details that the site implements. If new site any custom field can be implemented
        /// subject to restrictions of the workspace e.g. security, mandatory etc
        /// </summary>
        public SiteService.CustomFieldDetail[] CustomFields
        {
            get { return _siteInfo.CustomFields; }
            set { _siteInfo.CustomFields = value; }
        }




        /// <summary>
        /// If a parent is not set (ie an empty guid, a workspace will not create)
        /// When a parent is set all containers will show in the explorer tree under the parent
        /// ie folder
        /// </summary>
        public Guid ParentID
        {
            get { return _siteInfo.ParentID; }
            set { _siteInfo.ParentID = value; }
        }



        /// <summary>
        /// The datetime the site was last modified on the server, this cannot be set
        /// the server will automatically set when a relevant change is made
        /// </summary>
        public System.DateTime LastModified
        {
            // Reads the server's TimeStamp, and has no setter because the server maintains it.
            get { return _siteInfo.TimeStamp; }
        }



        /// <summary>
        /// The details of how the last operation completed, this cannot be set by the user
        /// the server will automatically set when performing client initiated.
        /// </summary>
        public OperationResult LastOperationResult
        {
            get { return _lastOperationResult; }
        }

        #endregion



        #region Member Functions


        /// <summary>
        /// Retrieves the current instance of the Site object from the calteFen server.
        /// Returns an SdkResult containing the full Site Information.
        /// </summary>
        /// <returns>Returns an SdkResult containing the full Site Information.</returns>
        public SdkResult Retrieve()
        {
            //
            // build list of GUIDs, even though there will only be one ID (the list of GUIDs is needed for server methods)
            //
            Guid[] IDs = new Guid[] { _siteInfo.ID };

            //
            // call the service
            //
            SiteInfo[] si = new SiteInfo[1];
            // Reloads by the current ID. On failure the existing _siteInfo is kept.
            OperationResult[] operationResult = Proxy().Retrieve(_token, IDs, out si);

            SdkResult result = new SdkResult
            {
                ID = operationResult[0].ID,
                IndexInBatch = operationResult[0].IndexInBatch,
                Message = operationResult[0].Message,
                ObjectID = operationResult[0].ObjectID,
                Success = operationResult[0].Success,
                ResultObject = operationResult[0].Success ? si[0] : null
            };

            if (operationResult[0].Success)
            {
                _siteInfo = si[0];
            }
            _lastOperationResult = operationResult[0];

            return result;
        }





        /// <summary>
        /// Creates the current instance of the Site on the calteFen server.
        /// Returns an SdkResult containing the information regarding the success of the creation.
        /// </summary>
        /// <param name="createDefaultSecurityGroups">Whether default security groups should be created for the project</param>
        /// <returns></returns>
        public SdkResult Create(bool createDefaultSecurityGroups)
        {
            //
            // build input to call service
            //
            _siteInfo.CreateDefaultSecurityGroups = createDefaultSecurityGroups;
            // The flag is stored on _siteInfo itself, so it stays set for later Save or Create
            // calls.
            SiteInfo[] input = new SiteInfo[] { _siteInfo };

            //
            // call the service
            //
            OperationResult[] results = Proxy().Create(_token, input);

            SdkResult result = new SdkResult
            {
                ID = results[0].ID,
                IndexInBatch = results[0].IndexInBatch,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success
            };

            //
            // new site has been created, update internal ID
            //
            if (results[0].Success)
            {
                // The local ID is taken from ObjectID only when the create succeeded.
                _siteInfo.ID = results[0].ObjectID;
            }

            _lastOperationResult = results[0];

            return result;
        }




        /// <summary>
        /// Saves the current instance of the Site object on the calteFen server. 
        /// Returns an SdkResult containing whether the save and update was successful or not.
        /// </summary>
        /// <returns></returns>
        public SdkResult Save()
        {
            SiteInfo[] info = new SiteInfo[] { _siteInfo };

            //
            // determine if this is a create or update
            //
            bool isCreate = false;
            // An empty ID means the site has never been saved, so Save creates it. Any other ID
            // updates the existing site.
            if (_siteInfo.ID == Guid.Empty)
            {
                isCreate = true;
            }

            //
            // call the service (either an update or a create
            //
            OperationResult[] result;
            if (isCreate)
            {
                result = Proxy().Create(_token, info);
            }
            else
            {
                result = Proxy().Update(_token, info);
            }

            SdkResult r = new SdkResult
            {
                ID = result[0].ID,
                IndexInBatch = result[0].IndexInBatch,
                Message = result[0].Message,
                ObjectID = result[0].ObjectID,
                Success = result[0].Success
            };

            //
            // new site has been created, update internal ID
            //
            if (isCreate)
            {
                // Unlike Create, the ID is set even when the create fails, to whatever ObjectID
                // the server returned, possibly Guid.Empty.
                _siteInfo.ID = r.ObjectID;
            }

            _lastOperationResult = result[0];

            return r;
        }





        /// <summary>
        /// Deletes the current instance of the Site object on the calteFen server.
        /// Returns an SdkResult containing the success of the deletion.
        /// If the deletion was successful then the system should dispose of this object
        /// as it no longer exists on the server.
        /// </summary>
        /// <returns></returns>
        public SdkResult Delete()
        {
            //
            // build list of GUIDs, even though there will only be one ID (the list of GUIDs is needed for server methods)
            //
            Guid[] IDs = new Guid[] { _siteInfo.ID };

            //
            // call the service
            //
            OperationResult[] results = Proxy().Delete(_token, IDs);

            SdkResult result = new SdkResult
            {
                ID = results[0].ID,
                IndexInBatch = results[0].IndexInBatch,
                Message = results[0].Message,
                ObjectID = results[0].ObjectID,
                Success = results[0].Success
            };

            //
            // update the underlying site id
            //
            if (results[0].Success)
            {
                // Clearing the ID means a later Save will create the site again instead of
                // updating it.
                _siteInfo.ID = Guid.Empty;
            }

            _lastOperationResult = results[0];

            return result;
        }



        #endregion

        /// <summary>
        /// Copies a custom field definition from the CustomFieldService type to the SiteService
        /// type, field by field. A null input returns null.
        /// </summary>
        public static RalnoTo.SiteService.CustomFieldDetail TransformCustomFieldDetail(RalnoTo.CustomFieldService.CustomFieldDetail cfd)
        {
            if (cfd != null)
            {
                return new RalnoTo.SiteService.CustomFieldDetail
                {
                    Name = cfd.Name,
                    Description = cfd.Description,
                    GroupID = cfd.GroupID,
                    GroupName = cfd.GroupName,
                    DataType = cfd.DataType,
                    DefaultValue = cfd.DefaultValue,
                    InputMethod = cfd.InputMethod,
                    Mandatory = cfd.Mandatory,
                    MinCharacters = cfd.MinCharacters,
                    MaxCharacters = cfd.MaxCharacters,
                    Value = cfd.Value,
                    Selections = cfd.Selections,
                    SelectionEndMarker = cfd.SelectionEndMarker,
                    SelectionStartMarker = cfd.SelectionStartMarker,
                    SelectionStringGuidSeparator = cfd.SelectionStringGuidSeparator,
                    ID = cfd.ID
                };
            }
            else
            {
                return null;
            }
        }
    }
}
